/*
 * Drives a humanoid enemy that spawns with random armor and maybe a weapon, wanders until it
 * notices the hero, then circles in, attacks, and when killed is thrown back and dies. Each frame,
 * Update clears the one-frame command flags. UpdateAIStates then picks an AI state and may set
 * CmdAttack or CmdAttack2 along with the move and look directions. UpdateStates turns those
 * commands and physics readings into body states. StartState begins a body state by stamping the
 * time, picking an animation and resetting per-attack bookkeeping. GetDamage runs outside this
 * loop and starts the death path on a killing hit.
 */
using UnityEngine;

public class JungleBeastA : AIBase
{
    /// <summary>
    /// These bone paths are indexed in step with GlobalContent's ArmorPartPrefabs. Start uses one
    /// random index for both the prefab and the bone it is parented to.
    /// </summary>
    private string[] ArmorBoneNames = new string[]{"Root/Upper/Bone008/Bone009", "Root/Upper/Bone008", "Root/Upper/Bone008/Bone010", "Root/Upper/Bone008/Bone010(mirrored)"};
    private void Awake()
    {
        CharacterInit();
    }

    private void Start()
    {
        damage.DamageShakeBone1 = transform.Find("Root/Upper/Bone008");
        damage.DamageShakeBone2 = transform.Find("Root/Upper/Bone008/Bone009");
        AutoHostlerWeapon = false;
        RightWpnBone = transform.Find("Root/Upper/Bone008/Bone010(mirrored)/Bone011(mirrored)/Bone012(mirrored)/LHand(mirrored)/WpnRight");
        Transform attachJoint;
        {
            // Integer Range excludes the upper bound, so r is 1, 2 or 3. The prefab and the bone
            // path are taken at the same r, so each armor piece lands on its matching bone.
            int r = UnityEngine.Random.Range(1, 4);
            GameObject armor = (GameObject)GameObject.Instantiate (GlobalContent.MainGlobalContent.ArmorPartPrefabs[r].gameObject);
            attachJoint = transform.Find(ArmorBoneNames[r]);
            // The piece is placed at the joint and given the body's rotation before parenting.
            // Assigning parent keeps that world pose, so the piece then follows the bone.
            armor.transform.position = attachJoint.position;
            armor.transform.rotation = transform.rotation;
            armor.transform.parent = attachJoint;
        }
        
        {
            // r is 0, 1 or 2. Cases 0 and 1 hand out two different weapon prefabs, and 2 gives no
            // weapon here. alert_attack later chooses fists or weapon swings by whether
            // CurrentWeapon is set.
            int r = UnityEngine.Random.Range(0, 3);
            switch(r)
            {
            case 0:
                GiveWeapon(GlobalContent.MainGlobalContent.WeaponPrefabs[7].gameObject);
                break;
            case 1:
                GiveWeapon(GlobalContent.MainGlobalContent.WeaponPrefabs[3].gameObject);
                break;
            }
            
        }
        AnimPack.CopyClips(animation);
        UnityEngine.Random.seed++;
        float width = UnityEngine.Random.Range(0.8f, 1.2f);
        // This is the minimum gap alert_attack leaves between two attack commands.
        AttackDelay = 2f;
        AttackDirection = Vector3.forward;
        // UpdateAIStates reads CurrentEnemy's position every frame, so it has to be set before the
        // first Update.
        CurrentEnemy = Hero.MainHero;
        StartState(CharacterStates.Stand);
        // When Alert is already true, no idle AI state is started here.
        if (!Alert) StartAIState(AIStates.idle_wait);
        GameControl.MainGameControl.Enemies.Add(this);
        GameControl.MainGameControl.AimTargets.Add(transform);
        FistDamage = 0.5f;
        if(DeactiveOnStart) gameObject.SetActive(false);
    }
    
    /// <summary>
    /// CharState and StateStartTime are stamped before the animation is chosen. Re-entering the
    /// same state, as a chained AttackWpn1 does, therefore restarts its clock.
    /// </summary>
    public override void StartState(CharacterStates state)
    {
        CharState = state;
        StateStartTime = Time.time;
        int r;
        switch(CharState)
        {
        case CharacterStates.Stand:
            // Once an Attack entry has set Fighting, later Stand entries use the fighting idle.
            if (Fighting)
                StartAnimation("RostamStandFight1", 0.3f, 0.1f);
            else 
                StartAnimation("RostamStand1", 0.3f, 0.1f);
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
        case CharacterStates.Damage:
            UnityEngine.Random.seed = UnityEngine.Random.seed + 1;
            
            r = UnityEngine.Random.Range(0, 2);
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
        case CharacterStates.Shout:
            r = UnityEngine.Random.Range(0, 3);
            switch(r)
            {
            case 0:
                StartAnimation("RostamAlert1", 0.1f, 0.4f);
                break;
            case 1:
                StartAnimation("RostamAlert2", 0.1f, 0.4f);
                break;
            case 2:
                StartAnimation("RostamAlert3", 0.1f, 0.4f);
                break;
            }
            break;
        case CharacterStates.Dead:
            r = UnityEngine.Random.Range(0, 3);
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
        // Lying on the ground reuses the first death animation.
        case CharacterStates.OnGround:
            StartAnimation("RostamDead1", 0.2f, 0.001f);
            break;
        case CharacterStates.Run:
            // ToggleWalk comes from the AI: it is true while wandering and false while closing on
            // the enemy.
            if (!character.ToggleWalk)
                StartAnimation("RostamRun1", 0.2f, 0.4f);
            else StartAnimation("RostamWalk1", 0.2f, 0.4f);
            break;
        case CharacterStates.ThrownBack:
            StartAnimation("RostamDroped1", 0.2f, 0.1f);
            break;
        case CharacterStates.Drop:
            StartAnimation("RostamDrop1", 0.2f, 0.6f);
            break;
        case CharacterStates.GetUp:
            // GetUp reuses the stand animation, and UpdateStates holds it for 0.6 s before Stand.
            StartAnimation("RostamStand1", 0.2f, 0.001f);
            break;
        case CharacterStates.DeathFall:
            StartAnimation("RostamDeathFall1", 0.2f, 0.1f);
            break;
        case CharacterStates.Attack:
            Fighting = true;
            audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Swing1"]);
            // Clearing HitChecked on every attack entry lets FistHit fire exactly once in the
            // window UpdateStates opens at 0.25 s.
            HitChecked = false;
            // Afterwards, UpdateStates steers toward BestAttackTarget whenever it is not null.
            FindBestEnemyToAttack();
            switch(AttackNum)
            {
            case 0:
                StartAnimation("RostamFist1", 0.1f, 0.6f);
                break;
            case 1:
                StartAnimation("RostamFist2", 0.1f, 0.6f);
                break;
            }
            // AttackNum alternates 0, 1, 0, 1, so consecutive swings alternate the two animations.
            // Attack and AttackWpn1 share this counter.
            AttackNum++;
            if (AttackNum>1) AttackNum = 0;
            break;
        case CharacterStates.AttackWpn1:
            audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Swing1"]);
            PutWeaponInHand();
            HitChecked = false;
            FindBestEnemyToAttack();
            switch(AttackNum)
            {
            case 0:
                StartAnimation("RostamSword1", 0.05f, 0.9f);
                break;
            case 1:
                StartAnimation("RostamSword2", 0.05f, 0.9f);
                break;
            }
            AttackNum++;
            if (AttackNum>1) AttackNum = 0;
            break;
        }
        
    }

    /// <summary>
    /// Polled once per frame after UpdateAIStates. Each case may start one new state, and a break
    /// inside an inner if leaves the whole switch, so the first matching check wins.
    /// </summary>
    public override void UpdateStates()
    {
        BestAimTarget = null;
        switch(CharState)
        {
        case CharacterStates.Stand:
            // The beast falls only when airborne and already moving down. While it is still rising
            // off the ground it stays in Stand.
            if (!character.IsOnGround)
            {
                Vector3 v = rigidbody.velocity;
                    if(v.y < 0f)
                    {
                        StartState(CharacterStates.Fall);
                        break;
                    }
            }
            // The order of these checks is their priority: fall, jump, fist attack, weapon attack,
            // throw, then movement.
            if (CmdJump)
            {
                character.Jump();
                StartState(CharacterStates.Rise);
                break;
            }
            if (CmdAttack)
            {
                StartState(CharacterStates.Attack);
                break;
            }
            if (CmdAttack2)
            {
                StartState(CharacterStates.AttackWpn1);
                break;
            }
            // A throw needs 0.2 s spent in Stand first.
            if (StateWaitedFor(0.2f)&&CmdThrow)
            {
                StartState(CharacterStates.AimDager);
                break;
            }
            if (character.IsMoving)
            {
                StartState(CharacterStates.Run);
            }
            break;
        case CharacterStates.Run:
            // Movement is re-enabled every frame in the upright states, while the knockdown states
            // lock turning instead.
            character.CanMove = true;
            if (!character.IsOnGround)
            {
                Vector3 v = rigidbody.velocity;
                    if(v.y < 0f)
                    {
                        StartState(CharacterStates.Fall);
                        break;
                    }
            }
            if (CmdJump)
            {
                character.Jump();
                StartState(CharacterStates.Rise);
                break;
            }
            if (CmdAttack)
            {
                StartState(CharacterStates.Attack);
                break;
            }
            if (CmdAttack2)
            {
                StartState(CharacterStates.AttackWpn1);
                break;
            }
            if (!character.IsMoving)
            {
                StartState(CharacterStates.Stand);
            }
            break;
        case CharacterStates.Rise:
            character.CanMove = true;

            Vector3 v2 = rigidbody.velocity;
            // Rise becomes Fall at the apex, once vertical speed reaches zero.
            if(v2.y<= 0f)
            {
                StartState(CharacterStates.Fall);
            }
            break;
        case CharacterStates.Fall:
            character.CanMove = true;
            // Landing needs ground contact and no upward speed, so touching ground while still
            // rising does not count.
            if (character.IsOnGround)
            if(rigidbody.velocity.y<=0f)
            {
                audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Land2"]);
                StartState(CharacterStates.Land);
                // The landing dust is placed at the ground point and removed after 1 s.
                GameObject p = (GameObject)GameObject.Instantiate(GlobalContent.MainGlobalContent.LandParticle1);
                p.transform.position = character.GroundPoint;
                Destroy(p,1f);
            }
            break;
        case CharacterStates.Land:
            character.CanMove = true;
            if (StateWaitedFor(0.2f))
                StartState(CharacterStates.Stand);
            break;
        case CharacterStates.Shout:
            if (StateWaitedFor(1f))
                StartState(CharacterStates.Stand);
            break;
        case CharacterStates.Damage:
            // Knockback is added on every frame of the 0.2 s state, not just once.
            rigidbody.velocity += -2f * transform.forward;
            if (StateWaitedFor(0.2f))
                StartState(CharacterStates.Stand);
            break;
        case CharacterStates.ThrownBack:
            character.CanTurn = false;
            rigidbody.velocity += -2f * transform.forward;
            // The push continues until at least 0.2 s have passed and the body is grounded. The
            // shadow stays hidden through the lying phases and is restored on GetUp.
            if (StateWaitedFor(0.2f)&&character.IsOnGround)
            {
                StartState(CharacterStates.Drop);
                character.Shadow.SetActive(false);
            }
            break;
        case CharacterStates.Drop:
            character.CanTurn = false;
            rigidbody.velocity +=  - 2f * transform.forward;
            if (StateWaitedFor(0.6f))
            {
                // A dead body drops items (the message needs no receiver), enters Dead, and stops
                // both physics simulation and collision. A living one instead lies on the ground
                // for 2 s and then gets up.
                if (damage.Dead)
                {
                    SendMessage("DropItems",SendMessageOptions.DontRequireReceiver);
                    StartState(CharacterStates.Dead);
                    rigidbody.isKinematic = true;
                    collider.enabled = false;

                }
                else 
                    StartState(CharacterStates.OnGround);
            }
            break;
        case CharacterStates.OnGround:
            character.CanTurn = false;
            if (StateWaitedFor(2f))
            {
                StartState(CharacterStates.GetUp);
                character.Shadow.SetActive(true);
            }
            break;
        case CharacterStates.GetUp:
            character.CanTurn = false;
            if (StateWaitedFor(0.6f))
                StartState(CharacterStates.Stand);
            break;
        case CharacterStates.DeathFall:
            if (character.IsOnGround)
            {
                StartState(CharacterStates.Dead);
                character.Shadow.SetActive(false);
            }
            break;
        case CharacterStates.Attack:
            // Throughout the swing, the beast snaps to face the target on the ground plane and
            // accelerates forward at 50 units per second per second.
            if (BestAttackTarget!=null)
            {
            Vector3 d = BestAttackTarget.position - transform.position;
            d.y =0f;
            d.Normalize();
            character.LookDirection = d;
            transform.forward = d;
            rigidbody.velocity += Time.deltaTime*50f*transform.forward;
            }
            
            // Windows are checked from the longest wait down. After 0.5 s the beast returns to
            // Stand; otherwise, from 0.25 s, one FistHit lands, guarded by HitChecked. For
            // example, at 0.3 s the first test fails, the second passes, and the hit lands once.
            if (StateWaitedFor(0.5f))
            {
                StartState(CharacterStates.Stand);
            } else
            if (StateWaitedFor(0.25f))
            {
            if (!HitChecked)
                {
                    HitChecked = true;
                    FistHit();
                }
            }
            
            break;
        case CharacterStates.AttackWpn1:
            
            if (BestAttackTarget!=null)
            {
                Vector3 d = BestAttackTarget.position - transform.position;
                d.y =0f;
                d.Normalize();
                character.LookDirection = d;
                transform.forward = d;
                rigidbody.velocity += Time.deltaTime*50f*transform.forward;
            }
            
            // There are three windows. From 0.25 to 0.4 s one WeaponHit is dealt. From 0.4 to 0.6
            // s a fresh CmdAttack2 chains into another swing, since StartState resets the clock
            // and HitChecked and flips AttackNum. After 0.6 s the beast stands.
            if (StateWaitedFor(0.6f))
            {
                StartState(CharacterStates.Stand);
            } else 
            if (StateWaitedFor(0.4f))
            {
                if (CmdAttack2)
                {
                    StartState(CharacterStates.AttackWpn1);
                }
            } else
            if (StateWaitedFor(0.25f))
            {
                if (!HitChecked)
                {
                    HitChecked = true;
                    WeaponHit();
                }
            }
            
            break;
        }
    }
    


    /// <summary>
    /// Alert handling runs first. Then one AI state acts on the horizontal offset diff and its unit
    /// vector dir.
    /// </summary>
    public override void UpdateAIStates()
    {
        // A dead beast makes no AI decisions, but its body states still run in UpdateStates.
        if (damage.Dead) return;
        //chase player
        Vector3 diff = CurrentEnemy.transform.position - transform.position;
        // The height gap is kept apart from horizontal distance, so a target more than 4 units
        // above or below never triggers an alert.
        float yDiff = Mathf.Abs(diff.y);
        diff.y = 0;
        float dis = diff.magnitude;
        float enemyAngle = Vector3.Angle(transform.forward,diff);
        if (!Alert)
        {
            if (!CurrentEnemy.damage.Dead)
            {
                
                // The beast notices the hero within 5 units in any direction, or within 12 units
                // when the hero is within 90 degrees of its facing. For example, a hero 10 units
                // away at 45 degrees alerts it, but at 120 degrees does not.
                if ((dis<=5f&&yDiff<=4f)||(dis<=12f&&enemyAngle<=90f&&yDiff<=4f))
                {
                    AlertOthers();
                    ForceAlert();
                }

            }
        } else
        {
            // && binds tighter than ||, so a dead enemy ends the alert even when CanLoseEnemy is
            // false. Distance alone ends it only when CanLoseEnemy is set.
            if (CanLoseEnemy && dis>MaxDisForAlert || CurrentEnemy.damage.Dead)
            {
                ForceEndAlert();
            }
        }
        Vector3 dir = diff;
        dir.y = 0f;
        dir.Normalize();
         
        
        switch(ai_state)
        {
        case AIStates.idle_wait:
            if (AIStateWaitedFor(ActionDelay))
            {
                // Picks a point 6 units away on a random heading for the next wander.
                TargetMovePosition = transform.position + 6f*(Quaternion.Euler(new Vector3(0,UnityEngine.Random.Range(0,360),0))*Vector3.forward);
                StartAIState(AIStates.idle_walk);
                character.ToggleWalk = true;
                ActionDelay = UnityEngine.Random.Range(4f,6f);
            }
            break;
        case AIStates.idle_walk:
            character.ToggleWalk = true;
            dir = TargetMovePosition - transform.position;
            dir.y = 0;
            dir.Normalize();
            character.MoveDirection = dir;
            // A wander ends on timeout, within 1 unit of the point, or when something is in front.
            // The wait that follows lasts 3 to 5 s.
            if (AIStateWaitedFor(ActionDelay)||
                Vector3.Distance(transform.position, TargetMovePosition)<=1f
                ||character.FrontObject!=null)
            {
                ActionDelay = UnityEngine.Random.Range(3f,5f);
                StartAIState(AIStates.idle_wait);
            }
            break;
        case AIStates.alert_alert:
            character.LookDirection = dir;
            // The beast shouts only from Stand, so one that is mid-attack or mid-fall finishes
            // that first.
            if (CharState == CharacterStates.Stand)
                StartState(CharacterStates.Shout);
            if (AIStateWaitedFor(1f))
            {
                // AttackDirection points from the enemy to this beast on the ground plane. The
                // approach point therefore sits 6 units from the enemy on the side the beast
                // already occupies.
                AttackDirection = transform.position  - CurrentEnemy.transform.position;
                AttackDirection.y = 0f;
                AttackDirection.Normalize();
                StartAIState(AIStates.alert_move_to_radius);
            }
            break;
        case AIStates.alert_move_to_radius:
            {
            Vector3 target = CurrentEnemy.transform.position + AttackDirection * 6f;
            dir = target - transform.position;
            dir.y = 0f;
            dir.Normalize();
            
            character.ToggleWalk = false;
            if (character.FrontObject!=null)
            {
                // With an obstacle ahead, the heading is turned 50 degrees about the vertical axis
                // to slide around it.
                dir = Quaternion.Euler(new Vector3(0, 50f,0))*dir;
            }
            // Within 6 units the beast takes an attack slot. The AttackSlot flag keeps this beast
            // from incrementing GameControl's AttackingEnemyCount twice.
            if (dis<=6f&&dis>=0f)
            {
                character.LookDirection = diff;
                UnityEngine.Random.seed++;
                ActionDelay = UnityEngine.Random.Range(0.5f,1f);
                StartAIState(AIStates.alert_get_close);
                if (!AttackSlot) GameControl.MainGameControl.AttackingEnemyCount++;
                AttackSlot = true;

            } else
            {
                character.MoveDirection = dir;
            }
            }
            break;
        case AIStates.alert_get_close:
            {
            character.MoveDirection = dir;
            // The beast closes straight in to 2 units, then waits 0.6 to 2 s before deciding.
            if (dis<=2f)
            {
                UnityEngine.Random.seed++;
                ActionDelay = UnityEngine.Random.Range(0.6f,2f);
                StartAIState(AIStates.alert_wait_to_attack);
            }
            }
            break;
        case AIStates.alert_change_attack_dir:
            {
            // The beast repositions to a point 3 units from the enemy along the rotated
            // AttackDirection, and starts waiting once within 0.6 units of it.
            Vector3 target = CurrentEnemy.transform.position + AttackDirection * 3f;
            dir = target - transform.position;
            dir.y = 0f;
            dir.Normalize();
            
            character.ToggleWalk = false;
            character.MoveDirection = dir;
            if (Vector3.Distance(target, transform.position)<=0.6f)
            {
                UnityEngine.Random.seed++;
                ActionDelay = UnityEngine.Random.Range(0.5f,1f);
                StartAIState(AIStates.alert_wait_to_attack);
            }
            }
            break;
        case AIStates.alert_wait_to_attack:
            character.LookDirection = dir;
            if (Time.time>AIStateStartTime + ActionDelay)
            {
                
                // A clear path, or one blocked only by the hero, allows an attack. Any other
                // blocker rotates the approach by 60 degrees and the beast repositions.
                if (character.FrontObject==null||character.FrontObject==Hero.MainHero.gameObject)
                {
                    //attack player
                
                    int r = UnityEngine.Random.Range(0, 7);
                    // r is 0 to 6, so one time in seven the beast shouts again instead of
                    // attacking. That branch has no break, so the dis > 5 check below can still
                    // send it to alert_move_to_radius in the same frame.
                    if (r==0)
                    {
                        StartAIState(AIStates.alert_alert);
                    } else
                    {
                        StartAIState(AIStates.alert_attack);
                        break;
                    }
                } else
                {
                    AttackDirection = Quaternion.Euler(new Vector3(0, 60f, 0))*AttackDirection;
                    StartAIState(AIStates.alert_change_attack_dir);
                    break;
                }
            }
            
            // If the enemy backs beyond 5 units during the wait, the beast returns to the 6-unit
            // approach.
            if (dis>5f)
            {
                StartAIState(AIStates.alert_move_to_radius);
            }
            break;
        case AIStates.alert_attack:
            character.LookDirection = dir;
            
            if (dis>5f)
            {
                StartAIState(AIStates.alert_move_to_radius);
            } else
            {
            
            // Sets a one-frame command that UpdateStates reads later in this same Update: fists
            // without CurrentWeapon, a weapon swing with one. AttackTime limits this to once per
            // AttackDelay, which is 2 s.
            if (Time.time>AttackTime+AttackDelay)
            {
                if (CurrentWeapon==null)
                {
                    CmdAttack = true;
                } else 
                {
                    CmdAttack2 = true;
                }
                AttackTime = Time.time;
            }
            // The beast stays in alert_attack for at most 2 s before returning to the approach
            // ring.
            if (Time.time>AIStateStartTime+2f)
            {
                StartAIState(AIStates.alert_move_to_radius);
            }
            }
            break;
        }
    }
    

    /// <summary>
    /// Clearing the flags before the AI runs makes each command last exactly one frame:
    /// UpdateAIStates sets them and UpdateStates consumes them right after.
    /// </summary>
    private void Update()
    {
        CmdAttack = false;
        CmdAttack2 = false;
        CmdJump = false;
        
        UpdateAIStates();
        UpdateStates();
        
        
    }

    private void OnDrawGizmos()
    {
    }
    /// <summary>
    /// Every hit nudges the body along the hit direction and alerts the beast. Only a killing hit
    /// changes state here.
    /// </summary>
    public override void GetDamage(float d, Vector3 point, Vector3 dir,DamageTypes dType)
    {
        rigidbody.velocity += dir*2f;
        ForceAlert();
        if (damage.Dead)
        {
            // Removal is scheduled 5 s later, leaving time for the ThrownBack, Drop and Dead
            // sequence to play.
            Destroy(gameObject,5f);
            Vector3 dir2 = point - transform.position;
            dir2.y = 0f;
            dir2.Normalize();
            // Facing the hit point means the backward pushes in ThrownBack and Drop throw the body
            // away from it.
            transform.forward = dir2;
            audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["CharPain2"]);
            StartState(CharacterStates.ThrownBack);
            
            ForceEndAlert();
        }
    }
    
    private void OnDrawGizmosSelected()
    {
        DrawGizmos();

    }

    private void OnGUI()
    {
        bool drawText = false;
        if (drawText)
        {
        GUI.skin.label.fontSize = (int)(0.01f*Screen.width);
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
        Vector3 point = CameraControl.MainCamera.camera.WorldToScreenPoint(transform.position + new Vector3(0f,2f,0f));
        point.y = Screen.height - point.y;
        GeneralHelper.DrawShadowText(new Rect(point.x, point.y, 100, 30), ai_state.ToString(), Color.white);
        }

    }

    
}
