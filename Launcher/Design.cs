// The design data that the scene files and prefabs held in Unity, in its plainest working form, in one place:
// every serialized value a manager needs beyond its script's own defaults, and the prefab templates.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using static Launcher.SceneBuilders;

namespace Launcher
{
    public static partial class Design
    {
        // ---- reflection (Start finds widgets with Member; the tests read and set private state through it) ----

        /// <summary>The field or property of that name, public or private, declared anywhere up the class chain; null if none.</summary>
        public static MemberInfo Member(Type type, string name)
        {
            // DeclaredOnly makes each lookup see only what that one class declares, so private
            // members of base classes, which a derived type does not expose to reflection, are
            // reached by walking up the chain by hand.
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            // The search starts at the given type and climbs through BaseType until it runs out,
            // so the most derived class that declares the name wins and hides a base member of the
            // same name.
            for (var t = type; t != null; t = t.BaseType)
            {
                // Within one class a field is tried before a property, so a field and a property
                // sharing a name yield the field.
                var member = (MemberInfo)t.GetField(name, all) ?? t.GetProperty(name, all);
                if (member != null) return member;
            }
            // No class up the chain declares the name; callers must test for null before using the
            // result.
            return null;
        }

        // ---- prefabs (created once per boot, by the Login builder) ----

        /// <summary>The inactive, persistent root of the prefab templates: they never wake, and Instantiate names
        /// a template's clones "name(Clone)".</summary>
        public static Transform Prefabs { get; private set; }

        /// <summary>
        /// These templates hold null until CreatePrefabs runs; Drops copies the drop templates, so
        /// it must run after CreatePrefabs or it hands out nulls.
        /// </summary>
        public static UIDialogBox DialogPrefab;
        public static UIAlert AlertPrefab;
        public static UIDropItem CoinDrop, GemDrop, StarDrop, EnergyDrop;

        public static void CreatePrefabs()
        {
            // Every template below is added under this one root and shares its inactive state.
            Prefabs = Root("Prefabs", true).transform;
            DialogPrefab = Add<UIDialogBox>(Prefabs, "UIDialogBox");
            AlertPrefab = Add<UIAlert>(Prefabs, "UIAlert");
            AlertPrefab.AlertColor = Color.red;
            // The four drop templates differ only in name; they all get the timing that Drop sets.
            CoinDrop = Drop("CoinDrop"); GemDrop = Drop("GemDrop"); StarDrop = Drop("StarDrop"); EnergyDrop = Drop("EnergyDrop");
            // Runs after Prefabs and the shared templates above have been set.
            BattlePrefabs(); // DesignBattle.cs: enemies, bullets, effects, crate, maps' art
            MenuPrefabs(); // DesignMenu.cs: the menu's cards, buttons and slots
        }

        /// <summary>
        /// Builds a drop template under Prefabs with a CanvasGroup and the common timing values,
        /// and returns it for one of the four drop fields.
        /// </summary>
        static UIDropItem Drop(string name)
        {
            var item = Add<UIDropItem>(Prefabs, name);
            item.gameObject.AddComponent<CanvasGroup>();
            item.WaitTime = 0f;
            item.TravelTime = 0.5f;
            item.DistanceDeviationFactor = 0.2f;
            return item;
        }

        // ---- managers ----

        public static void Game(GameManager game) => game.SaveDataQuota = 5;

        public static void Setting(Setting setting)
        {
            setting.MinSensitivity = 0.2f;
            setting.MaxSensitivity = 1f;
        }

        /// <summary>The four ad networks' controllers under the AdManager; only the Android ones run on the phone.</summary>
        public static void Ads(AdManager manager)
        {
            // Three controllers are AndroidOnly and one is Editor; AdManager.PlatformFits keeps
            // only the Editor one in the editor and only the three AndroidOnly ones on Android, so
            // no run uses all four, and any other platform uses none.
            Provider<TapsellPlusControler>(manager, AdProviders.TapsellPlus, AdPlatform.AndroidOnly);
            Provider<TaplighControler>(manager, AdProviders.Tapligh, AdPlatform.AndroidOnly);
            Provider<TapsellControler>(manager, AdProviders.Tapsell, AdPlatform.AndroidOnly);
            Provider<DummyControler>(manager, AdProviders.Dummy, AdPlatform.Editor);
        }

        /// <summary>
        /// Each controller gets its own child of the manager, so AdManager.Awake finds it with
        /// GetComponentsInChildren; AdManager.Provider looks controllers up by ProviderType, so the
        /// types given here must differ.
        /// </summary>
        static void Provider<T>(AdManager manager, AdProviders type, AdPlatform platform) where T : AdProviderControler
        {
            // The object is named after the provider type, e.g. AdProviders.Dummy gives
            // "DummyControler".
            var p = Add<T>(manager.transform, type + "Controler");
            p.ProviderType = type;
            p.Platform = platform;
        }

        /// <summary>The three markets under the IAPManager.</summary>
        public static void Markets(IAPManager manager)
        {
            // Each market component sits on its own child of the IAPManager and gets its
            // MarketType here.
            var bazaar = Add<CafeBazarIAP>(manager.transform, "CafeBazarIAP");
            bazaar.MarketType = global::Markets.CafeBazaar;
            bazaar.PublicKey = "YOUR_MARKET_PUBLIC_KEY";
            var myket = Add<MyketIAP>(manager.transform, "MyketIAP");
            myket.MarketType = global::Markets.Myket;
            myket.gameObject.AddComponent<StoreHandler>();
            // The third market only gets its MarketType.
            Add<CharkhoonehIAP>(manager.transform, "CharkhoonehIAP").MarketType = global::Markets.Charkhooneh;
        }

        /// <summary>The store the build sells through: Cafe Bazaar, or the one the GAME_MARKET environment variable
        /// names (CafeBazaar, Myket, Charkhooneh).</summary>
        public static void Market(MarketManager market)
        {
            var name = Environment.GetEnvironmentVariable("GAME_MARKET");
            // The name is matched case-insensitively, so "myket" selects Myket; an unset or empty
            // variable gives CafeBazaar, and a name matching no member makes Enum.Parse throw
            // ArgumentException.
            market.CurrentMarket = string.IsNullOrEmpty(name) ? global::Markets.CafeBazaar : (global::Markets)Enum.Parse(typeof(global::Markets), name, true);
        }

        public static void Shop(ShopManager shop)
        {
            shop.TestIap = new TestIAP { Key = "test_item", Cost = 1000, TypeOfConsume = IAPType.Consumable };
            // Bigger gem packs cost less per gem: 10000 for 100 is 100 per gem, 50000 for 550
            // about 91, 100000 for 1200 about 83.
            shop.GemPackIAP = new[]
            {
                new NormalIAP { Key = "gem_pack_small", Amount = 100, Cost = 10000 },
                new NormalIAP { Key = "gem_pack_medium", Amount = 550, Cost = 50000 },
                new NormalIAP { Key = "gem_pack_large", Amount = 1200, Cost = 100000 },
            };
            shop.GunPackIAP = new[] { new GunIAP { Key = "gun_pack_laser", TypeOfGun = GunType.LaserGun, Cost = 30000 } };
            // Each offer lists its rewards as pairs of a reward type and an amount, e.g. the
            // starter pack gives 100 gems, 50 coins and one common loot.
            shop.SpecialOffersIAP = new[]
            {
                new SpeciallOfferIAP { Key = "offer_starter", Cost = 20000, EnglishName = "Starter Pack", FarsiName = "بسته شروع",
                    Rewards = new[] { new SpecialReward(RewardType.Gem, 100), new SpecialReward(RewardType.Coin, 50), new SpecialReward(RewardType.CommonLoot, 1) } },
                new SpeciallOfferIAP { Key = "offer_commander", Cost = 60000, EnglishName = "Commander Pack", FarsiName = "بسته فرمانده",
                    Rewards = new[] { new SpecialReward(RewardType.Gem, 300), new SpecialReward(RewardType.Coin, 200), new SpecialReward(RewardType.Energy, 50), new SpecialReward(RewardType.EpicLoot, 1) } },
            };
            // Only coin entries use CoinMultiplier, and it grows faster than the cost: 10 for 5 is
            // 2 per unit, 60 for 25 is 2.4, 150 for 50 is 3; box entries set only a cost.
            shop.ShopContents = new[]
            {
                new ShopContent { type = ShopContentType.Coin, CoinMultiplier = 10, Cost = 5 },
                new ShopContent { type = ShopContentType.Coin, CoinMultiplier = 60, Cost = 25 },
                new ShopContent { type = ShopContentType.Coin, CoinMultiplier = 150, Cost = 50 },
                new ShopContent { type = ShopContentType.CommonBox, Cost = 10 },
                new ShopContent { type = ShopContentType.RareBox, Cost = 30 },
                new ShopContent { type = ShopContentType.EpicBox, Cost = 80 },
                new ShopContent { type = ShopContentType.LegendryBox, Cost = 200 },
            };
        }

        /// <summary>The daily free gifts (RandomGift picks indexes 0..5); the video deal keeps the game's own values.</summary>
        public static void DailyDeals(DailyDealManager deals)
        {
            // Each gift pairs a reward type with a count; the array position is the index
            // RandomGift picks.
            deals.Gifts = new[]
            {
                new DailyFree { Type = RewardType.Coin, Count = 10 },
                new DailyFree { Type = RewardType.Gem, Count = 5 },
                new DailyFree { Type = RewardType.Star, Count = 100 },
                new DailyFree { Type = RewardType.Energy, Count = 10 },
                new DailyFree { Type = RewardType.CommonLoot, Count = 1 },
                new DailyFree { Type = RewardType.RareLoot, Count = 1 },
            };
        }

        /// <summary>The energy's refill time and maximum; its prices keep the game's own values.</summary>
        public static void Energy(EnergyManager energy)
        {
            energy.RefilTime = 300f;
            energy.BaseEnergy = 30;
        }

        /// <summary>
        /// Rows are the widget type, its component class and its English and Farsi texts; both
        /// statements of Widgets read the table in the same order, so WidgetsData[i] and the i-th
        /// widget describe the same type.
        /// </summary>
        static readonly (WidgetType type, Type widget, string en, string fa)[] WidgetTable =
        {
            (WidgetType.BaseSheild, typeof(SheildWidget), "Shields that each take one whole hit", "سپرهایی که هر کدام یک ضربه را می گیرند"),
            (WidgetType.CoinMultiplier, typeof(CoinMultiplier), "More coins from every battle", "سکه بیشتر از هر نبرد"),
            (WidgetType.BaseRegenration, typeof(HealthRegenration), "Repairs the base every 5 seconds", "تعمیر مقر هر پنج ثانیه"),
            (WidgetType.AllDamage, typeof(HandOfPower), "More damage for every gun", "قدرت بیشتر برای همه تفنگ ها"),
            (WidgetType.Health, typeof(HealthBoost), "More health for the base", "سلامت بیشتر برای مقر"),
            (WidgetType.Energy, typeof(MoreEnergy), "More maximum energy", "انرژی بیشتر"),
            (WidgetType.StarBoost, typeof(StarBooster), "More stars from every battle", "ستاره بیشتر از هر نبرد"),
            (WidgetType.SpeedReduction, typeof(SpeedReduction), "Slows every enemy down", "کاهش سرعت دشمنان"),
            (WidgetType.OfflineCoin, typeof(OfflineMoney), "Coins while you are away", "سکه در زمانی که بازی نمی کنید"),
        };

        /// <summary>One WidgetData per widget type, and the widgets themselves under the WidgetManager.</summary>
        public static void Widgets(WidgetManager manager)
        {
            // Every widget gets the same MaxLevel of 10.
            manager.WidgetsData = WidgetTable.Select(w => new WidgetData { Type = w.type, MaxLevel = 10, EnDescription = w.en, FaDescription = w.fa }).ToArray();
            // Each widget lives on a child named after its WidgetType, e.g. "BaseSheild"; the
            // class in the row is cast to Widget, so a class that does not derive from Widget
            // makes the cast throw InvalidCastException.
            foreach (var w in WidgetTable)
                ((Widget)Child(manager.transform, w.type.ToString()).gameObject.AddComponent(w.widget)).TypeOfWidget = w.type;
        }

        /// <summary>
        /// Rows are the perk's component class, its energy need, its base duration and its coin and
        /// gem buy costs.
        /// </summary>
        static readonly (Type perk, int energy, float duration, int coins, int gems)[] PerkTable =
        {
            // In PerksType order; a perk with no cost starts bought (level 1).
            (typeof(PerkFreezeEnemy), 2, 5f, 0, 0),
            (typeof(PerkFireRateBoost), 2, 10f, 300, 0),
            (typeof(PerkGoldBoost), 2, 15f, 800, 0),
            (typeof(PerkPowerBoost), 2, 10f, 500, 0),
            (typeof(PerkAtomicBomb), 5, 1f, 0, 20),
            (typeof(PerkHealth), 3, 1f, 1000, 0),
            (typeof(PerkAcidRain), 4, 6f, 2500, 0),
            (typeof(PerkAddShield), 3, 1f, 1500, 0),
            (typeof(PerkMissleRush), 3, 3f, 200, 0),
            (typeof(PerkEMP), 4, 5f, 0, 30),
        };

        /// <summary>The ten perks under the PerkManager, each object named after its class (its save key);
        /// the missile rush fires homing missiles.</summary>
        public static void Perks(PerkManager manager)
        {
            foreach (var p in PerkTable)
            {
                // Each perk sits on a child named after its class, e.g. "PerkEMP", and the added
                // component is cast to Perk.
                var perk = (Perk)Child(manager.transform, p.perk.Name).gameObject.AddComponent(p.perk);
                perk.EnergyNeed = p.energy;
                perk.BaseDuration = p.duration;
                perk.BuyCoinCost = p.coins;
                perk.BuyGemCost = p.gems;
                // Integer division halves the coin cost, rounding an odd cost down (2501 gives
                // 1250), and the floor of 100 covers the perks bought with gems or free:
                // PerkFreezeEnemy gets 100, PerkGoldBoost gets 400.
                double first = Math.Max(100, p.coins / 2);
                // Four level-up costs, each three times the last: PerkGoldBoost gets 400, 1200,
                // 3600, 10800; PerkFreezeEnemy gets 100, 300, 900, 2700.
                perk.LevelUpCost = new[] { first, first * 3, first * 9, first * 27 }.Select(cost => (Number)cost).ToArray();
                // Only the missile rush takes a rocket template; the reference Missile holds at
                // this moment is copied, so it must already be set when Perks runs or the rush
                // keeps null.
                if (perk is PerkMissleRush rush) rush.RocketPrefab = Missile;
            }
        }

        /// <summary>
        /// A slot's index is its position in this array, and its Cost is the gem price listed here.
        /// </summary>
        public static void PerkSlots(PerkSlotManager slots)
        {
            // The first three are unlocked by default (PerkSlotManager.LoadDefaults); the others cost gems.
            slots.Slots = new[] { 0, 0, 0, 20, 50 }.Select(cost => new PerkSlot { Cost = cost }).ToArray();
        }

        /// <summary>
        /// Rows are the gun type, its display name, base cost, base DPS, whether it is bought with
        /// gems or through a purchase, its aiming, the enemies it can hit, its fire rate and its
        /// bullet effect.
        /// </summary>
        static readonly (GunType type, string name, double cost, double dps, bool gem, bool iap, AimingType aim, EnemyTypeCanAttack target, float rate, AttackEffect effect)[] GunTable =
        {
            // In unlock order; the first is the main gun and starts unlocked.
            (GunType.MG, "Machine Gun", 0, 15, false, false, AimingType.Manual, EnemyTypeCanAttack.Both, 5f, AttackEffect.Nothing),
            (GunType.MiniGunner, "Mini Gunner", 250, 15, false, false, AimingType.Automatic, EnemyTypeCanAttack.Both, 4f, AttackEffect.Nothing),
            (GunType.AcidGun, "Acid Gun", 1000, 25, false, false, AimingType.Automatic, EnemyTypeCanAttack.Land, 1f, AttackEffect.Poison),
            (GunType.FreezeGun, "Freeze Gun", 3000, 30, false, false, AimingType.LockToTarget, EnemyTypeCanAttack.Both, 1f, AttackEffect.Freeze),
            (GunType.AntiAircraft, "Anti Aircraft", 50, 60, true, false, AimingType.Automatic, EnemyTypeCanAttack.Air, 3f, AttackEffect.Nothing),
            (GunType.TeslaTower, "Tesla Tower", 10000, 80, false, false, AimingType.LockToTarget, EnemyTypeCanAttack.Land, 0.5f, AttackEffect.Nothing),
            (GunType.EMPGun, "EMP Gun", 30000, 100, false, false, AimingType.Automatic, EnemyTypeCanAttack.Both, 0.3f, AttackEffect.Emp),
            (GunType.LaserGun, "Laser Gun", 0, 200, false, true, AimingType.Automatic, EnemyTypeCanAttack.Both, 2f, AttackEffect.Nothing),
        };

        /// <summary>The unlock order and one gun per entry; the main gun sits under the MoveAbleGun.</summary>
        public static void Guns(GunManager manager)
        {
            // Set before the loop below, which parents the main gun under this object.
            manager.MoveAbleGun = Child(manager.transform, "MoveAbleGun").gameObject;
            GunRig(manager); // DesignBattle.cs
            // GunBaseCost always takes the table cost, GemCost only for gem guns (AntiAircraft
            // gets 50, the rest 0), and FirstUpgradeCost is a tenth of the cost but at least 10:
            // MiniGunner 250 gives 25, AntiAircraft 50 gives 10 instead of 5, and MG and LaserGun
            // at 0 give 10; both descriptions take the English name.
            manager.UnlockOrder = GunTable.Select(g => new GunBasicData
            {
                Type = g.type, BuyWithGem = g.gem, GemCost = g.gem ? (int)g.cost : 0, BuyWithIAP = g.iap,
                EnDescription = g.name, FaDescription = g.name, GunBaseCost = g.cost, GunBaseDPS = g.dps, FirstUpgradeCost = Math.Max(10, g.cost / 10),
            }).ToArray();
            foreach (var g in GunTable)
            {
                // Only the MG goes under MoveAbleGun; every other gun sits directly under the
                // manager, and each object is named after its GunType.
                var gun = Add<Gun>(g.type == GunType.MG ? manager.MoveAbleGun.transform : manager.transform, g.type.ToString());
                gun.gameObject.AddComponent<AudioSource>();
                gun.typeOfGun = g.type;
                // The effect decides the rest: Nothing gives an effect duration of 0 and any
                // effect gives 3, Freeze alone gets a speed reduction of 0.5, Emp alone sets EMP,
                // and Poison alone gets a DPS multiplier of 0.5; Enemy.GetAttack applies an effect
                // only when its time is above 0.
                gun.GunProperty = new GunData
                {
                    AimType = g.aim, EnemyAttackType = g.target, BaseFireRate = g.rate, BulletSpeed = 150f, EffectType = g.effect,
                    EffectDuration = g.effect == AttackEffect.Nothing ? 0f : 3f, SpeedReduction = g.effect == AttackEffect.Freeze ? 0.5f : 0f,
                    EMP = g.effect == AttackEffect.Emp, EffectDPSMultiplier = g.effect == AttackEffect.Poison ? 0.5f : 0f,
                };
                // The MG row comes first in the table, so the first gun made becomes MainGun.
                if (g.type == GunType.MG) manager.MainGun = gun;
                // Called after GunProperty and typeOfGun are set on the gun.
                BattleGun(gun); // DesignBattle.cs
            }
        }

        public static void Upgrades(UpgradeManger upgrades)
        {
            // One UpgradeData per UpgradeType value, in the order Enum.GetValues returns them,
            // which is sorted by value; only Type is set.
            upgrades.Upgrades = Enum.GetValues(typeof(UpgradeType)).Cast<UpgradeType>().Select(t => new UpgradeData { Type = t }).ToArray();
        }

        public static void Deck(DeckManager deck) => deck.HowManyDeckAvailable = 8;

        /// <summary>The four loot boxes in lootBoxType order, with their icons.</summary>
        public static void LootBoxes(LootBoxManager manager)
        {
            // Tuples are the box type, NumberOfType and NumberOfCard, e.g. an Epic box holds 4
            // types and 15 cards.
            var boxes = new[] { (lootBoxType.Common, 2, 4), (lootBoxType.Rare, 3, 8), (lootBoxType.Epic, 4, 15), (lootBoxType.Legendry, 5, 30) };
            // Icon[i] and Boxes[i] come from the same tuple, so they line up; each icon is named
            // after its box type, e.g. "CommonIcon".
            manager.Icon = boxes.Select(b => new Sprite { name = b.Item1 + "Icon" }).ToArray();
            manager.Boxes = boxes.Select(b =>
            {
                // Each box gets its own child named after its type, e.g. "RareBox", with an
                // Animator added.
                var box = Add<LootBox>(manager.transform, b.Item1 + "Box");
                box.gameObject.AddComponent<Animator>();
                box.TypeOfBox = b.Item1;
                box.LootBoxInfo = new lootBoxInfo { NumberOfType = b.Item2, NumberOfCard = b.Item3 };
                return box;
            }).ToArray();
        }

        /// <summary>One achievement per type, each with three rising goals.</summary>
        public static void Achievements(AchivmentManager manager)
        {
            manager.Achivments = Enum.GetValues(typeof(AchivmnetType)).Cast<AchivmnetType>().Select(type =>
            {
                double[] goals;
                // Each listed type has its own three goals; every other type falls to the default
                // 10, 50 and 200.
                switch (type)
                {
                    case AchivmnetType.GetCoin: goals = new double[] { 1000, 10000, 100000 }; break;
                    case AchivmnetType.PassStage: goals = new double[] { 5, 20, 50 }; break;
                    case AchivmnetType.ReachLevel: goals = new double[] { 3, 10, 25 }; break;
                    case AchivmnetType.GunUnlock: goals = new double[] { 2, 4, 6 }; break;
                    case AchivmnetType.GetGadgets: goals = new double[] { 2, 5, 9 }; break;
                    case AchivmnetType.KillBosses: goals = new double[] { 1, 5, 20 }; break;
                    default: goals = new double[] { 10, 50, 200 }; break;
                }
                // The three phases take the goals in rising order, while the rewards are always 2,
                // 5 and 10.
                return new Achivment
                {
                    Type = type,
                    FirstPhase = new AchivmentPhase { GoalAmount = goals[0], RewardAmount = 2 },
                    SecondPhase = new AchivmentPhase { GoalAmount = goals[1], RewardAmount = 5 },
                    ThirdPhase = new AchivmentPhase { GoalAmount = goals[2], RewardAmount = 10 },
                };
            }).ToArray();
        }

        /// <summary>The tutorial phases in TutrialPhase order; the actions of the steps are TutorialsAction's.</summary>
        public static void Tutorials(TutorialManager manager)
        {
            // Builds one tutorial step from its English and Farsi text.
            TutorialData Step(string en, string fa) => new TutorialData { EnDialog = en, FaDialog = fa };
            // Four phases; only Shooting and GamePlayPerks set GamePaused.
            manager.TutorialPhasesData = new[]
            {
                new TutorialPhase { Phase = TutrialPhase.Welcome, GamePaused = false, datas = new[]
                {
                    Step("Welcome commander! The enemy is coming for our base.", "خوش آمدید فرمانده! دشمن به سمت مقر ما می آید."),
                    Step("Tap Play to start the battle.", "برای شروع نبرد بازی را لمس کنید."),
                } },
                new TutorialPhase { Phase = TutrialPhase.Shooting, GamePaused = true, datas = new[]
                {
                    Step("Drag to aim the main gun; it fires at what is under the crosshair.", "برای نشانه گیری بکشید؛ تفنگ به هدف زیر نشانه شلیک می کند."),
                } },
                new TutorialPhase { Phase = TutrialPhase.UpgradMG, GamePaused = false, datas = new[]
                {
                    Step("You can upgrade your main gun now.", "اکنون می توانید تفنگ اصلی را ارتقا دهید."),
                    Step("Open the guns page.", "صفحه تفنگ ها را باز کنید."),
                    Step("Upgrade the machine gun.", "مسلسل را ارتقا دهید."),
                    Step("Back to the base.", "بازگشت به مقر."),
                    Step("Now start the next battle.", "حالا نبرد بعدی را شروع کنید."),
                } },
                new TutorialPhase { Phase = TutrialPhase.GamePlayPerks, GamePaused = true, datas = new[]
                {
                    Step("Releasing the screen opens the perks; a perk costs energy.", "با رها کردن صفحه قدرت ها باز می شوند؛ هر قدرت انرژی می خواهد."),
                } },
            };
        }

        public static void Resolution(ResolutionManager resolution)
        {
            resolution.MaxHeightSize = 1920f;
            resolution.TimeToChangeQualityAuto = 10f;
        }

        /// <summary>
        /// Copies the templates CreatePrefabs made, so it must run after CreatePrefabs or every
        /// field stays null.
        /// </summary>
        public static void Drops(UIItemDropedManager drops)
        {
            drops.CoinDrop = CoinDrop;
            drops.GemDrop = GemDrop;
            drops.StarDrop = StarDrop;
            drops.EnergyDrop = EnergyDrop;
        }
    }
}
