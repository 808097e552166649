// Stands in for the missing MainMenu scene file's progression pages: the Guns, Perks and Gadgets panels,
// their grids, windows, perk slots and deck strip, and the card, button and slot prefabs they instantiate.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Launcher
{
    public static partial class SceneBuilders
    {
        static MUIGunCard sGunCard;
        static MUIPerkButton sPerkButton;
        static MUIWidgetCard sWidgetCard;
        static MUIDeckSlot sDeckSlot;

        /// <summary>A prefab template made once per boot (Engine.Reset destroys the last boot's ones).</summary>
        static T Template<T>(ref T prefab, string name, bool animated) where T : Component
        {
            if (prefab == null)
            {
                prefab = Design.Prefab<T>(name);
                if (animated) prefab.gameObject.AddComponent<Animator>();
            }
            return prefab;
        }

        static Transform Grid(Transform parent, string name) => Add<GridLayoutGroup>(parent, name).transform;

        /// <summary>The guns grid (one card per gun) and the gun info window.</summary>
        static partial void GunsPanel(MUIGunPanel guns)
        {
            guns.ContentParrent = Grid(guns.transform, "Content");
            guns.CardPrefab = Template(ref sGunCard, "GunCard", true);
            guns.InfoWindow = Hidden<MUIGunInfo>(guns.transform, "GunInfo");
        }

        /// <summary>The perk slot row (one view per PerkSlotManager slot) and the grid of perk buttons; the perk
        /// info window is MUIManager.UpgradeInfo (the menu's).</summary>
        static partial void PerksPanel(MUIPerkWindow perks)
        {
            var slots = new GameObject("Slots").transform;
            slots.SetParent(perks.transform, false);
            for (int i = 0; i < PerkSlotManager.Instance.Slots.Length; i++)
            {
                // The gem price shows on the lock only.
                var slot = Add<UIPerkSlot>(slots, "Slot" + i);
                slot.LockLayout = new GameObject("LockLayout");
                slot.LockLayout.transform.SetParent(slot.transform, false);
                slot.SlotCost = Add<Text>(slot.LockLayout.transform, "SlotCost");
            }
            perks.ButtonsParent = Grid(perks.transform, "Buttons");
            perks.UpgradButtonPrefab = Template(ref sPerkButton, "PerkButton", true);
        }

        /// <summary>The widget cards grid, the card info window and the deck strip.</summary>
        static partial void GadgetsPanel(MUICardWindow gadgets)
        {
            gadgets.ParrentTransform = Grid(gadgets.transform, "Cards");
            gadgets.CardPrefab = Template(ref sWidgetCard, "WidgetCard", false);
            gadgets.CardInfo = Hidden<MUICardInfoWindow>(gadgets.transform, "CardInfo");
            var deck = Add<MUIDeckManager>(gadgets.transform, "Deck");
            deck.ContentsParrent = Grid(deck.transform, "Slots");
            if (sDeckSlot == null)
            {
                // The lock shows the stage that opens the slot, and the gem price while it can be bought.
                var slot = Template(ref sDeckSlot, "DeckSlot", false);
                slot.LockOverlay = new GameObject("LockOverlay");
                slot.LockOverlay.transform.SetParent(slot.transform, false);
                slot.StageText = Add<Text>(slot.LockOverlay.transform, "StageText");
                slot.BuyLayout = new GameObject("BuyLayout");
                slot.BuyLayout.transform.SetParent(slot.LockOverlay.transform, false);
                slot.GemText = Add<Text>(slot.BuyLayout.transform, "GemText");
            }
            deck.SlotPrefab = sDeckSlot;
        }
    }
}
