/*
 * Video-advert dialog strings, not const, so they can be replaced at runtime.
 */
using UnityEngine;

public class InterstitialsTextValues
{
	public static string VideoAdvert = "Video Advert";
	public static string NoContentAvailable = "No Content Available";
	public static string AnErrorHasOccurred = "An Error Has Occurred";
}
