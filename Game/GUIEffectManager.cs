/*
 * Turns gameplay events into short on-screen effects. Awake stores the static Instance. Start
 * subscribes to the static GamePlayManager events and to PerkManager.Instance.OnActivated, and
 * each handler calls StartEffect on one effect with a duration in seconds, either fixed or taken
 * from the perk. The static helpers ShowCaracter and NearEnemyExplode reach their effects through
 * Instance, so they need Awake to have run first. OnDestroy removes the same subscriptions, but
 * only once Start has run.
 */
using UnityEngine;

public class GUIEffectManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no check, so if two of these objects exist, the one that wakes last is
    /// what Instance returns.
    /// </summary>
    private static GUIEffectManager mInstance;
    public static GUIEffectManager Instance
    {
        get
        {
            return mInstance;
        }
    }

    public GUIEffect BloodScreenEffect;
    public GUIEffect FreezePerkEffect;
    public GUIEffect AtomicBomb;
    public GUIEffect FireRateBoost;
    public GUIEffect PowerBoost;
    public GUIEffect GoldBoost;
    public GUIEffect Heal;
    public GUIEffect BossIncoming;
    public GUIEffect NearExplotion;
    public GUIEffect CharacterIncoming;
    public GUIEffect BossReach;
    public GUIEffect AcidRain;
    public GUIEffect AddShiled;
    public GUIEffect EMPPerk;

    /// <summary>
    /// Becomes true only at the end of Start. If a subscription there throws, it stays false and
    /// OnDestroy skips every unsubscribe.
    /// </summary>
    private bool mInitialized;

    /// <summary>
    /// Set by ShowCaracter after a character appears, and read only there.
    /// </summary>
    private bool mCharacterInCome;

    private void Awake()
    {
        mInstance = this;
    }

    private void Start()
    {
        // PerkManager.Instance must already exist when Start runs; if it is null, the PerkManager
        // line throws and mInitialized stays false.
        GamePlayManager.OnBaseHealthChanged += OnBaseHealthChanged;
        GamePlayManager.OnSheildChanged += OnSheildChanged;
        PerkManager.Instance.OnActivated += OnActivated;
        GamePlayManager.OnBaseHealed += OnBaseHealed;
        GamePlayManager.OnBossIncoming += OnBossIncoming;
        mInitialized = true;
    }

    /// <summary>
    /// Only losses trigger the blood effect. A shield going from 3 to 2 flashes it, but 2 to 3 does
    /// not. OnBaseHealthChanged applies the same rule to health.
    /// </summary>
    private void OnSheildChanged(int currentSheild, int lastSheild)
    {
        if (currentSheild < lastSheild)
        {
            BloodScreenEffect.StartEffect(0.5f);
        }
    }

    private void OnBossIncoming()
    {
        BossIncoming.StartEffect(1.5f);
    }

    private void OnBaseHealed(Number healAmount, bool IsHealtPack)
    {
        Heal.StartEffect(1f);
    }

    public void ShowBossReached()
    {
        BossReach.StartEffect(3);
    }

    /// <summary>
    /// Shows a character only half the time and never again after one has appeared, as the flag is
    /// never cleared.
    /// </summary>
    public static void ShowCaracter(IncomingType type)
    {
        if (Instance.mCharacterInCome)
        {
            return;
        }
        // The integer Random.Range excludes its upper bound, so this returns 0 or 1, giving an
        // even chance.
        if (Random.Range(0, 2) == 1)
        {
            // The speech type is set on the CharacterIncoming component before the two-second
            // effect starts.
            Instance.CharacterIncoming.gameObject.GetComponent<CharacterIncoming>().StartSpeak(type);
            Instance.CharacterIncoming.StartEffect(2);
            Instance.mCharacterInCome = true;
        }
    }

    public static void NearEnemyExplode()
    {
        Instance.NearExplotion.StartEffect(0.1f);
    }

    private void OnActivated(Perk perk)
    {
        // Timed perks use perk.Duration as the effect length. AtomeBomb and Emp use 2 s and
        // AddShield uses 1 s. Any other perk type shows no effect.
        switch (perk.Type)
        {
            case PerksType.AcidRain: AcidRain.StartEffect(perk.Duration); break;

            case PerksType.FreezeEnemy: FreezePerkEffect.StartEffect(perk.Duration); ShowCaracter(IncomingType.SpeakSoldier); break;

            case PerksType.FireRateBoost: FireRateBoost.StartEffect(perk.Duration); break;

            case PerksType.GoldBoost: GoldBoost.StartEffect(perk.Duration); break;

            case PerksType.PowerBoost: ShowCaracter(IncomingType.SpeakSoldier); PowerBoost.StartEffect(perk.Duration); break;

            case PerksType.AtomeBomb: ShowCaracter(IncomingType.SpeakSoldier); AtomicBomb.StartEffect(2); break;

            case PerksType.AddShield: AddShiled.StartEffect(1); break;

            case PerksType.Emp: EMPPerk.StartEffect(2); break;

        }
    }

    private void OnBaseHealthChanged(Number currentHealth, Number lastHealth)
    {
        if (currentHealth < lastHealth)
        {
            BloodScreenEffect.StartEffect(0.5f);
        }
    }

    /// <summary>
    /// Unsubscribes only if Start ran, since static events would otherwise keep calling into a
    /// destroyed object.
    /// </summary>
    private void OnDestroy()
    {
        if(mInitialized)
        {
            GamePlayManager.OnSheildChanged -= OnSheildChanged;
            GamePlayManager.OnBaseHealthChanged -= OnBaseHealthChanged;
            PerkManager.Instance.OnActivated -= OnActivated;
            GamePlayManager.OnBaseHealed -= OnBaseHealed;
            GamePlayManager.OnBossIncoming -= OnBossIncoming;
        }        
    }
}
