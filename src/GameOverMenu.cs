/*
 * Game over screen that fades in over 0.4 seconds and shows the last and best level stored in
 * PlayerPrefs, with an exit that loads the MainMenu scene.
 */
using UnityEngine;

public class GameOverMenu : Menu
{


    // Use this for initialization
    void Awake()
    {
        UpdateButtonList();
    }

    // Use this for initialization
    void Start()
    {
        FadeSystem.CurrentFadeSystem.StartFadeIn(0.4f);
        // The exit button calls ExitGame through its ButtonClicked event instead of being polled
        // in Update.
        ButtonsList["BtnExit"].ButtonClicked += ExitGame;

        Show();
        // GetInt returns 0 for a key that was never saved.
        int lastLevel = PlayerPrefs.GetInt("LastLevel");
        int bestLevel = PlayerPrefs.GetInt("BestLevel");
        ButtonsList["BtnLevel"].Text = "Level : " + lastLevel;
        ButtonsList["BtnBestLevel"].Text = "Best Level : " + bestLevel;
    }
    void Update()
    {
    }
    public void ExitGame()
    {
        Application.LoadLevel("MainMenu");
    }
}
