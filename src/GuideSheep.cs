/*
 * Sheep that leads the hero along a chain of path points. It waits facing the hero until the hero
 * comes within 7 units horizontally. It then walks to NextPathPoint and fires that point's events.
 * After that it either stops and waits at the next point, or, when the point asks for it, is moved
 * straight onto the following point.
 */
using UnityEngine;

public class GuideSheep : Sheep
{
	void Awake()
	{
		CharacterInit();
	}
	
	void Start()
	{
		// Shifts the global random seed before drawing a scale between 0.95 and 1.1.
		Random.seed ++;
		
		float scl = Random.Range(0.95f, 1.1f);

		transform.localScale = scl*Vector3.one;

		CurrentEnemy = Hero.MainHero;

		
		StartState(CharacterStates.Stand);
		
		StartAIState(AIStates.idle_wait);
	}

	void Update()
	{
		CmdAttack = false;
		CmdJump = false;
		
		UpdateAIStates();
		UpdateStates();
	}


	public override void UpdateAIStates()
	{
		if(damage.Dead)
			return;
		
		Vector3 TargetPosition = CurrentEnemy.transform.position - transform.position;

 		float HeightToTarget = TargetPosition.y;

 		TargetPosition.y = 0;
      
      	float DistanceToTarget = TargetPosition.magnitude;
      
	  	Vector3 TargetDirection = TargetPosition;
	  	TargetDirection.y = 0;
		
	  	TargetDirection.Normalize();

		switch(ai_state)
		{
		case AIStates.idle_wait:
			character.LookDirection = TargetPosition;
			// The waiting state also needs the hero to be no more than 2 units above; the job
			// state checks distance only.
			if(!CurrentEnemy.damage.Dead && DistanceToTarget <= 7f && HeightToTarget <= 2f)
			{
				StartAIState(AIStates.idle_follow_path);
					
			}
			else if(AIStateWaitedFor(1f))
			{
				StartState(CharacterStates.Bored);
		
				StartAIState(AIStates.idle_job);
			}
			break;
			
			case AIStates.idle_job:
			character.LookDirection = TargetPosition;
			if(!CurrentEnemy.damage.Dead && DistanceToTarget <= 7f)
			{
				StartAIState(AIStates.idle_follow_path);

			}
			else if(AIStateWaitedFor(3f))
			{
				StartAIState(AIStates.idle_wait);
			}
			break;
		
		case AIStates.idle_follow_path:
			if(NextPathPoint == null)
			{
				StartAIState(AIStates.idle_wait);
			}
			else
			{

				TargetMovePosition = NextPathPoint.transform.position;
				
				TargetDirection =  TargetMovePosition-transform.position;
				TargetDirection.y = 0;
				TargetDirection.Normalize();
				
				// MoveDirection is rewritten every frame because CharacterPhysics clears it after
				// each fixed step.
				character.MoveDirection = TargetDirection;
				
				if(GeneralHelper.HDistance(transform.position, TargetMovePosition) <= 0.5f)
				{
					character.LookDirection = TargetPosition;

					if(NextPathPoint.eventSender != null)
					{
						NextPathPoint.eventSender.SendEvents();
					}

					if(NextPathPoint.NextPoint != null)
					{
						// Teleporting places the sheep on the next point and targets the one after
						// it, without stopping. If that target is null, the sheep goes back to
						// waiting on the next frame.
						if(NextPathPoint.TeleportNext)
						{
							NextPathPoint = NextPathPoint.NextPoint;
							
							transform.position = NextPathPoint.transform.position; 
							
							NextPathPoint = NextPathPoint.NextPoint;
						}
						else
						{
							NextPathPoint = NextPathPoint.NextPoint;
				
							StartState(CharacterStates.Bored);
							StartAIState(AIStates.idle_wait);
						}
					}
					else
					{
						// At the last point NextPathPoint is not advanced. When the hero returns,
						// the sheep is already within reach and sends that point's events again.
						StartState(CharacterStates.Bored);
						StartAIState(AIStates.idle_wait);
					}
				}
			}
			break;
		}
	}

	public override void ForceShock()
	{
	}
}
