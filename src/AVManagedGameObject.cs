using System;
using UnityEngine;

public class AVManagedGameObject
{
    // Components that should be cached after the first pull to avoid extra unnecessary calls
    // Additional components that are steadily used run-time.
    GameObject m_CachedGameObject;
    Transform m_CachedTransform;
    // The prefab object that was used to produce this object run-time, as a reference.
    GameObject m_PrefabObjectReference;
    // Is the object currently active in the scene?
    bool m_ActiveInScene;

    /// <summary>
    /// gObj must not be null, because its transform is read and cached right away.
    /// </summary>
    public AVManagedGameObject(GameObject gObj)
    {
        if (m_CachedGameObject == null)
        {
            m_CachedGameObject = gObj;
        }

        if (m_CachedTransform == null)
        {
            m_CachedTransform = m_CachedGameObject.transform;
        }
    }

    #region Getters/Setters From Unity Object
    public GameObject prefab
    {
        get { return m_PrefabObjectReference; }
        set { m_PrefabObjectReference = value; }
    }

    /// <summary>
    /// This flag is set only by callers and is never read from or synced with the GameObject's own
    /// active state.
    /// </summary>
    public bool activeInScene
    {
        get { return m_ActiveInScene; }
        set { m_ActiveInScene = value; }
    }

    #endregion

    #region Object Compatibility
    public GameObject gameObject
    {
        get { return m_CachedGameObject; }
    }

    public Transform transform
    {
        get { return m_CachedTransform; }
    }

    /// <summary>
    /// Unlike transform, the name is read from and written to the wrapped GameObject on every
    /// access.
    /// </summary>
    public string name
    {
        get { return m_CachedGameObject.name; }
        set { m_CachedGameObject.name = value; }
    }
    #endregion
}
