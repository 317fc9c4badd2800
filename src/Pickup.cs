/*
 * Collectable item. On Start it rolls a random Count, and three seconds later it makes its
 * rigidbody kinematic. Once it is older than one second, a player inside its trigger collects it.
 * Collection plays a particle, adds the item through GiveToPlayer, shows a message carrying its
 * icon and destroys the object. GiveToPlayer picks the inventory counter by matching ItemName.
 */
using UnityEngine;

public class Pickup : MonoBehaviour {
	
	public string ItemName="None";
	public int MinCount=1;
	public int MaxCount=1;
	public int Price=1;
	public int ItemID=0;
	public Texture ItemIcon;
	public Texture ItemInfo;
	public string Title;
	public string Info;
	public GameObject MsgPrefab;
	public GameObject PickParticle1;
	
	public int Count=1;
	
	private float CreateTime;
	// Use this for initialization
	void Start () {
		CreateTime=Time.time;
		// The int Random.Range excludes its upper bound, so the +1 makes MaxCount reachable:
		// MinCount 1 and MaxCount 3 give 1, 2 or 3.
		Count=Random.Range(MinCount,MaxCount+1);
	}
	
	// Update is called once per frame
	void Update () {
		// After three seconds the body turns kinematic and no longer reacts to physics.
		if(rigidbody!=null&&!rigidbody.isKinematic&&Time.time>CreateTime+3.0f)
		{
			rigidbody.isKinematic=true;
		}
	}
	void OnTriggerStay(Collider coll)
	{
		// A pickup younger than one second cannot be collected.
		if(Time.time>CreateTime+1.0f)
		{
			if(coll.gameObject.tag=="Player")
			{
				if(PickParticle1!=null)
				{
					GameObject Particle=Instantiate(PickParticle1) as GameObject;
					Particle.transform.position=transform.position+new Vector3(0f,0.5f,0f);
					Destroy(Particle,2f);
				}
				
				PickUp();
				
				GameObject msg=Instantiate(MsgPrefab) as GameObject;
				msg.transform.position=transform.position;
				GuiElm3D ge=msg.GetComponent<GuiElm3D>();
				ge.Background=ItemIcon;
				
				// This Destroy runs even when GiveToPlayer returned false and the item was not
				// added.
				Destroy(gameObject);
			}
		}
	}
	
	public void PickUp()
	{
		if(GiveToPlayer())
		{
			Destroy(gameObject);	
		}
	}
	
	//Return true means we can pick this up
	public bool GiveToPlayer()
	{
		if(ItemName=="Gold")
		{
			GameControl.MainGameControl.inGameMenu.ShowGoldMessage();
			// Gold adds the whole rolled Count, while every other item below adds just one,
			// whatever Count is.
			GameControl.MainGameControl.PlayerInventory.AddGold(Count);
			return true;
		}
		
		if(ItemName=="Meat")
		{
			GameControl.MainGameControl.PlayerInventory.ItemCount[(int)Items.Meat]++;
			return true;
		}
		
		if(ItemName=="Iron")
		{
			// Iron, Scroll and Dager go to fixed ItemCount slots 2, 3 and 4, and Meat to the slot
			// given by Items.Meat.
			GameControl.MainGameControl.PlayerInventory.ItemCount[2]++;
			return true;
		}
		if(ItemName=="Scroll")
		{
			GameControl.MainGameControl.PlayerInventory.ItemCount[3]++;
			return true;
		}
		if(ItemName=="Dager")
		{
			GameControl.MainGameControl.PlayerInventory.ItemCount[4]++;
			return true;
		}
		
		return false;	
	}
	
}
