// The design data of the level-ups, loot boxes, achievements and energy that Design.cs
// does not hold: the loot-box window's card slots and the achievement card template. The boxes themselves,
// the achievements with their goals and the energy settings are set by the Login builder in Design.cs.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Launcher
{
    public static partial class Design
    {
        /// <summary>
        /// The loot-box window's card slots: the window shows the i-th card drawn in Cards[i], and a box holds at
        /// most as many cards as kinds (NumberOfType, five for the Legendry box; at least the two a box always has).
        /// </summary>
        public static void LootBoxCards(UILootBoxWindow window)
        {
            window.Cards = Enumerable.Range(1, 5).Select(i => SceneBuilders.Add<UILootBoxCard>(window.transform, "Card" + i)).ToArray();
            window.TapText = SceneBuilders.Add<Transform>(window.transform, "TapText").gameObject;
            Label(window.TapText.transform, "TAP TO CONTINUE", "برای ادامه لمس کنید");
        }

        static UIAchivmentCard sAchivmentCard;

        /// <summary>
        /// The achievement card the achievements window instantiates, once per boot (Engine.Reset destroys the
        /// last boot's): its three stars, a claim button and the completed mark, each with its label.
        /// </summary>
        public static UIAchivmentCard AchivmentCardPrefab
        {
            get
            {
                if (sAchivmentCard == null)
                {
                    var card = Prefab<UIAchivmentCard>("UIAchivmentCard");
                    card.Stars = Enumerable.Range(1, 3).Select(i => SceneBuilders.Add<Transform>(card.transform, "Star" + i).gameObject).ToArray();
                    card.ClaimButton = SceneBuilders.Add<Button>(card.transform, "ClaimButton").gameObject;
                    Label(card.ClaimButton.transform, "CLAIM", "دریافت");
                    card.CompleteLayout = SceneBuilders.Add<Transform>(card.transform, "CompleteLayout").gameObject;
                    Label(card.CompleteLayout.transform, "COMPLETED", "تکمیل شد");
                    sAchivmentCard = card;
                }
                return sAchivmentCard;
            }
        }
    }
}
