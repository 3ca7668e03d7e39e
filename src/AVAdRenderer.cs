using UnityEngine;

/// <summary>
/// Shows a house advert texture from a named slot and opens its target when tapped, falling back to
/// the Android store page when no advert is set.
/// </summary>
public class AVAdRenderer : MonoBehaviour
{
	/// <summary>
	/// The default location android.
	/// </summary>
	public string defaultLocationAndroid;
	/// <summary>
	/// The default location amazon.
	/// </summary>
	public string defaultLocationAmazon;
	/// <summary>
	/// The default location WP8.
	/// </summary>
	public string defaultLocationWP8;
	/// <summary>
	/// The default location of the w8.
	/// </summary>
	public string defaultLocationW8;	
	/// <summary>
	/// The default location web.
	/// </summary>
	public string defaultLocationWeb;
	/// <summary>
	/// The default location iOS.
	/// </summary>
	public string defaultLocationIos;
	/// <summary>
	/// Name of the slot.
	/// </summary>
	public string slotName;
	/// <summary>
	/// The default.
	/// </summary>
	public Texture webDefault,WP8Default;
	AVHouseAd advert;

    public tk2dUIItem clickItem;
	/// <summary>
	/// Listens on the assigned click item, or on a tk2dUIItem on this object when none is assigned;
	/// without either, GetComponent returns null and the subscription throws.
	/// </summary>
	void Start()
	{
        if (clickItem == null)
        {
            this.GetComponent<tk2dUIItem>().OnClick += Click;
        }
        else
        {
            clickItem.OnClick += Click;
        }
	}
	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable ()
	{	
		string filterID = "com.ixnono.princessrungame";
		filterID = "com.ixnono.princessrungame";
		AVHouseAd myAd = AVHouseAdManager.Instance.GetAdFromSlot(slotName);

		// When the slot returns an advert whose URL equals the filter ID, the slot is asked once
		// more; the second result is used even if it matches again.
		if(myAd != null && myAd.adURL.Equals(filterID))
		{
         myAd = AVHouseAdManager.Instance.GetAdFromSlot(slotName);
		}
		SetAdvert(myAd);
		
	}
	/// <summary>
	/// Sets the advert.
	/// </summary>
	/// <param name="newadvert">Newadvert.</param>
	internal void SetAdvert (AVHouseAd newadvert)
	{
		advert = newadvert;
		if (advert != null && advert.image != null)
		{
			GetComponent<Renderer>().material.mainTexture = advert.image;
		}
	}
    /// <summary>
    /// Logs the click with the slot ID and value 0, then lets the advert handle its own press.
    /// </summary>
    public void Click()
    {
        if (advert != null)
        {
            PluginInterface.GoogleAnalyticsInstance.LogEvent("houseads", "clicked", advert.slotId, 0);
            advert.AdvertPressed();
        }
        else
        {
            // The market scheme is an Android store link, used on every platform when no advert is
            // set.
            Application.OpenURL("market://details?id=" + defaultLocationAndroid);
        }
    }
}
