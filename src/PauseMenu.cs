/*
 * Handles the pause screen's three buttons: resume the game and remove this menu, show a reward
 * ad, or show a Tapligh ad and reload the MainMenu scene.
 */
using UnityEngine;

//this class is the menu that opens when player pauses the game
public class PauseMenu : MainMenu
{
	void Awake()
    {
        UpdateButtonList();
    }

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
    {
        if (ButtonsList["Resume"].Clicked)
        {
            SoundGallery.PlaySound("Menu2");
            GameControl.MainGameControl.ResumeGame();

            Destroy(gameObject);
        }

        if (ButtonsList["WatchVideo"].Clicked)
        {
			AdPlayControl.MainAdPlayControl.ShowAd();
        }

        if (ButtonsList["Exit"].Clicked)
        {
			// The ad call is made before the scene load starts.
			TaplighInterface.Instance.ShowAd("TAPLIGH_EXIT_AD_TOKEN");

            SoundGallery.PlaySound("Menu2");
			Application.LoadLevel("MainMenu");
        }
	}
}
