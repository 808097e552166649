/*
 * Upgrade widget for the shield that turns its Level into a shield count and shows the current and
 * next counts. When the Game scene starts, it pushes that count to GamePlayManager.
 */
using UnityEngine;

public class SheildWidget : Widget
{
    /// <summary>
    /// Level 0 gives no shield and any other level gives level + 1, so level 1 gives 2 and level 3
    /// gives 4.
    /// </summary>
    int SheildNumber(int level)
    {
        if (level == 0)
        {
            return 0;
        }
        else
        {
            return 1 + level;
        }
    }

    private void OnEnable()
    {
        GameManager.OnScensChanged += OnGamePlayStarted;
    }

    private void OnDisable()
    {
        GameManager.OnScensChanged -= OnGamePlayStarted;
    }


    void OnGamePlayStarted(Scenes scens)
    {
        if (scens == Scenes.Game)
        {
            GamePlayManager.Instance.ChangeSheildNumber(SheildNumber(Level));
        }
    }

    protected override void OnDataChage()
    {
       
    }

    protected override string CurrentStat()
    {
        return SheildNumber(Level).ToString();
    }

    protected override string NextStat()
    {
       return SheildNumber(Level + 1).ToString();
    }
}
