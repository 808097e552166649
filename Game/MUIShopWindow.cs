/*
 * Builds and runs the shop panel. Start creates a card for each gem pack and each shop item, adds
 * the free-gift and daily-offer cards, and subscribes to IAP events. OnOpen reads the special
 * offer time, asks for IAP prices, shows the timer for the current language, then calls Refresh.
 * Refresh shows or hides the special offer and resizes the scrolling content to fit its children.
 * The first open also plays a slide-in animation, and Update keeps the day-change timer text
 * current.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MUIShopWindow : MUIPanel {
    public Transform DailyDealsParent;
    public Transform GemsParent;
    public Transform CoinsParent;
    public Transform BoxesParent;
    public MUIShopCard CardPrefab;
    public MUIFreeGift FreePrefab;
    public MUIDailyOfferCard DailyOfferPrefab;
    public Text EnTimer;
    public Text FaTimer;
    public RectTransform AllContentParent;

    public UIContentInfo ContentInfo;

    /// <summary>
    /// Gem-pack cards are kept apart so a price update refreshes only them.
    /// </summary>
    List<MUIShopCard> mIaps = new List<MUIShopCard>();
    List<MUIShopCard> mShopContents = new List<MUIShopCard>();
    bool mInit;
    float mSpacingBetweenChilds;
    UISpecialOffer mSpecialOffer;

    private void Start() {
        mSpecialOffer = GetComponentInChildren<UISpecialOffer>(true);
        foreach (var iap in ShopManager.Instance.GemPackIAP) {
            MUIShopCard NewCard = Instantiate(CardPrefab, GemsParent);
            NewCard.Genrate(iap);
            mIaps.Add(NewCard);
        }

        foreach (var data in ShopManager.Instance.ShopContents) {
            // Coin items go under CoinsParent and every other type goes under BoxesParent.
            MUIShopCard card = Instantiate(CardPrefab, data.type == ShopContentType.Coin ? CoinsParent : BoxesParent);
            card.Genrate(data);
            mShopContents.Add(card);
        }

        Instantiate(FreePrefab, DailyDealsParent).SetData(DailyDealManager.Instance.CurrentFree);
        Instantiate(DailyOfferPrefab, DailyDealsParent).SetData(DailyDealManager.Instance.CurrentOffer);

        IAPManager.OnIapInfoChanges += OnIapInfoChanges;

        // The spacing is cached here because Refresh uses it to compute the content height.
        mSpacingBetweenChilds = AllContentParent.GetComponent<VerticalLayoutGroup>().spacing;
        ShopManager.OnIAPClaimed += OnIAPClaimed;
    }

    void OnIAPClaimed(IAP iap) {
        Refresh();
    }

    /// <summary>
    /// Only the IAP cards depend on store info such as prices, so only they are refreshed.
    /// </summary>
    void OnIapInfoChanges(List<IAPInfo> Infos) {
        foreach (MUIShopCard card in mIaps) {
            card.Refresh();
        }
    }

    public void Restore_OnClick() {
        IAPManager.Instance.Restore();
    }

    protected override void OnOpen() {
        SpecialOfferManager.Instance.CheckCurrentSpecialTime();
        IAPManager.Instance.GetIapInventoryInfo();
        Language language = Setting.Instance.CurrentLanguage;
        FaTimer.gameObject.SetActive(language == Language.Fa);
        EnTimer.gameObject.SetActive(language == Language.En);
        Refresh();
        // mInit makes the slide-in play only on the first open.
        if (!mInit) {
            StartCoroutine(Opening());
            mInit = true;
        }
    }

    void Refresh() {
        mSpecialOffer.gameObject.SetActive(SpecialOfferManager.Instance.CurrentOffer != null);
        if (SpecialOfferManager.Instance.CurrentOffer != null) {
            mSpecialOffer.SetData(SpecialOfferManager.Instance.CurrentOffer);
        }
        // GetComponentsInChildren also returns AllContentParent itself and deeper descendants, and
        // it skips inactive objects by default. The filter keeps only active direct children.
        List<Transform> transforms = AllContentParent.transform.GetComponentsInChildren<Transform>().Where(x => x.parent == AllContentParent).ToList();
        // Height is the sum of the children's heights plus one spacing per child. For example,
        // three children of 200, 300 and 100 with spacing 20 give 600 + 60 = 660.
        float childSize = (transforms.Count * mSpacingBetweenChilds) + transforms.Sum(x => x.GetComponent<RectTransform>().sizeDelta.y);
        AllContentParent.sizeDelta = new Vector2(AllContentParent.sizeDelta.x, childSize);
    }

    IEnumerator Opening() {
        float maxTime = 0.7f;
        // Pushes the content up by its own height, and its anchored y then becomes the distance to
        // animate back.
        AllContentParent.localPosition = new Vector2(0f, AllContentParent.sizeDelta.y);
        float distance = AllContentParent.anchoredPosition.y;
        float elapsedTime = 0f;
        while (elapsedTime < maxTime) {
            elapsedTime += Time.deltaTime;
            // The offset falls linearly to zero over maxTime. With distance 660, after 0.35 s the
            // offset is 660 × 0.5 = 330.
            AllContentParent.anchoredPosition = new Vector2(0f, distance * ((maxTime - elapsedTime) / maxTime));
            yield return new WaitForEndOfFrame();
        }
        // The last frame can carry elapsedTime past maxTime and give a small negative offset, so
        // the position is snapped to exactly zero.
        AllContentParent.anchoredPosition = Vector2.zero;
    }

    private void Update() {
        if (Setting.Instance.CurrentLanguage == Language.Fa) {
            FaTimer.text = "تغییر در : " + MathHelper.GetTimeStringWithoutTicks(DailyDealManager.Instance.RemainingTimeToNextDay());
        }
        if (Setting.Instance.CurrentLanguage == Language.En) {
            EnTimer.text = "Change In : " + MathHelper.GetTimeStringWithoutTicks(DailyDealManager.Instance.RemainingTimeToNextDay());
        }
    }
    public void OpenContntInfo(ShopContent content) {
        ContentInfo.Open(content);
    }

    private void OnDestroy() {
        ShopManager.OnIAPClaimed -= OnIAPClaimed;
        IAPManager.OnIapInfoChanges -= OnIapInfoChanges;
    }

    protected override void OnClose() {
    }
}
