using UnityEngine;

/// <summary>
/// Base of every menu panel. NMenuManager shows and hides panels as they are pushed and popped;
/// a panel counts as showing from Show until Hide.
/// </summary>
public class IMenu : MonoBehaviour
{
	public const float TWEEN_POSITION_TIME = 0.3f;

	private bool m_Showing;

	public virtual void Show()
	{
		gameObject.SetActive(true);
		m_Showing = true;
	}

	public virtual void Hide()
	{
		m_Showing = false;
		gameObject.SetActive(false);
	}

	public bool IsPanelShowing()
	{
		return m_Showing;
	}

	/// <summary>
	/// The Android back key. By default it closes this panel, but only when it is the one on top.
	/// </summary>
	public virtual void OnBackButtonPressed()
	{
		if (NMenuManager.Manager.TopMenu == this)
		{
			NMenuManager.Manager.PopMenu();
		}
	}

	public virtual void StartCameraTransition()
	{
	}
}
