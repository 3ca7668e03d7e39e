/// <summary>
/// Facebook failure strings held in static fields that can be replaced at runtime.
/// </summary>
public class FacebookTextValues
{	
	public static string Failed = "Failed";
	public static string FailedToPost = "Failed To Post";
}
