/*
 * Sells four content packs through Soomla and pays gold for watched Tapligh video ads. A purchase
 * asks IAPControl to refresh GlobalContent.StorePacks. For packs that unlock content, it also sets
 * EnableNewWeapons or EnableArmorParts in PlayerPrefs so that MainMenu grants the content on its
 * next Start. UpdateMenu greys out the buttons of packs already owned. Video rewards go through a
 * callback and a countdown kept in the Price5 label.
 */
using UnityEngine;

//the earlier version of store system
public class StoreMenu : Menu
{
    Inventory inve;

    void Awake()
    {
        inve = new Inventory();
        UpdateButtonList();
    }

    // Use this for initialization
    void Start()
    {
        UpdateMenu();
        inve.LoadInventory();
    }

    // Update is called once per frame
    void Update()
    {
        ButtonsList["Gold"].Text = inve.Gold.ToString();

        if (ButtonsList["BtnAdplay"].Clicked)
        {
            SoundGallery.PlaySound("Menu2");
            AdPlayControl.MainAdPlayControl.ShowAd();
        }

        if (ButtonsList["BtnBack"].Clicked)
        {
            SoundGallery.PlaySound("Menu2");
            MenuControl.GeneralMenuControl.ShowMenu("MainMenu");
            Destroy(gameObject);
            return;
        }

        if (ButtonsList["BtnBuy1"].Clicked)
        {
            SoundGallery.PlaySound("Menu2");
            Soomla.Store.StoreInventory.BuyItem("RostamPack_1");
            IAPControl.MainIAPControl.UpdateGlobalContent();
            UpdateMenu();
        }

        if (ButtonsList["BtnBuy2"].Clicked)
        {
            SoundGallery.PlaySound("Menu2");
            Soomla.Store.StoreInventory.BuyItem("RostamPack_2");
            IAPControl.MainIAPControl.UpdateGlobalContent();
            // The flag alone unlocks nothing; MainMenu applies it once StorePacks[1] reads as
            // owned.
            PlayerPrefs.SetInt("EnableNewWeapons", 1);
            PlayerPrefs.Save();
            UpdateMenu();
        }

        if (ButtonsList["BtnBuy3"].Clicked)
        {
            SoundGallery.PlaySound("Menu2");
            Soomla.Store.StoreInventory.BuyItem("RostamPack_3");
            IAPControl.MainIAPControl.UpdateGlobalContent();
            PlayerPrefs.SetInt("EnableArmorParts", 1);
            PlayerPrefs.Save();
            UpdateMenu();
        }

        if (ButtonsList["BtnBuy4"].Clicked)
        {
            SoundGallery.PlaySound("Menu2");
            Soomla.Store.StoreInventory.BuyItem("RostamPack_4");
            IAPControl.MainIAPControl.UpdateGlobalContent();
            PlayerPrefs.SetInt("EnableArmorParts", 1);
            // The fourth pack sets both flags.
            PlayerPrefs.SetInt("EnableNewWeapons", 1);
            PlayerPrefs.Save();
            UpdateMenu();
        }

        if (ButtonsList["BtnBuy5"].Clicked)
        {
            SoundGallery.PlaySound("Menu2");
            TaplighShowVideo();
        }
    }

    //sets states of gui elements on menu
    public void UpdateMenu()
    {
        // Button BtnBuy(i+1) maps to StorePacks[i], so pack 1 is index 0. Every button is first
        // made active, then disabled if owned.
        for(int i = 0;i < 4;i++)
        {
            ButtonsList["BtnBuy" + (i+1).ToString()].InActive = false;
            if(GlobalContent.MainGlobalContent.StorePacks[i])
            {
                ButtonsList["BtnBuy" + (i+1).ToString()].InActive = true;
            }
        }
    }
		
	public void TaplighShowVideo()
	{
		// The callback is registered before the ad is shown so that this ad's result reaches
		// checkTapligh.
		TaplighInterface.Instance.OnShowAdListener = checkTapligh;
		TaplighInterface.Instance.ShowAd ("TAPLIGH_VIDEO_AD_TOKEN");
	}
	
	public void checkTapligh(ShowAdResult result,string token)
	{
		Debug.Log ("The Token is : "+token);
		
		// Only the clicked, closed-after-full-view and closed-on-view results call the reward
		// step; the other results are only logged.
		switch (result) {
		case ShowAdResult.BAD_TOKEN_USED:
			Debug.Log ("UNITY :  SHOW AD RESULT : BAD TOKEN ");
			break;
		case ShowAdResult.INTERNAL_ERROR:
			Debug.Log("UNITY :  SHOW AD RESULT : INTERNAL ERROR");
			break;
		case ShowAdResult.NO_AD_READY:
			Debug.Log("UNITY :  SHOW AD RESULT : NO ADD READY ");
			break;
		case ShowAdResult.NO_INTERNET_ACSSES:
			Debug.Log("UNITY :  SHOW AD RESULT : NO INTERNET ACCESS");
			break;
		case ShowAdResult.AD_VIEWED_COMPLETELY:	
			Debug.Log ("UNITY :  SHOW AD RESULT : AD VIEW COMPLETELTY");
			break;
		case ShowAdResult.AD_CLICKED:
			Debug.Log("UNITY :  SHOW AD RESULT : AD CLICKED");
			TaplighAdCompletelyShowed();
			break;
		case ShowAdResult.AD_IMAGE_CLOSED:
			Debug.Log("UNITY :  SHOW AD RESULT : AD IMAGE CLOSED");
			break;
		case ShowAdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW:
			Debug.Log("UNITY :  SHOW AD RESULT : AD CLOSED AFTRE FULL VIEW");
			TaplighAdCompletelyShowed();
			break;
		case ShowAdResult.AD_VIDEO_CLOSED_ON_VIEW:
			Debug.Log("UNITY :  SHOW AD RESULT : AD VIDEO CLOSED ON VIEW");
			TaplighAdCompletelyShowed();
			break;
		}
	}
	
	public void TaplighAdCompletelyShowed()
	{
		// The Price5 label counts the remaining views. Each counted result lowers it by one, and a
		// counted result while it reads 0 gives 50 gold, saves, and disables the button. Starting
		// from 2, the third counted view pays.
		if(ButtonsList["Price5"].Text == "0")
		{
			inve.AddGold(50);
			
			inve.SaveInventory();
			
			ButtonsList["BtnBuy5"].InActive = true;
		}
		else
		{
			int viewsLeft;
			int.TryParse (ButtonsList["Price5"].Text.ToString(), out viewsLeft);
			viewsLeft--;
			ButtonsList["Price5"].Text = viewsLeft.ToString();
		}
	}
}
