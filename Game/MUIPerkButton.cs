/*
 * Shows one perk as a card and passes its button clicks to the perk, the info window or the slot
 * manager. SetData stores the perk and sets its icon. ResetData, which the owning window calls
 * again on changes, sets the level, the cost and which of the buy, equip and unequip buttons are
 * visible. A successful buy or upgrade fires the Upgarde animator trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class MUIPerkButton : MonoBehaviour
{
    public Image IconeImage;
    public Text LevelText;
    public Text CostText;
    public GameObject AvailableLayout;
    public GameObject CoinIcon;
    public GameObject GemIcon;
    public GameObject BuyButton;
    public GameObject EquipButton;
    public GameObject UnEquipButton;
    public GameObject UpgradeNotificaton;

    /// <summary>
    /// Fetched in Start and used by the buy and upgrade handlers.
    /// </summary>
    Animator mAnimator;

    Perk mData;

    public Perk PerkOfCard
    {
        get { return mData; }
    }

    public void SetData(Perk data)
    {
        mData = data;
        IconeImage.sprite = mData.PerkSprite;
        ResetData();
    }

    public void ResetData()
    {
        UpgradeNotificaton.SetActive(mData.CheckForUpgrade());
        var lan = Setting.Instance.CurrentLanguage;
        BuyButton.SetActive(mData.IsLocked);
        AvailableLayout.SetActive(mData.CheckForBuy());
        // Locked perks show no level.
        LevelText.text = mData.IsLocked ? "" : ((lan == Language.En ? "LVL " : "سطح ") + mData.Level);
        CostText.text = mData.IsGemUnlock ? mData.BuyGemCost.ToString() : mData.BuyCoinCost.ToString();
        GemIcon.SetActive(mData.IsGemUnlock);
        CoinIcon.SetActive(!mData.IsGemUnlock);
        // Equip appears only for an unlocked perk that is not in a slot; unequip appears whenever
        // the perk has a slot.
        EquipButton.SetActive(!mData.IsLocked &&  mData.PerkSlot == null);
        UnEquipButton.SetActive ( mData.PerkSlot != null);
    }    

    public void Info_OnClick()
    {
        MUIManager.Instance.OpenUpgradeInfo(mData);
    }

    public void Buy_Onclick()
    {
        // The card's world position is passed to Buy, and the animation plays only when Buy
        // returns true.
        if (mData.Buy(this.transform.position))
            mAnimator.SetTrigger("Upgarde");
    }

   

    public void Upgrade_OnClick()
    {
        if(mData.Upgrade(this.transform.position))
            mAnimator.SetTrigger("Upgarde");
    }
    void Start()
    {
        mAnimator = GetComponent<Animator>();
    }

    public void Equip_OnClick()
    {
        if(PerkSlotManager.Instance.SlotAvalable())
        {
            PerkSlotManager.Instance.SetInASlot(mData);
        }
        else
        {
            Alert.Show("No Slot Avalable", "جاي خالی ندارید", AlertType.Dialog);
        }
    }

    public void Unequip_OnClick()
    {
        // Relies on PerkSlot being set, as it is whenever ResetData shows the unequip button.
        mData.PerkSlot.MakeEmpty();
    }
}
