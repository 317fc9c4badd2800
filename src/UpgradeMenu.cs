/*
 * Menu for buying ability upgrades. Each upgrade row has three level buttons, named by a title
 * plus 1 to 3. Clicking a button selects that level, and BtnUpgrade buys it with items from
 * ItemCount[3]. The menu keeps its own Inventory, loaded in Start and saved after each purchase,
 * and UpdateMenu redraws every button from it.
 */
using UnityEngine;

public class UpgradeMenu : Menu
{
	private Inventory inv;
    private int currentUpgrad;
    private int currentLevel;

    /// <summary>
    /// These are the button name prefixes, so UpgradeGallery.NumberOfUpgrades must not exceed four.
    /// </summary>
    string[] titles = new string[] { "Health", "FistChain", "WpnChain", "HeavyAttack" };

    public Texture InactiveImg1;
    public Texture InactiveSelectedImg1;
    public Texture ActiveImg1;
    public Texture ActiveSelectedImg1;

	// Use this for initialization
	void Awake ()
	{
		inv = new Inventory();
		UpdateButtonList();
	}

	// Use this for initialization
	void Start ()
	{
        inv.LoadInventory();
        UpdateMenu();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (ButtonsList["BtnBack"].Clicked)
		{
			SoundGallery.PlaySound("Menu2");
			MenuControl.GeneralMenuControl.ShowMenu("PregameMenu");
			Destroy(gameObject);
			return;
		}

        bool upgradeChanged = false;
        for (int i = 0; i < UpgradeGallery.NumberOfUpgrades; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (ButtonsList[titles[i] + (j + 1)].Clicked)
                {
                    SoundGallery.PlaySound("Menu5");
                    currentUpgrad = i;
                    currentLevel = j;
                    upgradeChanged = true;
                    break;
                }
            }
        }
        if (upgradeChanged) 
            UpdateMenu();

        if (ButtonsList["BtnUpgrade"].Clicked)
        {
            // Only the next unowned level can be bought, up to the third, and the level at index j
            // costs j+1 items. With Health at 1 owned, the second button costs 2 and raises Health
            // to 2.
            if (currentLevel == inv.Upgrades[currentUpgrad] && currentLevel <= 2 && inv.ItemCount[3] >= (currentLevel + 1))
            {
                SoundGallery.PlaySound("Menu6");
                inv.ItemCount[3] -= (currentLevel + 1);
                inv.Upgrades[currentUpgrad]++;
                UpdateMenu();
                inv.SaveInventory();
            }
        }        
	}

    public void UpdateMenu()
    {
        ButtonsList["BtnUpgrade"].InActive = false;

        for (int i = 0; i < UpgradeGallery.NumberOfUpgrades; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                ButtonsList[titles[i] + (j + 1)].InActive = false;
                ButtonsList[titles[i] + (j + 1)].Selected = false;

                // Owned levels get active art. The next level keeps inactive art but stays
                // clickable, and levels beyond it are disabled.
                if (j < inv.Upgrades[i])
                {
                    ButtonsList[titles[i] + (j + 1)].Background = ActiveImg1;
                    ButtonsList[titles[i] + (j + 1)].BackgroundClicked = ActiveSelectedImg1;
                    ButtonsList[titles[i] + (j + 1)].BackgroundSelected = ActiveSelectedImg1;
                }
                else
                {
                    ButtonsList[titles[i] + (j + 1)].Background = InactiveImg1;
                    if (j > inv.Upgrades[i])
                        ButtonsList[titles[i] + (j + 1)].InActive = true;
                }
            }
        }

        ButtonsList[titles[currentUpgrad] + (currentLevel + 1)].Selected = true;

        // Buying is blocked when the selected level is already owned.
        if (currentLevel < inv.Upgrades[currentUpgrad])
            ButtonsList["BtnUpgrade"].InActive = true;

        // UpgradeInfos needs an entry for each upgrade, each holding at least three infos.
        ButtonsList["UpgradeInfo"].Image = GlobalContent.MainGlobalContent.UpgradeInfos[currentUpgrad].Infos[currentLevel];
        ButtonsList["Price"].Text = (currentLevel + 1).ToString();
        ButtonsList["Scroll"].Text = inv.ItemCount[3].ToString();
    }
};
