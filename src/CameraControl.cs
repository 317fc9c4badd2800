/*
 * Moves the main camera according to its state. It can follow the hero, frame the hero together
 * with a second target, chase the hero while looking at another target, or slide to a focus point,
 * hold there and then return to its starting state. Update chooses the wanted offset, eases toward
 * it and runs the focus timers. LateUpdate places the camera after the characters have moved and
 * adds a sideways shake. A CameraTrigger overrides the offset only until the next FixedUpdate
 * clears CurrentCamTrigger. OnValidate previews the placement around FakeHero in the editor.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
	{
	public CameraStates state;
	[HideInInspector]
public CameraStates defaultState;
public Transform FakeHero;
	public Transform SecondTarget;
public Transform Anchor;
[HideInInspector]
public float TargetH;
public Transform TargetCenter;
[HideInInspector]
public Vector3 TargetPosition;
[HideInInspector]
public Vector3 CamOffsetPos;
[HideInInspector]
public Vector3 FinalCamOffsetPos;
[HideInInspector]
public Vector3 DefaultCamOffsetPos;

	public static CameraControl MainCamera;

[HideInInspector]
 public float DistanceFactor=1f;
[HideInInspector]
public float HDistance=5;

[HideInInspector]
	public float CameraAngle=0f;

	


[HideInInspector]
public Vector3 LastPosition;
[HideInInspector]
public Quaternion LastRotation;
[HideInInspector]
public Transform FocusTransform;
	float SlideSpeed=1f;

private float SlideTimer;
private float FocusTimer;

[HideInInspector]
public float ShakeTimer;
[HideInInspector]
	public float ShakeRadius=1f;
[HideInInspector]
	public float ShakeArc;
	
[HideInInspector]	
public float StateStartTime;
[HideInInspector]	
public float StateWaitTime;

[HideInInspector]
public Vector3 BillboardFace;

[HideInInspector]
public CameraTrigger CurrentCamTrigger;



	void Awake(){
			MainCamera=this;
			BillboardFace=-Vector3.forward;

	// Keeps the state chosen in the inspector so that WaitOnPoint can return to it.
	defaultState=state;
		DistanceFactor=0.8f;
		HDistance=0.5f;
		CameraAngle=0f;
		
		camera.fieldOfView=40f;
	
			DefaultCamOffsetPos=new Vector3(0,18,-20);
			// Starts at a tenth of the default offset, so the view eases outward as the level
			// begins.
			CamOffsetPos=0.1f*DefaultCamOffsetPos;
			FinalCamOffsetPos=CamOffsetPos;
				
		}

	void Start ()
			{
			TargetPosition=Hero.MainHero.transform.position;
				
				}

	void FixedUpdate(){
		CurrentCamTrigger=null;
		}
		
	void Update ()
		{
		BillboardFace=-transform.forward;
		BillboardFace.y=0;




			
		CamOffsetPos=DefaultCamOffsetPos;
		if(CurrentCamTrigger!=null){
				CamOffsetPos=CurrentCamTrigger.CamOffsetPos;		
			}
		else if(GameControl.MainGameControl.gameState==GameStates.GameOver)
				CamOffsetPos=0.2f*DefaultCamOffsetPos;
		
			// Using deltaTime as the lerp factor closes about that fraction of the remaining gap
			// each frame, which is roughly 1.7% at 60 fps.
			FinalCamOffsetPos=Vector3.Lerp(FinalCamOffsetPos, CamOffsetPos,Time.deltaTime);

				if(Input.GetKey(KeyCode.M)){
					DistanceFactor+=Time.deltaTime;
					}
				else if(Input.GetKey(KeyCode.N)){
					DistanceFactor-=Time.deltaTime;
					}
				// Holding M zooms out and N zooms in at one unit per second, kept between 0.1 and
				// 3.
				DistanceFactor=Mathf.Clamp(DistanceFactor, 0.1f, 3f);
			
			
				
				
			switch(state){
				case CameraStates.FollowPlayer:
					
				break;
				
				
				
				case CameraStates.FocusOnPoint:
					// SlideTimer runs from 0 to 1, so a speed of 0.5 gives a two-second slide. It
					// is clamped so the lerp ends exactly on the focus transform.
					SlideTimer+=SlideSpeed*Time.deltaTime;
					if(SlideTimer>=1f){
						SlideTimer=1f;
						StartState(CameraStates.WaitOnPoint);
						}
					
					transform.position=Vector3.Lerp(LastPosition, FocusTransform.position, SlideTimer);
						transform.rotation=Quaternion.Lerp(LastRotation, FocusTransform.rotation, SlideTimer);
					break;
				case CameraStates.WaitOnPoint:
					// StateWaitTime is only set by the two-argument StartState. Entering
					// WaitOnPoint from the focus slide keeps whatever value it had before.
					if(Time.time>StateStartTime+StateWaitTime){
						StartState(defaultState);
						}
					break;
					}
	
		}

	public void StartFocus(Transform focus, float speed){
			LastPosition=transform.position;
			LastRotation=transform.rotation;
			SlideTimer=0;
			FocusTransform=focus;
			SlideSpeed=speed;	
			state=CameraStates.FocusOnPoint;
			}
	public void StartState(CameraStates s){
			state=s;
			StateStartTime=Time.time;
			}
	public void StartState(CameraStates s, float wait){
			state=s;
			StateStartTime=Time.time;	
			StateWaitTime=wait;
			}
	void LateUpdate () {
		ShakeTimer-=Time.deltaTime;
		ShakeArc+=40*Time.deltaTime;
		if(ShakeTimer<=0)
			ShakeTimer=0;
		// ShakeArc advances 40 radians per second. The offset is its cosine times the remaining
		// shake time, capped at 0.5, so a shake fades over its last half second. For example, a
		// ShakeTimer of 0.2 and a ShakeRadius of 3 give up to 0.6 degrees of yaw.
		float offset=Mathf.Cos(ShakeArc)*Mathf.Clamp(ShakeTimer,0.0f,0.5f);
		
		




		switch(state){
			
				case CameraStates.FollowPlayer:
						Vector3 heroPos=Hero.MainHero.transform.position+new Vector3(0,1f,0);
						Vector3 tempPos=heroPos;
						// Only the height is smoothed; horizontal tracking follows the hero at
						// once.
						tempPos.y=Mathf.Lerp(TargetPosition.y, heroPos.y,Time.deltaTime);
						TargetPosition=tempPos;
								transform.position=TargetPosition+DistanceFactor*FinalCamOffsetPos;			
												transform.forward=TargetPosition-transform.position;
			break;
				case CameraStates.FollowTwo:
						
								float minPullBack=0.01f;
								float maxPullBack=1.2f;

								Vector3 mPos=Vector3.Lerp(Hero.MainHero.transform.position, SecondTarget.position, 0.5f);
								// The camera pulls back as the two targets separate. The pull-back
								// is 3% of their distance, clamped to 0.01 to 1.2 and added to
								// DistanceFactor, so two targets 20 units apart add 0.6.
								float pullBack=0.03f*Vector3.Distance(Hero.MainHero.transform.position, SecondTarget.position);
						
								pullBack=Mathf.Clamp(pullBack, minPullBack, maxPullBack);
						transform.position=mPos+(pullBack+DistanceFactor)*FinalCamOffsetPos;
								transform.forward=mPos-transform.position;			
						
			break;
				case CameraStates.StayOnPoint:
				break;
				case CameraStates.ChasePlayer_LookOther:
						Vector3 SecondPos=SecondTarget.position;
						// The target's height is cut to a tenth so the camera looks across at it
						// almost level.
						SecondPos.y=0.1f*SecondPos.y;
						Vector3 toSecond=SecondPos-Hero.MainHero.transform.position;
						toSecond.y=0;
						toSecond.Normalize();
						camera.fieldOfView=60f;
						// Places the camera 4 units behind the hero, on the side away from the
						// second target, plus the scaled offset.
						transform.position=Hero.MainHero.transform.position-4f*toSecond+DistanceFactor*FinalCamOffsetPos;
						transform.forward=SecondPos-transform.position;
				break;
				
			}
		// Applied after every state has placed the camera, so the shake also affects StayOnPoint
		// and the focus slide.
		transform.rotation*=Quaternion.Euler(new Vector3(0,ShakeRadius*offset,0));
		
		}
	/// <summary>
	/// While a shake is running, the larger radius wins; when idle, the new radius is taken. The
	/// duration is always replaced.
	/// </summary>
	public void StartShake(float t, float r){
			if(ShakeTimer==0 || ShakeRadius<r)
				ShakeRadius=r;	
			
			ShakeTimer=t;
			
		}
		
		void OnValidate(){
			
		if(FakeHero!=null){
				// In the editor preview, CameraAngle turns the offset about the vertical axis and
				// HDistance raises it.
				transform.position=FakeHero.position+DistanceFactor*(Quaternion.Euler(new Vector3(0,CameraAngle,0))*new Vector3(0, 1+HDistance, -1));
				transform.forward=FakeHero.position+new Vector3(0,TargetH,0)-transform.position;
			}
		
		}
	}
