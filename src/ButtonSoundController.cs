using UnityEngine;

/// <summary>
/// Button click sound. uiItem must be set, or no handler is attached.
/// </summary>
public class ButtonSoundController : tk2dUIBaseItemControl 
{
	// Attach this script to a button game object to enable sound on buttons 
	// also make sure the button has a tk2D UI Button script on it too! 

	public enum BUTTON_TYPE
	{
		STANDARD_BUTTON,
		BACK_BUTTON,
		NONE,
	}

	public BUTTON_TYPE ButtonType = BUTTON_TYPE.STANDARD_BUTTON;

	void OnEnable()
	{
		// Subscribe in OnEnable and unsubscribe in OnDisable so that repeated enabling never adds
		// the handler twice.
		if (uiItem && ButtonType != BUTTON_TYPE.NONE)
			uiItem.OnClick += PlayClickSound;
	}
	
	void OnDisable()
	{
		if (uiItem && ButtonType != BUTTON_TYPE.NONE)
			uiItem.OnClick -= PlayClickSound;
	}
	
	void PlayClickSound()
	{
        // NONE never subscribes, so this switch needs no case for it.
        switch (ButtonType)
        {
            case BUTTON_TYPE.STANDARD_BUTTON:
                GameAudioController.PlayStandardUIClick();
                break;

            case BUTTON_TYPE.BACK_BUTTON:
                GameAudioController.PlayBackUIClick();
                break;
        }
    }
}
