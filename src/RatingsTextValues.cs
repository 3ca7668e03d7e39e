/*
 * Rating prompt strings; two spell out the game's name, so renaming the game means editing them.
 */
using UnityEngine;

public class RatingsTextValues {
    public static string RateThisApp = "Rate This App";
    public static string AreYouEnjoyingThisApp = "Are you enjoying Princess Run?";
    public static string WouldYouLikeToRateThisApp = "Would You Like To Rate Princess Run?";
}
