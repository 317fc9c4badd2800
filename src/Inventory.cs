/*
 * Tracks the player's items, weapons, upgrades, armor parts and gold as arrays indexed by item,
 * weapon and upgrade enums. Each entry is saved to PlayerPrefs under its field name plus index.
 * The newest instance becomes PlayerInventory. LoadInventory, ResetInventory or ResetInventoryTest
 * must run before any save, because only they create ArmorParts. LoadInventory also reads
 * GlobalContent's StorePacks to decide which weapons the store may offer. Most changes are written
 * back immediately through SaveInventory.
 */
using UnityEngine;

public class Inventory {
    public int CurrentWeapon;

    /// <summary>
    /// One name per item slot, ten entries to match NumberOfItems.
    /// </summary>
    string[] ItemNames={"Gold","Gem","Meat","Metal","Dager","Feather","Feather","Feather","Feather","Feather"};

    public int[] ItemCount=new int[NumberOfItems];

    /// <summary>
    /// Owned flag per weapon. WeaponsLevel and WeaponInStore use the same index.
    /// </summary>
    public bool[] Weapons=new bool[WeaponGallery.AllWeaponsLen];

    public const int NumberOfItems=10;

    public static Inventory PlayerInventory = null;
    public int[] WeaponsLevel = new int[WeaponGallery.AllWeaponsLen];
    public bool[] WeaponInStore = new bool[WeaponGallery.AllWeaponsLen];
    public int[] Upgrades = new int[UpgradeGallery.NumberOfUpgrades];

    public int[] KeyIds = new int[4];

    public int Gold = 0;
    public bool[] ArmorParts;
    
    public bool ArmorPartsInStore = false;

    public Inventory()
    {
        // Each construction replaces the static reference.
        PlayerInventory = this;
    }

	// Use this for initialization
	void Start () {
        SaveInventory();
	}
	

    /// <summary>
    /// Each of the three save methods calls PlayerPrefs.Save itself.
    /// </summary>
    public void SaveInventory()
    {

        SaveWeapons();
        SaveItems();
        SaveUpgrades();
    }

    public void SaveWeapons()
    {
        for (int i = 0; i < WeaponGallery.AllWeaponsLen; i++)
        {
            // Unlike the pack flags, both true and false are written, so a weapon can become
            // unowned on disk.
            if (Weapons[i])
            {
                PlayerPrefs.SetInt("Weapons" + i, 1);
            }
            else
            {
                PlayerPrefs.SetInt("Weapons" + i, 0);
            }
            if (WeaponInStore[i])
            {
                PlayerPrefs.SetInt("WeaponInStore" + i, 1);
            }
            else
            {
                PlayerPrefs.SetInt("WeaponInStore" + i, 0);
            }
            PlayerPrefs.SetInt("WeaponsLevel" + i, WeaponsLevel[i]);
        }
        PlayerPrefs.SetInt("CurrentWeapon", CurrentWeapon);

        PlayerPrefs.Save();
    }


    public void SaveItems()
    {

        for (int i = 0; i < NumberOfItems; i++)
        {
            PlayerPrefs.SetInt("InvItemCount" + i, ItemCount[i]);
        }



        // Armor has five parts, so ArmorParts must hold at least five entries.
        for (int i = 0; i < 5; i++)
        {
            if (ArmorParts[i])
            {
                PlayerPrefs.SetInt("ArmorParts" + i, 1);
            }
            else
            {
                PlayerPrefs.SetInt("ArmorParts" + i, 0);
            }

        }

        PlayerPrefs.SetInt("Gold", Gold);

        PlayerPrefs.Save();
    }

    public void SaveUpgrades()
    {
        for (int i = 0; i < UpgradeGallery.NumberOfUpgrades; i++)
        {
            PlayerPrefs.SetInt("Upgrades" + i, Upgrades[i]);
        }
        PlayerPrefs.Save();
    }




    public void LoadInventory()
    {
        // Missing keys read as 0, so a first load gives empty item counts, no weapons and upgrades
        // at level 0.
        ItemCount = new int[NumberOfItems];
        for (int i = 0; i < NumberOfItems; i++)
        {
            ItemCount[i] = PlayerPrefs.GetInt("InvItemCount" + i);
        }


        Weapons = new bool[WeaponGallery.AllWeaponsLen];
        WeaponsLevel = new int[WeaponGallery.AllWeaponsLen];
        WeaponInStore = new bool[WeaponGallery.AllWeaponsLen];
        for (int i = 0; i < WeaponGallery.AllWeaponsLen; i++)
        {
            Weapons[i] = PlayerPrefs.GetInt("Weapons" + i) == 1;
            WeaponsLevel[i] = PlayerPrefs.GetInt("WeaponsLevel" + i);

            WeaponInStore[i] = PlayerPrefs.GetInt("WeaponInStore" + i) == 1;
        }


        // Without the Forest pack, these five weapons are hidden from the store whatever was
        // saved.
        if (!GlobalContent.MainGlobalContent.StorePacks[(int)Packss.Forest])
        {
            WeaponInStore[(int)global::Weapons.MithrilHammer] = false;
            WeaponInStore[(int)global::Weapons.MithrilSword] = false;
            WeaponInStore[(int)global::Weapons.MithrilTwin] = false;
            WeaponInStore[(int)global::Weapons.SteelAxe] = false;
            WeaponInStore[(int)global::Weapons.MithrilAxe] = false;
        }


        CurrentWeapon = 0;

        CurrentWeapon = PlayerPrefs.GetInt("CurrentWeapon");

        // If the saved weapon is not owned, falls back to the lowest owned index. For example,
        // saved 3 with only index 1 owned gives 1; with no weapon owned it stays -1.
        if (CurrentWeapon == -1 || Weapons[CurrentWeapon] == false )
        {
            CurrentWeapon = -1;
            for (int i = 0; i < WeaponGallery.AllWeaponsLen; i++)
            {
                if (Weapons[i])
                {
                    CurrentWeapon = i;
                    break;
                }
            }
        }

        Upgrades = new int[UpgradeGallery.NumberOfUpgrades];
        for (int i = 0; i < UpgradeGallery.NumberOfUpgrades; i++)
        {
            Upgrades[i] = PlayerPrefs.GetInt("Upgrades" + i);
        }

        ArmorParts = new bool[5];
        for (int i = 0; i < 5; i++)
        {
            ArmorParts[i] = PlayerPrefs.GetInt("ArmorParts" + i) == 1;
        }

        // Armor parts are offered in the store only with the Armor pack.
        ArmorPartsInStore = GlobalContent.MainGlobalContent.StorePacks[(int)Packss.Armor];

        Gold = PlayerPrefs.GetInt("Gold");
        // Writes the normalized values back to disk, such as the corrected CurrentWeapon.
        SaveInventory();
        PlayerPrefs.Save();
    }



    public void ResetInventory()
    {
        ItemCount = new int[NumberOfItems];
        for (int i = 0; i < NumberOfItems; i++)
        {
            ItemCount[i] = 0;
        }

        // A new game holds one gold coin item. The copper sword is the only owned weapon and is
        // equipped.
        ItemCount[(int)Items.GoldCoin] = 1;


        Weapons = new bool[WeaponGallery.AllWeaponsLen];
        WeaponsLevel = new int[WeaponGallery.AllWeaponsLen];
        WeaponInStore = new bool[WeaponGallery.AllWeaponsLen];
        for (int i = 0; i < WeaponGallery.AllWeaponsLen; i++)
        {
            Weapons[i] = false;
            WeaponsLevel[i] = 0;
            WeaponInStore[i] = false;
        }


        Weapons[(int)global::Weapons.CopperSword] = true;
        WeaponInStore[(int)global::Weapons.CopperSword] = true;

        Upgrades = new int[UpgradeGallery.NumberOfUpgrades];
        for (int i = 0; i < UpgradeGallery.NumberOfUpgrades; i++)
        {
            Upgrades[i] = 0;
        }

        CurrentWeapon = (int)global::Weapons.CopperSword;

        ArmorParts = new bool[5];
        for (int i = 0; i < 5; i++)
        {
            ArmorParts[i] = false;
        }

        SaveInventory();
    }

    public void ResetInventoryTest()
    {
        ItemCount = new int[NumberOfItems];
        for (int i = 0; i < NumberOfItems; i++)
        {
            // Test setup: five of every item, all weapons owned and listed, and every upgrade at
            // level 3.
            ItemCount[i] = 5;
        }


        Weapons = new bool[WeaponGallery.AllWeaponsLen];
        WeaponsLevel = new int[WeaponGallery.AllWeaponsLen];
        WeaponInStore = new bool[WeaponGallery.AllWeaponsLen];
        for (int i = 0; i < WeaponGallery.AllWeaponsLen; i++)
        {
            Weapons[i] = true;
            WeaponsLevel[i] = 0;
            WeaponInStore[i] = true;
        }

        Upgrades = new int[UpgradeGallery.NumberOfUpgrades];
        for (int i = 0; i < UpgradeGallery.NumberOfUpgrades; i++)
        {
            Upgrades[i] = 3;
        }

        CurrentWeapon = (int)global::Weapons.CopperSword;


        ArmorParts = new bool[5];
        for (int i = 0; i < 5; i++)
        {
            ArmorParts[i] = false;
        }
        SaveInventory();
    }

    public void AddGold(int num)
    {
        // A negative num lowers the total. The whole inventory is saved after every call.
        Gold += num;
        SaveInventory();
    }

    public bool GiveItem()
    {
        return false;
    }



    public void UseMeat()
    {
        // Eating requires life below maximum and at least one meat. It then heals through
        // HealFactor with 0.3 and counts toward the MeadPick challenge.
        if (Hero.MainHero.damage.Damage < Hero.MainHero.damage.MaxDamage && ItemCount[(int)Items.Meat] > 0)
        {
            ItemCount[(int)Items.Meat] --;
            Hero.MainHero.HealFactor(0.3f);

            ChallengeControl.MainChallengeControl.ChallengeCounts[(int)ChallengeTypes.MeadPick]++;
        }
    }
}
