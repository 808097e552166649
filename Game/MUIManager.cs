/*
 * Runs the main menu. It owns the footer toggles and the horizontal strip of panels, switches
 * between them, starts a game when energy can be spent, and turns game events into footer
 * notifications, counter updates and windows. Start calls Initalize, which subscribes the
 * handlers, fills the counters and labels, measures the panel width and opens the Home panel, then
 * checks daily deals and any back reward. Panel switches from start-up, the shop shortcut and
 * scrolling all go through ChanagePanel, which keeps the strip position, the toggles and each
 * panel's open state in step.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class MUIManager :MonoBehaviour
{
    static MUIManager mInstance;
    public static MUIManager Instance {
        get {
            return mInstance;
        }
    }

    public MUILootBoxReward ProgressBar;
    public UIBigReward BigReward;
    public Text LevelText;
    public UICurrencyCounter CoinCounter;
    public UICurrencyCounter GemCounter;
    public MUILevelBar LevelBar;
    public GameObject PanelsParrent;
    public Button PlayButton;
    public UIEnergyBar EnergyBar;
    public MUIPerkInfo UpgradeInfo;
    public Text LevelEnergyAmount;
    public MUIBackReward BackReward;
    public MUIFooterButton[] Toggles;
    public MUIPanel[] MUIPanels;



    /// <summary>
    /// Width of one panel, a fifth of the strip's width, which fits the five panel indices 0 to 4
    /// used when scrolling.
    /// </summary>
    float mFirstPanelPosision;
    /// <summary>
    /// Tracks the open panel so that footer notifications for it are skipped.
    /// </summary>
    Panels mCurrentPanel;
    /// <summary>
    /// Set in Initalize; OnDestroy checks and clears it so handlers are removed only after
    /// Initalize has run.
    /// </summary>
    bool mHandlerAttached = false;

    private void Awake()
    {
        mInstance = this;
    }

    public void Start_OnClick()
    {
        // When UseEnergy returns false, no game starts, no perks are placed and no sound plays.
        if(EnergyManager.Instance.UseEnergy(EnergyManager.Instance.LevelEnergy))
        { 
            MainMenuManger.Instance.StartGame();
            // SetPerksAutomatically is called after the game starts, and only when a slot is free.
            if (PerkSlotManager.Instance.SlotAvalable())
            {
                PerkSlotManager.Instance.SetPerksAutomatically();
            }
            SoundManager.PlayStartGame();
        }
    }

    public void Setting_Onclick()
    {
        UIManager.Instance.OpenSettingWindow();
    }

    private void Initalize()
    {
        EnergyBar.Refresh();
        mHandlerAttached = true;
        // The stage label is built once, at start-up, from the current language.
        LevelText.text = (Setting.Instance.CurrentLanguage == Language.En ? "STAGE " : "مرحله ") + Player.Instance.StageNumber;
        LevelEnergyAmount.text = EnergyManager.Instance.LevelEnergy.ToString();
        RewardShowingManager.OnRewardShowCallBack += OnRewardShowCallBack;
        GunManager.OnUpgradeAvailable += OnUpgradeAvailable;
        PerkManager.Instance.OnPerkUpgardeAvalable += OnPerkUpgardeAvalable;
        PerkManager.Instance.OnPerkBuyAvailable += OnPerkBuyAvailable;
        WidgetManager.OnWidgetDataChanged += OnWidgetDataChanged;
        Player.OnCoinChanged += OnCoinChanged;
        Player.OnGemChanged += OnGemChanged;
        EnergyManager.OnEnergyChanged += OnEnergyChanged;
        EnergyManager.OnEnergyLow += OnEnergyLow;
        // false sets the starting values here; the currency handlers pass true on later changes.
        CoinCounter.Change(Player.Coins.Coins, false);
        GemCounter.Change(Player.Gems.Gems, false);
        // Measured before ChanagePanel(Panels.Home), which uses it to place the strip.
        mFirstPanelPosision = PanelsParrent.GetComponent<RectTransform>().sizeDelta.x / 5;
        ChanagePanel(Panels.Home);


        // Shop notifications for an unclaimed free deal and a ready video ad;
        // ShowNotificationInFooter skips them if Shop is already the current panel.
        if (DailyDealManager.Instance.CurrentFree.State == DailyContentState.Uncailmed)
        {
            ShowNotificationInFooter(NotificationType.GiftAlert
            , Panels.Shop);
        }

        if (DailyDealManager.Instance.RemainingAds > 0
            && DailyDealManager.Instance.RemainingTimeForNextVideo() <= 0)
        {
            ShowNotificationInFooter(NotificationType.VideoAlert, Panels.Shop);
        }

        // When a back reward is pending, UseBackReward's result is passed to the back reward
        // window.
        if(DailyDealManager.Instance.BackReward != null)
        {
            BackReward.Open(DailyDealManager.Instance.UseBackReward());
        }
    }

    private void OnPerkBuyAvailable()
    {
        ShowNotificationInFooter(NotificationType.ReadyToUnlock, Panels.Perks);
    }

    private void OnEnergyLow()
    {
        EnergyBar.ShowAlert();
        UIManager.Instance.OpenEnergyWindow();
    }

    private void OnEnergyChanged(int LastEnrgy, int CurrentEnergy)
    {
        EnergyBar.Refresh();
    }

    private void OnWidgetDataChanged(WidgetData widgetData, bool initialize)
    {
        // A gadget notification is raised only when the gadgets panel is not in view and an
        // upgrade card is available; level 0 maps to ready-to-unlock, any other level to upgrade.
        if(mCurrentPanel != Panels.Gadgets && widgetData.UpgradeCardAvalable)
        {
            ShowNotificationInFooter( widgetData.Level == 0 ? NotificationType.ReadyToUnlock : NotificationType.Upgrade, Panels.Gadgets);
        }
        EnergyBar.Refresh();
    }

    private void OnPerkUpgardeAvalable()
    {
        ShowNotificationInFooter(NotificationType.Upgrade, Panels.Perks);
    }

    private void OnUpgradeAvailable(Gun gun)
    {
        // Locked guns get the unlock notification and unlocked guns the upgrade one.
        if(gun.Locked)
        {
            ShowNotificationInFooter(NotificationType.ReadyToUnlock, Panels.Guns);
        }
        else
        {
            ShowNotificationInFooter(NotificationType.Upgrade, Panels.Guns);
        }
    }

    private void OnGemChanged(Currency prevCredit, Currency newCredit)
    {
        GemCounter.Change(newCredit.Gems, true);
    }

    private void OnCoinChanged(Currency prevCredit, Currency newCredit)
    {
        CoinCounter.Change(newCredit.Coins, true);
    }

    private void Start()
    {
        Initalize();
    }

    private void OnRewardShowCallBack(Sprite image, Number numberAmount, int intAmount)
    {
    BigReward.ShowReward(numberAmount, intAmount, image, false);
    }

    private void OnDestroy()
    {
        if(mHandlerAttached)
        {
            mHandlerAttached = false;
            RewardShowingManager.OnRewardShowCallBack -= OnRewardShowCallBack;
            GunManager.OnUpgradeAvailable -= OnUpgradeAvailable;
            PerkManager.Instance.OnPerkUpgardeAvalable -= OnPerkUpgardeAvalable;
            PerkManager.Instance.OnPerkBuyAvailable -= OnPerkBuyAvailable;
            WidgetManager.OnWidgetDataChanged -= OnWidgetDataChanged;
            Player.OnCoinChanged -= OnCoinChanged;
            Player.OnGemChanged -= OnGemChanged;
            EnergyManager.OnEnergyChanged -= OnEnergyChanged;
            EnergyManager.OnEnergyLow -= OnEnergyLow;
    }
    }

    public void OpenUpgradeInfo(Perk data)
    {
        UpgradeInfo.Open(data);
    }

    public void OpenShopPanel()
    {
        ChanagePanel(Panels.Shop);
    }

    public void ChanagePanel(Panels panel)
    {
        Analytics.SetDesignEvent(panel + "_Opened");
        mCurrentPanel = panel;
        SoundManager.PlayChangePage();
        MainMenuManger.Instance.ChangeCamera(panel);
        // The strip moves left one panel width per index; for example, a strip 2000 wide gives
        // panels 400 wide, and index 2 puts x at -800.
        PanelsParrent.transform.localPosition = new Vector2(-mFirstPanelPosision * (int)panel, PanelsParrent.transform.localPosition.y);
        // The selected toggle is found by the panel's enum value, so Toggles must be in Panels
        // order; the loop below turns off the other toggles by their panelsType.
        Toggles[(int)panel].ChangeValue(true);
        // The panel whose array index equals the enum value gets OnOpen and every other panel gets
        // OnClose, so MUIPanels must also be in Panels order.
        for (var i = 0; i < MUIPanels.Length; i++)
        {
            MUIPanels[i].ChangeOpenOrClose((int)panel == i);

        }
        foreach (var toggle in Toggles)
        {
            if (toggle.panelsType != panel)
            {
                toggle.ChangeValue(false);
            }
        }
    }

    public void ShowNotificationInFooter(NotificationType type, Panels panel)
    {
        // No notification for the panel already in view.
        if (mCurrentPanel == panel)
            return;
        // A toggle with this panelsType must exist, since the FirstOrDefault result is used
        // directly.
        Toggles.FirstOrDefault((x) => x.panelsType == panel).ShowNotification(type);
    }

    public void OnScrolerValueChange()
    {
        // Snaps to the nearest panel: the strip's x is divided by one panel width, rounded, and
        // clamped to 0 to 4. For example, x = -900 with width 400 gives 2.25, which rounds to 2;
        // ChanagePanel then sets the position exactly.
        ChanagePanel((Panels)Mathf.Clamp(Mathf.RoundToInt(-PanelsParrent.transform.localPosition.x / mFirstPanelPosision), 0, 4));
    }

    public void EnablePlayButton(bool enable)
    {
        PlayButton.interactable = enable;
    }
}
