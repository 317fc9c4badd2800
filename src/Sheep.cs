/*
 * A sheep idles, grazes and wanders until the living hero comes within 3 units, then runs to a
 * point away from him. UpdateAIStates cycles through idle_wait, idle_job and idle_walk and sets
 * MoveDirection. UpdateStates then switches between the Stand, Bored and Run animations depending
 * on whether the character is moving, and death comes only through GetDamage.
 */
using UnityEngine;

public class Sheep : AIBase {
	
	void Awake()
	{
		CharacterInit();
	}
	// Use this for initialization
	void Start () {
		
		// Each sheep gets a slightly different size, between 0.95 and 1.1 times.
		Random.seed++;
		float s = Random.Range(0.95f,1.1f);
		transform.localScale = s * Vector3.one;
		
		CurrentEnemy = Hero.MainHero;
		
		StartState(CharacterStates.Stand);
		
		StartAIState(AIStates.idle_wait);
		
		GameControl.MainGameControl.AimTargets.Add(transform);
		
		
	}
	
	
	
	
	// Update is called once per frame
	void Update () {
		
		CmdAttack = false;
		CmdJump = false;
		
		UpdateAIStates();
		UpdateStates();
	}
	
	public override void UpdateStates ()
	{
		switch(CharState)
		{
		case CharacterStates.Stand: // walking in scene
		
			if(character.IsMoving)
			{
				StartState(CharacterStates.Run);
			}
			
			break;
		
		case CharacterStates.Bored:
		
			if(character.IsMoving)
			{
				StartState(CharacterStates.Run);
			}
			
			break;  
		
				case CharacterStates.Run:
		
			character.CanMove = true;
		
			if( ! character.IsMoving)
			{
				StartState(CharacterStates.Stand);
			}
			
			break;
		}
	}
	
	public override void UpdateAIStates ()
	{
		if(damage.Dead) return;
		
		Vector3 diff = CurrentEnemy.transform.position - transform.position;
		diff.y = 0;
		float dist = diff.magnitude;
		
		switch(ai_state)
		{
		case AIStates.idle_wait:
			if(!CurrentEnemy.damage.Dead && dist <= 3)
			{
				// The flee point is on the side opposite the hero, at twice his distance; e.g. a
				// hero 2 units east gives a target 4 units west.
				TargetMovePosition = transform.position - 2 * diff;
				StartAIState(AIStates.alert_move_to_radius);
				break;
			}
			else if(AIStateWaitedFor(1))
			{
				StartState(CharacterStates.Bored);
				StartAIState(AIStates.idle_job);
				break;
			}
			break;
		
			case AIStates.idle_job:
			if(!CurrentEnemy.damage.Dead && dist <= 3)
			{
				TargetMovePosition = transform.position - 2 * diff;
				StartAIState(AIStates.alert_move_to_radius);
				break;
			}
			else if(AIStateWaitedFor(3))
			{
				// Picks a point 6 units away in a random direction to wander to.
				TargetMovePosition = transform.position + 6 * (Quaternion.Euler(new Vector3(0, Random.Range(0,360),0)) * Vector3.forward);
				StartAIState(AIStates.idle_walk);
				break;
			}
			break;
		
		case AIStates.idle_walk:
			
			Vector3 toTarget = TargetMovePosition - transform.position;
			toTarget.y = 0;
			toTarget.Normalize();
			
			character.MoveDirection = toTarget;
			
			if(!CurrentEnemy.damage.Dead && dist <= 3)
			{
				TargetMovePosition = transform.position - 2 * diff;
				StartAIState(AIStates.alert_move_to_radius);
				break;
			}
			else if(AIStateWaitedFor(3) || Vector3.Distance(transform.position,TargetMovePosition) <= 0.5f)
			{
				// Wandering ends after 3 s or within 0.5 units of the target, whichever comes
				// first.
				StartAIState(AIStates.idle_wait);
				break;
			}
			
			break;
		
		case AIStates.alert_move_to_radius:	
			
			// Reuses the toTarget declared in the idle_walk section, since switch sections share
			// one scope.
			toTarget = TargetMovePosition - transform.position;
			toTarget.y = 0;
			toTarget.Normalize();
			
			character.MoveDirection = toTarget;
			
			// Fleeing stops on reaching the point or once the hero is at least 5 units away, and
			// the sheep then grazes again.
			if(Vector3.Distance(transform.position,TargetMovePosition) <= 0.5f || dist >= 5)
			{
				StartState(CharacterStates.Bored);
				StartAIState(AIStates.idle_wait);
				break;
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
			StartAnimation("SheepStand1",0.3f,0.1f);
			break;
		
		case CharacterStates.Run:
			StartAnimation("SheepRun1", 0.2f,0.6f);
			break;
		
		case CharacterStates.Bored:
			StartAnimation("SheepEat1", 0.2f,0.2f);
			break;
		
		case CharacterStates.Dead:
			StartAnimation("SheepDead1",0.2f,0.1f);
			break;
		}
	}

	public override void GetDamage (float d,Vector3 point, Vector3 dir,DamageTypes dType)
	{	
		rigidbody.velocity += 2* dir;
		// On death the sheep adds to a challenge count, drops items and is made kinematic with its
		// collider off so it lies still.
		if(damage.Dead)
		{
			ChallengeControl.MainChallengeControl.ChallengeCounts[2] ++;
			SendMessage("DropItems");
			rigidbody.isKinematic = true;
			collider.enabled = false;
			StartState(CharacterStates.Dead);
		}
	}
	
	public override void ForceShock ()
	{
		
	}
	
	void OnDrawGizmos()
	{
		DrawGizmos();
	}
}
