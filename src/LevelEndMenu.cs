/*
 * End-of-level screen that stops game time and makes the level's reward weapon available in the
 * store. It then saves the inventory and shows the current item counts. Resume saves the inventory
 * and challenge progress and hands control back through GameControl.EndLevel. Exit shows an ad and
 * loads the MainMenu scene.
 */
using UnityEngine;

public class LevelEndMenu : MainMenu
{
    // Use this for initialization
    int levelNum;
    void Awake()
    {
        UpdateButtonList();
    }

    void Start()
    {
        // A timeScale of 0 freezes time-driven updates while this screen is open.
        Time.timeScale = 0f;
        levelNum = PlayerPrefs.GetInt("LevelNum");
        // A RewardWeapon of -1 means no reward, so the reward icon and title are hidden.
        if (GlobalContent.MainGlobalContent.CurrentLevel.RewardWeapon != -1)
        {
            ButtonsList["Reward"].Image = GlobalContent.MainGlobalContent.WeaponPrefabs[GlobalContent.MainGlobalContent.CurrentLevel.RewardWeapon].Icon1;
            ButtonsList["RewardText"].Text = GlobalContent.MainGlobalContent.WeaponPrefabs[GlobalContent.MainGlobalContent.CurrentLevel.RewardWeapon].Title;
            // Setting WeaponInStore makes BuyMenu list that weapon as long as it isn't already
            // owned.
            Inventory.PlayerInventory.WeaponInStore[GlobalContent.MainGlobalContent.CurrentLevel.RewardWeapon] = true;
        }
        else
        {
            ButtonsList["Reward"].gameObject.SetActive(false);
            ButtonsList["RewardTitle"].gameObject.SetActive(false);
        }

        Inventory.PlayerInventory.SaveInventory();
        levelNum += 1;

        int num = 0;
        // Slots are filled from Items index 1, the same order BuyMenu uses, so Weapon1 shows
        // Items[1].
        for (int i = 1; i < GlobalContent.MainGlobalContent.Items.Length; i++)
        {
            ButtonsList["Weapon" + (num + 1).ToString()].Image = GlobalContent.MainGlobalContent.Items[i].ItemIcon;
            ButtonsList["Weapon" + (num + 1).ToString()].InActive = false;
            ButtonsList["Weapon" + (num + 1).ToString()].Text = Inventory.PlayerInventory.ItemCount[i].ToString();


            num++;
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (ButtonsList["Resume"].Clicked)
        {
            Inventory.PlayerInventory.SaveInventory();
            ChallengeControl.MainChallengeControl.Save();
            GameControl.MainGameControl.EndLevel();
            SoundGallery.PlaySound("Menu2");
        }
        if (ButtonsList["Exit"].Clicked)
        {
            
               TaplighInterface.Instance.ShowAd("YOUR_AD_UNIT_ID");
            SoundGallery.PlaySound("Menu2");
            Application.LoadLevel("MainMenu");
        }

    }
}
