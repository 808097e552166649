/*
 * Upgrade widget whose level sets the game's damage boost: level 0 gives 0%, and each level after
 * the first adds 15 points to a 10% base, so level 3 gives 40%.
 */
using UnityEngine;

public class HandOfPower : Widget
{
	private float MultiplierPrecent(int level)
    {
		if(level == 0)
        {
			return 0;
        }
		return 10 * (((level - 1) * 1.5f) + 1);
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
        GameManager.Instance.ChangeDamageBoost(MultiplierPrecent(Level));
    }
}
