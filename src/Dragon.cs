/*
 * Boss enemy that alternates a ground slam with fire attacks against the hero. Update clears
 * commands, then runs UpdateAIStates, which picks attacks on timers, and UpdateStates, which
 * advances the current action and fires its effects at set times. MoveNum switches between the
 * slam cycle (0) and the fire cycle (1) each time an alert_attack phase ends. GetDamage spawns
 * extra enemies as health crosses thresholds and knocks the dragon into a rest. LateUpdate turns
 * the head toward the hero.
 */
using UnityEngine;
using static SoundGallery;

public class Dragon : AIBase
{
	public Transform HeadBone;
	public Transform HandBone;
	public Transform FlamePos;

	public GameObject FlameBallPrefab1;
	public GameObject HitParticlePrefab1;

	private float FlameTime;

	[HideInInspector()]
	public int MoveNum = 2;

	private float DamageCounter;

	public EnemyFactory EnmFactory;

	void Awake()
	{
		CharacterInit();
	}
	
	void Start()
	{
		AnimPack.CopyClips(animation);
		
		DamageCounter = 0;
		
		// Overrides the field's initial value of 2, so the first attack phase is the slam.
		MoveNum = 0;
		
		CurrentEnemy = Hero.MainHero;
		
		GameControl.MainGameControl.AimTargets.Add(HeadBone);
		
		StartState(CharacterStates.Stand);
		
		StartAIState(AIStates.alert_wait_to_attack);
		
		ItemContainer IC = GetComponent<ItemContainer>();
		
		IC.CenterTransform = HeadBone;
	}

	void Update()
	{

		CmdAttack = false;
		CmdJump = false;
		
		UpdateAIStates();
		UpdateStates();
	}

	public override void HeavyHit()
	{
		CameraControl.MainCamera.StartShake(1f, 1f);
		
		GameObject NewPart = (GameObject)Instantiate(HitParticlePrefab1);
		NewPart.transform.position = HandBone.position;
		Destroy(NewPart, 3f);

		// Every DamageControl within 6 units of the hand takes 4 damage along the dragon's
		// forward. Each is also sent a ForceShock message that needs no receiver.
		foreach(DamageControl CurDamageObj in CheckHit(HandBone.position, 6f))
		{
			CurDamageObj.ApplyDamage(4f, HandBone.position, transform.forward, DamageTypes.None);

			CurDamageObj.gameObject.SendMessage("ForceShock", SendMessageOptions.DontRequireReceiver);
		}

		// Five shockwaves fan out at -40, -20, 0, 20 and 40 degrees of yaw from the dragon's
		// forward. Each records the hand's collider as its creator and is destroyed after 5
		// seconds.
		for(int i = -2; i < 3; i++)
		{

			GameObject NewProj = (GameObject)Instantiate(ShockProjPrefab1);
			
			NewProj.transform.position = HandBone.position+new Vector3(0f,0.6f,0f);

			NewProj.transform.forward = Quaternion.Euler(0f,i * 20,0f)*transform.forward;
			
			ShockWaveProjectile SWP = NewProj.GetComponent<ShockWaveProjectile>();
			SWP.Creator = HandBone.collider;

			Destroy(NewProj, 5f);
		}
	}

	void LateUpdate()
	{
		// Running in LateUpdate puts this rotation on top of the head pose the animation set this
		// frame.
		if(CharState == CharacterStates.Stand || CharState == CharacterStates.Attack1)
		{
			Vector3 TargetLook = Hero.MainHero.transform.position-HeadBone.position;

			TargetLook.y = TargetLook.y*0.9f;
			
			HeadBone.rotation = Quaternion.LookRotation(TargetLook)*HeadBone.rotation*transform.rotation;
		}
	}

	public override void UpdateStates()
	{
		switch(CharState)
		{
		case CharacterStates.Stand:
			break;
			
		case CharacterStates.Bored:
			break;
			
		case CharacterStates.PreAttack1:
			if(StateWaitedFor(1.5f))
			{
				StartState(CharacterStates.Attack);
			}
			break;
			
		case CharacterStates.Attack:
			// The 3-second end is tested first. Before that, once 0.4 seconds have passed, the
			// slam lands a single time, guarded by HitChecked, which StartState cleared.
			if(StateWaitedFor(3.0f))
			{
				StartState(CharacterStates.Stand);
			}
			else if(StateWaitedFor(0.4f) && !HitChecked)
			{
				CameraControl.MainCamera.StartShake(1f, 5f);
				
				audio.PlayOneShot(MainSoundGallery.SoundList["AirStomp2"]);

				HitChecked = true;
				
				HeavyHit();
			}
			break;

		case CharacterStates.Attack1:
			if(StateWaitedFor(7f))
			{
				StartState(CharacterStates.Stand);
			}
			break;
		case CharacterStates.Attack2:
			// After 1 second, CreateFlameBall is called every frame. Its 0.6-second cooldown
			// limits this to about one ball per 0.6 seconds until the state ends at 9 seconds.
			if(StateWaitedFor(9f))
			{
				StartState(CharacterStates.Stand);
			}
			else if(StateWaitedFor(1.0f))
			{
				CreateFlameBall(false);
			}
			break;
		case CharacterStates.OnGround:
			if(StateWaitedFor(6f))
			{
				StartState(CharacterStates.Stand);
			}
			break;
		case CharacterStates.Dead:
			if(StateWaitedFor(1.5f) && !HitChecked)
			{
				
				audio.PlayOneShot(MainSoundGallery.SoundList["AirStomp2"]);
				
				SendMessage("DropItems", SendMessageOptions.DontRequireReceiver);
				CameraControl.MainCamera.StartShake(1f, 5f);
				HitChecked = true;
			}
			break;
		case CharacterStates.Damage:
			if(StateWaitedFor(1f))
			{
				StartState(CharacterStates.OnGround);
			}
			break;
		}

	}

	public override void UpdateAIStates()
	{
		if(damage.Dead)
			return;
		
		switch(ai_state)
		{
		case AIStates.alert_wait_to_attack:
			if(AIStateWaitedFor(3f))
			{
				StartAIState(AIStates.alert_attack);
			}
				
			break;
		
		case AIStates.alert_attack:
			// Slam cycle: PreAttack1 starts whenever the dragon is standing and 8 seconds have
			// passed since the last attack. PreAttack1 then leads to Attack after 1.5 seconds.
			if(MoveNum == 0)
			{
				if(CharState == CharacterStates.Stand && Time.time > AttackTime+8f)
				{
					HitChecked = false;
					StartState(CharacterStates.PreAttack1);
					AttackTime = Time.time;
				}
				
				if(AIStateWaitedFor(8f))
				{
					StartAIState(AIStates.alert_wait_to_attack);
					StartState(CharacterStates.Stand);

					MoveNum = 1;
				}
			}
			else if(MoveNum == 1)
			{
				// Fire cycle: from 2 seconds into the phase, Attack1 restarts with an aimed flame
				// ball each time 1 second has passed since the last one. That gives roughly one
				// per second until the phase ends at 5 seconds.
				if(AIStateWaitedFor(2f) && Time.time > AttackTime+1f)
				{
					StartState(CharacterStates.Attack1);
					
					CreateFlameBall(true);
						
					AttackTime = Time.time;
				}
				
				if( AIStateWaitedFor(5f))
				{
					StartAIState(AIStates.alert_wait_to_attack);
					StartState(CharacterStates.Stand);
					
					MoveNum = 0;
				}
			}
			break;
			
		case AIStates.alert_random:
			if(AIStateWaitedFor(3f))
			{
				StartAIState(AIStates.alert_wait_to_attack);
			}
			break;
			
		case AIStates.alert_rest:
			if(AIStateWaitedFor(6f))
			{
				// Ending the rest turns collisions between the head and the hero off again.
				// Entering OnGround or Damage turns them back on.
				Physics.IgnoreCollision(HeadBone.collider, Hero.MainHero.collider, true);

				StartAIState(AIStates.alert_wait_to_attack);
				DamageCounter = 0;
			}
			break;
		}
	}
	
	public override void StartAIState(AIStates s)
	{
		base.StartAIState(s);

	}
	
	public override void StartState(CharacterStates state)
	{
	
		CharState = state;
		
		StateStartTime = Time.time;
		switch(CharState)
		{
		case CharacterStates.PreAttack1:
			HitChecked = false;
			
			StartAnimation("DragonHit1", 0.2f, 0.1f);

			break;
		case CharacterStates.Attack:
			HitChecked = false;
			
			StartAnimation("DragonHit1", 0.5f, 0.4f);

			break;
		case CharacterStates.Attack1:
			
			StartAnimation("DragonFire1",0.6f, 0.05f);
			
			break;

		case CharacterStates.Attack2:
			
			StartAnimation("DragonLook1", 0.8f, 0.02f);

			break;
		case CharacterStates.OnGround:
			StartAnimation("DragonDroped1", 0.8f, 0.01f);
			
			Physics.IgnoreCollision(HeadBone.collider, Hero.MainHero.collider, false);
			break;
		case CharacterStates.Dead:

			HitChecked = false;
			
			StartAnimation("DragonDead1", 0.8f, 0.1f);
			break;

		case CharacterStates.Stand:
			StartAnimation("DragonStand1", 0.4f, 0.07f);

			break;
		case CharacterStates.Damage:
			StartAnimation("DragonDamage1", 0.8f, 0.1f);
			Physics.IgnoreCollision(HeadBone.collider, Hero.MainHero.collider, false);
			break;
		}
		
	}

	public override void ForceShock()
	{
	}

	public void CreateFlameBall(bool toPlayer)
	{
		// The 0.6-second cooldown on FlameTime applies to every caller, so extra calls inside that
		// window do nothing.
		if(Time.time > FlameTime+0.6f)
		{
			GameObject NewProj = (GameObject)Instantiate(FlameBallPrefab1);

			NewProj.transform.position = FlamePos.position;

			NewProj.transform.forward = FlamePos.forward;

			if(toPlayer)
			{
				NewProj.transform.forward = Hero.MainHero.transform.position+new Vector3(0f,1f,0f) - NewProj.transform.position;
			}

			FlameBall FB = NewProj.GetComponent<FlameBall>();
			FB.Creator = HeadBone.collider;
			
			Destroy(NewProj, 3f);

			audio.PlayOneShot(MainSoundGallery.SoundList["FlameProjectile1"]);

			FlameTime = Time.time;
		}
	}

	public override void GetDamage(float d, Vector3 point, Vector3 dir, DamageTypes dType)
	{
		float CurDamage = damage.Damage/damage.MaxDamage;
		float LastCurDamage = damage.LastDamage/damage.MaxDamage;

		float[] breakPoints = new float[]{0.1f, 0.3f, 0.5f, 0.7f, 0.9f};

		// A spawn happens when this hit moved the health ratio from above a break point to at or
		// below it. For example, with MaxDamage 100, going from 55 to 48 crosses 0.5. The break
		// allows at most one spawn per hit.
		for(int i = 0; i < breakPoints.Length; i++)
		{
			if(CurDamage <= breakPoints[i] && LastCurDamage > breakPoints[i])
			{
				EnmFactory.Spawn(1);

				break;
			}
		}
	
		// Damage taken while not on the ground accumulates. The hit that pushes the total past 3,
		// such as a fourth hit of 1, knocks the dragon down and starts a rest, unless it is
		// already resting.
		if(CharState != CharacterStates.OnGround)
		{
			DamageCounter+=d;
			
			if(DamageCounter > 3f && ai_state != AIStates.alert_rest)
			{
				audio.PlayOneShot(MainSoundGallery.SoundList["DragonSound1"]);

				
				StartAIState(AIStates.alert_rest);

				StartState(CharacterStates.OnGround);

				DamageCounter = 0;
				
			}
		}
	
		if(damage.Dead)
		{
			audio.PlayOneShot(MainSoundGallery.SoundList["DragonSound2"]);
			
			StartState(CharacterStates.Dead);
		}
	}

	void OnDrawGizmos()
	{
		DrawGizmos();
	}
}
