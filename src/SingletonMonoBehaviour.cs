/*
 * A MonoBehaviour with one instance per T. The object that wakes in the scene becomes the
 * instance; without one, the first use of Instance makes it on a new GameObject. A destroyed
 * instance is forgotten, so the next use makes another.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
    private static T sInstance;

    public static T Instance
    {
        get
        {
            if (sInstance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                sInstance = go.AddComponent<T>();
            }
            return sInstance;
        }
    }

    protected virtual void Awake()
    {
        sInstance = (T)this;
    }

    protected virtual void OnDestroy()
    {
        if (sInstance == this)
        {
            sInstance = null;
        }
    }
}
