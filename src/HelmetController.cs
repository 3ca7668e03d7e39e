/*
 * Attaches a helmet and a magnet helmet to a bone and tracks timed helmet protection through
 * GameData. ShowHelmet or ShowHelmetForMegaRamp starts a 30-second timer and HUD powerup,
 * UpdateHelmet counts it down on each call, and HideHelmet ends it. Magnet helmet visibility is
 * tracked separately; it hides HatHair, and HideHelmet restores the hair only when the magnet
 * helmet is off.
 */
using UnityEngine;

public class HelmetController : MonoBehaviour
{
    public Transform HelmetBone;
    public GameObject HatHair;

    GameObject Helmet;
    GameObject MagnetHelmet;

    private bool isActive = false;
    private bool isMagnetActive = false;

    public virtual void Setup(GameObject Helmet, GameObject MagnetHelmet, Transform bmxBoy)
    {
        GameData.CanUseHelmet = true;

        this.Helmet = Helmet;
        this.MagnetHelmet = MagnetHelmet;

        // Zero local position seats each helmet on the bone, and both start hidden.
        Helmet.transform.parent = HelmetBone;
        Helmet.transform.localPosition = Vector3.zero;

        MagnetHelmet.transform.parent = HelmetBone;
        MagnetHelmet.transform.localPosition = Vector3.zero;

        this.Helmet.SetActive(false);
		this.MagnetHelmet.SetActive(false);
    }

    public void ShowHelmetForMegaRamp()
    {
        // Refreshes the timer and HUD on every call, but counts the mission and plays the sound
        // only when not already active; no helmet is consumed.
        GameData.HelmetTimeRemaining = 30.0f;
        NMenuManager.Manager.GetMenuPlay().ActivatePowerup(PowerUpType.Helmet, GameData.HelmetTimeRemaining);

        if (!isActive)
        {
            Mission.AddProgressToMissions(MissionType.UseHelmet, 1);

            isActive = true;

			GameAudioController.PlayHelmetEquip();
		}
    }

    public bool ShowHelmet()
    {
        // Does nothing if already Showing
        if (GameData.HelmetQuantity > 0 && !isActive && GameData.CanUseHelmet)
        {
            // Spends one helmet only when none is active, so repeat calls while protected consume
            // nothing.
            GameData.HelmetQuantity--;
            GameData.HelmetTimeRemaining = 30.0f;
            NMenuManager.Manager.GetMenuPlay().ActivatePowerup(PowerUpType.Helmet, GameData.HelmetTimeRemaining);

			Mission.AddProgressToMissions(MissionType.UseHelmet, 1);

            isActive = true;

            GameAudioController.PlayHelmetEquip();
            return true;
        }
        else if( GameData.HelmetQuantity <= 0 && !isActive && GameData.CanUseHelmet)
        {
            // With no helmets left, the HUD powerup is activated and then immediately deactivated.
            NMenuManager.Manager.GetMenuPlay().ActivatePowerup(PowerUpType.Helmet, GameData.HelmetTimeRemaining);
            NMenuManager.Manager.GetMenuPlay().DeactivatePowerup(PowerUpType.Helmet);
        }

        return false;
    }

    public void ShowMagnetHelmet()
    {
		isMagnetActive = true;

		if (MagnetHelmet != null) 
		{
			MagnetHelmet.SetActive(true);
		}
		
        if (HatHair != null)
        {
            HatHair.SetActive(false);
        }
    }

	public void HideMagnetHelmet()
	{
		isMagnetActive = false;

		if (MagnetHelmet != null) 
		{
			MagnetHelmet.SetActive(false);
		}
		
		if (HatHair != null)
		{
			HatHair.SetActive(true);
		}
	}

    /// <summary>
    /// Returns true only on the call that takes the timer from above zero to zero or below; e.g.
    /// 0.01 left with dT 0.02 gives -0.01 and hides the helmet.
    /// </summary>
    public bool UpdateHelmet(float dT)
    {
        if (GameData.HelmetTimeRemaining > 0)
        {
            GameData.HelmetTimeRemaining -= dT;

            if (GameData.HelmetTimeRemaining <= 0)
            {
                HideHelmet();

                return true;
            }
        }

        return false;
    }

    public void HideHelmet()
    {
        NMenuManager.Manager.GetMenuPlay().DeactivatePowerup(PowerUpType.Helmet);

        isActive = false;

		// The magnet helmet also covers the hair, so the hair stays hidden while it is showing.
		if (HatHair != null && !isMagnetActive)
        {
            HatHair.SetActive(true);
        }

        if (Helmet != null)
        {
			Helmet.SetActive(false);
        }
    }

    public bool IsActive()
    {
        return isActive;
    }

	public bool IsMagnetActive()
	{
		return isMagnetActive;
	}
}
