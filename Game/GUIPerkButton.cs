/*
 * Drives one perk slot button. SetData binds the slot, shows the lock layout and draws the button.
 * RefreshData is also called by the perk manager on perk events and toggles the price, count, icon
 * and disabled overlay from the slot's current perk. Update shows the remaining time of an
 * activated perk. OnClick charges and uses the perk, spending energy when no charge is left, and
 * then returns the game to Play.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIPerkButton : MonoBehaviour
{
    public GameObject Cost;
    public GameObject Count;
    public GameObject DisableObject;
    public Text Price;
    public Text PerkCount;
    public Text Time;
    public Image PerkIcon;
    public GameObject LockLayout;
    Button mButton;
    PerkSlot mPerkSlot;

    /// <summary>
    /// Read from the slot on each access, so the button follows whatever perk the slot holds at
    /// that moment.
    /// </summary>
    Perk mPerk { get { return mPerkSlot.PerkInSlot; } }
    public void SetData(PerkSlot perkSlot)
    {
        
        mPerkSlot = perkSlot;
        LockLayout.SetActive( mPerkSlot.Islocked);
        RefreshData();
    }

    private void Update()
    {
        if (mPerkSlot == null || mPerkSlot.Islocked || mPerk == null)
            return;
        if (mPerk.State == PerkState.Activated)
        {
                Time.text = MathHelper.GetTimeStringWithoutTicks(mPerk.RemainingTime);
        }        
    }

    public void OnClick()
    {
        if (mPerkSlot == null || mPerkSlot.Islocked)
        {
            Alert.Show("Unavailable", "در دسترس نیست", AlertType.Dialog);
            return;
        }
        // Clicking a perk that is already active does nothing, and the game state does not change.
        if (mPerk != null)            
        {   
            if (!mPerk.IsActive)
            {

                if (mPerk.ChargeCount == 0)
                {
                    // With no charges left, one charge is bought with energy. If spending the
                    // energy fails, the next check finds no charge and the perk is not used.
                    if (EnergyManager.Instance.UseEnergy(mPerk.GetEnergy()))
                    {
                        mPerk.Charge(1, true);
                    }                       
                }
                if (mPerk.ChargeCount > 0)
                {
                    mPerk.Use();
                }            
                // The game returns to Play whether or not the perk was used.
                GamePlayManager.Instance.ChangeGameState(GameState.Play);
            }
        }
        else
        {
            Alert.Show("Unavailable", "در دسترس نیست", AlertType.Dialog);
        }
    }

    public void RefreshData()
    {
        // A button without a slot (more buttons than slots) shows nothing.
        bool Visible = mPerkSlot != null && !(mPerkSlot.Islocked) && mPerk != null;
        if (Visible)
        {   
             Price.text = mPerk.GetEnergy().ToString();
             PerkIcon.sprite = mPerk.PerkSprite;
            PerkCount.text = mPerk.ChargeCount.ToString();
            DisableObject.SetActive(mPerk.IsActive);
        }
        // The count shows while charges remain, and the energy price shows when there are none. An
        // active perk shows neither. Visible is checked first, so mPerk is never read for an
        // unbound button.
        Count.SetActive(Visible && mPerk.ChargeCount > 0 && !mPerk.IsActive);
        Cost.SetActive(Visible && mPerk.ChargeCount == 0 && !mPerk.IsActive);
        PerkIcon.gameObject.SetActive(Visible);
    }
}
