/*
 * Runs the in-level UI. It holds the sound, sfx and bgm flags from PlayerPrefs and applies them to
 * the AudioMixer and SoundManager.mute. It also pauses through Time.timeScale, shows the review,
 * thank-you and skip panels, and exposes the static horizontal input that on-screen buttons write.
 * Start reads prefs before setting icons and the mixer, and each toggle saves the pref, refreshes
 * its icon and re-applies SoundCheck.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using ChartboostSDK;
using UnityEngine.Purchasing;


public class UiManager : MonoBehaviour
{
    //variables for settings
    public static int _soundValue = 1;
    /// <summary>
    /// 1 means on; any other value counts as off.
    /// </summary>
    public static int _sfxValue = 1;
    public static int _bgmValue = 1;
    /// <summary>
    /// Set when the skip button is pressed and cleared whenever the skip button is hidden.
    /// </summary>
    public static bool isSkipPressed = false;
    [SerializeField] Button skipLevelwithAd; //UI Mgr
    public AudioMixer audioMixer;
    public static UiManager pInstance; // creates a singleton i.e  makes the script to be accessible by other scripts.
    public static float horizontal = 0;  // To control left & right movement of character
    public static float right = 0;    //To control jump of the character.
    public Text LevelNumber;    // Text element shown in UI to display the current level.

    [SerializeField] GameObject mPauseMenuObject;   // the pause button object
    [SerializeField] GameObject mFlagAnimation;     //Animation of the flag in the level end
    [SerializeField] GameObject mThankYouPanel;
    [SerializeField] Animator noAdsAnimator;  // shows the you got no ads message
    [SerializeField] GameObject reviewPanel;
    [SerializeField] string reviewUrl;
    public string rateUsUrl;

    public Image SoundGameObject;
    public Image sfxGameObject;
    public Image bgmGameObject;
    public Sprite soundOn;
    public Sprite soundOff;

    /// <summary>
    /// Hiding the skip button here also clears isSkipPressed for the new scene.
    /// </summary>
    void Awake()
    {

        if (pInstance == null)
        {
            pInstance = this;
        }

        EnableDisableSkipButton(false);

    }

    /// <summary>
    /// Prefs must be loaded and seeded before the sprites and mixer read the cached flags.
    /// </summary>
    void Start()
    {
        UpdateSoundValue();
        CheckSoundSprite();
        CheckSfxSprite();
        CheckBgSprite();
        SoundCheck();

    }

    /// <summary>
    /// With sfx off, SoundManager.mute makes Play do nothing and the looping source is stopped;
    /// this needs SoundManager.singleton to exist already.
    /// </summary>
    private void SoundCheck()
    {
        if (_sfxValue == 1)
        {
            ReleaseSFX();
            SoundManager.mute = false;
        }
        else
        {
            MuteSFX();
            SoundManager.mute = true;
            SoundManager.singleton.muteSound();
        }


        if (_bgmValue == 1)
        {
            ReleaseBG();
        }
        else
        {
            MuteBG();
        }
    }

    /// <summary>
    /// Missing sfx/bgm keys are written as 1; a missing "sound" key reads as 0.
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
    /// Saves the flipped flag, refreshes the icon (which reloads _sfxValue), then applies it to the
    /// mixer and SoundManager.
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
        SoundCheck();
    }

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

    /// <summary>
    /// -80 dB is the AudioMixer minimum, in effect silence; "maintheme" must be an exposed
    /// parameter.
    /// </summary>
    public void MuteBG()
    {
        audioMixer.SetFloat("maintheme", -80f);
    }

    public void ReleaseBG()
    {
        audioMixer.SetFloat("maintheme", 0f);
    }

    /// <summary>
    /// "sfxval" must be an exposed mixer parameter; 0 dB restores unity gain.
    /// </summary>
    public void ReleaseSFX()
    {
        audioMixer.SetFloat("sfxval", 0f);
    }

    public void MuteSFX()
    {
        audioMixer.SetFloat("sfxval", -80f);
    }

    /// <summary>
    /// Shows the panel and freezes time only while the "reviewed" key is absent.
    /// </summary>
    public void ShowReviewPanel()
    {
        if (!PlayerPrefs.HasKey("reviewed"))
        {
            Time.timeScale = 0;
            reviewPanel.SetActive(true);
        }

    }

    /// <summary>
    /// Storing "reviewed" before opening the link keeps ShowReviewPanel from showing the panel
    /// again.
    /// </summary>
    public void ReviewNow()
    {
        PlayerPrefs.SetInt("reviewed", 1);
        Application.OpenURL(reviewUrl);
        HideReviewPanel();

    }

    /// <summary>
    /// Resets timeScale to 1, undoing the freeze from ShowReviewPanel.
    /// </summary>
    public void HideReviewPanel()
    {
        Time.timeScale = 1;
        reviewPanel.SetActive(false);
    }

    public void EnableDisableSkipButton(bool state)
    {
        if (!state)
        {
            isSkipPressed = false;
        }
        skipLevelwithAd.gameObject.SetActive(state);
    }

    /// <summary>
    /// The flag is set before the ad is requested, so code that runs after the ad can tell a skip
    /// from other rewarded ads; AdFrequency.pInstance must exist.
    /// </summary>
    public void OnClickSkipButton()
    {
        isSkipPressed = true;
        print("SHOWING REAL AD BRO");
        AdFrequency.pInstance.ShowRewardedAds();

    }

    /// <summary>
    /// horizontal is -1, 0 or 1 for left, none or right.
    /// </summary>
    public void LButtonIn()
    {   // left button pressed 
        horizontal = -1;
    }

    public void LButtonOut()
    {    // left button relesed
        // Either release writes 0, whichever button is still held.
        horizontal = 0;
    }

    public void RButtonIn()
    {    // right button pressed
        horizontal = 1;
    }

    public void RButtonOut()
    {    // right button relesed
        horizontal = 0;
    }

    //  ui update regions

    public void LevelNumUpdate()
    {   // updates the current level UI text in the level scene.
        // Shows LevelManager.currentLevel as plain text, with no offset added.
        LevelNumber.text = (LevelManager.currentLevel).ToString();
    }

    //pause menu region
    public void TogglePauseMenu()
    {

        // Any timeScale other than exactly 1 is set to 1. The menu flips on its own, so the two
        // stay in step only if play starts unpaused with the menu hidden.
        if (Time.timeScale == 1)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
        mPauseMenuObject.SetActive(!mPauseMenuObject.activeSelf);
    }

    /// <summary>
    /// Forces the unpaused, hidden state whatever the toggle state was.
    /// </summary>
    public void ClosePauseMenu()
    {
        Time.timeScale = 1;
        mPauseMenuObject.SetActive(false);
    }

    public void flagAnimationPlay()
    {
        // The two bools are set as opposite values so the animator has one clear state to move to.
        mFlagAnimation.GetComponent<Animator>().SetBool("inflag", true);
        mFlagAnimation.GetComponent<Animator>().SetBool("outflag", false);

    }

    public void flagAnimationRestart()
    {
        mFlagAnimation.GetComponent<Animator>().SetBool("outflag", true);
        mFlagAnimation.GetComponent<Animator>().SetBool("inflag", false);

    }

    public void GoToMainMenu()
    {
        // Time.timeScale carries across scene loads, so it is reset before leaving a paused level.
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
        // LoadScene finishes at the end of the frame, so this sound call still runs during the
        // current one.
        PlayButtonSound();

    }

    //sound region

    public void PlayButtonSound()
    {
        SoundManager.singleton.Play(SoundManager.Sounds.button);
    }

    public void ShowThankYouUi()
    {
        mThankYouPanel.SetActive(true);
    }

    public void OnClickPlayAgain()
    {
        // Stores level 1 as the selection, then reloads the level scene at build index 1.
        PlayerPrefs.SetInt("selectedlvl", 1);
        SceneManager.LoadScene(1);

    }

    public void OnClickRateus()
    {
        Application.OpenURL(rateUsUrl);
        // Records "rated" after the link is opened.
        PlayerPrefs.SetInt("rated", 1);
    }
}
