/*
 * Maps each perk type to its display name and description in English or Persian. Four static
 * dictionaries hold the text, keyed by PerksType. Name picks the language from the global Setting
 * on each call, while Description takes the language as an argument. A PerksType needs an entry in
 * all four dictionaries: the indexer throws KeyNotFoundException for a missing key, and a repeated
 * key in an initializer throws when the class is first used.
 */
using System.Collections.Generic;

public static class PerkExtention
{
    /// <summary>
    /// Persian names. Name returns these for every language value other than Language.En.
    /// </summary>
    private static Dictionary<PerksType, string> NameFa = new Dictionary<PerksType, string>()
    {
        {PerksType.AtomeBomb, "بمب اتم"},
        {PerksType.FireRateBoost, "افزایش نرخ آتش"},
        {PerksType.FreezeEnemy, "فریز دشمنان"},
        {PerksType.GoldBoost, "افزایش سکه"},
        {PerksType.PowerBoost, "افزایش قدرت تفنگ ها"},
        {PerksType.Health, "کمک هاي اولیه"},
        {PerksType.AcidRain,"باران اسیدي" },
        {PerksType.AddShield,"سپر دفاعی اضافه" },
        {PerksType.MisslesRush,"هجوم موشکی" },
        {PerksType.Emp,"بمب مغناطیسی" }
    };

    /// <summary>
    /// English names, chosen by Name when the current setting is Language.En.
    /// </summary>
    private static Dictionary<PerksType, string> NameEn = new Dictionary<PerksType, string>()
    {
        {PerksType.AtomeBomb, "Atomic Bomb"},
        {PerksType.FireRateBoost, "More Fire Rate"},
        {PerksType.FreezeEnemy, "Freeze All"},
        {PerksType.GoldBoost, "More Gold"},
        {PerksType.PowerBoost, "More Damage"},
        {PerksType.Health, "Health Pack"},
        {PerksType.AcidRain,"Acid Rain" },
        {PerksType.AddShield, "Add Sheild"},
        {PerksType.MisslesRush, "Missles Rush"},
        {PerksType.Emp, "EMP"}
    };

    /// <summary>
    /// English descriptions, read by Description when it is passed Language.En. The entry order
    /// differs from the Persian table, which has no effect on lookups.
    /// </summary>
    private static Dictionary<PerksType, string> DescriptionEn = new Dictionary<PerksType, string>()
    {
        {PerksType.AtomeBomb, "launch an atomic bomb to destroy enemies"},
        {PerksType.FireRateBoost, "Temporarily increases your rate of fire"},
        {PerksType.FreezeEnemy, "Temporarily freezes all enemies"},
        {PerksType.GoldBoost, "Temporarily earn double gold from destroyed enemies"},
        {PerksType.PowerBoost, "Temporarily increases firepower of all guns"},
        {PerksType.Health, "Temporarily heal your hitpoint"},
        {PerksType.AcidRain,"Temporarily make an acid rain that slow the enemy"},
        {PerksType.AddShield, "Temporarily add some sheild to your base"},
        {PerksType.MisslesRush,"launch some deadly missles on some enemies "},
        {PerksType.Emp,"Temporarily disable enemies guns and slow them" }
    };

    /// <summary>
    /// Persian descriptions. Description falls back to these for any language other than En, so a
    /// third Language value would also get Persian text.
    /// </summary>
    private static Dictionary<PerksType, string> DescriptionFa = new Dictionary<PerksType, string>()
    {
        {PerksType.AtomeBomb, "بمب اتم بر سر دشمنان مي اندازید، با ارتقا آن قدرتش بيشتر مي شود."},
        {PerksType.FreezeEnemy, "براي مدتي تمامي دشمنان را فريز میکند و متوقفشان مي کند، با ارتقا آن زمانش بیشتر مي شود."},
        {PerksType.GoldBoost, "براي مدتي  ميزان سکه بدست امده از دشمنان را دو برابر ميکند، با ارتقا آن زمانش بيشتر مي شود."},
        {PerksType.FireRateBoost, "براي مدتي نرخ آتش تمامي تفنگها را افزایش ميدهد، با ارتقا آن قدرتش بيشتر مي شود."},
        {PerksType.PowerBoost, "براي مدتي قدرت تمامي اسلحه ها بيشتر مي شود، با ارتقا آن قدرتش بيشتر مي شود."},
        {PerksType.Health, "سلامت مقر را بازیابی میکند، با ارتقا آن قدرتش بيشتر مي شود."},
        {PerksType.AcidRain, "باران اسیدي بر سر دشمنان مي باردکه سرعت آنها را کاهش مي دهد، با ارتقا آن زمانش بيشتر مي شود."},
        {PerksType.AddShield, "چند سپر دفایی به شما اضافه مي کند و چندین ضربه را دفع مي کند"},
        {PerksType.MisslesRush,"موشک هایی نابودگر به تعدادي از دشمنان شلیک مي کند" },
        {PerksType.Emp, "براي مدتي اسلحه دشمنان را از کار می اندازد و سرعتشان را کم مي کند"}
    };


    /// <summary>
    /// The language is read from Setting.Instance on every call, so a language change shows up on
    /// the next call without caching. Setting.Instance must already exist when this runs.
    /// </summary>
    public static string Name(this PerksType self)
    {
        if (Setting.Instance.CurrentLanguage == Language.En)
            return NameEn[self];
        else return NameFa[self];
    }

    /// <summary>
    /// Unlike Name, this ignores the global setting and uses only the language the caller passes.
    /// </summary>
    public static string Description(this PerksType self, Language language)
    {
        if (language == Language.En)
            return DescriptionEn[self];
        else return DescriptionFa[self];
    }

}
