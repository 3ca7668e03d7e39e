/*
 * Cloud-save dialog strings, kept as static fields rather than const so they can be replaced at
 * runtime.
 */
using UnityEngine;
using SimpleJSON;

public class CloudManagerTextValues
{
	public static string RestoreFromCloud = "Restore From Cloud";
	public static string CloudSaveAvailable = "Cloud Save Available";
	public static string CloudOutOfSynch = "Cloud Out Of Synch";
	public static string WouldYouLikeToUseCloud = "Would You Like To Use Cloud Save Data?";
}
