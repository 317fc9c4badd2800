/*
 * Projectile that flies straight along its spawn forward direction at 14 units per second, grows
 * each frame, and checks a 0.4 radius sphere for hits. The first hit deals 3 damage if the
 * collider has a DamageControl. It also spawns a hit effect and destroys the projectile.
 */
using UnityEngine;

public class MagicProjectileA : MonoBehaviour {
	private Vector3 forward;
	private float speed=14f;
	private float scale=2f;
	private bool stop;
	public GameObject HitParticlePrefab1;
	[HideInInspector]
	public Collider Creator;
	
	// Use this for initialization
	void Start () {
		forward=transform.forward;
		// Starts at a random scale between 2 and 3, which Update then grows by 2 per second.
		scale=Random.Range(2f,3f);
	}
	
	// Update is called once per frame
	void Update () {
		
		scale+=2f*Time.deltaTime;
		transform.localScale=scale*Vector3.one;
		
		
		Collider[] Colliders=Physics.OverlapSphere(transform.position,0.4f);
		
		for(int i=0;i<Colliders.Length;i++)
		{
			// Trigger volumes and the shooter's own collider never count as hits.
			if(Colliders[i].isTrigger||Colliders[i]==Creator)
			{
				continue;
			}
		
			DamageControl dm=Colliders[i].collider.gameObject.GetComponent<DamageControl>();
			
			if(dm!=null)
			{
				dm.ApplyDamage(3f,transform.position,forward,DamageTypes.None);
			}
			
			// Any other collider ends the projectile, even one without a DamageControl.
			stop=true;
			
			GameObject HitParticle1=Instantiate(HitParticlePrefab1) as GameObject;
			HitParticle1.transform.position=transform.position;
			Destroy(HitParticle1,2f);
			
			Destroy(gameObject);
			break;
		}
			
		// The move still happens on the frame of a hit, because Destroy takes effect only at the
		// end of the frame.
		transform.position+=Time.deltaTime*speed*forward;
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color=Color.red;
		Gizmos.DrawWireSphere(transform.position,0.4f);
	}
}
