/*
 * Places a decal at spawn, optionally spinning it about its local forward axis and snapping it to
 * the first suitable surface below. If nothing is found within AlignDis, the decal destroys
 * itself.
 */
using UnityEngine;

public class Decal : MonoBehaviour {
	
	public bool RandomRotate = false;
	public bool AutoAlign = false;
	private float alpha = 1.0f;
	public float AlignDis = 2;
	
	// Use this for initialization
	void Start () {
		// Random rotate
		if( RandomRotate)
		{
			// The integer overload returns a whole number from 0 to 359.
			float t = Random.Range( 0, 360);
			transform.rotation = transform.rotation * Quaternion.AngleAxis( t, Vector3.forward);
		}
		
		// Align with ground
		if( AutoAlign)
			if( !AlignGround())
				Destroy( gameObject);
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	public bool AlignGround()
	{
		// Layers 8 through 11 are excluded from the ground search.
		int mask = 1 << 8 | 1 << 9 | 1 << 10 | 1 << 11;
		mask = ~mask;
		// RaycastAll does not sort its hits, so the first qualifying entry is not necessarily the
		// nearest.
		RaycastHit[] hits = Physics.RaycastAll( new Ray( transform.position, Vector3.down), AlignDis, mask);
		for( int i = 0; i < hits.Length; ++i)
		{
			if( hits[ i].collider.gameObject != gameObject && hits[ i].collider.gameObject.rigidbody == null)
			{
				// Forward points into the surface, and the 0.02 lift along the normal keeps the
				// decal just above it.
				transform.forward = -hits[ i].normal;
				transform.position = hits[ i].point + 0.02f * hits[ i].normal;
				return true;
			}
		}
		return false;
	}
	void OnDrawGizmos()
	{
		
		Gizmos.color = Color.yellow;
		Gizmos.DrawLine( transform.position, transform.position + AlignDis * transform.forward);
	}
}
