/*
 * Level select screen that shows four levels per page over five pages, covering levels 0 to 17.
 * Levels up to LastLevelNum from PlayerPrefs are playable. Picking one stores LevelNum and opens
 * PregameMenu. UpdateMenu redraws the four buttons for the current page and draws later levels
 * with the LockLevel1 texture.
 */
using UnityEngine;

public class LevelMenu : Menu
{
	// Use this for initialization
	/// <summary>
	/// levels 
	/// </summary>
	[HideInInspector]
	public bool[] LevelsEnable;
	Inventory inve;

	/// <summary>
	/// Highest unlocked level index; it stays 0, so only the first level is playable, when the key
	/// was never saved.
	/// </summary>
	int LastLevelNum=0;
	int pageNum=0;
	public Texture LockLevel1;
	void Awake ()
	{
		
		inve=new Inventory();
		
		UpdateButtonList();
	}

	void Start ()
	{
		inve.LoadInventory();
		LastLevelNum=0;
		if(PlayerPrefs.HasKey("LastLevelNum")){
			LastLevelNum=PlayerPrefs.GetInt("LastLevelNum");
			
		}
		UpdateMenu();
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		ButtonsList["Gold"].Text=inve.Gold.ToString();
		bool pageChanged=false;
		if (ButtonsList["BtnNext"].Clicked) {
						SoundGallery.PlaySound("Menu5");
						pageChanged=true;
						pageNum++;
						// Paging wraps around: next from page 4 goes to 0, and previous from page
						// 0 goes to 4.
						if(pageNum>4)
						{
							pageNum=0;
						}

		}

		if (ButtonsList["BtnPrevius"].Clicked) {
						SoundGallery.PlaySound("Menu5");
						pageChanged=true;
						pageNum--;
						if(pageNum<0)
						{
							pageNum=4;
						}
		}
		
		for(int i=0;i<4;i++)
		{	
			// Page 2, button 2 (i 1) is level 9; indices above 17 have no level and are ignored.
			int levelNum=pageNum*4+i;
			if(levelNum<=17)
			{
				if(levelNum<=LastLevelNum)
				{
					if (ButtonsList["Level"+(i+1).ToString()].Clicked) {
						SoundGallery.PlaySound("Menu2");
						// Saved at once so that the next menu and the level can read LevelNum from
						// PlayerPrefs.
						PlayerPrefs.SetInt("LevelNum",levelNum);
						PlayerPrefs.Save();
					
					    MenuControl.GeneralMenuControl.ShowMenu("PregameMenu");
						Destroy(gameObject);
						return;
					}
				}
			}
		}
		// Redraws after paging so the four buttons show the new page.
		if(pageChanged)
		{
		   UpdateMenu();
		}
		if (ButtonsList["BtnBack"].Clicked) {
						SoundGallery.PlaySound("Menu2");
						MenuControl.GeneralMenuControl.ShowMenu("MainMenu");
			
						Destroy(gameObject);
						return;
		}
		if (ButtonsList["BtnStore"].Clicked) {
						SoundGallery.PlaySound("Menu2");
						MenuControl.GeneralMenuControl.ShowMenu("StoreMenu");
			
						Destroy(gameObject);
						return;
		}
		if(ButtonsList["BtnAdplay"].Clicked)
		{
			SoundGallery.PlaySound("Menu2");
			AdPlayControl.MainAdPlayControl.ShowAd();
		}
	}
	public void UpdateMenu()
	{
		for(int i=0;i<4;i++)
		{	
			int levelNum=pageNum*4+i;
			if(levelNum<=17)
			{
				ButtonsList["Level"+(i+1).ToString()].gameObject.SetActive(true);
				ButtonsList["Level"+(i+1).ToString()].Image=GlobalContent.MainGlobalContent.LevelInfos[levelNum].LevelImage;
				if(levelNum>LastLevelNum)
				{
					 ButtonsList["Level"+(i+1).ToString()].Image=LockLevel1;
				}
				// Labels count from 1, so level 0 shows as 1. On page 4 only levels 16 and 17
				// appear and the other two buttons are hidden.
				ButtonsList["Level"+(i+1).ToString()].Text=(levelNum+1).ToString();
				ButtonsList["Level"+(i+1).ToString()].Reset();
			}
			else{
				ButtonsList["Level"+(i+1).ToString()].gameObject.SetActive(false);
			}
		}
	}
}
