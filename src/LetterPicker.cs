using System;

/// <summary>
/// Picks the letters and coins of new tiles.
/// </summary>
public static class LetterPicker
{
	private static readonly Random _random = new Random ();

	// How often each letter from 'A' to 'Z' comes up.
	private static readonly int[] _weights = { 9, 2, 2, 4, 12, 2, 3, 2, 9, 1, 1, 4, 2, 6, 8, 2, 1, 6, 4, 6, 4, 2, 2, 1, 2, 1 };

	public static char GetRandom()
	{
		int total = 0;
		foreach (int weight in _weights)
		{
			total += weight;
		}

		int pick = _random.Next (total);
		int letter = 0;
		while (pick >= _weights[letter])
		{
			pick -= _weights[letter];
			++letter;
		}
		return (char)('A' + letter);
	}

	/// <summary>
	/// One tile in four carries coins: 1 for a common letter (weight 4 or more), 3 for a rarer one.
	/// </summary>
	public static int GetRandomCoinAmount(char letter)
	{
		if (_random.Next (4) != 0)
		{
			return 0;
		}
		return _weights[letter - 'A'] >= 4 ? 1 : 3;
	}
}
