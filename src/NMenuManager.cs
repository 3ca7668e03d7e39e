using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu stack. Only the menu on top is shown: a push hides it and shows the new one, a pop
/// hides the top and shows the one below again. The back key goes to the menu on top.
/// </summary>
public class NMenuManager : MonoBehaviour
{
	public static NMenuManager Manager;

	public MenuMain m_MenuMain;
	public MenuShop m_MenuShop;
	public MenuFreeCoinGem m_MenuFreeCoinGem;
	public MenuMysteryCard m_MenuMysteryCard;
	public MenuMysteryCardPopup m_MenuMysteryCardPopup;
	public MenuCardCharacterUnlock m_MenuCardCharacterUnlock;
	public MenuHighScore m_MenuHighScore;
	public MenuSantaPopup m_MenuSantaPopup;
	public MenuResurrection m_MenuResurrection;
	public MenuFacebookPopup m_MenuFacebookPopup;
	public MenuFacebookPopupMainMenu m_MenuFacebookPopupMainMenu;
	public MenuGetJar m_MenuGetJar;
	public MenuOptions m_MenuOptions;
	public MenuPlay m_MenuPlay;
	public MenuNotEnoughGems m_MenuNotEnoughGems;

	public IMenu m_MenuDeath;
	public IMenu m_MenuMissions;
	public IMenu m_MenuFriends;
	public IMenu m_MenuCharacterSelect;
	public IMenu m_MenuMonthly;
	public IMenu m_MenuDaredevil;

	private readonly List<IMenu> m_MenuStack = new List<IMenu>();

	/// <summary>
	/// Run once when the shop is next popped.
	/// </summary>
	private Action m_ShopClosed;

	/// <summary>
	/// The open menus, the bottom one first.
	/// </summary>
	public IReadOnlyList<IMenu> MenuStack
	{
		get { return m_MenuStack; }
	}

	/// <summary>
	/// The menu on top, or null when none is open.
	/// </summary>
	public IMenu TopMenu
	{
		get { return m_MenuStack.Count > 0 ? m_MenuStack[m_MenuStack.Count - 1] : null; }
	}

	private void Awake()
	{
		Manager = this;
	}

	private void Start()
	{
		foreach (IMenu menu in AllMenus())
		{
			menu.Hide();
		}
		GameData.GameState = GameState.MainMenu;
		PushMenu(m_MenuMain);

		// Push registration: nothing else starts it.
		DalvaTra.AVPushNotificationManager.Instance.Initialize();
	}

	/// <summary>
	/// The Android back key.
	/// </summary>
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && TopMenu != null)
		{
			TopMenu.OnBackButtonPressed();
		}
	}

	private IMenu[] AllMenus()
	{
		return new IMenu[]
		{
			m_MenuMain, m_MenuShop, m_MenuFreeCoinGem, m_MenuMysteryCard, m_MenuMysteryCardPopup,
			m_MenuCardCharacterUnlock, m_MenuHighScore, m_MenuSantaPopup, m_MenuResurrection,
			m_MenuFacebookPopup, m_MenuFacebookPopupMainMenu, m_MenuGetJar, m_MenuOptions, m_MenuPlay,
			m_MenuNotEnoughGems, m_MenuDeath, m_MenuMissions, m_MenuFriends, m_MenuCharacterSelect,
			m_MenuMonthly, m_MenuDaredevil
		};
	}

	/// <summary>
	/// Hides the menu on top and shows this one over it.
	/// </summary>
	public void PushMenu(IMenu menu)
	{
		if (TopMenu != null)
		{
			TopMenu.Hide();
		}
		m_MenuStack.Add(menu);
		menu.Show();
	}

	/// <summary>
	/// Hides the menu on top and shows the one below again.
	/// </summary>
	public void PopMenu()
	{
		PopMenu(true);
	}

	/// <summary>
	/// Hides the menu on top; the one below is shown only when showBelow is set. Popping the shop
	/// runs its close callback once.
	/// </summary>
	public void PopMenu(bool showBelow)
	{
		IMenu top = TopMenu;
		if (top == null)
		{
			return;
		}
		m_MenuStack.RemoveAt(m_MenuStack.Count - 1);
		top.Hide();

		if (showBelow && TopMenu != null)
		{
			TopMenu.Show();
		}

		if (top == m_MenuShop && m_ShopClosed != null)
		{
			Action shopClosed = m_ShopClosed;
			m_ShopClosed = null;
			shopClosed();
		}
	}

	public void DisplayShopMenu(int tab, string from)
	{
		DisplayShopMenu(tab, from, null);
	}

	/// <summary>
	/// Tab 0 is the power-ups, 1 the gems and 2 the coins (both in-app). When the shop is already on
	/// top only the tab changes. onClosed runs once, when the shop is popped.
	/// </summary>
	public void DisplayShopMenu(int tab, string from, Action onClosed)
	{
		MenuShop.InAppFrom = from;
		m_MenuShop.PowerupScroll.SetActive(tab == 0);
		m_MenuShop.InAppScroll.SetActive(tab != 0);
		m_ShopClosed += onClosed;

		if (TopMenu != m_MenuShop)
		{
			PushMenu(m_MenuShop);
		}
	}

	/// <summary>
	/// Redraws the shop when it is the menu now on top, since what was just bought may change it.
	/// </summary>
	public void CheckShop()
	{
		if (TopMenu == m_MenuShop)
		{
			m_MenuShop.Show();
		}
	}

	public void DisplayMenuMysteryCard()
	{
		PushMenu(m_MenuMysteryCard);
	}

	/// <summary>
	/// The flag is not used.
	/// </summary>
	public void DisplayMenuMysteryCardPopup(bool flag)
	{
		PushMenu(m_MenuMysteryCardPopup);
	}

	public void DisplayMenuCardCharacterUnlock(Tokens.TokenType unlockedCharacterType)
	{
		m_MenuCardCharacterUnlock.SetCharacter(unlockedCharacterType);
		PushMenu(m_MenuCardCharacterUnlock);
	}

	/// <summary>
	/// The flag is not used.
	/// </summary>
	public void DisplayMenuHighScore(bool flag)
	{
		PushMenu(m_MenuHighScore);
	}

	/// <summary>
	/// The run is over. The flag is not used.
	/// </summary>
	public void OnDeathMenuShow(bool flag)
	{
		GameData.GameState = GameState.Death;
		PushMenu(m_MenuDeath);
	}

	public void DisplayFreeCoinsGemsMenu()
	{
		PushMenu(m_MenuFreeCoinGem);
	}

	public void DisplaySettingsMenu()
	{
		PushMenu(m_MenuOptions);
	}

	public void DisplayMissionsMenu()
	{
		PushMenu(m_MenuMissions);
	}

	public void DisplayFriendsMenu()
	{
		PushMenu(m_MenuFriends);
	}

	public void DisplayCharacterSelect()
	{
		PushMenu(m_MenuCharacterSelect);
	}

	public void DisplayMonthlyPopup()
	{
		PushMenu(m_MenuMonthly);
	}

	/// <summary>
	/// The flag is not used.
	/// </summary>
	public void DisplayDaredevilPopup(bool flag)
	{
		PushMenu(m_MenuDaredevil);
	}

	/// <summary>
	/// Writes the run's coin count on the play screen.
	/// </summary>
	public void UpdateCoinDisplay()
	{
		m_MenuPlay.CoinText.text = GameData.CoinsCollectedOnRun.ToString();
	}

	/// <summary>
	/// Starts a run with the selected character and bike; the play screen shows once the main
	/// menu's buttons have slid away. Does nothing while a run is already being played.
	/// </summary>
	public void PlayGame()
	{
		if (GameData.GameState == GameState.Playing)
		{
			return;
		}

		GameData.CoinsCollectedOnRun = 0;
		GameData.ScoreOnRun = 0;
		GameData.BoughtResurrectionsThisRun = 0;
		GameData.HitHighscore = false;
		GameData.CharacterUsedOnRun = PlayerData.CharacterSelected;
		GameData.CharacterCostumeUsedOnRun = PlayerData.CharacterCostumeSelected;
		GameData.BikeUsedOnRun = PlayerData.BikeSelected;
		GameData.GameState = GameState.Playing;

		StartCoroutine(ShowMenuPlay());
	}

	/// <summary>
	/// One frame past the main menu's slide-out, which started with this wait: hiding the main menu
	/// stops its coroutines, so its slide-out must have finished and unlocked its buttons first.
	/// </summary>
	private IEnumerator ShowMenuPlay()
	{
		yield return new WaitForSeconds(IMenu.TWEEN_POSITION_TIME);
		yield return null;
		PushMenu(m_MenuPlay);
	}

	public void ResumeGame()
	{
		GameData.GameState = GameState.Playing;
	}

	public MenuPlay GetMenuPlay()
	{
		return m_MenuPlay;
	}
}
