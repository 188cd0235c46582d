// The engine's part: the two scenes as the engine's scene files would hold them, built on the
// engine stand-in in stubs/. Build index 0 is the main menu, 1 the level. The tests build their
// scenes through these same builders.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        SceneManager.Register(0, BuildMenu);
        SceneManager.Register(1, BuildLevel);
    }

    static void BuildMenu()
    {
        var mixer = BuildSound();
        var canvas = Make("Canvas").transform;
        var levelPanel = Make("LevelPanel", canvas, false);
        var buttons = new Button[5];
        var menu = Add<MainMenuUi>(Make("MainMenuUi"),
            ("closePanel", Make("ClosePanel", canvas, false)),
            ("reviewPanel", Make("ReviewPanel", canvas, false)),
            ("settingsPanel", Make("SettingsPanel", canvas, false)),
            ("characterObject", Make("Character")),
            ("socialPanel", Make("SocialPanel", canvas, false)),
            ("settingsMenuObj", Add<Animator>(Make("SettingsMenu", canvas)).gameObject),
            ("socialMenuObj", Add<Animator>(Make("SocialMenu", canvas)).gameObject),
            ("panelMain", Make("MainPanel", canvas)),
            ("panelLevel", levelPanel),
            ("audioMixer", mixer),
            ("lvlButtons", buttons),
            ("facebookUrl", "https://example.com/facebook"),
            ("twitterUrl", "https://example.com/twitter"),
            ("websiteUrl", "https://example.com/site"),
            ("reviewUrl", "https://example.com/review"));
        Set(menu, SoundImages(canvas));
        for (int i = 0; i < buttons.Length; i++)
        {
            int level = i + 1;
            var buttonObject = Make("Level " + level, levelPanel.transform);
            buttons[i] = Add<Button>(buttonObject);
            Add<Image>(buttonObject);
            Add<Text>(Make("Text", buttonObject.transform), ("text", level.ToString()));
            buttons[i].onClick.AddListener(() => menu.Openlevel(level));
        }
    }

    static void BuildLevel()
    {
        var mixer = BuildSound();
        var canvas = Make("Canvas").transform;
        var ui = Add<UiManager>(Make("UiManager"),
            ("skipLevelwithAd", Add<Button>(Make("SkipButton", canvas))),
            ("audioMixer", mixer),
            ("LevelNumber", Add<Text>(Make("LevelNumber", canvas))),
            ("mPauseMenuObject", Make("PauseMenu", canvas, false)),
            ("mFlagAnimation", Add<Animator>(Make("Flag")).gameObject),
            ("mThankYouPanel", Make("ThankYouPanel", canvas, false)),
            ("reviewPanel", Make("ReviewPanel", canvas, false)),
            ("reviewUrl", "https://example.com/review"),
            ("rateUsUrl", "https://example.com/rate"));
        Set(ui, SoundImages(canvas));
        var levelManager = Add<LevelManager>(Make("LevelManager"));
        // Hints for levels 1, 2 and 2; each is an inactive button whose Index is its place in the array.
        var hints = new[] { 1, 2, 2 }.Select((level, i) =>
        {
            var hint = Make("Hint " + i, canvas, false);
            Add<Button>(hint);
            Add<TutItem>(hint, ("Index", i));
            return new TutData { tutIndex = i, levelnum = level, showObject = hint };
        }).ToArray();
        Add<TutorialPoint>(Make("TutorialPoint"), ("tutorialDatas", hints), ("mLevelManager", levelManager));
        Add<AdFrequency>(Make("AdFrequency"));

        var player = Make("Player", tag: "Player");
        Add<CharacterControl>(player, ("speed", 5f));
        Add<Collider2D>(player);
        // The player's feet are tagged "DestroyPlatform": their landing makes a vanishing platform go.
        Add<Collider2D>(Make("Feet", player.transform, tag: "DestroyPlatform"));
        var portalA = Make("PortalA", x: 10);
        var portalB = Make("PortalB", x: 30);
        Add<CircleCollider2D>(portalA);
        Add<CircleCollider2D>(portalB);
        Add<PortalObject>(portalA, ("bindedChannel", portalB));
        Add<PortalObject>(portalB, ("bindedChannel", portalA));

        // The bullet to copy lies under an inactive holder, as a prefab lies outside the scene.
        var bullet = Make("Bullet", Make("Prefabs", active: false).transform);
        Add<BulletScript>(bullet);
        Add<Collider2D>(bullet);
        Add<ShooterEnemy>(Make("Shooter", x: 20),
            ("objectToShoot", bullet), ("speeds", 10f), ("intervalPeriod", 1f), ("BulletDirection", DirectionData.Direction.Left));
        Add<Collider2D>(Make("Platform", tag: "Platform", x: -5));
        Add<MovingPlatform>(Make("MovingPlatform", x: 40), ("limit", 4f), ("secondsForOneLength", 2f));
        var vanishing = Make("VanishingPlatform", tag: "Platform", x: 50);
        Add<Collider2D>(vanishing);
        Add<DisapearOnHit>(vanishing, ("m_TimeOut", 1.5f));
        Add<PoolingDestroyer>(Make("PooledObject"), ("timer", 2f));
        Add<TweenTest>(Make("TweenTest", x: 5));
    }

    /// <summary>
    /// The SoundManager of both scenes: its own AudioSource plays the looping music, and each of its
    /// Sounds has a blank clip and a volume of its own. Returns the scene's mixer.
    /// </summary>
    static AudioMixer BuildSound()
    {
        var mixer = new AudioMixer("maintheme", "sfxval");
        var sounds = Enum.GetValues<SoundManager.Sounds>().Select(sound =>
            new SoundData { soundEnum = sound, audioClip = new AudioClip { name = sound.ToString(), length = 0.5f }, volume = 0.5f + 0.05f * (int)sound }).ToList();
        var soundObject = Make("SoundManager");
        Add<AudioSource>(soundObject, ("clip", sounds[0].audioClip), ("loop", true)).Play();
        Add<SoundManager>(soundObject, ("soundDataList", sounds), ("audioMixer", mixer));
        return mixer;
    }

    /// <summary>
    /// The three sound Images and the two sprites with which both UIs show the sound settings.
    /// </summary>
    static (string, object)[] SoundImages(Transform canvas) => new (string, object)[]
    {
        ("SoundGameObject", Add<Image>(Make("Sound", canvas))),
        ("sfxGameObject", Add<Image>(Make("Sfx", canvas))),
        ("bgmGameObject", Add<Image>(Make("Bgm", canvas))),
        ("soundOn", new Sprite { name = "soundOn" }),
        ("soundOff", new Sprite { name = "soundOff" }),
    };

    static GameObject Make(string name, Transform parent = null, bool active = true, string tag = "Untagged", float x = 0)
    {
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.SetParent(parent);
        gameObject.transform.position = new Vector3(x, 0, 0);
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// Adds a component with its serialized fields, private ones too, set as a scene file sets them.
    /// </summary>
    static T Add<T>(GameObject gameObject, params (string field, object value)[] fields) where T : Component
    {
        var part = gameObject.AddComponent<T>();
        Set(part, fields);
        return part;
    }

    static void Set(Component part, params (string field, object value)[] fields)
    {
        foreach (var (field, value) in fields)
            part.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(part, value);
    }
}
