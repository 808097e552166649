/*
 * Shows one deck slot: its unlock stage, gem price, lock overlay and the icon of any card it
 * holds. Clicking a locked slot that can be unlocked asks for confirmation, then pays the gem cost
 * and unlocks the deck only if the payment succeeds. Clicking a slot that holds a card empties it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MUIDeckSlot : MonoBehaviour
{
    public GameObject LockOverlay;
    public Text GemText;
    public Text StageText;
    public Image IconeOfWidget;
    public GameObject BuyLayout;
    Deck mDeckData;
    public bool Lock { get { return mDeckData.Lock; } }
    public bool IsEmpty { get { return mDeckData.Card == null; } }

    public void SetData(Deck deckData)
    {
        mDeckData = deckData;
        StageText.text = (Setting.Instance.CurrentLanguage == Language.En ? "Stage " : " مرحله ") + mDeckData.StageToUnlock.ToString();
        GemText.text = mDeckData.GemCost.ToString();
        Referesh();
    }

    public void Referesh()
    {
        BuyLayout.SetActive(mDeckData.UnLockable);
        LockOverlay.SetActive(Lock);
        // When the slot is empty the image is disabled, so it is hidden rather than left with a
        // null sprite.
        IconeOfWidget.sprite = IsEmpty ? null : mDeckData.Card.Image;
        IconeOfWidget.enabled = !IsEmpty;
    }

    public void Deck_OnClick()
    {
        if (Lock && mDeckData.UnLockable)
        {
            DialogBox.Show(DialogType.Question, "Are you sure to unlock this Slot?", "آیا می خواهید این جایگاه را باز کنید؟", () => { Unlock(); });
        }
        if (!IsEmpty) { Remove(); }
    }

    void Unlock()
    {
        if (Player.Pay(Currency.GemSack(mDeckData.GemCost)))
        {
            mDeckData.Unlock(true, false);
        }
    }

    void Remove()
    {
        mDeckData.Empty();
    }
}
