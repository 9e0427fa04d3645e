using System;
using System.Collections.Generic;

public static class Utils
{
	private static readonly Random _random = new Random ();

	/// <summary>
	/// Shuffles the list in place (Fisher-Yates).
	/// </summary>
	public static void Shuffle<T>(List<T> list)
	{
		for (int i = list.Count - 1; i > 0; --i)
		{
			int j = _random.Next (i + 1);
			T swap = list[i];
			list[i] = list[j];
			list[j] = swap;
		}
	}
}
