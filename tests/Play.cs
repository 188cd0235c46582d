using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as on a new device and opens one of the example's scenes.
/// </summary>
static class Play
{
    public const float Frame = 0.25f;

    /// <summary>
    /// Clears PlayerPrefs and the game's static state as a fresh launch does, lets onDevice store
    /// what the device already holds, loads the scene and runs its first frame.
    /// </summary>
    public static void Open(int scene, Action onDevice = null)
    {
        PlayerPrefs.DeleteAll();
        Time.time = 0;
        Time.timeScale = 1;
        SoundManager.mute = false;
        UiManager.horizontal = 0;
        onDevice?.Invoke();
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Run(1);
    }

    public static void Run(int frames) => Engine.Run(frames, Frame);

    public static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    public static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// What the stand-ins print (the browser, the share sheet, the ad service) while action runs.
    /// </summary>
    public static string Printed(Action action)
    {
        var saved = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { action(); } finally { Console.SetOut(saved); }
        return printed.ToString();
    }
}
