/*
 * Bridge that starts tilted by MaxAngle degrees about its local x axis. After Open is called, it
 * swings back to its placed rotation in about 3.3 seconds, since the timer falls at 0.3 per
 * second. Update writes FinalRotation to the transform every frame.
 */
using UnityEngine;

public class MovingBridge : MonoBehaviour {
	public DoorStates state;
	
	public float MaxAngle=70f;
	public Quaternion InitRotation;
	public Quaternion FinalRotation;
	private float MoveTimer=1f;
	
	private float Speed=0.3f;
	// Use this for initialization
	void Start () {
		InitRotation=transform.rotation;
		// The rotation placed in the scene becomes the resting pose, and the bridge starts lifted
		// from it.
		FinalRotation=InitRotation*Quaternion.Euler(new Vector3(MaxAngle,0f,0f));
		transform.rotation=FinalRotation;
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch(state)
		{
		case DoorStates.Close :
			break;
		
		case DoorStates.Opening :
			MoveTimer-=Speed*Time.deltaTime;
			if(MoveTimer<=0f)
			{
				MoveTimer=0f;
				state=DoorStates.Open;
			}
			// As MoveTimer falls from 1 to 0 the tilt shrinks with it; MoveTimer 0.5 with MaxAngle
			// 70 gives 35 degrees.
			FinalRotation=InitRotation*Quaternion.Euler(new Vector3(MoveTimer*MaxAngle,0f,0f));
			break;
		}
		
		transform.rotation=FinalRotation;
	}
	public void Open()
	{
		// Calls made while the bridge is opening or already open are ignored.
		if(state==DoorStates.Close)
		{
			state=DoorStates.Opening;
			MoveTimer=1f;
		}
	}
	
	void OnValidate()
	{
	}
	
	void OnDrawGizmos()
	{
		// Shows the forward direction the bridge would have if tilted MaxAngle from its current
		// rotation.
		Vector3 v=transform.rotation*Quaternion.Euler(new Vector3(MaxAngle,0f,0f))*Vector3.forward;
	
		Gizmos.color=Color.yellow;
		Gizmos.DrawLine(transform.position,transform.position+v);
	}
}
