/*
 * Serializable record of a mesh resource path and the materials used with it; ToString shows the
 * path, or "Unset" when it is null or empty.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class AVSmartMesh
{
    [HideInInspector]
    public GameObject obj;
    public string Name;
    public string MeshPath;
    public List<AVSmartMaterial> Materials;

    public override string ToString()
    {
        if ( string.IsNullOrEmpty( MeshPath ) )
            return "Unset";

        return MeshPath;
    }
}
