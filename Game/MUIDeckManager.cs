/*
 * Builds one slot per deck from the deck manager into a horizontal grid and widens the content
 * rect to fit them. One handler is subscribed to four deck events (card change, emptied and both
 * kinds of unlock) and refreshes every slot. The same handlers are removed on destroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MUIDeckManager : MonoBehaviour
{
    public MUIDeckSlot SlotPrefab;
    public Transform ContentsParrent;
    List<MUIDeckSlot> mSlots = new List<MUIDeckSlot>();

    private void Start()
    {
        foreach (var item in DeckManager.Instance.Decks)
        {
            var slot = Instantiate(SlotPrefab,ContentsParrent);
            slot.SetData(item);
            mSlots.Add(slot);
        }
        var grid = ContentsParrent.GetComponent<GridLayoutGroup>();
        var rect = ContentsParrent.GetComponent<RectTransform>();
        // Width is cell width plus spacing for each slot, plus side padding; 4 slots of 200 with
        // spacing 10 and padding 20 per side give 4 * 210 + 40 = 880.
        rect.sizeDelta = new Vector2((grid.cellSize.x + grid.spacing.x) * mSlots.Count + grid.padding.right + grid.padding.left, grid.cellSize.y);
        DeckManager.OnDeckCardChanged += OnDeckContentChanged;
        DeckManager.OnDeckEmpty += OnDeckContentChanged;
        DeckManager.OnDeckUnlockWithGem += OnDeckContentChanged;
        DeckManager.OnDeckUnlockWithoutGem += OnDeckContentChanged;
    }

    void OnDeckContentChanged(Deck deck)
    {
        foreach (var item in mSlots)
        {
            item.Referesh();
        }
    }

    private void OnDestroy()
    {
        DeckManager.OnDeckCardChanged -= OnDeckContentChanged;
        DeckManager.OnDeckEmpty -= OnDeckContentChanged;
        DeckManager.OnDeckUnlockWithGem -= OnDeckContentChanged;
        DeckManager.OnDeckUnlockWithoutGem -= OnDeckContentChanged;
    }

}
