/*
 * Scene singleton that holds a list of AVSmartMaterial entries and has helpers to load or unload
 * every non-null entry in a list. Unloading runs only when SimulateLoadingInEditor is true or
 * IsInEditor returns false. It ends with Resources.UnloadUnusedAssets so that textures released
 * from the material cache can be freed.
 */
using System.Collections.Generic;
using UnityEngine;


public class BMXResourceManager : MonoBehaviour
{

    private static BMXResourceManager _Instance;
    public static BMXResourceManager Instance
    {
        get
        {
            // Falls back to a scene search when read before Awake has run.
            if ( _Instance == null )
            {
                _Instance = FindObjectOfType<BMXResourceManager>();
            }
            return _Instance;
        }
    }

    public List<AVSmartMaterial> NewYorkMaterials = new List<AVSmartMaterial>();
  

    public void Awake()
    {
        _Instance = this;
    }


    private void LoadTextureList( List<AVSmartMaterial> texList )
    {
        for ( int i = 0; i < texList.Count; ++i )
        {
            if ( texList[i] != null )
                texList[i].Load();
        }
    }

    private void UnloadTextureList( List<AVSmartMaterial> texList )
    {
        if ( SimulateLoadingInEditor || !IsInEditor() )
        {
            for ( int i = 0; i < texList.Count; ++i )
            {
                if ( texList[i] != null )
                    texList[i].Unload();
            }
            Resources.UnloadUnusedAssets();
        }
    }

    private bool IsInEditor()
    {
        return false;
    }

    private void OnApplicationQuit()
    {
    }

    private static readonly bool SimulateLoadingInEditor = true;
}
