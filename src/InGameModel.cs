/*
 * Coordinates one game's board, timer, score and the shared wallet. It tracks the game state
 * (Idle, TilesSelected, GameOver) that gates input. Controller requests pass through here to
 * BoardModel and, on success, update the state, time, score, coins and the running totals
 * TimeAdded and CoinsCollected. Powerups are bought from the wallet at a per-game price that
 * doubles after each purchase.
 */
using System.Collections.Generic;
using System.Reflection;

public class InGameModel 
{
	private static readonly Logger log = new Logger (MethodInfo.GetCurrentMethod ().DeclaringType);

	public BoardModel boardModel { get; private set; }
	public TimerModel timerModel { get; private set; }
	public ScoreModel scoreModel { get; private set; }
	/// <summary>
	/// Unlike the other models, the wallet comes from WalletModel.Instance rather than being
	/// created; CoinsCollected counts only this game's gains.
	/// </summary>
	public WalletModel walletModel { get; private set; }

	public int CoinsCollected { get; private set; }
	public float TimeAdded { get; private set; }

	public enum InGameStates
	{ 
		Idle,
		TilesSelected,
		GameOver
	};

	private InGameStates _curState;
	public InGameStates State
	{ 
		get
		{
			return _curState;
		}
		private set
		{
			log.DebugFormat("State changing from {0} to {1}", _curState, value);
			_curState = value;
		}
	}

	public InGameModel()
	{
		boardModel = new BoardModel ();
		timerModel = new TimerModel ();
		scoreModel = new ScoreModel ();
		walletModel = WalletModel.Instance;

		initCostsDict ();
		State = InGameStates.Idle;

		TimeAdded = 0;
		CoinsCollected = 0;
	}

	/* power up cost handling */
	private Dictionary<PowerupEnums, int> _curCost;

	/// <summary>
	/// These are starting prices; each new InGameModel begins again at these values.
	/// </summary>
	private void initCostsDict()
	{
		_curCost = new Dictionary<PowerupEnums, int> ();

		_curCost [PowerupEnums.Shuffle] = 1;
		_curCost [PowerupEnums.Bomb] = 6;
		_curCost [PowerupEnums.IncreaseTime] = 5;
	}

	public int GetPowerupCost(PowerupEnums powerUp)
	{
		return _curCost [powerUp];
	}

	/* request handling */
	public bool SelectTileRequest(TileModel tm)
	{
		bool success = boardModel.SelectTileRequest (tm);
		if (success) 
		{
			State = InGameStates.TilesSelected;
		}
		return success;
	}
	
	/// <summary>
	/// The letters and coin count are read before boardModel.AttemptToFormWord runs, so they
	/// describe the selection being tested. The state returns to Idle whether or not a word formed.
	/// </summary>
	public bool AttemptToFormWord()
	{
		string selectedWord = boardModel.GetCurrentLettersSelected ();
		int numCoins = boardModel.GetNumCoinsOfSelectedLetters ();
		bool wordFormed = boardModel.AttemptToFormWord ();

		State = InGameStates.Idle;

		if(wordFormed)
		{
			scoreModel.IncreaseScore(selectedWord);

			// do this before actually increasing time beacuse UI is for reach to the model
			float timeIncrease = TimerModel.GetTimeIncrease(selectedWord);

			timerModel.IncreaseTime(selectedWord);
			TimeAdded += timeIncrease;

			walletModel.IncreaseWallet(numCoins);
			CoinsCollected += numCoins;
		}

		return wordFormed;
	}

	public bool AttemptToSwitchLetters(TileModel tileModel)
	{
		Assert.That (tileModel != null, "Tile Model null");
		Assert.That (tileModel.Pos != GridPos.top, "pos not top");

		// A successful switch costs one second and returns the game to Idle once no tiles remain
		// selected.
		bool results = boardModel.AttemptToSwitchLetters (tileModel);

		if(results)
		{
			if(boardModel.NumSelectedTiles() == 0)
				State = InGameStates.Idle;

			timerModel.DecrementTime(1);
		}
		return results;
	}

	public void Update()
	{
		timerModel.DecrementTime (UnityEngine.Time.deltaTime);
	}

	public void SwitchToGameOver()
	{
		Assert.That (State != InGameStates.GameOver, "In game state is already game over");
		State = InGameStates.GameOver;
	}

	/// <summary>
	/// Doubles the price, truncating to int, and keeps every purchase at least one coin dearer; for
	/// example, 0 becomes 1, and Shuffle goes 1, 2, 4, 8.
	/// </summary>
	private void IncreasePowerupCost(PowerupEnums powerup)
	{
		int prevNextCost = _curCost [powerup];
		_curCost[powerup] = (int)(_curCost[powerup] * 2.0f);
		// at least some number more than the current cost in case it is integer 0
		if(_curCost[powerup] <= prevNextCost)
			_curCost[powerup] = prevNextCost + 1;
	}

	/// <summary>
	/// In GameOver, or for an unknown value, nothing is spent and false is returned. The methods
	/// below do not check the state themselves.
	/// </summary>
	public bool DoPowerUp(PowerupEnums powerup)
	{
		bool success = false;
		if (State != InGameStates.GameOver) 
		{
			switch (powerup) 
			{
			case PowerupEnums.Bomb:
				success = DoBombPowerup ();
				break;
			case PowerupEnums.IncreaseTime:
				success = DoTimeIncreasePowerup ();
				break;
			case PowerupEnums.Shuffle:
				success = DoShufflePowerup ();
				break;
			default:
				log.Fatal("unhandled powerup " + powerup);
				break;
			}
		} 
		else 
		{
			log.Warn("not doing powerup because state is game over");
		}

		return success;
	}

	/// <summary>
	/// Each powerup checks that the coins cover the current price, applies its effect, deducts the
	/// price, then raises it. Here the effect adds 15 seconds, which are also counted in TimeAdded.
	/// </summary>
	public bool DoTimeIncreasePowerup()
	{
		int price = _curCost[PowerupEnums.IncreaseTime];

		if(walletModel.NumCoins >= price)
		{
			timerModel.IncreaseTime(15);
			TimeAdded += 15;
			walletModel.DecreaseWallet(price);
			IncreasePowerupCost(PowerupEnums.IncreaseTime);
			return true;
		}
		return false;
	}

	public bool DoBombPowerup()
	{
		int price = _curCost[PowerupEnums.Bomb];
		if(walletModel.NumCoins >= price)
		{
			boardModel.DoBombPowerup();
			walletModel.DecreaseWallet(price);
			IncreasePowerupCost(PowerupEnums.Bomb);
			return true;
		}
		return false;
	}

	public bool DoShufflePowerup()
	{
		int price = _curCost[PowerupEnums.Shuffle];
		if(walletModel.NumCoins >= price)
		{
			boardModel.DoShufflePowerup();
			walletModel.DecreaseWallet(price);
			IncreasePowerupCost(PowerupEnums.Shuffle);
			return true;
		}
		return false;
	}
}
