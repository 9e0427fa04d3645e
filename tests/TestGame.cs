using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scene, the wallet and the other singletons are static: the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts games for the tests, with PlayerPrefs in a file of the tests' own.
/// </summary>
internal static class TestGame
{
	static TestGame()
	{
		PlayerPrefs.path = Path.GetTempFileName ();
	}

	public static InGameModel NewModel(int coins)
	{
		Host.Clear ();
		InGameModel game = new InGameModel ();
		game.walletModel.IncreaseWallet (coins - game.walletModel.NumCoins);
		return game;
	}

	/// <summary>
	/// Builds the example's scene and runs its first frame.
	/// </summary>
	public static InGameController NewScene()
	{
		Host.Clear ();
		InGameController controller = GameScene.Build ();
		Host.RunFrame (0);
		return controller;
	}

	public static void Spell(string word, params TileModel[] tiles)
	{
		for (int i = 0; i < tiles.Length; ++i)
		{
			tiles[i].Letter = word[i];
		}
	}

	/// <summary>
	/// What the speaker (standard output) says while the action runs.
	/// </summary>
	public static string Heard(Action action)
	{
		StringWriter speaker = new StringWriter ();
		TextWriter console = Console.Out;
		Console.SetOut (speaker);
		try
		{
			action ();
		}
		finally
		{
			Console.SetOut (console);
		}
		return speaker.ToString ();
	}
}
