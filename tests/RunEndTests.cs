/*
 * Drives the end-of-run menus through TestGame. Each test starts the game, gets past loading and
 * sets the saved and spendable amounts. It then taps buttons by name and advances time with Wait,
 * so slide animations and countdowns finish before the menu stack, game state and totals are
 * checked. Died and Die reach the resurrection menu by pausing and pushing it directly, so a test
 * can die again after each revive.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The screens at a run's end: resurrection, the Facebook popups and the get-jar offers.
/// </summary>
public class RunEndTests
{
	/// <summary>
	/// A run started from the main menu, ended with the resurrection menu on top.
	/// </summary>
	private static TestGame Died(bool revivedBefore, int gems)
	{
		TestGame game = new TestGame();
		game.PastLoading();
		// Revived picks the offer: false shows the free tutorial revive, true the gem button. Gems
		// is set in both places because the start already copied the saved amount into
		// GemsToSpend.
		PlayerData.Revived = revivedBefore;
		PlayerData.Gems = gems;
		GameData.GemsToSpend = gems;
		game.Menus.PlayGame();
		game.Wait(1f);
		Die(game);
		return game;
	}

	private static void Die(TestGame game)
	{
		// Pausing and pushing the menu stands in for a death, and the half-second wait lets the
		// slide-in finish.
		GameData.GameState = GameState.Pause;
		game.Menus.PushMenu(game.Menus.m_MenuResurrection);
		game.Wait(0.5f);
	}

	[Fact]
	public void ResurrectionRevivesFreeFirstThenForAGem()
	{
		using (TestGame game = Died(false, 1))
		{
			MenuResurrection menu = game.Menus.m_MenuResurrection;
			Assert.True(menu.TutorialButton.activeSelf);
			Assert.False(menu.GemButton.activeSelf);
			game.Tap("ButtonTutorial");
			Assert.Equal(new[] { "MenuMain", "MenuPlay" }, game.Stack);
			Assert.Equal(GameState.Playing, GameData.GameState);
			Assert.True(PlayerData.Revived);

			Die(game);
			Assert.True(menu.GemButton.activeSelf);
			Assert.False(menu.TutorialButton.activeSelf);
			Assert.Equal("1", menu.GemsCostTextFront.text);
			game.Tap("ButtonSaveMe");
			game.Wait(0.3f);
			Assert.Equal(0, PlayerData.Gems);
			Assert.Equal(new[] { "MenuMain", "MenuPlay" }, game.Stack);
			Assert.Equal(GameState.Playing, GameData.GameState);
		}
	}

	[Fact]
	public void FacebookPopupsCloseToTheNextMenu()
	{
		using (TestGame game = new TestGame())
		{
			game.PastLoading();
			game.Menus.PushMenu(game.Menus.m_MenuFacebookPopupMainMenu);
			game.Wait(0.5f);
			game.Tap("ConnectButton");
			Assert.Contains("Analytics: Facebook / Login / Facebook Popup From Main Menu / 0", game.Output);
			// The close animates out, so right after the tap the popup is still on the stack and
			// only half a second later is it gone.
			game.Tap("CloseButton");
			Assert.Equal(new[] { "MenuMain", "MenuFacebookPopupMainMenu" }, game.Stack);
			game.Wait(0.5f);
			Assert.Equal(new[] { "MenuMain" }, game.Stack);

			// In a run the popup hands on to the high-score menu after a best score, else to the death menu.
			foreach (bool best in new[] { true, false })
			{
				GameData.HitHighscore = best;
				game.Menus.PushMenu(game.Menus.m_MenuFacebookPopup);
				game.Wait(0.5f);
				game.Tap("CloseButton");
				game.Wait(0.5f);
				Assert.Equal(best ? game.Menus.m_MenuHighScore : game.Menus.m_MenuDeath, game.Menus.TopMenu);
				// Two entries means the popup was replaced by the next menu, not stacked under it;
				// popping leaves the main menu for the next pass.
				Assert.Equal(2, game.Stack.Length);
				game.Menus.PopMenu();
			}
		}
	}

	[Fact]
	public void GetJarSlidesInWithTotalsAndOutOnBack()
	{
		using (TestGame game = new TestGame())
		{
			game.PastLoading();
			PlayerData.Coins = 250;
			PlayerData.Gems = 7;
			MenuGetJar menu = game.Menus.m_MenuGetJar;
			game.Menus.PushMenu(menu);
			game.Wait(0.5f);
			Assert.Equal("250", menu.CurrentCoinsLabel.text);
			Assert.Equal("7", menu.CurrentGemsLabel.text);
			Assert.Equal(Vector3.zero, menu.TopAnchorOffsetObject.transform.localPosition);
			Assert.Equal(Vector3.zero, menu.BottomAnchorOffsetObject.transform.localPosition);

			game.Tap("BackButton");
			game.Wait(0.2f);
			// Back first slides the top anchor upward, and the menu leaves the stack only when the
			// 0.5 s slide ends, so at 0.2 s it is still there.
			Assert.True(menu.TopAnchorOffsetObject.transform.localPosition.y > 0f);
			Assert.Equal(new[] { "MenuMain", "MenuGetJar" }, game.Stack);
			game.Wait(0.3f);
			Assert.Equal(new[] { "MenuMain" }, game.Stack);
		}
	}

	[Fact]
	public void SaveMePriceDoublesPerBoughtRevive()
	{
		using (TestGame game = Died(true, 3))
		{
			MenuResurrection menu = game.Menus.m_MenuResurrection;
			// With Revived already true the price starts at 1 gem and doubles per bought revive: 3
			// gems pay 1 leaving 2, then pay 2 leaving 0, and the next price reads 4.
			foreach (int left in new[] { 2, 0 })
			{
				game.Tap("ButtonSaveMe");
				game.Wait(0.3f);
				Assert.Equal(left, PlayerData.Gems);
				Assert.Equal(game.Menus.m_MenuPlay, game.Menus.TopMenu);
				Die(game);
			}
			Assert.Equal("4", menu.GemsCostTextFront.text);

			// Short of gems: nothing is taken and the menu stays.
			game.Tap("ButtonSaveMe");
			game.Wait(0.3f);
			Assert.Equal(0, PlayerData.Gems);
			Assert.Equal(menu, game.Menus.TopMenu);
		}
	}

	[Fact]
	public void NoChargeWhenTheMenuClosedWhileWaitingForGems()
	{
		using (TestGame game = Died(true, 0))
		{
			// With no gems and a cost of 1, Save Me waits for gems instead of charging; after Back
			// closes the menu, gems arriving must not finish the purchase.
			GameData.GemsToSpend = 1;
			game.Tap("ButtonSaveMe");
			game.Back();
			PlayerData.Gems = 5;
			GameData.GemsToSpend = 5;
			game.Wait(0.5f);
			Assert.Equal(5, PlayerData.Gems);
			Assert.Equal(0, GameData.BoughtResurrectionsThisRun);
			Assert.Equal(game.Menus.m_MenuDeath, game.Menus.TopMenu);
		}
	}

	[Fact]
	public void CountdownRunsOutIntoTheDeathMenuSoonerForSkipTaps()
	{
		using (TestGame game = Died(true, 0))
		{
			// About 0.2 s of the 3 s have run; seven skip taps take 2.1 s off.
			for (int i = 0; i < 7; i++)
				game.Tap("TapToSkip");
			game.Wait(0.3f);
			// 0.2 + 2.1 + 0.3 = 2.6 s of 3, so the countdown still runs; the next 0.4 s passes 3 s
			// and the death menu, listed as IMenu, replaces it.
			Assert.Equal(game.Menus.m_MenuResurrection, game.Menus.TopMenu);
			game.Wait(0.4f);
			Assert.Equal(new[] { "MenuMain", "MenuPlay", "IMenu" }, game.Stack);
			Assert.Equal(game.Menus.m_MenuDeath, game.Menus.TopMenu);
			Assert.Equal(GameState.Death, GameData.GameState);
		}
	}
}
