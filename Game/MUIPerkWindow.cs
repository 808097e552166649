/*
 * Builds the perk panel. On Start it binds the child slot views to the slot manager's slots,
 * creates one button per perk, sizes the scroll content, and subscribes to coin, perk-upgrade and
 * slot-change events. Each of those events redraws every perk button and every slot view through
 * Refresh. OnDestroy removes the handlers only when mInitialized shows that Initialize finished.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MUIPerkWindow : MUIPanel
{
    public MUIPerkButton UpgradButtonPrefab;
    public Transform ButtonsParent;
    public GameObject LockOverlay;
    List<MUIPerkButton> mUpgradeButtons = new List<MUIPerkButton>();
    UIPerkSlot[] mPerkSlots;
    GridLayoutGroup mGridLayout;
    RectTransform mParentRect;
    bool mInitialized;

    private void Start()
    {
        Initialize();
    }

    private void OnDestroy()
    {
        if(mInitialized)
        {
            Player.OnCoinChanged -= OnCoinChanged;
            PerkManager.Instance.OnUpgraded -= OnItemUpgraded;
            PerkSlotManager.OnPerkSlotChanghed -= OnPerkSlotChanghed;
        }
    }

    private void OnItemUpgraded(Perk perk)
    {
        Refresh();
    }

    private void OnCoinChanged(Currency prevCredit, Currency newCredit)
    {
        Refresh();
    }

    private void Refresh()
    {
        foreach (var item in mUpgradeButtons)
        {
            item.ResetData();
        }
        foreach (var slot in mPerkSlots)
        {
            slot.Refresh();
        }
    }

    private void Initialize()
    {
        // Slot views are found among the children and paired by index with PerkSlotManager's
        // slots, so there must be at least as many views as slots.
        mPerkSlots = GetComponentsInChildren<UIPerkSlot>();
        // The lock overlay is set once here from PerkManager.IsLock.
        LockOverlay.SetActive(PerkManager.IsLock);
        for (int i = 0; i < PerkSlotManager.Instance.Slots.Length; i++)
        {
            mPerkSlots[i].SetData(PerkSlotManager.Instance.Slots[i]);
        }

        // Only coin changes trigger a refresh; gem changes are not subscribed here.
        Player.OnCoinChanged += OnCoinChanged;
        PerkManager.Instance.OnUpgraded += OnItemUpgraded;
        PerkSlotManager.OnPerkSlotChanghed += OnPerkSlotChanghed;
        mParentRect = ButtonsParent.GetComponent<RectTransform>();
        mGridLayout = ButtonsParent.GetComponent<GridLayoutGroup>();
        var count = 0;
        foreach (var perk in PerkManager.Perks)
        {
            var button = Instantiate(UpgradButtonPrefab, ButtonsParent);
            mUpgradeButtons.Add(button);
            button.SetData(perk);
            count++;
        }
        // Assumes three buttons per row: 8 perks give 8 / 3 = 2 full rows plus one row for the
        // remainder, so 3 rows; only the top padding is added.
        var size = (Mathf.RoundToInt(count / 3) + (count % 3 > 0 ? 1 : 0)) * (mGridLayout.cellSize.y + mGridLayout.spacing.y)
            + mGridLayout.padding.top;
        mParentRect.sizeDelta = new Vector2(0f, size);
        mInitialized = true;
    }

    private void OnPerkSlotChanghed(PerkSlot slot)
    {
        Refresh();
    }

    protected override void OnOpen()
    {
    }

    protected override void OnClose()
    {
        // Closing the perk panel also closes the perk info window held by MUIManager if it is
        // open.
        if(MUIManager.Instance.UpgradeInfo.gameObject.activeSelf)
        {
            MUIManager.Instance.UpgradeInfo.CloseWindow();
        }
    }
}
