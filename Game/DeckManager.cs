/*
 * Builds the fixed row of deck slots when the game starts and restores their unlock count and
 * cards from saved data. IDataClient loading must fill mSavedWidgetType with at least
 * HowManyDeckAvailable entries before OnGameStarted, which indexes it per slot. Deck calls back
 * into DeckUnlock, DeckCardChange and DeckEmpty, which raise the static events other code listens
 * to.
 */
using System.Collections.Generic;
using UnityEngine;


public class DeckManager : MonoBehaviour, IDataClient
{
	#region Static Variables
	private static DeckManager mInstance;
	#endregion

	#region Public Properties
	public static DeckManager Instance { get { return mInstance; } }
	public List<Deck> Decks { get { return mDecks; } }
	#endregion

	#region Local Variables

	public int HowManyDeckAvailable = 15;

	public int HowManyUnlockAtFirst = 3;

	private List<Deck> mDecks = new List<Deck>();
	private List<int> mSavedWidgetType = new List<int>();
	private int mUnlockDecks;

	#endregion

	#region Unity Actions
	void Awake()
	{
		mInstance = this;
	}

	void Start()
	{
		GameManager.Instance.OnGameStarted += OnGameStarted;
	}

	private void OnGameStarted()
	{
		var lock_next = false;
		for (var i = 0; i < HowManyDeckAvailable; i++)
		{
			var d = new Deck();
			mDecks.Add(d);
			d.SetData(CostForDeck(i), StageForUnlock(i), i);
			// The first mUnlockDecks slots open silently; the next slot becomes unlockable and all
			// later ones stay closed. With 3 saved, slots 0-2 open, slot 3 is unlockable and slots
			// 4-14 are not.
			if (i < mUnlockDecks)
			{
				mDecks[i].Unlock(false, true);
				mDecks[i].SetUnLockAble(true);
			}
			else if (lock_next)
			{
				mDecks[i].SetUnLockAble(false);
			}
			else
			{
				mDecks[i].SetUnLockAble(true);
				lock_next = true;
			}

			// -1 marks an empty slot; other values are WidgetType numbers.
			if (mSavedWidgetType[i] != -1)
				d.SetCard(WidgetManager.GetWidgetData((WidgetType)mSavedWidgetType[i]), true);
		}
		WidgetManager.OnWidgetDataChanged += OnWidgetDataChanged;
		GameManager.Instance.OnStageChanged += OnStageChanged;
	}
	#endregion

	#region Deck Manager Actions
	public void DeckUnlock(Deck deck, bool withGem, bool isInitialized)
	{
		// Initial unlocks skip this step, since OnGameStarted sets unlockability itself.
		if (!isInitialized && deck.DeckNumber + 1 < Decks.Count)
			Decks[deck.DeckNumber + 1].SetUnLockAble(true);
		if (withGem)
		{
			if (OnDeckUnlockWithGem != null)
				OnDeckUnlockWithGem(deck);
		}
		else
		{
			if (OnDeckUnlockWithoutGem != null)
				OnDeckUnlockWithoutGem(deck);
		}
	}

	private void OnStageChanged(int currentSelected)
	{
		foreach (var deck in Decks)
		{
			// Decks that are already open are unlocked again, raising the without-gem event each
			// time.
			if (deck.StageToUnlock <= currentSelected)
				deck.Unlock(false, false);
		}
	}

	private void OnWidgetDataChanged(WidgetData widgetData, bool initialize)
	{
		// Passing true places the card silently, with no alerts or sound.
		SetCardToDeck(widgetData, true);
	}


	private int CostForDeck(int deckNumber)
	{
		return StageForUnlock(deckNumber) * 2;
	}

	private int StageForUnlock(int deckNumber)
	{
		if (deckNumber < HowManyUnlockAtFirst)
			return 0;
		// With 3 free decks, deck 3 needs stage 5 (cost 10). Deck 5 gives 5*round(2.89)=15, and
		// deck 14 gives 5*343=1715.
		return 5 * Mathf.RoundToInt(Mathf.Pow(1.7f, deckNumber - HowManyUnlockAtFirst));
	}

	public void RemoveFromDeck(WidgetData card)
	{
		foreach (var d in Decks)
		{
			if (d.Card == card)
				d.Empty();
		}
	}

	public void SetCardToDeck(WidgetData card, bool WithGettinANewCard)
	{
		var isDone = false;
		foreach (var d in Decks)
		{
			// A card already in any slot stops the search; one card never fills two slots
			// through this method.
			if (d.Card == card)
			{
				if (!WithGettinANewCard)
					Alert.Show("Card Is Already In Deck", "کارت داخل دست شماست", AlertType.Dialog);
				return;
			}
			// The Exists check covers the whole list, so a card already in a later slot is not
			// placed in an earlier empty one.
			if (!d.Lock && d.IsEmpty && !Decks.Exists(x => x.Card == card))
			{
				d.SetCard(card, WithGettinANewCard);
				isDone = true;
				return;
			}
		}
		// Alerts appear only for player-initiated placement.
		if (!isDone && !WithGettinANewCard)
			Alert.Show("Your Deck Is Full!", "دست شما پر است", AlertType.Alert);

	}

	#endregion

	#region CallBacks

	public static event DeckChangedCallBack OnDeckCardChanged;
	public static event DeckChangedCallBack OnDeckUnlockWithoutGem;
	public static event DeckChangedCallBack OnDeckUnlockWithGem;
	public static event DeckChangedCallBack OnDeckEmpty;

	public static void DeckCardChange(Deck deck)
	{
		if (OnDeckCardChanged != null)
			OnDeckCardChanged.Invoke(deck);
	}

	public static void DeckEmpty(Deck deck)
	{
		if (OnDeckEmpty != null)
			OnDeckEmpty(deck);
	}

	public delegate void DeckChangedCallBack(Deck deck);

	#endregion

	#region Data Manager
	void IDataClient.LoadDefaults()
	{
		mUnlockDecks = HowManyUnlockAtFirst;
		for (var i = 0; i < HowManyDeckAvailable; i++)
		{
			if (i == 0)
				mSavedWidgetType.Add(0);
			else
				mSavedWidgetType.Add(-1);
		}
	}

	void IDataClient.LoadData(System.Version serializationVersion, Dictionary<string, object> data)
	{
		mUnlockDecks = (int)data["UnlockDeck"];

		foreach (int d in data["Cards"] as List<object>)
			mSavedWidgetType.Add(d);
	}

	void IDataClient.SaveData(ref Dictionary<string, object> data)
	{
		var unlockedCount = 0;
		var list = new List<int>();
		for (var i = 0; i < Decks.Count; i++)
		{
			list.Add(Decks[i].Card == null ? -1 : (int)Decks[i].Card.Type);
			// Only the count is saved; on load, that many slots from the start reopen.
			if (!Decks[i].Lock)
				unlockedCount++;
		}
		data["Cards"] = list;
		data["UnlockDeck"] = unlockedCount;

	}

	void IDataClient.Startup()
	{

	}

	#endregion
}
