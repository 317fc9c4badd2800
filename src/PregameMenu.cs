/*
 * Prepares the player for a level chosen earlier. It reads LevelName and LevelNum from
 * PlayerPrefs, shows gold, and opens the buy, sell, upgrade and store menus through MenuControl.
 * Start either loads the level scene directly or, when the level has a story, hands the story's
 * name to the StoryViewer scene. The menu runs either as its own PreLevel scene or inside the menu
 * flow, and both entry and Back behave differently in each case.
 */
using UnityEngine;

//the class of menu that is opened before entering levels to help player prepare the level
public class PregameMenu : Menu
{
    Inventory inve;
    int LevelNum;
    string LevelName;

    void Awake()
    {
        inve = new Inventory();
        UpdateButtonList();
    }

	// Use this for initialization
	void Start ()
    {
        inve.LoadInventory();
        LevelName = PlayerPrefs.GetString("LevelName");
        LevelNum = PlayerPrefs.GetInt("LevelNum");

        // Only as a standalone scene does it reset the time scale and start its own fade in.
        if(Application.loadedLevelName == "PreLevel")
        {
            Time.timeScale = 1;
            FadeSystem.CurrentFadeSystem.Clear();
            FadeSystem.CurrentFadeSystem.StartFadeIn(2);
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        ButtonsList["Gold"].Text = inve.Gold.ToString();
	
        if (ButtonsList["BtnStart"].Clicked)
        {
            SoundGallery.PlaySound("Menu1");

            // LevelNum is zero-based, so level 0 loads scene Level1. An empty StoryName means the
            // level has no story slides.
            if(GlobalContent.MainGlobalContent.LevelInfos[LevelNum].StoryName == string.Empty)
            {
                Application.LoadLevel("Level" + (LevelNum + 1).ToString());
            }
            else
            {
                // StoryViewer reads this key to pick its story, and it then loads the level
                // itself.
                PlayerPrefs.SetString("CurrentStory", GlobalContent.MainGlobalContent.LevelInfos[LevelNum].StoryName);
                PlayerPrefs.Save();

                Application.LoadLevel("StoryViewer");
            }
            return;
        }

        if (ButtonsList["BtnBuy"].Clicked)
        {
            SoundGallery.PlaySound("Menu2");
            MenuControl.GeneralMenuControl.ShowMenu("BuyMenu");
            Destroy(gameObject);
            return;
        }

        if (ButtonsList["BtnSell"].Clicked)
        {
            SoundGallery.PlaySound("Menu2");
            MenuControl.GeneralMenuControl.ShowMenu("SellMenu");
            Destroy(gameObject);
            return;
        }

        if (ButtonsList["BtnUpgrade"].Clicked)
        {
            SoundGallery.PlaySound("Menu2");
            MenuControl.GeneralMenuControl.ShowMenu("UpgradeMenu");
            Destroy(gameObject);
            return;
        }

        if (ButtonsList["BtnUpgradeWpn"].Clicked)
        {
            MenuControl.GeneralMenuControl.ShowMenu("WeaponUpgradeMenu");
            Destroy(gameObject);
            return;
        }

        if (ButtonsList["BtnStore"].Clicked)
        {
            SoundGallery.PlaySound("Menu2");
            MenuControl.GeneralMenuControl.ShowMenu("StoreMenu");
            Destroy(gameObject);
            return;
        }

        if (ButtonsList["BtnAdplay"].Clicked)
        {
            SoundGallery.PlaySound("Menu2");
			AdPlayControl.MainAdPlayControl.ShowAd();
        }

        //to go to previous menu
        if (ButtonsList["BtnBack"].Clicked)
        {
            SoundGallery.PlaySound("Menu2");

            // In its own scene, Back reloads the MainMenu scene. In the menu flow, it shows
            // LevelMenu and destroys this menu.
            if(Application.loadedLevelName == "PreLevel")
            {
                Application.LoadLevel("MainMenu");
            }
            else
            {
                MenuControl.GeneralMenuControl.ShowMenu("LevelMenu");
                Destroy(gameObject);
                return;
            }
        }
	}
}
