/*
 * Upgradable widget that lowers gameplay speed by 2 percent per level each time the Game scene
 * loads. At level 3 it shows "6%" and passes -6, and its next-level stat shows the value for Level
 * + 1.
 */
using UnityEngine;

public class SpeedReduction : Widget
{
    private int MultiplierPrecent(int level)
    {
        return 2 * level;
    }

    protected override string CurrentStat()
    {
        return MultiplierPrecent(Level) + "%";
    }

    protected override string NextStat()
    {
        return MultiplierPrecent(Level + 1) + "%";
    }

    protected override void OnDataChage()
    {
    }

    void OnEnable()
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
            GamePlayManager.Instance.ChangeSpeedReduction(-MultiplierPrecent(Level));
        }
    }
}
