/*
 * Scales a popup's Holder in from zero on Show and back to zero on close, logging an analytics
 * event with its own label when connect is clicked. isAnimating blocks close requests for the 0.3
 * seconds a tween runs. After the hide tween the menu is only popped, with no follow-up menu
 * opened.
 */
using System.Collections;
using PluginInterface;
using UnityEngine;

public class MenuFacebookPopupMainMenu : IMenu {
    private Vector3 startScale = new Vector3(1, 1, 1);

    public tk2dUIItem CloseButton;
    public tk2dUIItem ConnectButton;
    public GameObject Holder;

    bool isAnimating = false;

    void Start() {
        CloseButton.OnClick += BackButtonOnClick;
        ConnectButton.OnClick += ConnectButtonOnClick;
    }

    override public void Show() {
        base.Show();
        ResetForAnimation();
        StartCoroutine(AnimatedShow());
    }

    IEnumerator AnimatedShow() {
        isAnimating = true;
        ResetForAnimation();

        TweenScale scaleTween = TweenScale.Begin(Holder, 0.3f, startScale);
        scaleTween.method = UITweener.Method.BounceIn;
        yield return new WaitForSeconds(0.3f);

        isAnimating = false;
    }

    void ResetForAnimation() {
        Holder.transform.localScale = Vector3.zero; 
    }

    /// <summary>
    /// finishAction runs only after the 0.3-second wait and after isAnimating is cleared, so the
    /// pop happens once the panel has shrunk to zero.
    /// </summary>
    public IEnumerator AnimatedHide(System.Action finishAction) {
        isAnimating = true;

        TweenScale scaleTween = TweenScale.Begin(Holder, 0.3f, Vector3.zero);
        scaleTween.method = UITweener.Method.BounceIn;
        yield return new WaitForSeconds(0.3f);

        isAnimating = false;

        finishAction();
    }


    void ConnectButtonOnClick() {
        GoogleAnalyticsInstance.LogEvent("Facebook", "Login", "Facebook Popup From Main Menu", 0);
    }

    void BackButtonOnClick() {
        // Ignoring clicks mid-tween, or while the panel is not showing, keeps one close from
        // starting overlapping hides.
        if (!isAnimating && IsPanelShowing()) {
            StartCoroutine(AnimatedHide(delegate() {
                NMenuManager.Manager.PopMenu();
            }));
        }
    }

    public override void OnBackButtonPressed() {
        BackButtonOnClick();
    }
}
