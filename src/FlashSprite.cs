/*
 * Cycles through ButtonsToFlashBetween so that one is active at a time, moving to the next every
 * TimeBetweenFlashes seconds; Start hides all but the first.
 */
using UnityEngine;

public class FlashSprite : MonoBehaviour
{
	public GameObject[] ButtonsToFlashBetween;
	public float TimeBetweenFlashes = .5f;
	float timeSinceFlash = 0;
	int currentFrame;
	// Use this for initialization
	void Start () 
	{
	    foreach (GameObject go in ButtonsToFlashBetween)
	    {
	        go.SetActive(false);
	    }
	    // The array needs at least one entry, because element 0 is indexed directly.
	    ButtonsToFlashBetween[currentFrame].SetActive(true);
	}
	// Update is called once per frame
	void Update () 
	{
		if(Time.time - timeSinceFlash > TimeBetweenFlashes)
		{
			timeSinceFlash = Time.time;
			ButtonsToFlashBetween[currentFrame].SetActive(false);
			// The modulo wraps the index back to 0, so with three objects it runs 0, 1, 2, 0.
			currentFrame = (currentFrame+1) % ButtonsToFlashBetween.Length;
			ButtonsToFlashBetween[currentFrame].SetActive(true);
		}
	}
}
