/*
 * Flies as a growing fireball along the direction it had at spawn. Each frame it damages
 * overlapping DamageControls, skipping its creator and DragonPart-tagged objects. Its first
 * contact with a collider that has no rigidbody stops it, spawns a hit flame and destroys the ball
 * after 1 s.
 */
using UnityEngine;

public class FlameBall : MonoBehaviour {

	private Vector3 forward;
	
	[HideInInspector]
	public Collider Creator;
	
	private bool stop = false;
	private float speed = 14.0f;
	
	public GameObject HitParticlePrefab1;	
	public GameObject HitFlame1;
	
	private float scale = 2.0f;
	// Use this for initialization
	void Start () {
		forward = transform.forward;
		// Starts between 2 and 3 and grows by 2 per second.
		scale = Random.Range( 2.0f, 3.0f);
	}
	
	// Update is called once per frame
	void Update () {
		scale += 2.0f * Time.deltaTime;
		transform.localScale = scale * Vector3.one;
		// Leaves out layer 2, Unity's Ignore Raycast layer.
		int mask = ~(1 << 2);
		// The overlap radius stays at 1 however large the ball looks.
		Collider[] c = Physics.OverlapSphere( transform.position, 1, mask);
		for( int i = 0; i < c.Length; ++i)
		{
			if( c[ i] == Creator || c[ i].gameObject.tag == "DragonPart")
				continue;
			DamageControl d = c[ i].collider.gameObject.GetComponent<DamageControl>();
			if( d != null)
			{
				d.ApplyDamage( 0.001f, transform.position, forward, DamageTypes.None);
			}
			// Rigidbody objects are damaged but flown through; the stop flag allows only one hit
			// flame.
			if( !stop && c[ i].rigidbody == null)
			{
				stop = true;
				GameObject clone = (GameObject ) Instantiate( HitFlame1);
				clone.transform.position = transform.position;
				Destroy( clone, 3.0f);
				Destroy( gameObject, 1);
			}
		}
		// Moves at 14 units per second until stopped.
		if( !stop)
			transform.position += Time.deltaTime * speed * forward;
	}
}
