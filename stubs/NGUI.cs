// Stand-in for NGUI, the UI plug-in, which can't be had here: labels, panels, the sound player and
// NGUITools, with only the members that the game calls.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text { get; set; }
}

public class UIPanel : MonoBehaviour
{
}

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;

	/// <summary>
	/// Plays its clip through the speaker, a line on standard output.
	/// </summary>
	public void Play()
	{
		Console.WriteLine("sound: " + audioClip.name);
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}
}
