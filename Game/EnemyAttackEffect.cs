using System.Collections.Generic;

/// <summary>
/// Keeps the enemies an EMP has hit, so that enemy weapons (ArmouredCarrier) can hold fire while
/// any EMP is in effect. An enemy stops counting when its EMP runs out, it dies or it is destroyed.
/// </summary>
public static class EnemyAttackEffect
{
    static List<Enemy> mEmpEnemies = new List<Enemy>();

    public static void Register(Enemy enemy)
    {
        if (!mEmpEnemies.Contains(enemy))
            mEmpEnemies.Add(enemy);
    }

    public static bool IsAnyEmpAvailable()
    {
        mEmpEnemies.RemoveAll(x => x == null || !x.UnderEmp);
        return mEmpEnemies.Count > 0;
    }
}
