/*
 * Gives each GunType a shown name in English or Persian, picked from the current language setting
 * on each call. Name is an extension method, so callers write type.Name(). The two static
 * dictionaries are filled once, when the class is first used, and are only read after that.
 */
using System.Collections.Generic;

/// <summary>
/// Gun names by display language. Every GunType must have a key in both tables, or Name throws.
/// </summary>
public static class GunDataExtention
{
    /// <summary>
    /// The language is read from Setting.Instance on every call, so a language switch shows up on
    /// the next call with nothing rebuilt; Setting.Instance must already exist when this runs.
    /// </summary>
    public static string Name(this GunType self)
    {
        // Any language other than English uses the Persian table.
        return Setting.Instance.CurrentLanguage == Language.En ? NameEn[self] : NameFA[self];
    }

    /// <summary>
    /// GunType.None has an entry too, so the empty slot still gets a shown name; this table and
    /// NameFA hold the same 19 keys.
    /// </summary>
    private static Dictionary<GunType, string> NameEn = new Dictionary<GunType, string>()
    {
        { GunType.MG, "Machine Gun" },
        { GunType.AcidGun, "Acid Blaster" },
        { GunType.FreezeGun, "Freeze Ray" },
        { GunType.WaveGun, "Wave Cannon" },
        { GunType.TeslaTower, "Tesla Tower" },
        { GunType.BashBoltTower, "Bash Bolt" },
        { GunType.HandOfCyborg, "Cyborg Claw" },
        { GunType.HomingMissleLeft, "Homing Missle Left" },
        { GunType.HomingMissleRight, "Homing Missile Right" },
        { GunType.Sniper, "Sniper Rifle" },
        { GunType.None, "None" },
        { GunType.MiniGunner, "Mini Shooter" },
        { GunType.EMPGun, "EMP Generator" },
        { GunType.Cannon, "Old Cannon" },
        { GunType.GatlingGun, "Gatling Gun" },
        { GunType.Bazooka, "Bazooka" },
        { GunType.LaserGun, "Laser Gun" },
        { GunType.Grenadelauncher, "Grenade launcher" },
        { GunType.AntiAircraft, "Anti Aircraft" }
    };

    /// <summary>
    /// A new GunType needs a line here and one in NameEn; the keys are in the same order in both to
    /// make gaps easy to see.
    /// </summary>
    private static Dictionary<GunType, string> NameFA = new Dictionary<GunType, string>()
    {
        { GunType.MG, "مسلسل" },
        { GunType.AcidGun, "تفنگ اسيدي" },
        { GunType.FreezeGun, "اسلحه یخی" },
        { GunType.WaveGun, "تفنگ موجی" },
        { GunType.TeslaTower, "برج تسلا" },
        { GunType.BashBoltTower, "صاعقه گیج کننده" },
        { GunType.HandOfCyborg, "دست سایبرگ" },
        { GunType.HomingMissleLeft, "موشک سمت چپ" },
        { GunType.HomingMissleRight, "موشک سمت راست" },
        { GunType.Sniper, "تک تیر انداز" },
        { GunType.None, "هیچ" },
        { GunType.MiniGunner, "مسلسل اتوماتیک" },
        { GunType.EMPGun, "تفنگ از کار انداز" },
        { GunType.Cannon, "توپ جنگی" },
        { GunType.GatlingGun, "تیر بار" },
        { GunType.Bazooka, "بازوکا" },
        { GunType.LaserGun, "تفنگ لیزري" },
        { GunType.Grenadelauncher, "نارنجک انداز" },
        { GunType.AntiAircraft, "پدافند" }
    };
}
