/*
 * Connects the Soomla store to the game's pack flags. Awake registers the instance. Start
 * initializes the store with GameStoreAssets and copies purchases into GlobalContent.StorePacks,
 * which GlobalContent.Awake has already filled from PlayerPrefs.
 */
using UnityEngine;
using Soomla.Store;

public class IAPControl:MonoBehaviour {

    public static IAPControl MainIAPControl;

    void Awake()
    {
        MainIAPControl = this;
    }

    // Use this for initialization
	void Start () {
        SoomlaStore.Initialize(new Soomla.Store.Example.GameStoreAssets());
        UpdateGlobalContent();
    }
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void UpdateGlobalContent()
    {
        // For each of the four packs, checks item "RostamPack_" + (i+1), which matches Pack_0_ID
        // to Pack_3_ID. A balance of 1 marks the pack as owned; any other value leaves the flag
        // unchanged.
        for (int i = 0; i < GlobalContent.MainGlobalContent.StorePacks.Length; i++)
        {
            int bal=StoreInventory.GetItemBalance("RostamPack_" + (i + 1));
            if (bal == 1)
            {
                GlobalContent.MainGlobalContent.StorePacks[i] = true;
            }
        }

        // Owning the All pack also unlocks the other three.
        if (GlobalContent.MainGlobalContent.StorePacks[(int)Packss.All])
        {
            GlobalContent.MainGlobalContent.StorePacks[(int)Packss.Forest]=true;
            GlobalContent.MainGlobalContent.StorePacks[(int)Packss.Armor]=true;
            GlobalContent.MainGlobalContent.StorePacks[(int)Packss.Extra]=true;
        }


        // Persists the merged flags so they survive without the store.
        GlobalContent.MainGlobalContent.SaveStorePacks();
    }
    
}
