/*
 * In-game weapon picker. Start packs the owned weapons into up to 15 slot buttons and highlights
 * the current one. Update switches the hero's weapon when a slot is clicked, and Resume unpauses
 * and closes the menu. The weapons array maps each slot index to a prefab index, with -1 for an
 * empty slot.
 */
using UnityEngine;

public class WeaponsMenu : Menu
{
	private int weaponNum;
	private int[] weapons;
    private LevelBar bar;

	public WeaponsMenu()
	{

	}
	
	// Use this for initialization
	void Awake()
	{
		UpdateButtonList();
	}

	// Use this for initialization
	void Start()
	{
		bool[] w = Inventory.PlayerInventory.Weapons;
		weapons = new int[15];

		for (int i = 0; i < 15; i++)
		{
			weapons[i] = -1;
			ButtonsList["Weapon" + (i + 1)].InActive = true;
		}

		// Owned weapons fill slots in prefab order, so owning prefabs 0 and 3 gives weapons {0, 3,
		// -1, ...}. The inventory's Weapons array needs at least as many entries as WeaponPrefabs,
		// and at most 15 weapons may be owned.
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

		// weaponNum stays -1 when the current weapon is in no slot, and then no slot is
		// highlighted.
		weaponNum = -1;
		for (int i = 0; i < 15; i++)
		{
			if (weapons[i] == Inventory.PlayerInventory.CurrentWeapon)
			{
				weaponNum = i;
				break;
			}
		}

		if (weaponNum != -1)
		{
			ButtonsList["Weapon" + (weaponNum + 1)].Selected = true;
			ButtonsList["Weapon"].Image = 
				GlobalContent.MainGlobalContent.WeaponPrefabs[weapons[weaponNum]].Icon1;
			ButtonsList["WeaponTitle"].Text = 
				GlobalContent.MainGlobalContent.WeaponPrefabs[weapons[weaponNum]].Title;
			ButtonsList["WeaponInfo"].Text = 
				GlobalContent.MainGlobalContent.WeaponPrefabs[weapons[weaponNum]].Info;
			bar = (LevelBar)ButtonsList["Level"];
			bar.Level = Inventory.PlayerInventory.WeaponsLevel[Inventory.PlayerInventory.CurrentWeapon];
		}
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
					SoundGallery.PlaySound("Menu4");
					weaponNum = i;
					itemChanged = true;
					break;
				}
			}
		}

		if (itemChanged)
		{
			// Clears the old highlight before marking the new slot.
			ResetAllButtons();
			ButtonsList["Weapon" + (weaponNum + 1)].Selected = true;
			ButtonsList["Weapon"].Image = 
				GlobalContent.MainGlobalContent.WeaponPrefabs[weapons[weaponNum]].Icon1;
			ButtonsList["WeaponTitle"].Text = 
				GlobalContent.MainGlobalContent.WeaponPrefabs[weapons[weaponNum]].Title;
			ButtonsList["WeaponInfo"].Text = 
				GlobalContent.MainGlobalContent.WeaponPrefabs[weapons[weaponNum]].Info;
			Hero.MainHero.ChangeWeapon(weapons[weaponNum]);
			bar.Level = Inventory.PlayerInventory.WeaponsLevel[Inventory.PlayerInventory.CurrentWeapon];
		}
		
		if (ButtonsList["Resume"].Clicked)
		{
            SoundGallery.PlaySound("Menu2");
			GameControl.MainGameControl.ResumeGame();
			Destroy(gameObject);
		}
		
	}

	public void UpdateButtons()
	{
	}

	void OnGUI()
	{
		// Lower GUI depth draws on top, so elements at depth 10 appear over this menu.
		GUI.depth = 15;
	}

	/// <summary>
	/// Lays the slot buttons out in columns of five: slot i goes to column i/5 and row i%5. Weapon7
	/// is slot 6, so it lands at (0.14+0.1, 0.2+0.15) = (0.24, 0.35).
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
