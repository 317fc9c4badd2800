/*
 * Projectile that travels along its spawn forward direction at 10 units per second for up to two
 * seconds, checking a one unit sphere each frame. The first collider with a DamageControl, other
 * than the creator or a part tagged DragonPart, takes 3 damage and is sent ForceShock. The
 * projectile then stops moving.
 */
using UnityEngine;

public class ShockWaveProjectile : MonoBehaviour {
	
	private Vector3 forward;
	private float Radius=0.5f;
	private float speed=10f;
	private bool stop;
	private float startTime;
	[HideInInspector]
	public Collider Creator;
	
	// Use this for initialization
	void Start () {
		forward=transform.forward;
		
		startTime=Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!stop)
		{
		Radius+=Time.deltaTime;
		
		transform.position+=Time.deltaTime*speed*forward;
		
		// Masks in every layer except layer 2, Unity's built-in Ignore Raycast layer.
		int mask=1<<2;
		mask=~mask;
		
		Collider[] Colliders=Physics.OverlapSphere(transform.position,1.0f,mask);
		
		for(int i=0;i<Colliders.Length;i++)
		{
			if(Colliders[i]==Creator||Colliders[i].gameObject.tag=="DragonPart")
			{
				continue;
			}
		
			DamageControl dm=Colliders[i].collider.gameObject.GetComponent<DamageControl>();
			
			// Colliders without a DamageControl do not stop the wave, which passes through them.
			if(dm!=null)
			{
				dm.ApplyDamage(3f,transform.position,forward,DamageTypes.None);
				
				// DontRequireReceiver lets the message reach objects that have no ForceShock
				// method without raising an error.
				dm.gameObject.SendMessage("ForceShock",SendMessageOptions.DontRequireReceiver);
				
				stop=true;
				
				return;
			}
		}
				
		if(Time.time>startTime+2f)
		{
			stop=true;
		}
		}
	}
}
