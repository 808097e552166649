/*
 * Spawns pooled pickup items that fly from a point to the matching counter and credit the reward
 * as each one arrives. DropCurrencys splits a reward across several items. GetItem draws instances
 * from one Pool per prefab name, created on first use, and BackToPool returns them by matching
 * instance names. FinalTransform and DropItem map a reward type to its destination and prefab.
 * RewardsClaimAction credits the player, the in-game coin total or energy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Pairs a prefab name with the Pool that serves it.
/// </summary>
public class DropControler {

    public string Name;
    public Pool ItemPool;
    public DropControler(UIDropItem item, Pool pool, string name) {
        Name = name;
        ItemPool = pool;
        mItem = item;
    }

    UIDropItem mItem;


}

public class UIItemDropedManager : MonoBehaviour {

    static UIItemDropedManager mInstance;
    List<DropControler> mControlers = new List<DropControler>();

    public UIDropItem CoinDrop;
    public UIDropItem GemDrop;
    public UIDropItem StarDrop;
    public UIDropItem EnergyDrop;

    public static UIItemDropedManager Instance { get { return mInstance; } }

    private void Awake() {
        // The last instance to wake becomes the one Instance returns.
        mInstance = this;
    }

    public void DropCurrencys(Vector3 dropPos, RewardType type, int worth, Number number) {
        if (type == RewardType.Coin) {
            StartCoroutine(DropingCoins(dropPos, number));
        }
        else {
            StartCoroutine(DropingCurrencies(dropPos, worth, type));
        }
    }
    System.Collections.IEnumerator DropingCurrencies(Vector3 dropPos, int worth, RewardType type) {
        // At most five items drop; all but the last carry 1 each and the last carries the rest.
        // Worth 8 gives 1, 1, 1, 1, 4, worth 3 gives 1, 1, 1, and worth 0 drops nothing.
        var counter = worth > 5 ? 5 : worth;
        int clamedWorth = 0;
        for (int i = 0; i < counter; i++) {
            // The first item lands exactly on dropPos; the others scatter up to 20 units each way.
            var diserablePosition = dropPos + (i == 0 ? Vector3.zero : new Vector3(UnityEngine.Random.Range(-20f, 20f), UnityEngine.Random.Range(-20f, 20f)));
            var amount = i < counter - 1 ? 1 : worth - clamedWorth;
            // amount is declared inside the loop, so each callback captures its own value.
            var dropItem = DropItem(DropItem(type), diserablePosition, FinalTransform(type).position, () => RewardsClaimAction(type, amount, 0));
            // Later items wait less: with 5 items the waits are 0.3, 0.24, 0.18, 0.12 and 0.06 s,
            // so with the 0.05 s spawn gap they set off at nearly the same time. This is assigned
            // after Drop, but Collect reads it only after its fade-in yields.
            dropItem.WaitTime = 0.3f / counter * (counter - i);
            clamedWorth++;
            yield return new WaitForSecondsRealtime(0.05f);
        }
    }

    System.Collections.IEnumerator DropingCoins(Vector3 dropPos, Number number) {
        // One coin drops in the game scene, otherwise five. The last coin carries number minus the
        // others, so 100 gives 1, 1, 1, 1, 96; a single coin carries the whole amount.
        var counter = Scenes.Game.IsActive() ? 1 : 5;
        Number clamedWorth = 0;
        for (int i = 0; i < counter; i++) {
            var diserablePosition = dropPos + (i == 0 ? Vector3.zero : new Vector3(UnityEngine.Random.Range(-20f, 20f), UnityEngine.Random.Range(-20f, 20f)));
            var amount = i < counter - 1 ? 1 : (number - clamedWorth);
            var coin = DropItem(DropItem(RewardType.Coin), diserablePosition, FinalTransform(RewardType.Coin).position, () => RewardsClaimAction(RewardType.Coin, 0, amount));
            coin.WaitTime = 0.3f / counter * (counter - i);
            clamedWorth++;
            yield return new WaitForSecondsRealtime(0.05f);
        }
    }

    public UIDropItem DropItem(UIDropItem item, Vector3 dropPosition, Vector3 destination, System.Action action) {
        var dropItem = GetItem(item);
        dropItem.Drop(dropPosition, destination, action);
        return dropItem;
    }

    public void BackToPool(UIDropItem item) {
        foreach (var control in mControlers) {
            // Instances are matched by the prefab name plus the "(Clone)" suffix that Unity's
            // Instantiate adds.
            if (item.name == control.Name + "(Clone)") {
                control.ItemPool.BackToPool(item.gameObject);
            }
        }
    }

    UIDropItem GetItem(UIDropItem item) {
        foreach (var control in mControlers) {
            if (control.Name == item.name) {
                return control.ItemPool.New().GetComponent<UIDropItem>();
            }
        }
        // The first request for a prefab adds a new Pool component on this object and registers it
        // under the prefab's name.
        DropControler controler = new DropControler(item, gameObject.AddComponent<Pool>(), item.gameObject.name);
        controler.ItemPool.SetData(item.gameObject);
        mControlers.Add(controler);
        return controler.ItemPool.New().GetComponent<UIDropItem>();
    }

    Transform FinalTransform(RewardType type) {
        switch (type) {
            // Unlisted types fall through to the coin case.
            default:
            case RewardType.Coin:
                // Coins and gems fly to the in-game header counters when the game scene is active,
                // otherwise to the menu counters. Stars and energy always target the menu.
                return Scenes.Game.IsActive() ? GUIManager.Instance.Header.CoinCounter.transform : MUIManager.Instance.CoinCounter.transform;
            case RewardType.Gem:
                return Scenes.Game.IsActive() ? GUIManager.Instance.Header.GemCounter.transform : MUIManager.Instance.GemCounter.transform;
            case RewardType.Star:
                return MUIManager.Instance.LevelBar.transform;
            case RewardType.Energy:
                return MUIManager.Instance.EnergyBar.transform;
        }
    }
    UIDropItem DropItem(RewardType type) {
        switch (type) {
            default:
            case RewardType.Coin:
                return CoinDrop;
            case RewardType.Gem:
                return GemDrop;
            case RewardType.Star:
                return StarDrop;
            case RewardType.Energy:
                return EnergyDrop;
        }
    }

    /// <summary>
    /// Coins use numberWorth and the other types use intWorth; the callers pass 0 for the one not
    /// used.
    /// </summary>
    void RewardsClaimAction(RewardType type, int intWorth, Number numberWorth) {
        switch (type) {
            case RewardType.Coin:
                if (Scenes.Game.IsActive())
                    GamePlayManager.Instance.AddCoin(numberWorth);
                else
                    Player.AddCredit(Currency.CoinSack(numberWorth));
                break;
            case RewardType.Gem:
                Player.AddCredit(Currency.GemSack(intWorth));
                break;
            case RewardType.Star:
                Player.AddStars(intWorth);
                break;
            case RewardType.Energy:
                EnergyManager.Instance.AddEnergy(intWorth);
                break;
            default:
                break;
        }
    }
}
