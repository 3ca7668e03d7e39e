/*
 * Runs the revive screen shown after the player dies, with a 3-second clock during which the
 * player can spend gems, take a free revive or start a rewarded video. Show picks the visible
 * buttons from PlayerData.Revived, sets the gem cost and starts AnimatedShow, which scales the
 * panel in and then starts one of two countdown coroutines. The purchase and free-revive
 * coroutines resurrect only while m_Showing is true, and each clears it. Back presses and
 * CountdownMenu's expiry instead stop every coroutine and send the player to the death menu.
 */
using System;
using System.Collections;
using UnityEngine;

public class MenuResurrection : IMenu
{
    private bool canPlayAudio;

    /// <summary>
    /// Recomputed on each Show as 1 doubled once per resurrection bought this run: with 2 bought,
    /// the cost is 4.
    /// </summary>
    public static int resurrectionCost = 1;

    /// <summary>
    /// Seconds elapsed on the clock. It grows with frame time and with each tap on TapToSkip.
    /// </summary>
    private float timeInCountdown;

    /// <summary>
    /// True while the panel scales in. BackButtonOnClick does nothing while it is set.
    /// </summary>
    private bool m_Animating;

    private const float TIME_ALLOWED = 3f;
    
    public tk2dTextMesh GemsCostTextFront;
    public tk2dTextMesh GemsCostTextBack;
    public Material CountdownTimerSpriteMat;
    public GameObject CountdownHand;
    public GameObject ScaleParent;
    public GameObject BackgroundLarge;
    public GameObject BackgroundSmall;
    public GameObject Countdown;
    public tk2dTextMesh CurrentGems;
    public tk2dUIItem ButtonSaveMe;
    public tk2dUIItem ButtonTutorial;
    public tk2dUIItem ButtonVideo;
    public tk2dUIItem TapToSkip;

    /// <summary>
    /// Each resurrect path checks this flag and then clears it, so only one outcome applies per
    /// showing.
    /// </summary>
    private bool m_Showing;
    /// <summary>
    /// While true, the countdown coroutines stop advancing time. Show resets it to false.
    /// </summary>
    private bool m_Paused;
    
    private GamePlayer m_GamePlayer;

    private float originalCountdownScaleX;

    public GameObject GemButton;
    public GameObject TutorialButton;
    public GameObject VideoButton;
    public GameObject CurrentGemsObject;

    void Start()
    {
        ButtonSaveMe.OnClick += ButtonSaveMeOnClick;
        TapToSkip.OnClick += TapToSkipOnClick;
        ButtonVideo.OnClick += ButtonVideoOnClick;
        ButtonTutorial.OnClick += ButtonTutorialOnClick;

        // The player whose OnMenuResurrect or SendToDeathMenu ends this menu.
        m_GamePlayer = FindObjectOfType(typeof(GamePlayer)) as GamePlayer;
    }

    private void ButtonSaveMeOnClick()
    {
        //Check if they can afford it
        if (resurrectionCost <= GameData.GemsToSpend)
        {
            StartCoroutine(WaitOnGemsPurchased());
        }
    }
    
    private void ButtonVideoOnClick()
    {
        if (Heyzap.HZIncentivizedAd.IsAvailable())
        {

            // Raising this count doubles the cost on the next Show. FreeRevive starts at once but
            // waits until the dialog below closes.
            GameData.BoughtResurrectionsThisRun++;
            StartCoroutine(FreeRevive());
            if (!AVMsgBox.IsShowingDialog())
            {
                // Answering YES plays a rewarded gem video. Any other answer just closes the
                // dialog.
                AVMsgBox.Show("Are You Sure? ", "Do you want to watch a video for a free gem",
                    AVMsgBoxType.YES_NO,
                    delegate(AVMsgBoxResponse response)
                    {
                        switch (response)
                        {
                            case AVMsgBoxResponse.YES:
                                KidozRewardedAds
                                    .ShowVideo(RewardType
                                        .basicGem, null);
                                    break;
                            default:
                                break;
                        }
                    }, AVIconType.GEM);
            }

        }
    }

    private void ButtonTutorialOnClick()
    {
        
        StartCoroutine(FreeRevive());
    }

    void TapToSkipOnClick()
    {
        // Ten taps add the full 3 seconds and end the clock.
        timeInCountdown += 0.3f;
    }
    

    IEnumerator WaitOnGemsPurchased()
    {
        // Refreshes the spendable balance from stored gems. The loop then waits each frame until
        // the balance covers the cost, and it stops if the menu closes first.
        GameData.GemsToSpend = PlayerData.Gems;

        while (resurrectionCost > GameData.GemsToSpend)
        {
            if (!m_Showing)
            {
                yield break;
            }

            yield return new WaitForEndOfFrame();
        }

        //Sometimes the get purchase callback comes too early since it's not a transaction
        yield return new WaitForSeconds(0.1f);

        // Resurrection waits until any open dialog has closed.
        while (AVMsgBox.IsShowingDialog())
        {
            yield return new WaitForEndOfFrame();
        }

        // Once the clock has expired or the back button has closed the menu, no gems are taken.
        if (m_Showing)
        {
            //gems were spent on resurrection cost
            PlayerData.Gems -= resurrectionCost;
            GameData.GemsToSpend = PlayerData.Gems;

            m_Showing = false;
            GameData.BoughtResurrectionsThisRun++;
            NMenuManager.Manager.m_MenuNotEnoughGems.GotEnoughGems = true;
            
            m_GamePlayer.OnMenuResurrect();
            NMenuManager.Manager.PopMenu();
            canPlayAudio = false;
            GameAudioController.StopGameOverTimer();
        }
    }

    IEnumerator FreeRevive()
    {
        while (AVMsgBox.IsShowingDialog())
        {
            yield return new WaitForEndOfFrame();
        }

        if (m_Showing)
        {
            // On the next showing, the gem button appears instead of the tutorial button.
            PlayerData.Revived = true;
            m_Showing = false;

            m_GamePlayer.OnMenuResurrect();
            NMenuManager.Manager.PopMenu();
            canPlayAudio = false;
            GameAudioController.StopGameOverTimer();
        }
    }

    public override void Hide()
    {
        base.Hide();
        // Stops the timer sound whenever the menu hides by any route.
        canPlayAudio = false;
        GameAudioController.StopGameOverTimer();
    }

    public override void Show()
    {
        
        base.Show();
        canPlayAudio = true;

        // A player who has already been revived is offered only the paid gem button. Otherwise the
        // free tutorial button is shown. The video button is hidden in both cases.
        if (PlayerData.Revived)
        {
            GemButton.SetActive(true);
            TutorialButton.SetActive(false);
            CurrentGemsObject.SetActive(true);
            VideoButton.SetActive(false);
            BackgroundLarge.SetActive(false);
            BackgroundSmall.SetActive(true);
            Countdown.SetActive(true);
        }
        else
        {
            BackgroundLarge.SetActive(false);
            BackgroundSmall.SetActive(true);
            GemButton.SetActive(false);
            VideoButton.SetActive(false);
            TutorialButton.SetActive(true);
            CurrentGemsObject.SetActive(true);
            Countdown.SetActive(true);
        }
        if (canPlayAudio)
        {
            GameAudioController.PlayGameOverTimer();
        }

        resurrectionCost = 1;

        // Example: with 3 bought resurrections the cost goes 1, 2, 4, 8.
        for (int i = 0; i < GameData.BoughtResurrectionsThisRun; i++)
        {
            resurrectionCost = resurrectionCost * 2;
        }
        
        GemsCostTextFront.text = resurrectionCost.ToString("N0");
        GemsCostTextBack.text = resurrectionCost.ToString("N0");

        m_Paused = false;
        m_Showing = true;
        // Shows the cached spendable gems, not PlayerData.Gems.
        CurrentGems.text = GameData.GemsToSpend + string.Empty;
        StartCoroutine(AnimatedShow());
    }

    IEnumerator AnimatedShow()
    {
        m_Animating = true;

        // The scale tweens from a quarter size to full size over 0.3 s, and the wait below matches
        // that time.
        ScaleParent.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        TweenScale scaleTween = TweenScale.Begin(ScaleParent, 0.3f, Vector3.one);
        scaleTween.method = UITweener.Method.EaseInOut;

        yield return new WaitForSeconds(0.3f);

        // Only CountdownMenu closes the menu when time runs out. JustCountdownClock just ends.
        if (PlayerData.Revived)
        {
            StartCoroutine(CountdownMenu());
        }
        else
        {
            StartCoroutine(JustCountdownClock());
        }
         // From here on, the back button works.
         m_Animating = false;
         yield break;
    }

    IEnumerator JustCountdownClock()
    {
        timeInCountdown = 0;

        while (timeInCountdown < TIME_ALLOWED)
        {
            // While paused, or while the not-enough-gems panel is open, the clock holds still.
            if (m_Paused || NMenuManager.Manager.m_MenuNotEnoughGems.IsPanelShowing())
            {
            }
            else
            {
                timeInCountdown += Time.deltaTime;

                // Cutoff falls from 1.01 to 0.01 over 3 s; at 1.5 s it is 0.51. The hand angle
                // runs from 273.6° down to -86.4°.
                float cutoff = 1.01f - (timeInCountdown / TIME_ALLOWED);
                CountdownTimerSpriteMat.SetFloat("_Cutoff", cutoff);

                CountdownHand.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, (cutoff * 360) - 90));
                ScaleParent.SetActive(true);
            }

            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator CountdownMenu()
    {
        timeInCountdown = 0;
        bool stoppedSound = false;
        while (timeInCountdown < TIME_ALLOWED)
        {
            // Time runs only when the clock is not paused and no gem panel or dialog is open.
            if (!m_Paused && !NMenuManager.Manager.m_MenuNotEnoughGems.IsPanelShowing() && !AVMsgBox.IsShowingDialog())
            {
                // Restarts the timer sound that an overlay stopped, but only if this panel is
                // still showing.
                if (stoppedSound && IsPanelShowing() && canPlayAudio)
                {
                    GameAudioController.PlayGameOverTimer();
                    stoppedSound = false;
                }

                timeInCountdown += Time.deltaTime;

                float cutoff = 1.01f - (timeInCountdown / TIME_ALLOWED);
                CountdownTimerSpriteMat.SetFloat("_Cutoff", cutoff);

                CountdownHand.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, (cutoff * 360) - 90));
                ScaleParent.SetActive(true);
            }
            else if (NMenuManager.Manager.m_MenuNotEnoughGems.IsPanelShowing()
                || AVMsgBox.IsShowingDialog())
            {
                GameAudioController.StopGameOverTimer();
                stoppedSound = true;
                ScaleParent.SetActive(false);
            }
            yield return new WaitForEndOfFrame();
        }

        // When time runs out and no resurrect path has cleared the flag, the player goes to the
        // death menu.
        if (m_Showing)
        {
            BackButtonOnClick();
        }
    }

    /// <summary>
    /// Nothing animates here: finishAction runs at once, on the coroutine's first step.
    /// </summary>
    IEnumerator AnimatedHide(Action finishAction)
    {
        canPlayAudio = false;
        GameAudioController.StopGameOverTimer();
        m_Animating = true;
        finishAction.Invoke();
        m_Animating = false;
        yield break;
    }

    private void BackButtonOnClick()
    {
        if (!m_Animating)
        {
            // Also cancels any pending purchase or free-revive coroutine, so it can no longer
            // resurrect the player.
            StopAllCoroutines();

            m_Showing = false;

            GameAudioController.PlayMenuBack();
            StartCoroutine(AnimatedHide(delegate
            {
                // The menu is popped before the player is sent on to the death menu.
                NMenuManager.Manager.PopMenu();
                m_GamePlayer.SendToDeathMenu();
            }));
        }
    }

    public override void OnBackButtonPressed()
    {
        BackButtonOnClick();
    }

    private void VideoWatched(string zone)
    {
        // Sets WatchingVid only for zone names that begin with this prefix.
        if (zone.StartsWith("ressurection"))
        {
            GameData.WatchingVid = true;
        }
    }


    IEnumerator ResumeGame()
    {
        // NMenuManager resumes the game one frame later, at the end of that frame.
        yield return new WaitForEndOfFrame();
        NMenuManager.Manager.ResumeGame();
    }
}
