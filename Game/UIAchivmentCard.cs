/*
 * Card that shows one achievement, its current phase's progress and reward, and a star for each of
 * its three claimed phases. SetData sets the icon and title once, and Refresh recomputes the rest.
 * Refresh runs again after a claim, so the card then shows the next phase's state.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAchivmentCard : MonoBehaviour
{
    public Image Icon;
    public Text TitleText, DescriptionText, RewardText, ProgressNumber;
    public Slider ProgressSlider;
    public GameObject ClaimButton, CompleteLayout;
    public Transform GemPosition;
    public GameObject[] Stars;
    
    Achivment mAchivment;
    public Achivment Achivment { get { return mAchivment; } }

    public void Claim_OnClick()
    {
        mAchivment.Claim(GemPosition.transform.position);
        Refresh();
    }

    public void SetData(Achivment achivment)
    {
        mAchivment = achivment;
        Icon.sprite = achivment.Icon;
        TitleText.text = achivment.Name();
        Refresh();
    }

    void Refresh()
    {
        ProgressSlider.gameObject.SetActive(!mAchivment.CurrentPhase().Claimed);
        DescriptionText.text = mAchivment.Description();
        ProgressSlider.value = mAchivment.Progress;
        ProgressNumber.text = mAchivment.ProgressAmount;
        // The claim button appears only when the amount has reached the current phase's goal and
        // that phase is unclaimed; an amount of 10 with a goal of 10 shows it.
        ClaimButton.SetActive(mAchivment.CurrentPhase().GoalAmount <= mAchivment.Amount && !mAchivment.CurrentPhase().Claimed);
        CompleteLayout.SetActive(mAchivment.IsCompleted());
        Stars[0].SetActive(mAchivment.FirstPhase.Claimed);
        Stars[1].SetActive(mAchivment.SecondPhase.Claimed);
        Stars[2].SetActive(mAchivment.ThirdPhase.Claimed);
        RewardText.text = mAchivment.CurrentPhase().RewardAmount.ToString();
    }
}
