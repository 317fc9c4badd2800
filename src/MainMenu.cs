/*
 * Runs the main menu. On entry it applies pending save flags from PlayerPrefs: a full reset, a
 * return from a finished level, and packs newly bought in StoreMenu. Each frame it then shows gold
 * and turns button clicks into menu switches, ads, URLs or quitting. A menu switch calls
 * MenuControl.ShowMenu, destroys this object and returns, so no later button in the same frame is
 * handled. Flags written elsewhere, such as LevelEnded or the Enable flags, are read and cleared
 * here.
 */
using System;
using UnityEngine;

//this menu used as the main menu of the game
public class MainMenu : Menu
{
    Inventory inve;

    /// <summary>
    /// The entries line up with AdsImages by index, and linkNum picks both.
    /// </summary>
    private string[] AdsLinks = { "http://cafebazaar.ir/app/com.example.AppOne", 
						         "https://cafebazaar.ir/app/com.example.AppTwo", 
							     "https://cafebazaar.ir/app/com.example.AppThree" };
    public Texture[] AdsImages;

    /// <summary>
    /// Index 0 to 2, picked once in Start and used for both the banner image and the link it opens.
    /// </summary>
    private int linkNum;

    void Awake()
    {
        inve = new Inventory();
        UpdateButtonList();

        // Registers this menu on the shared stack as soon as it is created, before Start runs.
        MenuControl.GeneralMenuControl.MenuStack.Push(this);
    }

    // Use this for initialization
    void Start()
    {
        //initialize the inventory of player
        inve.LoadInventory();

        Time.timeScale = 1;
        FadeSystem.CurrentFadeSystem.Clear();
        FadeSystem.CurrentFadeSystem.StartFadeIn(2);

        //reset things if reseting was requested
        if (!PlayerPrefs.HasKey("ResetSave") || PlayerPrefs.GetInt("ResetSave") == 1)
        {
            // Runs when the ResetSave key has never been written, as on a first launch, or has
            // been set to 1. The inventory and challenges are overwritten with defaults and saved.
            inve = new Inventory();
            inve.ResetInventory();
            inve.SaveInventory();
            ChallengeControl chc = new ChallengeControl();
            chc.ResetChallenges();
            chc.Save();
            // LastLevelNum is set only when absent, so existing level progress survives a reset.
            if (!PlayerPrefs.HasKey("LastLevelNum"))
            {
                PlayerPrefs.SetInt("LastLevelNum", 0);
                PlayerPrefs.Save();
            }

            PlayerPrefs.SetInt("ResetSave", 0);
            PlayerPrefs.Save();
        }

		//show advertisment images
        linkNum = UnityEngine.Random.Range(0, 3);
        // Random.Range with int arguments excludes the upper bound, so linkNum is 0, 1 or 2 and
        // AdsImages needs at least three entries.
        ButtonsList["BtnAds1"].Image = AdsImages[linkNum];

        //determine if we have to open stats menu:
        bool bopenstats = (PlayerPrefs.GetInt("LevelEnded") == 1);
        // Returning from a finished level skips the main menu and opens PregameMenu. Because of
        // the early return, the pack checks below wait for a later visit.
        if (bopenstats) //open stats menu :)
        {
            PlayerPrefs.SetInt("LevelEnded", 0);
            PlayerPrefs.Save();
            MenuControl.GeneralMenuControl.ShowMenu("PregameMenu");
            Destroy(gameObject);
            return;
        }


        //enable new weapons if new pack is bought
        bool bEnableNew = (PlayerPrefs.GetInt("EnableNewWeapons") == 1);
        if (bEnableNew) //enable new weapons :)
        {
            // StorePacks[1] is the pack bought through BtnBuy2. The flag is cleared only once the
            // pack reads as owned, so the unlock is retried on every visit until then.
            if (GlobalContent.MainGlobalContent.StorePacks[1])
            {
                Inventory tempinve = new Inventory();
                tempinve.LoadInventory();
                tempinve.Weapons[3] = true;
                tempinve.Weapons[4] = true;
                tempinve.Weapons[5] = true;
                tempinve.Weapons[6] = true;
                tempinve.Weapons[8] = true;
                // Only the weapon data is written, through SaveWeapons.
                tempinve.SaveWeapons();

                PlayerPrefs.SetInt("EnableNewWeapons", 0);
                PlayerPrefs.Save();
            }

            // For the fourth pack this calls a static setDisabled on an Android plugin class; this
            // branch leaves EnableNewWeapons set.
            if (GlobalContent.MainGlobalContent.StorePacks[3])
            {
                AndroidJavaClass jclass = new AndroidJavaClass("ir.adad.AdadUnityPlugin");
                jclass.CallStatic("setDisabled", "true");
            }
        }


        //enable new armor parts if new pack is bought
        bool bEnableNewParts = (PlayerPrefs.GetInt("EnableArmorParts") == 1);
        if (bEnableNewParts) //enable new armor parts :)
        {
            // StorePacks[2] is the third pack; as above, EnableArmorParts stays set until the pack
            // reads as owned.
            if (GlobalContent.MainGlobalContent.StorePacks[2])
            {
                Inventory tempinve = new Inventory();
                tempinve.LoadInventory();
                tempinve.ArmorParts[0] = true;
                tempinve.ArmorParts[1] = true;
                tempinve.ArmorParts[2] = true;
                tempinve.ArmorParts[3] = true;
                tempinve.ArmorParts[4] = true;
                tempinve.SaveItems();

                PlayerPrefs.SetInt("EnableArmorParts", 0);
                PlayerPrefs.Save();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        ButtonsList["Gold"].Text = inve.Gold.ToString();

        //when player clicked on some option, go to menu or level
        if (ButtonsList["BtnCombat"].Clicked)
        {
            inve.AddGold(5);
            inve.SaveInventory();
        }

        if (ButtonsList["BtnStory"].Clicked)
        {
            SoundGallery.PlaySound("Menu2");
            MenuControl.GeneralMenuControl.ShowMenu("LevelMenu");
            Destroy(gameObject);
            return;
        }

        if (ButtonsList["BtnChallenges"].Clicked)
        {
            SoundGallery.PlaySound("Menu2");
            MenuControl.GeneralMenuControl.ShowMenu("ChallengeMenu");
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
            // Unlike the menu switches, showing an ad keeps this menu open and running.
            AdPlayControl.MainAdPlayControl.ShowAd();
        }

        if (ButtonsList["BtnSettings"].Clicked)
        {
        }

        if (ButtonsList["BtnTest"].Clicked)
        {
            Inventory newInve = new Inventory();
            // Loads the test inventory and moves level progress to 17.
            newInve.ResetInventoryTest();
            newInve.SaveInventory();
            PlayerPrefs.SetInt("LastLevelNum", 17);
            PlayerPrefs.Save();
        }

        if(ButtonsList["BtnAds1"].Clicked)
        {
            // Opens the link paired with the banner image chosen in Start.
            Application.OpenURL(AdsLinks[linkNum]);
        }

        if (ButtonsList["BtnCmnt"].Clicked)
        {
			Application.OpenURL ("bazaar://details?id=com.example.RostamBOMFree");
        }

        if (ButtonsList["BtnExit"].Clicked)
        {
            Application.Quit();
        }

        //for debugging purposes
        if (Input.GetKeyDown(KeyCode.F1))
        {
            // F1 resets the inventory and sets level progress to 0, like the first-run reset but
            // without touching challenges.
            Inventory newInve = new Inventory();
            newInve.ResetInventory();
            newInve.SaveInventory();

            PlayerPrefs.SetInt("LastLevelNum", 0);
            PlayerPrefs.Save();
        }
    }
}
