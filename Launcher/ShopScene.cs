// Stands in for the MainMenu scene file's shop parts: the shop panel's sections (special offer,
// daily deals with the video-for-gems card, gem packs, coin packs, chests) and its content-info
// window; and the home panel's promotion button, offline-gold button and gift button.
// The card templates and the shop's contents are Design's.
using UnityEngine;
using UnityEngine.UI;

namespace Launcher
{
    public static partial class SceneBuilders
    {
        static partial void ShopPanel(MUIShopWindow shop)
        {
            shop.CardPrefab = Design.ShopCard;
            shop.FreePrefab = Design.FreeGiftCard;
            shop.DailyOfferPrefab = Design.DailyOfferCard;

            // The scrolling content: its direct children are the sections, stacked with a spacing.
            var content = Add<VerticalLayoutGroup>(shop.transform, "Content");
            content.spacing = 20f;
            shop.AllContentParent = (RectTransform)content.transform;
            var c = content.transform;

            // The special offer: up to four rewards with a plus between each two.
            var offer = Add<UISpecialOffer>(c, "SpecialOffer");
            for (int i = 0; i < 4; i++) Add<UISpecialOfferContent>(offer.transform, "Reward" + i);
            offer.Pluses = new GameObject[3];
            for (int i = 0; i < 3; i++) offer.Pluses[i] = Child(offer.transform, "Plus" + i).gameObject;
            ShopSection(offer.transform, 400f);

            shop.DailyDealsParent = ShopSection(Child(c, "DailyDeals"), 400f);
            // The video card's countdown sits on its timer layout, shown while waiting for the next video.
            var video = Add<MUIShopVideo>(shop.DailyDealsParent, "VideoForGems");
            video.TimerLayout = Child(video.transform, "TimerLayout").gameObject;
            video.TimerText = Add<Text>(video.TimerLayout.transform, "TimerText");
            shop.GemsParent = ShopSection(Child(c, "Gems"), 600f);
            shop.CoinsParent = ShopSection(Child(c, "Coins"), 600f);
            shop.BoxesParent = ShopSection(Child(c, "Chests"), 600f);

            shop.ContentInfo = Hidden<UIContentInfo>(shop.transform, "ContentInfo");
        }

        static partial void HomeShop(MUIHomePanel home)
        {
            var h = home.transform;
            home.PromotionBotton = Add<UiPromotion>(h, "Promotion");
            home.OfflineMoney = Add<UIOfflineGoldButton>(h, "OfflineGold");
            // The gift's label, icon and amount are on its button, which hides once the gift is claimed.
            var gift = Add<MUIGiftManager>(h, "Gift");
            gift.Button = Child(gift.transform, "Button").gameObject;
            gift.ButtonText = Add<Text>(gift.Button.transform, "ButtonText");
            gift.RewardType = Add<Image>(gift.Button.transform, "RewardType");
            gift.CountText = Add<Text>(gift.Button.transform, "CountText");
        }

        static Transform ShopSection(Transform section, float height)
        {
            ((RectTransform)section).sizeDelta = new Vector2(Screen.width, height);
            return section;
        }
    }
}
