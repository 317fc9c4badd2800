/*
 * Shop screen that lists up to 20 buyable entries on the buttons Weapon1 to Weapon20 and lets the
 * player buy the selected one with gold. UpdateMenu rebuilds the slot list. It stores a numeric
 * code per slot in items, and Update decodes that code to find the price and the owned flag or
 * count to change. Awake creates the Inventory and the button list. Start loads the inventory
 * before the first rebuild. After each purchase the inventory is saved and the list is rebuilt.
 */
using UnityEngine;

public class BuyMenu : Menu
{
    LevelBar bar;
    /// <summary>
    /// Slot codes for the 20 buttons: -1 is empty, 0–29 is an index into Items, 30 + i is weapon
    /// prefab i and 50 + i is armor part i; for example, 52 is armor part 2.
    /// </summary>
    int[] items;
    /// <summary>
    /// Index of the selected slot in items; it starts at 0, the first slot.
    /// </summary>
    int itemNum;
    Inventory inv;

    // Use this for initialization
    void Awake()
    {
        inv = new Inventory();
        // ButtonsList is filled here, so Start and Update can look up buttons by name.
        UpdateButtonList();
    }

    void Start()
    {
        // The inventory has to be loaded before UpdateMenu reads gold and counts.
        inv.LoadInventory();
        UpdateMenu();
    }
    void Update()
    {
        // The gold label is refreshed every frame, so gold changes show without a rebuild.
        ButtonsList["Gold"].Text = inv.Gold.ToString();

        if (ButtonsList["BtnAdplay"].Clicked)
        {
            SoundGallery.PlaySound("Menu2");
            AdPlayControl.MainAdPlayControl.ShowAd();
        }
        if (ButtonsList["BtnBack"].Clicked)
        {
            SoundGallery.PlaySound("Menu2");
            MenuControl.GeneralMenuControl.ShowMenu("PregameMenu");
            // The menu object is destroyed, and the return keeps the rest of Update from touching
            // its buttons this frame.
            Destroy(gameObject);
            return;
        }
        bool update = false;
        // Empty slots (-1) are skipped so their buttons can't be selected, and only the first
        // clicked slot counts.
        for (int i = 0; i < 20; i++)
        {
            if (items[i] != -1)
            {
                if (ButtonsList["Weapon" + (i + 1).ToString()].Clicked)
                {
                    SoundGallery.PlaySound("Menu5");
                    itemNum = i;
                    update = true;
                    break;
                }
            }
        }

        if (update)
        {
            // Button states are reset before the rebuild marks the new selection.
            ResetAllButtons();
            UpdateMenu();
        }
        if (ButtonsList["BtnBuy"].Clicked)
        {
            SoundGallery.PlaySound("Menu4");
            // Codes are tested from the highest range down: an armor code such as 51 is also >=
            // 30, so this order keeps it out of the weapon branch.
            if (items[itemNum] >= 50)
            {
                if (inv.Gold >= GlobalContent.MainGlobalContent.ArmorPartPrefabs[items[itemNum] - 50].Price)
                {
                    // A bought armor part becomes owned and drops out of the list on the next
                    // rebuild, so the selection goes back to slot 0.
                    inv.ArmorParts[items[itemNum] - 50] = true;
                    inv.Gold -= GlobalContent.MainGlobalContent.ArmorPartPrefabs[items[itemNum] - 50].Price;
                    itemNum = 0;
                    UpdateMenu();
                    inv.SaveInventory();
                }
            }
            else if (items[itemNum] >= 30)
            {
                if (inv.Gold >= GlobalContent.MainGlobalContent.WeaponPrefabs[items[itemNum] - 30].Price)
                {
                    // A bought weapon is no longer listed after the rebuild, so the selection is
                    // moved back to slot 0 as well.
                    inv.Weapons[items[itemNum] - 30] = true;
                    inv.Gold -= GlobalContent.MainGlobalContent.WeaponPrefabs[items[itemNum] - 30].Price;
                    itemNum = 0;
                    UpdateMenu();
                    inv.SaveInventory();
                }
            }
            else
            {
                if (inv.Gold >= GlobalContent.MainGlobalContent.Items[items[itemNum]].Price)
                {
                    // Consumables stay listed, so the selection is kept; only the count label and
                    // the gold change.
                    inv.ItemCount[items[itemNum]]++;
                    inv.Gold -= GlobalContent.MainGlobalContent.Items[items[itemNum]].Price;
                    ButtonsList["Weapon" + (itemNum + 1).ToString()].Text = Inventory.PlayerInventory.ItemCount[items[itemNum]].ToString();
                    UpdateMenu();
                    inv.SaveInventory();
                }
            }
        }
    }
    public void UpdateMenu()
    {
        // A fresh array is built on each rebuild and every slot starts empty and inactive. num
        // then fills slots in order: store weapons not yet owned, every Items entry from index 1,
        // and unowned armor parts when StorePacks[2] is set. All of these together have to fit in
        // 20 slots.
        items = new int[20];

        int num = 0;
        for (int i = 0; i < 20; i++)
        {
            items[i] = -1;
            ButtonsList["Weapon" + (i + 1).ToString()].Image = null;
            ButtonsList["Weapon" + (i + 1).ToString()].InActive = true;
            ButtonsList["Weapon" + (i + 1).ToString()].Text = string.Empty;
            ButtonsList["Weapon" + (i + 1).ToString()].Selected = false;
        }
        bool[] weapons = Inventory.PlayerInventory.Weapons;
        bool[] weaponInStore = Inventory.PlayerInventory.WeaponInStore;
        bool[] armorParts = Inventory.PlayerInventory.ArmorParts;
        for (int i = 0; i < GlobalContent.MainGlobalContent.WeaponPrefabs.Length; i++)
        {
            if (!weapons[i] && weaponInStore[i])
            {
                ButtonsList["Weapon" + (num + 1).ToString()].Image = GlobalContent.MainGlobalContent.WeaponPrefabs[i].Icon1;
                ButtonsList["Weapon" + (num + 1).ToString()].InActive = false;
                items[num++] = 30 + i;
            }
        }

        for (int i = 1; i < GlobalContent.MainGlobalContent.Items.Length; i++)
        {
            ButtonsList["Weapon" + (num + 1).ToString()].Image = GlobalContent.MainGlobalContent.Items[i].ItemIcon;
            ButtonsList["Weapon" + (num + 1).ToString()].InActive = false;
            ButtonsList["Weapon" + (num + 1).ToString()].Text = Inventory.PlayerInventory.ItemCount[i].ToString();

            items[num++] = i;
        }
        if (GlobalContent.MainGlobalContent.StorePacks[2])
        {

            for (int i = 0; i < GlobalContent.MainGlobalContent.ArmorPartPrefabs.Length; i++)
            {
                if (!armorParts[i])
                {
                    ButtonsList["Weapon" + (num + 1).ToString()].Image = GlobalContent.MainGlobalContent.ArmorPartPrefabs[i].Icon1;
                    ButtonsList["Weapon" + (num + 1).ToString()].InActive = false;
                    items[num++] = 50 + i;
                }
            }
        }



        // The selected slot is highlighted and its icon is copied to the large Weapon preview.
        // Price, title and info come from the table that its code points into.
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
        GUI.depth = 2;
    }
}
