/*
 * Wraps one shop item as the day's discounted deal, prices it in gems and records whether it has
 * been bought; Buy reports a purchase back to DailyDealManager.
 */
using UnityEngine;

public class DailyOffer {
    private DailyContentState mState = DailyContentState.Uncailmed;

    private ShopContent mShopItem;

    private float mOffemrAmount;


    public ShopContent ShopItem {
        get {
            return mShopItem;
        }
    }

    public float OfferAmount {
        get {
            return mOffemrAmount;
        }
    }

    public int RealCost {
        get {
            return mShopItem.GetCost();
        }
    }

    /// <summary>
    /// Truncates toward zero: cost 33 with a 0.3 discount gives 23.1, so 23 gems.
    /// </summary>
    public int OfferCost {
        get {
            return (int) (mShopItem.GetCost() * (1f - mOffemrAmount));
        }
    }

    public Sprite Icon {
        get {
            return mShopItem.Icone;
        }
    }


    public bool IsCoin {
        get {
            return mShopItem.type == ShopContentType.Coin;
        }
    }


    public string Title {
        get {
            return mShopItem.Title();
        }
    }

    public DailyContentState State {
        get {
            return mState;
        }

        set {
            mState = value;
        }
    }

    public DailyOffer(ShopContent content, float offer, DailyContentState state) {
        mShopItem = content;
        mOffemrAmount = offer;
        mState = state;
    }

    /// <summary>
    /// A claimed offer only shows an alert. Otherwise the state changes and the event fires only
    /// when Player.Pay succeeds, so a failed payment leaves the offer buyable.
    /// </summary>
    public void Buy() {
        if (mState == DailyContentState.Claimed) {
            Alert.Show("Already Bought", "قبلا خریداري شده", AlertType.Dialog);
            return;
        }
        if (Player.Pay(Currency.GemSack(OfferCost))) {
            mShopItem.Claim();
            mState = DailyContentState.Claimed;

            DailyDealManager.Instance.AOfferCalimed(this);
        }
    }
}
