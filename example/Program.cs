// The start: does the engine's part. It registers the two scenes, loads the main menu as the engine
// does at launch, then plays a short session as a player would and prints what each step changed.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

const float frame = 0.02f;
Scenes.Register();
SceneManager.LoadScene(0);
Engine.Run(1, frame);
Console.WriteLine("> Main menu: main panel shown " + (GameObject.Find("MainPanel") != null) + ", level panel shown " + (GameObject.Find("LevelPanel") != null));

GameObject.Find("MainMenuUi").GetComponent<MainMenuUi>().OnPressedStart();
Console.WriteLine("> Start pressed: main panel shown " + (GameObject.Find("MainPanel") != null) + ", level panel shown " + (GameObject.Find("LevelPanel") != null));

Engine.Click(GameObject.Find("Level 1").GetComponent<Button>());
Engine.Run(2, frame);
Console.WriteLine("> Level 1 clicked: scene " + SceneManager.GetActiveScene().buildIndex + " open, level number reads " + GameObject.Find("LevelNumber").GetComponent<Text>().text
    + ", hint shown " + (GameObject.Find("Hint 0") != null));

var platform = GameObject.Find("MovingPlatform").transform;
Engine.Run(150, frame);
var bullet = GameObject.Find("Bullet(Clone)").transform;
Console.WriteLine("> 3 seconds later: the shooter at x 20 has fired, its first bullet is at x " + bullet.position.x.ToString("F1")
    + "; the moving platform went from x 40 to x " + platform.position.x.ToString("F1"));

UiManager.pInstance.TogglePauseMenu();
float pausedAt = bullet.position.x;
Engine.Run(50, frame);
Console.WriteLine("> Paused: pause menu shown " + (GameObject.Find("PauseMenu") != null) + ", bullet stayed at x " + pausedAt.ToString("F1") + ": " + (bullet.position.x == pausedAt));

UiManager.pInstance.GoToMainMenu();
Engine.Run(1, frame);
Console.WriteLine("> Back to the menu: scene " + SceneManager.GetActiveScene().buildIndex + " open, game time scale " + Time.timeScale);
