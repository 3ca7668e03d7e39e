/*
 * Plain data describing one obstacle: its type, position and rotation node arrays with speeds and
 * activation distances, coin locations, and which animation and sounds to play.
 */
using UnityEngine;

public class AGObstacleDefinition
{
	public enum AnimationType
	{
		HIT_LARGE,
		HIT_MOVING,
		HIT_DUCK,
		HIT_JUMP,
		DEFAULT,
		HIT_BANANA,
		SWIM
	}

	public enum HitSound
	{
		DEFAULT,
		HIT_BUS,
		HIT_WOOD,
		HIT_SIGN
	}

	public enum IdleSound
	{
		DEFAULT,
		BUS_STATIONARY,
		BUS_MOVING
	}

	public AGObstacleType Type;
	public Vector3[] PositionNodes;
	public Vector3[] RotationNodes;
	public WrapMode NodeWrapMode;
	public float MovementSpeed;
	public float RotationSpeed;
	public float MovementActivationDistance;
	public float RotationActivationDistance;
	public Vector3[] CoinLocations;
	/// <summary>
	/// All three choices start as DEFAULT unless set.
	/// </summary>
	public AnimationType animationToPlay = AnimationType.DEFAULT;
	public HitSound hitSoundToPlay = HitSound.DEFAULT;
	public IdleSound idleSoundToPlay = IdleSound.DEFAULT;
}
