/*
 * Burns everything within Radius. Start places an optional decal 1 unit above that lasts 10 s.
 * Every frame, each DamageControl in range takes Damage and the burn sound plays.
 */
using UnityEngine;

public class FlameA : MonoBehaviour {

	public float Radius = 1.0f;
	public float Damage = 0.1f;
	
	public GameObject DecalPrefab;
	
	private float BurnSoundTime1 = 0;
	
	// Use this for initialization
	void Start () {
		if( DecalPrefab != null)
		{
			GameObject clone = (GameObject) Instantiate( DecalPrefab);
			clone.transform.position = transform.position + new Vector3( 0, 1.0f, 0);
			Destroy( clone, 10.0f);				
		}
	}
	
	// Update is called once per frame
	void Update () {
		Collider[] c = Physics.OverlapSphere( transform.position, Radius);
		foreach( Collider c2 in c)
		{
			DamageControl d = c2.collider.gameObject.GetComponent<DamageControl>();
			if( d != null)
			{
				// Applied per frame, so 0.1 at 60 fps is 6 per second.
				d.ApplyDamage( Damage, transform.position, Vector3.zero, DamageTypes.None);
				// One timer for all targets limits the sound to one play per 0.7 s.
				if( Time.time > BurnSoundTime1 + 0.7f)
				{
					audio.PlayOneShot( SoundGallery.MainSoundGallery.SoundList[ "FireBurn1"]);
					BurnSoundTime1 = Time.time;
				}
			}
		}
	}
	
	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere( transform.position, Radius);
	}
}
