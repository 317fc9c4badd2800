/*
 * Weapon upgrade screen outside the level. It keeps its own Inventory and rebuilds the
 * owned-weapon slots in UpdateMenu after every selection or purchase. Each level costs one item
 * from ItemCount[2], up to level 10. Resume returns to the pregame menu.
 */
using UnityEngine;

public class WpnUpgradeMenu : Menu
{
	private int weaponNum;
	private int[] weapons;
    private LevelBar bar;
	private Inventory inv;

	public WpnUpgradeMenu()
	{

	}
	
	// Use this for initialization
	void Awake()
	{
		inv = new Inventory();
		UpdateButtonList();		
		// UpdateButtonList fills ButtonsList, so the bar can only be fetched after it runs.
		bar = (LevelBar)ButtonsList["Level"];
	}

	// Use this for initialization
	void Start()
	{
		inv.LoadInventory();
        // Slot 0 holds the first owned weapon, so at least one weapon must be owned before
        // UpdateMenu reads weapons[0].
        weaponNum = 0;
        UpdateMenu();
	}
	
	// Update is called once per frame
	void Update()
	{
		bool itemChanged = false;
		for (int i = 0; i < 15; i++)
		{
			if (weapons[i] != -1)
			{
				if (ButtonsList["Weapon" + (i + 1)].Clicked)
				{
					SoundGallery.PlaySound("Menu5");
					weaponNum = i;
					itemChanged = true;
					break;
				}
			}
		}

		if (itemChanged)
		{
			UpdateMenu();
		}

		if (ButtonsList["BtnUpgrade"].Clicked)
		{
            // A level 4 weapon with 2 items becomes level 5 with 1 item left. At level 10, or with
            // no items, the click does nothing.
            if (inv.WeaponsLevel[weapons[weaponNum]] < 10 && inv.ItemCount[2] > 0)
            {
                SoundGallery.PlaySound("Menu3");
                inv.WeaponsLevel[weapons[weaponNum]]++;
                inv.ItemCount[2]--;

                inv.SaveInventory();
                UpdateMenu();
            }
		}		
		
		if (ButtonsList["Resume"].Clicked)
		{
            SoundGallery.PlaySound("Menu2");
			MenuControl.GeneralMenuControl.ShowMenu("PregameMenu");
			Destroy(gameObject);
			return;
		}
	}

	public void UpdateMenu()
	{
		ResetAllButtons();

		bool[] w = inv.Weapons; 
		// Rebuilt on every call from the menu's own inventory.
		weapons = new int[15];
		
		for (int i = 0; i < 15; i++)
		{
			weapons[i] = -1;
			ButtonsList["Weapon" + (i + 1)].InActive = true;
		}
		
		int j = 0;
		for (int i = 0; i < GlobalContent.MainGlobalContent.WeaponPrefabs.Length; i++)
		{
			if (w[i])
			{
				ButtonsList["Weapon" + (j + 1)].Image =
					GlobalContent.MainGlobalContent.WeaponPrefabs[i].Icon1;
				ButtonsList["Weapon" + (j + 1)].InActive = false;
				weapons[j++] = i;
			}			
		}



		ButtonsList["BtnUpgrade"].InActive = false;
		ButtonsList["Weapon" + (weaponNum + 1)].Selected = true;
		ButtonsList["Weapon"].Image = 
			GlobalContent.MainGlobalContent.WeaponPrefabs[weapons[weaponNum]].Icon1;
		ButtonsList["WeaponTitle"].Text = 
			GlobalContent.MainGlobalContent.WeaponPrefabs[weapons[weaponNum]].Title;
		ButtonsList["WeaponInfo"].Text = 
			GlobalContent.MainGlobalContent.WeaponPrefabs[weapons[weaponNum]].Info;
		bar.Level = inv.WeaponsLevel[weapons[weaponNum]];

        // Disabled at level 10 or with no items, the two cases where Update's purchase check
        // fails.
        if (inv.WeaponsLevel[weapons[weaponNum]] == 10 || inv.ItemCount[2] == 0)
            ButtonsList["BtnUpgrade"].InActive = true;

        ButtonsList["Iron"].Text = inv.ItemCount[2].ToString();
	}

	/// <summary>
	/// Uses the same five-per-column grid as the in-game weapon menu.
	/// </summary>
	public override void ArrangeButtons()
	{
		base.ArrangeButtons();
		
		int j = 0;
		int k = 0;
		
		Vector3 offset = new Vector3(0.14f, 0.2f, 0f);
		
		for (int i = 0; i < 15; i++)
		{
			if (ButtonsList.ContainsKey("Weapon" + (i + 1)))
			{
				ButtonsList["Weapon" + (i + 1)].transform.position = offset +
					new Vector3(j * 0.1f, k * 0.15f, 0f);
			}
			
			k++;
			
			if (k >= 5)
			{
				k = 0;
				j++;
			}
		}
	}	
};
