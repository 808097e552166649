/*
 * Scene singleton that plays one-shot UI and gameplay sound effects through a single AudioSource.
 * Awake publishes the instance, and Start fetches the AudioSource and subscribes to perk
 * activations. Each static Play method sends one inspector-assigned clip to PlaySound. Because
 * PlayOneShot is used, clips overlap rather than cutting each other off.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    static SoundManager mInstance;

    public AudioClip CoinDrop;
    public AudioClip CoinCollect;
    public AudioClip ButtonClick;
    public AudioClip Upgrade;
    public AudioClip OpeningLootBox;
    public AudioClip GetCard;
    public AudioClip Reward;
    public AudioClip OpenWindow;
    public AudioClip CloseWindow;
    public AudioClip ChnagePage;
    public AudioClip SetinDeck;
    public AudioClip RemoveFromDeck;
    public AudioClip StarGame;
    public AudioClip Defeat;
    public AudioClip SmashCrate;
    public AudioClip StarBattle;
    public AudioClip BossIncoming;
    public AudioClip Heal;
    public AudioClip Win;
    public AudioClip Alert;
    public AudioClip HitEnemy;
    public AudioClip CountingSound;


    /// <summary>
    /// Read from this GameObject in Start; every static Play method depends on it, so they only
    /// work after Start has run.
    /// </summary>
    AudioSource mAudioSource;

    public static SoundManager Instance => mInstance;

    private void Awake()
    {
        mInstance = this;
        
    }

    private void Start()
    {
        mAudioSource = GetComponent<AudioSource>();
        // Subscribing here needs PerkManager.Instance to already exist when this Start runs.
        PerkManager.Instance.OnActivated += OnActivated;
    }

    /// <summary>
    /// Plays the perk's own SFX when it has one; perks without a clip stay silent.
    /// </summary>
    void OnActivated(Perk perk)
    {
        if (perk.SFX!= null )
        {
            PlaySound(perk.SFX);
        }
    }

    #region StaticMethod

    /// <summary>
    /// Each wrapper below reaches its clip through Instance, so a SoundManager has to be present in
    /// the scene.
    /// </summary>
    public static void PlayCounting()
    {
        PlaySound(Instance.CountingSound);
    }


    public static void PlayHitEnemy()
    {
        PlaySound(Instance.HitEnemy);
    }

    public static void PlayWin()
    {
        PlaySound(Instance.Win);
    }

    public static void PlayAlert()
    {
        PlaySound(Instance.Alert);
    }


    /// <summary>
    /// PlayStartBattle uses the StarBattle clip, and PlayStartGame uses the StarGame clip.
    /// </summary>
    public static void PlayStartBattle()
    {
        PlaySound(Instance.StarBattle);
    }

    public static void PlayHeal()
    {
        PlaySound(Instance.Heal);
    }

    public static void PlayDefaet()
    {
        PlaySound(Instance.Defeat);
    }

    public static void PlaySmashCrate()
    {
        PlaySound(Instance.SmashCrate);
    }

    public static void PlayCoinCollect()
    {
        PlaySound(Instance.CoinCollect);
    }

    public static void PlayStartGame()
    {
        PlaySound(Instance.StarGame);
    }


    public static void PlayDropCoin()
    {
        PlaySound(Instance.CoinDrop);
    }


    public static void PlayButtonClick()
    {
        PlaySound(Instance.ButtonClick);
    }

    public static void PlayUpgrad()
    {
        PlaySound(Instance.Upgrade);
    }

    public static void PlayOpenLootBox()
    {
        PlaySound(Instance.OpeningLootBox);
    }

    public static void PlayGetCard()
    {
        PlaySound(Instance.GetCard);
    }


    public static void PlayReward()
    {
        PlaySound(Instance.Reward);
    }

    public static void PlayOpenWindow()
    {
        PlaySound(Instance.OpenWindow);
    }

    public static void PlayCloseWindow()
    {
        PlaySound(Instance.CloseWindow);
    }

    public static void PlayChangePage()
    {
        PlaySound(Instance.ChnagePage);
    }

    /// <summary>
    /// For the deck sounds, PlayRemoveCard plays RemoveFromDeck and PlaySetInDeck plays SetinDeck.
    /// </summary>
    public static void PlayRemoveCard()
    {
        PlaySound(Instance.RemoveFromDeck);
    }

    public static void PlaySetInDeck()
    {
        PlaySound(Instance.SetinDeck);
    }

    public static void PlayBossIncoming()
    {
        PlaySound(Instance.BossIncoming);
    }

    /// <summary>
    /// Public so that callers such as OnActivated can play any clip through the shared source.
    /// </summary>
    public static void PlaySound(AudioClip clip)
    {
        Instance.mAudioSource.PlayOneShot(clip);
    }



    #endregion
}
