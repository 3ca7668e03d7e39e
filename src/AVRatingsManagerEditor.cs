/*
 * Editor ratings manager: it logs the rate request instead of calling a store, then defers to the
 * base.
 */
using UnityEngine;

public class AVRatingsManagerEditor : AVRatingsManager
{
    protected override void OnStart()
    {
        base.OnStart();
    }

    public override void AskToRate()
    {
        Debug.Log("Asking to rate");
        base.AskToRate();
    }
}
