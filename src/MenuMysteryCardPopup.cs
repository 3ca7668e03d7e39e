/*
 * Shows a popup whose holder scales in from zero. It offers to play a rewarded video for a mystery
 * card. The buy button asks for confirmation in a yes/no message box and, on yes, plays a
 * KidozRewardedAds video. Close and back scale the holder to zero over 0.3 s and then pop the
 * menu.
 */
using UnityEngine;
using System.Collections;

public class MenuMysteryCardPopup : IMenu
{
    private static AVMsgBoxHandler msgBoxHandler;
    public tk2dUIItem BuyNow;
    public tk2dUIItem Close;
    public GameObject Holder;

    private bool isAnimating = false;
    private bool canClick = false;
    private bool isShowing = false;

    Vector3 startScale = new Vector3(1.0f, 1.0f, 1.0f);

    // Use this for initialization
    void Start()
    {
        BuyNow.OnClick += BuyButtonOnClick;
        Close.OnClick += BackButtonOnClick;
    }

    public override void Show()
    {
        base.Show();
        ResetForAnimation();

        StartCoroutine(AnimatedShow());
        isShowing = true;
    }

    /// <summary>
    /// ResetForAnimation sets the scale to zero, then it tweens up to startScale over 0.3 s with
    /// ease-in-out. isAnimating stays set for the same time, so close is ignored mid-tween.
    /// </summary>
    IEnumerator AnimatedShow()
    {
        isAnimating = true;

        ResetForAnimation();

        TweenScale scaleTween = TweenScale.Begin(Holder, 0.3f, startScale);
        scaleTween.method = UITweener.Method.EaseInOut;

        yield return new WaitForSeconds(0.3f);

        isAnimating = false;
    }

    private void ResetForAnimation()
    {
        Holder.transform.localScale = Vector3.zero;
    }

    public IEnumerator AnimatedHide(System.Action finishAction)
    {
        isAnimating = true;

        TweenScale scaleTween = TweenScale.Begin(Holder, 0.3f, Vector3.zero);
        scaleTween.method = UITweener.Method.EaseInOut;

        yield return new WaitForSeconds(0.3f);

        isAnimating = false;
        finishAction();
    }

    void BuyButtonOnClick()
    {
        // Skipped while any dialog is already open, so repeated taps cannot stack confirmations.
        if (!AVMsgBox.IsShowingDialog())
        {
            AVMsgBox.Show("Are You Sure? ", "Do you want to watch a video for a mystery card", AVMsgBoxType.YES_NO, delegate(AVMsgBoxResponse response)
            {
                if (response == AVMsgBoxResponse.YES)
                {
                    KidozRewardedAds.ShowVideo(RewardType.basicBounus);
                }
            }, AVIconType.NONE);
        }
    }

    void GoToShop()
    {
        NMenuManager.Manager.DisplayShopMenu(2, "MysteryCard");
    }
    
    void BackButtonOnClick()
    {
        // Ignored mid-animation or when the panel is not showing; the pop runs only after the 0.3
        // s scale-out.
        if (!isAnimating && IsPanelShowing())
        {
            StartCoroutine(AnimatedHide(() =>
            {
                isShowing = false;
                NMenuManager.Manager.PopMenu();
            }));
        }
    }

    public override void OnBackButtonPressed()
    {
        BackButtonOnClick();
    }
}
