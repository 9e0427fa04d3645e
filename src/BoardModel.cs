using System.Collections;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// The board's rules: the 5x5 grid, the tile on top, the selection that forms a word, and the switch
/// of a board tile with the top tile.
/// </summary>
public class BoardModel
{
	private static readonly Logger log = new Logger (MethodInfo.GetCurrentMethod ().DeclaringType);

	private const float _switchSeconds = 0.35f;

	private List<TileModel> _selectedTiles = new List<TileModel> ();

	private event LettersSwitchedHandler _on_LettersSwitched;

	public delegate void LettersSwitchedHandler(TileModel tileToTop, TileModel tileToBoard);

	public void RegisterForLettersSwitched(LettersSwitchedHandler delg)
	{
		_on_LettersSwitched += delg;
	}

	public void UnregisterForLettersSwitched(LettersSwitchedHandler delg)
	{
		_on_LettersSwitched -= delg;
	}

	public GridModel gridModel { get; private set; }
	public TileModel TopTile { get; private set; }

	public BoardModel()
	{
		gridModel = new GridModel ();
		TopTile = new TileModel (GridPos.top);
		TopTile.State = TileModel.States.OnTop;
	}

	/// <summary>
	/// An idle tile of the grid is selected and added to the end of the selection.
	/// </summary>
	public bool SelectTileRequest(TileModel tm)
	{
		if (!tm.Pos.IsInGrid () || tm.State != TileModel.States.Idle)
		{
			return false;
		}

		tm.State = TileModel.States.Selected;
		_selectedTiles.Add (tm);
		return true;
	}

	public string GetCurrentLettersSelected()
	{
		string letters = string.Empty;
		foreach (TileModel tm in _selectedTiles)
		{
			letters += tm.Letter;
		}
		return letters;
	}

	public int GetNumCoinsOfSelectedLetters()
	{
		int numCoins = 0;
		foreach (TileModel tm in _selectedTiles)
		{
			numCoins += tm.NumCoin;
		}
		return numCoins;
	}

	public int NumSelectedTiles()
	{
		return _selectedTiles.Count;
	}

	/// <summary>
	/// A word replaces the selected tiles with fresh ones; anything else puts them back to Idle. The
	/// selection is empty afterwards either way.
	/// </summary>
	public bool AttemptToFormWord()
	{
		string letters = GetCurrentLettersSelected ();
		bool isWord = WordList.IsValid (letters);
		log.DebugFormat ("{0} is a word: {1}", letters, isWord);

		if (isWord)
		{
			List<TileModel> newTiles = new List<TileModel> ();
			foreach (TileModel tm in _selectedTiles)
			{
				newTiles.Add (new TileModel (tm.Pos));
			}
			gridModel.ReplaceTiles (_selectedTiles, newTiles);
		}
		else
		{
			foreach (TileModel tm in _selectedTiles)
			{
				tm.State = TileModel.States.Idle;
			}
		}

		_selectedTiles = new List<TileModel> ();
		return isWord;
	}

	/// <summary>
	/// The tapped tile and the top tile trade places. Pos is set before State, because the views tween
	/// to Pos when the state turns MovingToTop or MovingToBoard.
	/// </summary>
	public bool AttemptToSwitchLetters(TileModel tm)
	{
		if (!tm.Pos.IsInGrid () || (tm.State != TileModel.States.Idle && tm.State != TileModel.States.Selected) || TopTile.State != TileModel.States.OnTop)
		{
			return false;
		}

		TileModel tileToBoard = TopTile;
		GridPos boardPos = tm.Pos;

		tm.Pos = GridPos.top;
		tm.State = TileModel.States.MovingToTop;

		tileToBoard.Pos = boardPos;
		tileToBoard.State = TileModel.States.MovingToBoard;
		gridModel.SetTileModel (tileToBoard);

		TopTile = tm;
		_selectedTiles.Remove (tm);

		if (_on_LettersSwitched != null)
		{
			_on_LettersSwitched (tm, tileToBoard);
		}

		new Task (HandleSwitch (tm, tileToBoard), true);
		return true;
	}

	private IEnumerator HandleSwitch(TileModel tileToTop, TileModel tileToBoard)
	{
		yield return new UnityEngine.WaitForSeconds (_switchSeconds);

		tileToTop.State = TileModel.States.OnTop;
		tileToBoard.State = TileModel.States.Idle;
	}

	/// <summary>
	/// Every tile of the grid is replaced by a fresh tile at its position.
	/// </summary>
	public void DoBombPowerup()
	{
		List<TileModel> oldTiles = new List<TileModel> ();
		List<TileModel> newTiles = new List<TileModel> ();
		for (int x = 0; x < 5; ++x)
		{
			for (int y = 0; y < 5; ++y)
			{
				oldTiles.Add (gridModel[x, y]);
				newTiles.Add (new TileModel (gridModel[x, y].Pos));
			}
		}
		gridModel.ReplaceTiles (oldTiles, newTiles);

		_selectedTiles = new List<TileModel> ();
	}

	public void DoShufflePowerup()
	{
		gridModel.DoShufflePowerup ();
	}

	public void DebugPrint()
	{
		gridModel.DebugPrint ();
	}
}
