/*
 * Names the single icon AVMsgBox shows; NONE leaves every icon hidden.
 */
using UnityEngine;

public enum AVIconType
{
    NONE,
    GEM,
    COIN,
    RATE,
    PRINCESSES
}
