/*
 * Shows the claim button and count for unclaimed loot boxes and claims one on click. It reads its
 * state from AvailableLootBoxManager on Start, on each loot-box-available event and after each
 * claim.
 */
using UnityEngine;
using UnityEngine.UI;

public class MUILootBoxReward : MonoBehaviour
{
    public GameObject ClaimButton;
    public Image LastUnclaimedChest;
    public GameObject UnClaimedNumberField;
    public Text UnClaimedNumberText;

    public void OnClick()
    {
        if (AvailableLootBoxManager.Instance.LootBoxAvailable)
        {
            AvailableLootBoxManager.Instance.Claim();
            RefreshData();
        }
    }

    private void Start()
    {
        AvailableLootBoxManager.OnLootBoxAvalable += RefreshData;
        RefreshData();
    }

    private void OnDestroy()
    {
        AvailableLootBoxManager.OnLootBoxAvalable -= RefreshData;
    }

    private void RefreshData()
    {
        // The button appears with one or more boxes and the count badge only with two or more, so
        // a single box shows the button without a badge.
        ClaimButton.SetActive(AvailableLootBoxManager.Instance.UnClaimedLootBox.Count > 0);
        UnClaimedNumberField.SetActive(AvailableLootBoxManager.Instance.UnClaimedLootBox.Count > 1);
        UnClaimedNumberText.text = AvailableLootBoxManager.Instance.UnClaimedLootBox.Count.ToString();
        // Peek reads the next box without removing it; when no box is available, the common chest
        // icon is used instead.
        LastUnclaimedChest.sprite = LootBoxManager.Instance.LootBoxIcon(AvailableLootBoxManager.Instance.LootBoxAvailable ? AvailableLootBoxManager.Instance.UnClaimedLootBox.Peek() : lootBoxType.Common);
    }
}
