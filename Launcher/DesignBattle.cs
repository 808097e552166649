// The battle's design data, as the Game scene, the gun rig and the prefabs held it in Unity: the world
// layout, the enemies (movement, armour and attack data, the armoured carrier, the boss), their rockets,
// the guns' bullets, the effects, the crate and the map of ten stages.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Launcher.SceneBuilders;

namespace Launcher
{
    public static partial class Design
    {
        // ---- world layout (metres) ----
        // The base line is z = 0 (EnemyBullet.BaseDistance); the gun and its camera stand behind it and look down +z.
        // Enemies come from z = 50 down the z axis and stop at their attack zone: z = 12 on the ground, z = 20 in the air.
        // Spawn points lie near the line of sight, so the crosshair at the screen's centre finds what comes.
        public static readonly Vector3 GunPosition = new Vector3(0, 2, -8.5f);
        public static readonly int[] AttackZones = { 12, 20 };
        public static readonly Vector3[] SpawnPositions = { new Vector3(-2, 0, 50), new Vector3(2, 0, 50) };
        public static readonly Vector3 BossSpawnPosition = new Vector3(0, 0, 60);
        public static readonly Vector3[] RunAwayPositions = { new Vector3(-3, 0, 40), new Vector3(3, 0, 40) };
        /// <summary>The crosshair's screen point: the centre of the 1080x1920 screen.</summary>
        public static readonly Vector3 Crosshair = new Vector3(540, 960, 0);
        /// <summary>The drag that turns the main gun fully: pitch (x) and yaw (y) in degrees.</summary>
        public static readonly Vector2 MaxGunRotation = new Vector2(40, 60);

        // ---- battle prefabs (created by CreatePrefabs, once per boot) ----
        public static Enemy Jeep, Tank, Helicopter;
        public static ArmouredCarrier Carrier;
        public static Boss TankBoss;
        public static EnemyBullet Rocket, Shell;
        public static BackGround DesertBack;
        public static GameObject DesertFront;
        public static Crate CratePrefab;
        /// <summary>The bullet of each gun type, and a homing missile (the missile-rush perk's).</summary>
        public static readonly Dictionary<GunType, Bullet> GunBullets = new Dictionary<GunType, Bullet>();
        public static Bullet Missile;
        public static ParticleFX GroundDecal, WaterExplotion, AtomicBombFx, BangEffect, BossExplotion, BigExplosion, NormalExplosion,
            SmallExplotion, AcidRainFx, EmpFx, MuzzleFlash, SpawnSmoke, BulletHit;
        public static Explotion AreaExplosion;
        public static GUIEnemyIndicator EnemyPointer;
        public static GUIDamageText DamageText;
        public static GUIReward RewardPopup;
        public static GUIPerkAndAbilitySign PerkSign;

        static void BattlePrefabs()
        {
            GroundDecal = Effect<ParticleFX>("GroundDecal", 3f); WaterExplotion = Effect<ParticleFX>("WaterExplotion", 1f);
            AtomicBombFx = Effect<ParticleFX>("AtomicBomb", 2f); BangEffect = Effect<ParticleFX>("BangEffect", 0.5f);
            BossExplotion = Effect<ParticleFX>("BossExplotion", 2f); BigExplosion = Effect<ParticleFX>("BigExplosion", 1f);
            NormalExplosion = Effect<ParticleFX>("NormalExplosion", 1f); SmallExplotion = Effect<ParticleFX>("SmallExplotion", 0.5f);
            AcidRainFx = Effect<ParticleFX>("AcidRain", 6f); EmpFx = Effect<ParticleFX>("EMP", 2f);
            MuzzleFlash = Effect<ParticleFX>("MuzzleFlash", 0.2f); SpawnSmoke = Effect<ParticleFX>("SpawnSmoke", 1f);
            BulletHit = Effect<ParticleFX>("BulletHit", 0.3f);
            // The area damage: a trigger sphere of radius 1 that SetData scales to the bullet's AOE.
            AreaExplosion = Effect<Explotion>("ExplotionRadios", 0.5f);
            var blast = AreaExplosion.gameObject.AddComponent<SphereCollider>();
            blast.radius = 1f;
            blast.isTrigger = true;

            // The guns' bullets: the main gun's follow its target; side guns' bullets are steered to the nearest enemy.
            GunBullets[GunType.MG] = NewBullet("MGBullet", BulletType.MainGun);
            GunBullets[GunType.MiniGunner] = NewBullet("MiniGunnerBullet", BulletType.Induction);
            GunBullets[GunType.AcidGun] = NewBullet("AcidBullet", BulletType.HitSeek);
            GunBullets[GunType.FreezeGun] = NewBullet("FreezeBullet", BulletType.Induction);
            GunBullets[GunType.AntiAircraft] = NewBullet("FlakShell", BulletType.HitSeek);
            GunBullets[GunType.TeslaTower] = NewBullet("TeslaBolt", BulletType.Induction);
            GunBullets[GunType.EMPGun] = NewBullet("EMPWave", BulletType.Wave);
            GunBullets[GunType.LaserGun] = NewBullet("LaserBeam", BulletType.PassedEnemy);
            Missile = NewBullet("Missile", BulletType.HitSeek);

            Rocket = NewEnemyBullet("Rocket", 8f);
            Shell = NewEnemyBullet("Shell", 20f);

            Jeep = NewEnemy<Enemy>("Jeep", EnemyType.jeep, EnemyArmorType.wick, EnemyMovementType.Grounded, 8, 2, 1f, 1f);
            Helicopter = NewEnemy<Enemy>("HeliCopter", EnemyType.HeliCopter, EnemyArmorType.Normal, EnemyMovementType.Arial, 6, 3, 1.5f, 5f);
            Tank = NewEnemy<Enemy>("Tank", EnemyType.Tank, EnemyArmorType.Heavy, EnemyMovementType.Grounded, 4, 6, 2f, 1f);

            // The armoured carrier: two doors, a gunner and a rocket launcher that come out of them.
            Carrier = NewEnemy<ArmouredCarrier>("ArmoredCar", EnemyType.ArmoredCar, EnemyArmorType.Heavy, EnemyMovementType.Grounded, 5, 4, 2f, 1f);
            Carrier.ShootingDistance = 35f;
            Carrier.gameObject.AddComponent<AudioSource>();
            Carrier.DoorsAnimator = new[] { -1, 1 }.Select(side => { var door = Add<Animator>(Carrier.transform, side < 0 ? "LeftDoor" : "RightDoor"); door.transform.localPosition = new Vector3(side, 1.5f, 0); return door; }).ToArray();
            Carrier.Poses = Carrier.DoorsAnimator.Select(door => Child(Carrier.transform, door.name + "Pose", door.transform.localPosition + Vector3.up)).ToArray();
            Carrier.Gunner = Add<Animator>(Carrier.transform, "Gunner").gameObject;
            Carrier.RocketLauncher = Add<Animator>(Carrier.transform, "RocketLauncher").gameObject;
            Carrier.GunRifeling = Child(Carrier.transform, "GunRifeling", new Vector3(0, 2, -2));
            Carrier.RocketRifeling = Child(Carrier.transform, "RocketRifeling", new Vector3(0, 3, -2));
            Carrier.GunEffect = MuzzleFlash;
            Carrier.RocketBullet = Rocket;
            Carrier.GunBullet = Shell;

            // The boss of the map: slow, heavy, and it sends a jeep out every two seconds.
            TankBoss = NewEnemy<Boss>("KingTank", EnemyType.KingTank, EnemyArmorType.Boss, EnemyMovementType.Grounded, 1.5f, 10, 2f, 2f);
            TankBoss.GetComponent<SphereCollider>().radius = 3f;
            TankBoss.SpawnEnemy = Jeep;
            TankBoss.SpawnRate = 0.5f;
            TankBoss.initializeType = EnemyInitializeType.Normal;
            TankBoss.SpawnTransform = Child(TankBoss.transform, "SpawnTransform", new Vector3(0, 0, -4));
            TankBoss.Effect = SpawnSmoke;

            DesertBack = Add<BackGround>(Prefabs, "Desert");
            DesertBack.Terrain = TerrainType.Land;
            DesertBack.FogDencity = 0.01f;
            DesertFront = Child(Prefabs, "DesertFront").gameObject;

            // The crate falls from 40 m at 4 m/s and is shot on the way down.
            CratePrefab = Add<Crate>(Prefabs, "Crate");
            CratePrefab.gameObject.tag = "Crate";
            CratePrefab.Speed = 4f;
            CratePrefab.CrateAnimator = CratePrefab.gameObject.AddComponent<Animator>();
            var box = CratePrefab.gameObject.AddComponent<SphereCollider>();
            box.radius = 1.5f;
            CratePrefab.DetectioCollider = box;

            EnemyPointer = Add<GUIEnemyIndicator>(Prefabs, "EnemyPointer");
            DamageText = Add<GUIDamageText>(Prefabs, "DamageText");
            DamageText.gameObject.AddComponent<Text>();
            RewardPopup = Add<GUIReward>(Prefabs, "RewardPopup");
            RewardPopup.gameObject.AddComponent<CanvasGroup>();
            PerkSign = Add<GUIPerkAndAbilitySign>(Prefabs, "PerkSign");
            PerkSign.gameObject.AddComponent<CanvasGroup>();
        }

        static T Effect<T>(string name, float time) where T : ParticleFX
        {
            var fx = Add<T>(Prefabs, name);
            fx.Time = time;
            return fx;
        }

        static Bullet NewBullet(string name, BulletType type)
        {
            var bullet = Add<Bullet>(Prefabs, name);
            bullet.Type = type;
            bullet.HitFX = BulletHit;
            bullet.BulletObject = Child(bullet.transform, "Body").gameObject;
            var collider = bullet.gameObject.AddComponent<SphereCollider>();
            collider.radius = 0.5f;
            collider.isTrigger = true;
            return bullet;
        }

        static EnemyBullet NewEnemyBullet(string name, float speed)
        {
            var bullet = Add<EnemyBullet>(Prefabs, name);
            bullet.gameObject.tag = "EnemyRocket";
            bullet.gameObject.AddComponent<SphereCollider>().radius = 1f;
            bullet.Speed = speed;
            return bullet;
        }

        /// <summary>An enemy prefab: its body (collider, centre, pointer anchor) <paramref name="height"/> above its
        /// root; ground units wait at attack zone 0, air units at zone 1; ground units carry a parachute.</summary>
        static T NewEnemy<T>(string name, EnemyType type, EnemyArmorType armor, EnemyMovementType movement, float speed, double damage, float interval, float height) where T : Enemy
        {
            var enemy = Add<T>(Prefabs, name);
            enemy.gameObject.tag = "Enemy";
            var body = new Vector3(0, height, 0);
            var collider = enemy.gameObject.AddComponent<SphereCollider>();
            collider.radius = 2f;
            collider.center = body;
            enemy.EnemyType = type;
            enemy.ArmorType = armor;
            enemy.MovementType = movement;
            enemy.Speed = speed;
            enemy.AttackZoneIndex = movement == EnemyMovementType.Arial ? 1 : 0;
            enemy.CenterOffset = body;
            enemy.Damage = damage;
            enemy.AttackInterval = interval;
            enemy.IndictorTransform = Child(enemy.transform, "Indicator", body + Vector3.up * 2);
            if (movement == EnemyMovementType.Grounded)
            {
                var parachute = Add<Parachute>(enemy.transform, "Parachute");
                parachute.gameObject.AddComponent<Animator>();
                parachute.gameObject.SetActive(false);
            }
            return enemy;
        }

        /// <summary>The gun rig: the moveable gun behind the base, with the camera and the aim target turning with it.</summary>
        static void GunRig(GunManager manager)
        {
            var moveable = manager.MoveAbleGun.transform;
            moveable.position = GunPosition;
            manager.GunCamera = Add<Camera>(moveable, "GunCamera");
            manager.Target = Child(moveable, "Target", new Vector3(0, 0, 200));
        }

        static readonly (GunType type, Vector3 position, float aoe)[] GunPlaces =
        {
            (GunType.MG, new Vector3(0, -0.5f, 1), 0), // under the moveable gun
            (GunType.MiniGunner, new Vector3(-3, 1, -7), 0), (GunType.AcidGun, new Vector3(3, 1, -7), 0),
            (GunType.FreezeGun, new Vector3(-5, 1, -7), 0), (GunType.AntiAircraft, new Vector3(5, 1, -7), 4f),
            (GunType.TeslaTower, new Vector3(-7, 1, -7), 0), (GunType.EMPGun, new Vector3(7, 1, -7), 0),
            (GunType.LaserGun, new Vector3(0, 4, -7), 0),
        };

        /// <summary>Each gun's place, its rifling and its bullet; the anti-aircraft gun's shells burst over an area.</summary>
        static void BattleGun(Gun gun)
        {
            var place = GunPlaces.First(p => p.type == gun.typeOfGun);
            gun.transform.localPosition = place.position;
            gun.Rifling = Child(gun.transform, "Rifling", new Vector3(0, 0.5f, 1));
            gun.BulletPrfab = GunBullets[gun.typeOfGun];
            gun.GunProperty.AOE = place.aoe;
        }

        /// <summary>The effects the FxManager pools.</summary>
        public static void Effects(FxManager fx)
        {
            fx.GroundDecal = GroundDecal; fx.WaterExplotion = WaterExplotion; fx.AtomicBomb = AtomicBombFx; fx.BangEffect = BangEffect;
            fx.BossExplotion = BossExplotion; fx.BigExplosion = BigExplosion; fx.NormalExplosion = NormalExplosion;
            fx.SmallExplotion = SmallExplotion; fx.AcidRain = AcidRainFx; fx.ExplotionRadios = AreaExplosion; fx.EMP = EmpFx;
        }

        /// <summary>The enemies, backgrounds and maps: one map of ten stages (stage n uses StagesData[(n - 1) % 10]), maps cycle every ten stages.
        /// Stages 1-3 bring jeeps, 4-6 helicopters too, 7-10 tanks and armoured carriers too; stage 10 adds the boss.</summary>
        public static void Maps(MapsData maps)
        {
            maps.Enemies = new Enemy[] { Jeep, Helicopter, Tank, Carrier, TankBoss };
            maps.BackGrounds = new[] { DesertBack };
            maps.Forgrounds = new[] { DesertFront };
            var stages = Enumerable.Range(1, 10).Select(stage => new StageInfo(
                stage <= 3 ? new[] { Jeep } :
                stage <= 6 ? new[] { Jeep, Helicopter } :
                new[] { Jeep, Helicopter, Tank, Carrier })).ToArray();
            maps.Maps = new[] { new Map(TankBoss, DesertBack, DesertFront, stages) };
        }
    }
}
