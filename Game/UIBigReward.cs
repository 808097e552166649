/*
 * Shows reward popups one at a time from a queue. ShowReward enables input on the canvas group,
 * queues the reward, and starts ShowNext if no popup is showing. ShowNext fades in, holds, fades
 * out, then starts the next entry, or disables input once the queue is empty. A level-up queues a
 * loot box popup that holds until the player clicks, and that click claims the box and ends the
 * hold.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIBigReward : MonoBehaviour
{
    private struct RewardInfo
    {
        public Number NumberAmount;
        public int IntAmount;
        public Sprite Icone;
        public bool IsLevelUp;
    }
    public Text AmountText;
    public Image RewardIcone;
    public GameObject CountLayout, LevelUpObject;
    public Text ExplainText;
    Queue<RewardInfo> mQueue = new Queue<RewardInfo>();
    CanvasGroup mCanvasGroup;
    /// <summary>
    /// mInProgress blocks a second ShowNext while one runs. mInitialized records that Start
    /// subscribed to level-ups, so OnDestroy unsubscribes only in that case.
    /// </summary>
    bool mInProgress, mIsSkipped, mLootBoxAvailable, mInitialized;

    public void ShowReward(Number numberAmount, int intAmount, Sprite image, bool isLevelUp = false)
    {
        mCanvasGroup.blocksRaycasts = mCanvasGroup.interactable = true;
        mQueue.Enqueue(new RewardInfo() { Icone = image, NumberAmount = numberAmount,IntAmount = intAmount, IsLevelUp = isLevelUp });
        CheckForNextReward();
    }

    IEnumerator ShowNext()
    {
        SoundManager.PlayReward();
        mIsSkipped = false;
        mInProgress = true;
        var timeElapesed = 0f;
        var info = mQueue.Dequeue();
        SetRewardInfo(info);

        // From alpha 0 this takes ten steps of 0.1, one every 0.05 real seconds, about half a
        // second.
        while (mCanvasGroup.alpha < 1)
        {
            mCanvasGroup.alpha += .1f;
            yield return new WaitForSecondsRealtime(.05f);
        }

        // A level-up popup with an unclaimed loot box stays until Reward_OnClick clears the flag
        // and sets the skip.
        while (!mIsSkipped && mLootBoxAvailable && info.IsLevelUp)
        {
            yield return new WaitForEndOfFrame();
        }

        // Holds for 3 seconds of Time.deltaTime, which follows the time scale, or until a click
        // skips it.
        while (!mIsSkipped && timeElapesed < 3)
        {
            timeElapesed += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        while (mCanvasGroup.alpha > 0)
        {
            mCanvasGroup.alpha -= .1f;
            yield return new WaitForFixedUpdate();
        }

        mInProgress = false;
        if (mQueue.Count <= 0)
        {
            mCanvasGroup.blocksRaycasts = mCanvasGroup.interactable = false;
        }
        else
            CheckForNextReward();
    }

    void SetRewardInfo(RewardInfo info)
    {
        // The count is hidden only when both amounts are 0, as for level-up popups. The text shows
        // NumberAmount unless it is 0, and then IntAmount.
        CountLayout.SetActive(info.IntAmount != 0 || info.NumberAmount != 0);
        LevelUpObject.SetActive(info.IsLevelUp);
        RewardIcone.sprite = info.Icone;
        AmountText.text = (info.NumberAmount == 0)? info.IntAmount.ToString() : info.NumberAmount.ToString();
        ExplainText.text = Setting.Instance.CurrentLanguage == Language.Fa ? string.Format("به سطح {0} رسيدي", LevelUpManager.Level) : string.Format("You Reached Level {0}", LevelUpManager.Level);
    }

    void CheckForNextReward()
    {
        if (!mInProgress && mQueue.Count > 0)
        {
            StartCoroutine(ShowNext());
        }
    }

    private void Start()
    {
        LevelUpManager.OnLevelUp += OnLevelUp;
        mCanvasGroup = GetComponent<CanvasGroup>();
        mCanvasGroup.blocksRaycasts = mCanvasGroup.interactable = false;
        mInitialized = true;
    }

    void OnLevelUp(lootBoxType type)
    {
        mLootBoxAvailable = true;
        ShowReward(0, 0, LootBoxManager.Instance.LootBoxIcon(type), true);
    }

    public void Reward_OnClick()
    {
        mLootBoxAvailable = false;
        AvailableLootBoxManager.Instance.Claim();
        mIsSkipped = true;
    }

    private void OnDestroy()
    {
        if (mInitialized)
        {
            LevelUpManager.OnLevelUp -= OnLevelUp;
        }
    }
}
