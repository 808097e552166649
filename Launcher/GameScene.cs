// Stands in for the Game scene file: the battle's managers, the battlefield's points, and the HUD.
// Order matters: TimeConroler and the HUD start before the GamePlayManager, whose Start raises the
// Start state (base health, map, scene change) that they listen to; the GamePlayManager comes last.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Launcher
{
    public static partial class SceneBuilders
    {
        // ---------------------------------------------------------------- Game
        /// <summary>The battle: its world (enemies, bullets, crates, effects, camera shake, character) and its HUD.</summary>
        public static void Game()
        {
            var root = Root("Game", false);
            var r = root.transform;

            Add<TimeConroler>(r, "TimeConroler");

            // ---- the battlefield ----
            var enemies = Add<EnemyManager>(r, "EnemyManager");
            var e = enemies.transform;
            enemies.SpawnPoints = Design.SpawnPositions.Select((p, i) => Point(e, "SpawnPoint" + i, p)).ToArray();
            enemies.BossSpawnPoint = Point(e, "BossSpawnPoint", Design.BossSpawnPosition);
            enemies.RunAwayPoints = Design.RunAwayPositions.Select((p, i) => Point(e, "RunAwayPoint" + i, p)).ToArray();
            enemies.AttackZone = (int[])Design.AttackZones.Clone();
            enemies.ZoneObject = Design.AttackZones.Select((z, i) => Hide(Point(e, "AttackZone" + i, new Vector3(0, 0, z)).gameObject)).ToArray();
            Add<EnemyPool>(r, "EnemyPool");
            Add<BulletManager>(r, "BulletManager");
            var crates = Add<CrateManager>(r, "CrateManager");
            crates.BaseSpawnTime = 10f; // a crate or two in a battle of about 25 s
            crates.CratePrefab = Design.CratePrefab;
            Design.Effects(Add<FxManager>(r, "FxManager"));
            Add<CameraShake>(r, "CameraShake").gameObject.AddComponent<Animator>();
            Add<CharacterManager>(r, "Character").gameObject.AddComponent<Animator>();
            var foreground = Point(r, "ForGround", Vector3.zero);
            var background = Point(r, "BackGround", new Vector3(0, 0, 100));

            // ---- the HUD ----
            var gui = Add<GUIManager>(r, "Canvas");
            var c = gui.transform;

            var header = gui.Header = Add<GUIHeader>(c, "Header");
            header.CoinCounter = Counter(header.transform, "CoinCounter", CurrencyType.Coin);
            header.GemCounter = Counter(header.transform, "GemCounter", CurrencyType.Gem);
            header.HealthBar = Add<UITransitionSlider>(header.transform, "HealthBar");
            header.SheildBar = new GameObject("SheildBar");
            header.SheildBar.transform.SetParent(header.transform, false);
            header.ShildNumber = Add<UICounter>(header.SheildBar.transform, "ShieldNumber");
            header.ShildNumber.gameObject.AddComponent<Text>();
            Hide(header.SheildBar);
            header.QuitObject = Label(header.transform, "Quit", "Quit");

            var perkWindow = gui.PerkWindow = Add<GUIPauseWindow>(c, "PerkWindow");
            perkWindow.CanvasGroup = perkWindow.gameObject.AddComponent<CanvasGroup>();
            perkWindow.CanvasGroup.alpha = 0f;
            perkWindow.RefilEnergy = new GameObject("RefilEnergy");
            perkWindow.RefilEnergy.transform.SetParent(perkWindow.transform, false);
            perkWindow.RefilEnergy.AddComponent<Animator>();
            perkWindow.RefilGem = Add<Text>(perkWindow.RefilEnergy.transform, "RefilGem"); // the refill button's gem price
            // One button per perk slot, in slot order.
            var perkButtons = Add<GUIPerkManager>(perkWindow.transform, "GUIPerkManager");
            for (int i = 0; i < PerkSlotManager.Instance.Slots.Length; i++)
                Add<GUIPerkButton>(perkButtons.transform, "PerkButton" + i);

            var target = gui.Target = Add<GUITarget>(c, "Target");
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
            effects.BloodScreenEffect = Flash(fx, "BloodScreen"); effects.FreezePerkEffect = Flash(fx, "FreezePerk");
            effects.AtomicBomb = Flash(fx, "AtomicBomb"); effects.FireRateBoost = Flash(fx, "FireRateBoost");
            effects.PowerBoost = Flash(fx, "PowerBoost"); effects.GoldBoost = Flash(fx, "GoldBoost"); effects.Heal = Flash(fx, "Heal");
            effects.BossIncoming = Flash(fx, "BossIncoming"); effects.NearExplotion = Flash(fx, "NearExplotion");
            effects.AcidRain = Flash(fx, "AcidRain"); effects.AddShiled = Flash(fx, "AddShield"); effects.EMPPerk = Flash(fx, "EMPPerk");
            effects.BossReach = Flash(fx, "BossReach");
            var reached = effects.BossReach.gameObject.AddComponent<GUIBossReached>();
            reached.EnDialoge = Label(effects.BossReach.transform, "EnDialoge", "The enemy boss reached our base!").GetComponent<Text>();
            reached.FaDialoge = Label(effects.BossReach.transform, "FaDialoge", "رئیس دشمن به مقر ما رسید!").GetComponent<Text>();
            effects.CharacterIncoming = Flash(fx, "CharacterIncoming");
            var character = effects.CharacterIncoming.gameObject.AddComponent<CharacterIncoming>();
            character.Character = new GameObject("Character");
            character.Character.transform.SetParent(character.transform, false);
            character.Character.AddComponent<Animator>();

            // The windows that open over the battle.
            var end = gui.EndWindow = Hidden<GUIEndGameMenu>(c, "EndWindow");
            end.CoinText = Counter(end.transform, "CoinText", CurrencyType.Coin);
            end.GearText = Counter(end.transform, "StarText", CurrencyType.None);
            end.VictoryLayout = Label(end.transform, "VictoryLayout", "VICTORY");
            end.DefeatLayout = Label(end.transform, "DefeatLayout", "DEFEAT");
            end.VideoButton = Label(end.transform, "VideoButton", "x2 coins for a video");
            end.ContniueBotton = Label(end.transform, "ContinueButton", "CONTINUE");
            end.PromotionWindow = Hidden<UiPromotionWindow>(end.transform, "PromotionWindow");
            var last = gui.LastChnaceWindow = Hidden<GUILastChance>(c, "LastChanceWindow");
            Label(last.transform, "Title", "LAST CHANCE");
            last.LastChanceButton = Label(last.transform, "VideoButton", "Watch a video");

            // Last: its Start raises the Start state.
            var play = Add<GamePlayManager>(r, "GamePlayManager");
            play.ForGroundPos = foreground;
            play.BackGroundPos = background;

            Activate(root);
        }

        static Transform Point(Transform parent, string name, Vector3 position)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.transform.position = position;
            return go.transform;
        }

        static GameObject Hide(GameObject go)
        {
            sHidden.Add(go);
            return go;
        }

        static UICurrencyCounter Counter(Transform parent, string name, CurrencyType type)
        {
            var counter = Add<UICurrencyCounter>(parent, name);
            counter.type = type;
            counter.Canvas = counter.gameObject.AddComponent<CanvasGroup>();
            return counter;
        }

        /// <summary>A widget that shows a fixed text (a title, a button's caption).</summary>
        static GameObject Label(Transform parent, string name, string text)
        {
            var label = Add<Text>(parent, name);
            label.text = text;
            return label.gameObject;
        }

        /// <summary>A full-screen effect: faded out until it plays.</summary>
        static GUIEffect Flash(Transform parent, string name)
        {
            var effect = Add<GUIEffect>(parent, name);
            effect.gameObject.AddComponent<CanvasGroup>().alpha = 0f;
            return effect;
        }
    }
}
