/*
 * Drives an enemy character. While idle it wanders to random points. Once its enemy comes within
 * MinDisForAlert, it alerts nearby allies and cycles through keeping its distance, closing in,
 * waiting and attacking. GameControl's AttackingEnemyCount limits how many enemies close in at
 * once, and AlertedEnemies records which ones are alerted. Update here is empty, so UpdateAIStates
 * only runs when it is called from elsewhere, and CurrentEnemy must be set before that.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIBase : CharacterBase {
	[HideInInspector]
	public AIStates ai_state;
	[HideInInspector]
	public float AIStateStartTime;	

	public float MinDisForAttack=2;
	
	public float MinDisForAlert=6f;
	public float MaxDisForAlert=6f;
	
	[HideInInspector]
	public bool Alert;
	[HideInInspector]
	public float AttackTime;

	[HideInInspector]
	public float AttackDelay=1.4f;
	protected float ActionDelay;
	protected int AttacCount;
	
	[HideInInspector]
	public Vector3 TargetMovePosition;
	protected Vector3 AttackDirection=Vector3.zero;
	// True while this enemy holds one of GameControl's attack slots.
	protected bool AttackSlot;


	public PathPoint NextPathPoint;
	public bool DeactiveOnStart;
	[HideInInspector]
	public CharacterBase CurrentEnemy;
	public bool CanLoseEnemy;
	

		void Start () {		
		}
	void Update () {
		}
	public override void FindBestEnemyToAttack() {
		BestAttackTarget=Hero.MainHero.transform;
		}
	public override void WeaponHit(){
		// The hit sphere sits one metre up and MaxHitDistance ahead. Every DamageControl tagged
		// Player inside it takes the weapon's AIDamage and gets a spark placed toward it, which is
		// destroyed after one second.
		DamageControl[] c=CheckHit(transform.position+new Vector3(0,1f,0)+MaxHitDistance*transform.forward, MaxHitRadius);
		foreach(DamageControl e in c){
			if(e.gameObject.tag!="Player") continue;
			Vector3 dir=e.transform.position-transform.position;
			dir.y=0;
			dir.Normalize();
			GameObject impact=(GameObject)Instantiate(GlobalContent.MainGlobalContent.HitSparkPrefab1);
			impact.transform.position=transform.position+new Vector3(0,1.8f,0)+(0.5f+MaxHitDistance)*dir;
			Destroy(impact, 1f);
			e.ApplyDamage(CurrentWeapon.AIDamage, transform.position,transform.forward, DamageTypes.None);
			audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList[CurrentWeapon.HitSound1]);
			}
		
	}
	public override void GetDamage(float d, Vector3 point, Vector3 dir, DamageTypes dType){
		// Every hit pushes the body along dir and alerts this enemy. Only a hit that leaves it
		// dead turns it to face the hit point, throws it back and ends its alert.
		rigidbody.velocity+=2*dir;
		ForceAlert();
		if(damage.Dead){
		Vector3 tpos=point-transform.position;
		tpos.y=0;
		tpos.Normalize();
		transform.forward=tpos;
		audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["CharPain2"]);
		StartState(CharacterStates.ThrownBack);
		
		ForceEndAlert();
			
			}

		
		}
	public virtual void StartAIState(AIStates s){
		ai_state=s;
		AIStateStartTime=Time.time;
		
		}
	/// <summary>
	/// Returns true once t seconds have passed since the last StartAIState.
	/// </summary>
	public bool AIStateWaitedFor(float t){
		if(Time.time>=AIStateStartTime+t)
			return true;
		else
			return false;
		
		}
	public virtual void UpdateAIStates(){
		if(damage.Dead)
			return;
		Vector3 dir=CurrentEnemy.transform.position-transform.position;
		dir.y=0;
		// The distance is measured on the ground plane, ignoring height.
		float Distance=dir.magnitude;
		
		if(!Alert){
				if(!CurrentEnemy.damage.Dead &&Distance<=(MinDisForAlert)){
					AlertOthers();
					ForceAlert();
				}
				}else
					{if((CanLoseEnemy && Distance>MaxDisForAlert )|| CurrentEnemy.damage.Dead){
 						ForceEndAlert();
						}
					
					}
		Vector3 dirn=dir;
		dirn.y=0;
		dirn.Normalize();
		switch(ai_state){
			case AIStates.alert_move_to_radius:
				// The goal is the point 5 units from the enemy on this character's side, so it
				// approaches until it reaches that ring.
				Vector3 pointPos=transform.position-CurrentEnemy.transform.position;
				pointPos.y=0;
				pointPos.Normalize();
				pointPos=CurrentEnemy.transform.position+pointPos*5f;
				Vector3 dir1=pointPos-transform.position;
				dir1.y=0;
				dir1.Normalize();
				
				character.ToggleWalk=false;
				character.MoveDirection=dir1;
				
				
				
				
					// Starts holding position once within 5 units, on reaching the ring.
					if(Distance<=5){
						Random.seed++;
						ActionDelay=Random.Range(1f,2f);
						StartAIState(AIStates.alert_stay_in_radius);
						}	
				
				break;
			case AIStates.alert_stay_in_radius:
				character.LookDirection=dirn;
				// Leaving the band from 1.5 to 6 units sends it back to repositioning.
				if(Distance>6 || Distance<1.5f){
						StartAIState(AIStates.alert_move_to_radius);
					break;
					}
					
				// After its random 1 to 2 second delay, it claims an attack slot by incrementing
				// AttackingEnemyCount, unless GameControl reports that enough enemies are already
				// attacking.
				if(Time.time>AIStateStartTime+ActionDelay && !GameControl.MainGameControl.EnoughEnemyAttacking()){
						GameControl.MainGameControl.AttackingEnemyCount++;
						AttackSlot=true;
						StartAIState(AIStates.alert_get_close);
					}
				else if(AIStateWaitedFor(1)){
						// The integer range gives 0 or 1, so after the first second there is a 50%
						// chance to shout on each call.
						int rTemp=Random.Range(0,2);
						if(rTemp==0){
							StartState(CharacterStates.Shout);
							}
						
						
						}
					
						
			break;
			case AIStates.alert_get_close:
			
				character.MoveDirection=dirn;
					
					if(Distance<=3f){
						Random.seed++;
						ActionDelay=Random.Range(0.6f,2);
						StartAIState(AIStates.alert_wait_to_attack);
					}
				
			break;
			case AIStates.alert_wait_to_attack:
				character.LookDirection=dirn;
					
				
					// Chases again if the enemy is more than 3 units away, but only after it has
					// spent half a second in this state.
					if(Time.time>AIStateStartTime+0.5f && Distance>3){
						StartAIState(AIStates.alert_get_close);
						}
				else if(Time.time>AIStateStartTime+ActionDelay){
						StartAIState(AIStates.alert_attack);
					}
			break;
			case AIStates.alert_attack:
				character.LookDirection=dirn;
					
				if(Distance>3f){
					StartAIState(AIStates.alert_get_close);
					break;
					}
					
				 
				// Attacks repeat every AttackDelay seconds. Without a weapon it sets CmdAttack;
				// with one it sets CmdAttack2.
				if(Time.time>AttackTime+AttackDelay){
				
					if(CurrentWeapon==null)
							CmdAttack=true;
						else 
							CmdAttack2=true;
						
						AttackTime=Time.time;
						
					}
							
					// After 2 seconds of attacking, it gives up its slot and goes back to
					// repositioning.
					if(Time.time>AIStateStartTime+2){
						GameControl.MainGameControl.AttackingEnemyCount--;
						AttackSlot=false;
						StartAIState(AIStates.alert_move_to_radius);
					}
				
			break;
			case AIStates.alert_change_attack_dir:
			case AIStates.alert_random:
				
			break;
			case AIStates.alert_rest:
			
break;

			case AIStates.alert_backof:
				
				break;
			case AIStates.idle_wait:
				if(AIStateWaitedFor(ActionDelay)){
						// Picks a point 6 units away in a random direction and walks toward it for
						// 4 to 6 seconds.
						TargetMovePosition=transform.position+6f*(Quaternion.Euler(new Vector3(0,Random.Range(0,360),0))*Vector3.forward);
						StartAIState(AIStates.idle_walk);
						character.ToggleWalk=true;
						ActionDelay=Random.Range(4f, 6f);
					}
			break;
			case AIStates.idle_walk:
			character.ToggleWalk=true;
				Vector3 dirIdle=TargetMovePosition-transform.position;
				dirIdle.y=0;
				dirIdle.Normalize();
				character.MoveDirection=dirIdle;
				// The walk ends when time runs out, when it gets within 1 unit of the point or
				// when something is in front of it. It then waits 3 to 5 seconds.
				if(AIStateWaitedFor(ActionDelay) || Vector3.Distance(transform.position, TargetMovePosition)<=1 || character.FrontObject!=null){
						ActionDelay=Random.Range(3f, 5f);
						StartAIState(AIStates.idle_wait);
						}
			break;
			
			}
		
		
		
		}
			
		public override void DrawGizmos(){
			
			base.DrawGizmos();
			
			if(!Alert){
					Gizmos.color=Color.yellow;
					Gizmos.DrawWireSphere(transform.position, MinDisForAlert);
						}
			}

	public override void FistHit(){
		DamageControl[] c=CheckHit(transform.position+new Vector3(0,1f,0)+MaxHitDistance*transform.forward, MaxHitRadius);
		foreach(DamageControl e in c){
					// Fist hits only damage objects tagged Player. The pitch is randomised between
					// 0.7 and 1.3 on this AudioSource and stays set for later sounds.
					if(e.gameObject.tag=="Player"){
			Vector3 dir=e.transform.position-transform.position;
				dir.y=0;
					dir.Normalize();
				GameObject impact=(GameObject)Instantiate(GlobalContent.MainGlobalContent.HitSparkPrefab1);
				impact.transform.position=transform.position+new Vector3(0,1.8f,0)+(0.5f+MaxHitDistance)*dir;
				Destroy(impact, 1f);
		
				e.ApplyDamage(FistDamage, transform.position, transform.forward, DamageTypes.None);
					audio.pitch=Random.Range(0.7f,1.3f);
					audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Hit1"]);
					}
			
				}
				
			}
			
	public virtual void AlertOthers(){
		// Alerts every living enemy within 13 units, including this one. ForceAlert does nothing
		// for enemies that are already alert.
		float AlertDis=13f;
		foreach(AIBase E in GameControl.MainGameControl.Enemies){
			if(E!=null&&(!E.damage.Dead)&& Vector3.Distance(transform.position, E.transform.position)<AlertDis){
				E.ForceAlert();
				
				}
			}
		
		}
	public virtual void ForceAlert(){
			// The check on Alert means this enemy is added to AlertedEnemies only once per alert.
			if(!Alert){
					Alert=true;
					StartAIState(AIStates.alert_alert);
				GameControl.MainGameControl.AlertedEnemies.Add(this);
						}
			
			}
		public virtual void ForceEndAlert(){     //lose sight of the player
			// Gives back the attack slot if it holds one, returns to idle_wait and removes this
			// enemy from AlertedEnemies if it is listed there.
			if(AttackSlot)
				GameControl.MainGameControl.AttackingEnemyCount--;
			AttackSlot=false;
			Alert=false;
			StartAIState(AIStates.idle_wait);
			
						
			if(GameControl.MainGameControl.AlertedEnemies.Contains(this))
				GameControl.MainGameControl.AlertedEnemies.Remove(this);
		}
	public virtual void Kill(){
		// Marks the character dead before ending its alert, so UpdateAIStates stops acting on it.
		damage.Dead=true;
		ForceEndAlert();
		
		
		}
				
		
						
				
	}
