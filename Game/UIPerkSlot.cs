/*
 * Shows one PerkSlot as an icon, a lock overlay and a gem cost. Clicking a locked slot offers to
 * buy it for gems, and clicking a slot that holds a perk opens its upgrade info. SetData must run
 * before anything else, since every method reads mSlot.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPerkSlot : MonoBehaviour
{

    public Image Icon;
    public GameObject LockLayout;
    public Text SlotCost;
    private PerkSlot mSlot;
    public void OnClick()
    {
        // Both checks run, so a locked slot that holds a perk also opens the upgrade info.
        if (mSlot.Islocked)
        {
            CheckForBuy();
        }
        if (mSlot.PerkInSlot != null)
            MUIManager.Instance.OpenUpgradeInfo(mSlot.PerkInSlot);

    }
    public void BuySlot()
    {
        // The slot unlocks only if the payment succeeds; Refresh runs either way to show the
        // current state.
        if (Player.Pay(Currency.GemSack(mSlot.Cost)))
        {
            mSlot.UnlockPerkSlot();
            Analytics.SetDesignEvent("Buy A Slot");
        }
        Refresh();
    }
    public void CheckForBuy()
    {
        // Affordability is checked before asking, and on confirmation BuySlot pays again through
        // Player.Pay.
        if (Player.Gems.Covers(Currency.GemSack(mSlot.Cost)))
            DialogBox.Show(DialogType.Question, "Do you want to buy this slot for " + mSlot.Cost + " Gems ?", "مي خواهید جایگاه را به قیمت " + mSlot.Cost + " الماس بخرید؟", () => BuySlot());
        else
            Alert.Show("Not Enough Gem", "الماس شما کافی نیست", AlertType.Dialog);
    }
    public void MakeEmpty()
    {
        mSlot.MakeEmpty();
        Refresh();
    }
    public void SetData(PerkSlot slot)
    {
        mSlot = slot;
        Refresh();
    }
    public void Refresh()
    {
        Icon.gameObject.SetActive(mSlot.PerkInSlot != null);
        if (mSlot.PerkInSlot != null)
            Icon.sprite = mSlot.PerkInSlot.PerkSprite;
        LockLayout.SetActive(mSlot.Islocked);
        SlotCost.text = mSlot.Cost.ToString();
    }
}
