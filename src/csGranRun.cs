using UnityEngine;

/// <summary>
/// The menu scene: holds the selected character on show and places the camera.
/// </summary>
public class csGranRun : MonoBehaviour
{
	public static csGranRun Instance;

	public BMXCharaceBikeManager CharacterBikeManager;

	public GameObject CharacterHolder;

	private GameObject m_Character;

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Puts the selected character, in its selected costume, under CharacterHolder, replacing the
	/// one made before. The flags are not used.
	/// </summary>
	public void CreateCharacter(bool flagA, bool flagB)
	{
		if (m_Character != null)
		{
			Destroy(m_Character);
		}

		BMXCharaceBikeManager.PrefabEntry character = CharacterBikeManager.GetCharacter(PlayerData.CharacterSelected, PlayerData.CharacterCostumeSelected);
		if (!character.IsLoaded())
		{
			character.Load();
		}

		m_Character = Instantiate(character.ObjectData);
		m_Character.transform.parent = CharacterHolder.transform;
		m_Character.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Moves the main camera straight to the preset, with no blend. The flag is not used.
	/// </summary>
	public void ApplyInstantCameraTransform(CutsceneCameraTransform cameraTransform, bool flag)
	{
		Camera.main.transform.position = cameraTransform.Position;
		Camera.main.transform.rotation = cameraTransform.Rotation;
	}
}
