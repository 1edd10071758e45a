/*
 * Creates one T lazily on the first use of Instance, Init or CreateInstance. The static fields
 * exist separately for each closed generic type, so each T gets its own instance. After
 * ReleaseInstance, the next access builds a fresh one.
 */
using UnityEngine;

/// <summary>
/// 单例
/// </summary>

public class Singleton<T> where T : new()
{
    protected static T sInstance;
    protected static bool IsCreate = false;

    public static T Instance
    {
        get
        {
            if (IsCreate == false)
                CreateInstance();
            return sInstance;
        }

    }

    public static T Init()
    {

        return Instance;
    }

    public static void CreateInstance()
    {
        if (IsCreate == true) return;
        IsCreate = true;
        sInstance = new T();
    }
    public static void ReleaseInstance()
    {
        sInstance = default(T);
        IsCreate = false;
    }
}
