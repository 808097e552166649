/*
 * Widget whose current stat is the energy manager's maximum energy and whose next stat is one
 * more; its data-change hook does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreEnergy : Widget {

    int BonusEnergy(int level)
    {
        return level;
    }

    protected override string CurrentStat()
    {
        return EnergyManager.Instance.MaxEnergy.ToString();
    }
    protected override string NextStat()
    {
        return (EnergyManager.Instance.MaxEnergy + 1).ToString();
    }

    protected override void OnDataChage()
    {
        
    }

}
