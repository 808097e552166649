// Stands in for the missing MainMenu scene file's progression pages: the Guns, Perks and Gadgets panels,
// their grids, windows, perk slots and deck strip. The card, button and slot templates are Design's.
using UnityEngine;
using UnityEngine.UI;

namespace Launcher
{
    public static partial class SceneBuilders
    {
        static Transform Grid(Transform parent, string name) => Add<GridLayoutGroup>(parent, name).transform;

        /// <summary>The guns grid (one card per gun) and the gun info window.</summary>
        static partial void GunsPanel(MUIGunPanel guns)
        {
            guns.ContentParrent = Grid(guns.transform, "Content");
            guns.CardPrefab = Design.GunCard;
            guns.InfoWindow = Hidden<MUIGunInfo>(guns.transform, "GunInfo");
        }

        /// <summary>The perk slot row (one view per PerkSlotManager slot) and the grid of perk buttons; the perk
        /// info window is MUIManager.UpgradeInfo (the menu's).</summary>
        static partial void PerksPanel(MUIPerkWindow perks)
        {
            var slots = Child(perks.transform, "Slots");
            for (int i = 0; i < PerkSlotManager.Instance.Slots.Length; i++)
            {
                // The gem price shows on the lock only.
                var slot = Add<UIPerkSlot>(slots, "Slot" + i);
                slot.LockLayout = Child(slot.transform, "LockLayout").gameObject;
                slot.SlotCost = Add<Text>(slot.LockLayout.transform, "SlotCost");
            }
            perks.ButtonsParent = Grid(perks.transform, "Buttons");
            perks.UpgradButtonPrefab = Design.PerkButton;
        }

        /// <summary>The widget cards grid, the card info window and the deck strip.</summary>
        static partial void GadgetsPanel(MUICardWindow gadgets)
        {
            gadgets.ParrentTransform = Grid(gadgets.transform, "Cards");
            gadgets.CardPrefab = Design.WidgetCard;
            gadgets.CardInfo = Hidden<MUICardInfoWindow>(gadgets.transform, "CardInfo");
            var deck = Add<MUIDeckManager>(gadgets.transform, "Deck");
            deck.ContentsParrent = Grid(deck.transform, "Slots");
            deck.SlotPrefab = Design.DeckSlot;
        }
    }
}
