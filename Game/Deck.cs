/// <summary>
/// Holds one deck slot: its card, its lock state, whether it may be unlocked next, and its gem cost
/// and unlock stage. Changes are reported to DeckManager, which raises the deck events.
/// </summary>
public class Deck
{
	#region Public Properties
	public WidgetData Card { get { return mCard; } }
	public bool Lock { get { return mLock; } }
	public bool UnLockable { get { return mUnLockable; } }
	public bool IsEmpty { get { return Card == null; } }
	public int GemCost { get { return mGemCost; } }
	public int StageToUnlock { get { return mStageToUnlock; } }
	public int DeckNumber { get { return mDeckNumber; } }
	#endregion

	#region Uniuqe Properties
	private WidgetData mCard;
	private bool mLock = true;
	private bool mUnLockable;
	private int mGemCost;
	private int mStageToUnlock;
	private int mDeckNumber;
	#endregion


	public void Unlock(bool withGem, bool isInitialized)
	{
		// The slot is marked unlocked before DeckManager is told, so handlers already see it open.
		mLock = false;
		DeckManager.Instance.DeckUnlock(this, withGem, isInitialized);
	}


	public void SetCard(WidgetData cardData, bool Automatic)
	{
		mCard = cardData;
		mCard.SetOrNotSetToDeck(true);
		DeckManager.DeckCardChange(this);
		if (!Automatic)
			SoundManager.PlaySetInDeck();
	}

	public void SetData(int gemCost, int unLockStage, int deckNumber)
	{
		mGemCost = gemCost;
		mStageToUnlock = unLockStage;
		mDeckNumber = deckNumber;
	}

	public void Empty()
	{
		// A card must be present here. It is flagged as out of the deck before the reference is
		// dropped.
		SoundManager.PlayRemoveCard();
		mCard.SetOrNotSetToDeck(false);
		mCard = null;
		DeckManager.DeckEmpty(this);
	}

	public void SetUnLockAble(bool isUnlockable)
	{
		mUnLockable = isUnlockable;
	}

}
