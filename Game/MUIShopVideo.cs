/*
 * Drives the free-gem video ad button. Each read of mCurrentState asks DailyDealManager for the
 * current ad state, and ChangeUI shows the remaining ad count and toggles an overlay for the
 * unavailable, waiting and no-ad states. Ad availability events, the click handler's ad callbacks
 * and a per-frame Update all lead back to ChangeUI. Update also runs the countdown and asks for a
 * new ad while waiting.
 */
using UnityEngine;
using UnityEngine.UI;

public class MUIShopVideo : MonoBehaviour {
    public Text VideoAmount;

    public Text GemText;

    public Text TimerText;
    public GameObject TimerLayout;
    public GameObject UnAvalableObject;
    public GameObject NoAdLayout;

    /// <summary>
    /// This is computed anew on every access, so several reads in one method can each call
    /// CheckAdReward.
    /// </summary>
    GiftAdState mCurrentState => DailyDealManager.Instance.CheckAdReward();

    // Use this for initialization
    void Start() {

        // These are static events, and OnDestroy removes the handlers so a destroyed button is not
        // called.
        AdManager.OnVideoWatched += OnVideoWatched;
        AdManager.OnAdAvailable += OnAdAvailable;
        GemText.text = DailyDealManager.Instance.GemAmountForVideo.ToString();
        ChangeUI();
        // Asks AdManager for a free-gem ad early so one may be ready by the time the player taps.
        AdManager.PrepareAdd(AdZoneType.FreeGem);
    }

    private void OnAdAvailable(AdZoneType type) {
        if (type == AdZoneType.FreeGem) {
            ChangeUI();
        }
    }

    void OnVideoWatched(AdZoneType type) {
        if (type == AdZoneType.FreeGem) {
            ChangeUI();
        }
    }

    public void OnClick() {
        Debug.Log("Touched "+mCurrentState);

        switch (mCurrentState) {
            case GiftAdState.Available:
                // The loading overlay stays up until Claim or UnClaim hides it.
                Loading.Instance.Show(null, LoadingType.Conecting);
                AdManager.ShowAdd(AdZoneType.FreeGem, Claim, UnClaim);
                break;
            case GiftAdState.WaitForNext:
                // The alert takes English and Fa-language text side by side, as do the dialogs
                // below.
                Alert.Show("Wait For Next", "موجود نیست", AlertType.Dialog);
                break;
            case GiftAdState.NoAd:
                Alert.Show("Ads isn’t available now", "ویدیوي براي مشاهده موجود نیست", AlertType.Dialog);
                // No ad was ready, so another one is requested for the next tap.
                AdManager.PrepareAdd(AdZoneType.FreeGem);
                break;
            case GiftAdState.Unavailable:
                DialogBox.Show(DialogType.Dialog, "You have watched enough ads video today, please try it tomorrow", "شما تمامي ویدیوي هاي امروز را مشاهده کرده اید،براي مشاهده بیشتر فردا تلاش کنید");
                break;
        }

        ChangeUI();
    }

    /// <summary>
    /// Called when the ad ends without a reward. It hides the loading overlay, informs the player
    /// and prepares the next ad.
    /// </summary>
    void UnClaim() {
        Loading.Instance.DoNotShow();
        DialogBox.Show(DialogType.Dialog, "There is no reward because you are not watching video", "شما ویدیو را کامل مشاهده نکرده اید پس جایزه اي دریافت نمي کنید");
        AdManager.PrepareAdd(AdZoneType.FreeGem);
        ChangeUI();
    }

    /// <summary>
    /// The next ad is requested before the reward is claimed, so a new one can start loading right
    /// away.
    /// </summary>
    void Claim() {
        Loading.Instance.DoNotShow();
        AdManager.PrepareAdd(AdZoneType.FreeGem);
        DailyDealManager.Instance.ClaimVideoAdReward();
        ChangeUI();
    }

    void ChangeUI() {
        VideoAmount.text = DailyDealManager.Instance.RemainingAds.ToString();
        UnAvalableObject.SetActive(mCurrentState == GiftAdState.Unavailable);
        TimerLayout.SetActive(mCurrentState == GiftAdState.WaitForNext);
        NoAdLayout.SetActive(mCurrentState == GiftAdState.NoAd);
    }

    void Update() {
        // Outside the no-ad state the overlays and count are refreshed every frame.
        if (mCurrentState != GiftAdState.NoAd) {
            ChangeUI();
        }
        // The rest of Update only runs in the wait state, which has a countdown.
        if (mCurrentState != GiftAdState.WaitForNext) {
            return;
        }
        // While waiting, a new ad is requested on each frame that has none loaded.
        if (mCurrentState == GiftAdState.WaitForNext && !AdManager.AdVideoAvailable(AdZoneType.FreeGem)) {
            AdManager.PrepareAdd(AdZoneType.FreeGem);
        }
        // When the countdown reaches zero the UI is refreshed so the wait overlay can switch off.
        if (DailyDealManager.Instance.RemainingTimeForNextVideo() <= 0f) {
            ChangeUI();
        }
        TimerText.text = MathHelper.GetTimeString(DailyDealManager.Instance.RemainingTimeForNextVideo());
    }

    private void OnDestroy() {
        AdManager.OnVideoWatched -= OnVideoWatched;
        AdManager.OnAdAvailable -= OnAdAvailable;
    }
}
