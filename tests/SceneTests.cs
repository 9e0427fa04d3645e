/*
 * Each test builds the example scene with TestGame.NewScene, finds tile views by their model's
 * position and calls the controller's touch handlers with gestures that pick a view's object.
 * Sounds are read from standard output through TestGame.Heard, labels are read from the scene by
 * path, and Host.RunFrame advances time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs through the example's scene and the controller's touch handlers, as a player reaches them.
/// </summary>
public class SceneTests
{
	[Fact]
	public void TheStartShowsTheBoardTheScoreAndThePricedButtons()
	{
		TestGame.NewScene ();
		Dictionary<GridPos, TileView> views = GameScene.TileViewsByPlace ();

		// There are 26 views, the 5 by 5 grid plus the top tile, each keyed by its own model's
		// position. The buttons start priced shuffle 1, time 5 and bomb 6.
		Assert.Equal (26, views.Count);
		Assert.All (views, pair => Assert.Equal (pair.Key, pair.Value.Model.Pos));
		Assert.Equal ("0", GameScene.Label ("UI Root/MainPanels/States/ScoreView"));
		Assert.Equal (new[] { "shuffle 1", "+time 5", "bomb 6" }, GUI.drawnButtons.Select (button => button.Value));
	}

	[Fact]
	public void ATapSwitchesWithTheTopTileAndAWordScoresWithASound()
	{
		InGameController controller = TestGame.NewScene ();
		Dictionary<GridPos, TileView> views = GameScene.TileViewsByPlace ();
		// Start, tap and up on one tile switch it with the top tile; after a 0.35-second frame its
		// view is the one found at the top.
		controller.On_TouchStart (Touch (views, 4, 4));
		controller.On_SimpleTap (Touch (views, 4, 4));
		controller.On_TouchUp (Touch (views, 4, 4));
		Host.RunFrame (0.35f);
		Assert.Same (views[new GridPos (4, 4)], GameScene.TileViewsByPlace ()[GridPos.top]);
		Assert.Equal (InGameModel.InGameStates.Idle, controller.Model.State);

		views = GameScene.TileViewsByPlace ();
		// The word runs diagonally from (4,4) to (2,2), so diagonal neighbours join a drag.
		// Forming it plays one sound, scores 9 and leaves 26 views in place.
		TestGame.Spell ("DOG", views[new GridPos (4, 4)].Model, views[new GridPos (3, 3)].Model, views[new GridPos (2, 2)].Model);
		string heard = TestGame.Heard (() =>
		{
			controller.On_TouchStart (Touch (views, 4, 4));
			controller.On_TouchDown (Touch (views, 3, 3));
			controller.On_TouchDown (Touch (views, 2, 2));
			controller.On_TouchUp (Touch (views, 2, 2));
		});
		Assert.Equal ("sound: FormWordSuccess", heard.Trim ());
		Assert.Equal ("9", GameScene.Label ("UI Root/MainPanels/States/ScoreView"));
		Assert.Equal (26, GameScene.TileViewsByPlace ().Count);
		Assert.All (GameScene.TileViewsByPlace (), pair => Assert.Equal (pair.Key, pair.Value.Model.Pos));
	}

	[Fact]
	public void WhenTimeRunsOutTheTicksEndInGameOver()
	{
		InGameController controller = TestGame.NewScene ();
		Dictionary<GridPos, TileView> views = GameScene.TileViewsByPlace ();

		string heard = TestGame.Heard (() =>
		{
			// 61 × 30 frames of 1/30 second make 61 seconds, enough to end the game. The test
			// expects six ticks and a final LevelDone, and a touch afterwards leaves the tile
			// Idle.
			for (int frame = 0; frame < 61 * 30; ++frame)
			{
				Host.RunFrame (1f / 30);
			}
			controller.On_TouchStart (Touch (views, 0, 0));
		});

		Assert.Equal (6, heard.Split ('\n').Count (line => line.Trim () == "sound: Tick"));
		Assert.EndsWith ("sound: LevelDone", heard.Trim ());
		Assert.True (controller.completePanel.gameObject.activeSelf);
		Assert.Equal (TileModel.States.Idle, views[new GridPos (0, 0)].Model.State);
	}

	[Fact]
	public void TheWalletKeepsAWordsCoinsInPlayerPrefsAndShowsThem()
	{
		InGameController controller = TestGame.NewScene ();
		Dictionary<GridPos, TileView> views = GameScene.TileViewsByPlace ();
		TileModel[] word = { views[new GridPos (0, 0)].Model, views[new GridPos (0, 1)].Model, views[new GridPos (0, 2)].Model };
		TestGame.Spell ("CAT", word);
		// Giving one tile 3 coins makes the word pay a known amount on top of the wallet's current
		// coins.
		word[0].NumCoin = 3;
		int coins = WalletModel.Instance.NumCoins + word.Sum (tm => tm.NumCoin);

		controller.On_TouchStart (Touch (views, 0, 0));
		controller.On_TouchDown (Touch (views, 0, 1));
		controller.On_TouchDown (Touch (views, 0, 2));
		controller.On_TouchUp (Touch (views, 0, 2));

		// The new total is saved under the wallet's key and shown with N0 formatting, which groups
		// thousands.
		Assert.Equal (coins, PlayerPrefs.GetInt (WalletModel.CurrentCoinsKey, -1));
		Assert.Equal (coins.ToString ("N0"), GameScene.Label ("UI Root/MainPanels/States/WalletIndicator"));
	}

	[Fact]
	public void PowerupsArePaidThroughTheButtonsAndDoPowerUpWithASound()
	{
		InGameController controller = TestGame.NewScene ();
		WalletModel.Instance.IncreaseWallet (6 - WalletModel.Instance.NumCoins);

		// With the wallet at exactly 6, a click at the screen's horizontal middle hits the middle
		// button. After two frames the timer shows 75 and the time price doubles to 10, leaving 1
		// coin, which Shuffle then spends.
		GUI.click = new Vector3 (Screen.width / 2, Screen.height - 1, 0);
		Host.RunFrame (0);
		Host.RunFrame (0);
		Assert.Equal (75, controller.Model.timerModel.SecondsLeft);
		Assert.Equal ("+time 10", GUI.drawnButtons[1].Value);

		Assert.Equal ("sound: Powerup", TestGame.Heard (() => controller.DoPowerUp (PowerupEnums.Shuffle)).Trim ());
		Assert.Equal (0, WalletModel.Instance.NumCoins);
		controller.Model.SwitchToGameOver ();
		// Once the game is over, a power-up plays no sound.
		Assert.Equal ("", TestGame.Heard (() => controller.DoPowerUp (PowerupEnums.Shuffle)));
	}

	[Fact]
	public void TheStandInStoreOwnsNothingThatATestDidNotAdd()
	{
		TestGame.NewScene ();
		IAPManager store = IAPManager.Instance;

		// Until the Android inventory holds a product and a purchase, the store reports neither a
		// price nor a purchase.
		store.PurchaseProduct ("coins_100");
		Assert.False (store.IsPurchased ("coins_100"));
		Assert.Null (store.GetPrice ("coins_100"));

		AndroidInAppPurchaseManager.instance.inventory.AddProduct ("coins_100", "$0.99");
		AndroidInAppPurchaseManager.instance.inventory.purchases.Add (new GooglePurchaseTemplate { SKU = "coins_100" });
		Assert.Equal ("$0.99", store.GetPrice ("coins_100"));
		Assert.True (store.IsPurchased ("coins_100"));
		Assert.False (store.IsPurchased ("coins_500"));
	}

	[Fact]
	public void ThePrefabInstantiatorLeavesTheUIRootInItsPlace()
	{
		TestGame.NewScene ();
		GameObject uiRoot = GameObject.Find ("UI Root");

		// The instantiator is gone from UI Root after setup, while the panel path still resolves
		// under it.
		Assert.Null (uiRoot.GetComponent<PrefabInstantiator> ());
		Assert.NotNull (uiRoot.transform.Find ("MainPanels/States"));
	}

	[Fact]
	public void ThePlaygroundLogsAtEachLevelAndPrintsABoard()
	{
		Host.Clear ();
		new GameObject ("Playground").AddComponent<RedPlayground> ();
		System.IO.StringWriter log = new System.IO.StringWriter ();
		System.IO.TextWriter console = System.Console.Error;
		// Standard error goes to a writer for one frame. In that frame the playground logs at
		// three levels and prints a board of five rows of five capital letters.
		System.Console.SetError (log);
		Host.RunFrame (0);
		System.Console.SetError (console);

		Assert.Contains ("DEBUG RedPlayground: debug level", log.ToString ());
		Assert.Contains ("INFO RedPlayground: info level", log.ToString ());
		Assert.Contains ("WARN RedPlayground: warn level", log.ToString ());
		Assert.Matches ("DEBUG GridModel: \n([A-Z]{5}\n){5}", log.ToString ());
	}

	/// <summary>
	/// Builds a gesture whose picked object is the view at the given grid position.
	/// </summary>
	private static Gesture Touch(Dictionary<GridPos, TileView> views, int x, int y)
	{
		return new Gesture { pickObject = views[new GridPos (x, y)].gameObject };
	}
}
