using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lets AnimationSpeedController pause, resume and rescale every clip of this object's Animation.
/// It is listed in AnimationSpeedController.AnimationPauseList while enabled.
/// </summary>
public class AnimationSpeed : MonoBehaviour
{
    // The speed each clip had when the animations were paused.
    private Dictionary<AnimationState, float> m_PausedSpeeds = new Dictionary<AnimationState, float>();

    void OnEnable()
    {
        AnimationSpeedController.AnimationPauseList.Add(this);
    }

    void OnDisable()
    {
        AnimationSpeedController.AnimationPauseList.Remove(this);
    }

    public void PauseAnimations()
    {
        m_PausedSpeeds.Clear();

        foreach (AnimationState state in GetComponent<Animation>())
        {
            m_PausedSpeeds[state] = state.speed;
            state.speed = 0;
        }
    }

    /// <summary>
    /// Restores the speeds remembered by PauseAnimations. Clips first used during the pause keep
    /// their own speed.
    /// </summary>
    public void ResumeAnimations()
    {
        foreach (AnimationState state in GetComponent<Animation>())
        {
            float speed;

            if (m_PausedSpeeds.TryGetValue(state, out speed))
            {
                state.speed = speed;
            }
        }
    }

    public void SlowMoAnimations()
    {
        SetSpeed(GameData.UpdateTimeMultiplier);
    }

    public void UpdateTutorialSpeed()
    {
        SetSpeed(GameData.UpdateTimeMultiplier * GameData.TutorialSpeed);
    }

    public void UpdateNormalSpeed()
    {
        SetSpeed(GameData.UpdateTimeMultiplier);
    }

    private void SetSpeed(float speed)
    {
        foreach (AnimationState state in GetComponent<Animation>())
        {
            state.speed = speed;
        }
    }
}
