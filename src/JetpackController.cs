using UnityEngine;

public class JetpackController : MonoBehaviour
{
	public Transform JetpackBone;
	public Material JetpackMat;

	private ParticleSystem leftFlame;
	private ParticleSystem rightFlame;

	public GameObject Cape;
	GameObject Jetpack;

	private bool isActive = false;

	/// <summary>
	/// Loads a new jetpack instance from Resources, attaches it to JetpackBone at a fixed offset
	/// and starts it hidden.
	/// </summary>
	public void Setup(Transform bmxBoy)
	{
		GameObject myPrefab = Instantiate(Resources.Load("Powerups/Jetpack", typeof(GameObject))) as GameObject;

		// Check to make sure we aren't introducing any new bugs
		if (myPrefab == null)
		{
			Debug.LogError(" Issue loading GameObject from path: " + "Powerups/Jetpack");
		}

		Jetpack = myPrefab;
		if (Jetpack != null)
		{
			// This assumes the prefab has a JetpackParticles component. Jump uses both flames, so
			// it needs Setup to have succeeded first.
			JetpackParticles particles = Jetpack.GetComponent<JetpackParticles>();

			leftFlame = particles.LeftFlame;
			rightFlame = particles.RightFlame;
		    
			Jetpack.transform.parent = JetpackBone;
			Jetpack.transform.localPosition = new Vector3(-0.037f, 0.149f, 0);
			Jetpack.transform.localRotation = Quaternion.Euler(Vector3.zero);

			Jetpack.SetActive(false);
		}
	}

	public void ShowJetpack()
	{
		if (!isActive)
		{
			isActive = true;

			if (Cape != null)
			{
				Cape.SetActive(false);
			}

			if (Jetpack != null)
			{
				Jetpack.SetActive(true);
			}
		}
	}

	public void Jump()
	{
		leftFlame.Play();
		rightFlame.Play();
	}

	public void HideJetpack()
	{
		// Unlike ShowJetpack, this is not guarded by isActive, so the cape is shown again even if
		// the jetpack was never shown.
		isActive = false;

		if (Cape != null)
		{
			Cape.SetActive(true);
		}

		if (Jetpack != null)
		{
			Jetpack.SetActive(false);
		}
	}

	// Destroy the instance - the next Setup loads a new one
	public void Cleanup()
	{
		// Hidden first, so the cape comes back and the next round's ShowJetpack is not skipped.
		HideJetpack();
		Destroy(Jetpack);
		Jetpack = null;
	}

	public bool IsActive()
	{
		return isActive;
	}
}
