using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keep A Pool Of GameObjects. This Is Used For Optimising Yours Game Performance
/// </summary>
public class Pool : MonoBehaviour
{
    private GameObject mPrefab;
    Stack<GameObject> mPoolObjects = new Stack<GameObject>();

    /// <summary>
    /// Get A GameObject From Pool
    /// </summary>
    public GameObject New()
    {
        if (mPoolObjects.Count > 0)
        {
            // The object is returned as it was pushed; resetting or re-enabling it is left to the
            // caller.
            return mPoolObjects.Pop();
        }
        // New instances are parented under the pool; SetData must be called first or there is no
        // prefab to clone.
        return Instantiate(mPrefab, transform);
    }

    /// <summary>
    /// Add A Object To Pool
    /// </summary>
    public void BackToPool(GameObject obj)
    {
        mPoolObjects.Push(obj);
    }

    /// <summary>
    /// Sets A prefab For Pool
    /// </summary>
    public void SetData(GameObject prefab)
    {
        mPrefab = prefab;
    }
}
