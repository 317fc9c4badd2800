/*
 * Paired teleport pads: Start links both ends to each other. A player entering one pad is moved to
 * the other, and a one second fade in plays.
 */
using UnityEngine;

public class PlayerTeleport : MonoBehaviour {
	public PlayerTeleport OtherEnd;
	
	private float teleportTime;
	// Use this for initialization
	void Start () {
		if(OtherEnd!=null)
		{
			OtherEnd.OtherEnd=this;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider coll)
	{
		if(Time.time>teleportTime+1.0f)
		{
			if(OtherEnd!=null)
			{
				if(coll.gameObject.tag=="Player")
				{
					Hero.MainHero.transform.position=OtherEnd.transform.position;
					// Stamping the destination pad's time stops it from sending the player back
					// within one second.
					OtherEnd.teleportTime=Time.time;
					FadeSystem.CurrentFadeSystem.StartFadeIn(1.0f);
				}
			}
		}
	}
	
	void OnDrawGizmos()
	{
		if(OtherEnd!=null)
		{
			Gizmos.color=Color.red;
			Gizmos.DrawLine(transform.position,OtherEnd.transform.position);
		}
	}
}
