/*
 * Component that loads a prefab from Resources by name when GetPrefab finds no reference, and
 * drops that reference on Unload so the next GetPrefab loads it again.
 */
using UnityEngine;


[System.Serializable]
public class AVSmartPrefab : MonoBehaviour
{
    public GameObject prefabObject;
    public string prefabName;

    public GameObject GetPrefab()
    {
        if ( prefabObject == null )
        {
            Load();
        }
        return prefabObject;
    }

    public void Load()
    {
        if ( prefabName == null || prefabName.Equals( string.Empty ) ) { return; }
        GameObject loadedObject = (GameObject)Resources.Load( prefabName );
        if ( loadedObject != null )
            prefabObject = loadedObject;
    }
    public void Unload()
    {
        prefabObject = null;
    }
}
