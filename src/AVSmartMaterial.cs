/*
 * Attaches textures to a serialized material when needed and detaches them later. Every instance
 * shares each loaded texture through a static cache keyed by resource path. Load fills the main
 * texture and, when lightmaps are on and a path is set, the "_LightMap" slot. Each texture goes
 * through the cache, which adds one to a per-path reference count. Unload takes one off the count
 * for the main path and, if set, the lightmap path, and clears the slots. An entry leaves the
 * cache once its count reaches zero, so Load and Unload must be paired per material to keep the
 * counts balanced.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class AVSmartMaterial
{
    /// <summary>
    /// Cache entry pairing a loaded texture with the number of Load requests that currently hold
    /// it.
    /// </summary>
    protected class SmartTexture
    {
        public Texture2D Tex;
        public int RefCount;
    }

    public Material Mat;
    public string TexturePath;
    public string LightmapTexturePath;
    public string MatPath;
    public int RefCount;

    /// <summary>
    /// Global switch that only Load reads; Unload clears the lightmap slot whatever its value.
    /// </summary>
    public static bool UsingLightmaps = true;

    /// <summary>
    /// Created on the first load or remove, and shared by every AVSmartMaterial.
    /// </summary>
    private static Dictionary<string, SmartTexture> m_CachedTextures;

    public void Load()
    {
        // Only an empty main texture is filled, so calling Load again on a loaded material does
        // not add a second reference.
        if ( Mat != null && Mat.mainTexture == null)
        {
            Mat.mainTexture = LoadTextureFromString(TexturePath);
        }

        // The lightmap loads only if a path is set, the slot is empty and UsingLightmaps is true;
        // like the main texture, a filled slot is left alone.
        if ( !string.IsNullOrEmpty( LightmapTexturePath ) && LightmapTexturePath.Length > 0 && Mat.GetTexture("_LightMap") == null && UsingLightmaps )
        {
            Mat.SetTexture( "_LightMap", LoadTextureFromString( LightmapTexturePath ) );
        }
    }

    public void Unload()
    {
        if ( Mat != null )
        {
            // Releases the cache reference before clearing the slot; the cached texture itself is
            // dropped only when its count reaches zero.
            RemoveTextureByString( TexturePath );
            Mat.mainTexture = null;
            if ( !string.IsNullOrEmpty( LightmapTexturePath ) && LightmapTexturePath.Length > 0 )
            {
                Mat.SetTexture( "_LightMap", null );

                RemoveTextureByString( LightmapTexturePath);
            }
        } else
        {
            Debug.LogError( "Problem Unloading texture: " + TexturePath );
        }
    }

    /// <summary>
    /// Returns the cached texture for a path and adds one reference, loading it from Resources on
    /// the first request. A failed load is cached as well, with a null texture.
    /// </summary>
    private static Texture2D LoadTextureFromString( string texName )
    {
        SmartTexture retTexture = null;
        if ( m_CachedTextures == null )
        {
            m_CachedTextures = new Dictionary<string, SmartTexture>();
            retTexture = LoadNewTextureFromRes( texName);
            m_CachedTextures.Add(texName, retTexture);
        } else  if ( m_CachedTextures.ContainsKey( texName ) ) {
            retTexture = m_CachedTextures[texName];
        }else {
            retTexture = LoadNewTextureFromRes( texName);
            m_CachedTextures.Add( texName, retTexture);
        }

        // Example: two materials sharing path "a" both call Load, which leaves RefCount at 2, so
        // the entry survives the first Unload.
        retTexture.RefCount++;
        return retTexture.Tex;
    }

    private static SmartTexture LoadNewTextureFromRes( string texName)
    {
        SmartTexture smartTex = new SmartTexture();
        // The as-cast yields null both for a missing resource and for an asset that is not a
        // Texture2D; both cases log the error.
        smartTex.Tex = Resources.Load(texName) as Texture2D;
        if ( smartTex.Tex == null )
        {
            Debug.LogError( "AVSmartMaterial: Problem loading texture from path: "+texName );
        }
        return smartTex;
    }

    /// <summary>
    /// Takes one reference off a path. Unknown paths are ignored, and if the cache does not exist
    /// yet, the only effect is creating the empty dictionary.
    /// </summary>
    private static void RemoveTextureByString( string texName )
    {
        if ( m_CachedTextures == null )
        {
            m_CachedTextures = new Dictionary<string, SmartTexture>();
        } else {
            if ( m_CachedTextures.ContainsKey( texName ) )
            {
                SmartTexture loadedTexture = m_CachedTextures[texName];
                loadedTexture.RefCount--;

                // At zero the entry is removed, so the next load reads from Resources again;
                // BMXResourceManager then calls Resources.UnloadUnusedAssets to free the asset.
                if ( loadedTexture.RefCount <= 0 )
                {
                    loadedTexture.Tex = null;
                    m_CachedTextures.Remove( texName );
                }
            }
        }
    }
}
