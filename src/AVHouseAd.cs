using UnityEngine;

/// <summary>
/// One house advert: the slot it belongs to, the package id of the advertised app and its image.
/// </summary>
public class AVHouseAd
{
	/// <summary>
	/// The slot this advert is shown in.
	/// </summary>
	public string slotId;
	/// <summary>
	/// The package id of the advertised app.
	/// </summary>
	public string adURL;
	/// <summary>
	/// The advert image; null until it has loaded.
	/// </summary>
	public Texture image;

	/// <summary>
	/// Opens the store page of the advertised app.
	/// </summary>
	public void AdvertPressed()
	{
		Application.OpenURL("market://details?id=" + adURL);
	}
}
