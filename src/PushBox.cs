/*
 * Pushable box that adds itself to GameControl's PushBoxs list. While not kinematic, each physics
 * step it applies its own gravity and springs its rotation back toward zero Euler angles. It also
 * caps and damps its horizontal speed.
 */
using UnityEngine;

public class PushBox : MonoBehaviour {
	public bool LockOrient=true;
	
	// Use this for initialization
	void Start () {
		GameControl.MainGameControl.PushBoxs.Add(this);
	}
	
	void FixedUpdate()
	{
		if(rigidbody.isKinematic)
		{
			return;
		}
		
		//gravity
		rigidbody.velocity+=Time.deltaTime*new Vector3(0f,-10f,0f);
		
		//damping
		Vector3 LocForce;
		
		LocForce=new Vector3(2f,2f,2f);
		Vector3 Damping=new Vector3(0.95f,0.95f,0.95f);
		
		
		if(LockOrient)
		{
			//local angularVelocity
			Vector3 LocVel=rigidbody.angularVelocity;
			// Works in local axes so each axis can be pulled toward its own zero angle.
			LocVel=Quaternion.Inverse(transform.rotation)*LocVel;
			Vector3 eulerangle=transform.eulerAngles;
				float mul=0f;
				// Euler angles run from 0 to 360, so subtracting from 360 above 180 gives a signed
				// error: 350 degrees gives +10, and 10 degrees gives -10.
				if(eulerangle.x>180f) mul=360f;
			LocVel.x=LocVel.x+Time.deltaTime*LocForce.x*(mul-eulerangle.x);
			
			
			
			// Multiplying by 0.95 removes 5% of the spin each step, which damps the spring.
			LocVel.x=Damping.x*LocVel.x;
			mul=0f;if(eulerangle.y>180f) mul=360f;
			LocVel.y=LocVel.y+Time.deltaTime*LocForce.y*(mul-eulerangle.y);
			LocVel.y=Damping.y*LocVel.y;
			mul=0f;if(eulerangle.z>180f) mul=360f;
			LocVel.z=LocVel.z+Time.deltaTime*LocForce.z*(mul-eulerangle.z);
			LocVel.z=Damping.z*LocVel.z;
			
		
			rigidbody.angularVelocity=transform.rotation*LocVel;
		}		
		//translation change only in horizental direction
		
		Vector3 hvel=rigidbody.velocity;
		hvel.y=0f;
		float magn=hvel.magnitude;
			
			
		// Horizontal speed is capped at 4 and then cut by 10%, so 6 becomes 4 and then 3.6, while
		// 2 becomes 1.8.
		if(magn>4f)
		{
			hvel.Normalize();
			hvel=4f*hvel;
		}
		hvel-=0.1f*hvel;
		
		bool rotateAuto=false;
		if(rotateAuto)
		{
			Vector3 rotvel=hvel;
			rotvel.Normalize();
			Vector3 axis=Vector3.Cross(rotvel,Vector3.up);
			transform.Rotate(Quaternion.Inverse(transform.rotation)*axis,-Time.deltaTime*100f);
			rigidbody.angularVelocity=0.98f*rigidbody.angularVelocity;
		}
		
		// The vertical speed is put back, so the gravity added above is kept.
		hvel.y=rigidbody.velocity.y;
		rigidbody.velocity=hvel;
	}
}
