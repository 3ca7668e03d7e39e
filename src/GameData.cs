using System;
using UnityEngine;

/// <summary>
/// The state of the game and of the current run. The amounts to spend and the item counts start
/// from the saved PlayerData values; the menus copy them back into PlayerData after a change.
/// </summary>
public static class GameData
{
	public static GameState GameState = GameState.MainMenu;

	public static float UpdateTimeMultiplier = 1f;
	public static float TutorialSpeed = 1f;

	public static int CoinsToSpend = PlayerData.Coins;
	public static int GemsToSpend = PlayerData.Gems;

	public static int HelmetQuantity = PlayerData.Helmet;
	public static int SuperBoostQuantity = PlayerData.SuperBoost;
	public static int DeathRocketQuantity = PlayerData.DeathRocket;

	public static int MagnetLevel = PlayerData.Magnet;
	public static int GliderLevel = PlayerData.Glider;
	public static int DoubleJumpLevel = PlayerData.DoubleJump;
	public static int ScoreDoublerLevel = PlayerData.ScoreDoubler;

	public static float HelmetTimeRemaining;
	public static bool CanUseHelmet;

	// What the player rides on this run
	public static int CharacterUsedOnRun;
	public static int CharacterCostumeUsedOnRun;
	public static int BikeUsedOnRun;
	public static int BikeCostumeUsedOnRun;

	public static int CoinsCollectedOnRun;
	public static int ScoreOnRun;
	public static int BoughtResurrectionsThisRun;
	public static int ScoreMultiplier = 1;
	public static string CoinHUDString = "0";

	public static bool UnlockedSanta;
	public static bool WatchingVid;
	public static bool JustShownAd;

	public static bool HitHighscore;
	public static int BestScore;

	/// <summary>
	/// The cell of the track the player is in; its coins are the ones that can be picked up.
	/// </summary>
	public static stCell PlayerCurrentCell;

	/// <summary>
	/// Whole days from today to the next 25 December; 0 on the day itself.
	/// </summary>
	public static int DaysRemainOfChristmas
	{
		get
		{
			DateTime today = DateTime.Today;
			DateTime christmas = new DateTime(today.Year, 12, 25);
			if (today > christmas)
				christmas = christmas.AddYears(1);

			return (christmas - today).Days;
		}
	}

	/// <summary>
	/// Counts the coins on the run and banks them at once, so a double-coins reward that adds
	/// CoinsCollectedOnRun again doubles them.
	/// </summary>
	public static void AddCoinsToRun(int coins)
	{
		CoinsCollectedOnRun += coins;
		CoinsToSpend += coins;
	}

	/// <summary>
	/// Adds to the run's score; a score past BestScore becomes the best and marks the high score.
	/// </summary>
	public static void AddScoreToRun(int score)
	{
		ScoreOnRun += score;
		if (ScoreOnRun > BestScore)
		{
			BestScore = ScoreOnRun;
			HitHighscore = true;
		}
	}
}
