/*
 * Base for the main menu panels: ChangeOpenOrClose calls the subclass's OnOpen when given true and
 * OnClose when given false.
 */
using UnityEngine;

public abstract class MUIPanel : MonoBehaviour
{
    protected abstract void OnOpen();
    protected abstract void OnClose();

    public void ChangeOpenOrClose(bool IsOpened)
    {
        if (IsOpened)
            OnOpen();
        else
            OnClose();
    }
}
