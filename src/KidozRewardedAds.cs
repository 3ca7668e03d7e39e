/*
 * Connects the game to the Heyzap ad SDK. Start begins the SDK with a publisher id, fetches an
 * interstitial and a rewarded video in advance, and registers listeners for rewarded display
 * results and for banners. ShowVideo stores which reward to grant and a callback in static fields,
 * then shows the rewarded video. VideoShown grants that reward when the SDK reports a completed
 * video, runs the callback once and resets the type. Because type and UpdateCallBack are static,
 * only one pending reward is tracked at a time.
 */
using System;
using Heyzap;
using UnityEngine;


public class KidozRewardedAds : MonoBehaviour
        {
            
            
            /// <summary>
            /// Static banner flags: the banner listener sets LoadedBanner, and HideBanner clears
            /// one of the two.
            /// </summary>
            public static bool DisplayBanner;
            public static bool LoadedBanner = false;
            
            
    
            /// <summary>
            /// Reward pending for the next completed video; while it is none, VideoShown ignores
            /// results.
            /// </summary>
            public static RewardType type = RewardType.none;

            /// <summary>
            /// Run once after a reward is granted, then cleared.
            /// </summary>
            public static Action UpdateCallBack;

            private bool firstLoad = true;


            private static AVMsgBoxHandler kx;

            // Start is called before the first frame update
            public void Start()
            {
                HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
                
                HZInterstitialAd.Fetch();

                // VideoShown receives every rewarded-video display state, not only completions.
                HZIncentivizedAd.SetDisplayListener(VideoShown);
                
                HZIncentivizedAd.Fetch ();

                
                HZBannerAd.SetDisplayListener(BannerLoaded);
            }

           
    
          
            //----------------------REWARDED

            public void RewardedReady(string value)
            {
            }

            public void OnRewardedVideoLoaded(string value)
            {
                firstLoad = false;
            }

            public void OnRewardedVideoStarted(string value)
            {
            }


            public void RewardedOpen(string value)
            {
            }

            /// <summary>
            /// Any state the banner listener reports sets LoadedBanner, not only a successful load.
            /// </summary>
            public void BannerLoaded(string state, string tag)
            {
                LoadedBanner = true;
            }

            public void InterstitialClose(string value)
            {
            }

            public void RewardClosed(string value)
            {
            }

            public void OnRewardedFail(string value)
            {
            }


            //----------BANNER

    
			public static void ShowInter()
			{
				// When no interstitial is ready, nothing is shown on this call; the fetch prepares
				// one for a later call.
				if (HZInterstitialAd.IsAvailable())
				{
					HZInterstitialAd.Show();
				}
				else
				{
					HZInterstitialAd.Fetch();
				}
			}

            public void VideoShown(string state, string tag)
            {
                Debug.Log("HHHHH" + state + " " + type);
                // Results for a video not started through ShowVideo, or one already rewarded, are
                // ignored.
                if (type == RewardType.none)
                    return;
                // Any other state leaves type and UpdateCallBack unchanged, so the pending reward
                // waits for a completion.
                if (state == "incentivized_result_complete")
                {
                    if (type == RewardType.basicCoins) // BASIC COIN REWARD
                    {
                        // Keeps the spendable total and PlayerData in step: a player with 2,500
                        // coins ends with 3,500 in both.
                        GameData.CoinsToSpend += 1000;
                        PlayerData.Coins = GameData.CoinsToSpend;

                        // Captured before UpdateCallBack is run and cleared below, so choosing YES
                        // passes the same callback on to the next video.
                        var temp = UpdateCallBack;
                        // If another dialog is open, the reward is still granted but no offer to
                        // watch again appears.
                        if (!AVMsgBox.IsShowingDialog())
                        {
                            AVMsgBox.Show("Reward ", "You earned " + 1000 + " Coin(s)! \n " +
                                                      "Would you like to watch another advert to earn another " +
                                                      1000 + " coins",
                                AVMsgBoxType.ADVERT,
                                delegate(AVMsgBoxResponse response)
                                {
                                    if (response == AVMsgBoxResponse.YES)
                                    {
                                        // Runs after type has been reset to none; ShowVideo sets
                                        // type and callback again for a new reward cycle.
                                        ShowVideo(RewardType.basicCoins, temp);
                                    }

                                    //re-display the ad!
                                },AVIconType.COIN);
                        }
                    }
                    else if (type == RewardType.basicGem)
                    {
                        GameData.GemsToSpend += 1;
                        PlayerData.Gems = GameData.GemsToSpend;

                        var temp = UpdateCallBack;
                        if (!AVMsgBox.IsShowingDialog())
                        {
                            AVMsgBox.Show("Reward ", "You earned " + 1 + " Gem(s)!\n " +
                                                      "Would you like to watch another advert to earn another " +
                                                      "Gem",
                                AVMsgBoxType.ADVERT,
                                delegate(AVMsgBoxResponse response)
                                {
                                    if (response == AVMsgBoxResponse.YES)
                                    {
                                        ShowVideo(RewardType.basicGem, temp);
                                    }

                                    //re-display the ad!
                                },AVIconType.GEM);
                        }
                    }
                    else if (type == RewardType.doubleCoins) //DOUBLE COIN REWARD
                    {
                        // Adds the run's coins a second time: a run that collected 300 coins adds
                        // another 300.
                        GameData.CoinsToSpend += GameData.CoinsCollectedOnRun;
                        PlayerData.Coins = GameData.CoinsToSpend;

                        if (
                            !AVMsgBox.IsShowingDialog()
                        )
                            AVMsgBox.Show("Reward ", "You earned " + GameData.CoinsCollectedOnRun + " Coin(s)!",
                                AVMsgBoxType.OK,
                                delegate { }, AVIconType.COIN);

                        // Zeroed so that a later doubling has nothing left to add.
                        GameData.CoinsCollectedOnRun = 0;
                    }

                    // This reward grants no currency here; instead it opens the mystery card menu.
                    if (type == RewardType.basicBounus)
                        NMenuManager.Manager.DisplayMenuMysteryCard();

                    // Runs the caller's refresh once and clears it, so a later completion cannot
                    // run it again.
                    if (UpdateCallBack != null)
                    {
                        UpdateCallBack();
                        UpdateCallBack = null;
                    }

                    AudioManager.Manager.PlaySound(GameAudioController.Instance.AdCoin);

                    // Reset last, so a repeated completion event for the same video grants
                    // nothing.
                    type = RewardType.none;
                }
            }

            public static void ShowBanner()
            {
           
               
            }

            /// <summary>
            /// If a banner was loaded, only the loaded flag is cleared; otherwise the display flag
            /// is cleared.
            /// </summary>
            public static void HideBanner()
            {
                    if (LoadedBanner)
                    LoadedBanner = false;
                
                else
                    DisplayBanner = false;
            }

            /// <summary>
            /// When no video is ready, type and callback stay as they were, a message box tells the
            /// player, and a fetch starts for a later attempt.
            /// </summary>
            public static void ShowVideo(RewardType newtype, Action newUpdate = null)
            {
                if (HZIncentivizedAd.IsAvailable())
                {
                    type = newtype;
                    UpdateCallBack = newUpdate;
                    
                    HZIncentivizedAd.Show();
                }
                else
                {
                    AVMsgBox.Show("Video Advert", "No Video Available", AVMsgBoxType.OK);
                  
                    HZIncentivizedAd.Fetch();
                }
            }

            public static bool AdLoaded()
            {
                return HZIncentivizedAd.IsAvailable();
            }
            
        }
