/*
 * Footer tab button. A click asks the UI manager to switch to its panel and hides its notification
 * badge, and ChangeValue drives the animator's Selected flag. The notification is optional, so
 * each use checks it for null.
 */
using UnityEngine;

public class MUIFooterButton : MonoBehaviour
{
    public Panels panelsType;
    public UINotification Notification;

    bool mActived;
    Animator mAnimator;

    private void Awake()
    {
        mAnimator = GetComponent<Animator>();
        if (Notification != null) { Notification.DontShow(); }
    }

    public void On_Click()
    {
        MUIManager.Instance.ChanagePanel(panelsType);
        if (Notification != null) { Notification.DontShow(); }
    }

    public void ChangeValue(bool value)
    {
        mActived = value;
        mAnimator.SetBool("Selected", mActived);
    }

    public void ShowNotification(NotificationType type)
    {
        if (Notification != null)
        {
            Notification.Show(type);
        }
    }

}
