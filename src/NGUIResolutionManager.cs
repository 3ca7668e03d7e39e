/*
 * On Awake, activates the required UIRoot's object and sets its manual height to 1133.
 */
using UnityEngine;

[RequireComponent(typeof(UIRoot))]
public class NGUIResolutionManager : MonoBehaviour
{
	public NGUIResolutionManager()
	{
	}

	private void Awake()
	{
		UIRoot comp = base.GetComponent<UIRoot>();
		comp.gameObject.SetActive(true);
		comp.manualHeight = 1133;
	}
}
