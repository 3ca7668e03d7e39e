using UnityEngine;

/// <summary>
/// What the game saves. Every property reads and writes PlayerPrefs on each access; SaveAll writes
/// them to disk.
/// </summary>
public static class PlayerData
{
	// Coin prices of the consumables
	public const int HelmetPrice = 1000;
	public const int SuperBoostPrice = 2500;
	public const int DeathRockePrice = 2000;
	public const int MysteryCardPrice = 5000;

	/// <summary>
	/// Upgrade prices, one per level bought. A level equal to the length is the top level.
	/// </summary>
	public static readonly int[] MagnetPrices = { 500, 1500, 3000, 6000, 12000 };
	public static readonly int[] GliderPrices = { 500, 1500, 3000, 6000, 12000 };
	public static readonly int[] DoubleJumpPrices = { 750, 2000, 4000, 8000, 15000 };
	public static readonly int[] ScoreDoublerPrices = { 1000, 2500, 5000, 10000, 20000 };

	/// <summary>
	/// Seconds the power-up lasts at each level, 0 to the top level, so one entry more than the
	/// price array.
	/// </summary>
	public static readonly float[] MagnetLengths = { 10f, 12f, 14f, 16f, 18f, 20f };
	public static readonly float[] GliderLengths = { 10f, 12f, 14f, 16f, 18f, 20f };
	public static readonly float[] DoubleJumpLengths = { 10f, 12f, 14f, 16f, 18f, 20f };
	public static readonly float[] ScoreDoublerLengths = { 10f, 12f, 14f, 16f, 18f, 20f };

	public static int Coins
	{
		get { return PlayerPrefs.GetInt("Coins"); }
		set { PlayerPrefs.SetInt("Coins", value); }
	}

	public static int Gems
	{
		get { return PlayerPrefs.GetInt("Gems"); }
		set { PlayerPrefs.SetInt("Gems", value); }
	}

	public static int Helmet
	{
		get { return PlayerPrefs.GetInt("Helmet"); }
		set { PlayerPrefs.SetInt("Helmet", value); }
	}

	public static int SuperBoost
	{
		get { return PlayerPrefs.GetInt("SuperBoost"); }
		set { PlayerPrefs.SetInt("SuperBoost", value); }
	}

	public static int DeathRocket
	{
		get { return PlayerPrefs.GetInt("DeathRocket"); }
		set { PlayerPrefs.SetInt("DeathRocket", value); }
	}

	public static int Magnet
	{
		get { return PlayerPrefs.GetInt("Magnet"); }
		set { PlayerPrefs.SetInt("Magnet", value); }
	}

	public static int Glider
	{
		get { return PlayerPrefs.GetInt("Glider"); }
		set { PlayerPrefs.SetInt("Glider", value); }
	}

	public static int DoubleJump
	{
		get { return PlayerPrefs.GetInt("DoubleJump"); }
		set { PlayerPrefs.SetInt("DoubleJump", value); }
	}

	public static int ScoreDoubler
	{
		get { return PlayerPrefs.GetInt("ScoreDoubler"); }
		set { PlayerPrefs.SetInt("ScoreDoubler", value); }
	}

	public static int CharacterSelected
	{
		get { return PlayerPrefs.GetInt("CharacterSelected"); }
		set { PlayerPrefs.SetInt("CharacterSelected", value); }
	}

	public static int CharacterCostumeSelected
	{
		get { return PlayerPrefs.GetInt("CharacterCostumeSelected"); }
		set { PlayerPrefs.SetInt("CharacterCostumeSelected", value); }
	}

	public static int BikeSelected
	{
		get { return PlayerPrefs.GetInt("BikeSelected"); }
		set { PlayerPrefs.SetInt("BikeSelected", value); }
	}

	public static int TwitterLiked
	{
		get { return PlayerPrefs.GetInt("TwitterLiked"); }
		set { PlayerPrefs.SetInt("TwitterLiked", value); }
	}

	public static int FacebookLiked
	{
		get { return PlayerPrefs.GetInt("FacebookLiked"); }
		set { PlayerPrefs.SetInt("FacebookLiked", value); }
	}

	public static int ShownMonthlyPopup
	{
		get { return PlayerPrefs.GetInt("ShownMonthlyPopup"); }
		set { PlayerPrefs.SetInt("ShownMonthlyPopup", value); }
	}

	public static int SignedInToFacebook
	{
		get { return PlayerPrefs.GetInt("SignedInToFacebook"); }
		set { PlayerPrefs.SetInt("SignedInToFacebook", value); }
	}

	public static int NumTimesPlayed
	{
		get { return PlayerPrefs.GetInt("NumTimesPlayed"); }
		set { PlayerPrefs.SetInt("NumTimesPlayed", value); }
	}

	public static bool Revived
	{
		get { return PlayerPrefs.GetInt("Revived") == 1; }
		set { PlayerPrefs.SetInt("Revived", value ? 1 : 0); }
	}

	public static bool CompletedTutorial
	{
		get { return PlayerPrefs.GetInt("CompletedTutorial") == 1; }
		set { PlayerPrefs.SetInt("CompletedTutorial", value ? 1 : 0); }
	}

	public static void SaveAll()
	{
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Reads a value saved by SetIntSecure. A key never saved gives 0.
	/// </summary>
	public static int GetIntSecure(string key)
	{
		if (!PlayerPrefs.HasKey(key))
			return 0;

		return PlayerPrefs.GetInt(key) ^ ScrambleFor(key);
	}

	/// <summary>
	/// The "BasicScramble" save: the value is kept XORed with a number made from its key, so a
	/// plain PlayerPrefs.GetInt of the key does not give it back.
	/// </summary>
	public static void SetIntSecure(string key, int value)
	{
		PlayerPrefs.SetInt(key, value ^ ScrambleFor(key));
	}

	/// <summary>
	/// The same number for the same key on every start (string.GetHashCode is not), never 0.
	/// </summary>
	private static int ScrambleFor(string key)
	{
		int scramble = 0x5A3C96E1;
		foreach (char c in key)
			scramble = unchecked(scramble * 31 + c);

		return scramble == 0 ? 0x5A3C96E1 : scramble;
	}
}
