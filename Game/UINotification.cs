using UnityEngine;
using UnityEngine.UI;

public class UINotification : MonoBehaviour {


    private NotificationType mCurrentNotification = NotificationType.None;
    public Sprite[] Signs;


    private Image mNotificatonImage;

    public void Show(NotificationType type) {
        // A badge already showing ReadyToUnlock or GiftAlert keeps its kind, so a new type never
        // replaces it until DontShow.
        type = (mCurrentNotification == NotificationType.ReadyToUnlock || mCurrentNotification == NotificationType.GiftAlert) ? mCurrentNotification : type;
        mCurrentNotification = type;
        gameObject.SetActive(true);
        if (mNotificatonImage == null) {
            mNotificatonImage = GetComponent<Image>();
        }
        // Signs is indexed by the enum value, so its order must match NotificationType.
        mNotificatonImage.sprite = Signs[(int)type];
    }
    public void DontShow() {
        mCurrentNotification = NotificationType.None;
        gameObject.SetActive(false);

    }
}
