/*
 * Runs the loot box reveal as a small state machine. Open stores the box and enters Opening, which
 * fades the window in and moves to Showing after a second. Each Showing reveals the next card and
 * goes to WaitForClick, which moves to Finish once no cards remain. Clicks move Opening,
 * WaitForClick and Showing on to the next card, and turn Finish into Close. Close fades the window
 * out, closes the box and reports it viewed. Update fires a click after five idle seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UILootBoxWindow : MonoBehaviour {


    public Text CardCount;
    public UILootBoxCard[] Cards;
    public GameObject TapText;

    LootBox mCurrentLootBox;
    LootBoxState mCurrentState;
    CanvasGroup mCanvasGroup;
    int mMaxCard;
    float mElapsedTime;

    void StartOpening() {

        mCanvasGroup.blocksRaycasts = true;
        StartCoroutine(Opening());
    }
    System.Collections.IEnumerator Opening() {
        mElapsedTime = 0;
        while (mCanvasGroup.alpha < 1) {
            mCanvasGroup.alpha += 0.1f;
            yield return new WaitForFixedUpdate();
        }
        // This wait uses scaled time, unlike the fades, which step once per fixed update.
        yield return new WaitForSeconds(1);
        ChangeState(LootBoxState.Showing);
        mCanvasGroup.interactable = true;
    }
    void StartShowing() {

        if (mMaxCard - mCurrentLootBox.RemainingCards >= 0)
            StartCoroutine(Showing());
    }
    System.Collections.IEnumerator Showing() {
        // The card index is read before Collect runs, so a box of 3 fills Cards[0] first. The
        // index then advances as RemainingCards falls.
        Cards[mMaxCard - mCurrentLootBox.RemainingCards].Show(mCurrentLootBox.Collect());
        CardCount.text = mCurrentLootBox.RemainingCards.ToString();
        ChangeState(LootBoxState.WaitForClick);
        yield return new WaitForSeconds(1);
    }

    void Close() {


        mCanvasGroup.interactable = mCanvasGroup.blocksRaycasts = false;
        StartCoroutine(Closing());
        foreach (var card in Cards) {
            card.DontShow();
        }
    }

    void WaitForClick() {
        if (mCurrentLootBox.RemainingCards <= 0)
            ChangeState(LootBoxState.Finish);
    }

    System.Collections.IEnumerator Closing() {
        while (mCanvasGroup.alpha > 0) {
            mCanvasGroup.alpha -= 0.3f;
            yield return new WaitForFixedUpdate();
        }
        // This is null on the Close entered from Start, when no box has been opened yet.
        if (mCurrentLootBox != null)
            mCurrentLootBox.Close();

        LootBoxManager.Instance.LootVeiwed();
    }

    public void ChangeState(LootBoxState state) {
        mCurrentState = state;
        switch (state) {
            case LootBoxState.Opening:
                StartOpening();
                break;
            case LootBoxState.WaitForClick:
                WaitForClick();
                break;
            case LootBoxState.Showing:
                StartShowing();
                break;
            case LootBoxState.Close:
                Close();
                break;
            case LootBoxState.Finish:
                break;
            default:
                break;
        }
    }

    public void On_Click() {
        mElapsedTime = 0;
        switch (mCurrentState) {
            case LootBoxState.Opening:
                ChangeState(LootBoxState.Showing);
                break;
            case LootBoxState.WaitForClick:
                ChangeState(LootBoxState.Showing);
                break;
            case LootBoxState.Showing:
                ChangeState(LootBoxState.Showing);
                break;
            case LootBoxState.Close:
                break;
            case LootBoxState.Finish:
                ChangeState(LootBoxState.Close);
                break;
            default:
                break;
        }
    }

    public void Open(LootBox box) {

        CardCount.text = box.RemainingCards.ToString();
        mCurrentLootBox = box;
        ChangeState(LootBoxState.Opening);
        // Setting this after ChangeState still works because Opening yields before anything reads
        // mMaxCard.
        mMaxCard = box.RemainingCards;
    }

    private void Start() {
        mCanvasGroup = GetComponent<CanvasGroup>();
        // Starting in Close hides the window and disables input.
        ChangeState(LootBoxState.Close);
    }

    void Update() {
        // The tap hint appears after 3 s without a click, and at 5 s a click is simulated.
        // On_Click resets the timer, so in Close the simulated click only restarts the count.
        TapText.SetActive(mElapsedTime > 3);
        if (mElapsedTime > 5) {
            On_Click();
        }
        mElapsedTime += Time.deltaTime;
    }
}
