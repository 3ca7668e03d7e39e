/*
 * Performs the base helmet setup, then also hides the optional assigned object, if one is set.
 */
using UnityEngine;

public class HelmetControllerFootballer : HelmetController
{
    public GameObject OptionalItemToDisable;

    public override void Setup(GameObject Helmet, GameObject MagnetHelmet, Transform bmxBoy)
    {
        base.Setup(Helmet, MagnetHelmet, bmxBoy);

        if (OptionalItemToDisable != null)
        {
            OptionalItemToDisable.SetActive(false);
        }
    }
}
