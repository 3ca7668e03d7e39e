using System.Collections.Generic;

/// <summary>
/// A cell of the run's track. Holds the coins spawned into it.
/// </summary>
public class stCell
{
    public List<Coin> m_Coins = new List<Coin>();
}
