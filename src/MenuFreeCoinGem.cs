/*
 * Menu that offers free coins and gems. It shows the current balances and hides each social offer
 * once its stored status says it was done. The Facebook and Twitter handlers record that status,
 * add 750 coins to GameData.CoinsToSpend, copy the total into PlayerData.Coins, refresh the labels
 * and show a reward notice. The video button asks for confirmation before requesting a rewarded
 * video. The coin and gem buttons open the shop and pass UpdateCoinsAndGems as the callback, so
 * the balances are redrawn afterwards.
 */
using System.Collections;
using UnityEngine;

public class MenuFreeCoinGem : IMenu {
    public tk2dUIItem Back;
    public tk2dUIItem GemsCoins;
    public tk2dUIItem WatchVideo;
    public tk2dUIItem LikeFacebook;
    public tk2dUIItem LikeTwitter;
    public tk2dUIItem Coins;
    public tk2dUIItem Gems;
    public tk2dTextMesh CurrentGems;
    public tk2dTextMesh CurrentCoins;
    public tk2dTextMesh FacebookRewardFront;
    public tk2dTextMesh FacebookRewardBack;
    public tk2dTextMesh TwitterRewardFront;
    public tk2dTextMesh TwitterRewardBack;
    public tk2dTextMesh VideoAdRewardFront;
    public tk2dTextMesh VideoAdRewardBack;
    public GameObject FacebookHolder;
    public GameObject TwitterHolder;
    public GameObject VideoAdHolder;
    private bool m_Animating = false;

    void Start() {
        Back.OnClick += BackButtonOnClick;
        GemsCoins.OnClick += GemCoinsOnClick;
        WatchVideo.OnClick += WatchVideoOnClick;
        // These two subscribe to OnDown, not OnClick, so the reward is granted on press rather
        // than on release.
        LikeFacebook.OnDown += LikeFacebookOnClick;
        LikeTwitter.OnDown += LikeTwitterOnClick;
        Coins.OnClick += CoinsOnClick;
        Gems.OnClick += GemsOnClick;
    }

    public override void Show() {
        base.Show();
        // N0 formats with group separators and no decimals, for example 12345 becomes "12,345"
        // under an English culture.
        CurrentGems.text = GameData.GemsToSpend.ToString("N0");
        CurrentCoins.text = GameData.CoinsToSpend.ToString("N0");

        // The labels repeat the amounts granted below: 750 coins per social action, 1 gem for the
        // video. Each back label copies its front label, so both read for example "Get 750".
        FacebookRewardFront.text = "Get " + 750;
        FacebookRewardBack.text = FacebookRewardFront.text;
        TwitterRewardFront.text = "Get " + 750;
        TwitterRewardBack.text = TwitterRewardFront.text;
        VideoAdRewardFront.text = "Get " + 1;
        VideoAdRewardBack.text = VideoAdRewardFront.text;

        // An offer stays visible until its stored status reaches the done value;
        // LikeFacebookOnClick and LikeTwitterOnClick set that value when they pay out.
        if (PlayerData.FacebookLiked == (int)FacebookStatus.LIKED) {
            FacebookHolder.SetActive(false);
        }
        else {
            FacebookHolder.SetActive(true);
        }
        if (PlayerData.TwitterLiked == (int)TwitterStatus.TWEETED) {
            TwitterHolder.SetActive(false);
        } else {
            TwitterHolder.SetActive(true);
        }
    }
    void Update()
    {
    }
    /// <summary>
    /// Contains no yield before finishing, so StartCoroutine runs it to the end at once:
    /// finishAction pops the menu before the click handler returns.
    /// </summary>
    IEnumerator AnimatedHide(System.Action finishAction)
    {
        m_Animating = true;
        m_Animating = false;
        finishAction();
        yield break;
    }

    public override void OnBackButtonPressed() {
        BackButtonOnClick();
    }

    void BackButtonOnClick() {
        if (!m_Animating)
        {
            StartCoroutine(AnimatedHide(delegate()
            {
                NMenuManager.Manager.PopMenu();
                GameAudioController.PlayMenuForward();
            }));
        }
    }

    void WatchVideoOnClick() {
        // Skips the request if a dialog is already up. The video is requested with basicGem only
        // on a YES answer, with no completion callback from this menu.
        if (!AVMsgBox.IsShowingDialog()) {
            AVMsgBox.Show("Are You Sure? ", "Do you want to watch a video for a free gem", AVMsgBoxType.YES_NO, 
                delegate(AVMsgBoxResponse response) {
                    if (response == AVMsgBoxResponse.YES) {
                        KidozRewardedAds.ShowVideo(RewardType.basicGem, null);
                    }
                }, 
            AVIconType.GEM);
        }
    }

    void LikeFacebookOnClick() {
        // The status is written before the coins are added. Example: 1,200 coins to spend become
        // 1,950, and PlayerData.Coins is set to 1,950.
        PlayerData.FacebookLiked = (int)FacebookStatus.LIKED;
        CurrentGems.text = GameData.GemsToSpend.ToString("N0");
        CurrentCoins.text = GameData.CoinsToSpend.ToString("N0");

        GameData.CoinsToSpend += 750;
        PlayerData.Coins = GameData.CoinsToSpend;

        CurrentGems.text = GameData.GemsToSpend.ToString("N0");
        CurrentCoins.text = GameData.CoinsToSpend.ToString("N0");

        FacebookHolder.SetActive(false);

        // If another dialog is already showing, the notice is skipped but the coins and status
        // change still apply.
        if (!AVMsgBox.IsShowingDialog()) { 
            AVMsgBox.Show("Reward ", "You earned " + 750 + " coins!", AVMsgBoxType.OK, delegate(AVMsgBoxResponse response) {  
            }, AVIconType.NONE);
        }
    }

    void LikeTwitterOnClick() {
        // Opens a prefilled tweet page in the browser. The reward below is granted as soon as this
        // call returns, without waiting on anything from that page.
        Application.OpenURL("https://twitter.com/intent/tweet?hashtags=BMX,TorriRo,BikeBlast&text=I%27m%20playing%20@Rad_Rider_Game%20and%20its%20totally%20rad!%20Download%20it%20and%20join%20in%20the%20fun!%20http://download.example");

        PlayerData.TwitterLiked = (int)TwitterStatus.TWEETED;
        GameData.CoinsToSpend += 750;
        PlayerData.Coins = GameData.CoinsToSpend;

        CurrentGems.text = GameData.GemsToSpend.ToString("N0");
        CurrentCoins.text = GameData.CoinsToSpend.ToString("N0");
        TwitterHolder.SetActive(false);

        if (!AVMsgBox.IsShowingDialog()) { 
            AVMsgBox.Show("Reward ", "You earned " + 750 + " coins!", AVMsgBoxType.OK, delegate(AVMsgBoxResponse response) {
            }, AVIconType.NONE);
        }
    }

    void GemCoinsOnClick() {
    }

    void UpdateCoinsAndGems() {
        CurrentCoins.text = GameData.CoinsToSpend.ToString("N0");
        CurrentGems.text = GameData.GemsToSpend.ToString("N0");
    }

    void CoinsOnClick() {
        // The shop is opened with a different first argument for coins than for gems, and it calls
        // the delegate so the balance labels reflect any purchase.
        NMenuManager.Manager.DisplayShopMenu(2, "Free Coin Gem", delegate() {
            UpdateCoinsAndGems();
        });
    }


    void GemsOnClick() {
        NMenuManager.Manager.DisplayShopMenu(1, "Free Coin Gem", delegate() {
            UpdateCoinsAndGems();
        });
    }
}
