using UnityEngine;

public static class AVDebug
{
	/// <summary>
	/// Logs a step of a network request; errors go to the error log.
	/// </summary>
	public static void LogNetworkAction(string message, bool isError = false)
	{
		if (isError)
			Debug.LogError(message);
		else
			Debug.Log(message);
	}
}
