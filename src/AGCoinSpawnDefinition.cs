/*
 * Plain data for one coin placement: spawn chance, curved or diagonal layout, and start position.
 */
using UnityEngine;

public class AGCoinSpawnDefinition {
	public float SpawnChance = 100;
	public bool Curved;
	public bool Diagonal;
	public Vector3 StartLocation;
}
