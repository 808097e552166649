/*
 * Serializable shop entry, bought with gems, that gives coins or a loot box depending on its type.
 * ShopManager.Start runs SetData on each entry, which stores Cost through SecureInt.Encrypt.
 * GetCost, and through it Buy, reads the cost back through Decrypt. A successful Buy claims the
 * reward and then has ShopManager raise its purchase event.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;

[Serializable]
public class ShopContent 
{
    public Sprite Icone;
    public int Cost;
    public ShopContentType type;
    public int CoinMultiplier;

   

    public void Buy()
    {
        // Nothing is claimed or announced unless Player.Pay reports success.
        if (Player.Pay(Currency.GemSack(GetCost())))
        {
            Claim();
      
            
            ShopManager.Instance.BuyShopContent(this);
        }
    }


    public void Claim()
    {
        switch (type)
        {
            case ShopContentType.Coin:
                // The coin reward scales with the current stage, so a multiplier of 5 at StageGold
                // 200 gives 1000 coins.
                Player.AddCredit(Currency.CoinSack((CoinMultiplier * GameManager.Instance.CurrentStage.StageGold)));
                break;
            // Each box type adds one box of the matching loot type.
            case ShopContentType.CommonBox:
                LootBoxManager.Instance.CreateNew(lootBoxType.Common);
                break;
            case ShopContentType.RareBox:
                LootBoxManager.Instance.CreateNew(lootBoxType.Rare);
                break;
            case ShopContentType.EpicBox:
                LootBoxManager.Instance.CreateNew(lootBoxType.Epic);
                break;
            case ShopContentType.LegendryBox:
                LootBoxManager.Instance.CreateNew(lootBoxType.Legendry);
                break;
        }
    }

    /// <summary>
    /// Reads FinalCardNumber from the first box in LootBoxManager.Boxes with the matching loot
    /// type; Coin and any other type return 0.
    /// </summary>
    public int CardAmount()
    {
        switch (type)
        {
            case ShopContentType.CommonBox:
                return LootBoxManager.Instance.Boxes.FirstOrDefault(x => x.TypeOfBox == lootBoxType.Common).LootBoxInfo.FinalCardNumber;
            case ShopContentType.RareBox:
                return LootBoxManager.Instance.Boxes.FirstOrDefault(x => x.TypeOfBox == lootBoxType.Rare).LootBoxInfo.FinalCardNumber;
            case ShopContentType.EpicBox:
                return LootBoxManager.Instance.Boxes.FirstOrDefault(x => x.TypeOfBox == lootBoxType.Epic).LootBoxInfo.FinalCardNumber;
            case ShopContentType.LegendryBox:
                return LootBoxManager.Instance.Boxes.FirstOrDefault(x => x.TypeOfBox == lootBoxType.Legendry).LootBoxInfo.FinalCardNumber;
        }

        return 0;
    }

   public string Title()
    {
        switch (type)
        {
            case ShopContentType.Coin:
                // Shows, as text, the same coin amount that Claim would grant.
                return  Currency.CoinSack((GameManager.Instance.CurrentStage.StageGold) * CoinMultiplier).Coins.ToString();
            case ShopContentType.CommonBox:
                // Any language other than En gets the Farsi title.
                return Setting.Instance.CurrentLanguage != Language.En ? "جعبه معمولی" : "Common Chest";
            case ShopContentType.RareBox:
                return Setting.Instance.CurrentLanguage != Language.En ? "جعبه  کم یاب" : "Rare Chest";
            case ShopContentType.EpicBox:
                return Setting.Instance.CurrentLanguage != Language.En ? "جعبه نایاب" : "Epic Chest";
            case ShopContentType.LegendryBox:
                return Setting.Instance.CurrentLanguage != Language.En ? "جعبه افسانه اي" : "Legendry Chest";


        }

        return "";
    }

    public int GetCost()
    {
        return SecureInt.Decrypt(Cost);
    }

    /// <summary>
    /// Replaces Cost with its SecureInt.Encrypt result, and GetCost expects Cost in that form.
    /// </summary>
    public void SetData()
    {
        Cost = SecureInt.Encrypt(Cost);
    }
   
}
