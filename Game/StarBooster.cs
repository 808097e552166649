/*
 * Subscribes to scene changes only while enabled and, on entering the game scene, passes its
 * level's percent to GamePlayManager; the same formula feeds the current and next stat text.
 */
using UnityEngine;

/// <summary>
/// Gadget that raises the star boost by 2% per level once gameplay starts.
/// </summary>
public class StarBooster : Widget
{
    private float MultiplierPrecent(int level)
    {
        return 2 * level;
    }

    private void OnEnable()
    {
        GameManager.OnScensChanged += OnGamePlayStarted;
    }

    void OnDisable()
    {
        GameManager.OnScensChanged -= OnGamePlayStarted;
    }

    void OnGamePlayStarted(Scenes scene)
    {
        if (scene == Scenes.Game)
        {
            // Sent as a positive value, so level 3 adds 6.
            GamePlayManager.Instance.ChangeStarBoost(MultiplierPrecent(Level));
        }

    }

    protected override void OnDataChage()
    {
    }

    protected override string CurrentStat()
    {
        return MultiplierPrecent(Level) + "%";
    }

    protected override string NextStat()
    {
        // Previews one level ahead; at level 3 this reads "8%".
        return MultiplierPrecent(Level + 1) + "%";
    }
}
