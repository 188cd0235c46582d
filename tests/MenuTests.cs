/*
 * Drives the main menu scene through MainMenuUi's public methods and level button clicks, after
 * Play.Open has cleared PlayerPrefs and optionally stored some keys. Each test checks panel
 * presence by object name, sprite names, Animator bools, mixer values, stored PlayerPrefs, and the
 * text Play.Printed captures from link, share and sound calls. Unlocked level buttons lead into
 * the level scene, so those checks end by reading its number label.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main menu (build index 0) as the example builds it, reached as a player's clicks reach it.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Looked up by name on each use, so it always finds the menu of the scene currently loaded.
    /// </summary>
    static MainMenuUi Menu => Play.Find<MainMenuUi>("MainMenuUi");

    static string Sprite(string image) => Play.Find<Image>(image).sprite.name;

    [Fact]
    public void SoundSettingsStartOnForSfxAndBgmAndEachToggleFlipsItsValueAndSprite()
    {
        Play.Open(0);
        // On a fresh device the master sound sprite reads off while sfx and bgm read on, and sfx
        // and bgm are both stored as 1.
        Assert.Equal(("soundOff", "soundOn", "soundOn"), (Sprite("Sound"), Sprite("Sfx"), Sprite("Bgm")));
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("sfx"), PlayerPrefs.GetInt("bgm")));

        // One call to each toggle flips all three sprites and stores sound 1 with sfx and bgm 0;
        // turning the music off puts maintheme at -80.
        Menu.SoundOnOff();
        Menu.SoundOnOffSfx();
        Menu.SoundOnOffBgm();
        Assert.Equal(("soundOn", "soundOff", "soundOff"), (Sprite("Sound"), Sprite("Sfx"), Sprite("Bgm")));
        Assert.Equal((1, 0, 0), (PlayerPrefs.GetInt("sound"), PlayerPrefs.GetInt("sfx"), PlayerPrefs.GetInt("bgm")));
        Menu.audioMixer.GetFloat("maintheme", out float music);
        Assert.Equal(-80f, music);

        // A second music toggle turns it back on and returns maintheme to 0.
        Menu.SoundOnOffBgm();
        Assert.Equal("soundOn", Sprite("Bgm"));
        Menu.audioMixer.GetFloat("maintheme", out music);
        Assert.Equal(0f, music);
    }

    [Fact]
    public void LevelSelectUnlocksButtonsUpToTheStoredLevelAndDimsTheRest()
    {
        // With lvl stored as 2, level buttons 0 to 2 are unlocked.
        Play.Open(0, () => PlayerPrefs.SetInt("lvl", 2));
        Menu.OnPressedStart();
        Assert.False(Play.Shown("MainPanel") || Play.Shown("Character"));
        Assert.True(Play.Shown("LevelPanel"));
        // Button index i is enabled at full alpha when i <= 2 and otherwise disabled with its
        // image and label at alpha 0.5, so index 3 is dimmed.
        for (int i = 0; i < 5; i++)
        {
            var button = Menu.lvlButtons[i];
            Assert.Equal(i <= 2, button.enabled);
            Assert.Equal(i <= 2 ? 1f : 0.5f, button.GetComponent<Image>().color.a);
            Assert.Equal(i <= 2 ? 1f : 0.5f, button.GetComponentInChildren<Text>().color.a);
        }

        // Clicking a locked button leaves scene 0 loaded, stores no selectedlvl and shows no
        // ClosePanel.
        Engine.Click(Menu.lvlButtons[3]);
        Play.Run(1);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.False(PlayerPrefs.HasKey("selectedlvl") || Play.Shown("ClosePanel"));

        // BackMainPanel undoes OnPressedStart, bringing back the main panel and the character.
        Menu.BackMainPanel();
        Assert.True(Play.Shown("MainPanel") && Play.Shown("Character"));
        Assert.False(Play.Shown("LevelPanel"));
    }

    [Fact]
    public void AnUnlockedLevelButtonStoresItsLevelAndOpensTheLevelScene()
    {
        Play.Open(0);
        Menu.OnPressedStart();
        // Button 0 stores level 1 and shows ClosePanel at once; the level scene is loaded after
        // two frames (half a second).
        Engine.Click(Menu.lvlButtons[0]);
        Assert.Equal(1, PlayerPrefs.GetInt("selectedlvl"));
        Assert.True(Play.Shown("ClosePanel"));
        Play.Run(2);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("1", Play.Find<Text>("LevelNumber").text);
    }

    [Fact]
    public void SettingsAndSocialMenusAnimateAndTheirPanelsToggleWithTheCharacter()
    {
        Play.Open(0);
        // Both animators use a bool named settings, and a second click on the settings menu clears
        // it again.
        Menu.SettingsMenuClicked();
        Menu.SocialMenuClicked();
        Assert.True(Play.Find<Animator>("SettingsMenu").GetBool("settings") && Play.Find<Animator>("SocialMenu").GetBool("settings"));
        Menu.SettingsMenuClicked();
        Assert.False(Play.Find<Animator>("SettingsMenu").GetBool("settings"));

        Menu.ShowSettingsPanel();
        Assert.True(Play.Shown("SettingsPanel") && !Play.Shown("Character"));
        Menu.HideSettingsPanel();
        Assert.True(!Play.Shown("SettingsPanel") && Play.Shown("Character"));
        // Like the settings panel, the social panel hides the character while shown;
        // SocialButtonClicked and ShowReviewPanel each toggle their panel on repeated calls.
        Menu.SocialButtonClicked();
        Assert.True(Play.Shown("SocialPanel") && !Play.Shown("Character"));
        Menu.SocialButtonClicked();
        Assert.True(!Play.Shown("SocialPanel") && Play.Shown("Character"));
        Menu.ShowReviewPanel();
        Assert.True(Play.Shown("ReviewPanel"));
        Menu.ShowReviewPanel();
        Assert.False(Play.Shown("ReviewPanel"));
    }

    [Fact]
    public void EachLinkOpensItsOwnUrl()
    {
        Play.Open(0);
        // Each link method prints a different link of its own.
        Assert.Contains("https://example.com/facebook", Play.Printed(Menu.OpenFacebookLink));
        Assert.Contains("https://example.com/twitter", Play.Printed(Menu.OpenTwitterLink));
        Assert.Contains("https://example.com/site", Play.Printed(Menu.OpenWebSiteLink));
        Assert.Contains("https://example.com/review", Play.Printed(Menu.Reviewus));
    }

    [Fact]
    public void ShareHandsItsTextSubjectAndTitleToTheShareSheet()
    {
        Play.Open(0);
        // Checks only that the printed share line carries a non-empty title, subject and text.
        Assert.Matches("Share sheet: title \".+\", subject \".+\", text \".+\"", Play.Printed(Menu.OnShareButtonClicked));
    }

    [Fact]
    public void PressingStartPlaysTheButtonClipAtItsVolume()
    {
        Play.Open(0);
        Menu.OnPressedStart();
        // After Start is pressed, audioSources holds exactly one entry, playing the button clip at
        // volume 0.65, compared to three decimals.
        var source = Assert.Single(SoundManager.singleton.audioSources).source;
        Assert.True(source.isPlaying);
        Assert.Equal("button", source.clip.name);
        Assert.Equal(0.65f, source.volume, 3);
    }
}
