/// <summary>
/// Kept as an int in PlayerData.TwitterLiked.
/// </summary>
public enum TwitterStatus
{
	NOT_TWEETED,
	TWEETED
}
