/*
 * Runs one game session. On Awake it creates an InGameModel, builds the board, timer, score and
 * powerup views for it, and exposes itself as Instance. Each frame it either advances the model's
 * timer or, once no seconds are left, switches the model to game over, shows the complete panel
 * and plays the level-done sound. Touch handlers turn gestures on tiles into model requests: a
 * touch starts or extends a selection, a release tries to form a word, and a tap tries to switch
 * letters.
 */
using UnityEngine;
using System.Reflection;

public class InGameController : MonoBehaviour 
{
	private static Logger _log;
	private static Logger log
	{
		get
		{ 
			if (_log == null)
				_log = new Logger(MethodInfo.GetCurrentMethod().DeclaringType);

			return _log;
		}
	}


	public UIPanel completePanel;

	public AudioClip FormWordSuccess;
	public AudioClip FormWordFail;
	public AudioClip LevelDone;
	public AudioClip PowerupSfx;

	private static InGameController _instance;
	public static InGameController Instance { get { return _instance;  } } 

	private InGameModel _inGameModel;
	public InGameModel Model { get { return _inGameModel; } }

	private void Awake()
	{
		_instance = this;
		CreateModelsAndViews ();
	}

	private void Update () 
	{
		// Once time runs out the model's Update is no longer called, so the timer stops. The
		// GameOver check makes the switch, panel and sound happen only once.
		if(_inGameModel.timerModel.SecondsLeft <= 0)
		{	
			if(_inGameModel.State != InGameModel.InGameStates.GameOver)
			{
				_inGameModel.SwitchToGameOver();
				NGUITools.SetActive (completePanel.gameObject, true);

				audio.PlayOneShot(LevelDone);
			} 
		}
		else
		{
			_inGameModel.Update ();
		}
	}

	/* models and views */
	private void CreateModelsAndViews()
	{
		_inGameModel = new InGameModel ();
		if (log.isDebugEnabled)
			_inGameModel.boardModel.DebugPrint ();

		// board
		GameObject boardGo = new GameObject ();
		BoardView boardView = boardGo.AddComponent<BoardView> ();
		boardView.SetBoardModel (_inGameModel.boardModel);
		boardGo.name = "BoardView";
		// Moves the board view one unit down from its starting position.
		boardGo.transform.localPosition = new Vector3 (boardGo.transform.localPosition.x, boardGo.transform.localPosition.y - 1.0f, 0);

		// time
		GameObject timeGo = GameObject.Find ("UI Root/MainPanels/States/TimeIndicator");
		TimerView timeView = timeGo.AddComponent<TimerView> ();
		timeView.SetTimerModel(_inGameModel.timerModel);
		timeGo.name = "TimerView";

		// score
		GameObject scoreGo = GameObject.Find ("UI Root/MainPanels/States/ScoreIndicator");
		ScoreView scoreView = scoreGo.AddComponent<ScoreView> ();
		scoreView.SetScoreModel (_inGameModel.scoreModel);
		scoreGo.name = "ScoreView";

		// powerups
		PowerupsView powerupsView = gameObject.AddComponent<PowerupsView> ();
		powerupsView.SetInGameModel (_inGameModel);
	}

	/* input handling */
	public void On_TouchStart(Gesture gesture)
	{
		log.Debug ("On_TouchStart " + gesture.pickObject);
		TileView tileView =  gesture.pickObject.GetComponent<TileView> ();
		Assert.That (tileView != null, "tileView null");

		// A new selection starts only while both the game and the touched tile are Idle.
		if (_inGameModel.State == InGameModel.InGameStates.Idle && tileView.Model.State == TileModel.States.Idle) 
		{
			bool selectAccepted = _inGameModel.SelectTileRequest (tileView.Model); 
			log.DebugFormat("selectAccepted {0}", selectAccepted);
		}
	}

	public void On_TouchDown(Gesture gesture)
	{
		TileView tileView = gesture.pickObject.GetComponent<TileView> ();
		Assert.That (tileView != null, "tileView null");

		log.DebugFormat ("On_TouchDown {0}", tileView.Model.Letter);

		// Unlike On_TouchStart, this also accepts tiles while the game is TilesSelected, so
		// further touched tiles can join an existing selection.
		if (tileView.Model.State == TileModel.States.Idle && _inGameModel.State != InGameModel.InGameStates.GameOver) 
		{
			bool selectAccepted = _inGameModel.SelectTileRequest (tileView.Model); 
			log.DebugFormat("selectAccepted {0}", selectAccepted);
		}
	}

	public void On_TouchUp(Gesture gesture)
	{
		log.Debug ("On_TouchUp " + gesture.pickObject);

		// Only a release that follows an accepted selection tries to form a word.
		if (_inGameModel.State == InGameModel.InGameStates.TilesSelected) 
		{
			bool wordFormed = _inGameModel.AttemptToFormWord ();
			
			log.DebugFormat ("wordFormed {0}", wordFormed);

			if(wordFormed)
			{
				audio.PlayOneShot(FormWordSuccess);
			}
			else
			{
				audio.PlayOneShot(FormWordFail);
			}
		}
	}

	public void On_SimpleTap(Gesture gesture) 
	{
		TileView tileView = gesture.pickObject.GetComponent<TileView>();
		if(tileView != null && tileView.Model.Pos != GridPos.top && _inGameModel.boardModel.NumSelectedTiles() <= 1 && _inGameModel.State != InGameModel.InGameStates.GameOver)
		{
			Assert.That (tileView != null, "tileView null");
			log.DebugFormat ("On_SimpleTap {0}", tileView.Model.Letter);

			_inGameModel.AttemptToSwitchLetters(tileView.Model);
		}
	}

	public void DoPowerUp(PowerupEnums powerUp) 
	{
		bool success = _inGameModel.DoPowerUp (powerUp);
	
		if(success)
		{
			audio.PlayOneShot(PowerupSfx);
		}
	}
}
