/// <summary>
/// Void delegate type with no parameters, for a button's action.
/// </summary>
public delegate void GUIButtonFunction();
