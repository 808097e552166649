/*
 * Runs one game session as a singleton. ChangeGameState drives a state machine from Start through
 * Play and ShowPerks to Win, Loss or Quit, and raises static events for other components. Entering
 * Start heals the base, loads the stage maps and after four seconds enters Play, which starts
 * shooting and releases the stage. Touches switch between Play and ShowPerks, zero base health
 * enters Loss, and ending computes the star reward. GameReward collects coins and stars until
 * QuitGame hands them to GameManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GamePlayManager : MonoBehaviour
{
    /// <summary>
    /// Each change event passes the new value first and the previous one second.
    /// </summary>
    public delegate void BaseHealthChangedCallBack(Number currentHealth, Number lastHealth);
    public static event BaseHealthChangedCallBack OnBaseHealthChanged;

    public delegate void SheiledChangeCallBack(int currentSheild, int lastSheild);
    public static event SheiledChangeCallBack OnSheildChanged;

    public delegate void GamePlayStateChangeCallBack(GameState state, GameReward rewrd);
    public static event GamePlayStateChangeCallBack OnGamePlayStateChange;

    public delegate void BaseHealedCallBack(Number healAmount, bool IsHealtPack);
    public static event BaseHealedCallBack OnBaseHealed;

    public delegate void GameplayCoinChangeCallBack(Number currentCoin, Number lastCoin);
    public static event GameplayCoinChangeCallBack OnGameCoinChanged;

    public delegate void BossIncomingCallBack();
    public static event BossIncomingCallBack OnBossIncoming;

    /// <summary>
    /// Set in Awake; the static methods go through it, so they need an awakened manager.
    /// </summary>
    private static GamePlayManager mInstance;
    public static GamePlayManager Instance
    {
        get
        {
            return mInstance;
        }
    }

    public Transform ForGroundPos;
    public Transform BackGroundPos;

    /// <summary>
    /// Keeps GunManager.StartShooting to one call per run; EndGame clears it so LastChance can
    /// shoot again.
    /// </summary>
    private bool IsShooting = false;
    /// <summary>
    /// The stage is released only on the first Play.
    /// </summary>
    private bool mStageReleased = false;
    private bool mGamePlayStarted = false;

    // Current Game Status
    private GameState mGameState = GameState.Start;
    private bool mLastChanceUsed = false;
    private bool mBossAttacked = false;

    // Gameplay Reward
    private GameReward mGameReward = new GameReward();

    // Boost Datas
    private float mDamageBoost = 0;
    private float mStarBoost = 0;
    private int mSheild = 0;
    private float mGoldBoost = 0;
    private float mSpeedReduction = 0;
    private float mFirerateBoost = 0;

    // Stage Data
    private Stage mStageDatas;

    // GamePlay Datas
    private Number mBaseCurrentHealth = 0;

    // gamePlay Data
    private bool mWiningStart = false;
    private bool mStageBonusAdded = false;

    private void Awake()
    {
        // Without a GameManager (scene opened directly) the login scene is loaded and this manager
        // is disabled, so its Start does not run; the instance is still registered below.
        if (GameManager.Instance == null)
        {
            Scenes.Login.Load(false, false);
            enabled = false;
        }
        mInstance = this;
    }

    #region properties
    public GameState CurrentGameState
    {
        get
        {
            return mGameState;
        }
    }

    public bool LastChanceUsed
    {
        get
        {
            return mLastChanceUsed;
        }
    }

    public bool BossAttacked
    {
        get
        {
            return mBossAttacked;
        }
    }

    /// <summary>
    /// Boosts are stored as fractions and returned as multipliers: ChangeGoldBoost(25) makes
    /// mGoldBoost 0.25 and GoldBoost 1.25, and with no boost each is 1.
    /// </summary>
    public float DamageBoost
    {
        get
        {
            return 1 + mDamageBoost;
        }
    }

    public float StarBoost
    {
        get
        {
            return 1 + mStarBoost;
        }
    }

    public int Sheild
    {
        get
        {
            return mSheild;
        }
    }

    public float GoldBoost
    {
        get
        {
            return 1 + mGoldBoost;
        }
    }

    public float SpeedReduction
    {
        get
        {
            return 1 + mSpeedReduction;
        }
    }

    public float FirerateBoost
    {
        get
        {
            return 1 + mFirerateBoost;
        }
    }

    public Stage StageDatas
    {
        get
        {
            return mStageDatas;
        }
    }

    public Number BaseCurrentHealth
    {
        get
        {
            return mBaseCurrentHealth;
        }
    }

    /// <summary>
    /// Set as soon as Win begins, one real-time second before EndGame; nothing here clears it.
    /// </summary>
    public bool WinningStart
    {
        get
        {
            return mWiningStart;
        }
    }

    #endregion

    // General Method
    public static void  BaseGetDamage(Number damage, bool IsBoss)
    {
        // Recorded even outside Play or ShowPerks, so a boss hit during Win or Loss still sets the
        // flag; a later normal hit does not clear it.
        Instance.mBossAttacked |= IsBoss;

        if (Instance.CurrentGameState == GameState.ShowPerks ||
            Instance.CurrentGameState == GameState.Play)
        {
            if (IsBoss)
            {
                // A boss hit removes all remaining health, ignoring shields, so HealthUpdate
                // reaches zero and enters Loss.
                Instance.HealthUpdate(-Instance.BaseCurrentHealth);
            }
            else
            {
                // A shield absorbs one whole normal hit, whatever its damage.
                if (Instance.Sheild > 0)
                {
                    Instance.ChangeSheildNumber(-1);
                }
                else
                {
                    Instance.HealthUpdate(-damage);
                }
            }
        }
    }

    public static void BossIncoming()
    {
        SoundManager.PlayBossIncoming();
        if (OnBossIncoming != null)
            OnBossIncoming.Invoke();
    }

    public static void BaseRepairPrecent(float Precent, bool withSound)
    {
        // Percent of the maximum: 50 heals half of HQHealth.
        BaseRepair(GameManager.Instance.HQHealth * (Precent/100), withSound);
    }

    public static void BaseRepair(Number amount, bool withSound)
    {
        Instance.HealthUpdate(amount);
        if (withSound) {
            SoundManager.PlayHeal();
        }
        // Listeners get the requested amount, which may exceed what HealthUpdate applied after
        // capping.
        if (OnBaseHealed != null)
            OnBaseHealed(amount, withSound);
    }

    private void HealthUpdate(Number changes)
    {
        Number last = mBaseCurrentHealth;

        mBaseCurrentHealth += changes;
        // Loss is entered before the value is clamped to zero and before the health event, so
        // state listeners hear of the loss first.
        if (mBaseCurrentHealth <= 0)
        {
            ChangeGameState(GameState.Loss);
            mBaseCurrentHealth = 0;
        }

        // Healing never raises health above HQHealth.
        if (mBaseCurrentHealth > GameManager.Instance.HQHealth)
        {
            mBaseCurrentHealth = GameManager.Instance.HQHealth;
        }

        if (OnBaseHealthChanged != null)
            OnBaseHealthChanged.Invoke(mBaseCurrentHealth, last);
    }

    // Booster Method
    public void ChangeFirerateBoost(float boostPrecent)
    {
        // Replaces the previous firerate boost, as ChangeDamageBoost does, while gold, speed and
        // star boosts add up.
        mFirerateBoost = boostPrecent / 100;
    }

    public void ChangeSheildNumber(int amount)
    {
        // No bounds check; negative amounts are applied as given.
        int last = mSheild;
        mSheild += amount;
        if (OnSheildChanged != null)
            OnSheildChanged.Invoke(Sheild, last);
    }

    public void ChangeGoldBoost(float boostPrecent)
    {
        mGoldBoost += boostPrecent / 100;
    }

    public void ChangeSpeedReduction(float boostPrecent)
    {
        mSpeedReduction += boostPrecent / 100;
        Debug.Log(SpeedReduction);
    }

    public void ChangeStarBoost(float boostPrecent)
    {
        mStarBoost += boostPrecent / 100;
    }

    public void ChangeDamageBoost(float boostPrecent)
    {
        mDamageBoost = boostPrecent / 100;
    }

    // GamePlay Method

    private void Start()
    {
        ChangeGameState(GameState.Start);
    }



    /// <summary>
    /// Runs on every entry into Start: health rises by HQHealth (capped) and the stage maps are
    /// instantiated again, but the play countdown starts only once.
    /// </summary>
    private void StartGame()
    {
        CharacterManager.ChangeState(CharacterState.Rest);
        HealthUpdate(GameManager.Instance.HQHealth);

        ProcessStage();

        GameManager.Instance.ChangeScene(Scenes.Game);

        if (!mGamePlayStarted)
            StartCoroutine(StartToPlay());
    }

    public void LastChance()
    {
        Analytics.SetDesignEvent("Last_Chance_Used");
        Loading.Instance.DoNotShow();
        // Health is restored before Play so the base is alive again, and Play restarts shooting
        // because EndGame cleared IsShooting. Listeners of the Play event still see the old
        // BossAttacked, since the flag is reset afterwards.
        BaseRepairPrecent(50, true);
        ChangeGameState(GameState.Play);
        EnemyManager.Instance.KillAllEnemy(true);
        mLastChanceUsed = true;
        mBossAttacked = false;
        GUIEffectManager.ShowCaracter(IncomingType.AngrySoldier);
    }

    private void EndGame(bool win)
    {
        // Stars are recomputed and overwritten on every end, so a Loss after LastChance replaces
        // earlier stars.
        CalculateStageStars();

        if (IsShooting)
        {
            GunManager.Instance.StopShooting();
            IsShooting = false;
        }
    }

    public void Play()
    {
        // Runs on each entry into Play, including every drag start.
        CharacterManager.ChangeState(CharacterState.Shooting);
        if (!IsShooting)
        {
            IsShooting = true;
            GunManager.Instance.StartShooting();
            SoundManager.PlayStartBattle();
        }
        if (!mStageReleased)
        {
            ReleaseStage();
        }
    }

    public void QuitGame()
    {
        // Win is judged from the state at the time of the call.
        GameManager.Instance.EndGame(mGameReward, mGameState == GameState.Win);
    }

    public void ProcessStage()
    {
        mStageDatas = GameManager.Instance.CurrentStage;
        Instantiate(StageDatas.StageMap.ForGround, ForGroundPos);
        Instantiate(StageDatas.StageMap.BackGround, BackGroundPos);
    }

    public void ReleaseStage()
    {
        mStageReleased = true;
        StageDatas.ReleaseStage();
    }

    /// <summary>
    /// Scaled-time waits: the shooting pose comes after 1 second, and Play after 3 more.
    /// </summary>
    private IEnumerator StartToPlay()
    {
        mGamePlayStarted = true;
        yield return new WaitForSeconds(1);
        CharacterManager.ChangeState(CharacterState.Shooting);
        yield return new WaitForSeconds(3);
        ChangeGameState(GameState.Play);
    }

    public void Win()
    {
        StartCoroutine(StartToWin());
    }

    private IEnumerator StartToWin()
    {
        mWiningStart = true;
        yield return new WaitForSecondsRealtime(1);
        EndGame(true);
    }

 
    public void ChangeTouchState(bool touched)
    {
        // Touches are ignored outside Play and ShowPerks, so the countdown in Start cannot be cut
        // short.
        if (mGameState == GameState.Loss ||
            mGameState == GameState.Win ||
            mGameState == GameState.Quit ||
            mGameState == GameState.Start)
        {
            return;
        }
        if (touched)
        {
            ChangeGameState(GameState.Play);
            return;
        }
        // Releasing the finger shows perks unless PerkManager is locked; if it is locked, the
        // state stays as it is.
        if (!PerkManager.IsLock)
        {
            ChangeGameState(GameState.ShowPerks);
        }
    }

    private void CalculateStageStars()
    {
        int armorMultiplier = 0;
        foreach (var enemy in EnemyManager.Instance.EnemyKilled)
        {
            armorMultiplier += (int)enemy.ArmorType;
        }

        // Stage 2 also grants a flat 20 coins, scaled by GoldBoost, once however often the game ends.
        if (StageDatas.StageNumber == 2 && !mStageBonusAdded)
        {
            mStageBonusAdded = true;
            AddCoin(20);
        }

        // Example: an armour sum of 30 with 60 enemies in the stage gives 55, a won boss stage
        // adds 250 for 305, and a StarBoost of 1.2 makes 366. The ratio is capped at 1, so extra
        // kills add nothing.
        int stars = Mathf.RoundToInt(110 * Mathf.Min(1, (float)armorMultiplier / mStageDatas.EnemyInStage));
        stars += mGameState == GameState.Win && mStageDatas.IsBossStage ? 250 : 0;
        stars = Mathf.RoundToInt(StarBoost * stars);
        mGameReward.SetStars(stars);
    }


    /// <summary>
    /// Coins dropped at a position only go to the drop manager, and only during Play, ShowPerks or
    /// Start; the total is unchanged here and no boost is applied.
    /// </summary>
    public void AddCoin(Number amount, Vector3 position)
    {
        if (mGameState == GameState.Play || mGameState == GameState.ShowPerks || mGameState == GameState.Start)
        {
            mGameReward.AddCoin(amount, position);
        }
    }

    public void AddCoin(Number amount)
    {
        // Always boosted and counted, whatever the state: 20 coins with GoldBoost 1.25 add 25.
        mGameReward.AddCoin(GoldBoost * amount);

        // lastCoin is computed with the boosted amount, so it is the previous total whatever
        // GoldBoost is.
        if (OnGameCoinChanged != null)
            OnGameCoinChanged(mGameReward.Coin, mGameReward.Coin - GoldBoost * amount);
    }

    public void ChangeGameState(GameState state)
    {
        // Set before the handlers so that code they call, such as CalculateStageStars, reads the
        // new state.
        mGameState = state;
        switch (state)
        {
            case GameState.Start: StartGame(); break;

            case GameState.Play: Play(); break;

            case GameState.ShowPerks:
                CharacterManager.ChangeState(CharacterState.Perk);
                break;

            case GameState.Loss: EndGame(false); break;

            case GameState.Win: Win(); break;

            case GameState.Quit: EndGame(false); break;

        }

        // Set again in case a handler changed the state in a nested call, so listeners hear the
        // state requested here.
        mGameState = state;

        // There is no check for an unchanged state, so repeated Play requests rerun Play and fire
        // the event each time.
        if (OnGamePlayStateChange != null)
            OnGamePlayStateChange(mGameState, mGameReward);
    }
}

/// <summary>
/// Holds one session's coin total and star count.
/// </summary>
public class GameReward
{
    private Number mCoin = 0;
    private int mStars = SecureInt.Zero;
    public Number Coin { get { return mCoin; } }

    /// <summary>
    /// Stored only in SecureInt-encrypted form and decrypted on every read.
    /// </summary>
    public int Stars
    {
        get
        {
            return SecureInt.Decrypt(mStars);
        }
        set
        {
            mStars = SecureInt.Encrypt(value);
        }
    }

    public void AddCoin(Number amount, Vector3 posision)
    {
        UIItemDropedManager.Instance.DropCurrencys(posision, RewardType.Coin, 0, amount);
    }

    public void AddCoin(Number amount)
    {
        mCoin += amount;
    }

    public void SetStars(int amount)
    {
        Stars = amount;
    }

    /// <summary>
    /// Adds the current total to itself, without GoldBoost: 40 becomes 80.
    /// </summary>
    public void DoubleCoin()
    {
        AddCoin(mCoin);
    }
}
