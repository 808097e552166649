/*
 * Picks one gem gift to offer on the main menu and records which gifts have been claimed. Start
 * loads the claim flags and subscribes to scene changes. Each MainMenu entry runs CreateGift,
 * which stores the first unclaimed gift in a fixed order as CurrentGift. Gift.Claim opens the
 * gift's link, then Reward grants the gems and calls CliamGift. CliamGift sets the flag, saves it
 * to PlayerPrefs, clears CurrentGift and notifies OnGiftClaimed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Offers one not-yet-claimed gem gift at a time, in fixed priority order, once the player reaches
/// stage 4.
/// </summary>
public class GiftManager : MonoBehaviour
{
    public delegate void GiftClaimCallBack(GiftType type, int gemAmount);
    /// <summary>
    /// This is a public delegate field, not an event: assigning it with = replaces every listener
    /// already added, and any script can invoke it.
    /// </summary>
    public static GiftClaimCallBack OnGiftClaimed;

    /// <summary>
    /// Set in Awake. The static CliamGift dereferences it, so it needs Awake to have run.
    /// </summary>
    private static GiftManager mInstance;
    public static GiftManager Instance
    {
        get
        {
            return mInstance;
        }
    }

    /// <summary>
    /// These sprites are set in the Inspector, one per gift type. CreateGift copies one of them
    /// into Gift.Icon.
    /// </summary>
    public Sprite InstaSign;
    public Sprite TelegramSign;
    public Sprite RhinoSign;
    public Sprite PixySign;
    public Sprite ShahreGhashang;
    public Sprite WordMaze;

    /// <summary>
    /// Every GiftType used below needs an entry here or the dictionary lookups throw.
    /// </summary>
    private Dictionary<GiftType, bool> mClaimedGifts = new Dictionary<GiftType, bool>
    {
         {GiftType.InstaElrobexGift,false},
         {GiftType.TelegramElrobexGift,false},
         {GiftType.PixyGift,false },
         {GiftType.RhinoGift,false },
         {GiftType.ShahreGhashang,false },
         {GiftType.WordMaze,false },
    };
    /// <summary>
    /// Null until CreateGift runs at stage 4 or above with an unclaimed gift left. CliamGift sets
    /// it back to null.
    /// </summary>
    private Gift mCurrentGift = null;

    private void Awake()
    {
        mInstance = this;
    }

    public Gift CurrentGift
    {
        get { return mCurrentGift; }
    }

    /// <summary>
    /// Leaves mCurrentGift unchanged when every gift is claimed or below stage 4, so a previous
    /// gift can remain current until it is claimed.
    /// </summary>
    private void CreateGift()
    {
        // A player on stage 3 or lower gets no new gift. Whatever is already current is kept.
        if (Player.Instance.StageNumber < 4)
        {
            return;
        }

        // The two 2-gem gifts come first, then four 1-gem gifts. For example, once the first is
        // claimed, the next menu visit offers the second.
        if (!mClaimedGifts[GiftType.InstaElrobexGift])
        {
            mCurrentGift = new Gift
            {
                type = GiftType.InstaElrobexGift,
                Icon = InstaSign,
                Amount = 2
            };
        }
        else if (!mClaimedGifts[GiftType.TelegramElrobexGift])
        {
            mCurrentGift = new Gift
            {
                type = GiftType.TelegramElrobexGift,
                Icon = TelegramSign,
                Amount = 2
            };
        }
        else if (!mClaimedGifts[GiftType.RhinoGift])
        {
            mCurrentGift = new Gift
            {
                type = GiftType.RhinoGift,
                Icon = RhinoSign,
                Amount = 1
            };
        }
        else if (!mClaimedGifts[GiftType.PixyGift])
        {
            mCurrentGift = new Gift
            {
                type = GiftType.PixyGift,
                Icon = PixySign,
                Amount = 1
            };
        }
        else if (!mClaimedGifts[GiftType.ShahreGhashang])
        {
            mCurrentGift = new Gift
            {
                type = GiftType.ShahreGhashang,
                Icon = ShahreGhashang,
                Amount = 1
            };
        }
        else if (!mClaimedGifts[GiftType.WordMaze])
        {
            mCurrentGift = new Gift
            {
                type = GiftType.WordMaze,
                Icon = WordMaze,
                Amount = 1
            };
        }
    }

    /// <summary>
    /// True while a gift is waiting to be claimed.
    /// </summary>
    public bool CheckForGift()
    {
        return CurrentGift != null;
    }

    /// <summary>
    /// Each claim is persisted under its own PlayerPrefs key, read back in Start; gemAmount is only
    /// passed on to listeners.
    /// </summary>
    public static void CliamGift(GiftType gift, int gemAmount)
    {
        // Each case sets the dictionary flag and writes the PlayerPrefs key that Start reads back.
        // A type with no case skips both steps but still clears the current gift and raises the
        // callback.
        switch (gift)
        {
            case GiftType.InstaElrobexGift:
                Instance.mClaimedGifts[GiftType.InstaElrobexGift] = true;
                PlayerPrefs.SetInt("Instagram", 1);
                break;
            case GiftType.TelegramElrobexGift:
                Instance.mClaimedGifts[GiftType.TelegramElrobexGift] = true;
                PlayerPrefs.SetInt("Telegram", 1);
                break;
            case GiftType.RhinoGift:
                Instance.mClaimedGifts[GiftType.RhinoGift] = true;
                PlayerPrefs.SetInt("Rhino", 1);
                break;
            case GiftType.PixyGift:
                Instance.mClaimedGifts[GiftType.PixyGift] = true;
                PlayerPrefs.SetInt("Pixy", 1);
                break;
            case GiftType.ShahreGhashang:
                Instance.mClaimedGifts[GiftType.ShahreGhashang] = true;
                PlayerPrefs.SetInt("shar", 1);
                break;
            case GiftType.WordMaze:
                Instance.mClaimedGifts[GiftType.WordMaze] = true;
                PlayerPrefs.SetInt("maze", 1);
                break;
                
        }
        // The next gift is not chosen here, so after a claim nothing is offered until the next
        // MainMenu scene change calls CreateGift.
        Instance.mCurrentGift = null;

        // Writes the claim to storage now instead of waiting for the application to quit.
        PlayerPrefs.Save();

        if (OnGiftClaimed != null)
        {
            OnGiftClaimed(gift, gemAmount);
        }
    }

    private void Start()
    {
        // Only the Cafebazaar market restores claims from PlayerPrefs; other markets mark every
        // gift claimed so none is ever created.
        if (MarketManager.Instance.CurrentMarket == Markets.CafeBazaar)
        {
            // The default of 0 makes a missing key read as unclaimed, so a fresh install starts
            // with every gift available.
            mClaimedGifts[GiftType.InstaElrobexGift] = PlayerPrefs.GetInt("Instagram", 0) == 1;
            mClaimedGifts[GiftType.TelegramElrobexGift] = PlayerPrefs.GetInt("Telegram", 0) == 1;
            mClaimedGifts[GiftType.RhinoGift] = PlayerPrefs.GetInt("Rhino", 0) == 1;
            mClaimedGifts[GiftType.PixyGift] = PlayerPrefs.GetInt("Pixy", 0) == 1;
            mClaimedGifts[GiftType.ShahreGhashang] = PlayerPrefs.GetInt("shar", 0) == 1;
            mClaimedGifts[GiftType.WordMaze] = PlayerPrefs.GetInt("maze", 0) == 1;
        }
        else
        {
            mClaimedGifts[GiftType.RhinoGift] = true;
            mClaimedGifts[GiftType.PixyGift] = true;
            mClaimedGifts[GiftType.InstaElrobexGift] = true;
            mClaimedGifts[GiftType.TelegramElrobexGift] = true;
            mClaimedGifts[GiftType.WordMaze] = true;
            mClaimedGifts[GiftType.ShahreGhashang] = true;
        }

        // The subscription is made after the flags are set, so the first MainMenu event already
        // sees the stored claims.
        GameManager.OnScensChanged += OnScensChanged;
    }

    private void OnScensChanged(Scenes scenes)
    {
        // Gifts are chosen fresh on each return to the main menu, after claims made earlier take
        // effect.
        if (scenes == Scenes.MainMenu)
        {
            CreateGift();
            // The free-gem ad is prepared on every menu entry, whether or not a gift was created.
            AdManager.PrepareAdd(AdZoneType.FreeGem);
        }
    }
}

/// <summary>
/// Holds one offer. Amount is the gem count: it is passed to Currency.GemSack and also reported to
/// OnGiftClaimed.
/// </summary>
public class Gift
{
    public GiftType type;

    public Sprite Icon;
    public int Amount;

    /// <summary>
    /// Gems are granted immediately after the link is opened; nothing checks that the page was
    /// actually visited.
    /// </summary>
    public void Reward(Vector3 pos)
    {
        // Gems are added before the claim is recorded, and both happen in the same call.
        Player.AddGem(Currency.GemSack(Amount), pos);
        GiftManager.CliamGift(type, Amount);
    }

    public void Claim(Vector3 pos)
    {
        // Each case hands its link to the operating system through Application.OpenURL, which
        // returns at once, and then rewards. A type with no case opens nothing and grants nothing.
        switch (type)
        {
            case GiftType.InstaElrobexGift:
                Application.OpenURL("https://www.instagram.com/example.studio/");
                Reward(pos);
                break;
            case GiftType.TelegramElrobexGift:
                Application.OpenURL("https://t.me/examplestudio");
                Reward(pos);
                break;
            case GiftType.RhinoGift:
                Application.OpenURL("https://redirect.appmetrica.yandex.com/serve/TRACKING_ID_RHINO");
                Reward(pos);
                break;
            case GiftType.PixyGift:
                Application.OpenURL("bazaar://details?id=com.example.pixy");
                Reward(pos);
                break;
            case GiftType.WordMaze:
                Application.OpenURL("bazaar://details?id=com.example.wordshapes");
                Reward(pos);
                break;
            case GiftType.ShahreGhashang:
                Application.OpenURL("https://redirect.appmetrica.yandex.com/serve/TRACKING_ID_SHAHREGHASHANG");
                Reward(pos);
                break;
        }
    }
}
