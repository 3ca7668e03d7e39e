/*
 * High-score screen that rebuilds the player's character and bike from the choices used on the
 * last run. It places the bike under the character, shows the best score, and plays a sting. The
 * character grows from a small, offset pose toward full size in ScaleForward. FadeInMusic waits
 * two unpaused seconds, then raises the music from silence to full over two more, unless music is
 * muted. Tapping, or pressing back, goes to the death menu.
 */
using System.Collections;
using UnityEngine;

public class MenuHighScore : IMenu {
    public tk2dUIItem TapToContinue;
    public tk2dTextMesh HighScore;
    private Vector3 InitialPlayerPos;
    private GameObject m_PlayerObject;
    private GameObject m_PlayerBikeObject;
    public BMXCharaceBikeManager CharacterBikeManager;
    public GameObject CharacterHolder;

    void Start() {
        TapToContinue.OnClick += TapToContinueOnClick;
    }

    void TapToContinueOnClick() {
        NMenuManager.Manager.OnDeathMenuShow(false);
    }

    public override void OnBackButtonPressed() {
        TapToContinueOnClick();
    }

    public override void Show() {
        base.Show();
        // Each Show destroys the models built by the previous one, so reopening the screen does
        // not stack copies under CharacterHolder.
        if (m_PlayerObject != null) {
            Destroy(m_PlayerObject);
        }
        if (m_PlayerBikeObject != null) {
            Destroy(m_PlayerBikeObject);   
        }
        CharacterBikeManager.ClearCharacters();
        // An entry that is not loaded is loaded first, so ObjectData is filled before it is
        // instantiated.
        if (CharacterBikeManager.GetCharacter(GameData.CharacterUsedOnRun, GameData.CharacterCostumeUsedOnRun).IsLoaded()) {
            m_PlayerObject = (GameObject)Instantiate(CharacterBikeManager.GetCharacter(GameData.CharacterUsedOnRun, GameData.CharacterCostumeUsedOnRun).ObjectData);
        }
        else {
            CharacterBikeManager.GetCharacter(GameData.CharacterUsedOnRun, GameData.CharacterCostumeUsedOnRun).Load();
            m_PlayerObject = (GameObject)Instantiate(CharacterBikeManager.GetCharacter(GameData.CharacterUsedOnRun, GameData.CharacterCostumeUsedOnRun).ObjectData);
        }
        if (CharacterBikeManager.GetBike(GameData.BikeUsedOnRun, GameData.BikeCostumeUsedOnRun).IsLoaded()) {
            m_PlayerBikeObject = (GameObject)Instantiate(CharacterBikeManager.GetBike(GameData.BikeUsedOnRun, GameData.BikeCostumeUsedOnRun).ObjectData);
        }
        else {
            CharacterBikeManager.GetBike(GameData.BikeUsedOnRun, GameData.BikeCostumeUsedOnRun).Load();
            m_PlayerBikeObject = (GameObject)Instantiate(CharacterBikeManager.GetBike(GameData.BikeUsedOnRun, GameData.BikeCostumeUsedOnRun).ObjectData);
        }
        


        m_PlayerObject.transform.parent = CharacterHolder.transform;
        // Parenting the bike under the character means the later rotation, scale and slide of the
        // character carry the bike with it. MoveToLayer then puts both trees on layer 9.
        m_PlayerBikeObject.transform.parent = m_PlayerObject.transform;
        m_PlayerObject.transform.localPosition = Vector3.zero;
        m_PlayerBikeObject.transform.localPosition = Vector3.zero;
        m_PlayerObject.transform.localRotation = Quaternion.Euler(new Vector3(0,31.3f,0));
        MoveToLayer(m_PlayerObject.transform, 9);

        HighScore.text = GameData.BestScore + string.Empty;
        // The start pose is scale 0.1 and one unit left of the holder origin. InitialPlayerPos
        // records the origin position before that offset is applied.
        m_PlayerObject.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
        InitialPlayerPos = m_PlayerObject.transform.localPosition;
        m_PlayerObject.transform.localPosition = m_PlayerObject.transform.localPosition + Vector3.left;
        StartCoroutine(ScaleForward());
        GameAudioController.PlayHighScoreSting();
        StartCoroutine(FadeInMusic());
    }

    IEnumerator FadeInMusic() {
        float timeToWait = 2.0f;
        float t = 0;
        // Paused frames do not advance t, so pausing delays the music. The coroutine ends early if
        // the menu is disabled.
        while (t < timeToWait) {
            if (GameData.GameState != GameState.Pause) {
                t+=Time.deltaTime;
            }
            if (!isActiveAndEnabled) {
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
        float vol = 0;
        if (isActiveAndEnabled) {
            // When music is muted, vol starts at 1, so the ramp is skipped and the volume is left
            // untouched. Otherwise music resumes at volume 0 and rises by deltaTime/2 each
            // unpaused frame, reaching 1 after about two seconds.
            if (!AudioManager.MusicMuted) {
                GameAudioController.ResumeMusic();
                GameAudioController.SetVolume(0);
            }
            else {
                vol = 1;
            }
            while (vol < 1) {
                if (GameData.GameState != GameState.Pause) {
                    vol+=Time.deltaTime / 2.0f;
                }
                // If the menu is disabled mid-fade, volume is set straight to 1 so the music is
                // not left partly faded.
                if (!isActiveAndEnabled) {
                    GameAudioController.SetVolume(1);
                    yield break;
                }
                GameAudioController.SetVolume(vol);
                yield return new WaitForEndOfFrame();
            }
        }
    }

    IEnumerator ScaleForward() {
        // Each frame moves position and scale a fraction of the way toward their targets, closing
        // about 1/60 of the scale gap at 60 fps. Aiming scale at 1.1 lets it pass 1 in finite
        // time, which ends the loop; the loop also stops if the object is destroyed.
        while (m_PlayerObject != null && m_PlayerObject.transform.localScale.x < 1) {
            m_PlayerObject.transform.localPosition = Vector3.Lerp(m_PlayerObject.transform.localPosition, Vector3.zero, Time.deltaTime * 1.2f);
            m_PlayerObject.transform.localScale = Vector3.Lerp(m_PlayerObject.transform.localScale, Vector3.one * 1.1f, Time.deltaTime);

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Walks every descendant depth-first by recursing on each child transform, so nested meshes on
    /// the bike and character all change layer.
    /// </summary>
    void MoveToLayer(Transform root, int layer)
    {
        root.gameObject.layer = layer;
        foreach(Transform t in root) MoveToLayer(t, layer);
    }
}
