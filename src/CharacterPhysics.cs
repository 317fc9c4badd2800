/*
 * Drives a rigidbody character and gathers probe data about what is around it. UpdatePhysics runs
 * from Update: it casts forward to fill the Front fields and turns the body toward LookDirection.
 * FixedUpdate casts down to find the ground, places the shadow, and turns MoveDirection into
 * capped, damped velocity. FixedUpdate clears MoveDirection and CanMove every step, and
 * UpdatePhysics resets CanTurn on every call, so callers must set them again before each step.
 */
using UnityEngine;

public class CharacterPhysics : MonoBehaviour
{
	[HideInInspector()]
	public bool IsOnGround;

	[HideInInspector()]
	public Vector3 GroundNormal;
	[HideInInspector()]
    public Vector3 GroundPoint = Vector3.zero;
	[HideInInspector()]
	public float DisToGround;
	[HideInInspector()]
	public float GroundNormalAngle;
	[HideInInspector()]
	public int LastCollisionCount;

	[HideInInspector()]
	public Vector3 MoveDirection;
	[HideInInspector()]
	public Vector3 LookDirection;
	[HideInInspector()]
	public GameObject FrontObject;
	[HideInInspector()]
	public Vector3 FrontNormal;
	[HideInInspector()]
	public Vector3 FrontPoint;
	[HideInInspector()]
	public float FrontDistance;

	[HideInInspector()]
	public Collider[] FrontObjects;

	public float MaxWalkSpeed = 100f;
	public float WalkSpeed = 20f;
	public float JumpVelocity = 15f;

	[HideInInspector()]
	public bool ToggleWalk;

	[HideInInspector()]
	public bool IsMoving;
	[HideInInspector()]
	public bool CanMove;
	[HideInInspector()]
	public bool CanTurn = true;

	public GameObject Shadow;

	public float MaxFrontCheckDistance = 1.5f;

	void Start()
	{
		LookDirection = transform.forward;
	}

	// Update is called once per frame
	void Update()
	{
		UpdatePhysics();
		
	}

	public void UpdatePhysics()
	{
		if(rigidbody.isKinematic)
			return;

		FrontPoint = Vector3.zero;
		FrontNormal = Vector3.zero;
		FrontDistance = 0;
		FrontObject = null;

		RaycastHit hit;

		// The forward probe starts 1 unit above the origin, and FrontDistance is measured from
		// that same raised point rather than from transform.position.
		if(Physics.Raycast(new Ray(transform.position + new Vector3(0f,1f,0f), transform.forward), out hit, MaxFrontCheckDistance))
		{
			FrontPoint = hit.point;
			FrontObject = hit.collider.gameObject;
			FrontNormal = hit.normal;
			FrontDistance = Vector3.Distance(transform.position+new Vector3(0f,1f,0f), FrontPoint);
		}

		// The radius-2 sphere is centred one unit ahead, so it reaches about 3 units in front of
		// the origin and 1 unit behind it.
		FrontObjects = Physics.OverlapSphere(transform.position+transform.forward, 2f);
		
		if(CanTurn)
		{
			transform.forward = Vector3.RotateTowards(transform.forward, LookDirection, 20f*Time.deltaTime, 20f*Time.deltaTime);
		}
		
		CanTurn = true;
	}

	void FixedUpdate()
	{

		if(rigidbody.isKinematic)
			return;

		DisToGround = 5f;
		GroundPoint = transform.position + new Vector3(0f,0.2f,0f) + 5f*Vector3.down;
 
		IsOnGround = false;
		GroundNormal =  Vector3.up;

		RaycastHit GroundHit;

		if(Physics.Raycast(new Ray(transform.position+new Vector3(0f,0.2f,0f),Vector3.down),out GroundHit,5f))
		{
			DisToGround = transform.position.y - GroundHit.point.y;

			if(DisToGround <= 0.5f)
				IsOnGround = true;

			GroundNormal = GroundHit.normal;

			Vector3 flatNormal = GroundHit.normal;
			
			flatNormal.y = 0;
			
			// Slope in degrees. For ground tilted 30 degrees the normal lies 60 degrees from its
			// horizontal part, giving 90 - 60 = 30.
			GroundNormalAngle = 90-Vector3.Angle(flatNormal,GroundHit.normal);

			GroundPoint = GroundHit.point;
		}

		if(Shadow != null)
		{
			Shadow.transform.position = GroundPoint + new Vector3(0f,0.01f,0f);
			Shadow.transform.forward = -GroundNormal;
			// The shadow shrinks with height: 1.2 on the ground, 0.6 at 2.5 units, and 0 at 5
			// units or more, which includes a miss.
			Shadow.transform.localScale = Mathf.Clamp(1.2f - 0.24f*DisToGround, 0f, 1.2f)*Vector3.one;
		}

		rigidbody.velocity += new Vector3(0f,-0.8f,0f);
		IsMoving = false;
 
		if(MoveDirection != Vector3.zero)
		{
			IsMoving = true;
			LookDirection = MoveDirection;
		}
 
		// Each fixed step adds the full MoveDirection on the ground and a fifth of it in the air.
		// Nothing is added unless CanMove was set true before this step.
		if(CanMove)
		{
			if(IsOnGround)
			{
				rigidbody.velocity += 1f*MoveDirection;
			}
			else
			{
				rigidbody.velocity += 0.2f*MoveDirection;
			}
		}
 
		CanMove = false;
 
		MoveDirection = Vector3.zero;
 
		float MaxSpeed = 8f;
 
		if(ToggleWalk)
			MaxSpeed = 0.3f*MaxSpeed;
 
		Vector3 HVel = rigidbody.velocity;
		HVel.y = 0f;
		float HSpeed = HVel.magnitude;
 
		if(HSpeed > MaxSpeed)
		{
			HVel.Normalize();
			HVel = MaxSpeed*HVel;
		}
 
		// On the ground, 30% of horizontal speed is removed each step, but only when no move was
		// requested. In the air the loss is 0.1%.
		if(IsOnGround)
		{
			if(!IsMoving)
			HVel -= 0.3f*HVel;
		}
		else
		{
			HVel -= 0.001f*HVel;
		}
 
		HVel.y = rigidbody.velocity.y;
 
		HVel.y = Mathf.Clamp(HVel.y,-20f, 100f);
		rigidbody.velocity = HVel;
	}

	public void Jump()
	{
		if(IsOnGround)
		{
			GameObject LandPart = (GameObject)Instantiate(GlobalContent.MainGlobalContent.LandParticle1);
			LandPart.transform.position = GroundPoint;
			
			Destroy(LandPart, 1f);
			
			rigidbody.velocity += new Vector3(0f, JumpVelocity, 0f);
		}

	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		
		if(FrontObject != null)
			Gizmos.color = Color.red;
		
		Gizmos.DrawLine(transform.position+new Vector3(0f,1f,0f), transform.position+new Vector3(0f,1f,0f)+MaxFrontCheckDistance*transform.forward);
		
		Gizmos.color = Color.green;
		
		Gizmos.DrawLine(transform.position+new Vector3(0f,0.2f,0f), transform.position+new Vector3(0f,0.2f,0f)+2f*Vector3.down);
	}
}
