/*
 * Describes one in-app purchase with per-store product IDs, flags, display text, price and a
 * purchase callback field.
 */
using UnityEngine;

public class AVInAppID
{
    public string Name;
    public string iOSID;
    public string MacID;
    public string AndroidID;
    public string AmazonID;
    public string WindowsPhoneID;
    public string FacebookID;
    public bool Managed;
    public InAppBoughtFunction OnBought;
    public string Display;
    public bool isConsumable;
    /// <summary>
    /// Starts empty rather than null, so it can be shown before a price is filled in.
    /// </summary>
    public string Price = string.Empty;
}
