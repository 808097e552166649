/*
 * Tracks one counted achievement through three reward phases and produces its display text. The
 * running amount is changed through Add or Change. When the current phase's goal is met and not
 * every phase is claimed, the code tells AchivmentManager the achievement is available.
 * CurrentPhase keeps a phase current until its goal is reached and it has been claimed, so
 * Progress, ProgressAmount, Claim and Description all refer to the same phase. Claim grants that
 * phase's gems, marks it claimed and reports it to the manager.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AchivmentPhase
{
    /// <summary>
    /// Count the achievement's amount must reach for this phase; CurrentPhase compares against it,
    /// Progress divides by it and Description prints it.
    /// </summary>
    public Number GoalAmount=10;
    /// <summary>
    /// Gem count handed to Currency.GemSack when this phase is claimed.
    /// </summary>
    public int RewardAmount=2;
    /// <summary>
    /// Starts false and changes only through ChangeClaim; CurrentPhase and IsCompleted read it
    /// through Claimed.
    /// </summary>
    bool mCalimed = false;
    public bool Claimed
    {
        get
        {
            return mCalimed;
        }
    }

    /// <summary>
    /// Claim passes true here; any other caller can also pass false to reopen the phase.
    /// </summary>
    public void ChangeClaim(bool claim)
    {
        mCalimed = claim;
    }
}

[System.Serializable]
public class Achivment
{
    /// <summary>
    /// Selects the title and goal text in Name and Description; a type with no case there yields an
    /// empty string.
    /// </summary>
    public AchivmnetType Type;
    public Sprite Icon;
    /// <summary>
    /// The three phases are dereferenced without null checks in CurrentPhase, IsCompleted, Progress
    /// and Description.
    /// </summary>
    public AchivmentPhase FirstPhase;
    public AchivmentPhase SecondPhase;
    public AchivmentPhase ThirdPhase;
    public Number Amount
    {
        get
        {
            return mAmount;
        }
    }
    /// <summary>
    /// Starts at zero and is written only by Change, which Add also goes through.
    /// </summary>
    Number mAmount = 0;

    /// <summary>
    /// A phase stays current until its goal is reached and it has been claimed. With goals 10, 50
    /// and 100 and an amount of 12, FirstPhase is returned while unclaimed, so it can be claimed.
    /// Once claimed, SecondPhase is returned because 12 is below 50. ThirdPhase is returned once
    /// SecondPhase is claimed, whatever its own goal or claim state. So it is still returned after
    /// all three are claimed.
    /// </summary>
    public AchivmentPhase CurrentPhase()
    {
        if (mAmount < FirstPhase.GoalAmount)
        {
            return FirstPhase;
        }
        else
        {
            if (!FirstPhase.Claimed)
            {
                return FirstPhase;
            }
            else
            {
                if (mAmount < SecondPhase.GoalAmount)
                {
                    return SecondPhase;
                }
                else
                {
                    if (!SecondPhase.Claimed)
                    {
                        return SecondPhase;
                    }
                    else
                    {
                        return ThirdPhase;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Grants and marks whichever phase CurrentPhase returns at call time, with no check here on
    /// progress or existing claim state. The phase is captured before ChangeClaim because marking
    /// it claimed moves CurrentPhase on to the next phase. The captured variable keeps the gem
    /// amount and the manager call tied to the phase actually claimed. pos is forwarded to
    /// Player.AddGem with the reward.
    /// </summary>
    public void Claim(Vector3 pos)
    {
        var phase = CurrentPhase();
        Player.AddGem(Currency.GemSack(phase.RewardAmount), pos);
        phase.ChangeClaim(true);
        AchivmentManager.Instance.AchivmentClaim(this, phase);
    }

    public float Progress
    {
        // Divides the amount by the current phase's goal, casts to float and caps at 1. For
        // example, an amount of 20 against a goal of 10 gives 2, reported as 1. Because the
        // divisor follows CurrentPhase, progress drops back below 1 right after a claim moves to a
        // higher goal.
        get { return Mathf.Min(1, (float)(mAmount / CurrentPhase().GoalAmount)); }
    }

    public string ProgressAmount
    {
        // Builds the label from Amount and the current phase's goal, so an amount of 12 against a
        // goal of 10 reads "12/10". The label can show more than the goal, since Amount is not
        // capped.
        get { return Amount + "/" + CurrentPhase().GoalAmount; }
    }

    /// <summary>
    /// Goes through Change so the availability check runs after every increment.
    /// </summary>
    public void Add(Number amount)
    {
        Change(mAmount + amount);
    }

    /// <summary>
    /// Sets an absolute amount rather than adding. Progress is read after the assignment, so it
    /// uses the new amount and the phase that amount selects. The manager is notified on every call
    /// where progress is at least 1 and not all phases are claimed, not only on the first crossing.
    /// Repeated Adds past a goal therefore repeat the AchivmentAvailable call. Once all three
    /// phases are claimed, ThirdPhase can still show full progress, but IsCompleted blocks the
    /// notification.
    /// </summary>
    public void Change(Number amount)
    {
        mAmount =amount;
        if (Progress>=1)
        {
            if (!IsCompleted())
            {
                AchivmentManager.Instance.AchivmentAvailable(this);
            }
        }
    }
    /// <summary>
    /// True only when all three phases have been claimed; claiming is the only thing that completes
    /// an achievement, not reaching the third goal.
    /// </summary>
    public bool IsCompleted()
    {
        return FirstPhase.Claimed && SecondPhase.Claimed && ThirdPhase.Claimed;
    }

    /// <summary>
    /// Returns a fixed title for the achievement type. The language setting is read on every call,
    /// so a language change takes effect the next time this is called. Language.Fa returns the
    /// Persian literal; every other language falls back to the English one.
    /// </summary>
    public String Name()
    {
        Language currentLanguage = Setting.Instance.CurrentLanguage;
        switch (Type)
        {
            case AchivmnetType.KillEnemies:
                if (currentLanguage == Language.Fa)
                    return "بکش بکش";
                return "Kill Em All";
            case AchivmnetType.KillBosses:
                if (currentLanguage == Language.Fa)
                    return "رییس کیه";
                return "Who Is The Boss";
            case AchivmnetType.KillArmoredCar:
                if (currentLanguage == Language.Fa)
                    return "زره شکن";
                return "Armor Boom";
            case AchivmnetType.Killjeep:
                if (currentLanguage == Language.Fa)
                    return "جیپ کش";
                return "Jeep Crusher";
            case AchivmnetType.KillBattleShip:
                if (currentLanguage == Language.Fa)
                    return "کشتی افکن";
                return "Ship Or Sheep";
            case AchivmnetType.GunUpgrades:
                if (currentLanguage == Language.Fa)
                    return "استاد ارتقا";
                return "Upgarde Master";
            case AchivmnetType.PassStage:
                if (currentLanguage == Language.Fa)
                    return "خط شکن";
                return "Pioneer";
            case AchivmnetType.GunUnlock:
                if (currentLanguage == Language.Fa)
                    return "تفنگدار";
                return "Gunner";
            case AchivmnetType.GetCoin:
                if (currentLanguage == Language.Fa)
                    return "پولدار";
                return "Reach";
            case AchivmnetType.FreezeEnemyUse:
                if (currentLanguage == Language.Fa)
                    return "زمستان";
                return "Winter";
            case AchivmnetType.AtomicBombUse:
                if (currentLanguage == Language.Fa)
                    return "بوم";
                return "Boom";
            case AchivmnetType.CoinMultiplierUse:
                if (currentLanguage == Language.Fa)
                    return "ماشین حساب";
                return "Calculator";
            case AchivmnetType.DamgeBoostUse:
                if (currentLanguage == Language.Fa)
                    return "قدرت";
                return "Power";
            case AchivmnetType.FireRateBoostUse:
                if (currentLanguage == Language.Fa)
                    return "سرعت";
                return "Speed";
            case AchivmnetType.ReachLevel:
                if (currentLanguage == Language.Fa)
                    return "پیشرفت";
                return "Progress";
            case AchivmnetType.GetGadgets:
                if (currentLanguage == Language.Fa)
                    return "کارآمد";
                return "Gadget Master";
            case AchivmnetType.OpenLootBoxes:
                if (currentLanguage == Language.Fa)
                    return "جعبه باز";
                return "Loot Lover";
            case AchivmnetType.OpenCommonLootBoxes:
                if (currentLanguage == Language.Fa)
                    return "عادي باز";
                return "Common lover";
            case AchivmnetType.OpenRareLootBoxeses:
                if (currentLanguage == Language.Fa)
                    return "کمیاب باز";
                return "Rare Lover";
            case AchivmnetType.OpenEpicLootBoxeses:
                if (currentLanguage == Language.Fa)
                    return "نایاب باز";
                return "Epic Lover";
            case AchivmnetType.OpenLegendryLootBoxeses:
                if (currentLanguage == Language.Fa)
                    return "افسانه باز";
                return "legend Lover";
            case AchivmnetType.PerkUsed:
                if (currentLanguage == Language.Fa)
                    return "قدرتمند";
                return "Power Full";
            case AchivmnetType.KillBomberPlane:
                if (currentLanguage == Language.Fa)
                    return "بمب ممنوع";
                return "No More Bomb";
            case AchivmnetType.KillFastBoat:
                if (currentLanguage == Language.Fa)
                    return "تندرو بی تندرو";
                return "Fast Az Turtle";
            case AchivmnetType.KillHoverCraft:
                if (currentLanguage == Language.Fa)
                    return "هاورکرفت باي باي";
                return "How Ever";
            case AchivmnetType.KillOldFighter:
                if (currentLanguage == Language.Fa)
                    return "ملخ بی ملخ";
                return "Old Is Old";
            case AchivmnetType.KillTank:
                if (currentLanguage == Language.Fa)
                    return "تانک کش";
                return "Tank Destroyer";
            case AchivmnetType.KillUFO:
                if (currentLanguage == Language.Fa)
                    return "سفینه چیست";
                return "Buy UFO";
            case AchivmnetType.KillWalkingUFO:
                if (currentLanguage == Language.Fa)
                    return "ربات سفینه اي";
                return "Reboot";
            case AchivmnetType.KillZepline:
                if (currentLanguage == Language.Fa)
                    return "زپلین انداز";
                return "Zeppelin Fall";
            case AchivmnetType.KillHelicopter:
                if (currentLanguage == Language.Fa)
                    return "هلی کوپتر پر";
                return "Chopper Flied";
        }
        // Reached only for a type value that has no case above.
        return "";
    }
/// <summary>
/// Returns the goal text for the type with the current phase's GoalAmount embedded. The text
/// changes as phases are claimed. With first and second goals of 10 and 50, KillEnemies reads
/// "Destroy 10 Enemies" at first. It reads "Destroy 50 Enemies" once the first phase is claimed
/// while the amount is below 50. As in Name, Language.Fa picks the Persian literal and any other
/// language the English one.
/// </summary>
public String Description()
    {
        // Read once per call so both branches of the chosen case use the same language.
        Language currentLanguage = Setting.Instance.CurrentLanguage;
        switch (Type)
        {
            case AchivmnetType.KillEnemies:
                if (currentLanguage == Language.Fa)
                    return CurrentPhase().GoalAmount + " دشمن رو نابود کن";
                return "Destroy " + CurrentPhase().GoalAmount + " Enemies"; 
            case AchivmnetType.KillBosses:
                if (currentLanguage == Language.Fa)
                    return CurrentPhase().GoalAmount + " رییس رو نابود کن";
                return "Destroy " + CurrentPhase().GoalAmount + " Bosses"; 
            case AchivmnetType.KillArmoredCar:
                if (currentLanguage == Language.Fa)
                    return CurrentPhase().GoalAmount + " ماشین زرهی رو نابود کن";
                return "Destroy " + CurrentPhase().GoalAmount + " Armord Cars"; 
            case AchivmnetType.Killjeep:
                if (currentLanguage == Language.Fa)
                    return CurrentPhase().GoalAmount + "  جیپ رو نابود کن";
                return "Destroy " + CurrentPhase().GoalAmount + " Jeeps";
            case AchivmnetType.KillBattleShip:
                if (currentLanguage == Language.Fa)
                    return CurrentPhase().GoalAmount + " کشتی جنگی رو نابود کن";
                return "Destroy " + CurrentPhase().GoalAmount + " Battle Ships"; 
            case AchivmnetType.GunUpgrades:
                if (currentLanguage == Language.Fa)
                    return CurrentPhase().GoalAmount + " بار تفنگ هارو ارتقا بده";
                return "Uprade Guns More Than " + CurrentPhase().GoalAmount + " Times"; 
            case AchivmnetType.PassStage:
                // For stage and level types the goal is a target number to reach, not a count of
                // actions, so it follows the text in both languages.
                if (currentLanguage == Language.Fa)
                    return "رسیدن به مرحله " + CurrentPhase().GoalAmount;
                return "Pass Level " + CurrentPhase().GoalAmount; 
            case AchivmnetType.GunUnlock:
                if (currentLanguage == Language.Fa)
                    return CurrentPhase().GoalAmount + " تفنگ رو آزاد کن";
                return "Unlock More Than " + CurrentPhase().GoalAmount + " Guns"; 
            case AchivmnetType.GetCoin:
                if (currentLanguage == Language.Fa)
                    return CurrentPhase().GoalAmount + " سکه بدست بیاور";
                return "Get More Than " + CurrentPhase().GoalAmount + " Coins"; 
            case AchivmnetType.FreezeEnemyUse:
                if (currentLanguage == Language.Fa)
                    return CurrentPhase().GoalAmount + " بار از فریز دشمنان استفاده کن";
                return "Use Freeze Enemy " + CurrentPhase().GoalAmount + " Times"; 
            case AchivmnetType.AtomicBombUse:
                if (currentLanguage == Language.Fa)
                    return CurrentPhase().GoalAmount + " بار از بمب اتم استفاده کن";
                return "Use Atomic Bomb " + CurrentPhase().GoalAmount + " Times"; 
            case AchivmnetType.CoinMultiplierUse:
                if (currentLanguage == Language.Fa)
                    return CurrentPhase().GoalAmount + " بار از افزایش سکه استفاده کن";
                return "Use Coin Multiplier " + CurrentPhase().GoalAmount + " Times"; 
            case AchivmnetType.DamgeBoostUse:
                if (currentLanguage == Language.Fa)
                    return CurrentPhase().GoalAmount + " بار از افزایش قدرت استفاده کن";
                return "Use More Power " + CurrentPhase().GoalAmount + " Times"; 
            case AchivmnetType.FireRateBoostUse:
                if (currentLanguage == Language.Fa)
                    return CurrentPhase().GoalAmount + " بار از افزایش نرخ آتش استفاده کن";
                return "Use More Fire Rate " + CurrentPhase().GoalAmount + " Times"; 
            case AchivmnetType.ReachLevel:
                if (currentLanguage == Language.Fa)
                    return "رسیدن به سطح " + CurrentPhase().GoalAmount;
                return "Reach level " + CurrentPhase().GoalAmount; 
            case AchivmnetType.GetGadgets:
                if (currentLanguage == Language.Fa)
                    return  "بدست آوردن "+CurrentPhase().GoalAmount+" گجت";
                return "Get More Than " + CurrentPhase().GoalAmount + " Gadgets";
            case AchivmnetType.OpenLootBoxes:
                if (currentLanguage == Language.Fa)
                    return "باز کردن " + CurrentPhase().GoalAmount + " جعبه";
                return "Open More Than " + CurrentPhase().GoalAmount + " Loot Boxes";
            case AchivmnetType.OpenCommonLootBoxes:
                if (currentLanguage == Language.Fa)
                    return "باز کردن " + CurrentPhase().GoalAmount + " جعبه معمولي";
                return "Open " + CurrentPhase().GoalAmount + " Common Loot Boxes";
            case AchivmnetType.OpenRareLootBoxeses:
                if (currentLanguage == Language.Fa)
                    return "باز کردن " + CurrentPhase().GoalAmount + " جعبه کمیاب";
                return "Open " + CurrentPhase().GoalAmount + " Rare Loot Boxes";
            case AchivmnetType.OpenEpicLootBoxeses:
                if (currentLanguage == Language.Fa)
                    return "باز کردن " + CurrentPhase().GoalAmount + " جعبه نایاب";
                return "Open " + CurrentPhase().GoalAmount + " Epic Loot Boxes";
            case AchivmnetType.OpenLegendryLootBoxeses:
                if (currentLanguage == Language.Fa)
                    return "باز کردن " + CurrentPhase().GoalAmount + " جعبه افسانه اي";
                return "Open " + CurrentPhase().GoalAmount + " Legondry Loot Boxes";
            case AchivmnetType.PerkUsed:
                if (currentLanguage == Language.Fa)
                    return CurrentPhase().GoalAmount + " بار از قدرتی ها استفاده کن";
                return "Use Perks " + CurrentPhase().GoalAmount + " Times"; 
            case AchivmnetType.KillBomberPlane:
                if (currentLanguage == Language.Fa)
                    return CurrentPhase().GoalAmount + " بمب افکن رو نابود کن";
                return "Destroy " + CurrentPhase().GoalAmount + " Bomber Planes";
            case AchivmnetType.KillFastBoat:
                if (currentLanguage == Language.Fa)
                    return CurrentPhase().GoalAmount + " قایق تندرو رو نابود کن";
                return "Destroy " + CurrentPhase().GoalAmount + " Fast Boats"; 
            case AchivmnetType.KillHoverCraft:
                if (currentLanguage == Language.Fa)
                    return CurrentPhase().GoalAmount + " هاور کرافت رو نابود کن";
                return "Destroy " + CurrentPhase().GoalAmount + " Hovercrafts"; 
            case AchivmnetType.KillOldFighter:
                if (currentLanguage == Language.Fa)
                    return CurrentPhase().GoalAmount + " هواپیما ملخی رو نابود کن";
                return "Destroy " + CurrentPhase().GoalAmount + " Old Fighters"; 
            case AchivmnetType.KillTank:
                if (currentLanguage == Language.Fa)
                    return CurrentPhase().GoalAmount + " تانک رو نابود کن";
                return "Destroy " + CurrentPhase().GoalAmount + " Tanks"; 
            case AchivmnetType.KillUFO:
                if (currentLanguage == Language.Fa)
                    return CurrentPhase().GoalAmount + " سفینه رو نابود کن";
                return "Destroy " + CurrentPhase().GoalAmount + " UFOs"; 
            case AchivmnetType.KillWalkingUFO:
                if (currentLanguage == Language.Fa)
                    return CurrentPhase().GoalAmount + " سفینه روبات رو نابود کن";
                return "Destroy " + CurrentPhase().GoalAmount + " Robot UFOs";
            case AchivmnetType.KillZepline:
                if (currentLanguage == Language.Fa)
                    return CurrentPhase().GoalAmount + " زپلین رو نابود کن";
                return "Destroy " + CurrentPhase().GoalAmount + " Zeppelins"; 
            case AchivmnetType.KillHelicopter:
                if (currentLanguage == Language.Fa)
                    return CurrentPhase().GoalAmount + " هلی کوپتر رو نابود کن";
                return "Destroy " + CurrentPhase().GoalAmount + " Helicopter";
        }
        // Reached only for a type value with no case above, giving an empty description.
        return "";
    }
}
