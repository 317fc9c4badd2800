/*
 * Stores the player's item counts, item slots, weapons, keys and gold, publishes the latest
 * instance through a static field, and reads the slots and gold back from PlayerPrefs.
 */
using UnityEngine;

public class InventoryOld
{
	public int[] ItemCount=new int[6];//0Potion  1Food  2Arrow  3MagicScroll  4Dager
	
	private int[] ItemIds=new int[20];
	private int[] ItemNums=new int[20];
	
	private int[] Weapons=new int[10];
	private int[] WeaponsLevel=new int[10];
	
	private int[] KeyIds=new int[4];
	
	private int DagerNum;
	private int Gold;

	public static InventoryOld PlayerInventory;
	
	public InventoryOld ()
	{
		PlayerInventory=this;
	}
	
	public void SaveInventory()
	{
	}
	
	public void LoadInventory()
	{
		ItemIds=new int[20];
		ItemNums=new int[20];
		
		for(int i=0;i<20;i++)
		{
			// Keys append the slot index, so slot 3 reads "InvItemID3"; a missing key reads as 0,
			// leaving that slot empty.
			ItemIds[i]=PlayerPrefs.GetInt("InvItemID"+i);
			ItemNums[i]=PlayerPrefs.GetInt("InvItemNum"+i);
		}
		
		Gold=PlayerPrefs.GetInt("Gold");
	}
	
	public void AddGold(int num)
	{
		Gold+=num;	
	}
	
	public bool GiveItem()
	{
		for(int i=0;i<20;i++)
		{
			// An id of 0 marks a free slot, so true means at least one of the twenty slots is
			// free.
			if(ItemIds[i]==0)
			{
				return true;
			}
		}
		
		return false;
	}
	
}
