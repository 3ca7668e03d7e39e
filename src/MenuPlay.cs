using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The in-run screen: the run's coin count and a countdown for each active power-up.
/// </summary>
public class MenuPlay : IMenu
{
	/// <summary>
	/// One line per active power-up with its whole seconds left, e.g. "Helmet 30".
	/// </summary>
	public tk2dTextMesh PowerupText;

	public tk2dTextMesh CoinText;

	private class PowerupTimer
	{
		public PowerUpType Type;
		public float TimeLeft;
	}

	/// <summary>
	/// In the order the power-ups were activated.
	/// </summary>
	private readonly List<PowerupTimer> m_Timers = new List<PowerupTimer>();

	/// <summary>
	/// Starts the timer of that power-up, or restarts it when it is already running.
	/// </summary>
	public void ActivatePowerup(PowerUpType type, float seconds)
	{
		PowerupTimer timer = m_Timers.Find(t => t.Type == type);
		if (timer == null)
		{
			timer = new PowerupTimer();
			timer.Type = type;
			m_Timers.Add(timer);
		}
		timer.TimeLeft = seconds;
		UpdatePowerupText();
	}

	public void DeactivatePowerup(PowerUpType type)
	{
		m_Timers.RemoveAll(t => t.Type == type);
		UpdatePowerupText();
	}

	/// <summary>
	/// The back key leaves the run for the main menu.
	/// </summary>
	public override void OnBackButtonPressed()
	{
		GameData.GameState = GameState.MainMenu;
		base.OnBackButtonPressed();
	}

	/// <summary>
	/// A timer that reaches zero is dropped.
	/// </summary>
	private void Update()
	{
		for (int i = m_Timers.Count - 1; i >= 0; i--)
		{
			m_Timers[i].TimeLeft -= Time.deltaTime;
			if (m_Timers[i].TimeLeft <= 0f)
			{
				m_Timers.RemoveAt(i);
			}
		}
		UpdatePowerupText();
	}

	private void UpdatePowerupText()
	{
		List<string> lines = new List<string>();
		foreach (PowerupTimer timer in m_Timers)
		{
			lines.Add(timer.Type + " " + (int)timer.TimeLeft);
		}
		PowerupText.text = string.Join("\n", lines);
	}
}
