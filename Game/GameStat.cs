/*
 * Drives a Unity stats panel. While the game scene is active, each frame it recomputes total
 * damage per second and summed enemy health, then writes those, the elapsed time and the stage
 * gold and health into its text fields. Awake stores the component as the static Instance, which
 * Show and Initialize depend on. A scene-change subscription made in Start calls Initialize when
 * the game scene is entered, showing the panel and resetting the clock.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameStat : MonoBehaviour
{

    public static GameStat Instance { get { return mInstance; } }
    static GameStat mInstance;

    static Number mTotalDps = 0;
    static Number mEnemyCurrentHealth = 0;
    public Text DpsText;
    public Text CurentWaveHealth;
    public Text WaveGoldText;
    public Text WaveHealth;
    public Text ElapsedTime;

    static float mElapsedTime;

    void Awake()
    {
        mInstance = this;
    }

    static List<Enemy> mEnemyInWave { get { return EnemyManager.Instance.EnemiesInWarfare; } }

    public static void Initialize()
    {
        Show(true);
        mElapsedTime = 0f;
    }

    void Update()
    {
        if (!Scenes.Game.IsActive())
            return;
        mElapsedTime += Time.deltaTime;
        // Adds every wave enemy's CurrentHealth as a double; an empty wave gives 0.
        mEnemyCurrentHealth = mEnemyInWave.Sum(x => (double)x.CurrentHealth);

        // Gun DPS is scaled by both boost factors.
        mTotalDps = (double)GunManager.TotalGunDps() * GamePlayManager.Instance.DamageBoost * (1 + GameManager.Instance.DamageBoost);
        DpsText.text = "DPS: " + mTotalDps;
        ElapsedTime.text = "Time Elasped: " + MathHelper.GetTimeString(mElapsedTime);
        CurentWaveHealth.text = "Enemies HP: " + mEnemyCurrentHealth;
        WaveGoldText.text = "Stgae Gold: " + GamePlayManager.Instance.StageDatas.StageGold;
        WaveHealth.text = "Stage Health: " + GamePlayManager.Instance.StageDatas.StageHealth;
    }

    public static void Show(bool show)
    {
        Instance.gameObject.SetActive(show);
    }

    void Start()
    {
        GameManager.OnScensChanged += OnScensChanged;
    }

    void OnScensChanged(Scenes scenes)
    {
        switch (scenes)
        {
            case Scenes.Game:
                Initialize();
                break;
        }
    }


}
