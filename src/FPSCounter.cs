/*
 * Measures frame rate in a coroutine by sampling frame count and real time over each window of
 * frequency seconds. It then shows the rounded rate on the tk2dTextMesh attached to the same
 * object.
 */
using UnityEngine;
using System.Collections;

public class FPSCounter : MonoBehaviour
{
    public int FramesPerSec { get; protected set; }
	public float frequency = 0.5f;
	
    tk2dTextMesh fpsLabel;

    void Start()
    {
        fpsLabel = gameObject.GetComponent<tk2dTextMesh>();

		// The x and y offsets are minus half the screen size divided by 100, and the label keeps
		// its depth.
		fpsLabel.transform.position = new Vector3(-Screen.width * 0.5f/100f, -Screen.height*0.5f/100f, fpsLabel.transform.position.z );
		
        StartCoroutine(FPS());
    }

    IEnumerator FPS()
    {
        // Infinite loop executed every "frequency" seconds.
        while (true)
        {
            // Update the FPS
            int lastFrameCount = Time.frameCount;
            float lastTime = Time.realtimeSinceStartup;
            yield return new WaitForSeconds(frequency);
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            int frameCount = Time.frameCount - lastFrameCount;

            // This divides by the measured real time rather than by frequency, since the wait can
            // overshoot. For example, 31 frames in 0.52 s rounds to 60.
            FramesPerSec = Mathf.RoundToInt(frameCount / timeSpan);
            fpsLabel.text = "FPS: " + FramesPerSec;
        }
    }
}
