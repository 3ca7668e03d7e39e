/*
 * Main menu panel for a Unity game. It records where its buttons rest, parks them offscreen, and
 * slides them back in when shown. The first Show runs a timed loading bar before that slide-in.
 * Later Shows go straight to the camera transition and slide-in. Most button handlers share one
 * pattern: unless a hide is already running, AnimatedHide slides everything offscreen, waits
 * TWEEN_POSITION_TIME, then runs a callback that opens another menu through NMenuManager. The back
 * button asks for confirmation before hiding and popping this menu.
 */
using System;
using System.Collections;
using Newtonsoft.Json;
using UnityEngine;
using System.Linq;
using Heyzap;

public class MenuMain : IMenu
{
	/// <summary>
	/// Set by the first Show, which runs the loading bar; later Shows skip it until the quit path clears it.
	/// </summary>
	public static bool ShownMenuBefore;

	/// <summary>
	/// Played from the start by OnLogoClick, which enables and resets it before each play.
	/// </summary>
	public TweenScale wobbleTween;

	private const float ADVERT_HEIGHT_OFFSET = 0f;

	/// <summary>
	/// Counts calls to Show over this component's lifetime; Hide does not reset it.
	/// </summary>
	private int timesShown = 0;

	#region UITeleporterButtons
	public tk2dUIItem TapToPlay;
	public tk2dUIItem Settings;
	public tk2dUIItem RobotButton;
	public tk2dUIItem WhatsNewButton;
	public tk2dUIItem ResourcePackButton;
	public tk2dUIItem Daily;
	public tk2dUIItem Friends;

	public tk2dUIItem Characters;

	public tk2dUIItem Shop;


	public tk2dUIItem FreeStuff;

	public tk2dUIItem MysteryCards;
	#endregion

	public tk2dTextMesh FreeStuffFront;
	public tk2dTextMesh FreeStuffBack;

	public GameObject FreeButtonObject;

	public GameObject PaintSplatObject;
	public GameObject TapToPlayObject;
	public GameObject SettingsObject;
	public GameObject RobotButtonObject;
	public GameObject DailyObject;
	public GameObject FriendsObject;

	public GameObject CharactersObject;
	public GameObject ShopObject;

	public GameObject Preloader;
	public tk2dClippedSprite LoadingBar;
	public GameObject LoadingText;

	/// <summary>
	/// True from the first Show until Hide, so the character is created once per showing rather
	/// than on every Show call.
	/// </summary>
	private bool createdCharacter = false;

	public tk2dSprite PaintSplat;
	/// <summary>
	/// Offsets added to resting positions to get the offscreen positions: right for the side
	/// buttons, up for settings, down for the rest. Each also adds 1 to z.
	/// </summary>
	private Vector3 RightOffset = new Vector3(3, 0, 1);
	private Vector3 UpOffset = new Vector3(0, 5, 1);
	private Vector3 DownOffset = new Vector3(0, -5, 1);


	/// <summary>
	/// True while AnimatedHide runs; handlers check it so a second tap during the tween starts no
	/// second hide or callback.
	/// </summary>
	private bool m_Animating;

	/// <summary>
	/// Resting local positions captured in Start; the show tween returns to them, and hide and
	/// reset add the offsets to them.
	/// </summary>
	private Vector3 origEventsPos;
	private Vector3 origSettingePos;
	private Vector3 origEventsRightPos;
	private Vector3 origTapToPlayPos;
	private Vector3 origMissionsPos;
	private Vector3 origDailyPos;
	private Vector3 origFriendsPos;

	private Vector3 origCharactersPos;
	private Vector3 origShopPos;

	private Vector3 origPaintSplatPos;

	private Vector3 origFreeButtonPos;
	private Vector3 origRobotButtonPos;
	private Vector3 origResourcePackButtonPos;
	private Vector3 origWhatsNewButtonPos;

	private Vector3 origMysterCardButtonPos;

	#region Animation
	private void Start()
	{
		SetPaintSplatSize();
		SetPreloaderSize();
		TapToPlay.OnClick += TapToPlayOnClick;
		Settings.OnClick +=  SettingsButtonOnClick;
		Daily.OnClick += DailyButtonOnClick;
		Friends.OnClick += FriendsButtonOnClick;
		Characters.OnClick += CharactersButtonOnClick;
		Shop.OnClick += ShopButtonOnClick;
		FreeStuff.OnClick += FreeStuffOnClick;
		MysteryCards.OnClick += MysteryCardOnClick;
		WhatsNewButton.OnClick += MonthlyPopupOnClick;

		// Positions must be read before ResetTransformsForAnimation moves the objects, or the
		// offscreen positions would be recorded as the resting ones.
		origSettingePos = SettingsObject.transform.localPosition;
		origTapToPlayPos = TapToPlayObject.transform.localPosition;
		origDailyPos = DailyObject.transform.localPosition;
		origFriendsPos = FriendsObject.transform.localPosition;
		origCharactersPos = CharactersObject.transform.localPosition;
		origPaintSplatPos = PaintSplatObject.transform.localPosition;
		origFreeButtonPos = FreeButtonObject.transform.localPosition;

		origRobotButtonPos = RobotButtonObject.transform.localPosition;
		origMysterCardButtonPos = MysteryCards.gameObject.transform.localPosition;
		origWhatsNewButtonPos = WhatsNewButton.gameObject.transform.localPosition;

		origShopPos = ShopObject.transform.localPosition;


		// Parks the animated objects offscreen so the first AnimatedShow slides them in.
		ResetTransformsForAnimation();
	}

	private void FreeStuffOnClick()
	{
		// Skipped while another dialog is open, so taps do not stack dialogs; only a YES answer
		// plays the rewarded video.
		if(!AVMsgBox.IsShowingDialog())
		{
			AVMsgBox.Show("Are You Sure? ",
				"Do you want to watch a video for a free gem",
				AVMsgBoxType.YES_NO, response => {
					if(response == AVMsgBoxResponse.YES)
					{
						KidozRewardedAds.ShowVideo(RewardType.basicGem);
					}
				}, AVIconType.GEM);
		}
	}

	/// <summary>
	/// Grows the preloader on screens taller than the 5:3 target. For 1080x2160 the ratio is 2.0,
	/// so the scale is multiplied by max(0.833, 1.2) = 1.2. Ratios at or below 1.670 leave it
	/// unchanged. Inside the branch the second term is always the larger.
	/// </summary>
	private void SetPreloaderSize()
	{
		float targetRatio = 1.6666666f;


		float screenRatio = (float)Screen.height / (float)Screen.width;

		if(screenRatio > 1.670f)
		{
			Preloader.transform.localScale = Preloader.transform.localScale * Mathf.Max(targetRatio / screenRatio, screenRatio / targetRatio);
		}
	}
		
	/// <summary>
	/// Rescales only the splat's x by target/screen ratio. A 2.0 ratio gives x times 0.833,
	/// narrowing it. A 1536x2048 screen (ratio 1.333) gives x times 1.25, widening it. Nothing
	/// happens when PaintSplat is unassigned.
	/// </summary>
	void SetPaintSplatSize()
	{
		if(PaintSplat != null)
		{
			float targetRatio = 1.6666666f;
		
			float screenRatio = (float)Screen.height / (float)Screen.width;

			Vector3 scale = PaintSplat.scale;
			scale.x = PaintSplat.scale.x * (targetRatio / screenRatio);
			PaintSplat.scale = scale;
		}
	}
		
	private void EventsRight_OnClick()
	{
	}

	private void EventsOnClick()
	{
	}

	private void OnLogoClick()
	{
		wobbleTween.enabled = true;
		wobbleTween.Reset();
		wobbleTween.Play();
	}

	private void TapToPlayOnClick()
	{
		// PlayGame is called before and regardless of the m_Animating check; the hide that follows
		// has an empty callback.
		NMenuManager.Manager.PlayGame();

		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate { }));

			AudioManager.Manager.PlaySound(GameAudioController.Instance.MenuBongoTry);
		}
	}
		
	private void MysteryCardOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate()
				{
					NMenuManager.Manager.DisplayMenuMysteryCardPopup(true);
				}
			));

			GameAudioController.PlayMenuForward();
		}
	}

	private void ResourcePackButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate()
				{
					NMenuManager.Manager.DisplayDaredevilPopup(false);
				}
			));

			GameAudioController.PlayMenuForward();
		}
	}

	private void MonthlyPopupOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate()
				{
					NMenuManager.Manager.DisplayMonthlyPopup();
				}
			));

			GameAudioController.PlayMenuForward();
		}
	}

	private void HideRobotButton()
	{
		RobotButton.gameObject.SetActive(false);
	}

	private void HideResourcePackButton()
	{
	}

	private void SettingsButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate()
				{
					NMenuManager.Manager.DisplaySettingsMenu();
				}
			));

			GameAudioController.PlayMenuForward();
		}
	}

	private void MissionsButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate()
			{
				NMenuManager.Manager.DisplayMissionsMenu();
			}
			));

			GameAudioController.PlayMenuForward();
		}
	}

	/// <summary>
	/// Opens the missions menu, the same target as MissionsButtonOnClick.
	/// </summary>
	private void DailyButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate()
				{
					NMenuManager.Manager.DisplayMissionsMenu();
				}
			));

			GameAudioController.PlayMenuForward();
		}
	}

	private void FriendsButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate()
				{
					NMenuManager.Manager.DisplayFriendsMenu();
				}
			));

			GameAudioController.PlayMenuForward();
		}
	}

	private void CharactersButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate()
				{
					NMenuManager.Manager.DisplayCharacterSelect();
				}
			));

			GameAudioController.PlayMenuForward();
		}
	}

	private void ShopButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate()
				{
					NMenuManager.Manager.DisplayShopMenu(0, "MainMenu");
				}
			));

			GameAudioController.PlayMenuForward();
		}
	}
	#endregion

	public override void Show()
	{
		KidozRewardedAds.HideBanner();


		// Only a value of 0 is changed to 1; any other stored value is left alone.
		if (PlayerData.ShownMonthlyPopup == 0)
		{
			PlayerData.ShownMonthlyPopup = 1;
		}

		// The robot button is deactivated when signed in to Facebook; nothing in this class
		// activates it again.
		if (PlayerData.SignedInToFacebook != 0)
		{
			HideRobotButton();
		}
		HideResourcePackButton();

		timesShown++;

		if (timesShown > 1 && PlayerData.NumTimesPlayed > 1 && !GameData.JustShownAd)
		{
		}

		if(!createdCharacter)
		{
			csGranRun.Instance.CreateCharacter(false, true);
		}
		createdCharacter = true;

		base.Show();

		// After the first show, the preloader is hidden and the slide-in starts immediately.
		if(MenuMain.ShownMenuBefore == true)
		{
			Preloader.SetActive(false);
			LoadingBar.gameObject.SetActive(false);
			LoadingText.gameObject.SetActive(false);
			StartCameraTransition();
			StartCoroutine(AnimatedShow());

			// Re-checked on each later Show, so the free-gem button appears only while a Heyzap
			// incentivized ad is available; the first-show path does not set it.
			FreeStuff.gameObject.SetActive(HZIncentivizedAd.IsAvailable());

		}
		else
		{
			Preloader.SetActive(true);
			LoadingBar.gameObject.SetActive(true);
			LoadingText.gameObject.SetActive(true);
			// Set before the loading coroutine runs, so a Show during loading takes the direct
			// path.
			MenuMain.ShownMenuBefore = true;
			StartCoroutine(FakeLoading());
		}

	}

	/// <summary>
	/// Fills the loading bar from half to full over six seconds, one step per frame. At 3 s the
	/// clip width is 0.5 + 0.5 * 3/6 = 0.75. If the panel stops showing, the loop ends early, but
	/// the preloader is still hidden and the show animation still starts.
	/// </summary>
	private System.Collections.IEnumerator FakeLoading()
	{
		float waitTime = 0.0f;
		const float timeToWait = 6.0f;
		
		while(waitTime < timeToWait && IsPanelShowing() == true)
		{
			waitTime += Time.deltaTime;
			LoadingBar.ClipRect = new Rect(0.0f, 0.0f, 0.5f + 0.5f * (waitTime/timeToWait), 1.0f);
			yield return new WaitForEndOfFrame();
		}
		
		Preloader.SetActive(false);
		LoadingBar.gameObject.SetActive(false);
		LoadingText.gameObject.SetActive(false);
		StartCameraTransition();
		StartCoroutine(AnimatedShow());
	}


	public override void StartCameraTransition()
	{
		csGranRun.Instance.ApplyInstantCameraTransform(CutsceneCameraTransform.AGR2_MAINMENU, true);
	}

	public override void Hide()
	{
		createdCharacter = false;
		base.Hide();
	}

	/// <summary>
	/// Makes MoveBottomButtons ignore calls while its tween runs; that method moves only
	/// SettingsObject.
	/// </summary>
	private bool movingButtons = false;
	private IEnumerator MoveBottomButtons(Vector3 pos)
	{
		if(movingButtons) yield break;
		
		movingButtons = true;
		
		AVUtility.TweenPositionEaseInOut(SettingsObject, TWEEN_POSITION_TIME, pos);
		yield return new WaitForSeconds(TWEEN_POSITION_TIME);
		
		movingButtons = false;
	}

	/// <summary>
	/// Resetting first makes the objects start offscreen even when no hide ran before. Every tween
	/// starts in the same frame and the coroutine ends without waiting for them.
	/// </summary>
	private IEnumerator AnimatedShow()
	{
		ResetTransformsForAnimation();

		TweenAlpha.Begin(TapToPlayObject, TWEEN_POSITION_TIME, 1f);

		AVUtility.TweenPositionEaseInOut(SettingsObject, TWEEN_POSITION_TIME, origSettingePos);
		AVUtility.TweenPositionEaseInOut(TapToPlayObject, TWEEN_POSITION_TIME, origTapToPlayPos);
		AVUtility.TweenPositionEaseInOut(PaintSplatObject, TWEEN_POSITION_TIME, origPaintSplatPos);
		AVUtility.TweenPositionEaseInOut(FreeButtonObject, TWEEN_POSITION_TIME, origFreeButtonPos);


		AVUtility.TweenPositionEaseInOut(RobotButtonObject, TWEEN_POSITION_TIME, origRobotButtonPos);
		AVUtility.TweenPositionEaseInOut(MysteryCards.gameObject, TWEEN_POSITION_TIME, origMysterCardButtonPos);
		AVUtility.TweenPositionEaseInOut(WhatsNewButton.gameObject, TWEEN_POSITION_TIME, origWhatsNewButtonPos);


		AVUtility.TweenPositionEaseInOut(DailyObject, TWEEN_POSITION_TIME, origDailyPos);
		AVUtility.TweenPositionEaseInOut(FriendsObject, TWEEN_POSITION_TIME, origFriendsPos);

		AVUtility.TweenPositionEaseInOut(CharactersObject, TWEEN_POSITION_TIME, origCharactersPos);
		AVUtility.TweenPositionEaseInOut(ShopObject, TWEEN_POSITION_TIME, origShopPos);

		yield break;
	}

	/// <summary>
	/// Starts every tween in the same frame, waits one tween duration, then runs the callback.
	/// m_Animating is cleared only after the callback returns, so anything the callback triggers
	/// still sees the hide as running.
	/// </summary>
	private IEnumerator AnimatedHide(System.Action finishAction)
	{
		m_Animating = true;

		TweenAlpha.Begin(TapToPlayObject, TWEEN_POSITION_TIME, 0f);

		AVUtility.TweenPositionEaseInOut(SettingsObject, TWEEN_POSITION_TIME, origSettingePos + UpOffset);
		AVUtility.TweenPositionEaseInOut(TapToPlayObject, TWEEN_POSITION_TIME, origTapToPlayPos + DownOffset);
		AVUtility.TweenPositionEaseInOut(PaintSplatObject, TWEEN_POSITION_TIME, origPaintSplatPos + DownOffset);
		AVUtility.TweenPositionEaseInOut(FreeButtonObject, TWEEN_POSITION_TIME, origFreeButtonPos + RightOffset);


		AVUtility.TweenPositionEaseInOut(RobotButtonObject, TWEEN_POSITION_TIME, origRobotButtonPos + RightOffset);
		AVUtility.TweenPositionEaseInOut(MysteryCards.gameObject, TWEEN_POSITION_TIME, origMysterCardButtonPos + RightOffset);
		AVUtility.TweenPositionEaseInOut(WhatsNewButton.gameObject, TWEEN_POSITION_TIME, origWhatsNewButtonPos + RightOffset);
		
		AVUtility.TweenPositionEaseInOut(DailyObject, TWEEN_POSITION_TIME, origDailyPos + DownOffset);
		AVUtility.TweenPositionEaseInOut(FriendsObject, TWEEN_POSITION_TIME, origFriendsPos + DownOffset);
		
		AVUtility.TweenPositionEaseInOut(CharactersObject, TWEEN_POSITION_TIME, origCharactersPos + DownOffset);
		AVUtility.TweenPositionEaseInOut(ShopObject, TWEEN_POSITION_TIME, origShopPos + DownOffset);
		
		
		yield return new WaitForSeconds(TWEEN_POSITION_TIME);

		finishAction();

		m_Animating = false;

		yield break;
	}

	/// <summary>
	/// Uses the same offset for each object as AnimatedHide, so a reset object sits where a hidden
	/// one would end up.
	/// </summary>
	private void ResetTransformsForAnimation()
	{
		SettingsObject.transform.localPosition = origSettingePos + UpOffset;

		PaintSplatObject.transform.localPosition = origPaintSplatPos + DownOffset;
		FreeButtonObject.transform.localPosition = origFreeButtonPos + RightOffset;

		RobotButtonObject.transform.localPosition = origRobotButtonPos + RightOffset;
		MysteryCards.gameObject.transform.localPosition = origMysterCardButtonPos + RightOffset;
		WhatsNewButton.gameObject.transform.localPosition = origWhatsNewButtonPos + RightOffset;

		// TapToPlay is reset to its position but not to its alpha. TweenAlpha in AnimatedHide
		// fades it to 0, and AnimatedShow fades it back in.
		TapToPlayObject.transform.localPosition = origTapToPlayPos + DownOffset;
		DailyObject.transform.localPosition = origDailyPos + DownOffset;
		FriendsObject.transform.localPosition = origFriendsPos + DownOffset;

		CharactersObject.transform.localPosition = origCharactersPos + DownOffset;
		ShopObject.transform.localPosition = origShopPos + DownOffset;
	}

	public override void OnBackButtonPressed()
	{
		// The save runs before the dialog, whether or not the player goes on to quit.
		if (!AVMsgBox.IsShowingDialog())
		{
			PlayerData.SaveAll();

			// The prompt uses the selected character's name from CharacterData.
			AVMsgBox.Show("Are You Sure?", CharacterData.GetDataForID(PlayerData.CharacterSelected).Name + " still needs your help!" + Environment.NewLine +
				"Are you sure you want to quit?",
				AVMsgBoxType.YES_NO, response =>
			{
				// YES is ignored while a hide is running. Otherwise ShownMenuBefore is cleared so
				// the next Show runs the loading bar again, then the menu slides out and is
				// popped.
				if (response == AVMsgBoxResponse.YES && !m_Animating)
				{
					MenuMain.ShownMenuBefore = false;
					StartCoroutine(AnimatedHide(delegate()
					{
						NMenuManager.Manager.PopMenu();
					}));
				}
			}, AVIconType.NONE);
		}
	}
}
