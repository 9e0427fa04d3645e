/*
 * Holds a 5x5 grid of TileModel objects and tells listeners, through two events, when tiles are
 * replaced or a shuffle finishes. ReplaceTiles writes the new tiles into their cells and raises
 * TilesReplaced at once. DoShufflePowerup instead gives every tile a new Pos, marks it Shuffling,
 * and hands the HandleShuffle enumerator to a Task. After a 0.35-second wait, that enumerator
 * moves each tile into the cell matching its Pos and raises ShuffleDone. Between those two steps,
 * cell [x,y] can hold a tile whose Pos is not (x,y).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class GridModel 
{
	private static readonly Logger log = new Logger (MethodInfo.GetCurrentMethod ().DeclaringType);

	private TileModel[,] _tiles;

	private event TilesReplacedHandler _on_TilesReplaced;
	private event ShuffleDoneHandler _on_ShuffleDone;

	public delegate void TilesReplacedHandler(List<TileModel> oldTiles, List<TileModel> newTiles);
	public delegate void ShuffleDoneHandler();

	public void RegisterForTilesReplaced(TilesReplacedHandler delg)
	{
		_on_TilesReplaced += delg;
	}
	
	public void UnregisterForTilesReplaced(TilesReplacedHandler delg)
	{
		_on_TilesReplaced -= delg;
	}

	public void RegisterForShuffleDone(ShuffleDoneHandler delg)
	{
		_on_ShuffleDone += delg;
	}
	
	public void UnregisterForShuffleDone(ShuffleDoneHandler delg)
	{
		_on_ShuffleDone -= delg;
	}

	public GridModel()
	{
		SetupTiles ();
	}

	private void SetupTiles()
	{
		_tiles = new TileModel[5,5];

		for(int x = 0; x < 5; ++x)
		{
			for(int y=0; y < 5; ++y)
			{
				_tiles[x,y] = new TileModel(x,y);
			}
		}
	}

	/// <summary>
	/// Pairs the lists by index, so newTiles[i] takes the cell of oldTiles[i]; the lists must match
	/// in length, and each pair must share a Pos. Listeners are called only after every cell is
	/// written.
	/// </summary>
	public void ReplaceTiles(List<TileModel> oldTiles, List<TileModel> newTiles)
	{
		Assert.That (oldTiles.Count == newTiles.Count, "tile list count not equal");

		for (int i = 0; i < oldTiles.Count; ++i) 
		{
			Assert.That(oldTiles[i].Pos == newTiles[i].Pos, "positions not equal");
			_tiles[oldTiles[i].Pos.x, oldTiles[i].Pos.y] = newTiles[i];
		}

		if (_on_TilesReplaced != null) 
		{
			_on_TilesReplaced(oldTiles, newTiles);
		}

	}

	public TileModel this[int x, int y]
	{
		get{ return _tiles[x,y]; }
	}

	/// <summary>
	/// Writes the tile into the cell named by its own Pos without raising TilesReplaced, so views
	/// subscribed to that event are not told.
	/// </summary>
	public void SetTileModel(TileModel tileModel)
	{
		Assert.That (tileModel.Pos.IsInGrid (), " position of tile model not inside the grid" + tileModel.Pos.ToString());
		_tiles [tileModel.Pos.x, tileModel.Pos.y] = tileModel;
	}

	/// <summary>
	/// Each output line is one column x, read from y = 4 down to y = 0.
	/// </summary>
	public void DebugPrint()
	{
		string res = "\n";

		for (int x = 0; x <5; ++x) 
		{
			for(int y = 4; y >=0; --y)
			{
				res += _tiles[x,y].Letter;
			}
			res += "\n";
		}
		log.Debug(res);
	}

	public void DoShufflePowerup()
	{
		List<GridPos> positions = new List<GridPos> (5 * 5);
		foreach (TileModel tm in _tiles) 
		{
			positions.Add(tm.Pos);
		}

		// Positions are then handed out in list order, one per tile.
		Utils.Shuffle (positions);

		foreach (TileModel tm in _tiles) 
		{
			tm.Pos = positions[0];
			positions.RemoveAt(0);
			tm.State = TileModel.States.Shuffling;
		}

		new Task(HandleShuffle(), true);
	}

	/// <summary>
	/// Reports any tile whose Pos differs from its cell through Assert and returns false;
	/// HandleShuffle ignores the result.
	/// </summary>
	private bool Validate()
	{
		bool gridValid = true;
		for(int x=0; x < 5; ++x)
		{
			for(int y=0; y < 5; ++y)
			{
				Assert.That(_tiles[x,y].Pos.x == x, "Inconsistent x " + _tiles[x,y].Pos.x + " " + x);
				Assert.That(_tiles[x,y].Pos.y == y, "Inconsistent y " + _tiles[x,y].Pos.y + " " + y);

				if(_tiles[x,y].Pos.x != x || _tiles[x,y].Pos.y != y)
					gridValid = false;
			}
		}
		return gridValid;
	}
	
	private IEnumerator HandleShuffle()
	{
		yield return new UnityEngine.WaitForSeconds(0.35f);

		// Filling a fresh array, rather than moving tiles in place, means no tile is overwritten
		// before it has been moved.
		TileModel[,] correctedTiles = new TileModel[5,5];

		// fix incorrect columns (x) 
		foreach(TileModel tileModel in _tiles)
		{
			int x = tileModel.Pos.x;
			int y = tileModel.Pos.y;
			correctedTiles[x,y] = tileModel;
		}
		_tiles = correctedTiles;

		foreach(TileModel tileModel in _tiles)
		{
			tileModel.State = TileModel.States.Idle;
		}

		Validate ();

		if (_on_ShuffleDone != null) 
		{
			_on_ShuffleDone();
		}
	}
}
