using UnityEngine;

/// <summary>
/// Panel shown while the player is short of gems. GotEnoughGems is set once a purchase covers the
/// price.
/// </summary>
public class MenuNotEnoughGems : IMenu
{
	public bool GotEnoughGems;
}
