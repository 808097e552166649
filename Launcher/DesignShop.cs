// The shop's design data beside Design.cs's shop contents, gem packs, offers and daily gifts:
// the store this build is made for, and the shop's prefab templates (card, daily free gift, daily offer).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Launcher
{
    public static partial class Design
    {
        /// <summary>
        /// The store the build targets (MarketManager.CurrentMarket, set once in the Login scene): Cafe Bazaar,
        /// or the market named by the GAME_MARKET environment variable (CafeBazaar, Myket, Charkhooneh).
        /// </summary>
        public static global::Markets MarketOfBuild()
        {
            var name = Environment.GetEnvironmentVariable("GAME_MARKET");
            return string.IsNullOrEmpty(name) ? global::Markets.CafeBazaar : (global::Markets)Enum.Parse(typeof(global::Markets), name, true);
        }

        public static MUIShopCard ShopCard;
        public static MUIFreeGift FreeGiftCard;
        public static MUIDailyOfferCard DailyOfferCard;

        /// <summary>The shop's card templates, made once per boot under Prefabs (the menu is built again after each battle).</summary>
        public static void ShopPrefabs()
        {
            if (ShopCard != null) return;
            ShopCard = Prefab<MUIShopCard>("MUIShopCard");
            // The card count row holds its number (RefreshContenData reads the Text under it).
            var amount = new GameObject("CardAmount");
            amount.transform.SetParent(ShopCard.transform, false);
            SceneBuilders.Add<Text>(amount.transform, "Count");
            ShopCard.CardAmount = amount;
            FreeGiftCard = Prefab<MUIFreeGift>("MUIFreeGift");
            DailyOfferCard = Prefab<MUIDailyOfferCard>("MUIDailyOfferCard");
        }
    }
}
