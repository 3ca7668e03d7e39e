/*
 * Holds app-wide settings as static members: a changeable picture size, plus constants for the
 * backend, referral name, Android package identifiers, house ad feed and store target.
 */
using UnityEngine;

//Constants to be used throughout our games
public class AVAppConstants
{
    public static int PreferredPicSize = 64;
	public const string AppPHPBackendURL = "https://bb.torriro.com/api";
	public const string appReferralName = "Princess run";
	
	public const string AndroidPackageName = "com.ixnono.princessrungame";
	public const string AndroidPackageId = "com/ixnono/princessrungame/";

    public const string AndroidHouseAdLink = "http://ads.ixnono.com/ad/56.json/true";
	
    /// <summary>
    /// Being const, any branch testing this flag is fixed at compile time.
    /// </summary>
    public const bool CompileForAmazonAppStore = false;
}
