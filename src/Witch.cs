/*
 * Drives a ranged caster that waits facing the hero, teleports between scene points tagged
 * WitchPoint, and casts projectiles at most every two seconds. Each frame, Update clears one-frame
 * commands, lets UpdateAIStates pick teleports and casts, then has UpdateStates advance the timed
 * body states started through StartState. Teleport asks FindBestPointToMove for a point at least
 * 10 units from the hero, and lastPoint keeps it from reusing the previous one. GetDamage spawns
 * one extra enemy per crossed threshold and, on death, freezes the body and plays out Dead until
 * the object is deactivated.
 */
using UnityEngine;

public class Witch : AIBase
{
    /// <summary>
    /// Optional; LateUpdate skips head aiming when it is unset.
    /// </summary>
    public Transform HeadBone;
    public EnemyFactory EnmFactory;

    /// <summary>
    /// Filled in Start from every object tagged WitchPoint, replacing any inspector value.
    /// </summary>
    [HideInInspector]
    public Transform[] MovePoints;
    public GameObject TeleportParticle1;
    public GameObject MagicParticle1;
    public GameObject DieingParticle1;
    public GameObject DestroyParticle1;
    /// <summary>
    /// Index of the last teleport target; it is -1 until the first teleport, so no point is
    /// excluded then.
    /// </summary>
    int lastPoint = -1;

    void Awake()
    {
        CharacterInit();
    }
    // Use this for initialization
    void Start()
    {
        AnimPack.CopyClips(animation);
        CurrentEnemy = Hero.MainHero;

        StartState(CharacterStates.Stand);
        StartAIState(AIStates.alert_wait);

        GameControl.MainGameControl.Enemies.Add(this);
        GameControl.MainGameControl.AimTargets.Add(transform);

        // Gathers teleport destinations once, so points added later are not picked up.
        GameObject[] ar = GameObject.FindGameObjectsWithTag("WitchPoint");
        MovePoints = new Transform[ar.Length];
        for (int i = 0; i < ar.Length; i++)
        {
            MovePoints[i] = ar[i].transform;
        }

    }

    // Update is called once per frame
    void Update()
    {
        CmdAttack = false;
        CmdJump = false;

        UpdateAIStates();
        UpdateStates();

    }

    void LateUpdate()
    {
        //head look at Hero
        if (HeadBone != null)
        {
            // Aims the head only while standing or casting.
            if (CharState == CharacterStates.Stand || CharState == CharacterStates.Attack1)
            {
                Vector3 lookVector = Hero.MainHero.transform.position - HeadBone.position;
                // Cuts the vertical offset to a fifth, so the head mostly turns sideways.
                lookVector.y *= 0.2f;

                HeadBone.rotation = Quaternion.LookRotation(lookVector) * HeadBone.rotation * transform.rotation;
            }
        }


    }


    public override void UpdateStates()
    {
        switch (CharState)
        {
            case CharacterStates.Stand:
                {



                    if (character.IsMoving)
                    {
                        StartState(CharacterStates.Run);
                    }


                    break;
                }

            case CharacterStates.Bored:
                {


                    if (character.IsMoving)
                    {
                        StartState(CharacterStates.Run);
                    }


                    break;
                }
            case CharacterStates.Run:
                {
                    character.CanMove = true;

                    if (!character.IsMoving)
                    {
                        StartState(CharacterStates.Stand);
                    }



                    break;
                }
            case CharacterStates.PreAttack1:
                {
                    #region look at target

                    if (BestAttackTarget != null)
                    {
                        Vector3 dir = BestAttackTarget.position - transform.position;
                        dir.y = 0;
                        dir.Normalize();
                        character.LookDirection = dir;
                        transform.forward = dir;
                    }
                    #endregion
                    if (StateWaitedFor(0.6f))
                    {
                        StartState(CharacterStates.Attack);
                    }

                    break;
                }
            case CharacterStates.Attack1:
                {


                    // The end check comes first, so the projectile branch only runs while the 0.6
                    // check is false; HitChecked makes it spawn once per cast.
                    if (StateWaitedFor(0.6f))
                    {
                        StartState(CharacterStates.Stand);
                    }

                    else if (StateWaitedFor(0.2f) && !HitChecked)
                    {
                        HitChecked = true;
                        GameObject fl = Instantiate(MagicParticle1) as GameObject;
                        // The projectile starts 1 unit ahead and 1 up, facing along the body.
                        // MagicParticle1 must carry a MagicProjectileA, or setting Creator throws.
                        fl.transform.position = transform.position + transform.forward + new Vector3(0, 1, 0);
                        fl.transform.forward = transform.forward;
                        MagicProjectileA mpa = fl.GetComponent<MagicProjectileA>();
                        mpa.Creator = collider;
                        audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["FlameProjectile1"]);

                    }
                    break;
                }

            case CharacterStates.ThrownBack:
                {
                    //Walk move deaccel
                    character.CanTurn = false;
                    // Strong backward drift at 300 units per second squared, until at least 0.4
                    // seconds have passed and the body is grounded.
                    rigidbody.velocity += Time.deltaTime * 300f * -transform.forward;
                    if (StateWaitedFor(0.4f) && character.IsOnGround)
                    {
                        StartState(CharacterStates.Dead);
                    }
                    break;
                }
            case CharacterStates.Dead:
                {
                    character.CanTurn = false;
                    // After 3 seconds the body drops items and shows DestroyParticle1.
                    // Deactivating the object stops its Update, so this block runs once.
                    if (StateWaitedFor(3.0f))
                    {
                        SendMessage("DropItems");
                        GameObject g = Instantiate(DestroyParticle1) as GameObject;
                        g.transform.position = transform.position + new Vector3(0, 1, 0);

                        gameObject.SetActive(false);
                        SoundGallery.PlaySound("FlameProjectile1");
                    }
                    break;
                }
        }
    }

    public override void UpdateAIStates()
    {
        // Stops once dead, leaving the Dead sequence to UpdateStates.
        if (damage.Dead) return;
        Vector3 dir = CurrentEnemy.transform.position - transform.position;
        dir.y = 0;
        float dist = dir.magnitude;

        switch (ai_state)
        {
            case AIStates.alert_wait:
                {

                    // Faces the hero every frame while waiting; after 6 seconds it teleports,
                    // switches to attacking and stands.
                    character.LookDirection = dir;

                    if (AIStateWaitedFor(6))
                    {
                        Teleport();
                        StartAIState(AIStates.alert_attack);

                        StartState(CharacterStates.Stand);
                    }

                    break;
                }
            case AIStates.alert_attack:
                {

                    character.LookDirection = dir;

                    // Casts only after 1 second in the attack state, at most every 2 seconds, and
                    // only from Stand.
                    if (AIStateWaitedFor(1))
                        if (Time.time > AttackTime + 2.0f)
                        {
                            if (CharState == CharacterStates.Stand)
                            {
                                AttacCount++;
                                HitChecked = false;

                                StartState(CharacterStates.Attack1);
                                AttackTime = Time.time;

                            }

                        }

                    // Teleports whenever the hero is within 4 units; a point chosen by
                    // FindBestPointToMove is at least 10 units from the hero at that moment.
                    if (dist <= 4)
                    {
                        Teleport();
                    }

                    // After 6 seconds of attacking, it teleports again and rests. Rest has no case
                    // in UpdateStates, so it lasts until alert_wait ends 6 seconds later and sets
                    // Stand.
                    if (AIStateWaitedFor(6))
                    {
                        Teleport();
                        StartAIState(AIStates.alert_wait);

                        StartState(CharacterStates.Rest);
                    }
                    break;
                }
            case AIStates.alert_move_to_radius:
                {
                    // Walks toward TargetMovePosition until within 0.5 units of it or until the
                    // hero is 10 or more units away.
                    dir = TargetMovePosition - transform.position;
                    dir.y = 0;
                    dir.Normalize();
                    character.MoveDirection = dir;

                    if ((Vector3.Distance(transform.position, TargetMovePosition) <= 0.5f) || dist >= 10)
                    {
                        StartAIState(AIStates.alert_wait);
                    }


                    break;
                }

        }

    }

    public override void StartState(CharacterStates state)
    {
        // Records the state and its start time for the timed checks, then plays a clip for the
        // five listed states; others, such as Run, start no clip.
        CharState = state;
        StateStartTime = Time.time;

        switch (CharState)
        {

            case CharacterStates.Stand:
                StartAnimation("WitchStand1", 0.3f, 0.1f);
                break;

            case CharacterStates.Dead:
                StartAnimation("WitchTransport1", 0.7f, 0.1f);
                break;

            case CharacterStates.PreAttack1:
                StartAnimation("LionHit1", 0.2f, 0.1f);
                break;
            case CharacterStates.Attack1:

                StartAnimation("WitchMagic1", 0.1f, 0.7f);
                break;
            case CharacterStates.Rest:

                StartAnimation("WitchMagic2", 0.1f, 0.1f);
                break;
        }

    }



    public override void GetDamage(float d, Vector3 point, Vector3 dir, DamageTypes dType)
    {
        // Spawns one extra enemy when the damage ratio moves from above a threshold to at or below
        // it, with only the first match counting per hit. Example: 0.35 to 0.25 crosses 0.3.
        float dmgPercent = damage.Damage / damage.MaxDamage;
        float dmgPercentLast = damage.LastDamage / damage.MaxDamage;
        float[] spawnArr = { 0.1f, 0.3f, 0.5f, 0.7f, 0.9f };
        for (int i = 0; i < spawnArr.Length; i++)
        {
            if (dmgPercent <= spawnArr[i] && dmgPercentLast > spawnArr[i])
            {
                EnmFactory.Spawn(1);
                break;

            }
        }

        rigidbody.velocity += 2 * dir;

        // On death, a dying effect is parented to the body for 4 seconds, the rigidbody is frozen
        // and the collider turned off, then Dead starts and removes the object 3 seconds later.
        if (damage.Dead)
        {
            GameObject s = Instantiate(DieingParticle1) as GameObject;
            s.transform.position = transform.position + new Vector3(0, 1, 0);
            s.transform.parent = transform;
            Destroy(s, 4);
            rigidbody.isKinematic = true;
            collider.enabled = false;
            StartState(CharacterStates.Dead);

        }
    }

    public Transform FindBestPointToMove()
    {
        //null when each point is the last one used or lies within 10 units of the hero
        int free = 0;
        // Counts eligible points first, so the random search below is known to end.
        for (int j = 0; j < MovePoints.Length; j++)
            if (j != lastPoint && Vector3.Distance(MovePoints[j].position, Hero.MainHero.transform.position) >= 10)
                free++;
        if (free == 0)
            return null;
        //random number
        while (true)
        {
            // Int Range excludes the upper bound, so i is always a valid index, and draws repeat
            // until an eligible point comes up. Example: with 4 points, lastPoint 2, and points 0
            // and 3 near the hero, only 1 qualifies; it is returned and becomes lastPoint.
            int i = UnityEngine.Random.Range(0, MovePoints.Length);
            if (i != lastPoint)
                if (Vector3.Distance(MovePoints[i].position, Hero.MainHero.transform.position) >= 10)
                {
                    lastPoint = i;
                    return MovePoints[i];
                }


        }

    }

    /// <summary>
    /// Plays a teleport effect at the old spot and again at the new one; when no point qualifies,
    /// the body stays and both effects appear in the same place.
    /// </summary>
    public void Teleport()
    {
        GameObject tp = Instantiate(TeleportParticle1) as GameObject;
        tp.transform.position = transform.position + new Vector3(0, 1, 0);
        Destroy(tp, 3);
        Transform target = FindBestPointToMove();
        if (target != null)
            transform.position = target.position;
        tp = Instantiate(TeleportParticle1) as GameObject;
        tp.transform.position = transform.position + new Vector3(0, 1, 0);
        Destroy(tp, 3);
    }

    /// <summary>
    /// Empty: ForceShock has no effect on this enemy.
    /// </summary>
    public override void ForceShock()
    {
    }

}
