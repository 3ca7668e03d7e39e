using UnityEngine;

/// <summary>
/// The rider in the run: the menus at the end of a run hand the outcome back to it.
/// </summary>
public class GamePlayer : MonoBehaviour
{
	public static PlayerState GamePlayerPlayerState;

	/// <summary>
	/// A revive was granted: the run goes on.
	/// </summary>
	public void OnMenuResurrect()
	{
		NMenuManager.Manager.ResumeGame();
	}

	/// <summary>
	/// The run is over: a best score goes to the high-score menu, anything else to the death menu.
	/// </summary>
	public void SendToDeathMenu()
	{
		if (GameData.HitHighscore)
		{
			NMenuManager.Manager.DisplayMenuHighScore(false);
		}
		else
		{
			NMenuManager.Manager.OnDeathMenuShow(false);
		}
	}
}
