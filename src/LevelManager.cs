using UnityEngine;

/// <summary>
/// At level start takes the level chosen in the menu from PlayerPrefs "selectedlvl", then shows its
/// number and its tutorial hints.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public static int currentLevel;

    void Start()
    {
        currentLevel = PlayerPrefs.GetInt("selectedlvl");
        UiManager.pInstance.LevelNumUpdate();
        TutorialPoint.pInstance.CheckTut();
    }
}
