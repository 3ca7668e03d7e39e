// Stand-in for the 2D Toolkit kit: UI buttons, text meshes, sprites and scroll areas.
using System;
using UnityEngine;

/// <summary>A touchable UI item: a press raises OnDown, a release on it raises OnClick.</summary>
public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown;
	public event Action OnClick;

	private void OnMouseDown()
	{
		if (OnDown != null)
			OnDown();
	}

	private void OnMouseUpAsButton()
	{
		if (OnClick != null)
			OnClick();
	}
}

/// <summary>Base of the scripts that add behaviour to a UI item.</summary>
public class tk2dUIBaseItemControl : MonoBehaviour
{
	public tk2dUIItem uiItem;
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Vector3 scale = Vector3.one;
}

public class tk2dSprite : MonoBehaviour
{
	public Vector3 scale = Vector3.one;
}

/// <summary>A sprite drawn only inside ClipRect (in sprite-relative 0..1 units).</summary>
public class tk2dClippedSprite : tk2dSprite
{
	public Rect ClipRect = new Rect(0f, 0f, 1f, 1f);
}

/// <summary>A scroll area; Value is the scroll position, 0..1.</summary>
public class tk2dUIScrollableArea : MonoBehaviour
{
	public event Action<tk2dUIScrollableArea> OnScroll;

	private float m_Value;

	public float Value
	{
		get { return m_Value; }
		set
		{
			m_Value = value;
			if (OnScroll != null)
				OnScroll(this);
		}
	}

	/// <summary>Moves the area without raising OnScroll.</summary>
	public void SetScrollPercentWithoutEvent(float percent)
	{
		m_Value = percent;
	}
}

public class tk2dSpriteCollectionData
{
}
