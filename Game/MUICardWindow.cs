/*
 * Card collection panel. On Start it creates one card per widget data entry under a grid, sizes
 * the grid's content rect to fit, and subscribes to widget data and coin changes. Any such change,
 * and closing the panel, refreshes every card, the info window if it is open, and the overlay
 * shown when no widget is available. The static instance lets OpenInfo be called without a
 * reference.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MUICardWindow : MUIPanel
{
    static MUICardWindow mInstance;
    public static MUICardWindow Instance { get { return mInstance; } }

    public MUIWidgetCard CardPrefab;
    public Transform ParrentTransform;
    public MUICardInfoWindow CardInfo;
    public GameObject LockOverlay;
    List<MUIWidgetCard> mCard = new List<MUIWidgetCard>();

    bool CardDataSeted;

    private void Awake()
    {
        mInstance = this;
    }

    private void Start()
    {
        SetCards();
    }

    private void OnDestroy()
    {
        // Unsubscribes only if SetCards ran, because that is where the handlers were added.
        if (CardDataSeted)
        {
            WidgetManager.OnWidgetDataChanged -= OnWidgetDataChanged;
            Player.OnCoinChanged -= OnCoinChanged;
        }
    }

    void OnWidgetDataChanged(WidgetData data, bool initialize)
    {
        Refresh();
    }

    void Refresh()
    {
        if (CardInfo.gameObject.activeSelf)
        {
            CardInfo.Refresh();
        }

        foreach (var item in mCard)
        {
            item.RefreshData();
        }
        LockOverlay.SetActive(!WidgetManager.Instance.AnyWidgetAvailable());
    }

    void SetCards()
    {
        WidgetManager.OnWidgetDataChanged += OnWidgetDataChanged;
        Player.OnCoinChanged += OnCoinChanged;
        var grid = ParrentTransform.GetComponent<GridLayoutGroup>();
        var rect = ParrentTransform.GetComponent<RectTransform>();
        var numberOfCard = 0;
        foreach (var item in WidgetManager.Instance.WidgetsData)
        {
            var cardInit = Instantiate(CardPrefab, ParrentTransform);
            mCard.Add(cardInit);
            cardInit.SetData(item);
            numberOfCard += 1;
        }
        // Rows are the card count divided by three, plus one if there is a remainder; 7 cards give
        // 2 + 1 = 3 rows. That is multiplied by cell height plus spacing, then top padding is
        // added.
        var height = (Mathf.Round(numberOfCard / 3) + ((numberOfCard % 3) > 0 ? 1 : 0) ) * (grid.cellSize.y + grid.spacing.y) + grid.padding.top;
        LockOverlay.SetActive(!WidgetManager.Instance.AnyWidgetAvailable());
        rect.sizeDelta = new Vector2(0, height);

        CardDataSeted = true;
    }

    private void OnCoinChanged(Currency prevCredit, Currency newCredit)
    {
        Refresh();
    }

    public static void OpenInfo(WidgetData card)
    {
        Instance.CardInfo.OpenInfoWindow(card);
    }

    protected override void OnOpen(){}

    protected override void OnClose()
    {
        Refresh();
        if (CardInfo.gameObject.activeSelf)
        {
            CardInfo.CloseWindow();
        }
    }
}
