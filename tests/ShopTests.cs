/*
 * Exercises the shop and the free coins and gems screen through TestGame. Each test opens menus by
 * tapping named buttons, buys or claims something, then checks the spendable amounts in GameData,
 * the saved ones in PlayerData and the labels on screen. Boost and Powerup find a shop row by item
 * type, and DialogMessage reads the message box in the scene. When coins are short the shop offers
 * a rewarded video, so several tests answer that dialog.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The shop, the free coins and gems screen and the rewarded videos behind them.
/// </summary>
public class ShopTests
{
	/// <summary>
	/// The main menu, then the shop with this many coins to spend.
	/// </summary>
	private static TestGame OpenShop(int coins)
	{
		TestGame game = new TestGame();
		game.PastLoading();
		// The start copies the saved coin total into CoinsToSpend, so the spendable amount is
		// overridden only after it.
		GameData.CoinsToSpend = coins;
		game.Tap("Shop");
		game.Wait(1f);
		return game;
	}

	private static MenuShop.ShopConsumable Boost(TestGame game, MenuShop.ItemType type)
	{
		// Array.Find returns null when no row has that type, so a missing item ends the test with
		// a null reference rather than an assertion.
		return Array.Find(game.Menus.m_MenuShop.ConsumableItems, i => i.itemType == type);
	}

	private static MenuShop.ShopPowerup Powerup(TestGame game, MenuShop.ItemType type)
	{
		return Array.Find(game.Menus.m_MenuShop.PowerupItems, i => i.itemType == type);
	}

	private static string DialogMessage()
	{
		return UnityEngine.Object.FindObjectOfType<AVMsgBox>().Message.text;
	}

	[Fact]
	public void ShopSellsBoostsLevelsAndCardsAndMovesBetweenTabs()
	{
		using (TestGame game = OpenShop(20000))
		{
			game.Tap("Helmet/BuyButton");
			game.Tap("SuperBoost/BuyButton");
			game.Tap("BonusBlast/BuyButton");
			// Helmet 1000, Super Boost 2500 and Bonus Blast 2000 leave 14500, shown with a
			// thousands separator; Bonus Blast is counted in DeathRocket.
			Assert.Equal(20000 - 1000 - 2500 - 2000, GameData.CoinsToSpend);
			Assert.Equal(GameData.CoinsToSpend, PlayerData.Coins);
			Assert.Equal("14,500", game.Menus.m_MenuShop.CoinAmount.text);
			Assert.Equal(new[] { 1, 1, 1 }, new[] { PlayerData.Helmet, PlayerData.SuperBoost, PlayerData.DeathRocket });
			Assert.Equal("1", Boost(game, MenuShop.ItemType.BonusBlast).itemAmount.text);

			game.Tap("Magnet/BuyButton");
			MenuShop.ShopPowerup magnet = Powerup(game, MenuShop.ItemType.Magnet);
			// The first magnet level costs 500 (14500 to 14000) and the next is priced at 1,500.
			// Only the first FullLevels entry lights at level 1.
			Assert.Equal(14000, GameData.CoinsToSpend);
			Assert.Equal(1, PlayerData.Magnet);
			Assert.Equal("Level 1", magnet.LevelText.text);
			Assert.Equal("1,500", magnet.PriceTextFront.text);
			Assert.True(magnet.FullLevels[0].gameObject.activeSelf);
			Assert.False(magnet.FullLevels[1].gameObject.activeSelf);

			game.Tap("Coins");
			Assert.True(game.Menus.m_MenuShop.InAppScroll.activeSelf);
			Assert.False(game.Menus.m_MenuShop.PowerupScroll.activeSelf);
			game.Tap("Powerups");
			Assert.True(game.Menus.m_MenuShop.PowerupScroll.activeSelf);
			game.Tap("FreeCoinGems");
			Assert.Equal(new[] { "MenuMain", "MenuShop", "MenuFreeCoinGem" }, game.Stack);
			// Escape closes the free coins screen, then the shop's own Back returns to the main
			// menu; the wait lets the main menu settle before the shop opens again.
			game.Back();
			game.Tap("Back");
			Assert.Equal(new[] { "MenuMain" }, game.Stack);

			game.Wait(1f);
			game.Tap("Shop");
			game.Wait(1f);
			game.Tap("MysteryCard/BuyButton");
			// A mystery card costs 5000 (14000 to 9000) and opens the card menu over the shop.
			Assert.Equal(9000, GameData.CoinsToSpend);
			Assert.Equal(new[] { "MenuMain", "MenuShop", "MenuMysteryCard" }, game.Stack);
		}
	}

	[Fact]
	public void FreeCoinsAndGemsGrantOnceEach()
	{
		using (TestGame game = OpenShop(0))
		{
			game.Tap("FreeCoinGems");
			MenuFreeCoinGem free = game.Menus.m_MenuFreeCoinGem;
			game.Tap("LikeFacebook");
			// Each social claim grants 750 coins and hides its holder; the Twitter one also opens
			// a tweet URL, seen in the captured output.
			Assert.Equal(750, PlayerData.Coins);
			Assert.False(free.FacebookHolder.activeSelf);
			game.Tap("OkButton");
			game.Tap("LikeTwitter");
			Assert.Equal(1500, PlayerData.Coins);
			Assert.Equal("1,500", free.CurrentCoins.text);
			Assert.Contains("OpenURL: https://twitter.com/intent/tweet", game.Output);
			Assert.False(free.TwitterHolder.activeSelf);
			game.Tap("OkButton");

			game.Tap("WatchVideo");
			game.Tap("YesButton");
			Assert.Equal(1, PlayerData.Gems);
			game.Tap("NoButton");
			game.Tap("Back");
			Assert.Equal(new[] { "MenuMain", "MenuShop" }, game.Stack);
		}
	}

	[Fact]
	public void RewardedVideosGrantTheirRewards()
	{
		using (TestGame game = new TestGame())
		{
			game.PastLoading();
			game.Tap("FreeStuff");
			game.Tap("YesButton");
			Assert.Equal(1, GameData.GemsToSpend);
			Assert.Equal(1, PlayerData.Gems);
			Assert.Contains("another", DialogMessage());
			// The one video was used up: the next is not there yet, and is fetched.
			game.Tap("YesButton");
			Assert.Equal("No Video Available", DialogMessage());
			Assert.True(Heyzap.HZIncentivizedAd.IsAvailable());
			game.Tap("OkButton");
			Assert.Equal(1, PlayerData.Gems);

			GameData.CoinsCollectedOnRun = 250;
			GameData.CoinsToSpend = 400;
			// Doubling adds the run's 250 coins to the 400 spendable, saving 650, and clears the
			// run count.
			KidozRewardedAds.ShowVideo(RewardType.doubleCoins);
			Assert.Equal(650, PlayerData.Coins);
			Assert.Equal(0, GameData.CoinsCollectedOnRun);
			game.Tap("OkButton");

			// The ad service has loaded the next video.
			Heyzap.HZIncentivizedAd.Fetch();
			game.Tap("MysteryCards");
			game.Wait(1f);
			game.Tap("BuyNow");
			game.Tap("YesButton");
			Assert.Equal(new[] { "MenuMain", "MenuMysteryCardPopup", "MenuMysteryCard" }, game.Stack);
		}
	}

	[Fact]
	public void TooFewCoinsTakeNothingAndNoGrantsNothing()
	{
		using (TestGame game = OpenShop(900))
		{
			// The helmet costs 1000, so 900 is short; declining the video offer leaves every
			// amount and the ad untouched.
			game.Tap("Helmet/BuyButton");
			Assert.Equal("NOT ENOUGH COINS!", UnityEngine.Object.FindObjectOfType<AVMsgBox>().Title.text);
			game.Tap("NoButton");
			game.Tap("Score_Doubler/BuyButton");
			game.Tap("NoButton");
			Assert.Equal(900, GameData.CoinsToSpend);
			Assert.Equal(new[] { 0, 0 }, new[] { PlayerData.Helmet, PlayerData.ScoreDoubler });
			Assert.True(Heyzap.HZIncentivizedAd.IsAvailable());

			game.Tap("Helmet/BuyButton");
			game.Tap("YesButton");
			// The video grants 1000 coins: 900 + 1000 = 1900, and buying the helmet afterward
			// takes it back to 900.
			Assert.Equal(1900, PlayerData.Coins);
			Assert.Equal("1,900", game.Menus.m_MenuShop.CoinAmount.text);
			Assert.Contains("another", DialogMessage());
			game.Tap("NoButton");
			game.Tap("Helmet/BuyButton");
			Assert.Equal(new[] { 900, 1 }, new[] { GameData.CoinsToSpend, PlayerData.Helmet });
		}
	}

	[Fact]
	public void TopLevelStopsTheBuyAndCountsTheAchievementOnce()
	{
		using (TestGame game = new TestGame())
		{
			// Set after the start's reset, so the shop shows the magnet at level 3 and two buys
			// reach the top level 5.
			GameData.MagnetLevel = 3;
			game.PastLoading();
			GameData.CoinsToSpend = 100000;
			game.Tap("Shop");
			game.Wait(1f);
			game.Tap("Magnet/BuyButton");
			// Level 4 does not count toward the upgrade achievement; reaching level 5 adds 1.
			Assert.Equal(0, PlayerPrefs.GetInt("AchievementProgress" + AchievementType.UpgradePowerup));
			game.Tap("Magnet/BuyButton");
			Assert.Equal(5, PlayerData.Magnet);
			Assert.Equal("Max", Powerup(game, MenuShop.ItemType.Magnet).PriceTextFront.text);
			game.Tap("Magnet/BuyButton");
			// Levels 4 and 5 cost 6000 and 12000; the third tap at Max takes nothing and opens no
			// dialog.
			Assert.Equal(100000 - 6000 - 12000, GameData.CoinsToSpend);
			Assert.Equal(5, GameData.MagnetLevel);
			Assert.Equal(1, PlayerPrefs.GetInt("AchievementProgress" + AchievementType.UpgradePowerup));
			Assert.False(AVMsgBox.IsShowingDialog());
		}
	}

	[Fact]
	public void ASecondFacebookPressGrantsNothing()
	{
		using (TestGame game = OpenShop(0))
		{
			game.Tap("FreeCoinGems");
			game.Tap("LikeFacebook");
			game.Tap("OkButton");
			// Program.Tap is called directly because TestGame.Tap asserts on a button that may be
			// hidden after the claim; only the coin total is checked.
			Program.Tap(game.Menus, "LikeFacebook");
			Assert.Equal(750, PlayerData.Coins);

			// The app quits and starts again: the offer stays claimed.
			PlayerLoop.Quit();
			game.Restart();
			game.PastLoading();
			game.Menus.DisplayFreeCoinsGemsMenu();
			Assert.False(game.Menus.m_MenuFreeCoinGem.FacebookHolder.activeSelf);
			Assert.Equal(750, PlayerData.Coins);
		}
	}
}
