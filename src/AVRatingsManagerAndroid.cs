/*
 * Android ratings manager: sends rating, e-mail and version requests to AVAndroidInterface, while
 * start-up and the rest of the rating step stay in AVRatingsManager.
 */
using UnityEngine;

public class AVRatingsManagerAndroid : AVRatingsManager
{
    protected override void OnStart()
    {
        base.OnStart();
    }

    public override void AskToRate()
    {
        AVAndroidInterface.RateGame("Piggy Bank Mania", "com.torriro.piggybankmania");
        // The native rate call is made before the base class runs its own AskToRate logic.
        base.AskToRate();
    }

    public override void OpenEmail(string sendTo, string subject, string contents)
    {
        AVAndroidInterface.Notification.OpenEmail(sendTo, subject, contents);
    }

    public override string GetVersion()
    {
        return AVAndroidInterface.Notification.GetVersion();
    }
}
