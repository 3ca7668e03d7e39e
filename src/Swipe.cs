/// <summary>
/// A swipe on the touch screen; TouchSwipeEventHandler hands on its direction.
/// </summary>
public class Swipe
{
	public enum SwipeDirection
	{
		Up,
		Down,
		Left,
		Right
	}
}
