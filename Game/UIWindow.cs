/*
 * Base window that toggles its object active and plays the matching open or close sound.
 */
using UnityEngine;

public class UIWindow : MonoBehaviour
{
    public void CloseWindow()
    {
        gameObject.SetActive(false);
        SoundManager.PlayCloseWindow();
    }
    public void OpenWindow()
    {
        gameObject.SetActive(true);
        SoundManager.PlayOpenWindow();
    }

}
