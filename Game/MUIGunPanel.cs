/*
 * Builds the gun list panel. On Start it creates one card per gun, taking the unlock order and
 * sorting it by ascending gem cost, sizes the scroll content to fit the rows, and refreshes every
 * card. Coin, gem and gun-upgrade events each just refresh all cards. The static Instance is set
 * in Awake. OnDestroy removes the handlers only when mInitialized shows that Initialize finished.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class MUIGunPanel : MUIPanel
{
    static MUIGunPanel mInstance;
    public MUIGunCard CardPrefab;
    public Transform ContentParrent;
    public MUIGunInfo InfoWindow;

    private List<MUIGunCard> mCards = new List<MUIGunCard>();
    private GridLayoutGroup mGridLayout;
    private RectTransform mParentRect;
    /// <summary>
    /// Set at the end of Initialize; OnDestroy unsubscribes only when it is true.
    /// </summary>
    private bool mInitialized;


    public static MUIGunPanel Instance
    {
        get { return mInstance; }
    }

    private void Awake()
    {
        mInstance = this;
    }

    private void Start()
    {
        Initialize();
    }

    private void OnDestroy()
    {
        if(mInitialized)
        {
            Player.OnCoinChanged -= OnCoinChanged;
            // Gem changes share the coin handler because both just refresh all cards.
            Player.OnGemChanged -= OnCoinChanged;
            GunManager.OnGunUpgrade -= OnGunUpgrade;
        }
    }

    private void OnCoinChanged(Currency prevCredit, Currency newCredit)
    {
        RefreshCards();
    }

    private void RefreshCards()
    {
        foreach(var card in mCards)
        {
            card.RefreshData();
        }
    }

    private void Initialize()
    {
        Player.OnCoinChanged += OnCoinChanged;
        GunManager.OnGunUpgrade += OnGunUpgrade;
        Player.OnGemChanged += OnCoinChanged;

        mParentRect = ContentParrent.GetComponent<RectTransform>();
        mGridLayout = ContentParrent.GetComponent<GridLayoutGroup>();
        var count = 0;

        // ToList makes a new list, so the sort below reorders the copy and leaves UnlockOrder as
        // it was.
        var gunsByGemCost = GunManager.Instance.UnlockOrder.ToList();
        gunsByGemCost.Sort((p1, p2) => p1.GemCost.CompareTo(p2.GemCost));

        foreach (var gun in gunsByGemCost)
        {
            var card = Instantiate(CardPrefab, ContentParrent);
            mCards.Add(card);
            card.SetData(GunManager.Instance.GetGunWithType(gun.Type));
            count++;
        }
        // Assumes three cards per row: count / 3 is integer division, plus one row for any
        // remainder. For 7 cards, 7 / 3 = 2 and 7 % 3 = 1, so 3 rows, each a cell height plus
        // vertical spacing, then top and bottom padding.
        var size = (Mathf.RoundToInt(count / 3) + (count % 3 > 0 ? 1 : 0)) * (mGridLayout.cellSize.y + mGridLayout.spacing.y)
            + mGridLayout.padding.top + mGridLayout.padding.bottom;
        // Only the height is set; the width delta is zero.
        mParentRect.sizeDelta = new Vector2(0f, size);

        RefreshCards();
        mInitialized = true;
    }

    private void OnGunUpgrade(Gun gun)
    {
        RefreshCards();
    }

    public void OpenGunInfo(MUIGunCard gunCard)
    {
        InfoWindow.OpenInfoWindow(gunCard);
    }


    protected override void OnOpen()
    {
    }

    protected override void OnClose()
    {
        // Closing the panel also closes the gun info window if it is still showing.
        if (InfoWindow.gameObject.activeSelf)
        {
            InfoWindow.CloseWindow();
        }
    }
}
