/*
 * Each frame, compares the game's pause state, speed multiplier and tutorial status with what it
 * last saw and sends the matching call to every registered AnimationSpeed. Pause and resume fire
 * once on each transition, and a changed multiplier fires SlowMoAnimations once. While the
 * tutorial is unfinished, the tutorial or normal speed is reapplied every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationSpeedController : MonoBehaviour
{
	// Handled by each script
    public static List<AnimationSpeed> AnimationPauseList = new List<AnimationSpeed>();
    private bool paused = false;
    /// <summary>
    /// Starts at 1, so a multiplier that is already 1 triggers no SlowMoAnimations call.
    /// </summary>
    private float currentSpeed = 1;


    private void Update()
    {
        if (GameData.GameState == GameState.Pause)
        {
            if (!paused)
            {
                paused = true;

                for (int i = 0; i < AnimationPauseList.Count; i++)
                {
                    AnimationPauseList[i].PauseAnimations();
                }
            }
        }
        else if (paused)
        {
            // The resume frame skips the multiplier check, so a changed speed is applied on the
            // next frame.
            paused = false;

            for (int i = 0; i < AnimationPauseList.Count; i++)
            {
                AnimationPauseList[i].ResumeAnimations();
            }
        }
        else if (this.currentSpeed != GameData.UpdateTimeMultiplier)
        {
            // Unpaused so just do the standard speed handling 
            this.currentSpeed = GameData.UpdateTimeMultiplier;

            for (int i = 0; i < AnimationPauseList.Count; i++)
            {
                AnimationPauseList[i].SlowMoAnimations();
            }
        }
        else if (!PlayerData.CompletedTutorial)
        {
            if (GameData.TutorialSpeed != 1.0f)
            {
                // Tut mode - reset to new tut speed
				for (int i = 0; i < AnimationPauseList.Count; i++)
	            {
					AnimationPauseList[i].UpdateTutorialSpeed();
	            }
			}
            else
            {
                // Tut mode - reset to normal speed
				for (int i = 0; i < AnimationPauseList.Count; i++)
	            {
					AnimationPauseList[i].UpdateNormalSpeed();
	            }
			}
        }


    }



    
}
