using UnityEngine;

/// <summary>
/// A camera placement for a scene shot; csGranRun.ApplyInstantCameraTransform moves the main camera to one.
/// </summary>
public class CutsceneCameraTransform
{
	public Vector3 Position;
	public Quaternion Rotation;

	/// <summary>
	/// The main-menu shot: behind and above the character, looking slightly down.
	/// </summary>
	public static readonly CutsceneCameraTransform AGR2_MAINMENU = new CutsceneCameraTransform
	{
		Position = new Vector3(0f, 2.5f, -6f),
		Rotation = Quaternion.Euler(12f, 0f, 0f)
	};
}
