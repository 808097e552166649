/*
 * Binds the child perk buttons to the perk slots by position, button i to slot i. Every button is
 * refreshed whenever a perk is activated, deactivated or charged.
 */
using UnityEngine;

public class GUIPerkManager : MonoBehaviour
{
   
    GUIPerkButton[] mPerkButtons; 
    bool mHandlerAttached;

    void Start()
    {
        mPerkButtons = GetComponentsInChildren<GUIPerkButton>();

        // Requires at least as many child buttons as there are slots.
        for (int i = 0; i < PerkSlotManager.Instance.Slots.Length; i++)
        {
            mPerkButtons[i].SetData(PerkSlotManager.Instance.Slots[i]);
        }
        
        PerkManager.Instance.OnActivated += Refresh;
        PerkManager.Instance.OnDeActivated += Refresh;
        PerkManager.Instance.OnCharged += Refresh;
        mHandlerAttached = true;
    }

    /// <summary>
    /// Ignores which perk changed and redraws every button.
    /// </summary>
    private void Refresh(Perk perk)
    {
        foreach(var button in mPerkButtons)
        {
            button.RefreshData();
        }
    }

    void OnDestroy()
    {
        // Skips unsubscribing if Start never ran.
        if(mHandlerAttached)
        {
            PerkManager.Instance.OnActivated -= Refresh;
            PerkManager.Instance.OnDeActivated -= Refresh;
            PerkManager.Instance.OnCharged -= Refresh;
        }
    }

}
