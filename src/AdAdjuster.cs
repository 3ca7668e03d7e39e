/*
 * Each frame sets holder's local y to 280 over the camera's pixel height, e.g. 0.25 at 1120.
 */
using UnityEngine;

public class AdAdjuster : MonoBehaviour {
	
	public GameObject holder;
	public Camera cam;

	void Update () {
		holder.transform.localPosition = new Vector3(0f,cam.ScreenToViewportPoint(new Vector3(0f,280,0f)).y,0f);
	}
}
