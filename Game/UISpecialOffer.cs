/*
 * Fills an offer card with one content slot per reward, a plus sign between adjacent rewards, the
 * title and the price, and refreshes the countdown every frame once an offer is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISpecialOffer : MonoBehaviour
{
    public Text Title;
    public Text Timer;
    public Text Cost;
    public GameObject[] Pluses;
    SpeciallOfferIAP mOffer;
    UISpecialOfferContent[] mContents;
    public void SetData(SpeciallOfferIAP offer)
    {
        if (mContents == null)
            mContents = GetComponentsInChildren<UISpecialOfferContent>();
        for (int i = 0; i < mContents.Length; i++)
        {
            var show = i < offer.Rewards.Length;
            // Slots beyond the reward count are hidden and get no data.
            mContents[i].ShowAndSetData(show, show ? offer.Rewards[i] : null);
        }
        for (int i = 0; i < Pluses.Length; i++)
        {
            // With n rewards, the first n minus 1 plus signs show: 3 rewards light pluses 0 and 1.
            Pluses[i].SetActive(i < offer.Rewards.Length - 1);
        }
        mOffer = offer;
        Title.text = offer.Title;
        Cost.text = offer.CostText;
    }
    public void On_Click()
    {
        mOffer.Buy();
    }
    private void Update()
    {

        if (mOffer != null)
            Timer.text = MathHelper.GetTimeStringWithoutTicks((float)mOffer.RemainingTime());
    }
}
