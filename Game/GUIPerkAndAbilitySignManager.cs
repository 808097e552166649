/*
 * Recycles perk signs. ShowPerk takes the first free sign or clones the prefab under this object,
 * and each sign puts itself back through JobsDone when its display ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIPerkAndAbilitySignManager : MonoBehaviour
{
    public GUIPerkAndAbilitySign CoolDownPrefab;

    /// <summary>
    /// Static, so it outlives this instance. OnDestroy clears it so that signs destroyed with their
    /// scene are not handed out later.
    /// </summary>
    static List<GUIPerkAndAbilitySign> mAvailableSigns = new List<GUIPerkAndAbilitySign>();

    GUIPerkAndAbilitySign NewSign()
    {
        if (mAvailableSigns.Count > 0)
        {
            var sign = mAvailableSigns[0];
            mAvailableSigns.Remove(sign);
            return sign;
        }

        return Instantiate(CoolDownPrefab, transform);
    }


    public void ShowPerk(Perk perk)
    {
        NewSign().Show(perk);
    }

    public static void JobsDone(GUIPerkAndAbilitySign sign)
    {
        mAvailableSigns.Add(sign);
    }

    void OnDestroy()
    {
        mAvailableSigns.Clear();
    }
}
