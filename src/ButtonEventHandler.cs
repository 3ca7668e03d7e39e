using System;
using UnityEngine;

/// <summary>
/// The game's own button: raises onTouchUpInside when a touch that began on it is released on it.
/// </summary>
public class ButtonEventHandler : MonoBehaviour
{
	public event BtnEventHandle onTouchUpInside;

	private void OnMouseUpAsButton()
	{
		if (onTouchUpInside != null)
		{
			onTouchUpInside(this, EventArgs.Empty);
		}
	}
}
