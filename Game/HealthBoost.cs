/*
 * Upgrade widget whose health boost percentage equals its level; level 5 shows 5% and passes 5 to
 * GameManager whenever its data changes.
 */
using UnityEngine;

public class HealthBoost : Widget
{
	private float MultiplierPrecent(int level)
    {
		return level;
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
        GameManager.Instance.ChangeHealtBoost(MultiplierPrecent(Level));
    }
}
