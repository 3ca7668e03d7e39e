/*
 * Shows a newly unlocked character or bike on a menu card. SetCharacter sets isBike, which Show
 * reads to choose the character branch or the bike branch. Show replaces any earlier model with a
 * new instance parented under CharacterHolder, then plays the idle and starburst animations and
 * starts FadeInMusic. FadeInMusic waits two seconds and then fades the music back in. Tapping or
 * pressing back pops the menu, and the shop check runs only when the Santa unlock flag was not
 * set.
 */
using UnityEngine;
using System.Collections;

public class MenuCardCharacterUnlock : IMenu
{
    public tk2dUIItem TapToContinue;
	
	public tk2dTextMesh CharacterTitle;
    private Vector3 InitialPlayerPos;
	private GameObject m_PlayerObject;
	public BMXCharaceBikeManager CharacterBikeManager;
	public GameObject CharacterHolder;
	public GameObject Starburst;

    /// <summary>
    /// Index passed to the manager's character or bike lookup in Show, together with the costume
    /// currently in use.
    /// </summary>
    private int characterToShow;
    /// <summary>
    /// Set by SetCharacter: true for the three bike tokens, false for every other token, including
    /// SANTA and the default case.
    /// </summary>
    private bool isBike;

    // Use this for initialization
    void Start()
    {
       TapToContinue.OnClick += TapToContinueOnClick;
    }

    private void TapToContinueOnClick()
    {
        // After a Santa unlock, the flag is cleared and the shop check is skipped, so the next
        // unlock card takes the normal path.
        if (!GameData.UnlockedSanta)
        {
            NMenuManager.Manager.PopMenu();
            NMenuManager.Manager.CheckShop();
        }
        else
        {
            GameData.UnlockedSanta = false;
            NMenuManager.Manager.PopMenu();
        }
    }
	
	public override void OnBackButtonPressed()
    {
        TapToContinueOnClick();
    }
	
    public override void Show()
    {
        base.Show();

        // Set up the player.
        if (m_PlayerObject != null)
        {
            // Removes the previous instance so repeated Show calls don't stack models under the
            // holder.
            Destroy(m_PlayerObject);
        }
		
		CharacterBikeManager.ClearCharacters();
		
		if(!isBike)
		{
			// Unloaded data is loaded first so that ObjectData exists before it is instantiated.
			if(CharacterBikeManager.GetCharacter(characterToShow,GameData.CharacterCostumeUsedOnRun).IsLoaded())
        	{
				m_PlayerObject = Instantiate(CharacterBikeManager.GetCharacter(characterToShow,GameData.CharacterCostumeUsedOnRun).ObjectData) as GameObject;
			}
			else
			{
				CharacterBikeManager.GetCharacter(characterToShow,GameData.CharacterCostumeUsedOnRun).Load();
				m_PlayerObject = Instantiate(CharacterBikeManager.GetCharacter(characterToShow,GameData.CharacterCostumeUsedOnRun).ObjectData) as GameObject;
			}
			
			m_PlayerObject.GetComponent<Animation>().Play("IdleStart");
			m_PlayerObject.transform.parent = CharacterHolder.transform;
			m_PlayerObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
        else
		{
			if(CharacterBikeManager.GetBike(characterToShow,GameData.BikeCostumeUsedOnRun).IsLoaded())
        	{
				m_PlayerObject = Instantiate(CharacterBikeManager.GetBike(characterToShow,GameData.BikeCostumeUsedOnRun).ObjectData) as GameObject;
			}
			else
			{
				CharacterBikeManager.GetBike(characterToShow,GameData.BikeCostumeUsedOnRun).Load();
				m_PlayerObject = Instantiate(CharacterBikeManager.GetBike(characterToShow,GameData.BikeCostumeUsedOnRun).ObjectData) as GameObject;
			}
			
			m_PlayerObject.GetComponent<Animation>().Play("SelectScreenIdle");
			m_PlayerObject.transform.parent = CharacterHolder.transform;
			// Bikes rest 0.25 units above the holder, while characters sit at its origin.
			m_PlayerObject.transform.localPosition = new Vector3(0f, 0.25f, 0f);
		}
        
        m_PlayerObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
        // Records the resting position before the model is shifted one unit left, to x = -1.
        InitialPlayerPos = m_PlayerObject.transform.localPosition;
		m_PlayerObject.transform.localPosition = m_PlayerObject.transform.localPosition + Vector3.left;
		
		GameAudioController.PlayHighScoreSting();
	    StartCoroutine(FadeInMusic());
		
		Starburst.GetComponent<Animation>().Play("Start");
		// Queued, so Spin starts once Start has finished.
		Starburst.GetComponent<Animation>().PlayQueued("Spin");
    }

    public void SetCharacter(Tokens.TokenType UnlockedCharacterType)
    {
        switch (UnlockedCharacterType)
        {
            case Tokens.TokenType.BUBBLES:
                isBike = false;
            break;

            case Tokens.TokenType.ERICA:
                isBike = false;
            break;

            case Tokens.TokenType.COREY:
                isBike = false;
            break;

            case Tokens.TokenType.BUBBLES_BIKE:
                isBike = true;
            break;

            case Tokens.TokenType.ERICA_BIKE:
                isBike = true;
            break;

            case Tokens.TokenType.COREY_BIKE:
                isBike = true;
            break;

            case Tokens.TokenType.SANTA:
                isBike = false;
            break;

            default: 
                    isBike = false;
            break;
        }
    }
	
    IEnumerator FadeInMusic()
    {
        float timeToWait = 2f;
        float t = 0f;
        // The timer only advances while the game is unpaused, so a pause lengthens the two-second
        // wait. The loop exits early if the component becomes inactive.
        while (t < timeToWait)
        {
            if (GameData.GameState != GameState.Pause)
            {
                t += Time.deltaTime;
            }


            // If destroyed, yield break.
            if (!this.isActiveAndEnabled)
            {
                yield break;
            }

            yield return new WaitForEndOfFrame();
        }

        float vol = 0f;

        // If destroyed, yield break.
        if (this.isActiveAndEnabled)
        {
            if (!AudioManager.MusicMuted)
            {
                GameAudioController.ResumeMusic();
                GameAudioController.SetVolume(0f);
            }
            else
            {
                // With music muted, starting at 1 skips the fade loop entirely.
                vol = 1f;
            }
            while (vol < 1f)
            {

                if (GameData.GameState != GameState.Pause)
                {
                    // Adding deltaTime/2 gives roughly a two-second fade: at 60 fps each frame
                    // adds about 0.0083, reaching 1 after about 120 frames.
                    vol += Time.deltaTime / 2f;
                }

                // If destroyed, yield break.
                if (!this.isActiveAndEnabled)
                {
                    // Restores full volume if the fade is cut short, so the music is not left
                    // partly faded.
                    GameAudioController.SetVolume(1f);
                    yield break;
                }

                GameAudioController.SetVolume(vol);
                yield return new WaitForEndOfFrame();
            }
        }

    }
	
}
