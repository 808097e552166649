/*
 * Turns the player's total stars into a level, where each level costs more stars than the one
 * before, and reports level-ups and progress toward the next level through static events. When the
 * game starts, SetData runs once without raising OnLevelUp to catch up from saved stars. After
 * that it runs on every star change, and a level-up then raises OnLevelUp with a loot box type.
 */
using UnityEngine;

public class LevelUpManager : MonoBehaviour
{
    #region Fields

    private static int mLevel = SecureInt.One;

    private static int mRemainingStars = 0;

    /// <summary>
    /// Total stars already spent on levels passed in SetData; the rest of Player.Stars counts as
    /// progress toward the next level.
    /// </summary>
    private int mCalculatedStars;

    #endregion Fields

    #region Properties

    public static int Level
    {
        // The field is read through SecureInt.Encrypt and written through SecureInt.Decrypt, so
        // the logic here compares and assigns through Level rather than mLevel.
        get { return SecureInt.Encrypt(mLevel); }
        set { mLevel = SecureInt.Decrypt(value); }
    }

    public static int RemainingStars
    {
        get { return mRemainingStars; }
    }

    public static int NextLevelStars
    {
        get { return StarsForlevel(Level + 1); }
    }

    #endregion Properties

    #region Events

    public delegate void LevelChnageCallBack(lootBoxType Reward);

    public delegate void XpBarChangeCallBack();

    public static event XpBarChangeCallBack OnXpBarChanged;

    public static event LevelChnageCallBack OnLevelUp;

    #endregion Events

    #region Implemntation

    public void SetData(bool Initialize)
    {
        // Example: at Level 1 with nothing spent and 2500 stars, level 2 costs 1090 (1410 left)
        // and level 3 costs 1188 (222 left). Level 4 costs 1295 and ends the loop, so Level
        // becomes 3, OnLevelUp gets NextLootBox(3), and RemainingStars is 222.
        int currentStars = Player.Stars - mCalculatedStars;
        int level = Level;
        // The loop has no real bound and ends only at the break, once the stars left cannot pay
        // for level i.
        for (int i = Level + 1; i < float.PositiveInfinity; i++)
        {
            if (currentStars < StarsForlevel(i))
            {
                currentStars = Player.Stars - mCalculatedStars;
                level = i - 1;
                if (level > Level)
                {
                    Level = level;
                    // During initialization the new level is set without raising OnLevelUp.
                    if (Initialize)
                    {
                        break;
                    }
                    if (OnLevelUp != null)
                    {
                        // Only one event fires even when several levels are gained at once, and it
                        // carries the loot box for the final level.
                        OnLevelUp(NextLootBox(i - 1));
                    }
                }
                break;
            }
            else
            {
                currentStars -= StarsForlevel(i);
                mCalculatedStars += StarsForlevel(i);
            }
        }
        mRemainingStars = currentStars;
        if (OnXpBarChanged != null)
        {
            OnXpBarChanged();
        }
    }

    private static int StarsForlevel(int level)
    {
        // Level 1 costs 1000 stars, level 2 rounds to 1090 and level 3 to 1188, each about 9
        // percent more than the one before.
        return Mathf.RoundToInt(1000 * Mathf.Pow(1.09f, level - 1));
    }

    #endregion Implemntation

    #region CallBack

    private void Start()
    {
        GameManager.Instance.OnGameStarted += OnGameStarted;
    }

    private void OnGameStarted()
    {
        SetData(true);
        Player.OnStarChanged += OnStarChanged;
    }

    private void OnStarChanged(int prevStars, int newStars)
    {
        SetData(false);
    }

    private void OnDestroy()
    {
        GameManager.Instance.OnGameStarted -= OnGameStarted;
        Player.OnStarChanged -= OnStarChanged;
    }

    #endregion CallBack

    public lootBoxType NextLootBox(int level)
    {
        // Checked from 20 down to 5 because multiples of 20 are also multiples of 10 and 5: level
        // 40 gives Legendry, 30 Epic, 15 Rare and 7 Common.
        if (level % 20 == 0)
        {
            return lootBoxType.Legendry;
        }
        else if (level % 10 == 0)
        {
            return lootBoxType.Epic;
        }
        else if (level % 5 == 0)
        {
            return lootBoxType.Rare;
        }
        return lootBoxType.Common;
    }
}
