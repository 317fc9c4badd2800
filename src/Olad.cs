/*
 * Drives a boss warrior through two layered state machines. Each frame Update clears the one-frame
 * commands. UpdateAIStates then decides where to move and when to attack by setting movement
 * fields and entering states, and UpdateStates advances the current character state using elapsed
 * state time, ground contact and velocity. StartState is the entry point for every state change:
 * it records the entry time and starts the matching animation, and for attacks it also resets the
 * hit flag and advances the combo index. GetDamage spawns reinforcements at health thresholds,
 * forces a rest after enough damage and starts the death sequence, while LateUpdate turns the head
 * towards the hero.
 */
using UnityEngine;

public class Olad : AIBase {
	
	public Transform HeadBone;
	Quaternion InitHeadRotation;
	
	/// <summary>
	/// Bone paths are matched by index with ArmorPartPrefabs in Start, so both must list the armour
	/// parts in the same order.
	/// </summary>
	string[] ArmorBoneNames = new string[]{"Root/Upper/Bone008/Bone009", 
		"Root/Upper/Bone008", 
		"Root/Upper/Bone008/Bone010", 
		"Root/Upper/Bone008/Bone010(mirrored)"};
	
	public EnemyFactory EnmFactory;
	
	void Awake()
	{
		CharacterInit();
	}
	
	// Use this for initialization
	void Start () {
		
		AnimPack.CopyClips(animation);
		
		CurrentEnemy = Hero.MainHero;
		
		StartState(CharacterStates.Stand);
		
		StartAIState(AIStates.alert_wait);
		
		AutoHostlerWeapon = false;
		
		RightWpnBone = transform.Find("Root/Upper/Bone008/Bone010(mirrored)/Bone011(mirrored)/Bone012(mirrored)/LHand(mirrored)/WpnRight");
		
		GiveWeapon(GlobalContent.MainGlobalContent.WeaponPrefabs[5].gameObject);
		
		HeadBone = transform.Find("Root/Upper/Bone008/Bone009");

		// Stores the head's rotation relative to the body at spawn; LateUpdate reapplies it on top
		// of a look rotation so the bone keeps its rest offset while aiming.
		InitHeadRotation = Quaternion.Inverse(transform.rotation) * HeadBone.rotation;
		
		// Registers with the game's lists so the boss counts as an enemy and can be aimed at.
		GameControl.MainGameControl.Enemies.Add(this);
		GameControl.MainGameControl.AimTargets.Add(transform);
		
		damage.SheildEffect = 0.33f;
		
		// Attaches four armour pieces, each placed at its bone and parented to it so it follows
		// the animated skeleton; the loop count must match both ArmorBoneNames and the prefab
		// list.
		for(int i=0; i < 4; i ++)
		{
			GameObject ap = (GameObject)Instantiate(GlobalContent.MainGlobalContent.ArmorPartPrefabs[i].gameObject);
			Transform t = transform.Find(ArmorBoneNames[i]);
			ap.transform.position = t.position;
			ap.transform.rotation = transform.rotation;
			ap.transform.localScale = transform.localScale;
			ap.transform.parent = t;
		}
	}
	
	
	
	
	// Update is called once per frame
	void Update () {
		
		// Commands are cleared every frame so any that are set last only one frame; the AI runs
		// before the state machine so its decisions take effect in the same frame.
		CmdAttack = false;
		CmdJump = false;
		
		UpdateAIStates();
		UpdateStates();
	}
	
	/// <summary>
	/// Runs after animation has posed the skeleton, so setting the head rotation here overrides the
	/// animated head; this is only done while standing or running.
	/// </summary>
	void LateUpdate()
	{
		if(CharState == CharacterStates.Stand || CharState == CharacterStates.Run)
		{
			// Aims two units above the hero's position, and scaling the vertical part by 0.8
			// flattens the pitch, e.g. a target 5 units higher is treated as 4 higher.
			Vector3 dir = Hero.MainHero.transform.position + 2 * Vector3.up - HeadBone.position;
			dir.y = 0.8f * dir.y;
			HeadBone.rotation = Quaternion.LookRotation(dir, Vector3.up) * InitHeadRotation;
		}
	}
	
	public override void UpdateStates ()
	{
		BestAimTarget = null;
		
		switch(CharState)
		{
		case CharacterStates.Stand: // walking in scene
		
			// Leaving the ground only counts as falling once the body moves downward, so the
			// upward part of a jump is not caught here.
			if( ! character.IsOnGround && rigidbody.velocity.y < 0)
			{
				StartState(CharacterStates.Fall);
				return;
			}
			
			if(CmdJump)
			{
				character.Jump();
				StartState(CharacterStates.Rise);
				return;
			}
			
			if(CmdAttack)
			{
				StartState(CharacterStates.Attack);
				return;
			}
			
			if(CmdAttack2)
			{
				StartState(CharacterStates.AttackWpn1);
				return;
			}
			
			
			// Throwing is allowed only after standing for at least 0.2 s.
			if(StateWaitedFor(0.2f) && CmdThrow)
			{
				StartState(CharacterStates.AimDager);
				return;
			}

			if(character.IsMoving)
			{
				StartState(CharacterStates.Run);
			}
			
			break;
		
		
		case CharacterStates.Run:
		
			character.CanMove = true;
		
			if( ! character.IsOnGround && rigidbody.velocity.y < 0)
			{
				StartState(CharacterStates.Fall);
				return;
			}
			
			if(CmdJump)
			{
				character.Jump();
				StartState(CharacterStates.Rise);
				return;
			}    
		
			if(CmdAttack)
			{
				StartState(CharacterStates.Attack);
				return;
			}   
			
			if(CmdAttack2)
			{
				StartState(CharacterStates.AttackWpn1);
				return;
			}
			
			
			if( ! character.IsMoving)
			{
				StartState(CharacterStates.Stand);
			}
			break;
			
		case CharacterStates.Rise:
			
			character.CanMove = true;
			
			// A second jump in the air is allowed while AirJumped is false; re-entering Rise
			// restarts its animation and entry time.
			if(!AirJumped && CmdJump)
			{
				AirJumped = true;
				Vector3 jumpVel = rigidbody.velocity;
				jumpVel.y = character.JumpVelocity;
				rigidbody.velocity = jumpVel;
				StartState(CharacterStates.Rise);
				return;
			}
			
			// Both air attacks zero vertical velocity first so the stomp starts from a hover; the
			// fist version also needs a PowerAmount of at least 5.
			if(CmdAttack && PowerAmount >= 5)
			{
				Vector3 stompVel = rigidbody.velocity;
				stompVel.y = 0;
				rigidbody.velocity = stompVel;
				StartState(CharacterStates.AirStomp);
				return;
			}
			
			if(CmdAttack2)
			{
				Vector3 stompWpnVel = rigidbody.velocity;
				stompWpnVel.y = 0;
				rigidbody.velocity = stompWpnVel;
				StartState(CharacterStates.AirStompWpn);
				return;
			}
			
			if(rigidbody.velocity.y <= 0)
			{
				StartState(CharacterStates.Fall);
			}
			break;
			
		case CharacterStates.Fall:
			
			character.CanMove = true;
			
			// On touchdown plays a landing sound and spawns a dust particle at the ground point,
			// destroyed after one second.
			if(character.IsOnGround && rigidbody.velocity.y <= 0)
			{
				audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Land2"]);
				StartState(CharacterStates.Land);
				GameObject landParticle = (GameObject)Instantiate(GlobalContent.MainGlobalContent.LandParticle1);
				landParticle.transform.position = character.GroundPoint;
				Destroy(landParticle,1);
			}
			break;
			
		case CharacterStates.Land:
			
			character.CanMove = true;
			
			if(StateWaitedFor(0.2f))
			{
				StartState(CharacterStates.Stand);
			}
			break;
			
			case CharacterStates.PreAttack1:
				// During the wind-up the boss snaps to face its target on the horizontal plane,
				// then after 0.6 s swings the weapon.
				if(BestAttackTarget != null)
				{
					Vector3 HitDir = BestAttackTarget.position - transform.position;
					HitDir.y = 0;
					HitDir.Normalize();
					character.LookDirection = HitDir;
					transform.forward = HitDir;
				}
				
				if(StateWaitedFor(0.6f))
				{
					StartState(CharacterStates.AttackWpn1);	
				}
				break;
				
			case CharacterStates.PreAttack2:
				if(StateWaitedFor(0.6f))
				{
					StartState(CharacterStates.Attack2);
				}
				break;
			
			case CharacterStates.Attack:
				
				// Each attack state keeps pushing the body forward while it plays, here by 50
				// units per second squared.
				rigidbody.velocity += Time.deltaTime * 50 * transform.forward;
				
				// The hit test runs once, after 0.25 s, guarded by HitChecked, and the state ends
				// at its own duration: 0.4 s for the fist, 1.0 s for the heavy hit, 0.9 s for the
				// weapon.
				if(StateWaitedFor( 0.4f ))
				{
					StartState(CharacterStates.Stand);
				}
				else if(StateWaitedFor( 0.25f ) && !HitChecked)
				{
					HitChecked = true;
					FistHit();
				}
				break;
			case CharacterStates.Attack2:
		        if(StateWaitedFor( 1.0f ))
				{
					StartState(CharacterStates.Stand);
				}
				else if(StateWaitedFor( 0.25f ) && !HitChecked)
				{
					HitChecked = true;
					HeavyHit();
				}
				break;
				
			case CharacterStates.AttackWpn1:
			
				rigidbody.velocity += Time.deltaTime * 100 * transform.forward;
			
				if(StateWaitedFor( 0.9f ))
				{
					StartState(CharacterStates.Stand);
				}
				else if(StateWaitedFor( 0.25f ) && !HitChecked)
				{
					HitChecked = true;
					WeaponHit();
				}
				break;
			
		case CharacterStates.Damage:
			
			rigidbody.velocity += 10 * Time.deltaTime * -transform.forward;
			
			if(StateWaitedFor(0.2f))
			{
				StartState(CharacterStates.Stand);
			}
			break;
			
		case CharacterStates.ThrownBack:
			
			character.CanTurn = false;
			rigidbody.velocity += 200 * Time.deltaTime * -transform.forward;
			
			// The knock-back keeps driving the body backwards and turns into the drop only once at
			// least 0.3 s have passed and it is grounded; the shadow stays hidden while lying.
			if(StateWaitedFor(0.3f) && character.IsOnGround)
			{
				StartState(CharacterStates.Drop);
				character.Shadow.SetActive(false);
			}
			break;
			
		case CharacterStates.Drop:
			
			character.CanTurn = false;
			rigidbody.velocity += 100 * Time.deltaTime * -transform.forward;
			
			if(StateWaitedFor(0.6f))
			{
				// A dead boss ends kinematic with its collider off so it stays where it fell and
				// takes no further part in collisions; otherwise it lies for 2 s, then gets up and
				// shows its shadow again.
				if(damage.Dead)
				{
					StartState(CharacterStates.Dead);
					rigidbody.isKinematic = true;
					collider.enabled = false;
				}
				else
				{
					StartState(CharacterStates.OnGround);
				}
			}
			break;
			
		case CharacterStates.OnGround:
			
			character.CanTurn = false;
			
			if(StateWaitedFor(2))
			{
				StartState(CharacterStates.GetUp);
				character.Shadow.SetActive(true);
			}
			break;
			
		case CharacterStates.DeathFall:
			
			if(character.IsOnGround)
			{
				StartState(CharacterStates.Dead);
				character.Shadow.SetActive(false);
			}
			break;
			
		case CharacterStates.GetUp:
			
			character.CanTurn = false;
			
			if(StateWaitedFor(0.6f))
			{
				StartState(CharacterStates.Stand);
			}
			break;
		}
	}
	
	public override void UpdateAIStates ()
	{
		// A dead boss makes no decisions; from here on the state flow is driven by GetDamage and
		// UpdateStates.
		if(damage.Dead) return;
		// dist is the horizontal distance to the hero, and angle is how many degrees the hero
		// lies off the facing direction.
		Vector3 diff = CurrentEnemy.transform.position - transform.position;
		diff.y = 0;
		float dist = diff.magnitude;
		Vector3 toEnemy = diff;
		toEnemy.y = 0;
		toEnemy.Normalize();
		
		float angle = Vector3.Angle(diff,transform.forward);
		
		switch(ai_state)
		{
		case AIStates.alert_wait:
			// Turns towards the hero only when standing and more than 40 degrees off; after 2 s it
			// chases for a random 5 to 8 s.
			if(CharState == CharacterStates.Stand && angle > 40)
			{
				character.LookDirection = diff;
			}
			if(AIStateWaitedFor(2))
			{
				StartAIState(AIStates.alert_chase);
				ActionDelay = Random.Range(5f,8f);
			}
			break;
		
		case AIStates.alert_chase:
			// Runs when farther than 6 units and walks when closer; StartState reads ToggleWalk on
			// entering Run to pick the walk or run animation.
			if(dist > 6)
			{
				character.ToggleWalk = false;
			}
			else
			{
				character.ToggleWalk = true;
			}
			toEnemy = CurrentEnemy.transform.position - transform.position;
			toEnemy.y = 0;
			toEnemy.Normalize();
			
			character.MoveDirection = toEnemy;
			if(CurrentEnemy.damage.Dead)
			{
				StartAIState(AIStates.alert_wait);
				break;
			}
			// Within 4 units it switches to attacking and resets the attack count.
			if(dist <= 4)
			{
				AttacCount = 0;
				StartAIState(AIStates.alert_attack);
				break;
			}
			if(AIStateWaitedFor(ActionDelay))
			{
				StartAIState(AIStates.alert_wait);
				break;
			}
			break;
		
		case AIStates.alert_attack:
			// Starts a new sword wind-up at most once every 2 s and only from Stand, so an attack
			// in progress is never cut short; after 2 s in this state it chases again if the hero
			// has moved beyond 4 units.
			if(Time.time > AttackTime + 2 && CharState == CharacterStates.Stand)
			{
				AttacCount ++;
				HitChecked = false;
				StartState(CharacterStates.PreAttack1);
				AttackTime = Time.time;
			}
			if(CharState == CharacterStates.Stand && AIStateWaitedFor(2) && dist > 4)
			{
				StartAIState(AIStates.alert_chase);
			}
			break;
		
		case AIStates.alert_rest:
			// Resting lasts 6 s, after which the boss resumes the chase and clears its accumulated
			// damage.
			if(AIStateWaitedFor(6))
			{
				StartAIState(AIStates.alert_chase);
				StartState(CharacterStates.Stand);
				DamageCounter = 0;
			}
			break;
		}
	}
	
	/// <summary>
	/// Damage taken since the last rest; GetDamage forces a rest once it goes above 6.
	/// </summary>
	float DamageCounter = 0;
	float heavyAttackTime;
	
	public override void StartState(CharacterStates state)
	{
		CharState = state;
		StateStartTime = Time.time;
		
		switch(CharState)
		{
		case CharacterStates.Stand:
			StartAnimation("RostamStand1",0.3f,0.1f);
			break;
		
		case CharacterStates.Run:
			if(!character.ToggleWalk)
			{
				StartAnimation("RostamRun1",0.2f,0.4f);
			}
			else
			{
				StartAnimation("RostamWalk1",0.2f,0.2f);
			}
			break;
		case CharacterStates.Rise:
			StartAnimation("RostamRise1",0.4f,0.1f);
			break;
			
		case CharacterStates.Fall:
			StartAnimation("RostamFall1",0.3f,0.1f);
			break;
			
		case CharacterStates.Land:
			StartAnimation("RostamLand1",0.2f,0.1f);
			break;
			
		case CharacterStates.PreAttack1:
			// The wind-up plays the same sword clip that the following AttackWpn1 uses, because
			// AttackNum advances only in the attack states.
			switch(AttackNum)
			{
			case 0:
				StartAnimation("RostamSword1",0.2f,0.1f);
				break;
			case 1:
				StartAnimation("RostamSword2",0.2f,0.1f);
				break;
			case 2:
				StartAnimation("RostamSword3",0.2f,0.1f);
				break;
			}
			break;
		
		case CharacterStates.PreAttack2:
			StartAnimation("RostamFist6", 0.2f,0.1f);
			break;
			
	    case CharacterStates.Attack: 
			
			audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Swing1"]);
			
			HitChecked = false;
			FindBestEnemyToAttack();
			// The fist combo alternates between 0 and 1, wrapping once AttackNum passes 1; case 2
			// can still be reached because AttackWpn1 shares the counter and can leave it at 2.
			switch(AttackNum)
			{
			case 0:
				StartAnimation("RostamFist1",0.1f,0.8f);
				break;
			case 1:
				StartAnimation("RostamFist2",0.1f,0.8f);
				break;
			case 2:
				StartAnimation("RostamFist2",0.1f,0.8f);
				break;
			}
			AttackNum ++;
			if(AttackNum > 1) AttackNum = 0;
			break;
		
		case CharacterStates.Attack2:
			HitChecked = false;
			StartAnimation("RostamFist6",0.05f,0.7f);
			break;
			
		case CharacterStates.AttackWpn1:
			
			
			
			audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Swing1"]);
			HitChecked = false;
			FindBestEnemyToAttack();
			switch(AttackNum)
			{
			case 0:
				StartAnimation("RostamSword1",0.05f,0.8f);
				break;
			case 1:
				StartAnimation("RostamSword2",0.05f,0.8f);
				break;
			case 2:
				StartAnimation("RostamSword3",0.05f,0.8f);
				break;
			}
			AttackNum ++;
			// The weapon combo cycles 0, 1, 2 and then back to 0.
			if(AttackNum > 2) AttackNum = 0;
			break;
		
		case CharacterStates.AimDager: 
			StartAnimation("RostamSword3",0);
			break;
		
		
		case CharacterStates.ThrowDager:
			HitChecked = false;
			StartAnimation("RostamSword3",1.2f);
			break;
		
		
		case CharacterStates.AirStomp:
			StartAnimation("RostamAirStomp1",0.3f,0.001f);
			break;
		
		case CharacterStates.AirStompWpn:
			PutWeaponInHand();
			StartAnimation("RostamAirStomp1",0.3f,0.001f);
			break;
			
		case CharacterStates.AirStompLand:
			HitChecked = false;
			StartAnimation("RostamFist4",0.1f,1.6f);
			break;
			
		case CharacterStates.AirStompWpnLand:
			PutWeaponInHand();
			HitChecked = false;
			StartAnimation("RostamFist4",0.1f,1.6f);
			break;
			
		case CharacterStates.Damage:
			// Bumps the seed before the roll; the integer Random.Range(0, 2) returns 0 or 1,
			// picking one of two hit clips.
			Random.seed++;
			int dr = Random.Range(0,2);
			switch(dr)
			{
			case 0:
				StartAnimation("RostamHit1",0.1f,0.1f);
				break;
			case 1:
				StartAnimation("RostamHit2",0.1f,0.1f);
				break;
			}
			break;
			
		case CharacterStates.Dead:
			StartAnimation("RostamDead1",0.2f,0.001f);
			break;
			
		case CharacterStates.OnGround:
			StartAnimation("RostamDead1",0.2f,0.001f);
			break;
			
		case CharacterStates.ThrownBack:
			StartAnimation("RostamDrop1",0.2f,0.1f);
			break;
			
		case CharacterStates.Drop:
			StartAnimation("RostamDroped1",0.2f,0.6f);
			break;
			
		case CharacterStates.GetUp:
			StartAnimation("RostamStand1",0.2f,0.001f);
			break;
			
		case CharacterStates.DeathFall:
			StartAnimation("RostamDropBack1",0.2f,0.1f);
			break;
			
		case CharacterStates.Rest:
			StartAnimation("RostamRest1",0.2f,0.3f);
			break;
		}
	}

	public override void GetDamage (float d,Vector3 point, Vector3 dir,DamageTypes dType)
	{
		// Both values are fractions of MaxDamage: the current one and the one before this hit.
		float normalDmg = damage.Damage/damage.MaxDamage;
		float NormalDmgLast = damage.LastDamage/ damage.MaxDamage;
		float[] damwaves = {0.2f,0.3f,0.5f,0.7f,0.9f};
		int[] SpawnCounts = {2,2,1,1,1};
		// Spawns reinforcements when this hit moves the fraction from above a threshold to at or
		// below it. Thresholds are tried from lowest up and the loop stops at the first match, so
		// one hit spawns at most once. Example: going from 0.95 to 0.25 fails the 0.2 check and
		// passes the 0.3 check, spawning 2.
		for(int i=0; i< damwaves.Length; i ++)
		{
			if(normalDmg <= damwaves[i] && NormalDmgLast > damwaves[i])
			{
				EnmFactory.Spawn(SpawnCounts[i]);
				break;
			}
		}
		// Every hit shoves the body along the hit direction.
		rigidbody.velocity += 2* dir;
		DamageCounter += d;
		// Once damage since the last rest exceeds 6 the boss is forced to rest; the state check
		// stops further hits during the rest from restarting it.
		if(DamageCounter >6 && ai_state != AIStates.alert_rest)
		{
			StartAIState(AIStates.alert_rest);
			StartState(CharacterStates.Rest);
			DamageCounter = 0;
		}
		if(damage.Dead)
		{
			// On death the boss drops items, triggers slow motion and is thrown back, which leads
			// through Drop to Dead.
			SendMessage("DropItems");
			GameControl.MainGameControl.StartSlowMo(0.01f);
			StartState(CharacterStates.ThrownBack);
		}
	}
	
	public override void FistHit ()
	{
		
		
		// The hit sphere sits one unit up and MaxHitDistance ahead, and DrawGizmos draws the same
		// sphere, so change both together; only objects tagged Player are damaged.
		foreach(DamageControl dc in CheckHit(transform.position+ new Vector3(0,1,0) + MaxHitDistance*transform.forward,MaxHitRadius))
		{
			if(dc.gameObject.tag == "Player")
			{
				Vector3 hitDir = dc.transform.position - transform.position;
				hitDir.y = 0;
				hitDir.Normalize();
				
				GameObject hitSpark = (GameObject)Instantiate(GlobalContent.MainGlobalContent.HitSparkPrefab1);
				// The spark appears 1.8 units up and half a unit beyond the hit distance, towards
				// the victim.
				hitSpark.transform.position = transform.position + new Vector3(0,1.8f,0) + (0.5f+MaxHitDistance) * hitDir;
				
				Destroy(hitSpark,1);
				
				dc.ApplyDamage(FistDamage,transform.position,transform.forward,DamageTypes.None);
							
				// Pitch is randomised between 0.7 and 1.3 so repeated hits sound different; it
				// stays set on the audio source for later sounds.
				audio.pitch = Random.Range(0.7f,1.3f);
				audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Hit1"]);
			}
		}
	}
	
	public override void  ForceShock ()
	{
		
	}
	
	public override void DrawGizmos ()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position+ new Vector3(0,1,0) + MaxHitDistance*transform.forward,MaxHitRadius);
	}
	
	void OnDrawGizmos()
	{
		DrawGizmos();
	}
}
