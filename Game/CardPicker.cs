/*
 * Tracks how many cards of each widget type are still available and deals loot-box contents from
 * them. OnGameStarted fills mCards from each widget's CardCanPick. SelectCards chooses types and
 * calls PickCard, which lowers the remaining count for every card it deals.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CardPicker : MonoBehaviour
{
    private static CardPicker mInstance;
    public static CardPicker Instance { get { return mInstance; } }
    private void Awake()
    {
        mInstance = this;
    }


    /// <summary>
    /// Remaining picks per widget type; PickCard uses the indexer directly, so every type it deals
    /// must have been added at game start.
    /// </summary>
    Dictionary<WidgetType, int> mCards = new Dictionary<WidgetType, int>();
    public SelectedCard PickCard(WidgetType widgetType, int amount) {
        // The returned card holds this amount; later picks of a type already dealt raise that
        // card's CardAmount instead of adding a card.
        mCards[widgetType] -= amount; 
        return new SelectedCard() { type = widgetType, CardAmount = amount }; 
    }
    /// <summary>
    /// Builds a loot box: an OfflineCoin card until the player owns one, always an AllDamage card,
    /// then random extra types up to NumberOfType, then single cards dealt among the selected types
    /// up to FinalCardNumber; both stop early once no type has picks left.
    /// </summary>
    public List<SelectedCard> SelectCards(lootBoxInfo info) {
        List<SelectedCard> cards = new List<SelectedCard>();
        int morePicked = 0;
        List<WidgetType> availableType = new List<WidgetType>();
        foreach (KeyValuePair<WidgetType, int> card in mCards) {
            if (card.Value > 0) availableType.Add(card.Key);
            } 
        List<WidgetType> selectedType = new List<WidgetType>();
        if (WidgetManager.Instance.GetDataOfWidget(WidgetType.OfflineCoin).CardNumber < 1)
        {
            availableType.Remove(WidgetType.OfflineCoin);
            selectedType.Add(WidgetType.OfflineCoin);
            cards.Add(PickCard(WidgetType.OfflineCoin, 1));
            morePicked++; 
        }
        selectedType.Add(WidgetType.AllDamage);
        availableType.Remove(WidgetType.AllDamage);
        cards.Add(PickCard(WidgetType.AllDamage, 1));
        morePicked++;
        // Forced types count toward NumberOfType: with NumberOfType 3 and OfflineCoin already
        // owned, AllDamage plus two random types are selected.
        int typeCount = info.NumberOfType - selectedType.Count;
        for (int i = 0; i < typeCount && availableType.Count > 0; i++)
        {

            WidgetType type = availableType[Random.Range(0, availableType.Count)];
            selectedType.Add(type); 
            availableType.Remove(type);
        }
        // morePicked counts every card dealt, forced ones included: with FinalCardNumber 5 and one
        // forced card, four more single cards are spread among the selected types, so a randomly
        // selected type may receive none.
        while (morePicked < info.FinalCardNumber && selectedType.Count > 0) {
            WidgetType type = selectedType[Random.Range(0, selectedType.Count)];
            // A type with no picks left leaves the list, which ends the loop once every selected
            // type is used up.
            if (mCards[type] <= 0)
            {
                selectedType.Remove(type); continue;
            }
            if (!cards.Exists(x => x.type == type)) cards.Add(PickCard(type, 1));
            else
            {
                PickCard(type, 1);
                cards.FirstOrDefault(x => x.type == type).CardAmount++;
            }
            morePicked++;
        }
        return cards;
    }
    public void Start()
    {
        GameManager.Instance.OnGameStarted += OnGameStarted;
    }
    void OnGameStarted()
    {
        foreach (WidgetData data in WidgetManager.Instance.WidgetsData) { mCards.Add(data.Type, data.CardCanPick); }
    }
}
