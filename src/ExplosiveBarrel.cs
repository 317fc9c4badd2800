/*
 * Adds burning and exploding to a smashable box, using the damage component and SmashParticle1 it
 * inherits. Once health drops to 3 or less, it spawns a flame child and keeps damaging itself
 * every frame. When dead it drops items, spawns particles and an optional decal, then destroys
 * itself.
 */
using UnityEngine;

public class ExplosiveBarrel : SmashBox {
	
	public GameObject FlamePrefab1;
	private bool flame = false;
	
	public GameObject DecalPrefab;
	
	// Update is called once per frame
	void Update () {
		// The flag limits the barrel to one flame.
		if( !flame && damage.Damage <= 3)
		{
			flame = true;
			GameObject clone = (GameObject ) Instantiate( FlamePrefab1);
			clone.transform.position = transform.position;
			clone.transform.parent = transform;
		}
		if( flame)
		{
			// Burns per frame, so the rate depends on frame rate: 0.005 at 60 fps is 0.3 per
			// second, which also raises Damaged every frame.
			damage.ApplyDamage( 0.005f, transform.position, Vector3.forward, DamageTypes.None);
		}
		// Reached by fire or by ordinary hits alike.
		if(damage.Dead)
		{
			// drop item
			SendMessage( "DropItems", SendMessageOptions.DontRequireReceiver);
			
			// Particles
			GameObject clone = (GameObject ) Instantiate( SmashParticle1);
			clone.transform.position = transform.position;
			clone.transform.forward = transform.forward;
			clone.transform.localScale = transform.localScale;
			Destroy( clone, 4);
			
			// Decal
			if( DecalPrefab != null)
			{
				clone = (GameObject) Instantiate( DecalPrefab);
				clone.transform.position = transform.position + new Vector3( 0, 1.0f, 0);
				Destroy( clone, 10.0f);				
			}
			
			// Destroy
			Destroy( gameObject);
		}
	}
}
