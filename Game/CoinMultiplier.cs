/*
 * Widget that, while enabled, raises the gold boost by 10 percent per level whenever the Game
 * scene loads, and reports current and next-level percentages.
 */
using UnityEngine;

public class CoinMultiplier : Widget {
    float MultiplierPrecent(int level) {
        // Level 3 gives 30, shown as "30%"; the next stat uses level 4, "40%".
        return 10 * level;
    }
    private void OnEnable() {
        GameManager.OnScensChanged += OnGamePlayStarted;
    }
    private void OnDisable() {
        GameManager.OnScensChanged -= OnGamePlayStarted;
    }
    void OnGamePlayStarted(Scenes scene) {
        if(scene == Scenes.Game)
           GamePlayManager.Instance.ChangeGoldBoost(MultiplierPrecent(Level));
    }
    protected override void OnDataChage() {}

    protected override string CurrentStat() { return MultiplierPrecent(Level).ToString() + "%"; }

    protected override string NextStat() { return MultiplierPrecent(Level +1 ).ToString() + "%"; }
}
