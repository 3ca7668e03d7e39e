/// <summary>
/// Void delegate type with no parameters, called with no purchase data.
/// </summary>
public delegate void InAppBoughtFunction();
