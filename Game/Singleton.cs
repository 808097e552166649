/*
 * Gives a MonoBehaviour type T a single, lazily found instance. On first read, Instance searches
 * the loaded objects of type T. If none exists, it adds a T component to one hidden container that
 * SingletonExtensions keeps across scene loads. The lookup runs under a lock with a second null
 * check, so concurrent first reads settle on one object.
 */
using UnityEngine;

/// <summary>
/// Generic Singleton class to use MonoBehaviour classes across the scenes
/// </summary>
/// <typeparam name="T"></typeparam>
public class Singleton<T> : SingletonBehaviour where T : MonoBehaviour
{
    private static T mInstance;
    private static object mInstanceAccessLock = new object();

    public static bool InstanceAcquired
    {
        // Casting to object skips Unity's overloaded null test, so a destroyed instance still
        // counts as acquired. Instance's own check treats it as null and searches again.
        get { return (object)mInstance != null; }
    }

    public static T Instance
    {
        get
        {
            if (mInstance == null)
            {
                lock (mInstanceAccessLock)
                {
                    // double check
                    if (mInstance == null)
                    {
                        Object[] objects = FindObjectsOfType(typeof(T));
                        if (objects.Length == 1)
                        {
                            mInstance = (T)objects[0];
                        }
                        else if (objects.Length == 0)
                        {
                            mInstance = SingletonExtensions.SingletonContainer.AddComponent<T>();
                        }
                        else
                        {
                            Debug.LogError(string.Format("Multiple instances of {0} in scene. Picking the last one.", typeof(T).Name));
                            // The other duplicates are left alive; only the reference picks one.
                            mInstance = (T)objects[objects.Length - 1];
                        }
                    }
                }
            }

            return mInstance;
        }
    }

    public int CountInstances()
    {
        var instanceCount = FindObjectsOfType<Singleton<T>>().Length;
        // The count is logged through Log.df as well as returned.
        Log.df("Found {0} Instances of {1}", instanceCount.ToString(), this.GetType().Name);
        return instanceCount;
    }
}

static class SingletonExtensions
{
    static GameObject mSingletonContainer;
    static object mSingletonContainerAccessLock = new object();

    internal static GameObject SingletonContainer
    {
        get
        {
            lock (mSingletonContainerAccessLock)
            {
                if (mSingletonContainer == null)
                {
                    mSingletonContainer = new GameObject("Singleton Container");
                    // The container is hidden in the hierarchy and marked DontDestroyOnLoad, so
                    // singletons added to it survive scene changes. It is created only once, under
                    // the lock.
                    mSingletonContainer.hideFlags = HideFlags.HideInHierarchy;
                    GameObject.DontDestroyOnLoad(mSingletonContainer);
                }
            }
            return mSingletonContainer;
        }
    }
}
