/// <summary>
/// Plain data for a deferred action, holding its kind and a time of arrival.
/// </summary>
public class QueueableAction
{
	public enum QueueableActionType
	{
		JUMP
	}

	public QueueableActionType Type;
	public float TimeOfArrival;
}
