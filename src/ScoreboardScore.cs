using UnityEngine;

public class ScoreboardScore : MonoBehaviour 
{
	public tk2dTextMesh[] texts;


	// Update is called once per frame
	void Update () 
	{
		// Rewrites every label each frame; N0 adds group separators and no decimals, so 12345
		// shows as "12,345" in an English culture.
		for(int i = 0; i < texts.Length; i++)
		{
			texts[i].text = "Hi-Score:  " + GameData.BestScore.ToString("N0");
		}
	}
}
