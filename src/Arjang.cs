/*
 * Runs one AI-controlled enemy that is driven each frame in a fixed order. Update clears the
 * one-shot commands, then UpdateAIStates picks chase, attack or rest behaviour and may start
 * character states directly, and then UpdateStates moves the character state machine forward on
 * timers. StartState records the state, its start time and its animation, so every StateWaitedFor
 * check measures from that call. LateUpdate turns the head toward the main hero on top of the
 * animated pose. GetDamage calls EnmFactory to spawn extra enemies as the Damage/MaxDamage ratio
 * falls past set thresholds, and it can force a rest or a death sequence.
 */
using System;
using UnityEngine;

public class Arjang : AIBase
{
	public Transform HeadBone;
	Quaternion InitHeadRotation;
	
	/// <summary>
	/// Entries pair by index with ArmorPartPrefabs in Start; that loop starts at 1, so entry 0 is
	/// never read there.
	/// </summary>
	string[] ArmorBoneNames = {"Root/Upper/Bone008/Bone009", "Root/Upper/Bone008", "Root/Upper/Bone008/Bone010", "Root/Upper/Bone008/Bone010(mirrored)", "Root/Upper/Bone008"};
	
	public EnemyFactory EnmFactory;
	
	/// <summary>
	/// Adds up the damage taken since the last reset; once it passes 6 the character is forced into
	/// a rest, and it is reset when the rest starts and again when the rest ends.
	/// </summary>
	float DamageCounter;
	float heavyAttackTime;
	
	void Awake()
	{
		CharacterInit();
	}
	
	// Use this for initialization
	void Start ()
	{
		AnimPack.CopyClips(animation);
		
		CurrentEnemy = Hero.MainHero;
		StartState(CharacterStates.Stand);
		StartAIState(AIStates.alert_wait);
		AutoHostlerWeapon = false;
		
		RightWpnBone = transform.Find("Root/Upper/Bone008/Bone010(mirrored)/Bone011(mirrored)/Bone012(mirrored)/LHand(mirrored)/WpnRight");
		GiveWeapon(GlobalContent.MainGlobalContent.WeaponPrefabs[2].gameObject);
		
		HeadBone = transform.Find("Root/Upper/Bone008/Bone009");
		// Stores the head's rotation relative to the body at spawn, so LateUpdate can reapply this
		// bind offset after aiming the head with LookRotation.
		InitHeadRotation = Quaternion.Inverse(transform.rotation) * HeadBone.rotation;
		GameControl.MainGameControl.Enemies.Add(this);
		GameControl.MainGameControl.AimTargets.Add(transform);
		
		damage.SheildEffect = 0.33f;
		
		// Runs for i = 1 to 4 only. Each armor piece is placed at its bone with the root's
		// rotation and scale, then parented so it follows that bone.
		for(int i=1;i<5;i++)
		{	
			GameObject armor = (GameObject)Instantiate(GlobalContent.MainGlobalContent.ArmorPartPrefabs[i].gameObject);
			Transform armbone = transform.Find(ArmorBoneNames[i]);
			armor.transform.position = armbone.position;
			armor.transform.rotation = transform.rotation;
			armor.transform.localScale = transform.localScale;
			armor.transform.parent = armbone;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Only CmdAttack and CmdJump are cleared each frame, so they act as one-frame triggers.
		// The AI runs before the state update, so a state it starts is processed in the same
		// frame.
		CmdAttack = false;
		CmdJump = false;
		
		UpdateAIStates();
		UpdateStates();
	}
	
	/// <summary>
	/// Runs after animation has been applied, so this head rotation overrides the animated head,
	/// but only while standing or running.
	/// </summary>
	void LateUpdate()
	{
		if(CharState == CharacterStates.Stand || CharState == CharacterStates.Run)
		{
			// Aims 2 units above the hero's root position. Scaling y by 0.8 flattens the pitch: a
			// target 1 unit above the head gives y = 0.8.
			Vector3 dir = Hero.MainHero.transform.position + new Vector3(0,2,0) - HeadBone.position;
			dir.y *= 0.8f;
			HeadBone.rotation = Quaternion.LookRotation(dir, Vector3.up) * InitHeadRotation;
		}
	}
	
	public override void UpdateStates()
	{
		BestAimTarget = null;
		switch(CharState)
		{
		case CharacterStates.Stand:
			if(!character.IsOnGround && rigidbody.velocity.y < 0)
			{
				StartState(CharacterStates.Fall);
				break;
			}
			
			if(CmdJump)
			{
				character.Jump();
				StartState(CharacterStates.Rise);
				break;
			}
			
			if(CmdAttack)
			{
				StartState(CharacterStates.Attack);
				break;
			}
			
			if(CmdAttack2)
			{
				StartState(CharacterStates.AttackWpn1);
				break;
			}
			
			// The nested if means CmdThrow is checked only after 0.2 s in Stand, and the break
			// belongs to the inner block. Before 0.2 s, control falls through to the movement
			// check.
			if(StateWaitedFor(0.2f))
			if (CmdThrow)
			{
				StartState(CharacterStates.AimDager);
				break;
			}
			
			if(character.IsMoving)
			{
				StartState(CharacterStates.Run);
			}
			
			break;
		case CharacterStates.Run:
			character.CanMove = true;
			if(!character.IsOnGround && rigidbody.velocity.y < 0)
			{
				StartState(CharacterStates.Fall);
				break;
			}
			
			if(CmdJump)
			{
				character.Jump();
				StartState(CharacterStates.Rise);
				break;
			}
			
			if(CmdAttack)
			{
				StartState(CharacterStates.Attack);
				break;
			}
			
			if(CmdAttack2)
			{
				StartState(CharacterStates.AttackWpn1);
				break;
			}
			
			if(!character.IsMoving)
			{
				StartState(CharacterStates.Stand);
			}
			break;
			
		case CharacterStates.Rise:
			character.CanMove = true;
			// Allows one air jump, tracked by AirJumped. Restarting Rise resets its timer and
			// animation.
			if(!AirJumped && CmdJump)
			{
				AirJumped = true;
				Vector3 vel = rigidbody.velocity;
				vel.y = character.JumpVelocity;
				rigidbody.velocity = vel;
				StartState(CharacterStates.Rise);
				break;
			}
			
			// The stomp needs PowerAmount of at least 5. Vertical speed is zeroed so the stomp
			// starts from a standstill in y.
			if(CmdAttack && PowerAmount >= 5)
			{
				Vector3 vel = rigidbody.velocity;
				vel.y = 0;
				rigidbody.velocity = vel;
				StartState(CharacterStates.AirStomp);
				break;
			}
			
			if(CmdAttack2)
			{
				Vector3 vel = rigidbody.velocity;
				vel.y = 0;
				rigidbody.velocity = vel;
				StartState(CharacterStates.AirStompWpn);
				break;
			}
			
			if(rigidbody.velocity.y <= 0)
			{
				StartState(CharacterStates.Fall);
			}
			break;
			
		case CharacterStates.Fall:
			character.CanMove = true;
			// On landing, plays a sound and spawns dust at the ground contact point; the dust is
			// destroyed after 1 s.
			if(character.IsOnGround && rigidbody.velocity.y <= 0)
			{
				audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Land2"]);
				StartState(CharacterStates.Land);
				GameObject dust = (GameObject)Instantiate(GlobalContent.MainGlobalContent.LandParticle1);
				dust.transform.position = character.GroundPoint;
				Destroy(dust, 1);
			}
			break;
			
		case CharacterStates.Land:
			character.CanMove = true;
			if(StateWaitedFor(0.2f))
			{
				StartState(CharacterStates.Stand);
			}
			break;
			
		// Wind-up of the AI's sword attack: it faces the target horizontally for 0.6 s, then
		// swings with AttackWpn1.
		case CharacterStates.PreAttack1:
			if(BestAttackTarget!=null)
			{
				Vector3 dir = BestAttackTarget.position - transform.position;
				dir.y = 0;
				dir.Normalize();
				character.LookDirection = dir;
				transform.forward = dir;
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
			// Adds a forward push of 50 units/s² each frame. The 0.4 s end check comes first, so
			// the one hit (guarded by HitChecked) can only land between 0.25 s and 0.4 s.
			rigidbody.velocity += Time.deltaTime * 50*transform.forward;
			if(StateWaitedFor(0.4f))
			{
				StartState(CharacterStates.Stand);
			}
			else if(StateWaitedFor(0.25f) && !HitChecked)
			{
				HitChecked = true;
				FistHit();
			}
			break;
			
		case CharacterStates.Attack2:
			if(StateWaitedFor(1.0f))
			{
				StartState(CharacterStates.Stand);
			}
			else if(StateWaitedFor(0.25f) && !HitChecked)
			{
				HitChecked = true;
				HeavyHit();
			}
			break;
		case CharacterStates.AttackWpn1:
			// Same pattern as Attack with a stronger push: one weapon hit at 0.25 s, and the state
			// ends at 0.9 s.
			rigidbody.velocity += Time.deltaTime * 100*transform.forward;
			if(StateWaitedFor(0.9f))
			{
				StartState(CharacterStates.Stand);
			}
			else if(StateWaitedFor(0.25f) && !HitChecked)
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
			// Leaves only when both 0.3 s have passed and the body is grounded, so a long flight
			// can stretch this state.
			rigidbody.velocity += 200 * Time.deltaTime * -transform.forward;
			if(StateWaitedFor(0.3f) && character.IsOnGround)
			{
				StartState(CharacterStates.Drop);
				character.Shadow.SetActive(false);
			}
			break;
			
		case CharacterStates.Drop:
			character.CanTurn = false;
			rigidbody.velocity += 100 * Time.deltaTime * -transform.forward;
			// After 0.6 s on the floor, a dead character becomes kinematic with its collider off;
			// a living one lies in OnGround for 2 s and then gets up.
			if(StateWaitedFor(0.6f))
			{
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
	
	public override void UpdateAIStates()
	{	
		if(damage.Dead)
		{
			return;
		}
		// Both direction and distance are horizontal only. angle is how far, in degrees, the enemy
		// is from the facing direction.
		Vector3 dir = CurrentEnemy.transform.position - transform.position;
		dir.y = 0;
		float dist = dir.magnitude;
		Vector3 dirn = dir;
		dirn.y = 0;
		dirn.Normalize();
		float angle = Vector3.Angle(dir, transform.forward);
		switch(ai_state)
		{
		case AIStates.alert_wait:
			// Turns toward the enemy only when standing and more than 40 degrees off; after 3 s of
			// waiting it starts chasing.
			if(CharState == CharacterStates.Stand && angle > 40) 
			{
				character.LookDirection = dir;
			}
			
			if(AIStateWaitedFor(3))
			{
				StartAIState(AIStates.alert_chase);
			}
		break;
		case AIStates.alert_chase:
			character.ToggleWalk = true;
			dirn = CurrentEnemy.transform.position - transform.position;
			dirn.y = 0;
			dirn.Normalize();
			character.MoveDirection = dirn;
			// Checked in priority order: a dead enemy sends it back to waiting, coming within 4
			// units starts the attack phase, and otherwise it gives up after 6 s of chasing.
			if(CurrentEnemy.damage.Dead)
			{
				StartAIState(AIStates.alert_wait);
			}
			else if(dist <= 4)
			{
				AttacCount = 0;
				StartAIState(AIStates.alert_attack);
			}
			else if(AIStateWaitedFor(6))
			{
				StartAIState(AIStates.alert_wait);
			}
		break;
		case AIStates.alert_attack:
			// Starts at most one attack every 2 s, and only from Stand. The attack opens with the
			// PreAttack1 wind-up.
			if(Time.time > AttackTime + 2 && CharState == CharacterStates.Stand)
			{
				AttacCount++;
				HitChecked = false;
				StartState(CharacterStates.PreAttack1);
				AttackTime = Time.time;
			}
			
			// Returns to chasing only after 2 s in the attack phase, while standing and with the
			// enemy beyond 4 units.
			if(CharState == CharacterStates.Stand && AIStateWaitedFor(2) && dist > 4)
			{
				StartAIState(AIStates.alert_chase);
			}
		break;
		case AIStates.alert_rest:
			// After 6 s of rest it resumes chasing from Stand and clears the damage tally.
			if(AIStateWaitedFor(6))
			{
				StartAIState(AIStates.alert_chase);
				StartState(CharacterStates.Stand);
				DamageCounter = 0;
			}
			break;
		}
	}
	
	public override void StartState (CharacterStates state)
	{	
		// The timestamp is set before the animation starts, so calling StartState with the current
		// state restarts its timer.
		CharState = state;
		StateStartTime = Time.time;
		switch(CharState)
		{
		case CharacterStates.Stand:
			StartAnimation("RostamStand1", 0.3f, 0.1f);
			break;
		case CharacterStates.Run:
			if(!character.ToggleWalk)
				StartAnimation("RostamRun1", 0.2f, 0.4f);
			else
				StartAnimation("RostamWalk1", 0.2f, 0.2f);
			break;
		case CharacterStates.Rise:
			StartAnimation("RostamRise1", 0.4f, 0.1f);
			break;
		case CharacterStates.Fall:
			StartAnimation("RostamFall1", 0.3f, 0.1f);
			break;
		case CharacterStates.Land:
			StartAnimation("RostamLand1", 0.2f, 0.1f);
			break;
		case CharacterStates.PreAttack1:
			// Picks the sword clip for the current AttackNum without advancing it. AttackWpn1 then
			// plays the same clip and advances it. For example, with AttackNum at 0 both play
			// Sword1 and AttackNum becomes 1.
			switch(AttackNum)
			{
			case 0:
				StartAnimation("RostamSword1", 0.2f, 0.1f);
				break;
			case 1:
				StartAnimation("RostamSword2", 0.2f, 0.1f);
				break;
			case 2:
				StartAnimation("RostamSword3", 0.2f, 0.1f);
				break;
			}
			break;
		case CharacterStates.PreAttack2:
			StartAnimation("RostamFist6", 0.2f, 0.1f);
			break;
		case CharacterStates.Attack:
			audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Swing1"]);
			HitChecked = false;
			FindBestEnemyToAttack();
			switch(AttackNum)
			{
			case 0:
				StartAnimation("RostamFist1", 0.1f, 0.8f);
				break;
			case 1:
				StartAnimation("RostamFist2", 0.1f, 0.8f);
				break;
			case 2:
				StartAnimation("RostamFist2", 0.1f, 0.8f);
				break;
			}
			// The fist combo alternates 0, 1. AttackNum is shared with the sword combo, so case 2
			// plays only when a sword swing left it at 2; it then goes to 3 and is reset to 0.
			AttackNum++;
			if(AttackNum>1)
				AttackNum = 0;
			break;
		case CharacterStates.Attack2:
			HitChecked = false;
			StartAnimation("RostamFist6", 0.05f, 0.7f);
			break;
		case CharacterStates.AttackWpn1:
			audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Swing1"]);
			HitChecked = false;
			FindBestEnemyToAttack();
			switch(AttackNum)
			{
			case 0:
				StartAnimation("RostamSword1", 0.05f, 0.8f);
				break;
			case 1:
				StartAnimation("RostamSword2", 0.05f, 0.8f);
				break;
			case 2:
				StartAnimation("RostamSword3", 0.05f, 0.8f);
				break;
			}
			// The sword combo cycles 0, 1, 2.
			AttackNum++;
			if(AttackNum>2)
				AttackNum = 0;
			break;
		case CharacterStates.AimDager:
			StartAnimation("RostamSword3", 0);
			break;
		case CharacterStates.ThrowDager:
			HitChecked = false;
			StartAnimation("RostamSword3", 1.2f);
			break;

		case CharacterStates.AirStomp:
			StartAnimation("RostamAirStomp1", 0.3f, 0.001f);
			break;
		case CharacterStates.AirStompWpn:
			PutWeaponInHand();
			StartAnimation("RostamAirStomp1", 0.3f, 0.001f);
			break;
		case CharacterStates.AirStompLand:
			HitChecked = false;
			StartAnimation("RostamFist4", 0.1f, 1.6f);
			break;
		case CharacterStates.AirStompWpnLand:
			PutWeaponInHand();
			HitChecked = false;
			StartAnimation("RostamFist4", 0.1f, 1.6f);
			break;
		case CharacterStates.Damage:
			UnityEngine.Random.seed++;
			// The integer Range excludes its upper bound, so n is 0 or 1 and picks one of two hit
			// clips.
			int n = UnityEngine.Random.Range(0, 2);
			switch(n)
			{
			case 0:
				StartAnimation("RostamHit1", 0.1f, 0.1f);
				break;
			case 1:
				StartAnimation("RostamHit2", 0.1f, 0.1f);
				break;
			}
			break;
		case CharacterStates.Dead:
			StartAnimation("RostamDead1", 0.2f, 0.001f);
			break;
		case CharacterStates.OnGround:
			StartAnimation("RostamDead1", 0.2f, 0.001f);
			break;
		case CharacterStates.ThrownBack:
			StartAnimation("RostamDrop1", 0.2f, 0.1f);
			break;
		case CharacterStates.Drop:
			StartAnimation("RostamDroped1", 0.2f, 0.6f);
			break;
		case CharacterStates.GetUp:
			StartAnimation("RostamStand1", 0.2f, 0.001f);
			break;
		case CharacterStates.DeathFall:
			StartAnimation("RostamDropBack1", 0.2f, 0.1f);
			break;
		case CharacterStates.Rest:
			StartAnimation("RostamRest1", 0.2f, 0.3f);
			break;
		}
	}
	
	public override void GetDamage (float d, Vector3 point, Vector3 dir, DamageTypes dType)
	{
		// The ratios are taken from the current and last values. The loop fires only on the lowest
		// threshold crossed, for the count at the same index. Example with MaxDamage 100: going
		// from 55 to 48 crosses 0.5 and spawns 2. Going from 95 to 25 stops at 0.3 and spawns 2,
		// and the 0.5, 0.7 and 0.9 crossings are skipped.
		float currDamage = damage.Damage/damage.MaxDamage;
		float lastDamage = damage.LastDamage/damage.MaxDamage;
		
		float[] thresholds = {0.2f, 0.3f, 0.5f, 0.7f, 0.9f};
		int[] enemycount = {2, 2, 2, 1, 1};
		
		for(int i=0;i<thresholds.Length;i++)
		{
			if(currDamage <= thresholds[i] && lastDamage > thresholds[i])
			{
				EnmFactory.Spawn(enemycount[i]);
				break;
			}
			
		}
		
		// Knockback of twice the hit direction, added to the current velocity.
		rigidbody.velocity += 2*dir;
		DamageCounter += d;
		// Damage over 6 in total forces a rest. The ai_state check keeps hits taken during the
		// rest from restarting it.
		if(DamageCounter > 6 && ai_state != AIStates.alert_rest)
		{
			StartAIState(AIStates.alert_rest);
			StartState(CharacterStates.Rest);
			DamageCounter = 0;
		}
		if(damage.Dead)
		{
			// On death, asks components to drop items, triggers slow motion and starts the
			// ThrownBack, Drop and Dead sequence.
			SendMessage("DropItems");
			GameControl.MainGameControl.StartSlowMo(0.01f);
			StartState(CharacterStates.ThrownBack);
		}
		
	}
	
	public override void FistHit ()
	{
		// The hit sphere sits 1 unit up and MaxHitDistance ahead, with radius MaxHitRadius, which
		// is the same sphere DrawGizmos shows. Only objects tagged Player take damage. The spark
		// is placed 1.8 units up, 0.5 + MaxHitDistance toward the target.
		foreach(DamageControl h in CheckHit(transform.position + new Vector3(0, 1.0f, 0) + MaxHitDistance*transform.forward, MaxHitRadius))
		{
			if(h.gameObject.tag == "Player")
			{
				Vector3 dir = h.transform.position - transform.position;
				dir.y = 0;
				dir.Normalize();
				GameObject splash = (GameObject)Instantiate(GlobalContent.MainGlobalContent.HitSparkPrefab1);
				splash.transform.position = transform.position + new Vector3(0,1.8f,0) + (0.5f + MaxHitDistance) * dir;
				Destroy(splash, 1);
				
				h.ApplyDamage(FistDamage, transform.position, transform.forward, DamageTypes.None);
				// The random pitch stays on the audio source for later sounds.
				audio.pitch = UnityEngine.Random.Range(0.7f, 1.3f);
				audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Hit1"]);
			}
		}
	}
	
	public override void WeaponHit ()
	{
		foreach(DamageControl h in CheckHit(transform.position + new Vector3(0, 1.0f, 0) + MaxHitDistance*transform.forward, MaxHitRadius))
		{
			if(h.gameObject.tag != "Player") continue;
			Vector3 dir = h.transform.position - transform.position;
			dir.y = 0;
			dir.Normalize();
			GameObject splash = (GameObject)Instantiate(GlobalContent.MainGlobalContent.HitSparkPrefab1);
			splash.transform.position = transform.position + new Vector3(0,1.8f,0) + (0.5f + MaxHitDistance) * dir;
			Destroy(splash, 1);
			// Damage and hit sound come from the equipped weapon rather than FistDamage.
			h.ApplyDamage(CurrentWeapon.AIDamage, transform.position, transform.forward, DamageTypes.None);
			audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList[CurrentWeapon.HitSound1]);
		}
	}
	
	public override void ForceShock ()
	{
		
	}
	
	public override void DrawGizmos ()
	{
		Gizmos.color = Color.red;
		// Draws the same sphere that FistHit and WeaponHit test, so the reach can be seen in the
		// editor.
		Gizmos.DrawWireSphere(transform.position + new Vector3(0,1,0) + MaxHitDistance * transform.forward, MaxHitRadius);
	
	}
	
	void OnDrawGizmos()
	{
		DrawGizmos();
	}
	
}
