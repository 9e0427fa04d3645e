// The engine's part that a phone does, in a console: it runs the frames as real time goes by, turns
// typed commands into touches and clicks, and prints the screen. Sounds come out as "sound: NAME" lines.
// `dotnet run --project example -- playground` loads the playground scene instead.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Runs the built scene in a console loop. Each pass first plays the frames for the real time that
/// went by since the last pass, then acts on the typed command, runs one zero-length frame, and
/// prints the screen. Touch commands become gesture calls on the controller, and clicks become a
/// pending GUI click. Tiles are found through the positions of their views.
/// </summary>
public static class Program
{
	private const float _frameSeconds = 1f / 30;

	public static void Main(string[] args)
	{
		if (args.Length > 0 && args[0] == "playground")
		{
			new GameObject ("Playground").AddComponent<RedPlayground> ();
			// One frame lets the playground's Start and Update run before the program ends.
			Host.RunFrame (0);
			return;
		}

		InGameController controller = GameScene.Build ();
		Console.WriteLine ("commands: word X,Y X,Y ... | tap X,Y | click shuffle|+time|bomb | wait SECONDS | quit");
		Console.WriteLine ("X 0-4 from the left, Y 0-4 from the bottom, 2,5 the top tile; $ coins, * selected, ~ moving, % shuffling");
		Stopwatch clock = Stopwatch.StartNew ();
		string line = string.Empty;
		// The first pass has an empty line, so it only plays frames and prints; the loop ends on
		// "quit" or at the end of input.
		while (line != null && line.Trim () != "quit")
		{
			// This catches up on the time spent waiting for input. For example, 0.05 s becomes a
			// frame of 1/30 s and then one of about 0.0167 s; the restart makes the next pass
			// count from here.
			RunFrames ((float)clock.Elapsed.TotalSeconds);
			clock.Restart ();
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0)
			{
				Run (controller, words);
			}
			// A zero-length frame lets behaviours react to the command and lets OnGUI redraw the
			// buttons that PrintScreen lists and Button searches.
			Host.RunFrame (0);
			PrintScreen (controller);
			line = Console.ReadLine ();
		}
	}

	private static void RunFrames(float seconds)
	{
		for (; seconds > 0; seconds -= _frameSeconds)
		{
			Host.RunFrame (Math.Min (seconds, _frameSeconds));
		}
	}

	private static void Run(InGameController controller, string[] words)
	{
		List<GameObject> touched = new List<GameObject> ();
		// Only word and tap take places, so other commands leave the list empty.
		for (int i = 1; i < words.Length && (words[0] == "word" || words[0] == "tap"); ++i)
		{
			touched.Add (Pick (words[i]));
		}
		float seconds;

		// A place with no tile drops the whole command; Pick has already said why.
		if (touched.Contains (null))
		{
			return;
		}
		else if (touched.Count > 0 && (words[0] == "word" || touched.Count == 1))
		{
			// A word touches down on each further tile and lifts on the last one; a tap with more
			// than one place fails this test and falls through to "can't do that".
			controller.On_TouchStart (new Gesture { pickObject = touched[0] });
			for (int i = 1; i < touched.Count; ++i)
			{
				controller.On_TouchDown (new Gesture { pickObject = touched[i] });
			}
			if (words[0] == "tap")
			{
				controller.On_SimpleTap (new Gesture { pickObject = touched[0] });
			}
			controller.On_TouchUp (new Gesture { pickObject = touched[touched.Count - 1] });
		}
		else if (words[0] == "click" && words.Length == 2 && Button (words[1]) != null)
		{
			Rect rect = Button (words[1]).Value;
			// The click sits at the centre of the button, so that frame's GUI.Button returns true
			// for it; RunFrame then clears the click.
			GUI.click = new Vector3 (rect.x + rect.width / 2, rect.y + rect.height / 2, 0);
			Host.RunFrame (0);
		}
		else if (words[0] == "wait" && words.Length == 2 && float.TryParse (words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
		{
			RunFrames (seconds);
		}
		else
		{
			Console.WriteLine ("can't do that: " + string.Join (" ", words));
		}
	}

	/// <summary>
	/// The tile that stands at "X,Y", as the engine's raycast would pick it; null where there is none.
	/// </summary>
	private static GameObject Pick(string place)
	{
		string[] xy = place.Split (',');
		int x, y;
		TileView view;
		// Positions are rounded to the nearest place, so a moving tile counts where it is closest.
		if (xy.Length == 2 && int.TryParse (xy[0], out x) && int.TryParse (xy[1], out y) && GameScene.TileViewsByPlace ().TryGetValue (new GridPos (x, y), out view))
		{
			return view.gameObject;
		}
		Console.WriteLine ("no tile at " + place);
		return null;
	}

	private static Rect? Button(string label)
	{
		foreach (KeyValuePair<Rect, string> button in GUI.drawnButtons)
		{
			// The label must be followed by a space in the button's text, and the first match
			// wins.
			if (button.Value.StartsWith (label + " "))
				return button.Key;
		}
		return null;
	}

	private static void PrintScreen(InGameController controller)
	{
		Console.WriteLine ();
		Console.WriteLine ("time " + GameScene.Label ("UI Root/MainPanels/States/TimerView") + "   score " + GameScene.Label ("UI Root/MainPanels/States/ScoreView") + "   coins " + GameScene.Label ("UI Root/MainPanels/States/WalletIndicator"));
		Dictionary<GridPos, TileView> views = GameScene.TileViewsByPlace ();
		// Rows count down from 5, so the top slot (2,5) prints above row 4.
		for (int y = 5; y >= 0; --y)
		{
			string row = y + " |";
			for (int x = 0; x < 5; ++x)
			{
				TileView view;
				row += views.TryGetValue (new GridPos (x, y), out view) ? Cell (view) : "    ";
			}
			Console.WriteLine (row);
		}
		Console.WriteLine ("   0   1   2   3   4");
		string buttons = string.Empty;
		foreach (KeyValuePair<Rect, string> button in GUI.drawnButtons)
		{
			buttons += "[" + button.Value + "] ";
		}
		Console.WriteLine (buttons);
		if (controller.completePanel.gameObject.activeSelf)
		{
			Console.WriteLine ("*** LEVEL COMPLETE ***");
		}
	}

	/// <summary>
	/// A tile's letter from its sprite, $ where its coin shows, and a mark for its colour.
	/// </summary>
	private static string Cell(TileView view)
	{
		SpriteRenderer sprite = view.GetComponentInChildren<SpriteRenderer> ();
		// Any colour other than white, yellow or green is shown as moving.
		string colour = sprite.color.Equals (Color.white) ? " " : sprite.color.Equals (Color.yellow) ? "*" : sprite.color.Equals (Color.green) ? "%" : "~";
		return " " + sprite.name[0] + (view.Coin.activeSelf ? "$" : " ") + colour;
	}
}
