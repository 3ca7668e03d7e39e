/*
 * Exercises the main menu, the message box and the menu manager's stack through taps, back presses
 * and waits on a TestGame. The stack is read as menu names from bottom to top. The waits advance
 * game time so that timed steps, such as the preloader and menu transitions, finish before the
 * next assert.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu, the dialog and the menu stack, through the real menus of the player's scene.
/// </summary>
public class MenuTests
{
	[Fact]
	public void MainMenuLoadsOpensAScreenAndQuitsOnYes()
	{
		using (TestGame game = new TestGame())
		{
			MenuMain main = game.Menus.m_MenuMain;
			// At 5.5 seconds the preloader is still up and the shop button is not yet in place.
			// One second later the preloader is hidden and the button sits at zero.
			game.Wait(5.5f);
			Assert.True(main.Preloader.activeSelf);
			Assert.NotEqual(Vector3.zero, main.ShopObject.transform.localPosition);
			game.Wait(1f);
			Assert.False(main.Preloader.activeSelf);
			Assert.Equal(Vector3.zero, main.ShopObject.transform.localPosition);
			// A sprite is added to tap-to-play so its alpha can be read after the shop closes.
			UISprite tapToPlay = main.TapToPlayObject.AddComponent<UISprite>();

			game.Tap("Shop");
			game.Wait(1f);
			Assert.Equal(new[] { "MenuMain", "MenuShop" }, game.Stack);
			Assert.False(main.gameObject.activeSelf);

			// Back from the shop brings the main menu back without the preloader, with the shop
			// button in place and tap-to-play fully opaque.
			game.Back();
			game.Wait(0.5f);
			Assert.Equal(new[] { "MenuMain" }, game.Stack);
			Assert.False(main.Preloader.activeSelf);
			Assert.Equal(Vector3.zero, main.ShopObject.transform.localPosition);
			Assert.Equal(1f, tapToPlay.color.a);

			// Back on the main menu asks to quit. Yes empties the stack and clears
			// ShownMenuBefore.
			game.Back();
			Assert.Contains("Violet still needs your help!", Object.FindObjectOfType<AVMsgBox>().Message.text);
			game.Tap("YesButton");
			game.Wait(0.5f);
			Assert.Empty(game.Stack);
			Assert.False(MenuMain.ShownMenuBefore);
		}
	}

	[Fact]
	public void PlayStartsARunAndTheWayBackLeavesTheMainMenuWorking()
	{
		using (TestGame game = new TestGame())
		{
			game.PastLoading();
			// Play sets the Playing state at once, and the wait lets MenuPlay reach the stack.
			game.Tap("TapToPlay");
			Assert.Equal(GameState.Playing, GameData.GameState);
			game.Wait(1f);
			Assert.Equal(new[] { "MenuMain", "MenuPlay" }, game.Stack);
			Assert.False(game.Menus.m_MenuMain.gameObject.activeSelf);

			// The run ends in the death menu; back, back is the main menu, whose buttons answer.
			Object.FindObjectOfType<GamePlayer>().SendToDeathMenu();
			game.Back();
			game.Back();
			game.Wait(1f);
			game.Tap("Shop");
			game.Wait(1f);
			Assert.Equal(new[] { "MenuMain", "MenuShop" }, game.Stack);
			game.Back();
			game.Wait(1f);

			// Play starts a new run; the play screen's back leaves it, and play starts another.
			for (int run = 0; run < 2; run++)
			{
				game.Tap("TapToPlay");
				game.Wait(1f);
				Assert.Equal(new[] { "MenuMain", "MenuPlay" }, game.Stack);
				Assert.Equal(GameState.Playing, GameData.GameState);
				game.Back();
				game.Wait(1f);
			}
		}
	}

	[Fact]
	public void DialogShowsOneQuestionAndHandsOnTheAnswerOnce()
	{
		using (TestGame game = new TestGame())
		{
			int yes = 0;
			int other = 0;
			AVMsgBox.Show("Title", "Question?", AVMsgBoxType.YES_NO, r => { if (r == AVMsgBoxResponse.YES) yes++; else other++; }, AVIconType.GEM);
			// A second Show while one dialog is open is not stacked. The first dialog's text, its
			// YES_NO buttons and its gem icon stay, and only its callback runs.
			AVMsgBox.Show("Second", "Not stacked", AVMsgBoxType.OK, r => other++, AVIconType.NONE);
			AVMsgBox dialog = Object.FindObjectOfType<AVMsgBox>();
			Assert.True(AVMsgBox.IsShowingDialog());
			Assert.Equal("Title", dialog.Title.text);
			Assert.Equal("Question?", dialog.Message.text);
			Assert.True(dialog.YesButton.gameObject.activeSelf && dialog.NoButton.gameObject.activeSelf && dialog.GemIcon.activeSelf);
			Assert.False(dialog.OkButton.gameObject.activeSelf);

			game.Tap("YesButton");
			Assert.False(AVMsgBox.IsShowingDialog());
			Assert.Equal(1, yes);
			Assert.Equal(0, other);

			// A Show without a callback reuses the same dialog with only OK and no icon. Tapping
			// OK closes it and leaves yes at 1.
			AVMsgBox.Show("Note", "Done", AVMsgBoxType.OK);
			Assert.True(dialog.OkButton.gameObject.activeSelf);
			Assert.False(dialog.YesButton.gameObject.activeSelf || dialog.GemIcon.activeSelf);
			game.Tap("OkButton");
			Assert.False(AVMsgBox.IsShowingDialog());
			Assert.Equal(1, yes);
		}
	}

	[Fact]
	public void MenuStackPopsShowsBelowAndRunsTheShopCallbackOnce()
	{
		using (TestGame game = new TestGame())
		{
			NMenuManager menus = game.Menus;
			game.PastLoading();
			// Opening settings hides the main menu's panel, and PopMenu shows it again. Back does
			// the same.
			menus.DisplaySettingsMenu();
			Assert.False(menus.m_MenuMain.IsPanelShowing());
			menus.PopMenu();
			Assert.True(menus.m_MenuMain.IsPanelShowing());

			menus.DisplaySettingsMenu();
			game.Back();
			Assert.Equal(new[] { "MenuMain" }, game.Stack);
			Assert.True(menus.m_MenuMain.IsPanelShowing());

			menus.DisplaySettingsMenu();
			// PopMenu(false) takes settings off the stack without showing the menu below, so
			// neither panel is showing.
			menus.PopMenu(false);
			Assert.Equal(new[] { "MenuMain" }, game.Stack);
			Assert.False(menus.m_MenuMain.IsPanelShowing() || menus.m_MenuOptions.IsPanelShowing());

			int closed = 0;
			// A second DisplayShopMenu while the shop is on top does not push it twice but updates
			// InAppFrom. The first call's close callback runs once on the pop, and a later open
			// without a callback does not run it again.
			menus.DisplayShopMenu(0, "First", () => closed++);
			menus.DisplayShopMenu(1, "Again");
			Assert.Equal(new[] { "MenuMain", "MenuShop" }, game.Stack);
			Assert.Equal("Again", MenuShop.InAppFrom);
			menus.PopMenu();
			menus.DisplayShopMenu(0, "Later");
			menus.PopMenu();
			Assert.Equal(1, closed);
			Assert.Equal(new[] { "MenuMain" }, game.Stack);
		}
	}
}
