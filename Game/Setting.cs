/*
 * Keeps the player's sound, music, language and look-sensitivity settings as a scene singleton and
 * writes each change to PlayerPrefs. Start either stores defaults on a first run or restores the
 * saved values. The Change methods apply a value and save it. Changing the language also reloads
 * the main menu and raises OnLanguageChanged.
 */
using UnityEngine;
using UnityEngine.Audio;

public class Setting : MonoBehaviour
{
    static Setting mInstance;

    bool mMusic = true;
    bool mSound = true;
    float mSensitivityPrecent = .35f;

    public float MinSensitivity;
    public float MaxSensitivity;
    public AudioMixer SFXMixer;
    public AudioMixer MusicMixer;

    Language mCurrentLanguage;



    public static Setting Instance => mInstance;
    private void Awake()
    {
        mInstance = this;
    }


    /// <summary>
    /// Maps the stored fraction linearly into the range MinSensitivity to MaxSensitivity; with Min
    /// 1, Max 5 and the default .35 the result is 4 * .35 + 1 = 2.4.
    /// </summary>
    public float Sensitivity => (MaxSensitivity - MinSensitivity) * mSensitivityPrecent + MinSensitivity;

    public Language CurrentLanguage => mCurrentLanguage;

    
    public bool Music=> mMusic;

    public bool Sound=> mSound;

    public float SensitivityPrecent => mSensitivityPrecent;

    public delegate void LanguageChangeCallBack(Language language);

    public static event LanguageChangeCallBack OnLanguageChanged;

    public void ChangeSensitvityPrecent(float Precent)
    {
        PlayerPrefs.SetFloat("Sens", Precent);
        PlayerPrefs.Save();
        mSensitivityPrecent = Precent;
    }

    public void ChangeMusic(bool On)
    {
        mMusic = On;
        MusicMixer.SetFloat("Volume", On ? -13 : -80);
        PlayerPrefs.SetInt("Music", On ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void ChangeSound(bool On)
    {
        mSound = On;
        SFXMixer.SetFloat("Volume", On ? 0 : -80);
        PlayerPrefs.SetInt("Sound", On ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void ChangeLanguage(Language language)
    {
        // Picking the language that is already current does nothing: nothing is saved, no reload
        // happens and no event is raised.
        if(CurrentLanguage == language)
        {
            return;
        }
        PlayerPrefs.SetInt("Language", (int)language);
        PlayerPrefs.Save();
        Scenes.MainMenu.Load(true);
        mCurrentLanguage = language;
        OnLanguageChanged?.Invoke(language);
    }


    // Start is called before the first frame update
    void Start()
    {
        mCurrentLanguage = Language.Fa;
        // GetInt returns 0 for a key that was never written, and that is how a first run is told
        // apart from later ones.
        if (PlayerPrefs.GetInt("SettingSet") == 0)
        {
            // Calling the Change methods with the field defaults pushes those defaults into both
            // mixers and stores them.
            ChangeSound(mSound);
            ChangeMusic(mMusic);
            PlayerPrefs.SetInt("Language", (int)CurrentLanguage);
            PlayerPrefs.SetFloat("Sens", mSensitivityPrecent);
            PlayerPrefs.SetInt("SettingSet", 1);
        }
        else
        {
            ChangeSound(PlayerPrefs.GetInt("Sound") != 0);
            ChangeMusic(PlayerPrefs.GetInt("Music") != 0);
            mCurrentLanguage = (Language)PlayerPrefs.GetInt("Language");
            mSensitivityPrecent = PlayerPrefs.GetFloat("Sens");
        }
    }


}
