/// <summary>
/// Kept as an int in PlayerData.FacebookLiked.
/// </summary>
public enum FacebookStatus
{
	NOT_LIKED,
	LIKED
}
