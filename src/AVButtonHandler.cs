/*
 * Base for button receivers: subclasses must handle release by button name; press handling is
 * optional.
 */
using UnityEngine;

public abstract class AVButtonHandler : MonoBehaviour
{	
	public virtual void MouseDown(string buttonName)
	{
	}
	
	public abstract void MouseUp(string buttonName);
}
