/*
 * Hides a tutorial item when its button is clicked and writes the PlayerPrefs key "tut" plus
 * Index. TutorialPoint.CheckTut takes that key as meaning the tutorial is already done.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TutItem : MonoBehaviour
{
    Button thisButton;
    [SerializeField] int Index;

    void Start()
    {
        // The listener is added in code, so this object needs a Button component.
        thisButton = GetComponent<Button>();
        thisButton.onClick.AddListener(Skipped);
    }

    void Skipped()
    {
        PlayerPrefs.SetString("tut"+ Index.ToString(), "ACTIVATED");
        gameObject.SetActive(false);
    }

   
}
