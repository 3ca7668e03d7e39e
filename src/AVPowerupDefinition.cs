/*
 * Plain data for one powerup: type, position, and a chance defaulting to 100.
 */
using UnityEngine;

public class AVPowerupDefinition
{
    public PowerUpType Type;
    public Vector3 Position;
    public bool UseGlobalChance;
    public float Chance = 100.0f;
}
