/*
 * Holds the scene-persistent window references and forwards open and close calls and dialogs to
 * them. Start subscribes to loot box openings, which open the loot window. It also subscribes to
 * scene changes, which may open the rating window, at most once per instance.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class UIManager : MonoBehaviour {

    static UIManager mInstance;
    

    public UIDialogBoxManager DialogBox;
    public UILootBoxWindow LootBoxWindow;
    public UIRateUsWindow RateWindow;
    public UISettingWindow SettingWindow;
    public UICreditWindow CreditWindow;
    public UILanguageSelect LanguageWindow;
    public UiPromotionWindow PromotionWindow;
    public UIEnergyWindow EnergyWindow;

    public static UIManager Instance { get { return mInstance; } }


    private void Awake() {
        mInstance = this;
        // The object is kept across scene loads, so the windows and event subscriptions survive
        // menu and game switches.
        DontDestroyOnLoad(gameObject);
    }

    public static void ShowDialog(DialogType type, string EnText, string FaText, System.Action okClickAction) {
        Instance.DialogBox.Show(type, EnText, FaText, okClickAction);
    }

    int mMenuPlayed;
    bool mRateOpen;
    void Start() {
        LootBoxManager.OnLootBoxOpend += OnLootBoxOpend;
        GameManager.OnScensChanged += OnScensChanged;

    }

    private void OnScensChanged(Scenes scenes) {
        if (scenes == Scenes.MainMenu) {
            if (Player.Instance.StageNumber > 4) {
                // The prompt needs an earlier counted menu visit, a nonzero games-played count
                // divisible by 3, and no earlier prompt. The first qualifying visit only counts; a
                // later one with 6 games played opens the window.
                if (mMenuPlayed > 0 && Player.Instance.GamePlayed != 0 && Player.Instance.GamePlayed % 3 == 0 && !mRateOpen) {
                    mRateOpen = true;
                    RateWindow.Open();
                }
                else
                    mMenuPlayed++;
            }
        }
    }

    public void OpenEnergyWindow() { EnergyWindow.Open(); }
    public void OpenPromotionWindow(NativeBannerInfo info) { PromotionWindow.Open(info); }
    public void OpenSettingWindow() { SettingWindow.Open(); }
    public void CloseSettingWindow() { SettingWindow.CloseWindow(); }
    public void OpenLanguageWindow() {LanguageWindow.OpenWindow(); }
    public void OpenCreditWindow () { CreditWindow.OpenWindow(); }
    void OnLootBoxOpend(LootBox loot) {
        LootBoxWindow.Open(loot);
    }
}
