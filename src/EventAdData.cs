/// <summary>
/// Void delegate type with no parameters, for signals that carry no data.
/// </summary>
public delegate void EventAdData();
