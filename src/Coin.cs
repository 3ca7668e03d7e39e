using UnityEngine;

/// <summary>
/// A coin of the run, wrapping its pooled GameObject. GameCoinManager marks it active while it is
/// spawned and inactive once it is destroyed.
/// </summary>
public class Coin : AVManagedGameObject
{
    // What collecting the coin adds to the run.
    public int MonetaryValue = 1;

    // Where the coin was last reported to be.
    private Vector3 m_Position;

    public Coin(GameObject gObj) : base(gObj)
    {
    }

    /// <summary>
    /// True while spawned and not yet destroyed.
    /// </summary>
    public bool IsActive
    {
        get { return activeInScene; }
    }

    public void UpdatePosition(Vector3 position)
    {
        m_Position = position;
    }
}
