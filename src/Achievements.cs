using UnityEngine;

public class Achievements
{
	/// <summary>
	/// Adds to the saved progress of every achievement of that type.
	/// </summary>
	public static void AddProgressToAchievements(AchievementType type, float amount)
	{
		string key = "AchievementProgress" + type;
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + (int)amount);
	}
}
