/// <summary>
/// How an item is unlocked. CharacterData.IsUnlocked takes the value as an int.
/// </summary>
public class UnlockType
{
	public const int COINS = 0;
}
