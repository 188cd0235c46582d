/*
 * Drives the main menu. It toggles panels, the character and the animated settings and social
 * menus, opens links and the share sheet, and stores the chosen level before loading scene 1.
 * Sound, sfx and bgm on/off flags live in PlayerPrefs; every sprite check first re-reads them
 * through UpdateSoundValue, so the icons follow the stored values rather than the static fields.
 * Level unlocking reads the "lvl" key once in Start, and EnableLvls later uses the cached
 * _currentLevel to enable or dim the level buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class MainMenuUi : MonoBehaviour
{
    [SerializeField] GameObject closePanel;

    [SerializeField] GameObject reviewPanel;

    [SerializeField] GameObject settingsPanel;

    [SerializeField] GameObject characterObject;

    [SerializeField] bool isReviewPanelOpened;
    [SerializeField] bool isSettingsOpened;
    [SerializeField] bool isReviewPanelOpneed;
    [SerializeField] GameObject socialPanel;
    [SerializeField] GameObject settingsMenuObj;
    [SerializeField] GameObject socialMenuObj;
    [SerializeField] bool isSocialOpened;

    [SerializeField] GameObject panelMain;
    [SerializeField] GameObject panelLevel;
    public AudioMixer audioMixer;
    public NativeShare nativeShare;
    /// <summary>
    /// Set true while the level screen is open and false when returning to the main panel.
    /// </summary>
    public static bool _isSettingsOpen;
    public Button[] lvlButtons;
    public Animator lvlAnimator;
    /// <summary>
    /// Highest unlocked level index, cached from the "lvl" key by UpdateLevelFinished.
    /// </summary>
    public static int _currentLevel;

    public static int _soundValue;
    /// <summary>
    /// Cached sfx/bgm flags: 1 means on, any other value counts as off.
    /// </summary>
    public static int _sfxValue = 1;
    public static int _bgmValue = 1;
    public string facebookUrl;
    public string twitterUrl;
    public string websiteUrl;
    public string reviewUrl;
    public Image SoundGameObject;
    public Sprite soundOn;
    public Sprite soundOff;
    public Image sfxGameObject;
    public Image bgmGameObject;

    /// <summary>
    /// Prefs are read and seeded before the icons are set, and the level cache is filled before any
    /// call to OpenLvlScreen can use it.
    /// </summary>
    private void Start()
    {
        UpdateSoundValue();
        CheckSoundSprite();
        CheckBgSprite();
        CheckSfxSprite();
        UpdateLevelFinished();
    }

    public void OnPressedStart()
    {
        PlayButtonSound();
        OpenLvlScreen();
    }

    /// <summary>
    /// Saves lvlNum under "selectedlvl" before loading, so the stored choice is already written
    /// when the next scene starts.
    /// </summary>
    public void Openlevel(int lvlNum)
    {
        PlayerPrefs.SetInt("selectedlvl", lvlNum);
        print(PlayerPrefs.GetInt("selectedlvl"));
        closePanel.SetActive(true);
        StartLevel();
    }

    public void StartLevel()
    {
        // Loads the scene at build index 1 without blocking; the closePanel shown just before
        // stays visible while it loads.
        SceneManager.LoadSceneAsync(1);
    }

    public void SettingsMenuClicked()
    {
        // The flag is the only state; the animator's "settings" bool follows it on each click.
        isSettingsOpened = !isSettingsOpened;
        SettingsAnimation();
    }

    private void SettingsAnimation()
    {
        settingsMenuObj.GetComponent<Animator>().SetBool("settings", isSettingsOpened);
    }

    public void OpenFacebookLink()
    {
        Application.OpenURL(facebookUrl);
    }

    public void OpenTwitterLink()
    {
        Application.OpenURL(twitterUrl);
    }

    public void OpenWebSiteLink()
    {
        Application.OpenURL(websiteUrl);
    }

    public void Reviewus()
    {
        Application.OpenURL(reviewUrl);
    }

    public void OnShareButtonClicked()
    {
        // Builds a fresh NativeShare with fixed text, subject and title, then opens the platform
        // share sheet through Share.
        new NativeShare()
    .SetText("Play Felimp the haard core platformer : https://play.google.com/store/apps/details?id=com.lorrivel.felimp")
    .SetSubject("Play Felimp")
    .SetTitle("Come on lets play Felimp")
    .Share();
    }

    /// <summary>
    /// A missing "sound" key reads as 0 (off), while missing "sfx" and "bgm" keys are first written
    /// as 1, so a fresh install starts with both on.
    /// </summary>
    private void UpdateSoundValue()
    {
        _soundValue = PlayerPrefs.GetInt("sound");
        if (!PlayerPrefs.HasKey("sfx"))
        {
            PlayerPrefs.SetInt("sfx", 1);
        }

        if (!PlayerPrefs.HasKey("bgm"))
        {
            PlayerPrefs.SetInt("bgm", 1);
        }

        _sfxValue = PlayerPrefs.GetInt("sfx");
        _bgmValue = PlayerPrefs.GetInt("bgm");
    }

    /// <summary>
    /// Any stored value other than 1, including a missing key, becomes 1; only an exact 1 becomes
    /// 0.
    /// </summary>
    public void SoundOnOff()
    {
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            PlayerPrefs.SetInt("sound", 0);
        }
        else
        {
            PlayerPrefs.SetInt("sound", 1);
        }
        CheckSoundSprite();
    }

    /// <summary>
    /// OpenLvlScreen and BackMainPanel each call this once, so going to the level screen and back
    /// leaves the character as it was.
    /// </summary>
    public void ToggleCharacter()
    {
        characterObject.SetActive(!characterObject.activeSelf);
    }

    /// <summary>
    /// Re-reads prefs first, so the icon matches the value SoundOnOff just wrote.
    /// </summary>
    public void CheckSoundSprite()
    {
        UpdateSoundValue();

        if (_soundValue == 1)
        {
            SoundGameObject.sprite = soundOn;
        }
        else
        {
            SoundGameObject.sprite = soundOff;
        }
    }

    public void SocialMenuClicked()
    {
        isSocialOpened = !isSocialOpened;
        SocialAnimation();
        PlayButtonSound();
    }

    /// <summary>
    /// Shows or hides the social panel and flips the character with it, so opening and closing once
    /// restores both.
    /// </summary>
    public void SocialButtonClicked()
    {
        PlayButtonSound();
        ToggleCharacter();
        socialPanel.SetActive(!socialPanel.activeSelf);
    }

    public void OnClickedNoAds()
    {
        PlayButtonSound();
    }

    public void OnClickedRateUs()
    {
        PlayButtonSound();
    }

    /// <summary>
    /// Flips visibility, so the same button both opens and closes the panel.
    /// </summary>
    public void ShowReviewPanel()
    {
        reviewPanel.SetActive(!reviewPanel.activeSelf);
    }

    public void ShowSettingsPanel()
    {
        settingsPanel.SetActive(true);
        characterObject.SetActive(false);

    }

    public void HideSettingsPanel()
    {
        settingsPanel.SetActive(false);
        characterObject.SetActive(true);
    }

    /// <summary>
    /// The social menu's animator uses the same "settings" bool parameter as the settings menu.
    /// </summary>
    private void SocialAnimation()
    {
        socialMenuObj.GetComponent<Animator>().SetBool("settings", isSocialOpened);
    }

    /// <summary>
    /// The first run writes 0, so on a fresh install only the first level button is enabled.
    /// </summary>
    private void UpdateLevelFinished()
    {
        if (PlayerPrefs.HasKey("lvl"))
        {
            _currentLevel = PlayerPrefs.GetInt("lvl");
        }
        else
        {
            PlayerPrefs.SetInt("lvl", 0);
            _currentLevel = PlayerPrefs.GetInt("lvl");
        }
    }

    /// <summary>
    /// Order matters: the character is flipped and the flag set before EnableLvls updates the
    /// buttons from _currentLevel.
    /// </summary>
    public void OpenLvlScreen()
    {
        panelMain.SetActive(false);
        ToggleCharacter();
        panelLevel.SetActive(true);
        _isSettingsOpen = true;
        EnableLvls();

    }
    public void BackMainPanel()
    {
        panelMain.SetActive(true);
        panelLevel.SetActive(false);
        _isSettingsOpen = false;
        ToggleCharacter();
    }

    /// <summary>
    /// Buttons at indexes up to _currentLevel stay enabled; later ones are disabled and set to half
    /// alpha. For example, with _currentLevel 2, buttons 0, 1 and 2 work and 3 onward are dimmed.
    /// </summary>
    public void EnableLvls()
    {
        for (int i = 0; i < lvlButtons.Length; i++)
        {
            if (i <= _currentLevel)
            {
                lvlButtons[i].enabled = true;
            }
            else
            {
                print("BLA");
                lvlButtons[i].enabled = false;
                lvlButtons[i].GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
                lvlButtons[i].GetComponentInChildren<Text>().color = new Color(1, 1, 1, 0.5f);

            }
        }
    }

    public void NextPage()
    {

    }

    public void BackPage()
    {

    }

    /// <summary>
    /// Needs SoundManager.singleton to be set, as it is in that class's Awake, before any button is
    /// pressed.
    /// </summary>
    public void PlayButtonSound()
    {
        SoundManager.singleton.Play(SoundManager.Sounds.button);
    }

    /// <summary>
    /// Only the stored flag and its icon change here; the bgm toggle below is the one that also
    /// updates the mixer.
    /// </summary>
    public void SoundOnOffSfx()
    {
        _sfxValue = PlayerPrefs.GetInt("sfx");
        if (_sfxValue == 1)
        {
            PlayerPrefs.SetInt("sfx", 0);
        }
        else
        {
            PlayerPrefs.SetInt("sfx", 1);
        }
        CheckSfxSprite();
    }

    /// <summary>
    /// After the flag is saved, CheckBgSprite refreshes _bgmValue from prefs, so SoundCheck applies
    /// the new value to the mixer.
    /// </summary>
    public void SoundOnOffBgm()
    {
        _bgmValue = PlayerPrefs.GetInt("bgm");
        if (_bgmValue == 1)
        {
            PlayerPrefs.SetInt("bgm", 0);
        }
        else
        {
            PlayerPrefs.SetInt("bgm", 1);
        }
        CheckBgSprite();
        SoundCheck();
    }
    public void CheckSfxSprite()
    {
        UpdateSoundValue();

        if (_sfxValue == 1)
        {
            sfxGameObject.sprite = soundOn;
        }
        else
        {
            sfxGameObject.sprite = soundOff;
        }
    }

    public void CheckBgSprite()
    {
        UpdateSoundValue();

        if (_bgmValue == 1)
        {
            bgmGameObject.sprite = soundOn;
        }
        else
        {
            bgmGameObject.sprite = soundOff;
        }
    }

    public void MuteBG()
    {
        // -80 dB is the lowest level a Unity AudioMixer allows, in effect silence; "maintheme"
        // must be an exposed mixer parameter for SetFloat to take effect.
        audioMixer.SetFloat("maintheme", -80f);
    }

    public void ReleaseBG()
    {
        audioMixer.SetFloat("maintheme", 0f);
    }

    /// <summary>
    /// Reads the cached _bgmValue, so it relies on a prior UpdateSoundValue to reflect the latest
    /// toggle.
    /// </summary>
    private void SoundCheck()
    {
        if (_bgmValue == 1)
        {
            ReleaseBG();
        }
        else
        {
            MuteBG();
        }
    }
}
