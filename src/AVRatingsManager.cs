using UnityEngine;

/// <summary>
/// Base of the platform ratings managers: the shared rate prompt, feedback e-mail and version.
/// </summary>
public class AVRatingsManager : MonoBehaviour
{
    private void Start()
    {
        OnStart();
    }

    /// <summary>
    /// Runs at Start; platforms override it for their own setup.
    /// </summary>
    protected virtual void OnStart()
    {
    }

    /// <summary>
    /// Runs the shared rate prompt.
    /// </summary>
    public virtual void AskToRate()
    {
        AVRateMe.ShowRateMePopup(null);
    }

    /// <summary>
    /// Opens a mailto URL with the escaped subject and contents.
    /// </summary>
    public virtual void OpenEmail(string sendTo, string subject, string contents)
    {
        Application.OpenURL("mailto:" + sendTo + "?subject=" + MenuOptions.MyEscapeURL(subject) + "&body=" + MenuOptions.MyEscapeURL(contents));
    }

    /// <summary>
    /// The game's version.
    /// </summary>
    public virtual string GetVersion()
    {
        return Application.version;
    }
}
