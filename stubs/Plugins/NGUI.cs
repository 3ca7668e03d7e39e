// Stand-in for the NGUI UI kit: widgets (root, label, sprites) and the tweens that animate menus.
using UnityEngine;

/// <summary>The root of a UI: the virtual screen height the layout scales from.</summary>
public class UIRoot : MonoBehaviour
{
	public int manualHeight;
}

/// <summary>A drawn UI element with a tint.</summary>
public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
}

public class UITiledSprite : UISprite
{
}

/// <summary>
/// Eases a value from a start to an end over a duration, one step per frame (Time.deltaTime);
/// at the end it sets exactly the end value and disables itself.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseInOut,
		BounceIn,
	}

	public Method method = Method.Linear;

	private float m_Duration = 1f;
	private float m_Elapsed;

	/// <summary>Back to the start of the tween.</summary>
	public void Reset()
	{
		m_Elapsed = 0f;
	}

	public void Play()
	{
		enabled = true;
	}

	/// <summary>The tween of type T on go (added if missing), restarted over duration and enabled.</summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null)
			tween = go.AddComponent<T>();
		tween.m_Duration = duration;
		tween.m_Elapsed = 0f;
		tween.enabled = true;
		return tween;
	}

	private void Update()
	{
		m_Elapsed += Time.deltaTime;
		if (m_Elapsed >= m_Duration)
		{
			Apply(1f);
			enabled = false;
			return;
		}
		Apply(Ease(m_Elapsed / m_Duration));
	}

	/// <summary>Sets the value at factor f (0 = start, 1 = end).</summary>
	protected abstract void Apply(float f);

	private float Ease(float f)
	{
		switch (method)
		{
			case Method.EaseInOut:
				return f - Mathf.Sin(f * 2f * Mathf.PI) / (2f * Mathf.PI);
			case Method.BounceIn:
				return 1f - BounceOut(1f - f);
			default:
				return f;
		}
	}

	private static float BounceOut(float f)
	{
		if (f < 1f / 2.75f)
			return 7.5625f * f * f;
		if (f < 2f / 2.75f)
		{
			f -= 1.5f / 2.75f;
			return 7.5625f * f * f + 0.75f;
		}
		if (f < 2.5f / 2.75f)
		{
			f -= 2.25f / 2.75f;
			return 7.5625f * f * f + 0.9375f;
		}
		f -= 2.625f / 2.75f;
		return 7.5625f * f * f + 0.984375f;
	}
}

/// <summary>Tweens the local scale.</summary>
public class TweenScale : UITweener
{
	private Vector3 m_From = Vector3.one;
	private Vector3 m_To = Vector3.one;

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.m_From = go.transform.localScale;
		tween.m_To = scale;
		return tween;
	}

	protected override void Apply(float f)
	{
		transform.localScale = f >= 1f ? m_To : m_From + (m_To - m_From) * f;
	}
}

/// <summary>Tweens the local position.</summary>
public class TweenPosition : UITweener
{
	private Vector3 m_From;
	private Vector3 m_To;

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.m_From = go.transform.localPosition;
		tween.m_To = pos;
		return tween;
	}

	protected override void Apply(float f)
	{
		transform.localPosition = f >= 1f ? m_To : m_From + (m_To - m_From) * f;
	}
}

/// <summary>Tweens the colour of the object's UIWidget (none: nothing to colour).</summary>
public class TweenColor : UITweener
{
	private Color m_From;
	private Color m_To;

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tween = Begin<TweenColor>(go, duration);
		UIWidget widget = go.GetComponent<UIWidget>();
		tween.m_From = widget != null ? widget.color : color;
		tween.m_To = color;
		return tween;
	}

	protected override void Apply(float f)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
			widget.color = f >= 1f ? m_To : Color.Lerp(m_From, m_To, f);
	}
}

/// <summary>Tweens the alpha of the object's UIWidget colour (none: nothing to fade).</summary>
public class TweenAlpha : UITweener
{
	private float m_From;
	private float m_To;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		UIWidget widget = go.GetComponent<UIWidget>();
		tween.m_From = widget != null ? widget.color.a : alpha;
		tween.m_To = alpha;
		return tween;
	}

	protected override void Apply(float f)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
		{
			Color c = widget.color;
			c.a = f >= 1f ? m_To : m_From + (m_To - m_From) * f;
			widget.color = c;
		}
	}
}
