/*
 * Serves as the scene's single access point for enemy indicators and floating damage numbers.
 * GiveMeAIndicator recycles an inactive indicator, or clones a new one under this object, and
 * binds it to an enemy. Indicators deactivate themselves when their enemy dies, which makes them
 * reusable again. Damage texts come from a Pool component created on first use, are tinted by
 * attack effect and go back through DamageTextBackToPull.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIEnemyIndicatorManager : MonoBehaviour
{
    private static GUIEnemyIndicatorManager mInstance;
    public GUIEnemyIndicator PointerPrefab;
    public GUIDamageText DamageTextPrefab;


    private List<GUIEnemyIndicator> mPointer = new List<GUIEnemyIndicator>();
    private Pool mDamageTextPool = null;
    /// <summary>
    /// Set in Awake, so it returns whichever instance woke last.
    /// </summary>
    public static GUIEnemyIndicatorManager Instance { get { return mInstance; } }

    void Awake()
    {
        mInstance = this;
    }

    private GUIEnemyIndicator AccuredIndicator()
    {
        GUIEnemyIndicator clone;
        // Reuses the first indicator whose own active flag is off. The list grows only when every
        // indicator is in use.
        foreach(var pointer in mPointer)
        {
            if(!pointer.gameObject.activeSelf)
            {
                return pointer;
            }
        }
        clone = Instantiate(PointerPrefab, transform);
        // Scale is reset after parenting so that clones keep unit scale under this transform.
        clone.transform.localScale = Vector3.one;
        mPointer.Add(clone);
        return clone;
    }

    public void GiveMeAIndicator(Enemy enemy)
    {
        AccuredIndicator().EnableIndicator(enemy);
    }

    public void ShowDamageText(Number damage, AttackEffect effect, Vector3 position)
    {
        if(mDamageTextPool == null)
        {
            mDamageTextPool = gameObject.AddComponent<Pool>();
            mDamageTextPool.SetData(DamageTextPrefab.gameObject);
        }

        GUIDamageText DamageTextClone = mDamageTextPool.New().GetComponent<GUIDamageText>();
        
      Color textColor = Color.white;
        // Bash is yellow, Emp magenta, Poison green and Freeze cyan. Nothing, and any other
        // effect, stays white.
        switch (effect)
        {
            case AttackEffect.Nothing:
                textColor = Color.white;
                break;
            case AttackEffect.Bash:
                textColor = Color.yellow;
                break;
            case AttackEffect.Emp:
                textColor = Color.magenta;
                break;
            case AttackEffect.Poison:
                textColor = Color.green;
                break;
            case AttackEffect.Freeze:
                textColor = Color.cyan;
                break;
            default:
                break;
        }


        // Example: a damage of 25 is shown as "-25".
        DamageTextClone.StartShow("-" + damage.ToString(), textColor, position);
    }

    public void DamageTextBackToPull(GUIDamageText damageText)
    {
        // Relies on the pool created in ShowDamageText, which is where every damage text handed
        // out here came from.
        mDamageTextPool.BackToPool(damageText.gameObject);
    }
}
