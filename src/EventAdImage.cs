/// <summary>
/// Void callback signature that receives one slot id string.
/// </summary>
public delegate void EventAdImage(string slotId);
