/*
 * Plays one loot box. Opening fills its card list from the card picker and starts the open
 * animation. Each Collect call takes the last card off the list, adds it to the widget manager and
 * shows an effect for a moment. RemainingCards tells a caller when the list is empty. lootBoxInfo
 * holds the card counts the picker reads, and SelectedCard pairs a widget type with an amount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LootBox : MonoBehaviour
{
    public lootBoxInfo LootBoxInfo;
    public GameObject Effect;
    public lootBoxType TypeOfBox;

    public int RemainingCards
    {
        get { return mSelectedCards.Count; }
    }

    private List<SelectedCard> mSelectedCards = new List<SelectedCard>();
    private Animator mAnimator;

    public void Open(lootBoxType type)
    {
        // The animator is only fetched here and in Close, so Collect depends on Open having run
        // first.
        if (mAnimator == null)
        {
            mAnimator = GetComponent<Animator>();
        }

        SetCards();
        gameObject.SetActive(true);
        mAnimator.SetTrigger("Open");
        SoundManager.PlayOpenLootBox();
    }

    public void Close()
    {
        if (mAnimator == null)
        {
            mAnimator = GetComponent<Animator>();
        }

        mAnimator.SetTrigger("Idle");
        Effect.SetActive(false);
        gameObject.SetActive(false);
    }

    private void SetCards()
    {
        mSelectedCards.Clear();
        mSelectedCards.AddRange(CardPicker.Instance.SelectCards(LootBoxInfo));
    }

    public SelectedCard Collect()
    {
        SoundManager.PlayGetCard();
        mAnimator.SetTrigger("Click");
        // Takes cards from the end of the list; with no cards left this index is -1 and throws, so
        // RemainingCards should be checked first.
        SelectedCard card = mSelectedCards[mSelectedCards.Count - 1];
        WidgetManager.Instance.AddCardToWidget(card.type, card.CardAmount, false);
        mSelectedCards.Remove(card);
        StartCoroutine(Collecting());
        return card;
    }

    private IEnumerator Collecting()
    {
        Effect.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        Effect.SetActive(false);
    }
}

[System.Serializable]
public class lootBoxInfo
{
    public int NumberOfType;
    public int NumberOfCard;

    public int FinalCardNumber
    {
        // Adds half the base count for each full 20 stages. For stage 45, 44 / 20 = 2, so 10 cards
        // become 10 * (1 + 2 * 0.5) = 20.
        get { return (int)(NumberOfCard * (1 + Mathf.RoundToInt((Player.Instance.StageNumber - 1) / 20) * 0.5f)); }
    }
}

public class SelectedCard
{
    public WidgetType type;
    public int CardAmount;
}
