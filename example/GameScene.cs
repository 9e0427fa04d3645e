// The engine's part that a Unity scene and its prefabs hold: it builds the in-game scene, with blank
// placeholders for the art and the sounds.
using System.Collections.Generic;
using UnityEngine;

public static class GameScene
{
	/// <summary>
	/// Builds the scene, and returns the game's controller, awake.
	/// </summary>
	public static InGameController Build()
	{
		// the assets, inactive as prefabs are: letter sprites, the tile and the UI
		GameObject assets = new GameObject ("Assets");
		assets.SetActive (false);

		List<SpriteRenderer> letterTiles = new List<SpriteRenderer> ();
		for (char letter = 'A'; letter <= 'Z'; ++letter)
		{
			letterTiles.Add (Child (assets, letter.ToString ()).AddComponent<SpriteRenderer> ());
		}

		GameObject tile = Child (assets, "Tile");
		TileView tileView = tile.AddComponent<TileView> ();
		tileView.TileBackground = Child (tile, "Background");
		tileView.Text = Child (tile, "Text");
		tileView.Coin = Child (tile, "Coin");
		Resources.Register ("Tile", tile);

		GameObject ui = Child (assets, "UI");
		GameObject states = Child (Child (ui, "MainPanels"), "States");
		GameObject time = Child (states, "TimeIndicator");
		time.AddComponent<UIPlaySound> ().audioClip = new AudioClip { name = "Tick" };
		Child (time, "Label").AddComponent<UILabel> ();
		Child (Child (states, "ScoreIndicator"), "Label").AddComponent<UILabel> ();
		GameObject wallet = Child (states, "WalletIndicator");
		wallet.AddComponent<WalletView> ();
		Child (wallet, "Label").AddComponent<UILabel> ();
		GameObject complete = Child (ui, "CompletePanel");
		complete.AddComponent<UIPanel> ();
		complete.SetActive (false);

		new GameObject ("TileSpriteManager").AddComponent<TileSpriteManager> ().LetterTiles = letterTiles;

		GameObject uiRoot = new GameObject ("UI Root");
		uiRoot.SetActive (false);
		uiRoot.AddComponent<PrefabInstantiator> ().prefab = ui;
		uiRoot.SetActive (true);

		new GameObject ("IAPManager").AddComponent<IAPManager> ();

		GameObject game = new GameObject ("InGame");
		game.SetActive (false);
		game.AddComponent<AudioSource> ();
		InGameController controller = game.AddComponent<InGameController> ();
		controller.completePanel = GameObject.Find ("UI Root").transform.Find ("CompletePanel").GetComponent<UIPanel> ();
		controller.FormWordSuccess = new AudioClip { name = "FormWordSuccess" };
		controller.FormWordFail = new AudioClip { name = "FormWordFail" };
		controller.LevelDone = new AudioClip { name = "LevelDone" };
		controller.PowerupSfx = new AudioClip { name = "Powerup" };
		game.SetActive (true);
		return controller;
	}

	/// <summary>
	/// The tile views as they stand, by the board place that each stands at (top for the tile on top).
	/// </summary>
	public static Dictionary<GridPos, TileView> TileViewsByPlace()
	{
		Dictionary<GridPos, TileView> views = new Dictionary<GridPos, TileView> ();
		Vector3 corner = TileView.GetRelativeBoardPos (new GridPos (0, 0));
		float step = TileView.GetRelativeBoardPos (new GridPos (1, 1)).x - corner.x;
		foreach (Transform child in GameObject.Find ("BoardView").transform)
		{
			TileView view = child.GetComponent<TileView> ();
			int x = (int)System.Math.Round ((view.transform.localPosition.x - corner.x) / step);
			int y = (int)System.Math.Round ((view.transform.localPosition.y - corner.y) / step);
			views[new GridPos (x, y)] = view;
		}
		return views;
	}

	/// <summary>
	/// The text of the label under the UI object at that path.
	/// </summary>
	public static string Label(string path)
	{
		return GameObject.Find (path).transform.GetComponentInChildren<UILabel> ().text;
	}

	private static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject (name);
		child.transform.parent = parent.transform;
		return child;
	}
}
