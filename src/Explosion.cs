/*
 * Deals a single burst of damage on spawn to every DamageControl within Radius, sends each one
 * ForceShock and shakes the main camera.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {
	
	public float Radius = 4;
	public float Damage = 5;
	
	// Use this for initialization
	void Start () {
		Collider[] c = Physics.OverlapSphere( transform.position, Radius);
		for( int i = 0; i < c.Length; ++i)
		{
			if( c[ i].gameObject == null)
				continue;
			// Only the collider's own GameObject is searched, not its parents.
			DamageControl dc = c[ i].gameObject.GetComponent<DamageControl>();
			if( dc != null)
			{
				// Vector3.zero is passed as the direction, since the blast has no single heading.
				dc.ApplyDamage( Damage, transform.position, Vector3.zero, DamageTypes.None);
				dc.gameObject.SendMessage( "ForceShock", SendMessageOptions.DontRequireReceiver);
			}
		}
		CameraControl.MainCamera.StartShake( 1.0f, 1.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere( transform.position, Radius);
	}
}
