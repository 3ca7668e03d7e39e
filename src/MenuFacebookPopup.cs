/*
 * Shows a popup by scaling Holder from zero up to full size, and closes it by scaling Holder back
 * to zero. The connect button only logs an analytics event. Show resets the scale and starts
 * AnimatedShow. isAnimating stays set for the 0.3-second tween in either direction, so close
 * requests made during a tween are dropped. When the hide tween ends, the popup is popped off the
 * menu stack. Then either the high-score menu or the death menu is shown, depending on
 * GameData.HitHighscore.
 */
using System.Collections;
using PluginInterface;
using UnityEngine;

public class MenuFacebookPopup : IMenu {
    private Vector3 startScale = new Vector3(1, 1, 1);

    public tk2dUIItem CloseButton;
    public tk2dUIItem ConnectButton;
    public GameObject Holder;

    /// <summary>
    /// Guards BackButtonOnClick; both AnimatedShow and AnimatedHide set it before tweening and
    /// clear it after the 0.3-second wait.
    /// </summary>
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

    public IEnumerator AnimatedHide(System.Action finishAction) {
        isAnimating = true;

        TweenScale scaleTween = TweenScale.Begin(Holder, 0.3f, Vector3.zero);
        scaleTween.method = UITweener.Method.BounceIn;
        yield return new WaitForSeconds(0.3f);

        isAnimating = false;

        finishAction();
    }


    void ConnectButtonOnClick() {
        GoogleAnalyticsInstance.LogEvent("Facebook", "Login", "Facebook Popup", 0);
    }

    void BackButtonOnClick() {
        // A click during either tween, or while IsPanelShowing reports false, starts no hide, so
        // the menu is never popped twice for one popup.
        if (!isAnimating && IsPanelShowing()) {
            StartCoroutine(AnimatedHide(delegate() {
                NMenuManager.Manager.PopMenu();
                if (GameData.HitHighscore) {
                    NMenuManager.Manager.DisplayMenuHighScore(false);
                }
                else {
                    NMenuManager.Manager.OnDeathMenuShow(false);
                }
            }));
        }
    }

    public override void OnBackButtonPressed() {
        BackButtonOnClick();
    }
}
