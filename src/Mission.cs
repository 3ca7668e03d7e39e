using UnityEngine;

public class Mission
{
	/// <summary>
	/// Adds to the saved progress of every mission of that type.
	/// </summary>
	public static void AddProgressToMissions(MissionType type, float amount)
	{
		string key = "MissionProgress" + type;
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + (int)amount);
	}
}
