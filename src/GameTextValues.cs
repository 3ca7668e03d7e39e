using UnityEngine;

/// <summary>
/// Empty behaviour with no fields; attaching it to an object has no effect.
/// </summary>
public class GameTextValues : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	// Update is called once per frame
	void Update () 
	{
	}
}
