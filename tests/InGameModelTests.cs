/*
 * Each test builds a fresh InGameModel through TestGame, sets tile letters to shape the grid,
 * drives the model with the game's own requests (select, form a word, switch with the top tile,
 * buy a power-up) and checks score, timer, wallet, grid and tile states. Tile moves finish only
 * when Host.RunFrame runs a 0.35-second frame, so tests needing settled tiles run one. The grid is
 * 5 by 5, and each tile's position matches its indices.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The board's rules, through InGameModel as the game joins it.
/// </summary>
public class InGameModelTests
{
	[Fact]
	public void TheWordListHoldsUpperCaseWordsOnly()
	{
		Assert.True (WordList.IsValid ("CAT"));
		Assert.False (WordList.IsValid ("cat"));
		Assert.False (WordList.IsValid ("XQZ"));
	}

	[Fact]
	public void AWordScoresAndIsReplacedWhileANonWordChangesNothing()
	{
		// The wallet is set to exactly 10 coins, so the wallet check below is 10 plus whatever the
		// three tiles carry.
		InGameModel game = TestGame.NewModel (10);
		GridModel grid = game.boardModel.gridModel;
		TileModel[] word = { grid[0, 0], grid[1, 0], grid[2, 0] };
		TestGame.Spell ("CAT", word);
		int tileCoins = word[0].NumCoin + word[1].NumCoin + word[2].NumCoin;
		float time = game.timerModel.SecondsLeft;

		foreach (TileModel tm in word)
		{
			Assert.True (game.SelectTileRequest (tm));
		}
		Assert.True (game.AttemptToFormWord ());

		// For CAT the test expects a score of 9, three seconds added to the timer and every tile's
		// coins paid in; each tile is then replaced by a new object at the same position.
		Assert.Equal (9, game.scoreModel.Score);
		Assert.Equal (time + 3, game.timerModel.SecondsLeft);
		Assert.Equal (10 + tileCoins, game.walletModel.NumCoins);
		for (int x = 0; x < 3; ++x)
		{
			Assert.NotSame (word[x], grid[x, 0]);
			Assert.Equal (new GridPos (x, 0), grid[x, 0].Pos);
		}

		TileModel[] nonWord = { grid[0, 1], grid[1, 1], grid[2, 1] };
		TestGame.Spell ("XQZ", nonWord);
		foreach (TileModel tm in nonWord)
		{
			game.SelectTileRequest (tm);
		}
		// A refused word must leave score, timer and wallet unchanged, return the game to Idle,
		// keep the same tile objects and deselect them.
		Assert.False (game.AttemptToFormWord ());

		Assert.Equal (9, game.scoreModel.Score);
		Assert.Equal (time + 3, game.timerModel.SecondsLeft);
		Assert.Equal (10 + tileCoins, game.walletModel.NumCoins);
		Assert.Equal (InGameModel.InGameStates.Idle, game.State);
		for (int x = 0; x < 3; ++x)
		{
			Assert.Same (nonWord[x], grid[x, 1]);
			Assert.Equal (TileModel.States.Idle, nonWord[x].State);
		}
	}

	[Fact]
	public void OnlyAnIdleTileOfTheGridIsSelected()
	{
		InGameModel game = TestGame.NewModel (0);
		TileModel tile = game.boardModel.gridModel[3, 3];

		// The top tile is outside the grid and can't be selected, and a second select of the same
		// tile is refused, so the count stays 1.
		Assert.False (game.SelectTileRequest (game.boardModel.TopTile));
		Assert.True (game.SelectTileRequest (tile));
		Assert.False (game.SelectTileRequest (tile));
		Assert.Equal (1, game.boardModel.NumSelectedTiles ());
	}

	[Fact]
	public void ASwitchTradesTheTappedTileWithTheTopTileAndCostsASecond()
	{
		InGameModel game = TestGame.NewModel (0);
		BoardModel board = game.boardModel;
		TileModel tapped = board.gridModel[1, 1];
		TileModel oldTop = board.TopTile;
		game.SelectTileRequest (tapped);

		Assert.True (game.AttemptToSwitchLetters (tapped));

		Assert.Same (tapped, board.TopTile);
		Assert.Equal (GridPos.top, tapped.Pos);
		Assert.Same (oldTop, board.gridModel[1, 1]);
		Assert.Equal (new GridPos (1, 1), oldTop.Pos);
		Assert.Equal (0, board.NumSelectedTiles ());
		Assert.Equal (InGameModel.InGameStates.Idle, game.State);
		// The switch takes one second, leaving 59. A further switch is refused until a 0.35-second
		// frame lets the swapped tiles settle into OnTop and Idle.
		Assert.Equal (59, game.timerModel.SecondsLeft);
		Assert.False (game.AttemptToSwitchLetters (board.gridModel[2, 2]));

		Host.RunFrame (0.35f);
		Assert.Equal (TileModel.States.OnTop, tapped.State);
		Assert.Equal (TileModel.States.Idle, oldTop.State);
		Assert.True (game.AttemptToSwitchLetters (board.gridModel[2, 2]));
	}

	[Fact]
	public void BombAndShuffleArePaidAtDoublingPricesAndRefusedWhenShortOrOver()
	{
		InGameModel game = TestGame.NewModel (7);
		GridModel grid = game.boardModel.gridModel;
		List<TileModel> before = Tiles (grid);

		// With 7 coins, the bomb's price of 6 leaves 1 and the next bomb costs 12; every grid tile
		// is a new object afterwards.
		Assert.True (game.DoPowerUp (PowerupEnums.Bomb));
		List<TileModel> bombed = Tiles (grid);
		Assert.All (bombed, tm => Assert.DoesNotContain (tm, before));
		Assert.Equal (1, game.walletModel.NumCoins);
		Assert.Equal (12, game.GetPowerupCost (PowerupEnums.Bomb));

		// Shuffle costs 1, leaving 0, and its price doubles to 2. The tiles stay Shuffling until
		// the frame runs, then hold the same set in new places with matching positions.
		game.DoPowerUp (PowerupEnums.Shuffle);
		Assert.Equal (0, game.walletModel.NumCoins);
		Assert.Equal (2, game.GetPowerupCost (PowerupEnums.Shuffle));
		Assert.All (bombed, tm => Assert.Equal (TileModel.States.Shuffling, tm.State));
		Host.RunFrame (0.35f);
		Assert.Equal (new HashSet<TileModel> (bombed), new HashSet<TileModel> (Tiles (grid)));
		for (int x = 0; x < 5; ++x)
		{
			for (int y = 0; y < 5; ++y)
			{
				Assert.Equal (new GridPos (x, y), grid[x, y].Pos);
				Assert.Equal (TileModel.States.Idle, grid[x, y].State);
			}
		}

		List<TileModel> shuffled = Tiles (grid);
		// With 0 coins both power-ups are refused, so the grid order and the bomb price stay as
		// they were.
		game.DoPowerUp (PowerupEnums.Shuffle);
		game.DoPowerUp (PowerupEnums.Bomb);
		Assert.Equal (shuffled, Tiles (grid));
		Assert.All (bombed, tm => Assert.Equal (TileModel.States.Idle, tm.State));
		Assert.Equal (12, game.GetPowerupCost (PowerupEnums.Bomb));

		game.walletModel.IncreaseWallet (100);
		game.SwitchToGameOver ();
		Assert.False (game.DoPowerUp (PowerupEnums.Bomb));
		Assert.False (game.DoPowerUp (PowerupEnums.Shuffle));
		Assert.Equal (100, game.walletModel.NumCoins);
	}

	/// <summary>
	/// Reads the grid with x outer and y inner, so two lists are equal only when every tile sits in
	/// the same place.
	/// </summary>
	private static List<TileModel> Tiles(GridModel grid)
	{
		List<TileModel> tiles = new List<TileModel> ();
		for (int x = 0; x < 5; ++x)
		{
			for (int y = 0; y < 5; ++y)
			{
				tiles.Add (grid[x, y]);
			}
		}
		return tiles;
	}
}
