/*
 * Widget that earns coins per hour while the player is offline. Its stat texts show the rate at
 * the current and next level, in English or Fa.
 */
using UnityEngine;
using UnityEngine.UI;

public class OfflineMoney : Widget {
    /// <summary>
    /// Level 0 earns nothing, and each level adds 2. For example, level 3 gives 2 + 6 = 8 coins per
    /// hour.
    /// </summary>
    private Number coinPerHour(int level) { return (Number)(level == 0 ? 0 :  2 + (2 * level)); }
    public Number CurrentCoinPerHour => coinPerHour(Level);
    protected override string CurrentStat() {
        return Setting.Instance.CurrentLanguage == Language.En ? coinPerHour(Level) + " Per Hours" : coinPerHour(Level) + " سکه در ساعت";
    }

    protected override string NextStat() {
        return Setting.Instance.CurrentLanguage == Language.En ? coinPerHour(Level + 1) + " Per Hours" : coinPerHour(Level + 1) + " سکه در ساعت";
    }

    protected override void OnDataChage() {
    }
}
