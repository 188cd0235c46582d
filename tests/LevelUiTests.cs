/*
 * Drives the level scene through the public UiManager methods a button would call. Play.Open
 * clears PlayerPrefs and loads the scene, and Play.Run advances it in frames of a quarter second
 * of game time. Each test first stores the keys the device should already hold, then checks what
 * the player would see: which named objects exist, sprite names, mixer values, Time.timeScale and
 * stored PlayerPrefs. Play.Shown is a GameObject.Find by name, so a hidden panel counts as absent.
 * The tests depend on the engine's static state, which Play.Open resets, and they run one at a
 * time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level's UI (build index 1) as the example builds it: UiManager, LevelManager, TutorialPoint
/// and TutItem, reached as a player's clicks reach them.
/// </summary>
public class LevelUiTests
{
    /// <summary>
    /// Read on each use rather than cached, because some tests reload the scene partway through.
    /// </summary>
    static UiManager Ui => UiManager.pInstance;

    /// <summary>
    /// Compared as a whole tuple, so one assertion covers which of the three hints are present.
    /// </summary>
    static (bool, bool, bool) Hints => (Play.Shown("Hint 0"), Play.Shown("Hint 1"), Play.Shown("Hint 2"));

    /// <summary>
    /// The tests expect each of these sprite names to be "soundOn" or "soundOff".
    /// </summary>
    static (string, string) Sprites => (Play.Find<Image>("Sfx").sprite.name, Play.Find<Image>("Bgm").sprite.name);

    /// <summary>
    /// Reads the mixer's effects and music parameters; the tests expect 0 when a sound is on and
    /// -80 when it is off.
    /// </summary>
    static (float, float) Mixer()
    {
        Ui.audioMixer.GetFloat("sfxval", out float sfx);
        Ui.audioMixer.GetFloat("maintheme", out float music);
        return (sfx, music);
    }

    [Fact]
    public void TheLevelShowsItsNumberAndItsOwnHintsAndAClickedHintStaysHidden()
    {
        // Level 2 is stored before loading, so the number label reads 2, hint 0 is absent and
        // hints 1 and 2 show.
        Play.Open(1, () => PlayerPrefs.SetInt("selectedlvl", 2));
        Assert.Equal("2", Play.Find<Text>("LevelNumber").text);
        Assert.Equal((false, true, true), Hints);
        Play.Run(1);
        Engine.Click(Play.Find<Button>("Hint 1"));
        // The click stores the tut1 key, and that stored key is what keeps hint 1 hidden after the
        // reload below.
        Assert.True(PlayerPrefs.HasKey("tut1"));
        Assert.Equal((false, false, true), Hints);

        // The reload keeps PlayerPrefs, so hint 1 must stay hidden.
        SceneManager.LoadScene(1);
        Play.Run(1);
        Assert.Equal((false, false, true), Hints);
    }

    [Fact]
    public void StoredSoundSettingsApplyAtStartAndEachToggleFlipsAndApplies()
    {
        Play.Open(1, () =>
        {
            // Both settings stored as 0 mean both sounds start off.
            PlayerPrefs.SetInt("sfx", 0);
            PlayerPrefs.SetInt("bgm", 0);
        });
        Assert.Equal(("soundOff", "soundOff"), Sprites);
        Assert.Equal((-80f, -80f), Mixer());
        Assert.True(SoundManager.mute);
        // Starting muted also leaves the music source stopped.
        Assert.False(SoundManager.singleton.GetComponent<AudioSource>().isPlaying);

        // Each toggle flips one setting from 0 to 1, so after both calls the sprites, mixer values
        // and stored keys all read on.
        Ui.SoundOnOffSfx();
        Ui.SoundOnOffBgm();
        Assert.Equal(("soundOn", "soundOn"), Sprites);
        Assert.Equal((0f, 0f), Mixer());
        Assert.False(SoundManager.mute);
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("sfx"), PlayerPrefs.GetInt("bgm")));
    }

    [Fact]
    public void PauseFreezesGameTimeUntilToggledAgainOrClosed()
    {
        Play.Open(1);
        // Five frames pass so that a bullet clone exists to watch.
        Play.Run(5);
        var bullet = GameObject.Find("Bullet(Clone)").transform;
        Ui.TogglePauseMenu();
        Assert.True(Play.Shown("PauseMenu"));
        float x = bullet.position.x;
        // Four frames pass while paused, yet the bullet's x must not change.
        Play.Run(4);
        Assert.Equal(x, bullet.position.x);

        Ui.TogglePauseMenu();
        Assert.False(Play.Shown("PauseMenu"));
        Play.Run(1);
        // One frame after unpausing, the bullet has moved 2.5 to the left, which is 10 units per
        // second at 0.25 s per frame.
        Assert.Equal(x - 2.5f, bullet.position.x);

        Ui.TogglePauseMenu();
        // Closing the menu directly, rather than toggling it, also hides it and sets timeScale
        // back to 1.
        Ui.ClosePauseMenu();
        Assert.False(Play.Shown("PauseMenu"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheReviewPromptPausesUntilAnsweredAndNeverShowsOnceReviewed()
    {
        Play.Open(1);
        Ui.ShowReviewPanel();
        Assert.True(Play.Shown("ReviewPanel") && Time.timeScale == 0);
        Ui.HideReviewPanel();
        Assert.True(!Play.Shown("ReviewPanel") && Time.timeScale == 1);

        Ui.ShowReviewPanel();
        // Answering prints the review link, stores reviewed, hides the panel and lets time run
        // again.
        Assert.Contains("https://example.com/review", Play.Printed(Ui.ReviewNow));
        Assert.True(PlayerPrefs.HasKey("reviewed") && !Play.Shown("ReviewPanel") && Time.timeScale == 1);
        // Once reviewed, ShowReviewPanel neither shows the panel nor pauses.
        Ui.ShowReviewPanel();
        Assert.True(!Play.Shown("ReviewPanel") && Time.timeScale == 1);

        // Rating prints its own link and stores rated as 1.
        Assert.Contains("https://example.com/rate", Play.Printed(Ui.OnClickRateus));
        Assert.Equal(1, PlayerPrefs.GetInt("rated"));
    }

    [Fact]
    public void TheMovementButtonsWalkThePlayerWhileHeld()
    {
        Play.Open(1);
        var player = GameObject.Find("Player").transform;
        // Holding right for four frames (one second) puts the player at x 5, which is 5 units per
        // second.
        Ui.RButtonIn();
        Play.Run(4);
        Assert.Equal(5f, player.position.x);
        // Once the button is released, the position stays the same, so the walk stops with the
        // button.
        Ui.RButtonOut();
        Play.Run(4);
        Assert.Equal(5f, player.position.x);
        Ui.LButtonIn();
        // Holding left for two frames moves the player back 2.5, the same 5 units per second.
        Play.Run(2);
        Assert.Equal(2.5f, player.position.x);
        Ui.LButtonOut();
        Play.Run(2);
        Assert.Equal(2.5f, player.position.x);
    }

    [Fact]
    public void TheSkipButtonAsksForARewardedAdAndHidingItClearsTheSkip()
    {
        Play.Open(1);
        Assert.False(Play.Shown("SkipButton"));
        // The skip button starts hidden and appears only through EnableDisableSkipButton(true).
        Ui.EnableDisableSkipButton(true);
        Assert.True(Play.Shown("SkipButton"));
        Assert.Contains("rewarded video asked for", Play.Printed(Ui.OnClickSkipButton));
        Assert.True(UiManager.isSkipPressed);
        // Hiding the button also resets the static isSkipPressed.
        Ui.EnableDisableSkipButton(false);
        Assert.False(UiManager.isSkipPressed || Play.Shown("SkipButton"));
    }

    [Fact]
    public void TheLevelEndPlaysAndRestartsTheFlagAndThanksThePlayer()
    {
        Play.Open(1);
        var flag = Play.Find<Animator>("Flag");
        // Playing sets inflag and clears outflag, restarting swaps the two, and playing again
        // swaps them back.
        Ui.flagAnimationPlay();
        Assert.Equal((true, false), (flag.GetBool("inflag"), flag.GetBool("outflag")));
        Ui.flagAnimationRestart();
        Assert.Equal((false, true), (flag.GetBool("inflag"), flag.GetBool("outflag")));
        Ui.flagAnimationPlay();
        Assert.Equal((true, false), (flag.GetBool("inflag"), flag.GetBool("outflag")));
        Ui.ShowThankYouUi();
        Assert.True(Play.Shown("ThankYouPanel"));
    }

    [Fact]
    public void LeavingGoesToTheMenuWithTimeRunningOrRestartsAtLevelOne()
    {
        Play.Open(1, () => PlayerPrefs.SetInt("selectedlvl", 3));
        Ui.TogglePauseMenu();
        // Leaving from the pause menu loads scene 0 with timeScale back at 1 and plays exactly one
        // sound, the button clip.
        Ui.GoToMainMenu();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("button", Assert.Single(SoundManager.singleton.audioSources).source.clip.name);

        SceneManager.LoadScene(1);
        Play.Run(1);
        Assert.Equal("3", Play.Find<Text>("LevelNumber").text);
        // Level 3 is still shown after the reload; playing again stores level 1 and reloads the
        // level scene with that number.
        Ui.OnClickPlayAgain();
        Play.Run(1);
        Assert.Equal(1, PlayerPrefs.GetInt("selectedlvl"));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("1", Play.Find<Text>("LevelNumber").text);
    }
}
