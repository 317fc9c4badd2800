/*
 * Lists everything the player owns in twenty slot buttons and sells the selected entry for its
 * catalog price in gold. UpdateMenu rebuilds the items array, which maps each slot to a code, and
 * fills the detail panel from the selected slot. Update reads those codes to find which catalog
 * and index a sale refers to. After each sale the inventory is saved and the slots are rebuilt, so
 * slot positions shift when an owned weapon or armor part disappears.
 */
using UnityEngine;

//the menu where player can sell items
public class SellMenu : Menu
{
    LevelBar bar; //holds the level bar of the gun player has selected

    /// <summary>
    /// Slot codes: -1 is empty, 1 and up is a consumable item index, 30 + i is weapon i, and 50 + i
    /// is armor part i. Armor codes are also at least 30, so every check must test 50 before 30.
    /// </summary>
    int[] items;
    /// <summary>
    /// Index into items of the selected slot, starting at 0.
    /// </summary>
    int itemNum;

    Inventory inv;

    void Awake()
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
        ButtonsList["Gold"].Text = inv.Gold.ToString();

        if (ButtonsList["BtnBack"].Clicked)
        {
            SoundGallery.PlaySound("Menu2");
            MenuControl.GeneralMenuControl.ShowMenu("PregameMenu");
            Destroy(gameObject);
            return;
        }

        bool bselected = false;
        //check weapons in menu for being selected and update them
        for (int i = 0; i < 20; i++)
        {
            // Empty slots are skipped, and the first clicked slot wins and stops the loop.
            if(items[i] != -1)
            {
                if(ButtonsList["Weapon" + (i+1).ToString()].Clicked)
                {
                    SoundGallery.PlaySound("Menu5");

                    itemNum = i;
					bselected = true;
					break;
                }
            }
        }

		// The rebuild then marks only the newly chosen slot as selected.
		if(bselected)
		{
			ResetAllButtons();
			UpdateMenu();
		}

        if (ButtonsList["BtnSell"].Clicked)
        {
            SoundGallery.PlaySound("Menu4");

			//check whether selected item is armor or weapon or not and update things accordingly
            if (items[itemNum] >= 50)
            {
                    inv.ArmorParts[items[itemNum] - 50] = false;
                    inv.Gold += GlobalContent.MainGlobalContent.ArmorPartPrefabs[items[itemNum] - 50].Price;
                    itemNum = 0;
                    UpdateMenu();
                    inv.SaveInventory();
            }
            else if (items[itemNum] >= 30)
            {
                // A weapon code such as 32 clears Weapons[2] and pays WeaponPrefabs[2].Price. The
                // selection returns to slot 0 because this slot holds a different entry after the
                // rebuild.
                inv.Weapons[items[itemNum] - 30] = false;
                inv.Gold += GlobalContent.MainGlobalContent.WeaponPrefabs[items[itemNum] - 30].Price;
                itemNum = 0;
                UpdateMenu();
                inv.SaveInventory();
            }
            else
            {
                // Consumables stay listed and selected, and one unit is sold only while the count
                // is above zero.
                if (inv.ItemCount[items[itemNum]] > 0)
                {
                    inv.ItemCount[items[itemNum]]--;
                    inv.Gold += GlobalContent.MainGlobalContent.Items[items[itemNum]].Price;
                    ButtonsList["Weapon" + (itemNum+1).ToString()].Text = Inventory.PlayerInventory.ItemCount[items[itemNum]].ToString();
                    UpdateMenu();
                    inv.SaveInventory();
                }
            }
        }
	}

    //updates the state of menu gui elements
    public void UpdateMenu()
    {
        // A fresh array each call, so no code from the previous layout can remain.
        items = new int[20];
        int num = 0;
        for(int i = 0; i < 20; i++)
        {
            items[i] = -1;
            ButtonsList["Weapon" + (i + 1).ToString()].Image = null;
            ButtonsList["Weapon" + (i + 1).ToString()].InActive = true;
            ButtonsList["Weapon" + (i + 1).ToString()].Text = string.Empty;
			ButtonsList["Weapon" + (i + 1).ToString()].Selected = false;
        }

        bool[] weapons = Inventory.PlayerInventory.Weapons;
		bool[] armorParts = Inventory.PlayerInventory.ArmorParts;
        // Owned weapons fill slots first, in catalog order. For example, owning weapons 0 and 2
        // gives codes 30 and 32 in slots Weapon1 and Weapon2.
        for (int i = 0; i < GlobalContent.MainGlobalContent.WeaponPrefabs.Length; i++)
        {
            if (weapons[i])
            {
                ButtonsList["Weapon" + (num+1).ToString()].Image = GlobalContent.MainGlobalContent.WeaponPrefabs[i].Icon1;
                ButtonsList["Weapon" + (num+1).ToString()].InActive = false;
                items[num] = 30 + i;
                num++;
            }
        }


        // Every consumable from index 1 up is listed whatever its count, so index 0 is never
        // offered.
        for (int i = 1; i < GlobalContent.MainGlobalContent.Items.Length; i++)
        {
            ButtonsList["Weapon" + (num + 1).ToString()].Image = GlobalContent.MainGlobalContent.Items[i].ItemIcon;
            ButtonsList["Weapon" + (num + 1).ToString()].InActive = false;
            ButtonsList["Weapon" + (num + 1).ToString()].Text = Inventory.PlayerInventory.ItemCount[i].ToString();
            items[num] = i;
            num++;
        }

        //armor parts
        for (int i = 0; i < GlobalContent.MainGlobalContent.ArmorPartPrefabs.Length; i++)
        {
            // Owned armor parts come last. All three groups together must fit in the 20 slot
            // buttons.
            if (armorParts[i])
            {
                ButtonsList["Weapon" + (num + 1).ToString()].Image = GlobalContent.MainGlobalContent.ArmorPartPrefabs[i].Icon1;
                ButtonsList["Weapon" + (num + 1).ToString()].InActive = false;
                items[num] = 50 + i;
                num++;
            }
        }

        // The shared Weapon button previews the selected slot's icon. Price, title and info come
        // from whichever catalog the slot's code points to, tested in the same 50-then-30 order.
        ButtonsList["Weapon" + (itemNum + 1).ToString()].Selected = true;
        ButtonsList["Weapon"].Image = ButtonsList["Weapon" + (itemNum + 1).ToString()].Image;
        if (items[itemNum] >= 50)
        {
            ButtonsList["Price"].Text = GlobalContent.MainGlobalContent.ArmorPartPrefabs[items[itemNum] - 50].Price.ToString();
            ButtonsList["WeaponTitle"].Text = GlobalContent.MainGlobalContent.ArmorPartPrefabs[items[itemNum] - 50].Title;
            ButtonsList["WeaponInfo"].Text = GlobalContent.MainGlobalContent.ArmorPartPrefabs[items[itemNum] - 50].Info;
        }
        else if (items[itemNum] >= 30)
        {
            ButtonsList["Price"].Text = GlobalContent.MainGlobalContent.WeaponPrefabs[items[itemNum] - 30].Price.ToString();
            ButtonsList["WeaponTitle"].Text = GlobalContent.MainGlobalContent.WeaponPrefabs[items[itemNum] - 30].Title;
            ButtonsList["WeaponInfo"].Text = GlobalContent.MainGlobalContent.WeaponPrefabs[items[itemNum] - 30].Info;
        }
        else
        {
            ButtonsList["Price"].Text = GlobalContent.MainGlobalContent.Items[items[itemNum]].Price.ToString();
            ButtonsList["WeaponTitle"].Text = GlobalContent.MainGlobalContent.Items[items[itemNum]].Title;
            ButtonsList["WeaponInfo"].Text = GlobalContent.MainGlobalContent.Items[items[itemNum]].Info;
        }
    }

    void OnGUI()
    {
        GUI.depth = 15;
    }
}
