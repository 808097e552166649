// Stands in for the Game scene file: the battle's managers, the battlefield's points, and the HUD.
// Order matters: TimeConroler and the HUD start before the GamePlayManager, whose Start raises the
// Start state (base health, map, scene change) that they listen to; the GamePlayManager comes last.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Launcher
{
    public static partial class SceneBuilders
    {
        // ---------------------------------------------------------------- Game
        /// <summary>The battle: its world (enemies, bullets, crates, effects, camera shake, character) and its HUD.</summary>
        public static void Game()
        {
            // The root starts inactive and is not kept across scene loads, so nothing added below
            // wakes until Activate switches it on at the end.
            var root = Root("Game", false);
            var r = root.transform;

            Add<TimeConroler>(r, "TimeConroler");

            // ---- the battlefield ----
            var enemies = Add<EnemyManager>(r, "EnemyManager");
            var e = enemies.transform;
            // Each design position becomes a named child point of EnemyManager, in Design's order;
            // for example, three positions give SpawnPoint0, SpawnPoint1 and SpawnPoint2 at those
            // local positions.
            enemies.SpawnPoints = Design.SpawnPositions.Select((p, i) => Child(e, "SpawnPoint" + i, p)).ToArray();
            enemies.BossSpawnPoint = Child(e, "BossSpawnPoint", Design.BossSpawnPosition);
            enemies.RunAwayPoints = Design.RunAwayPositions.Select((p, i) => Child(e, "RunAwayPoint" + i, p)).ToArray();
            // Clone gives EnemyManager its own int array, so changes it makes to AttackZone leave
            // Design.AttackZones as it was.
            enemies.AttackZone = (int[])Design.AttackZones.Clone();
            // Each zone value becomes the z of a marker object; a zone of 30 gives AttackZone0 at
            // (0, 0, 30). Each marker joins the hidden list, so it wakes with the scene and
            // Activate then switches it off.
            enemies.ZoneObject = Design.AttackZones.Select((z, i) => Hide(Child(e, "AttackZone" + i, new Vector3(0, 0, z)).gameObject)).ToArray();
            Add<EnemyPool>(r, "EnemyPool");
            Add<BulletManager>(r, "BulletManager");
            var crates = Add<CrateManager>(r, "CrateManager");
            crates.BaseSpawnTime = 10f; // a crate or two in a battle of about 25 s
            crates.CratePrefab = Design.CratePrefab;
            Design.Effects(Add<FxManager>(r, "FxManager"));
            // The Animator goes on the same object as CameraShake, after it, so CameraShake's own
            // component comes first in that object's AddComponent order.
            Add<CameraShake>(r, "CameraShake").gameObject.AddComponent<Animator>();
            Add<CharacterManager>(r, "Character").gameObject.AddComponent<Animator>();
            var foreground = Child(r, "ForGround");
            // The background point lies 100 units further along z than the foreground point at the
            // origin; both are handed to GamePlayManager below.
            var background = Child(r, "BackGround", new Vector3(0, 0, 100));

            // ---- the HUD ----
            var gui = Add<GUIManager>(r, "Canvas");
            var c = gui.transform;

            // The chained assignment fills GUIManager's Header field and keeps a local reference
            // for wiring the header's widgets.
            var header = gui.Header = Add<GUIHeader>(c, "Header");
            header.CoinCounter = Counter(header.transform, "CoinCounter", CurrencyType.Coin);
            header.GemCounter = Counter(header.transform, "GemCounter", CurrencyType.Gem);
            header.HealthBar = Add<UITransitionSlider>(header.transform, "HealthBar");
            // The shield bar wakes with the scene and is then switched off by Activate;
            // ShieldNumber, its child, is hidden with it.
            header.SheildBar = Hide(Child(header.transform, "SheildBar").gameObject);
            header.ShildNumber = Add<UICounter>(header.SheildBar.transform, "ShieldNumber");
            header.ShildNumber.gameObject.AddComponent<Text>();
            header.QuitObject = Caption(header.transform, "Quit", "Quit").gameObject;

            var perkWindow = gui.PerkWindow = Add<GUIPauseWindow>(c, "PerkWindow");
            perkWindow.CanvasGroup = perkWindow.gameObject.AddComponent<CanvasGroup>();
            // The perk window stays active but starts fully transparent through its CanvasGroup,
            // unlike the windows built with Hidden.
            perkWindow.CanvasGroup.alpha = 0f;
            perkWindow.RefilEnergy = Add<Animator>(perkWindow.transform, "RefilEnergy").gameObject;
            perkWindow.RefilGem = Add<Text>(perkWindow.RefilEnergy.transform, "RefilGem"); // the refill button's gem price
            // One button per perk slot, in slot order.
            var perkButtons = Add<GUIPerkManager>(perkWindow.transform, "GUIPerkManager");
            // The number of perk buttons follows PerkSlotManager.Instance.Slots.Length, so that
            // instance must already be set when this builder runs.
            for (int i = 0; i < PerkSlotManager.Instance.Slots.Length; i++)
                Add<GUIPerkButton>(perkButtons.transform, "PerkButton" + i);

            var target = gui.Target = Add<GUITarget>(c, "Target");
            // This sets the world position, not the local one, so the crosshair lands at
            // Design.Crosshair whatever the canvas's own position is.
            target.transform.position = Design.Crosshair;
            target.gameObject.AddComponent<CanvasGroup>();
            target.gameObject.AddComponent<Animator>();
            target.NormalColor = Color.white;
            target.OnTargetColor = Color.red;
            target.OnCrate = Color.yellow;

            gui.RewardManger = Add<GUIRewardManager>(c, "RewardManager");
            gui.RewardManger.RewardPrefab = Design.RewardPopup;
            gui.PerkSignsManager = Add<GUIPerkAndAbilitySignManager>(c, "PerkSigns");
            gui.PerkSignsManager.CoolDownPrefab = Design.PerkSign;

            var controler = Add<GUIControler>(c, "GUIControler");
            controler.MaxRotation = Design.MaxGunRotation;

            var indicators = Add<GUIEnemyIndicatorManager>(c, "EnemyIndicators");
            indicators.PointerPrefab = Design.EnemyPointer;
            indicators.DamageTextPrefab = Design.DamageText;

            var effects = Add<GUIEffectManager>(c, "Effects");
            var fx = effects.transform;
            // Each Flash gives a GUIEffectManager field its own object under Effects, faded out to
            // alpha 0 until it plays.
            effects.BloodScreenEffect = Flash(fx, "BloodScreen"); effects.FreezePerkEffect = Flash(fx, "FreezePerk");
            effects.AtomicBomb = Flash(fx, "AtomicBomb"); effects.FireRateBoost = Flash(fx, "FireRateBoost");
            effects.PowerBoost = Flash(fx, "PowerBoost"); effects.GoldBoost = Flash(fx, "GoldBoost"); effects.Heal = Flash(fx, "Heal");
            effects.BossIncoming = Flash(fx, "BossIncoming"); effects.NearExplotion = Flash(fx, "NearExplotion");
            effects.AcidRain = Flash(fx, "AcidRain"); effects.AddShiled = Flash(fx, "AddShield"); effects.EMPPerk = Flash(fx, "EMPPerk");
            effects.BossReach = Flash(fx, "BossReach");
            // GUIBossReached sits on the BossReach effect's object and gets two fixed captions as
            // its dialogue texts.
            var reached = effects.BossReach.gameObject.AddComponent<GUIBossReached>();
            reached.EnDialoge = Caption(effects.BossReach.transform, "EnDialoge", "The enemy boss reached our base!");
            reached.FaDialoge = Caption(effects.BossReach.transform, "FaDialoge", "رئیس دشمن به مقر ما رسید!");
            effects.CharacterIncoming = Flash(fx, "CharacterIncoming");
            var character = effects.CharacterIncoming.gameObject.AddComponent<CharacterIncoming>();
            character.Character = Add<Animator>(character.transform, "Character").gameObject;

            // The windows that open over the battle.
            var end = gui.EndWindow = Hidden<GUIEndGameMenu>(c, "EndWindow");
            end.CoinText = Counter(end.transform, "CoinText", CurrencyType.Coin);
            // The StarText counter is given CurrencyType.None, unlike the coin counter above it.
            end.GearText = Counter(end.transform, "StarText", CurrencyType.None);
            end.VictoryLayout = Caption(end.transform, "VictoryLayout", "VICTORY").gameObject;
            end.DefeatLayout = Caption(end.transform, "DefeatLayout", "DEFEAT").gameObject;
            end.VideoButton = Caption(end.transform, "VideoButton", "x2 coins for a video").gameObject;
            end.ContniueBotton = Caption(end.transform, "ContinueButton", "CONTINUE").gameObject;
            end.PromotionWindow = Hidden<UiPromotionWindow>(end.transform, "PromotionWindow");
            var last = gui.LastChnaceWindow = Hidden<GUILastChance>(c, "LastChanceWindow");
            Caption(last.transform, "Title", "LAST CHANCE");
            last.LastChanceButton = Caption(last.transform, "VideoButton", "Watch a video").gameObject;

            // Last: its Start raises the Start state.
            var play = Add<GamePlayManager>(r, "GamePlayManager");
            play.ForGroundPos = foreground;
            play.BackGroundPos = background;

            // Activate switches the root on, so every object wakes first. It then deactivates each
            // hidden object collected during this build and clears the list, so the next scene's
            // builder starts with an empty list.
            Activate(root);
        }

        /// <summary>
        /// A currency counter of the given type, with a CanvasGroup stored in its Canvas field; it
        /// is used in both the header and the end window.
        /// </summary>
        static UICurrencyCounter Counter(Transform parent, string name, CurrencyType type)
        {
            var counter = Add<UICurrencyCounter>(parent, name);
            counter.type = type;
            counter.Canvas = counter.gameObject.AddComponent<CanvasGroup>();
            return counter;
        }

        /// <summary>A full-screen effect: faded out until it plays.</summary>
        static GUIEffect Flash(Transform parent, string name)
        {
            // A new CanvasGroup at alpha 0 makes the effect invisible while its object stays
            // active.
            var effect = Add<GUIEffect>(parent, name);
            effect.gameObject.AddComponent<CanvasGroup>().alpha = 0f;
            return effect;
        }
    }
}
