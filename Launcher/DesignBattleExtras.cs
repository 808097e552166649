// The battle extras' design data, as the perk prefabs held it in Unity: the missile-rush perk's rocket
// (Design.Missile, a homing bullet).
using System;
using UnityEngine;

namespace Launcher
{
    public static partial class Design
    {
        static void BattlePerks(Transform perkManager)
        {
            var rush = perkManager.GetComponentInChildren<PerkMissleRush>(true);
            rush.RocketPrefab = Missile;
        }
    }
}
