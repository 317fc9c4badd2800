/*
 * Runs a lion enemy that waits, charges the hero, lunges after a wind-up, backs away and repeats,
 * spawning extra enemies as its damage ratio crosses fixed fractions. Update clears CmdAttack and
 * CmdJump. UpdateAIStates then sets movement and starts PreAttack1 directly, and UpdateStates
 * plays out the run, wind-up, strike and death timing. LateUpdate turns the head toward the hero
 * after animation while the lion stands. GetDamage asks EnmFactory for reinforcements and starts
 * the death throw.
 */
using UnityEngine;


public class Lion : AIBase 
{
    /// <summary>
    /// LateUpdate dereferences this whenever the lion stands, so it must be assigned.
    /// </summary>
    public Transform HeadBone;
    /// <summary>
    /// GetDamage uses this factory to spawn reinforcements.
    /// </summary>
    public EnemyFactory EnmFactory;
	
	private void Awake()
	{
        CharacterInit();
		FistDamage = 4f;
	}
	
	private void Start()
	{
		AnimPack.CopyClips(animation);
		GameControl.MainGameControl.AimTargets.Add(transform);
		CurrentEnemy = Hero.MainHero;
		StartState(CharacterStates.Stand);
		// The lion starts directly in alert_wait, with no idle wander or alert detection.
		StartAIState(AIStates.alert_wait);
	}
	
	private void Update()
	{
		CmdAttack = false;
		CmdJump = false;
		
		UpdateAIStates();
		UpdateStates();
	}

	private void LateUpdate()
	{
		// This runs after animation, so the head turn overrides the animated pose, and only while
		// standing. The vertical offset is scaled by 0.2, so the head tilts far less than it
		// turns.
		if (CharState == CharacterStates.Stand)
		{
			
			Vector3 lookPoint = Hero.MainHero.transform.position - HeadBone.position;
			lookPoint.y *= 0.2f;
	        HeadBone.rotation = Quaternion.LookRotation(lookPoint) * HeadBone.rotation * transform.rotation;
		}
	}
	
	
	public override void UpdateStates()
	{
		switch(CharState)
		{
		case CharacterStates.Stand:
			if (character.IsMoving)
			{
				StartState(CharacterStates.Run);
			}
			break;
		case CharacterStates.Bored:
			if (character.IsMoving)
			{
				StartState(CharacterStates.Run);
			}
			break;
		case CharacterStates.Run:
			character.CanMove = true;
			if (!character.IsMoving)
			{
				StartState(CharacterStates.Stand);
			}
			break;
		case CharacterStates.PreAttack1:
			// The wind-up faces the target for 0.6 s. Attack then lunges at 100 units per second
			// per second, with one FistHit between 0.2 and 0.6 s. The AI clears HitChecked when it
			// starts PreAttack1.
			if (BestAttackTarget!=null)
			{
				Vector3 d = BestAttackTarget.position - transform.position;
				d.y =0f;
				d.Normalize();
				character.LookDirection = d;
				transform.forward = d;			
			}
			
			if (StateWaitedFor(0.6f))
			{
				StartState(CharacterStates.Attack);
			}
			break;
		case CharacterStates.Attack:
		{
			rigidbody.velocity += Time.deltaTime*100f*transform.forward;
			if (StateWaitedFor(0.6f))
			{
				StartState(CharacterStates.Stand);
			} else
			if (StateWaitedFor(0.2f))
			{
			
				if (!HitChecked)
				{
					HitChecked = true;
					FistHit();
				}
			}
		}
			break;
		case CharacterStates.ThrownBack:
			character.CanTurn = false;
			rigidbody.velocity += 300f*Time.deltaTime*(-transform.forward);
            // The lion is pushed backward each frame until 0.4 s have passed and it is grounded,
            // then it enters Dead.
            if (StateWaitedFor(0.4f)&&character.IsOnGround)
			{
				StartState(CharacterStates.Dead);
			}
			break;
		}
	}

	


	public override void UpdateAIStates()
	{
		if (damage.Dead) return;
		//chase player
		Vector3 diff = CurrentEnemy.transform.position - transform.position;
		diff.y = 0;
		float dis = diff.magnitude;
		Vector3 dir = diff;
		dir.y = 0f;
		dir.Normalize();
		float enemyAngle = Vector3.Angle(diff,transform.forward);
		switch(ai_state)
		{
		case AIStates.alert_wait:
			// The lion turns toward the hero only while standing and more than 40 degrees off, and
			// charges after 3 s.
			if (CharState == CharacterStates.Stand)
			if (enemyAngle>40f)
			{
				character.LookDirection = diff;
			}
			if (AIStateWaitedFor(3f))
			{
				StartAIState(AIStates.alert_chase);
			}
			break;
		case AIStates.alert_chase:
            dir = CurrentEnemy.transform.position - transform.position; 
			dir.y = 0f;
			dir.Normalize();
			character.MoveDirection = dir;
			if (CurrentEnemy.damage.Dead)
			{
				StartAIState(AIStates.alert_wait);
			} else
			if (dis<=4f)
			{
				AttacCount = 0;
				StartAIState(AIStates.alert_attack);
			}
			break;
		case AIStates.alert_attack:
			if (CharState == CharacterStates.Stand)
			{
                // While standing, the lion attacks every 3 s. Between attacks, it retreats after 6
                // s in this state or once the hero is 4 or more units away.
                if (Time.time > AttackTime + 3f)
                {
					HitChecked = false;
					StartState(CharacterStates.PreAttack1);
					AttackTime = Time.time;
				} else
				if (AIStateWaitedFor(6f) || dis >= 4f)
				{
					// diff is not normalized, so the retreat point lies 5 times the current
					// distance behind. For example, at distance 4 the point is 20 units away, and
					// the dis >= 10 check in alert_move_to_radius usually ends the retreat first.
					TargetMovePosition = transform.position - 5f*diff;
					StartAIState(AIStates.alert_move_to_radius);
				}
			}
			
			break;
		case AIStates.alert_move_to_radius:
			dir = TargetMovePosition - transform.position;
			dir.y = 0f;
			dir.Normalize();
			character.MoveDirection = dir;
			if ((Vector3.Distance(transform.position, TargetMovePosition)<=0.5f)||dis>=10f)
			{
				StartAIState(AIStates.alert_wait);
			}
			break;
		}
	}
	
	

	public override void StartState(CharacterStates state)
	{
		CharState = state;
		StateStartTime = Time.time;
		switch(CharState)
		{
		case CharacterStates.Stand:
			StartAnimation("LionStand1", 0.3f, 0.1f);
			break;
		case CharacterStates.Run:
			StartAnimation("LionRun1", 0.2f, 0.8f);
			break;
		case CharacterStates.Bored:
			StartAnimation("LionStand1", 0.2f, 0.2f);
			break;
		case CharacterStates.ThrownBack:
			StartAnimation("LionHit1", 0.2f, 0.1f);
			break;
		case CharacterStates.Dead:
			StartAnimation("LionDead1", 0.7f, 0.1f);
			break;
		case CharacterStates.PreAttack1:
			StartAnimation("LionHit1", 0.2f, 0.1f);
			break;
		case CharacterStates.Attack:
			StartAnimation("LionHit1", 0.1f, 0.7f);
			break;
		}
	}
	
	public override void GetDamage(float d, Vector3 point, Vector3 dir,DamageTypes dType)
	{
		
		// These are the damage ratios before and after this hit. An enemy spawns when one of the
		// fractions lies between them. For example, going from 0.55 to 0.25 crosses both 0.5 and
		// 0.3, but the break spawns only one.
		float curDmg = damage.Damage/damage.MaxDamage;
		float lastDmg = damage.LastDamage/damage.MaxDamage;
		float[] ds = new float[]{0.1f,0.3f,0.5f,0.7f,0.9f};
		for(int i=0;i<ds.Length;i++)
		{
			if (curDmg<=ds[i]&&lastDmg>ds[i])
			{
				EnmFactory.Spawn(1);break;
			}
		}
        rigidbody.velocity += dir * 2f;
        if (damage.Dead)
		{
			
			// Unlike the beast's call, this one is sent without DontRequireReceiver.
			SendMessage("DropItems");
			GameControl.MainGameControl.StartSlowMo(0.01f);
			StartState(CharacterStates.ThrownBack);
		}
	}
	
	
	
	public override void FistHit()
	{
		// The hit sphere sits 1 unit up and MaxHitDistance ahead, and DrawGizmos draws the same
		// sphere, so change both together. Only objects tagged Player take damage.
		Vector3 hitPos = transform.position + new Vector3(0f, 1f, 0f) + MaxHitDistance*transform.forward;
		foreach(DamageControl d in CheckHit(hitPos, MaxHitRadius))
		{
			if (d.gameObject.tag!="Player") continue;
			Vector3 dir = d.transform.position - transform.position;
			dir.y = 0;
			dir.Normalize();
			GameObject g = (GameObject)GameObject.Instantiate(GlobalContent.MainGlobalContent.HitSparkPrefab1);
			g.transform.position = transform.position + new Vector3(0f, 1.8f, 0f) + (0.5f+MaxHitDistance)*dir;
			Destroy(g,1f);
			d.ApplyDamage(FistDamage, transform.position, transform.forward, DamageTypes.None);
			// Pitch is randomized per hit and stays set on the AudioSource afterwards.
			audio.pitch = UnityEngine.Random.Range(0.7f, 1.3f);
			audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Hit1"]);
		}
	}

	public override void ForceShock(){}
	
	public override void DrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position + new Vector3(0f, 1f, 0f) + MaxHitDistance*transform.forward, MaxHitRadius);
	}
    private void OnDrawGizmosSelected()
    {
        DrawGizmos();
    }
}
