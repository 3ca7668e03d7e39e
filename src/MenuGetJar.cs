/*
 * Menu that slides a top and a bottom anchor in from 100 units off-centre while fading its
 * background sprite in. It shows coin and gem balances read from PlayerData. Show starts the
 * tweens at once and does not wait for them. Back, by button or by the hardware key, runs the
 * reverse tweens, waits for them to finish, then pops the menu. Hide snaps everything straight to
 * the off-screen state, so the next Show always animates from the same start.
 */
using System.Collections;
using UnityEngine;

public class MenuGetJar : IMenu {
    /// <summary>
    /// Used as the length of every tween here and as the wait before PopMenu, so the menu is
    /// removed right as the slide-out ends.
    /// </summary>
    const float TWEEN_COLOR_TIME = 0.4f;

    bool m_AnimatingMenu = false;

    public ButtonEventHandler BackButton;
    public ButtonEventHandler OfferAButton;
    public ButtonEventHandler OfferBButton;
    public ButtonEventHandler OfferCButton;
    public ButtonEventHandler OfferDButton;
    public ButtonEventHandler OfferEButton;
    public ButtonEventHandler OfferFButton;
    public ButtonEventHandler OfferGButton;
    public ButtonEventHandler OfferHButton;
    public UILabel CurrentCoinsLabel;
    public UILabel CurrentGemsLabel;
    public UITiledSprite BackgroundSprite;
    public GameObject TopAnchorOffsetObject;
    public GameObject BottomAnchorOffsetObject;

    const float OfferSpacing = 150;
    public GameObject OfferAOffsetObject;
    public GameObject OfferBOffsetObject;
    public GameObject OfferCOffsetObject;
    public GameObject OfferDOffsetObject;
    
    void Start() {
        BackButton.onTouchUpInside += new BtnEventHandle(BackButtonOnClick);
    }

    override public void Show() {
        base.Show();
        StartCoroutine(AnimatedShow());
        UpdateCoins();
    }

    public void UpdateCoins() {
        CurrentCoinsLabel.text = PlayerData.Coins.ToString("N0");
        CurrentGemsLabel.text = PlayerData.Gems.ToString("N0");
    }

    IEnumerator AnimatedShow() {
        // These are the start values: top 100 up, bottom 100 down, background alpha 0. The three
        // tweens then bring both anchors to zero offset and the background to opaque white over
        // 0.4 seconds.
        TopAnchorOffsetObject.transform.localPosition = new Vector3(0,100,0);
        BottomAnchorOffsetObject.transform.localPosition = new Vector3(0,-100,0);
        BackgroundSprite.color = new Color(255,255,255,0);

        TweenPosition topTween = TweenPosition.Begin(TopAnchorOffsetObject, TWEEN_COLOR_TIME, Vector3.zero);
        topTween.method = UITweener.Method.BounceIn;

        TweenPosition bottomTween = TweenPosition.Begin(BottomAnchorOffsetObject, TWEEN_COLOR_TIME, Vector3.zero);
        bottomTween.method = UITweener.Method.BounceIn;

        TweenColor backgroundColorTween = TweenColor.Begin(BackgroundSprite.gameObject, TWEEN_COLOR_TIME, Color.white);
        backgroundColorTween.method = UITweener.Method.BounceIn;
        // Nothing waits here and m_AnimatingMenu is not set, so back can be pressed while the show
        // tweens are still running.
        yield break;
    }

    public override void Hide() {
        base.Hide();
        // Resets to the same offsets and transparency that AnimatedShow starts from, so a menu
        // hidden without AnimatedHide still reopens with the full slide-in.
        TopAnchorOffsetObject.transform.localPosition = new Vector3(0,100,0);
        BottomAnchorOffsetObject.transform.localPosition = new Vector3(0,-100,0);
        BackgroundSprite.color = new Color(255,255,255,0);
    }

    IEnumerator AnimatedHide() {
        m_AnimatingMenu = true;
        TweenPosition topTween = TweenPosition.Begin(TopAnchorOffsetObject, TWEEN_COLOR_TIME, new Vector3(0,100,0));
        topTween.method = UITweener.Method.BounceIn;

        TweenPosition bottomTween = TweenPosition.Begin(BottomAnchorOffsetObject, TWEEN_COLOR_TIME, new Vector3(0,-100,0));
        bottomTween.method = UITweener.Method.BounceIn;

        TweenColor backgroundColorTween = TweenColor.Begin(BackgroundSprite.gameObject, TWEEN_COLOR_TIME, new Color(255,255,255,0));
        backgroundColorTween.method = UITweener.Method.BounceIn;

        // m_AnimatingMenu stays true through this wait, so further back presses are ignored until
        // PopMenu has run.
        yield return new WaitForSeconds(TWEEN_COLOR_TIME);

        NMenuManager.Manager.PopMenu();
        m_AnimatingMenu = false;
    }

    void BackButtonOnClick(object sender, System.EventArgs e) {
        if (!m_AnimatingMenu) {
            StartCoroutine(AnimatedHide());
            GameAudioController.PlayMenuBack();
        }
    }

    public override void OnBackButtonPressed() {
        // The hardware back key reuses the button handler; the null arguments are never read.
        BackButtonOnClick(null, null);
    }
}
