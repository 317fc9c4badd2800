/*
 * Runs a character as a timed state machine: UpdateStates reads the Cmd flags and current physics
 * each call, and StartState enters a state by stamping StateStartTime, starting its animation and
 * doing one-off setup. Timed exits and hit windows compare elapsed time with StateWaitedFor, and
 * HitChecked makes each hit or throw fire once per state entry. Melee hits gather targets through
 * CheckHit, and PowerAmount links the features: hits fill it, while air stomps and object throws
 * spend it. LateUpdate carries a grabbed object, and the weapon moves between the back and hand
 * bones. CharacterInit must run before UpdateStates or GetDamage, because both use the references
 * it sets.
 */
using UnityEngine;

public class CharacterBase : MonoBehaviour 
{
	public AnimationPack AnimPack;
	
	[HideInInspector] public bool ControlEnable = true;
	/// <summary>
	/// When true, UpdateStates counts HostlerWeaponTime down and returns the weapon to the back
	/// once it reaches zero.
	/// </summary>
	public bool AutoHostlerWeapon = true;
	public GameObject ShockProjPrefab1;
	
	/// <summary>
	/// Index into GlobalContent.MainGlobalContent.WeaponPrefabs used by ChangeCurrentWeapon; it
	/// must be a valid index there.
	/// </summary>
	[HideInInspector] public int CurrentWeaponID;
	[HideInInspector] public Weapon CurrentWeapon;
	/// <summary>
	/// Seconds left before the weapon is holstered. PutWeaponInHand resets it to 3, and it keeps
	/// falling below zero afterwards, so PutWeaponBack repeats on every call until the next reset.
	/// </summary>
	[HideInInspector] public float HostlerWeaponTime;
	/// <summary>
	/// FistHit and WeaponHit add 0.3 per target hit, capped at MaxPowerAmount, so 3.2 plus five
	/// hits gives 4.7. Air stomps need at least 4 and deduct 4 on landing; an object throw needs at
	/// least 1 and deducts 1 on release.
	/// </summary>
	[HideInInspector] public float PowerAmount = 5;
	[HideInInspector] public float MaxPowerAmount = 5;
	/// <summary>
	/// The hit sphere for fist and weapon hits is centred 1 unit up and MaxHitDistance ahead, with
	/// radius MaxHitRadius. DrawGizmos draws the same sphere.
	/// </summary>
	public float MaxHitDistance = 1;
	public float MaxHitRadius = 1;
	[HideInInspector] public float FistDamage = 1;
	
	/// <summary>
	/// Both references are fetched from this GameObject in CharacterInit and are used by nearly
	/// every state.
	/// </summary>
	[HideInInspector] public CharacterPhysics character;
	[HideInInspector] public DamageControl damage;
	[HideInInspector] public Transform LeftWpnBone;
	[HideInInspector] public Transform RightWpnBone;
	/// <summary>
	/// PutWeaponBack and PutWeaponInHand parent the weapon to BackWpnBone and RightWpnBone, so both
	/// must be set before a weapon is equipped.
	/// </summary>
	[HideInInspector] public Transform BackWpnBone;
	[HideInInspector] public Transform CenterBone;
	
	[HideInInspector] public CharacterStates CharState;
	/// <summary>
	/// StartState sets this to Time.time, and StateWaitedFor measures every state timeout from it.
	/// </summary>
	[HideInInspector] public float StateStartTime;
	/// <summary>
	/// Combo step for the next fist attack. It resets to 0 when more than 1 second has passed since
	/// LastAttackTime or when it exceeds the upgrade cap.
	/// </summary>
	[HideInInspector] public int AttackNum;
	[HideInInspector] public int WpnAttackNum;
	[HideInInspector] public float LastAttackTime;
	[HideInInspector] public float LastWpnAttackTime;
	
	/// <summary>
	/// A one-shot latch cleared on entry to attack and throw states. It keeps a hit or release from
	/// repeating on each frame of its time window.
	/// </summary>
	[HideInInspector] public bool HitChecked;
	
	[HideInInspector] public Transform BestAttackTarget;
	/// <summary>
	/// UpdateStates clears this at the start of every call. TempAimTarget keeps the last aim result
	/// so the following throw state can still use it.
	/// </summary>
	[HideInInspector] public Transform BestAimTarget;
	[HideInInspector] public Transform TempAimTarget;
	
	[HideInInspector] public bool AirJumped;
	protected bool Pushing;
	
	/// <summary>
	/// Picks the fight idle animation in Stand. This class only ever sets it to true, on a fist
	/// attack.
	/// </summary>
	protected bool Fighting;
	
	/// <summary>
	/// Input flags that UpdateStates reads but does not clear. CmdAttackHold is read only while
	/// aiming an object, where its release triggers the throw.
	/// </summary>
	[HideInInspector] public bool CmdAttack;
	[HideInInspector] public bool CmdAttackHold;
	[HideInInspector] public bool CmdAttack2;
	[HideInInspector] public bool CmdJump;
	[HideInInspector] public bool CmdThrow;
	[HideInInspector] public bool CmdUse;
	
	/// <summary>
	/// True while an object is carried. When it is false, UpdateStates overwrites GrabedObject with
	/// the best nearby candidate on each call.
	/// </summary>
	[HideInInspector] public bool GrabObject;
	[HideInInspector] public GrabableObject GrabedObject;
	[HideInInspector] public GameObject BestGrabObject;
	Vector3 GrabedObjectOffset = Vector3.zero;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// Runs after the frame's updates, so the carried object follows the character's final
	/// position. The object sits 2.8 units above the pivot; while aiming it sits 0.5 units behind,
	/// rotated with the character, so facing +Z gives an offset of (0, 2.8, -0.5).
	/// </summary>
	void LateUpdate ()
	{
		GrabedObjectOffset = new Vector3(0,2.8f,0);
		if(CharState == CharacterStates.AimObject)
		{
			GrabedObjectOffset = transform.rotation*new Vector3(0,2.8f,-0.5f);
		}
		// Both checks are needed because GrabedObject also holds an uncarried candidate, which
		// must not be moved.
		if(GrabObject && GrabedObject != null)
		{
			GrabedObject.transform.position = transform.position+GrabedObjectOffset;
		}
	}
	
	/// <summary>
	/// Calling this twice subscribes GetDamage twice, so it would run twice for each hit.
	/// </summary>
	public virtual void CharacterInit ()
	{
		character = GetComponent<CharacterPhysics>();
		
		damage = GetComponent<DamageControl>();
		
		damage.Damaged += GetDamage;
	}
	
	/// <summary>
	/// Adds an event at 0.1 s on the RostamSword3 clip that sends TestEvent. DontRequireReceiver
	/// avoids an error when no receiver exists, and each call adds another event.
	/// </summary>
	public virtual void CreateAnimationEvents ()
	{
		AnimationEvent evt = new AnimationEvent();
		evt.time = 0.1f;
		evt.functionName = "TestEvent";
		evt.messageOptions = SendMessageOptions.DontRequireReceiver;
		animation["RostamSword3"].clip.AddEvent(evt);
	}
	
	//--------------------------------------------------------------------------
	// Damage
	public virtual void GetDamage (float d, Vector3 point, Vector3 dir, DamageTypes dType)
	{
		rigidbody.velocity += 2 * dir;
		StartState(CharacterStates.Damage);
		
		if(damage.Dead) StartState(CharacterStates.ThrownBack);
	}
	
	//--------------------------------------------------------------------------
	// States
	public virtual void FindBestEnemyToAttack ()
	{
		Collider[] colliders = Physics.OverlapSphere(transform.position, 5);
		float minAng = 70; 
		GameObject bestTarget = null;
		BestAttackTarget = null;
		
		for (int i = 0; i < colliders.Length; ++i)
		{
			if(colliders[i].gameObject == gameObject) continue;
			
			// Unlike CheckHit, this only looks for DamageControl on the collider's own object, not
			// through ChildCollider.
			if(colliders[i].GetComponent<DamageControl>() == null) continue;
			if(colliders[i].GetComponent<DamageControl>().Dead) continue;
			
			// The angle is measured in 3D, so height differences widen it.
			float ang = Vector3.Angle(transform.forward, colliders[i].transform.position-transform.position);
			
			if(ang > minAng) continue;
			
			bestTarget = colliders[i].gameObject;
			minAng = ang;
		}
		
		if(bestTarget != null)
		{
			BestAttackTarget = bestTarget.transform;
			Vector3 dir = bestTarget.transform.position-transform.position;
			// Flattening keeps the character upright when the target is higher or lower.
			dir.y = 0;
			dir.Normalize();
			character.LookDirection = dir;
			transform.forward = dir;
		}
	}
	
	/// <summary>
	/// Collects DamageControl components overlapping a sphere, resolving ChildCollider parts to
	/// their parent's DamageControl. Own components are skipped by the GameObject check, and own
	/// child colliders by the damage comparison. A target with several overlapping colliders is
	/// listed once per collider, and an empty array means nothing was hit.
	/// </summary>
	public virtual DamageControl[] CheckHit (Vector3 pos, float radius)
	{
		System.Collections.Generic.List<DamageControl> targets = new System.Collections.Generic.List<DamageControl>();
		Collider[] colliders = Physics.OverlapSphere(pos, radius);
		
		for (int i = 0; i < colliders.Length; ++i)
		{
			if(colliders[i].gameObject == gameObject) continue;
			
			DamageControl d = colliders[i].GetComponent<DamageControl>();
			
			if(d == null) 
			{
				ChildCollider cCol = colliders[i].GetComponent<ChildCollider>();
				if(cCol != null) d = cCol.Parent.GetComponent<DamageControl>();
			}
			
			if(d != null && d != damage) targets.Add(d);
		}
		
		return targets.ToArray();
	}
	
	/// <summary>
	/// For each target: a spark on the flat line toward it, FistDamage applied, a hit sound, power
	/// gain and a slow-motion call. The power cap means 4.8 plus 0.3 becomes 5, not 5.1.
	/// </summary>
	public virtual void FistHit ()
	{
		DamageControl[] targets = CheckHit(transform.position+new Vector3(0,1,0)+MaxHitDistance*transform.forward, MaxHitRadius);
		foreach(DamageControl d in targets)
		{
			Vector3 dir = d.transform.position-transform.position;
			dir.y = 0;
			dir.Normalize();
			GameObject spark = (GameObject)Instantiate(GlobalContent.MainGlobalContent.HitSparkPrefab1);
			spark.transform.position = transform.position + new Vector3(0,1.8f,0) + (0.5f+MaxHitDistance)*dir;
			Destroy(spark, 1);
			
			d.ApplyDamage(FistDamage, transform.position, transform.forward, DamageTypes.None);
			
			// Random.Range with floats gives a pitch between 0.7 and 1.3. That pitch stays on the
			// AudioSource for later sounds.
			audio.pitch = Random.Range(0.7f, 1.3f);
			
			audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Hit1"]);
			PowerAmount += 0.3f;
			if(PowerAmount > MaxPowerAmount) PowerAmount = MaxPowerAmount;
			GameControl.MainGameControl.StartSlowMo(0.001f);
		}
	}
	
	/// <summary>
	/// Same flow as FistHit, but damage and the sound key come from CurrentWeapon. The pitch is
	/// left at its last value. It relies on CurrentWeapon being set, which the AttackWpn1 entry
	/// checks require.
	/// </summary>
	public virtual void WeaponHit ()
	{
		DamageControl[] targets = CheckHit(transform.position+new Vector3(0,1,0)+MaxHitDistance*transform.forward, MaxHitRadius);
		foreach(DamageControl d in targets)
		{
			Vector3 dir = d.transform.position-transform.position;
			dir.y = 0;
			dir.Normalize();
			GameObject spark = (GameObject)Instantiate(GlobalContent.MainGlobalContent.HitSparkPrefab1);
			spark.transform.position = transform.position + new Vector3(0,1.8f,0) + (0.5f+MaxHitDistance)*dir;
			Destroy(spark, 1);
			
			d.ApplyDamage(CurrentWeapon.Damage, transform.position, transform.forward, DamageTypes.None);
			
			audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList[CurrentWeapon.HitSound1]);
			PowerAmount += 0.3f;
			if(PowerAmount > MaxPowerAmount) PowerAmount = MaxPowerAmount;
			GameControl.MainGameControl.StartSlowMo(0.001f);
		}
	}
	
	/// <summary>
	/// Used on air stomp landings: camera shake, a dust burst ahead and a decal under the feet. It
	/// deals a flat 4 damage to everything within 4 units and sends ForceShock, so receivers that
	/// handle it get knocked down.
	/// </summary>
	public virtual void HeavyHit ()
	{
		CameraControl.MainCamera.StartShake(1,1);
		
		GameObject stomp = (GameObject)Instantiate(GlobalContent.MainGlobalContent.AirStompParticlePrefab1);
		stomp.transform.position = character.GroundPoint+new Vector3(0,0.1f,0) + (0.5f+MaxHitDistance)*transform.forward;
		Destroy(stomp, 1);
		
		GameObject decal = (GameObject)Instantiate(GlobalContent.MainGlobalContent.AirStompDecalPrefab1);
		decal.transform.position = character.GroundPoint+new Vector3(0,0.02f,0);
		// Points the decal's forward axis into the ground surface.
		decal.transform.forward = -character.GroundNormal;
		Destroy(decal, 10);
		
		DamageControl[] targets = CheckHit(transform.position, 4);
		foreach(DamageControl d in targets)
		{
			d.ApplyDamage(4, transform.position, transform.forward, DamageTypes.None);
			d.gameObject.SendMessage("ForceShock", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Receives the ForceShock message from HeavyHit. It enters ThrownBack and turns toward
	/// damage.LastDamagePoint, while the ThrownBack state pushes it backward.
	/// </summary>
	public virtual void ForceShock ()
	{
		StartState(CharacterStates.ThrownBack);
		FaceDirection(damage.LastDamagePoint-transform.position);
	}
	
	/// <summary>
	/// The state and timestamp are set before the entry actions, so StateWaitedFor counts from this
	/// call. Re-entering the current state restarts its timer and animation, which lets AttackWpn1
	/// chain into itself.
	/// </summary>
	public virtual void StartState (CharacterStates state)
	{
		CharState = state;
		StateStartTime = Time.time;
		
		switch(CharState)
		{
			case CharacterStates.Stand:
				if(Fighting)
				{
					StartAnimation("RostamStandFight1", 0.3f, 0.1f);
				}
				else
				{
					StartAnimation("RostamStand1", 0.3f, 0.1f);
				}
			break;
			
			case CharacterStates.Run:
				if(!character.ToggleWalk)
				{
					StartAnimation("RostamRun1", 0.2f, 0.7f);
				}
				else
				{
					StartAnimation("RostamWalk1", 0.2f, 0.4f);
				}
			break;
			
			case CharacterStates.Rise:
				StartAnimation("RostamRise1", 0.2f, 0.1f);
			break;
			
			case CharacterStates.Fall:
				StartAnimation("RostamFall1", 0.5f, 0.1f);
			break;
			
			case CharacterStates.Land:
				StartAnimation("RostamLand1", 0.04f, 0.6f);
			break;
			
			case CharacterStates.Attack:
				Fighting = true;
				audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Swing1"]);
				// Fist attacks holster the weapon first.
				PutWeaponBack();
				HitChecked = false;
				FindBestEnemyToAttack();
				// With Upgrades[1] = 1, quick presses play steps 0, 1 and 2. On the fourth press
				// AttackNum is 3, which exceeds 2, so it restarts at 0. Values above 4 match no
				// case and start no animation.
				if(Time.time > LastAttackTime+1 || AttackNum > 1+Inventory.PlayerInventory.Upgrades[1]) AttackNum = 0;
				switch(AttackNum)
				{
					case 0:
						StartAnimation("RostamFist1", 0.1f, 0.6f);	
					break;
					
					case 1:
						StartAnimation("RostamFist2", 0.1f, 0.6f);	
					break;
					
					case 2:
						StartAnimation("RostamFist4", 0.1f, 0.9f);	
					break;
					
					case 3:
						StartAnimation("RostamFist5", 0.1f, 0.6f);	
					break;
					
					case 4:
						StartAnimation("RostamFist5", 0.1f, 0.6f);	
					break;
				}
				AttackNum++;
				LastAttackTime = Time.time;
			break;
			
			case CharacterStates.AttackWpn1:
				audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Swing1"]);
				PutWeaponInHand();
				HitChecked = false;
				FindBestEnemyToAttack();
				// The same combo rule as fist attacks, capped by Upgrades[2] and timed against
				// LastWpnAttackTime.
				if(Time.time > LastWpnAttackTime+1 || WpnAttackNum > 1+Inventory.PlayerInventory.Upgrades[2]) WpnAttackNum = 0;
				switch(WpnAttackNum)
				{
					case 0:
						StartAnimation("RostamSword1", 0.05f, 0.9f);	
					break;
					
					case 1:
						StartAnimation("RostamSword2", 0.05f, 0.9f);	
					break;
					
					case 2:
						StartAnimation("RostamSword4", 0.05f, 0.9f);	
					break;
					
					case 3:
						StartAnimation("RostamSword3", 0.05f, 0.9f);	
					break;
					
					case 4:
						StartAnimation("RostamSword5", 0.05f, 0.9f);	
					break;
				}
				WpnAttackNum++;
				LastWpnAttackTime = Time.time;
			break;
			
			
			
			case CharacterStates.AimDager:
				// The two-argument overload plays at once and stops all other clips, with no
				// crossfade.
				StartAnimation("RostamAimDager1", 0.1f);	
			break;
			
			case CharacterStates.ThrowDager:
				audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Swing1"]);
				HitChecked = false;
				StartAnimation("RostamThrowDager1", 1);	
			break;
			
			
			
			case CharacterStates.AimObject:
				StartAnimation("RostamAimObj1", 0.1f);	
			break;
			
			case CharacterStates.ThrowObject:
				audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Swing1"]);
				HitChecked = false;
				StartAnimation("RostamThrowObj1", 1);	
			break;
			
			case CharacterStates.AirStomp:
				StartAnimation("RostamAirStomp1", 0.3f, 0.001f);	
			break;
			
			case CharacterStates.AirStompWpn:
				PutWeaponInHand();
				StartAnimation("RostamSwordStomp1", 0.3f, 0.001f);	
			break;
			
			case CharacterStates.AirStompLand:
				HitChecked = false;
				StartAnimation("RostamFist6", 0.1f, 1.6f);	
			break;
			
			case CharacterStates.AirStompWpnLand:
				PutWeaponInHand();
				HitChecked = false;
				StartAnimation("RostamSword5", 0.1f, 1.6f);	
			break;
			
			case CharacterStates.Damage:
				Random.seed++;
				// An int Random.Range excludes the upper bound, giving 0 or 1.
				int r = Random.Range(0,2);
				switch(r)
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
				// r was declared in the Damage section and is in scope for the whole switch block,
				// so it is reused here; it gets 0, 1 or 2.
				r = Random.Range(0,3);
				switch(r)
				{
					case 0:
						StartAnimation("RostamDead1", 0.2f, 0.001f);	
					break;
					
					case 1:
						StartAnimation("RostamDead2", 0.2f, 0.001f);	
					break;
					
					case 2:
						StartAnimation("RostamDead3", 0.2f, 0.001f);	
					break;
				}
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
				StartAnimation("RostamStand1", 0.3f, 0.2f);	
			break;
			
			case CharacterStates.DeathFall:
				StartAnimation("RostamDeathFall1", 0.2f, 0.1f);	
			break;
		}
	}
	
	/// <summary>
	/// Runs one tick in this order: clear the aim target, the holster timer, the air-jump reset,
	/// grab handling, then the per-state switch. Each break inside a case leaves only the switch,
	/// after one transition.
	/// </summary>
	public virtual void UpdateStates ()
	{
		BestAimTarget = null;
		
		if(AutoHostlerWeapon)
		{
			HostlerWeaponTime -= Time.deltaTime;
			if(HostlerWeaponTime <= 0)
			{
				PutWeaponBack();	
			}
		}
		
		if(character.IsOnGround) AirJumped = false;
			
		// When not carrying, it picks the GrabableObject among character.FrontObjects with the
		// smallest angle within 50 degrees and stops the hold animation.
		if(!GrabObject)
		{
			StopAnimation("RostamHoldObj1");
			float minAng = 50; 
			GrabedObject = null;
			for (int i = 0; i < character.FrontObjects.Length; ++i)
			{
				if(character.FrontObjects[i] == null) continue;
				GrabableObject grb = character.FrontObjects[i].gameObject.GetComponent<GrabableObject>();
				if(character.FrontObjects[i].gameObject == gameObject || grb == null) continue;
				
				float ang = Vector3.Angle(transform.forward, character.FrontObjects[i].transform.position-transform.position);
				
				if(ang > minAng) continue;
				
				GrabedObject = grb;
				minAng = ang;
			}
			
			// Pickup is allowed only from Stand. Disabling the collider and making the body
			// kinematic lets LateUpdate place the object by hand.
			if(CmdUse && GrabedObject != null && CharState == CharacterStates.Stand)
			{
				GrabObject = true;
				GrabedObject.collider.enabled = false;
				GrabedObject.rigidbody.isKinematic = true;
				StartAnimation("RostamHoldObj1", 0.3f, 0.1f);
			}
		}
		else if(GrabedObject == null)
		{
			GrabObject = false;
		}
		else
		{
			// Drops the object with a toss of 3 forward and 2 up. If CmdUse is still true when the
			// next pickup check runs, the object is picked up again.
			if(CmdUse)
			{
				GrabObject = false;
				GrabedObject.collider.enabled = true;
				GrabedObject.rigidbody.isKinematic = false;
				GrabedObject.rigidbody.velocity = 3*transform.forward + new Vector3(0,2,0);
			}
		}
		
		switch(CharState)
		{
			case CharacterStates.Stand:
				// The fall check comes first: off the ground and moving down. Jump then wins over
				// attacks, and attacks are checked only when not carrying.
				if(!character.IsOnGround && rigidbody.velocity.y < 0)
				{
					StartState(CharacterStates.Fall);
					break;
				}
			
				if(CmdJump)
				{
					character.Jump();
					StartState(CharacterStates.Rise);
				}
				else
				{
					if(!GrabObject)
					{
						if(CmdAttack)
						{
							StartState(CharacterStates.Attack);
							break;
						}
						else if(CmdAttack2 && CurrentWeapon != null)
						{
							StartState(CharacterStates.AttackWpn1);
							break;
						}
						else if(StateWaitedFor(0.2f) && CmdThrow && Inventory.PlayerInventory.ItemCount[4] > 0)
						{
							StartState(CharacterStates.AimDager);
							break;
						}
					}
					else
					{
						if(CmdAttack && PowerAmount >= 1)
						{
							StartState(CharacterStates.AimObject);
							break;
						}
					}
						
					// Reached only when no attack branch took a break.
					if(character.IsMoving) StartState(CharacterStates.Run);
				}
			break;
			
			case CharacterStates.Run:
				// The run clip is re-issued at speed 0.4 on every call, replacing the 0.7 set on
				// entry. CmdThrow is not read here, so daggers can be aimed only from Stand.
				character.CanMove = true;
				if(Pushing)
				{
					StartAnimation("RostamWalk1", 0.2f, 0.3f);	
					StartAnimation("RostamPushObj1", 0.2f, 0.1f);	
				}
				else if(character.ToggleWalk)
				{
					StartAnimation("RostamWalk1", 0.2f, 0.4f);	
				}
				else
				{
					StartAnimation("RostamRun1", 0.2f, 0.4f);	
				}
				
				if(!character.IsOnGround && rigidbody.velocity.y < 0)
				{
					StartState(CharacterStates.Fall);
					break;
				}
			
				if(CmdJump)
				{
					character.Jump();
					StartState(CharacterStates.Rise);
				}
				else
				{
					if(!GrabObject)
					{
						if(CmdAttack)
						{
							StartState(CharacterStates.Attack);
							break;
						}
						else if(CmdAttack2 && CurrentWeapon != null)
						{
							StartState(CharacterStates.AttackWpn1);
							break;
						}
					}
					else
					{
						if(CmdAttack && PowerAmount >= 1)
						{
							StartState(CharacterStates.AimObject);
							break;
						}
					}
						
					if(!character.IsMoving) StartState(CharacterStates.Stand);
				}
			break;
			
			case CharacterStates.Rise:
				character.CanMove = true;
			
				// The air stomp needs Upgrades[1] above 1 and at least 4 power. Zeroing vertical
				// speed starts the drop from rest, and the power is paid only on landing.
				if(CmdAttack && Inventory.PlayerInventory.Upgrades[1] > 1 && PowerAmount >= 4)
				{
					Vector3 v = rigidbody.velocity;
					v.y = 0;
					rigidbody.velocity = v;
					StartState(CharacterStates.AirStomp);
				}
				else if(CmdAttack2 && Inventory.PlayerInventory.Upgrades[2] > 1 && PowerAmount >= 4 && CurrentWeapon != null)
				{
					Vector3 v = rigidbody.velocity;
					v.y = 0;
					rigidbody.velocity = v;
					StartState(CharacterStates.AirStompWpn);
				}
				else
				{
					// Switches to Fall near the top of the jump, once upward speed drops to 0.2 or
					// less.
					if(rigidbody.velocity.y <= 0.2f)
					{
						StartState(CharacterStates.Fall);
					}
				}
			break;
			
			case CharacterStates.Fall:
				character.CanMove = true;
				
				if(CmdAttack && Inventory.PlayerInventory.Upgrades[1] > 1 && PowerAmount >= 4)
				{
					Vector3 v = rigidbody.velocity;
					v.y = 0;
					rigidbody.velocity = v;
					StartState(CharacterStates.AirStomp);
				}
				else if(CmdAttack2 && Inventory.PlayerInventory.Upgrades[2] > 1 && PowerAmount >= 4 && CurrentWeapon != null)
				{
					Vector3 v = rigidbody.velocity;
					v.y = 0;
					rigidbody.velocity = v;
					StartState(CharacterStates.AirStompWpn);
				}
				else if(character.IsOnGround)
				{
					// Lands only when grounded and not moving upward, playing a sound and spawning
					// dust at the ground point.
					if(rigidbody.velocity.y <= 0)
					{
						audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Land2"]);
						StartState(CharacterStates.Land);
						
						GameObject p = (GameObject)Instantiate(GlobalContent.MainGlobalContent.LandParticle1);
						p.transform.position = character.GroundPoint;
						Destroy(p, 1);
					}
				}
			break;
			
			case CharacterStates.AirStomp:
				character.CanMove = true;
				if(character.IsOnGround)
				{
					if(rigidbody.velocity.y <= 0)
					{
						// The cost is taken on touchdown, so 4.3 power leaves 0.3.
						PowerAmount -= 4;
						StartState(CharacterStates.AirStompLand);
					}
				}
			break;
			
			case CharacterStates.AirStompWpn:
				character.CanMove = true;
				if(character.IsOnGround)
				{
					if(rigidbody.velocity.y <= 0)
					{
						PowerAmount -= 4;
						StartState(CharacterStates.AirStompWpnLand);
					}
				}
			break;
			
			case CharacterStates.Land:
				if(StateWaitedFor(0.2f))
				{
					StartState(CharacterStates.Stand);
					break;
				}
			break;
			
			
			// While a target exists, it is faced each call and pushed 50 units/s² toward it, about
			// 0.83 per frame at 60 fps. The hit fires once in the 0.2–0.3 s window and the state
			// ends at 0.3 s. A frame that jumps from before 0.2 s to past 0.3 s skips the hit.
			case CharacterStates.Attack: 
				if(BestAttackTarget != null)
				{
					Vector3 dir = BestAttackTarget.position-transform.position;
					dir.y = 0;
					dir.Normalize();
					character.LookDirection = dir;
					transform.forward = dir;
					rigidbody.velocity += Time.deltaTime*50*transform.forward;
				}
				
				if(StateWaitedFor(0.3f))
				{
					StartState(CharacterStates.Stand);
					break;
				}
				else if(StateWaitedFor(0.2f)) 
				{
					if(!HitChecked) 
					{
						HitChecked = true;
						FistHit();
					}
				}
			break;
			
			
			case CharacterStates.AttackWpn1: 
				if(BestAttackTarget != null)
				{
					Vector3 dir = BestAttackTarget.position-transform.position;
					dir.y = 0;
					dir.Normalize();
					character.LookDirection = dir;
					transform.forward = dir;
					rigidbody.velocity += Time.deltaTime*50*transform.forward;
				}
				
				// Timeline: hit between 0.3 and 0.4 s, a chain window from 0.4 to 0.6 s where
				// CmdAttack2 restarts the state with the next combo step, then Stand at 0.6 s.
				if(StateWaitedFor(0.6f))
				{
					StartState(CharacterStates.Stand);
					break;
				}
				else if(StateWaitedFor(0.4f)) 
				{
					if(CmdAttack2) StartState(CharacterStates.AttackWpn1);
				}
				else if(StateWaitedFor(0.3f)) 
				{
					if(!HitChecked) 
					{
						HitChecked = true;
						WeaponHit();
					}
				}
			break;
			
			
			case CharacterStates.AirStompLand:
				character.CanTurn = false;
				if(StateWaitedFor(0.6f))
				{
					StartState(CharacterStates.Stand);
					break;
				}
				else if(StateWaitedFor(0)) 
				{
					if(!HitChecked) 
					{
						audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["AirStomp2"]);
						HitChecked = true;
						HeavyHit();
					}
				}
			break;
			
			case CharacterStates.AirStompWpnLand:
				character.CanTurn = false;
				if(StateWaitedFor(0.6f))
				{
					StartState(CharacterStates.Stand);
					break;
				}
				else if(StateWaitedFor(0)) 
				{
					if(!HitChecked) 
					{
						HitChecked = true;
						HeavyHit();
					}
				}
			break;
			
			
			case CharacterStates.AimDager: 
				// A candidate must beat both the best angle and the best distance so far, and both
				// limits shrink as it wins. With A at 20 degrees and 30 units taken first, B at 10
				// degrees and 35 units is rejected.
				float minAng = 50; 
				float minDist = 40; 
				Transform bestTarget = null;
				BestAimTarget = null;
				
				for (int i = 0; i < GameControl.MainGameControl.AimTargets.Count; ++i)
				{
					Transform tr = GameControl.MainGameControl.AimTargets[i];
					if(tr != null)
					{
						DamageControl d = tr.GetComponent<DamageControl>();
						if(d == null)
						{
							ChildCollider cCol = tr.GetComponent<ChildCollider>();
							if(cCol != null) d = cCol.Parent.GetComponent<DamageControl>();
						}
						if(d == null || d.Dead) continue;
						float dist = Vector3.Distance(transform.position, tr.position);
						float ang = Vector3.Angle(transform.forward, tr.position-transform.position);
						
						if(ang < minAng && dist < minDist)
						{
							bestTarget = tr;
							minAng = ang;
							minDist = dist;
						}	
					}	
				}
				BestAimTarget = bestTarget;
				// Copied because BestAimTarget is cleared at the top of every UpdateStates.
				TempAimTarget = BestAimTarget;
				
				// Aiming lasts while CmdThrow is held. On release the character faces the target,
				// if one exists, and throws.
				if(!CmdThrow)
				{
					if(BestAimTarget != null)
					{
						Vector3 dir = BestAimTarget.transform.position - transform.position;
						dir.y = 0;
						dir.Normalize();
						character.LookDirection = dir;
						transform.forward = dir;
					}
					
					StartState(CharacterStates.ThrowDager);
				}
			break;
			
			
			case CharacterStates.AimObject: 
				// The same target rule as dagger aiming. The release here depends on CmdAttackHold
				// and costs 1 power.
				float minAng2 = 50; 
				float minDist2 = 40; 
				Transform bestTarget2 = null;
				BestAimTarget = null;
				
				for (int i = 0; i < GameControl.MainGameControl.AimTargets.Count; ++i)
				{
					Transform tr = GameControl.MainGameControl.AimTargets[i];
					if(tr != null)
					{
						DamageControl d = tr.GetComponent<DamageControl>();
						if(d == null)
						{
							ChildCollider cCol = tr.GetComponent<ChildCollider>();
							if(cCol != null) d = cCol.Parent.GetComponent<DamageControl>();
						}
						if(d == null || d.Dead) continue;
						float dist = Vector3.Distance(transform.position, tr.position);
						float ang = Vector3.Angle(transform.forward, tr.position-transform.position);
						
						if(ang < minAng2 && dist < minDist2)
						{
							bestTarget2 = tr;
							minAng2 = ang;
							minDist2 = dist;
						}	
					}	
				}
				BestAimTarget = bestTarget2;
				TempAimTarget = BestAimTarget;
				
				if(!CmdAttackHold)
				{
					PowerAmount -= 1;
					
					if(BestAimTarget != null)
					{
						Vector3 dir = BestAimTarget.transform.position - transform.position;
						dir.y = 0;
						dir.Normalize();
						character.LookDirection = dir;
						transform.forward = dir;
					}
					
					StartState(CharacterStates.ThrowObject);
				}
			break;
			
			case CharacterStates.ThrowDager:
				// After 0.2 s, spawns ThrowablePrefabs[0] 1 unit up and 0.2 ahead, destroyed after
				// 5 s. When aimed, it gives the ThrowingDager a Target and uses one item. The else
				// means the 0.4 s exit is only tested on calls that did not spawn.
				if(!HitChecked && StateWaitedFor(0.2f)) 
				{
					HitChecked = true;
					GameObject dager = (GameObject)Instantiate(GlobalContent.MainGlobalContent.ThrowablePrefabs[0]);
					dager.transform.position = transform.position + 0.2f*transform.forward + new Vector3(0,1,0);
					dager.transform.forward = transform.forward;
					Destroy(dager, 5);
					if(TempAimTarget != null) 
					{
						ThrowingDager d = dager.GetComponent<ThrowingDager>();
						d.Target = TempAimTarget;
					}
					Inventory.PlayerInventory.ItemCount[4]--;
				}
				else if(StateWaitedFor(0.4f))
				{
					StartState(CharacterStates.Stand);
					break;
				}
			break;
			
			
			
			case CharacterStates.ThrowObject:
				// If the carried object is gone, GrabObject is false and the state just times out
				// at 0.4 s.
				if(GrabObject && !HitChecked && StateWaitedFor(0.1f)) 
				{
					HitChecked = true;
					GrabObject = false;
					GrabedObject.collider.enabled = true;
					GrabedObject.rigidbody.isKinematic = false;
					
					if(TempAimTarget != null) 
					{
						// Aims from a point 2 units above the character's pivot toward the centre
						// of the target collider's bounds, at speed 20.
						Vector3 dir = TempAimTarget.collider.bounds.center - (transform.position + new Vector3(0,2,0));
						dir.Normalize();
						GrabedObject.rigidbody.velocity = 20*dir;
					}
					else
					{
						GrabedObject.rigidbody.velocity = 20*transform.forward;
					}
					// Stops the released object from colliding with the thrower as it leaves.
					Physics.IgnoreCollision(collider, GrabedObject.collider, true);
					GrabedObject.Throw();
				}
				else if(StateWaitedFor(0.4f))
				{
					StartState(CharacterStates.Stand);
					break;
				}
			break;
			
			
			
			case CharacterStates.Damage:
				// Adds a backward push of 2 on every call, not scaled by frame time, for 0.2 s.
				rigidbody.velocity += -2 * transform.forward;
				
				if(StateWaitedFor(0.2f))
				{
					StartState(CharacterStates.Stand);
					break;
				}
			break;
			
			
			case CharacterStates.ThrownBack:
				character.CanTurn = false;
				rigidbody.velocity += -2 * transform.forward;
				
				// Needs both 0.2 s elapsed and ground contact. The shadow is hidden while lying
				// down and shown again on GetUp.
				if(StateWaitedFor(0.2f) && character.IsOnGround)
				{
					StartState(CharacterStates.Drop);
					character.Shadow.SetActive(false);
				}
			
			break;
			
			case CharacterStates.Drop:
				character.CanTurn = false;
				rigidbody.velocity += -2 * transform.forward;
				
				if(StateWaitedFor(0.6f)) 
				{
					// Dead characters become kinematic with the collider off. Living ones lie for
					// 1 s in OnGround, then GetUp.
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
				if(StateWaitedFor(1)) 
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
				if(StateWaitedFor(0.3f)) StartState(CharacterStates.Stand);
			break;
		}
	}
	
	/// <summary>
	/// Crossfades to the clip, then sets its playback speed. The clip name must exist in the
	/// Animation component.
	/// </summary>
	public void StartAnimation(string anim, float fadeLength, float spd)
	{
		animation.CrossFade(anim, fadeLength);
		animation[anim].speed = spd;
	}
	
	/// <summary>
	/// Puts the clip on layer 1, limited to bones under Root/Upper, and sets its speed without
	/// playing it.
	/// </summary>
	public void StartAnimationUp(string anim, float fadeLength, float spd)
	{
		animation[anim].layer = 1;
		animation[anim].AddMixingTransform(transform.Find("Root/Upper"));
		animation[anim].speed = spd;
	}
	
	public void StartAnimationLow(string anim, float fadeLength, float spd)
	{
		// Limits the clip to bones under Root/Lower before crossfading to it.
		animation[anim].AddMixingTransform(transform.Find("Root/Lower"));
		animation.CrossFade(anim, fadeLength);
		animation[anim].speed = spd;
	}
	
	public void StartAnimation(string anim, float spd)
	{
		animation.Play(anim, PlayMode.StopAll);
		animation[anim].speed = spd;
	}
	
	public void StopAnimation(string anim)
	{
		animation.Stop(anim);
	}
	
	/// <summary>
	/// True once t seconds have passed since the last StartState. A state started at 10.0 with t =
	/// 0.2 is true from 10.2, and t = 0 is true at once.
	/// </summary>
	public bool StateWaitedFor (float t)
	{
		if(Time.time >= StateStartTime+t) return true;
	
		return false;
	}
	
	//---------------------------------------------
	// Weapon Management
	public void ChangeCurrentWeapon ()
	{
		if(CurrentWeapon != null) 
		{
			Destroy(CurrentWeapon.gameObject);
			CurrentWeapon = null;
		}
		
		GameObject t = (GameObject)Instantiate(GlobalContent.MainGlobalContent.WeaponPrefabs[CurrentWeaponID].gameObject);
		
		CurrentWeapon = t.GetComponent<Weapon>();
		PutWeaponBack();
	}
	
	public virtual void ChangeWeapon (int wpn)
	{
		CurrentWeaponID = wpn;
		ChangeCurrentWeapon();
	}
	
	public virtual void PutWeaponBack ()
	{
		// Unparenting first lets the world pose be set directly. The weapon sits 0.1 below and 0.3
		// ahead along the back bone's axes before being reparented.
		if(CurrentWeapon != null) 
		{
			CurrentWeapon.transform.parent = null;
			CurrentWeapon.transform.position = BackWpnBone.transform.position - 0.1f*BackWpnBone.up + 0.3f*BackWpnBone.forward;
			CurrentWeapon.transform.rotation = BackWpnBone.transform.rotation;
			CurrentWeapon.transform.parent = BackWpnBone;
		}
	}
	 
	public virtual void PutWeaponInHand ()
	{
		// Resets the holster countdown even when no weapon is equipped.
		if(AutoHostlerWeapon)
		{
			HostlerWeaponTime = 3;
		}
		if(CurrentWeapon != null) 
		{
			CurrentWeapon.transform.parent = null;
			CurrentWeapon.transform.position = RightWpnBone.position;
			CurrentWeapon.transform.rotation = RightWpnBone.rotation;
			CurrentWeapon.transform.parent = RightWpnBone;
		}
	}
	
	/// <summary>
	/// Scales the new weapon to the character's x scale and puts it in hand. CurrentWeaponID is
	/// unchanged, so ChangeCurrentWeapon later restores the prefab for the old ID.
	/// </summary>
	public void GiveWeapon (GameObject wpn)
	{
		if(CurrentWeapon != null) Destroy(CurrentWeapon.gameObject);
		GameObject t = (GameObject)Instantiate(wpn);
		CurrentWeapon = t.GetComponent<Weapon>();
		CurrentWeapon.transform.localScale = transform.localScale.x*Vector3.one;
		PutWeaponInHand();
	}
	
	public void Heal (float h)
	{
		GameObject effect = (GameObject)Instantiate(GlobalContent.MainGlobalContent.HealParticle1);
		effect.transform.position = transform.position + new Vector3(0,1,0);
		Destroy(effect, 2);
		audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Eat1"]);
		damage.Heal(h);
	}
	
	public void HealFactor (float h)
	{
		GameObject effect = (GameObject)Instantiate(GlobalContent.MainGlobalContent.HealParticle1);
		effect.transform.position = transform.position + new Vector3(0,1,0);
		// Unlike Heal, the effect is parented here, so it follows the character for its 2 seconds.
		effect.transform.parent = transform;
		Destroy(effect, 2);
		audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Eat1"]);
		damage.HealFactor(h);
	}
	
	public void FaceDirection (Vector3 dir)
	{
		// Flattened so turning never tilts the character. The physics look direction is kept in
		// step with the transform.
		dir.y = 0;
		dir.Normalize();
		transform.forward = dir;
		character.LookDirection = dir;
	}
	
	public void PlaySwingSound ()
	{
	}
	
	/// <summary>
	/// Virtual, so subclasses can draw other volumes. By default it shows the fist and weapon hit
	/// sphere.
	/// </summary>
	public virtual void DrawGizmos ()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position+new Vector3(0,1,0)+MaxHitDistance*transform.forward, MaxHitRadius);
	}
	
	void OnDrawGizmos ()
	{
		DrawGizmos();
	}
}
