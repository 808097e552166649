/*
 * Detail window for one perk, with English and Persian texts and only the current language's
 * layout active. Open stores the perk, opens the window, fills the fixed parts (icons, name,
 * descriptions, energy) and calls Refresh. Each button handler acts on the stored perk and then
 * calls Refresh, so the texts, highlights and buttons show the perk's state after each action.
 */
using UnityEngine;
using UnityEngine.UI;

public class MUIPerkInfo : UIWindow
{
    public Image[] Icons;
    public Text DescriptionFa;
    public Text DescriptionEn;
    public Text NameEn;
    public Text NameFa;
    public Text LevelEn;
    public Text LevelFa;
    public Text DurationEn;
    public Text DurationFA;
    public Text CurrentStatEn;
    public Text CurrentStatFa;
    public Text NextStatEn;
    public Text NextStatFa;
    public GameObject FaLayout;
    public GameObject EnLayout;
    public GameObject UpgardeHighLight;
    public GameObject BuyHighLight;
    public Text UpgradCostText;
    public Text BuyCostText;
    public GameObject CoinIcon;
    public GameObject GemIcon;
    public GameObject UnequipButton;
    public GameObject EquipButton;
    public GameObject UpgradeButton;
    public GameObject BuyButton;
    public Text[] EnergyText;
    /// <summary>
    /// Set by Open and read by every other method, so Open must run first.
    /// </summary>
    Perk mPerk;

    public void Open(Perk data)
    {
        mPerk = data;
        OpenWindow();
        var lan = Setting.Instance.CurrentLanguage;
        foreach (var icon in Icons)
        {
            icon.sprite = mPerk.PerkSprite;
        }
        NameFa.text = NameEn.text = mPerk.Type.Name();
        DescriptionFa.text = mPerk.Type.Description(Language.Fa);
        DescriptionEn.text= mPerk.Type.Description(Language.En);
        EnLayout.SetActive(lan == Language.En);
        FaLayout.SetActive(lan == Language.Fa);

        foreach (var e in EnergyText)
        {
            // Every energy label gets the same value.
            e.text = mPerk.GetEnergy().ToString();
        }
        Refresh();
    }

    public void Upgrade_OnClick()
    {
        // The buy button's position is passed, as in Buy_OnClick; the result is not checked
        // because Refresh redraws either way.
        mPerk.Upgrade(BuyButton.transform.position);
        Refresh();
    }

    public void Refresh()
    {
        // The upgrade cost is filled in even when the upgrade button is hidden.
        UpgradCostText.text = mPerk.CostForNextUpgrade().ToString();
        UpgardeHighLight.SetActive(mPerk.CheckForUpgrade());
        BuyHighLight.SetActive(mPerk.CheckForBuy());   
        // At level 0 the level label is left empty.
        LevelEn.text = mPerk.Level > 0 ? "LVL " + mPerk.Level : "";
        LevelFa.text = mPerk.Level > 0 ? "سطح " + mPerk.Level : "";                           
        // Durations under one second show as a dash; for example, 0.5 shows "-" and 3 shows "3s".
        DurationEn.text = "Duraiton : "   + (mPerk.Duration < 1f ? "-" : mPerk.Duration + "s");
        DurationFA.text = "زمان : " + (mPerk.Duration < 1f ? "-" : mPerk.Duration + "s");
        CurrentStatEn.text ="Current Stat : " + mPerk.CurrentStatDescription;
        // At MaxLevel the next-stat line is empty, and the upgrade button below is hidden too.
        NextStatEn.text = mPerk.Level < mPerk.MaxLevel ? "Next Stat : " + mPerk.NextStatDescription : "";
        CurrentStatFa.text ="قدرت فعلي : " + mPerk.CurrentStatDescription;
        NextStatFa.text = mPerk.Level < mPerk.MaxLevel ? "قدرت بعدي : " + mPerk.NextStatDescription : "";
        // A locked perk shows only the buy button; an unlocked perk shows unequip or equip
        // depending on whether it is in a slot, plus upgrade while below MaxLevel.
        UnequipButton.SetActive(!mPerk.IsLocked && mPerk.PerkSlot != null);
        EquipButton.SetActive(!mPerk.IsLocked && mPerk.PerkSlot == null);
        BuyButton.SetActive(mPerk.IsLocked);
        UpgradeButton.SetActive(!mPerk.IsLocked && mPerk.Level < mPerk.MaxLevel);
        GemIcon.SetActive(mPerk.IsGemUnlock);
        CoinIcon.SetActive(!mPerk.IsGemUnlock);
        // The gem or coin price follows IsGemUnlock, matching the icon set just above.
        BuyCostText.text = mPerk.IsGemUnlock ? mPerk.BuyGemCost.ToString() : mPerk.BuyCoinCost.ToString();
    }

    public void Equip_OnClick()
    {
        if (PerkSlotManager.Instance.SlotAvalable())
        {
            PerkSlotManager.Instance.SetInASlot(mPerk);
        }
        else
        {
            Alert.Show("No Slot Avalable", "جاي خالی ندارید", AlertType.Dialog);
        }
        // Refresh runs on both branches, so a failed equip still redraws.
        Refresh();
    }

    public void Unequipe_OnClick()
    {
        // Relies on PerkSlot being set, as it is whenever Refresh shows the unequip button.
        mPerk.PerkSlot.MakeEmpty();
        Refresh();
    }

    public void Buy_OnClick()
    {
        mPerk.Buy(BuyButton.transform.position);
        Refresh();
    }
}
