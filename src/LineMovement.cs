/*
 * Moves the object back and forth along its starting forward axis, between its start position and
 * a point Raduis units ahead. Speed is measured in whole path lengths per second.
 */
using UnityEngine;

public class LineMovement : MonoBehaviour
{
	public float Raduis=2.0f;
	public float Speed=1.0f;
	public float StartPos=0.0f;
	
	private Vector3 InitPosition;

	private float pos;
	private Vector3 axis=Vector3.forward;
	private float dir=1.0f;
	 // Use this for initialization
	void Start () {
	 	InitPosition=transform.position;
		// The axis is taken once at Start, so rotating the object later does not change the path.
		axis=transform.rotation*Vector3.forward;
		pos=StartPos;
	}
	
	// Update is called once per frame
	void Update () {
		// pos runs from 0 to 1 and back again; with Speed 0.5, each leg takes 2 seconds.
		pos+=Speed*Time.deltaTime*dir;
		if(dir>0.0f)
		{
			if(pos>=1.0f)
			{
				pos=1.0f;
				dir=-1.0f;
			}
		}
		else
		{
			if(pos<=0.0f)
			{
				pos=0.0f;
				dir=1.0f;
			}	
		}
			
		transform.position=InitPosition+Vector3.Lerp(Vector3.zero,Raduis*axis,pos);
	}
	void OnDrawGizmos()
	{
		Gizmos.color=Color.yellow;
		Gizmos.DrawLine(transform.position,transform.position+Raduis*(transform.rotation*Vector3.forward));
	}
}
