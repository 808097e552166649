/*
 * Gives each enemy attack kind a display label in English or Persian, picked from the current
 * language setting each time Name is called.
 */
using System.Collections.Generic;

public static class EnemyTypeCanAttackExtention
{
    public static string Name(this EnemyTypeCanAttack self)
    {
        // Any language other than English uses the Persian table, and a value missing from the
        // chosen table throws KeyNotFoundException.
        return Setting.Instance.CurrentLanguage == Language.En ? NameEn[self] : NameFA[self];
    }

    private static Dictionary<EnemyTypeCanAttack, string> NameEn = new Dictionary<EnemyTypeCanAttack, string>()
    {
        { EnemyTypeCanAttack.Air, "Attack To Air Enemy Only" },
        { EnemyTypeCanAttack.Both, "Attack To Air And Land Enemy" },
        { EnemyTypeCanAttack.Land, "Attack To Land Enemy Only" },
    };

    private static Dictionary<EnemyTypeCanAttack, string> NameFA = new Dictionary<EnemyTypeCanAttack, string>()
    {
        { EnemyTypeCanAttack.Air, "فقط به دشمنان هوایی شلیک میکند" },
        { EnemyTypeCanAttack.Both, "به دشمنان هوایی و زمینی شلیک میکند" },
        { EnemyTypeCanAttack.Land, "فقط به دشمنان زمینی شلیک میکند" }
    };
}
