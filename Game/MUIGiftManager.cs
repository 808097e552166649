/*
 * Shows the gift button only when the gift manager reports a gift, fills in its icon and amount,
 * and labels the button by gift type in the current language. Claiming needs a reachable network.
 * Without one, a dialog is shown and the gift stays unclaimed; otherwise the gift is claimed at
 * this object's position and the button hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class MUIGiftManager : MonoBehaviour
{

    public GameObject Button;
    public Text ButtonText;
    public Image RewardType;
    public Text CountText;

    Gift CurrentGift;

    void Start()
    {
        Button.SetActive(GiftManager.Instance.CheckForGift());
        if (GiftManager.Instance.CheckForGift())
        {
            CurrentGift = GiftManager.Instance.CurrentGift;
            RewardType.sprite = CurrentGift.Icon;
            CountText.text = CurrentGift.Amount.ToString();
            // Two gift types get follow and join labels, two more get a download label, and every
            // other type falls back to the watch-video label.
            if (CurrentGift.type == GiftType.InstaElrobexGift)
            {
                ButtonText.text = Setting.Instance.CurrentLanguage == Language.En ? "Follow Us" : "دنبال کنید";
            }
            else if (CurrentGift.type == GiftType.TelegramElrobexGift)
            {
                ButtonText.text = Setting.Instance.CurrentLanguage == Language.En ? "Join Us" : "عضو شوید";
            }
            else if (CurrentGift.type == GiftType.RhinoGift || CurrentGift.type == GiftType.PixyGift)
            {
                ButtonText.text = Setting.Instance.CurrentLanguage == Language.En ? "Download" : "دانلود بازي";
            }
            else
            {
                ButtonText.text = Setting.Instance.CurrentLanguage == Language.En ? "Watch Video" : "تماشاي ویدیو";
            }
        }
    }

    public void Cliam_OnClick()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            DialogBox.Show(DialogType.Dialog, "Please Connect To Internet", "لطفا به اینترنت متصل شوید");
            return;
        }
        CurrentGift.Claim(transform.position);
        Button.SetActive(false);
    }

}
