/*
 * Window that shows a reward bag of gems, energy and possibly a common loot box, and grants it
 * once when Claim is pressed. Open fills the labels and picks the description for the current
 * language. The claim coroutine adds gems, waits, then adds energy. It then either opens a common
 * loot box after a longer pause or waits a second, and finally closes the window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MUIBackReward : UIWindow
{
    public Text GemAmount;
    public Text EnergyAmount;
    public GameObject ClaimButtom;
    public GameObject LootBox;
    public GameObject GemObject;
    public GameObject EnergyObject;
    public Text EnDescrition, FaDescrition;

    RewardsBag mRewards;
    bool isClaimed;
    public void Open(RewardsBag reward)
    {
        OpenWindow();
        mRewards = reward;
        LootBox.SetActive(mRewards.GetAReward(RewardType.CommonLoot) > 0);
        EnergyAmount.text = ((int)(double)mRewards.GetAReward(RewardType.Energy)).ToString();
        GemAmount.text = ((int)(double)mRewards.GetAReward(RewardType.Gem)).ToString();
        var lang = Setting.Instance.CurrentLanguage;
        EnDescrition.gameObject.SetActive(lang == Language.En);
        FaDescrition.gameObject.SetActive(lang == Language.Fa);
    }

    public void Claim_OnClick()
    {
        // Stops repeat taps from starting the claim coroutine a second time.
        if(isClaimed) { return; }
        
        isClaimed = true;
        Analytics.SetDesignEvent("Get_Back_Reward");
        ClaimButtom.SetActive(false);
        StartCoroutine(Claiming());
    }

    IEnumerator Claiming()
    {
        Player.AddGem(Currency.GemSack((int)(double)mRewards.GetAReward(RewardType.Gem)), GemObject.transform.position);
        yield return new WaitForSeconds(1f);
        EnergyManager.Instance.AddEnergy((int)(double)mRewards.GetAReward(RewardType.Energy), EnergyObject.transform.position);
        // A loot box is granted when the amount is above zero, the same test Open uses to show it.
        if (mRewards.GetAReward(RewardType.CommonLoot) > 0)
        {
            yield return new WaitForSeconds(1.5f);
            LootBoxManager.Instance.CreateNew(lootBoxType.Common);
        }
        else
        {
            yield return new WaitForSeconds(1f);
        }
        CloseWindow();
    }
}
