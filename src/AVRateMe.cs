/*
 * Runs the rate-me prompt chain through AVMsgBox. The first box asks whether the player is
 * enjoying the game. YES opens the Android store listing and reports closure. Any other answer
 * hands over to a feedback prompt that can open a prefilled e-mail. Each path ends with one call
 * to the optional closure callback.
 */
using UnityEngine;

public class AVRateMe
{
	private static AVMsgBoxHandler primaryHandler, secondaryHandler;	
				
	public static void ShowRateMePopup(RateMePopupClosed popupDel)
	{
        AVMsgBox.Show("Are you enjoying Princess Run?",
             "5-STAR RATINGS HELP US PROVIDE FREE UPDATES",
             AVMsgBoxType.RATE,
             delegate (AVMsgBoxResponse response)
             {
                 if (response == AVMsgBoxResponse.YES)
                 {
                     Application.OpenURL("market://details?id=com.ixnono.princessrungame");
                     if (popupDel != null)
                         popupDel();
                 }
                 else
                 {
                     // Every response other than YES lands here, not only NO.
                     UserIsNotEnjoying(popupDel);
                 }
             },
             AVIconType.RATE);
	}
	
	public static void UserIsEnjoying(RateMePopupClosed popupDel)
	{
		AVMsgBox.Show("Rate This App",
		              "Would you like to rate Princess Run?",
		              AVMsgBoxType.YES_NO,
		              delegate (AVMsgBoxResponse response) {
                        if(response == AVMsgBoxResponse.YES)
                        {
                           Application.OpenURL("market://details?id=com.ixnono.princessrungame");
                        }
			},
		              AVIconType.RATE);
		
		// This runs right after Show returns, whichever button the user later picks in the handler
		// above.
		if(popupDel != null)
		  popupDel();
	}
	
	public static void UserIsNotEnjoying(RateMePopupClosed popupDel)
	{
		AVMsgBox.Show("We would like to hear from you",
		              "Would you like to e-mail and tell us what you think would improve Princess Run?",
		              AVMsgBoxType.YES_NO,
		              delegate (AVMsgBoxResponse response) {
			if(response == AVMsgBoxResponse.YES)
			{
				string email = "support@ixnono.com";
				// The subject carries the product name and version, and the body the device model
				// and OS, so feedback shows which build and hardware it came from.
				string subject = MenuOptions.MyEscapeURL(Application.productName + " (version: " + Application.version + ")");
				string body = MenuOptions.MyEscapeURL("Device: " + SystemInfo.deviceModel + " OS: " + SystemInfo.operatingSystem);
				Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);		
			}
		},
                AVIconType.NONE);
	
		// As in UserIsEnjoying, the callback fires straight after Show, not from the response
		// handler.
		if(popupDel != null)
			popupDel();
	}
	
	/// <summary>
	/// Callback signature for the closure notice; each method here accepts null for it.
	/// </summary>
	public delegate void RateMePopupClosed();
		
}
