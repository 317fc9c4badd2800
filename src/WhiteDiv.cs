/*
 * Drives a melee enemy that chases the main hero, swings a sword on a two-second rhythm, lands a
 * ground-shaking heavy blow at most every fifteen seconds, and spawns extra enemies as its damage
 * ratio crosses fixed thresholds. Each frame, Update clears the one-frame commands. UpdateAIStates
 * then picks an AI state and starts body states, and UpdateStates advances the current body state
 * from elapsed time and ground contact. StartState is the single entry point: it records the state
 * and its start time and plays the matching clip, and all timed checks measure from that start
 * time. Each attack resolves its hit once through the HitChecked flag, and GetDamage feeds
 * knockback, rest and death back into the same state machine.
 */
using UnityEngine;

public class WhiteDiv : AIBase
{

    /// <summary>
    /// Found by path in Start, which overwrites any value set in the inspector; LateUpdate turns it
    /// toward the hero.
    /// </summary>
    public Transform HeadBone;
    /// <summary>
    /// Head rotation expressed relative to the body at Start; LateUpdate applies it after the look
    /// rotation so the bone keeps its rest offset while aiming.
    /// </summary>
    Quaternion InitHeadRotation;
    /// <summary>
    /// Used by GetDamage to spawn extra enemies when a damage threshold is crossed, so it has to be
    /// assigned before the first such hit.
    /// </summary>
    public EnemyFactory EnmFactory;
    /// <summary>
    /// Bone paths for armor pieces, indexed in step with GlobalContent.ArmorPartPrefabs; Start
    /// reads only entries 1 to 3.
    /// </summary>
    string[] ArmorBoneNames =
    { "Root/Upper/Bone008/Bone009",
    "Root/Upper/Bone008",
    "Root/Upper/Bone008/Bone010",
    "Root/Upper/Bone008/Bone010(mirrored)",
    "Root/Upper/Bone008"};

    /// <summary>
    /// Damage taken since the last rest. Passing 6 forces a rest, and the tally is reset to 0 both
    /// on entering rest and on leaving it.
    /// </summary>
    float DamageCounter;
    /// <summary>
    /// Time of the last heavy attack. It starts at 0, so the first heavy attack becomes possible
    /// once game time passes 15 seconds.
    /// </summary>
    float heavyAttackTime;

    void Awake()
    {
        // Runs the shared AIBase setup in Awake, ahead of Start on this object.
        CharacterInit();
    }


    // Use this for initialization
    void Start()
    {
        // Copies the clip set into the animation component before StartState below starts the
        // first clip by name.
        AnimPack.CopyClips(animation);
        CurrentEnemy = Hero.MainHero;
        // Begins idle with the AI waiting, so the first chase starts after 2 seconds unless the
        // hero is already within 4 units.
        StartState(CharacterStates.Stand);
        StartAIState(AIStates.alert_wait);
        AutoHostlerWeapon = false;

        // Hand bone for the weapon, set before GiveWeapon is called.
        RightWpnBone = transform.Find("Root/Upper/Bone008/Bone010(mirrored)/Bone011(mirrored)/Bone012(mirrored)/LHand(mirrored)/WpnRight");


        // Equips the weapon prefab at index 6 of the global list; WeaponHit uses its AIDamage and
        // HitSound1.
        GiveWeapon(GlobalContent.MainGlobalContent.WeaponPrefabs[6].gameObject);



        HeadBone = transform.Find("Root/Upper/Bone008/Bone009");

        // Read once, while the skeleton holds its Start pose. Example: if body and head share the
        // same world rotation, this is the identity, and LateUpdate then sets the head to the pure
        // look rotation.
        InitHeadRotation = Quaternion.Inverse(transform.rotation) * HeadBone.rotation;


        // Registers in the game-wide enemy and aim-target lists.
        GameControl.MainGameControl.Enemies.Add(this);
        GameControl.MainGameControl.AimTargets.Add(transform);

        // Attaches one armor prefab for each index 1 to 3 to the bone at the same index of
        // ArmorBoneNames, matching the body's rotation and scale.
        for (int i = 1; i < 4; i++)
        {
            GameObject armor = Instantiate(GlobalContent.MainGlobalContent.ArmorPartPrefabs[i].gameObject) as GameObject;
            Transform targetBone;
            targetBone = transform.Find(ArmorBoneNames[i]);
            armor.transform.position = targetBone.position;
            armor.transform.rotation = transform.rotation;
            armor.transform.localScale = transform.localScale;
            // Parenting last keeps the world position, rotation and scale just set; from then on
            // the piece moves with the bone.
            armor.transform.parent = targetBone;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Clears one-frame commands before the AI runs, so a command set in UpdateAIStates is seen
        // by UpdateStates in the same frame and then dropped.
        CmdAttack = false;
        CmdJump = false;


        // Order matters: AI decisions are applied before the body state is advanced.
        UpdateAIStates();
        UpdateStates();
    }

    /// <summary>
    /// Runs after animation has posed the skeleton, so the head rotation set here overrides the
    /// animated head while standing or running.
    /// </summary>
    void LateUpdate()
    {
        //head look at Hero
        if (CharState == CharacterStates.Stand || CharState == CharacterStates.Run)
        {
            // Aims 2 units above the hero's pivot. Example: a head at height 3 and a hero pivot at
            // 0 give a vertical offset of -1, which the next line shrinks to -0.8 so the head
            // pitches less than a full look.
            Vector3 lookVector = Hero.MainHero.transform.position + new Vector3(0, 2.0f, 0) - HeadBone.position;
            lookVector.y *= 0.8f;
            HeadBone.rotation = Quaternion.LookRotation(lookVector) * InitHeadRotation;
        }



    }


    public override void UpdateStates()
    {
        // Cleared every frame; no state in this method sets it again.
        BestAimTarget = null;

        switch (CharState)
        {

            case CharacterStates.Damage:
                {
                    // Pushes backward at 10 units per second squared, scaled by frame time so the
                    // push does not depend on frame rate; at 60 fps each frame adds about 0.17.
                    rigidbody.velocity += Time.deltaTime * 10.0f * -transform.forward;
                    if (StateWaitedFor(0.2f))
                    {
                        StartState(CharacterStates.Stand);
                    }
                    break;
                }

            case CharacterStates.Stand:
                {
                    // Being off the ground while still moving up does not start Fall; only
                    // downward velocity counts.
                    if (!character.IsOnGround)
                    {
                        //check for falling
                        if (rigidbody.velocity.y < 0)
                        {
                            StartState(CharacterStates.Fall);
                            break;
                        }
                    }

                    // Checks run in priority order: falling, jump, light attack, weapon attack,
                    // aim, then movement. Each taken branch breaks, so only one transition happens
                    // per frame.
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

                    // Aiming needs 0.2 seconds of standing first, so a throw command right after
                    // entering Stand is ignored until then.
                    if (StateWaitedFor(0.2f) && CmdThrow)
                    {
                        StartState(CharacterStates.AimDager);
                        break;
                    }

                    if (character.IsMoving)
                    {
                        StartState(CharacterStates.Run);
                    }


                    break;
                }

            case CharacterStates.Run:
                {
                    character.CanMove = true;

                    if (!character.IsOnGround)
                    {
                        //check for falling
                        if (rigidbody.velocity.y < 0)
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



                    // Returns to Stand when movement stops; unlike Stand, Run does not react to
                    // CmdThrow.
                    if (!character.IsMoving)
                    {
                        StartState(CharacterStates.Stand);
                    }


                    break;
                }

            case CharacterStates.PreAttack1:
                {
                    #region look at target

                    // Turns the body to face the target on the flat plane during the 0.6 second
                    // wind-up; with no target, the current facing is kept.
                    if (BestAttackTarget != null)
                    {
                        Vector3 dir = BestAttackTarget.position - transform.position;
                        dir.y = 0;
                        dir.Normalize();
                        character.LookDirection = dir;
                        transform.forward = dir;
                    }
                    #endregion
                    // The wind-up ends in the weapon swing, whose clip StartState picks by
                    // AttackNum, the same counter it used for this wind-up.
                    if (StateWaitedFor(0.6f))
                    {
                        StartState(CharacterStates.AttackWpn1);

                    }

                    break;
                }

            case CharacterStates.PreAttack2:
                {
                    // The heavy wind-up has no facing update, so the blow lands wherever the enemy
                    // faced when it began.
                    if (StateWaitedFor(0.6f))
                    {
                        StartState(CharacterStates.Attack2);


                    }

                    break;
                }


            case CharacterStates.Attack:
                {

                    // Lunges forward at 50 units per second squared throughout the swing.
                    rigidbody.velocity += Time.deltaTime * 50f * transform.forward;

                    // The end check comes first, so the hit branch only runs while the 0.4 check
                    // is false; HitChecked then limits it to one FistHit per swing.
                    if (StateWaitedFor(0.4f))
                    {
                        StartState(CharacterStates.Stand);
                    }

                    else if (StateWaitedFor(0.25f) && !HitChecked)
                    {
                        HitChecked = true;
                        FistHit();
                        break;
                    }
                    break;

                }

            case CharacterStates.Attack2:
                {


                    if (StateWaitedFor(1.0f))
                    {
                        StartState(CharacterStates.Stand);
                    }

                    else if (StateWaitedFor(0.25f) && !HitChecked)
                    {
                        // The stomp sound plays with the hit, once per heavy attack, because
                        // HitChecked is set right after.
                        audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["AirStomp2"]);
                        HitChecked = true;
                        HeavyHit();

                        break;
                    }
                    break;

                }



            case CharacterStates.AttackWpn1:
                {
                    // The weapon swing lunges twice as hard as the fist attack, at 100 units per
                    // second squared.
                    rigidbody.velocity += Time.deltaTime * 100f * transform.forward;

                    // Same once-per-swing pattern as Attack, ending after 0.9 instead of 0.4.
                    if (StateWaitedFor(0.9f))
                    {
                        StartState(CharacterStates.Stand);
                    }

                    else if (StateWaitedFor(0.25f) && !HitChecked)
                    {
                        HitChecked = true;
                        WeaponHit();
                        break;
                    }

                    break;
                }

            case CharacterStates.Rise:
                {
                    character.CanMove = true;

                    // Allows one mid-air jump by setting vertical velocity to JumpVelocity;
                    // restarting Rise resets the state timer and replays the rise clip.
                    if (!AirJumped && CmdJump)
                    {
                        AirJumped = true;
                        Vector3 vel = rigidbody.velocity;
                        vel.y = character.JumpVelocity;
                        rigidbody.velocity = vel;
                        StartState(CharacterStates.Rise);
                        break;
                    }

                    // The air stomp requires at least 5 power and, like the weapon variant below,
                    // cancels vertical speed before starting.
                    if (CmdAttack && PowerAmount >= 5.0f)
                    {
                        Vector3 vel = rigidbody.velocity;
                        vel.y = 0;
                        rigidbody.velocity = vel;
                        StartState(CharacterStates.AirStomp);
                        break;
                    }

                    if (CmdAttack2)
                    {
                        Vector3 vel = rigidbody.velocity;
                        vel.y = 0;
                        rigidbody.velocity = vel;
                        StartState(CharacterStates.AirStompWpn);
                        break;
                    }


                    // Switches to Fall at the apex, once vertical velocity is no longer positive.
                    if (rigidbody.velocity.y <= 0)
                    {
                        StartState(CharacterStates.Fall);
                    }
                    break;
                }

            case CharacterStates.Fall:
                {
                    character.CanMove = true;

                    // Landing needs both ground contact and non-upward velocity, so touching
                    // ground while still rising does not count.
                    if (character.IsOnGround)
                    {
                        if (rigidbody.velocity.y <= 0)
                        {
                            audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Land2"]);

                            StartState(CharacterStates.Land);
                            // Dust effect at the contact point, removed after 1 second.
                            GameObject land = Instantiate(GlobalContent.MainGlobalContent.LandParticle1) as GameObject;
                            land.transform.position = character.GroundPoint;
                            Destroy(land, 1.0f);

                        }

                    }
                    break;
                }

            case CharacterStates.Land:
                {
                    character.CanMove = true;

                    if (StateWaitedFor(0.2f))
                    {
                        StartState(CharacterStates.Stand);
                    }
                    break;
                }



            // UpdateStates does nothing in these states, so leaving them depends on StartState
            // being called from elsewhere, such as GetDamage or the rest branch of UpdateAIStates.
            case CharacterStates.AirStomp:
                break;

            case CharacterStates.AirStompLand:
                break;

            case CharacterStates.AirStompWpn:
                break;

            case CharacterStates.AirStompWpnLand:
                break;

            case CharacterStates.Rest:
                break;

            case CharacterStates.ThrownBack:
                {
                    //Walk move deaccel
                    character.CanTurn = false;
                    // Death knockback: a strong backward drift with turning locked, lasting until
                    // at least 0.3 seconds have passed and the body is grounded.
                    rigidbody.velocity += Time.deltaTime * 200f * -transform.forward;
                    if (StateWaitedFor(0.3f) && character.IsOnGround)
                    {
                        StartState(CharacterStates.Drop);
                        // The shadow is hidden while the body lies down and shown again at GetUp.
                        character.Shadow.SetActive(false);
                    }
                    break;
                }
            case CharacterStates.Drop:
                {   //Walk move deaccel
                    character.CanTurn = false;
                    rigidbody.velocity += Time.deltaTime * 100f * -transform.forward;
                    //Finished killing animation
                    //rest go to OnGround State
                    if (StateWaitedFor(0.6f))
                    {
                        // Drop is the shared fall for death and knockdown. Only a dead enemy is
                        // frozen, by making the rigidbody kinematic and disabling its collider, so
                        // it no longer moves under physics or collides.
                        if (damage.Dead)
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
                }
            case CharacterStates.OnGround:
                {
                    //lock the locomotion
                    //in this state there is no need for updating move dir and ...
                    character.CanTurn = false;
                    // Lies down for 2 seconds before getting up.
                    if (StateWaitedFor(2.0f))
                    {
                        StartState(CharacterStates.GetUp);
                        character.Shadow.SetActive(true);
                    }
                    break;
                }
            case CharacterStates.GetUp:
                {
                    character.CanTurn = false;
                    if (StateWaitedFor(0.6f))
                    {
                        StartState(CharacterStates.Stand);
                    }
                    //no need for updating move and target follow
                    break;
                }
            case CharacterStates.Dead:
                {

                    break;
                }



            case CharacterStates.DeathFall:
                {



                    // DeathFall waits only for ground contact, with no minimum time.
                    if (character.IsOnGround)
                    {
                        StartState(CharacterStates.Dead);
                        character.Shadow.SetActive(false);

                    }
                    break;
                }
        }
    }

    public override void UpdateAIStates()
    {
        // Stops entirely once dead, so the death sequence in UpdateStates is not interrupted by
        // new AI decisions.
        if (damage.Dead) return;

        // Height is dropped so distance and angle are measured on the ground plane. Example: an
        // enemy 3 ahead and 4 to the side gives dist 5, outside the 4 unit attack range.
        Vector3 dir = CurrentEnemy.transform.position - transform.position;
        dir.y = 0;
        float dist = dir.magnitude;

        float enemyAngle = Vector3.Angle(dir, transform.forward);

        switch (ai_state)
        {
            case AIStates.alert_wait:
                {
                    // Turns to face the enemy only when standing and more than 40 degrees off, so
                    // small misalignments are left alone.
                    if (CharState == CharacterStates.Stand)
                        if (enemyAngle > 40)
                            character.LookDirection = dir;

                    // Both checks can pass in one frame; the range check runs second, so a close
                    // enemy ends in alert_attack rather than chase.
                    if (AIStateWaitedFor(2.0f))
                    {
                        StartAIState(AIStates.alert_chase);
                    }

                    if (dist <= 4.0f)
                    {
                        // AttacCount restarts whenever the attack state is entered.
                        AttacCount = 0;
                        StartAIState(AIStates.alert_attack);
                        break;
                    }
                    break;
                }
            case AIStates.alert_chase:
                {
                    // Walks rather than runs: ToggleWalk makes StartState pick the walk clip for
                    // Run.
                    character.ToggleWalk = true;


                    #region Move towards enemy.
                    // Direction is recomputed and normalized so MoveDirection is a unit vector on
                    // the ground plane.
                    dir = CurrentEnemy.transform.position - transform.position;
                    dir.y = 0;
                    dir.Normalize();
                    character.MoveDirection = dir;

                    if (CurrentEnemy.damage.Dead)
                    {
                        StartAIState(AIStates.alert_wait);
                        break;
                    }

                    if (dist <= 4.0f)
                    {
                        AttacCount = 0;
                        StartAIState(AIStates.alert_attack);
                        break;
                    }

                    // Gives up chasing after 8 seconds and waits, which restarts the 2 second wait
                    // before the next chase.
                    if (AIStateWaitedFor(8.0f))
                    {
                        StartAIState(AIStates.alert_wait);
                    }
                    #endregion

                    break;
                }
            case AIStates.alert_attack:
                {
                    #region heavy attack logic
                    // A due heavy attack blocks the normal attack branch below even when the body
                    // is not standing, so nothing new starts until the next frame in Stand.
                    if (Time.time > heavyAttackTime + 15.0f)
                    {
                        if (CharState == CharacterStates.Stand)
                        {
                            HitChecked = false;
                            // Heavy sequence: PreAttack2 for 0.6 seconds, then Attack2, whose
                            // HeavyHit lands once. AttackTime is also set, so the next normal
                            // swing waits 2 seconds, and the AI drops back to waiting.
                            StartState(CharacterStates.PreAttack2);
                            heavyAttackTime = Time.time;
                            AttackTime = Time.time;
                            StartAIState(AIStates.alert_wait);

                        }

                    }
                    #endregion

                    #region attack logic
                    else
                        if (Time.time > AttackTime + 2.0f)
                        {
                            // Normal swings start at most every 2 seconds and only from Stand,
                            // through a 0.6 second PreAttack1 wind-up that ends in AttackWpn1.
                            if (CharState == CharacterStates.Stand)
                            {
                                AttacCount++;
                                HitChecked = false;

                                StartState(CharacterStates.PreAttack1);
                                AttackTime = Time.time;

                            }

                        }

                    // Goes back to chasing only from Stand, after 2 seconds in this AI state, and
                    // with the enemy beyond 4 units, so a retreating enemy does not cut off a
                    // swing in progress.
                    if (CharState == CharacterStates.Stand)
                        if (AIStateWaitedFor(2.0f))
                            if (dist > 4.0f)
                            {
                                StartAIState(AIStates.alert_chase);
                                break;
                            }
                    #endregion

                    break;
                }

            case AIStates.alert_rest:
                {
                    // Rest lasts 6 seconds. Afterwards the body is forced back to Stand and the
                    // damage tally cleared, so another 6 damage is needed for the next rest.
                    if (AIStateWaitedFor(6.0f))
                    {
                        StartAIState(AIStates.alert_chase);
                        StartState(CharacterStates.Stand);
                        DamageCounter = 0;
                    }
                    break;
                }

        }

    }

    /// <summary>
    /// Every state change goes through here. It records the state and Time.time, which the timed
    /// checks measure from, then plays the matching clip; states without a case here start no clip.
    /// </summary>
    public override void StartState(CharacterStates state)
    {
        CharState = state;
        StateStartTime = Time.time;

        switch (CharState)
        {

            case CharacterStates.Stand:
                StartAnimation("RostamStand1", 0.3f, 0.1f);
                break;

            case CharacterStates.Run:

                if (!character.ToggleWalk)
                {
                    // The third argument scales with MaxWalkSpeed. Example: MaxWalkSpeed 500 gives
                    // 0.25 for the run clip and 0.1 for the walk clip.
                    StartAnimation("RostamRun1", 0.2f, character.MaxWalkSpeed / 2000.0f);
                }

                else
                {
                    StartAnimation("RostamWalk1", 0.2f, character.MaxWalkSpeed / 5000.0f);
                }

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
                // The wind-up clip comes from AttackNum before AttackWpn1 advances it, so wind-up
                // and swing use the same index.
                switch (AttackNum)
                {
                    case 0:
                        {
                            StartAnimation("RostamSword1", 0.2f, 0.1f);
                            break;
                        }
                    case 1:
                        {
                            StartAnimation("RostamSword2", 0.2f, 0.1f);
                            break;
                        }
                    case 2:
                        {
                            StartAnimation("RostamSword3", 0.2f, 0.1f);
                            break;
                        }
                }
                break;

            case CharacterStates.PreAttack2:
                StartAnimation("RostamFist6", 0.2f, 0.1f);
                break;

            case CharacterStates.Attack:

                audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Swing1"]);

                HitChecked = false;
                FindBestEnemyToAttack();


                // AttackNum is shared with AttackWpn1, so index 2 here only occurs when a weapon
                // swing left it at 2.
                switch (AttackNum)
                {
                    case 0:
                        {
                            StartAnimation("RostamFist1", 0.1f, 0.8f);
                            break;
                        }
                    case 1:
                        {
                            StartAnimation("RostamFist2", 0.1f, 0.8f);
                            break;
                        }
                    case 2:
                        {
                            StartAnimation("RostamFist2", 0.1f, 0.8f);
                            break;
                        }
                }

                // Wraps after 1, so fist attacks alternate: 0, 1, 0.
                AttackNum++;
                if (AttackNum > 1)
                {
                    AttackNum = 0;
                }

                break;

            case CharacterStates.Attack2:
                HitChecked = false;
                StartAnimation("RostamFist6", 0.05f, 0.7f);
                break;


            case CharacterStates.AttackWpn1:

                audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Swing1"]);

                HitChecked = false;
                FindBestEnemyToAttack();


                switch (AttackNum)
                {
                    case 0:
                        {
                            StartAnimation("RostamSword1", 0.05f, 0.8f);
                            break;
                        }
                    case 1:
                        {
                            StartAnimation("RostamSword2", 0.05f, 0.8f);
                            break;
                        }
                    case 2:
                        {
                            StartAnimation("RostamSword3", 0.05f, 0.8f);
                            break;
                        }
                }

                // Wraps after 2, cycling the three sword clips: 0, 1, 2, then 0.
                AttackNum++;
                if (AttackNum > 2)
                {
                    AttackNum = 0;
                }

                break;

            case CharacterStates.AimDager:
                StartAnimation("RostamSword3", 0.0f);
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
                {
                    // The seed is bumped before the draw. Range with int bounds excludes the upper
                    // bound, so a is 0 or 1 and both hit clips can play.
                    Random.seed++;
                    int a = Random.Range(0, 2);
                    switch (a)
                    {
                        case 0:
                            StartAnimation("RostamHit1", 0.1f, 0.1f);
                            break;
                        case 1:
                            StartAnimation("RostamHit2", 0.1f, 0.1f);
                            break;
                    }
                    break;
                }


            case CharacterStates.Dead:
                StartAnimation("RostamDead1", 0.2f, 0.001f);
                break;

            case CharacterStates.OnGround:
                // OnGround reuses the death clip for a knocked-down body.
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



    /// <summary>
    /// Reacts to a hit: spawns extra enemies when the damage ratio crosses a threshold, applies
    /// knockback, tallies damage toward a forced rest, and starts the death knockback if dead.
    /// </summary>
    public override void GetDamage(float d, Vector3 point, Vector3 dir, DamageTypes dType)
    {
        //Spawn
        float dmgPercent = damage.Damage / damage.MaxDamage;
        float dmgPercentLast = damage.LastDamage / damage.MaxDamage;
        // Parallel arrays: spawnNumArr[i] enemies are spawned when the ratio crosses spawnArr[i].
        float[] spawnArr = { 0.2f, 0.3f, 0.5f, 0.7f, 0.9f };
        int[] spawnNumArr = { 4, 3, 3, 2, 2 };
        // A threshold counts as crossed when the ratio moves from above it to at or below it.
        // Example: MaxDamage 100, LastDamage 55 and Damage 45 give 0.55 to 0.45, which crosses 0.5
        // and spawns 3. The loop breaks at the first match, so a hit crossing several thresholds
        // spawns once, for the lowest one crossed.
        for (int i = 0; i < spawnArr.Length; i++)
        {
            if (dmgPercent <= spawnArr[i] && dmgPercentLast > spawnArr[i])
            {
                EnmFactory.Spawn(spawnNumArr[i]);
                break;

            }
        }


        // Knockback of twice the hit direction, added straight to velocity.
        rigidbody.velocity += 2 * dir;
        DamageCounter += d;
        // Once more than 6 damage accumulates outside rest, the AI and body both switch to rest;
        // hits during rest still add to the tally.
        if (DamageCounter > 6 && ai_state != AIStates.alert_rest)
        {
            StartAIState(AIStates.alert_rest);
            StartState(CharacterStates.Rest);
            DamageCounter = 0;
        }

        if (damage.Dead)
        {

            // On death, items are dropped by message, slow motion starts, and the body enters
            // ThrownBack, then Drop, then Dead. This runs after the rest check, so death overrides
            // a rest started by the same hit.
            SendMessage("DropItems");
            GameControl.MainGameControl.StartSlowMo(0.01f);
            StartState(CharacterStates.ThrownBack);

        }
    }
    /// <summary>
    /// Tests the sphere drawn by DrawGizmos and damages only objects tagged Player; AttackWpn1
    /// calls it once per swing.
    /// </summary>
    public override void WeaponHit()
    {
        DamageControl[] dcs = CheckHit(transform.position + new Vector3(0, 1, 0) + MaxHitDistance * transform.forward, MaxHitRadius);
        foreach (DamageControl dc in dcs)
        {
            if (dc.gameObject.tag != "Player") continue;
            Vector3 dir = dc.transform.position - transform.position;
            dir.y = 0;
            dir.Normalize();

            GameObject g = Instantiate(GlobalContent.MainGlobalContent.HitSparkPrefab1) as GameObject;
            // The spark is placed 1.8 up and just past the hit reach, along the flat direction to
            // the victim.
            g.transform.position = transform.position + new Vector3(0, 1.8f, 0) + (0.5f + MaxHitDistance) * dir;
            Destroy(g, 1);

            dc.ApplyDamage(CurrentWeapon.AIDamage, transform.position, transform.forward, DamageTypes.None);
            // DontRequireReceiver lets targets without a ForceShock handler be hit without an
            // error.
            dc.gameObject.SendMessage("ForceShock", SendMessageOptions.DontRequireReceiver);

            audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList[CurrentWeapon.HitSound1]);

        }
    }
    /// <summary>
    /// Ground slam: shakes the camera and leaves a dust burst ahead and a 10 second decal under the
    /// body. It then deals a fixed 5 damage to every DamageControl within 6 units of the body, with
    /// no Player tag check.
    /// </summary>
    public override void HeavyHit()
    {
        CameraControl.MainCamera.StartShake(1, 1);

        GameObject g = Instantiate(GlobalContent.MainGlobalContent.AirStompParticlePrefab1) as GameObject;
        g.transform.position = character.GroundPoint + new Vector3(0, 0.1f, 0) + (0.5f + MaxHitDistance) * transform.forward;
        Destroy(g, 1);

        GameObject g2 = Instantiate(GlobalContent.MainGlobalContent.AirStompDecalPrefab1) as GameObject;
        g2.transform.position = character.GroundPoint + new Vector3(0, 0.02f, 0);
        // The decal's forward points into the ground along the surface normal.
        g2.transform.forward = -character.GroundNormal;
        Destroy(g2, 10);

        DamageControl[] dcs = CheckHit(transform.position, 6);
        foreach (DamageControl dc in dcs)
        {
            dc.ApplyDamage(5, transform.position, transform.forward, DamageTypes.None);
            dc.gameObject.SendMessage("ForceShock", SendMessageOptions.DontRequireReceiver);

        }
    }
    /// <summary>
    /// Same reach and Player filter as WeaponHit, but it uses FistDamage and sends no ForceShock.
    /// It also randomizes pitch between 0.7 and 1.3 per hit, and that pitch stays set on the
    /// AudioSource for later sounds.
    /// </summary>
    public override void FistHit()
    {
        DamageControl[] dcs = CheckHit(transform.position + new Vector3(0, 1, 0) + MaxHitDistance * transform.forward, MaxHitRadius);
        foreach (DamageControl dc in dcs)
        {
            if (dc.gameObject.tag != "Player") continue;
            Vector3 dir = dc.transform.position - transform.position;
            dir.y = 0;
            dir.Normalize();

            GameObject g = Instantiate(GlobalContent.MainGlobalContent.HitSparkPrefab1) as GameObject;
            g.transform.position = transform.position + new Vector3(0, 1.8f, 0) + (0.5f + MaxHitDistance) * dir;
            Destroy(g, 1);


            dc.ApplyDamage(FistDamage, transform.position, transform.forward, DamageTypes.None);

            audio.pitch = Random.Range(0.7f, 1.3f);

            audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Hit1"]);
        }
    }

    /// <summary>
    /// Empty: this enemy ignores ForceShock.
    /// </summary>
    public override void ForceShock()
    {
    }

    /// <summary>
    /// Draws the exact sphere that WeaponHit and FistHit test, for tuning MaxHitDistance and
    /// MaxHitRadius in the editor.
    /// </summary>
    public override void DrawGizmos()
    {


        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position + new Vector3(0, 1, 0) + MaxHitDistance * transform.forward, MaxHitRadius);

    }
    void OnDrawGizmos()
    {
        DrawGizmos();
    }
}
