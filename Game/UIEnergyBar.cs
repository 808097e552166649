/*
 * Shows energy as text and as a slider. The refill countdown is visible and updated each frame
 * only while energy is below the maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEnergyBar : MonoBehaviour {
    public Slider EnergySlider;
    public Text EnergyText;
    public Text RefilText;
    public Animator EnergyAlertAnimator;

    public void Refresh() {
        EnergyText.text = EnergyManager.Instance.CurrentEnergy + "/" + EnergyManager.Instance.MaxEnergy;
        // The float cast keeps the ratio fractional: 3 of 5 fills the slider to 0.6.
        EnergySlider.value = EnergyManager.Instance.CurrentEnergy / (float)EnergyManager.Instance.MaxEnergy;
        RefilText.gameObject.SetActive(EnergyManager.Instance.CurrentEnergy < EnergyManager.Instance.MaxEnergy);
    }

    void Update() {
        if (EnergyManager.Instance.CurrentEnergy < EnergyManager.Instance.MaxEnergy) {
            RefilText.text = MathHelper.GetTimeString(EnergyManager.Instance.RemainingTime);
        }
    }

    public void ShowAlert() {
        EnergyAlertAnimator.SetTrigger("Alert");
    }
    public void OnClick() {
        UIManager.Instance.OpenEnergyWindow();
    }
}
