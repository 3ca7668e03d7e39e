using System;
using UnityEngine;

/// <summary>
/// The settings menu.
/// </summary>
public class MenuOptions : IMenu
{
	/// <summary>
	/// Escapes text for a mailto query: spaces become %20, never '+', which mail apps would show as is.
	/// </summary>
	public static string MyEscapeURL(string text)
	{
		return Uri.EscapeDataString(text);
	}
}
