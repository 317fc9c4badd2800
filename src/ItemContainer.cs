/*
 * Spawns the pickups listed in a PickupPackage in one of two ways. DropItems throws them all at
 * once in a ring from the collider centre. StartGivigItems sets a flag, and Update then tosses one
 * pickup every 0.3 seconds from in front of the object until the list runs out.
 */
using UnityEngine;

public class ItemContainer : MonoBehaviour {
	public float DropForce=2.0f;
	public PickupPackage pickupPack;
	[HideInInspector]
	public Transform CenterTransform;
	
	//story
	private int GiveNum=0;
	private float GiveDelay=0.0f;
	private bool Giving=false;
	
	// Use this for initialization
	void Start ()
	{
		// With no centre assigned in the inspector, this object's own transform is used, and
		// DropItems then needs a collider on it.
		if(CenterTransform==null)
		{
			CenterTransform=transform;
		}	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Giving)
		{
			if(GiveNum<pickupPack.pickups.Length)
			{
				GiveDelay-=Time.deltaTime;
				
				if(GiveDelay<=0.0f)
				{
					// Fans the pickups in 10 degree steps: with 4 pickups, GiveNum 0 to 3 give
					// -20, -10, 0 and 10 degrees.
					float angle=10.0f*(-0.5f*pickupPack.pickups.Length+GiveNum);
					GameObject newObject=Instantiate(pickupPack.pickups[GiveNum++].gameObject) as GameObject;
					newObject.transform.position=transform.position+new Vector3(0f,1.0f,0f);
					// Each pickup gets 2 units along the turned forward plus 6 upward, so it
					// leaves in an arc.
					newObject.rigidbody.velocity=Quaternion.Euler(new Vector3(0f,angle,0.0f))*(2.0f*transform.forward)+new Vector3(0f,6.0f,0f);
					GiveDelay=0.3f;
					
					if(audio!=null)
					{
						audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Land1"]);
					}
				}
			}
			else
			{
				Giving=false;
			}	
		}	
	}
	
	public void DropItems()
	{
		Random.seed++;
		
		float offset=Random.Range(0,90);
		// Spreads the pickups evenly after a random whole offset of 0 to 89 degrees, so 4 pickups
		// land 90 degrees apart.
		float angle=360.0f/pickupPack.pickups.Length;
		for(int i=0;i<pickupPack.pickups.Length;i++)
		{
			GameObject newObject=Instantiate(pickupPack.pickups[i].gameObject) as GameObject;
			newObject.transform.position=CenterTransform.collider.bounds.center;
			// Each pickup is thrown with 5 upward and DropForce outward along its own heading.
			newObject.rigidbody.velocity=Quaternion.Euler(new Vector3(0f,offset+i*angle,0.0f))*new Vector3(0f,5f,DropForce);
		}
	}
	
	public void StartGivigItems()
	{
		Giving=true;
	}
}
