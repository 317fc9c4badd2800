/*
 * Lays out the arena that every LevelN scene shares and, from level 2 on, the level's boss. Arena
 * places the floor and walls, spawn points, the hero prefab, camera, input, HUD and a ring of
 * interactive props. It builds them through the small factories below: Character gives every
 * creature the same collider, life and bone tree, Loot attaches drops looked up by name in
 * content.Items, and Lever and Sender pair target objects with message names. Arena reads the
 * shared content that Scenes.Common sets up, so Common must run first, as Build does. Positions
 * assume the hero starts at the origin facing +z.
 */
using System.Linq;
using UnityEngine;

namespace Example
{
    //the one plain arena every LevelN scene builds; each level number adds its boss
    //the hero starts at the centre facing +z (the Up arrow); Right is +x
    public static partial class Scenes
    {
        /// <summary>
        /// Builds the whole level in one pass, with positions in world units around the origin and
        /// the floor's top at y = 0. The level number only chooses the boss near the end, so every
        /// level shares the same layout.
        /// </summary>
        static void Arena(int level)
        {
            // The slab is 80 by 80 and one unit thick, centred half a unit down so that its top is
            // y = 0, where every prop below rests.
            Solid("Ground", new Vector3(0, -0.5f, 0), new Vector3(80, 1, 80));
            // Each wall is 4 high and centred at y = 2, so it stands on the floor; together they
            // close the arena at x and z = ±40, the slab's edges.
            Solid("WallNorth", new Vector3(0, 2, 40), new Vector3(80, 4, 1));
            Solid("WallSouth", new Vector3(0, 2, -40), new Vector3(80, 4, 1));
            Solid("WallEast", new Vector3(40, 2, 0), new Vector3(1, 4, 80));
            Solid("WallWest", new Vector3(-40, 2, 0), new Vector3(1, 4, 80));

            // Respawn point 0 sits on the hero's start; point 1 is six units ahead, on the way to
            // the row of props at z = 11.
            SpawnPoint(0, Vector3.zero);
            SpawnPoint(1, new Vector3(0, 0, 6));

            GameControl control = Make<GameControl>("GameControl");
            // The hero is a life-10 body tagged Player at the origin. Its Hero script gets the
            // AnimationPack that Character already added, and the body is then passed to Asset
            // like the other prefabs here.
            control.HeroPrefab = Character("Hero", Vector3.zero, "Player", 10);
            control.HeroPrefab.AddComponent<Hero>().AnimPack = control.HeroPrefab.GetComponent<AnimationPack>();
            Asset(control.HeroPrefab);

            // The camera starts 18 up and 20 behind the start, on the side the hero faces away
            // from.
            CameraControl cam = Make<Camera>("MainCamera").gameObject.AddComponent<CameraControl>();
            cam.transform.position = new Vector3(0, 18, -20);
            Make<InputControl>("InputControl");
            Joystick joystick = Make<Joystick>("Joystick");
            joystick.StickImage = Tex("Stick");
            joystick.StickBackImage = Tex("StickBack");
            // The keys are Space, Z, X, C and V in that order. Index i steps x by 0.1, so the
            // buttons sit at x 0.55, 0.65, 0.75, 0.85 and 0.95 along y 0.9, and each is named
            // Button plus the key's name, such as ButtonSpace.
            JoystickButton[] buttons = new[] { KeyCode.Space, KeyCode.Z, KeyCode.X, KeyCode.C, KeyCode.V }.Select((key, i) =>
            {
                JoystickButton b = Make<JoystickButton>("Button" + key, joystick.transform);
                b.KeyboardKey = key;
                b.Position = new Vector2(0.55f + 0.1f * i, 0.9f);
                b.Size = new Vector2(0.08f, 0.14f);
                b.ButtonImage = Tex("Button" + key);
                return b;
            }).ToArray();
            // ButtonA to ButtonE follow the array order, so ButtonE is V, the key the hints below
            // use for grabbing, opening and levers.
            joystick.ButtonA = buttons[0];
            joystick.ButtonB = buttons[1];
            joystick.ButtonC = buttons[2];
            joystick.ButtonD = buttons[3];
            joystick.ButtonE = buttons[4];
            HUDControl hud = Make<HUDControl>("HUDControl");
            // content.square exists only once Common has run for this scene.
            hud.Square = content.square;
            hud.LifeBarBack1 = Tex("LifeBarBack");
            hud.LifeBar1 = Tex("LifeBar");
            hud.LifeIcon1 = Tex("LifeIcon");
            hud.PowerIcon1 = Tex("PowerIcon");
            hud.DeathEff1 = Tex("DeathEffect");
            hud.Reticle1 = Tex("Reticle");

            //behind on the left, a pot to grab (turn to face down, then V); on the left, a chest opened with V
            GameObject pot = Solid("Pot", new Vector3(-2, 0, -2), new Vector3(0.8f, 1, 0.8f), new Vector3(0, 0.5f, 0));
            // The pot's collider is centred half a unit up, so its one-unit height rests on the
            // floor, and unlike the push box its Rigidbody keeps gravity on. The pot is given a
            // damage value of 1, can be grabbed, uses the PotShards prefab when smashed and drops
            // one Gold.
            pot.AddComponent<Rigidbody>();
            pot.AddComponent<AudioSource>();
            pot.AddComponent<DamageControl>().Damage = 1;
            pot.AddComponent<GrabableObject>();
            pot.AddComponent<SmashBox>().SmashParticle1 = Prefab("PotShards");
            Loot(pot, "Gold");
            // The chest sits eight units to the left, turned so that its front faces +x, toward
            // the start's side. Its 6 by 2 by 6 trigger shares its position, and it drops Gold,
            // Scroll and Iron.
            GameObject chest = Solid("Chest", new Vector3(-8, 0, 0), new Vector3(1.5f, 1, 1), new Vector3(0, 0.5f, 0));
            chest.transform.forward = Vector3.right;
            chest.AddComponent<Animation>();
            chest.AddComponent<AudioSource>();
            chest.AddComponent<Chest>().trigger = Trigger<TriggerInside>("ChestTrigger", chest.transform.position, new Vector3(6, 2, 6));
            Loot(chest, "Gold", "Scroll", "Iron");

            //right of the start: one pickup of each kind, then a box to push
            for (int i = 0; i < content.Items.Length; i++)
                Pickup(content.Items[i].ItemName, content.Items[i].Price, content.Items[i].MsgPrefab).transform.position = new Vector3(3 + 1.5f * i, 0, 0);
            // The pickups above are new Pickup objects, separate from the templates in
            // content.Items, laid at x = 3 + 1.5i: 3, 4.5, 6, 7.5 and 9. The push box stands past
            // the last one at x = 13, tagged PushBox and with gravity off.
            GameObject box = Solid("PushBox", new Vector3(13, 0, 0), new Vector3(1.5f, 1.5f, 1.5f), new Vector3(0, 0.75f, 0));
            box.tag = "PushBox";
            box.AddComponent<Rigidbody>().useGravity = false;
            box.AddComponent<PushBox>();

            //ahead: past the checkpoint, a combat dummy, a box to smash, a barrel and a flame
            GameObject dummy = Solid("CombatDummy", new Vector3(0, 0, 11), new Vector3(0.8f, 2, 0.8f), new Vector3(0, 1, 0));
            // Along z = 11 the dummy, smash box and barrel get damage values 3, 2 and 5, and each
            // names its own shard or blast prefab. The dummy drops Meat, and the smash box drops
            // Gold and the Dager pickup.
            dummy.AddComponent<DamageControl>().Damage = 3;
            dummy.AddComponent<CombatDummy>().SmashParticle1 = Prefab("DummyShards");
            Loot(dummy, "Meat");
            GameObject smash = Solid("SmashBox", new Vector3(4, 0, 11), new Vector3(1, 1, 1), new Vector3(0, 0.5f, 0));
            smash.AddComponent<DamageControl>().Damage = 2;
            smash.AddComponent<SmashBox>().SmashParticle1 = Prefab("BoxShards");
            Loot(smash, "Gold", "Dager");
            GameObject barrel = Solid("ExplosiveBarrel", new Vector3(-4, 0, 11), new Vector3(1, 1.5f, 1), new Vector3(0, 0.75f, 0));
            barrel.AddComponent<DamageControl>().Damage = 5;
            ExplosiveBarrel explosive = barrel.AddComponent<ExplosiveBarrel>();
            explosive.FlamePrefab1 = Prefab("BarrelFire");
            // The barrel's blast is a separate Explosion object marked as an asset and used as the
            // barrel's smash particle, alongside a flame prefab and a burn decal prefab.
            GameObject blast = Make<Explosion>("Explosion").gameObject;
            Asset(blast);
            explosive.SmashParticle1 = blast;
            explosive.DecalPrefab = Prefab("BurnDecal");
            // A free-standing flame burns further left at x = -12, half a unit up, with its own
            // AudioSource.
            FlameA flame = Make<FlameA>("Flame");
            flame.transform.position = new Vector3(-12, 0.5f, 11);
            flame.gameObject.AddComponent<AudioSource>();

            //behind the start: a hint, then a lever whose events open a gate, a bridge and a moving bridge, enable a
            //hidden reward and move the camera
            HintInfo hint = Trigger<HintInfo>("HintInfo", new Vector3(0, 0, -3), new Vector3(2, 2, 1));
            // The 2 by 2 by 1 hint trigger lies between the start and the lever, so walking back
            // to the lever passes through it first.
            hint.HintPic1 = Tex("HintLever");
            hint.HintTitle = "Levers";
            hint.HintText = "Stand by a lever and press V.";
            // The gate and the bridge sit six units to either side at z = -14, and each gets the
            // Animation component its script works with.
            GameObject gate = Solid("Gate", new Vector3(-6, 0, -14), new Vector3(4, 3, 0.5f), new Vector3(0, 1.5f, 0));
            gate.AddComponent<Animation>();
            gate.AddComponent<GateA>();
            GameObject bridge = Solid("Bridge", new Vector3(6, 0, -14), new Vector3(3, 0.3f, 6), new Vector3(0, 0.15f, 0));
            bridge.AddComponent<Animation>();
            bridge.AddComponent<AudioSource>();
            bridge.AddComponent<BridgeA>();
            // The moving bridge's collider is shifted 3 along z, so its 6-unit length spans z =
            // -20 to -14 rather than being centred on its position.
            GameObject moving = Solid("MovingBridge", new Vector3(-12, 0, -20), new Vector3(3, 0.3f, 6), new Vector3(0, 0, 3));
            moving.AddComponent<MovingBridge>();
            // The holder and its Gold pickup are both at the origin when the pickup is parented.
            // Moving the holder afterwards carries the pickup to (3, 0, -10), and deactivating the
            // holder hides both until EnableReward switches it on.
            GameObject reward = Make("LeverReward");
            Pickup("Gold", 1, content.Items[0].MsgPrefab).transform.parent = reward.transform;
            reward.transform.position = new Vector3(3, 0, -10);
            reward.SetActive(false);
            Event_Enable enable = Make<Event_Enable>("EnableReward");
            enable.Targets = new[] { reward };
            // ChangeCamera gets a new distance of 1.2, and FocusGate gets the gate as its focus
            // target.
            Event_ChangeCamera change = Make<Event_ChangeCamera>("ChangeCamera");
            change.NewDistance = 1.2f;
            Event_StartCamFocus focus = Make<Event_StartCamFocus>("FocusGate");
            focus.target = gate.transform;
            // Targets and messages pair by index: the gate, bridge and moving bridge each get
            // Open, and the three event objects each get StartEvent, so both arrays must keep the
            // same length and order.
            Lever("Lever", new Vector3(0, 0, -7), new GameObject[] { gate, bridge, moving, enable.gameObject, change.gameObject, focus.gameObject },
                new[] { "Open", "Open", "Open", "StartEvent", "StartEvent", "StartEvent" });

            //along z = -6 (Down a little, then Left or Right): on the left the level's end lever (below) and a fall,
            //on the right a teleport to a camera zone on the far left; further behind, a blade and a moving platform
            GameObject blade = Solid("Blade", new Vector3(14, 0, -24), new Vector3(4, 0.5f, 0.3f), new Vector3(0, 1, 0));
            // The blade spins about the world up axis at speed 90, far behind on the right at (14,
            // 0, -24).
            blade.AddComponent<AudioSource>();
            BladeA spin = blade.AddComponent<BladeA>();
            spin.RotateAxis = Vector3.up;
            spin.RotateSpeed = 90;
            blade.AddComponent<BladeDamage>();
            // Teleport A lies to the right on z = -6. Its OtherEnd, B, is at (-20, 0, 8), six
            // units short of the camera zone at (-20, 0, 14), whose trigger sets the camera offset
            // (0, 8, -10).
            PlayerTeleport near = Trigger<PlayerTeleport>("TeleportA", new Vector3(8, 0, -6), new Vector3(2, 2, 2));
            near.OtherEnd = Trigger<PlayerTeleport>("TeleportB", new Vector3(-20, 0, 8), new Vector3(2, 2, 2));
            GameObject platform = Solid("MovingPlatform", new Vector3(14, 0, -14), new Vector3(3, 0.3f, 3), new Vector3(0, 0.15f, 0));
            LineMovement line = platform.AddComponent<LineMovement>();
            // The platform's line movement gets radius 4 and speed 0.25.
            line.Raduis = 4;
            line.Speed = 0.25f;
            Trigger<CameraTrigger>("CameraZone", new Vector3(-20, 0, 14), new Vector3(6, 4, 6)).CamOffsetPos = new Vector3(0, 8, -10);
            // The fall area is a 4 by 1 by 4 trigger on the far left, ten units past the end lever
            // at x = -20.
            Trigger<FallArea>("FallArea", new Vector3(-30, 0, -6), new Vector3(4, 1, 4));

            //animals: grazing sheep, the guide sheep on its path, a turtle
            for (int i = 0; i < 2; i++)
            {
                // Two sheep graze at x = -20 and -22 along z = 20; each is a life-2 body with one
                // Meat drop.
                GameObject sheep = Character("Sheep", new Vector3(-20 - 2 * i, 0, 20), "Untagged", 2);
                sheep.AddComponent<Sheep>();
                Loot(sheep, "Meat");
            }
            // The path is built from its last point down to its first, so path[i + 1] already
            // exists when path[i].NextPoint is set. The points run diagonally from (-26, 0, -22)
            // to (-34, 0, -30), four units apart on each axis.
            PathPoint[] path = new PathPoint[3];
            for (int i = 2; i >= 0; i--)
            {
                path[i] = Make<PathPoint>("PathPoint" + (i + 1));
                path[i].transform.position = new Vector3(-26 - 4 * i, 0, -22 - 4 * i);
                path[i].NextPoint = i < 2 ? path[i + 1] : null;
            }
            // Only the last point is marked as the end, and its sender carries InitEndLevel to the
            // GameControl object.
            path[2].IsEndPoint = true;
            path[2].eventSender = Sender("PathEnd", new[] { control.gameObject }, new[] { "InitEndLevel" });
            // The guide sheep starts a few units from the first point and is given path[0] as its
            // next point.
            GameObject guide = Character("GuideSheep", new Vector3(-22, 0, -18), "Untagged", 2);
            guide.AddComponent<GuideSheep>().NextPathPoint = path[0];
            Loot(guide, "Meat");
            // The turtle is a life-5 body on the right at (20, 0, -12).
            GameObject turtle = Character("WildTurtle", new Vector3(20, 0, -12), "Untagged", 5);
            turtle.AddComponent<WildTurtle>();

            //beasts ahead on the right, and the other way to end the level: a lever that shows the end menu
            GameObject beastPrefab = Beast(Vector3.zero);
            Asset(beastPrefab);
            GameObject[] beasts = new[] { new Vector3(20, 0, 24), new Vector3(24, 0, 24), new Vector3(22, 0, 28) }.Select(Beast).ToArray();

            // With x = 0.45 the menu grid fits (int)((1 - 0.45) / 0.09) = 6 columns, so the nine
            // buttons fill a row of six at y 0.19 and a row of three at y 0.26. The menu starts
            // inactive, and the end lever's event switches it on.
            LevelEndMenu end = Menu<LevelEndMenu>("LevelEndMenu", 0.45f, 0.19f, "Resume", "Exit", "Reward", "RewardText", "RewardTitle",
                "Weapon1", "Weapon2", "Weapon3", "Weapon4");
            end.gameObject.SetActive(false);
            Event_Enable showEnd = Make<Event_Enable>("ShowLevelEnd");
            showEnd.Targets = new[] { end.gameObject };
            Lever("EndLever", new Vector3(-20, 0, -6), new[] { showEnd.gameObject }, new[] { "StartEvent" });

            // Level 1 has no boss. From level 2 the kind cycles through six bosses as (level - 2)
            // % 6: levels 2 and 8 give kind 0, Olad, levels 7 and 13 give kind 5, the dragon, and
            // level 18 gives kind 4, the witch.
            GameObject boss = level == 1 ? null : Boss((level - 2) % 6, beastPrefab);
            SheildStone stone = Solid("SheildStone", new Vector3(6, 0, 30), new Vector3(1, 2, 1), new Vector3(0, 1, 0)).AddComponent<SheildStone>();
            stone.gameObject.AddComponent<DamageControl>().Damage = 3;
            // The shield stone's target is the boss or, on level 1 where boss is null, the first
            // placed beast.
            stone.Target = boss ?? beasts[0];
            stone.TargetTransform = stone.Target.transform;
            // BeamStart is a child of the stone, set two units above it.
            stone.BeamStart = Make("BeamStart", stone.transform).transform;
            stone.BeamStart.position = stone.transform.position + new Vector3(0, 2, 0);
            GameObject beam = Make<Renderer>("ShieldBeam").gameObject;
            Asset(beam);
            stone.BeamPrefab1 = beam;
            stone.ParticlePrefab1 = Prefab("ShieldGlow");
            stone.DestroyParticle1 = Prefab("StoneShards");
        }

        //the level's boss in front of the start, facing the hero, with its reinforcements
        static GameObject Boss(int kind, GameObject beastPrefab)
        {
            // names is indexed by kind for the body's name, the reinforcement factory's name and
            // the life-bar texture Name-plus-name, so kind must lie from 0 to 5.
            string[] names = { "Olad", "Arjang", "WhiteDiv", "Lion", "Witch", "Dragon" };
            // The dragon stands straight ahead at (0, 0, 30); every other boss stands ahead on the
            // left at (-20, 0, 30).
            Vector3 at = kind == 5 ? new Vector3(0, 0, 30) : new Vector3(-20, 0, 30);
            // Only the dragon gets a plain 6 by 5 by 6 solid; the others get a Character body
            // tagged Enemy with 20 life and the full bone tree.
            GameObject boss = kind == 5 ? Solid("Dragon", at, new Vector3(6, 5, 6), new Vector3(0, 2.5f, 0))
                : Character(names[kind], at, "Enemy", 20);
            // Setting forward to -at turns the boss toward the origin, where the hero starts; for
            // (-20, 0, 30) that is the direction (20, 0, -30).
            boss.transform.forward = -at;
            // The five reinforcement points are children of the factory, each placed at at plus
            // its offset; for the left-side bosses the first lands at (-26, 0, 24).
            EnemyFactory factory = Make<EnemyFactory>(names[kind] + "Reinforcements");
            factory.EnemyPrefab = beastPrefab;
            factory.SpawnPoints = new[] { new Vector3(-6, 0, -6), new Vector3(6, 0, -6), new Vector3(-6, 0, 6), new Vector3(6, 0, 6), new Vector3(0, 0, -8) }
                .Select((p, i) =>
                {
                    Transform point = Make("ReinforcementPoint" + i, factory.transform).transform;
                    point.position = at + p;
                    return point;
                }).ToArray();
            // The path follows the bone tree that Character builds, ending at Bone009, 1.8 up. The
            // dragon's solid has no such bones, so the dragon gets a head part of its own instead.
            Transform head = boss.transform.Find("Root/Upper/Bone008/Bone009");
            switch (kind)
            {
                case 0: boss.AddComponent<Olad>().EnmFactory = factory; break;
                case 1: boss.AddComponent<Arjang>().EnmFactory = factory; break;
                case 2: boss.AddComponent<WhiteDiv>().EnmFactory = factory; break;
                case 3:
                    Lion lion = boss.AddComponent<Lion>();
                    lion.EnmFactory = factory;
                    lion.HeadBone = head;
                    break;
                case 4:
                    Witch witch = boss.AddComponent<Witch>();
                    witch.EnmFactory = factory;
                    witch.HeadBone = head;
                    witch.TeleportParticle1 = Prefab("TeleportFlash");
                    witch.DieingParticle1 = Prefab("WitchDying");
                    witch.DestroyParticle1 = Prefab("WitchSmoke");
                    MagicProjectileA magic = Make<MagicProjectileA>("MagicBall");
                    magic.HitParticlePrefab1 = Prefab("MagicHit");
                    Asset(magic.gameObject);
                    witch.MagicParticle1 = magic.gameObject;
                    // The four corner points are tagged WitchPoint and are not linked to the witch
                    // here; they mark x = ±15 at z = 15 and 35.
                    foreach (Vector3 p in new[] { new Vector3(-15, 0, 15), new Vector3(15, 0, 15), new Vector3(-15, 0, 35), new Vector3(15, 0, 35) })
                    {
                        GameObject point = Make("WitchPoint");
                        point.tag = "WitchPoint";
                        point.transform.position = p;
                    }
                    break;
                case 5:
                    // Without a Character body, the dragon needs its own DamageControl with 20
                    // life, Animation, AudioSource and dragon clips. Its tag matches the tag of
                    // the head and hand parts.
                    boss.tag = "DragonPart";
                    DamageControl life = boss.AddComponent<DamageControl>();
                    life.Damage = life.MaxDamage = 20;
                    boss.AddComponent<Animation>();
                    boss.AddComponent<AudioSource>();
                    Dragon dragon = boss.AddComponent<Dragon>();
                    dragon.AnimPack = Clips(boss, "DragonStand1", "DragonHit1", "DragonFire1", "DragonDead1");
                    dragon.EnmFactory = factory;
                    // The head sits 4 up and 4 toward the start from the dragon, at (0, 4, 26),
                    // and its ChildCollider names the dragon as Parent. The hand, at (2, 0.5, 26),
                    // gets no ChildCollider.
                    dragon.HeadBone = DragonPart("Head", boss, new Vector3(0, 4, -4)).transform;
                    dragon.HeadBone.gameObject.AddComponent<ChildCollider>().Parent = boss;
                    dragon.HandBone = DragonPart("Hand", boss, new Vector3(2, 0.5f, -4)).transform;
                    // FlamePos is a child of the head, set at (0, 4, 23.5), 2.5 further toward the
                    // start, and turned to face -z.
                    dragon.FlamePos = Make("FlamePos", dragon.HeadBone).transform;
                    dragon.FlamePos.position = at + new Vector3(0, 4, -6.5f);
                    dragon.FlamePos.forward = -Vector3.forward;
                    dragon.HitParticlePrefab1 = Prefab("DragonStomp");
                    FlameBall ball = Make<FlameBall>("FlameBall");
                    ball.HitParticlePrefab1 = Prefab("FlameHit");
                    ball.HitFlame1 = Prefab("GroundFire");
                    Asset(ball.gameObject);
                    dragon.FlameBallPrefab1 = ball.gameObject;
                    GameObject wave = Make<ShockWaveProjectile>("ShockWave").gameObject;
                    Asset(wave);
                    dragon.ShockProjPrefab1 = wave;
                    break;
            }
            // The character-bodied bosses reuse the AnimationPack that Character added; the dragon
            // already has its own pack from Clips above.
            if (kind < 5)
                boss.GetComponent<AIBase>().AnimPack = boss.GetComponent<AnimationPack>();
            // Repeated names are allowed, so the boss drops two Gold along with Scroll, Iron and
            // Meat.
            Loot(boss, "Gold", "Gold", "Scroll", "Iron", "Meat");
            // The boss's life bar sits at screen position (0.5, 0.2) and uses the Name texture for
            // this boss.
            LifeBar bar = boss.AddComponent<LifeBar>();
            bar.Position = new Vector2(0.5f, 0.2f);
            bar.LifeBarBack1 = Tex("BossLifeBarBack");
            bar.LifeBar1 = Tex("BossLifeBar");
            bar.CharName = Tex("Name-" + names[kind]);
            return boss;
        }

        /// <summary>
        /// Adds a child of the dragon, tagged DragonPart, at the dragon's position plus offset,
        /// with a solid 1.5-unit cube collider centred on the part.
        /// </summary>
        static GameObject DragonPart(string name, GameObject dragon, Vector3 offset)
        {
            GameObject part = Make(name, dragon.transform);
            part.tag = "DragonPart";
            part.transform.position = dragon.transform.position + offset;
            Box(part, Vector3.zero, 1.5f * Vector3.one, false);
            return part;
        }

        //a jungle beast: it wanders until it sees the hero, then fights with whatever weapon it was given
        static GameObject Beast(Vector3 position)
        {
            // Each beast is a life-3 Enemy body whose script gets Character's AnimationPack, with
            // a Gold and Meat drop and a small 0.06 by 0.012 life bar.
            GameObject beast = Character("JungleBeastA", position, "Enemy", 3);
            beast.AddComponent<JungleBeastA>().AnimPack = beast.GetComponent<AnimationPack>();
            Loot(beast, "Gold", "Meat");
            SmallLifeBar bar = beast.AddComponent<SmallLifeBar>();
            bar.LifeBarBack1 = Tex("SmallLifeBarBack");
            bar.LifeBar1 = Tex("SmallLifeBar");
            bar.Size = new Vector2(0.06f, 0.012f);
            return beast;
        }

        //the body every character shares: a box with a rigidbody, its physics, life, animation and sound, and the
        //bones the scripts look up
        static GameObject Character(string name, Vector3 position, string tag, float life)
        {
            GameObject go = Make(name);
            go.tag = tag;
            // Gravity is off on the Rigidbody. The collider is 0.8 by 2 by 0.8 and centred one
            // unit up, so it spans from the feet at y = 0 to the top at y = 2.
            go.AddComponent<Rigidbody>().useGravity = false;
            Box(go, new Vector3(0, 1, 0), new Vector3(0.8f, 2, 0.8f), false);
            go.AddComponent<CharacterPhysics>().Shadow = Make("Shadow", go.transform);
            DamageControl damage = go.AddComponent<DamageControl>();
            // Damage and MaxDamage both take the life value, for example 10 for the hero and 20
            // for a boss.
            damage.Damage = damage.MaxDamage = life;
            go.AddComponent<Animation>();
            go.AddComponent<AudioSource>();
            // Every body, whatever its kind, gets the same four Rostam clip names.
            Clips(go, "RostamStand1", "RostamRun1", "RostamFist1", "RostamSword1");
            // Root sits at 0, with Upper at 1 and Lower at 0.5 beneath it. Bone008 at 1.4 holds
            // Bone009 at 1.8, WpnBack at 1.4 and two five-bone arms ending in WpnLeft and
            // WpnRight. Boss finds the head bone by the path Root/Upper/Bone008/Bone009.
            Transform upper = Bone(Bone(go.transform, "Root", 0), "Upper", 1);
            Bone(go.transform.Find("Root"), "Lower", 0.5f);
            Transform chest = Bone(upper, "Bone008", 1.4f);
            Bone(chest, "Bone009", 1.8f);
            Bone(chest, "WpnBack", 1.4f);
            Bone(Bone(Bone(Bone(Bone(chest, "Bone010", 1.5f), "Bone011", 1.3f), "Bone012", 1.1f), "LHand", 1), "WpnLeft", 1);
            Bone(Bone(Bone(Bone(Bone(chest, "Bone010(mirrored)", 1.5f), "Bone011(mirrored)", 1.3f), "Bone012(mirrored)", 1.1f),
                "LHand(mirrored)", 1), "WpnRight", 1);
            // The body is moved only after every bone is placed, because Bone sets world heights
            // that are right only while the body stands at the origin. Moving the root afterwards
            // carries the children along.
            go.transform.position = position;
            return go;
        }

        //a bone at that height above the character's feet, built while the character stands at the origin
        static Transform Bone(Transform parent, string name, float height)
        {
            Transform bone = Make(name, parent).transform;
            // This is a world position, so the bone lands at the right height only while its
            // parent chain is at the origin; every bone has x and z of 0.
            bone.position = new Vector3(0, height, 0);
            return bone;
        }

        //what an object drops when it breaks, dies or opens
        static void Loot(GameObject go, params string[] items)
        {
            PickupPackage pack = go.AddComponent<PickupPackage>();
            // Each name is matched by ItemName with First, which throws when no item has that
            // name, so only Gold, Meat, Iron, Scroll and Dager work. A repeated name adds that
            // item again.
            pack.pickups = items.Select(i => content.Items.First(p => p.ItemName == i)).ToArray();
            go.AddComponent<ItemContainer>().pickupPack = pack;
        }

        static void SpawnPoint(int id, Vector3 position)
        {
            // Each spawn point is a 3 by 2 by 3 trigger tagged RespawnPoint, and its id appears
            // both in its name and as PointId.
            SpawnPoint point = Trigger<SpawnPoint>("SpawnPoint" + id, position, new Vector3(3, 2, 3));
            point.PointId = id;
            point.gameObject.tag = "RespawnPoint";
        }

        /// <summary>
        /// Builds a lever at position with its own 3 by 2 by 3 trigger and an event sender named
        /// after it, which pairs messages[i] with targets[i].
        /// </summary>
        static void Lever(string name, Vector3 position, GameObject[] targets, string[] messages)
        {
            GameObject go = Make(name);
            go.transform.position = position;
            go.AddComponent<Animation>();
            go.AddComponent<AudioSource>();
            Lever lever = go.AddComponent<Lever>();
            lever.trigger = Trigger<TriggerInside>(name + "Trigger", position, new Vector3(3, 2, 3));
            lever.EventSender_Open = Sender(name + "Events", targets, messages);
        }

        /// <summary>
        /// Makes a standalone EventSender that holds the two parallel arrays as given.
        /// </summary>
        static EventSender Sender(string name, GameObject[] targets, string[] messages)
        {
            EventSender sender = Make<EventSender>(name);
            sender.Targets = targets;
            sender.Messages = messages;
            return sender;
        }

        /// <summary>
        /// Makes a named object at position with a solid box collider. center defaults to zero,
        /// which centres the box on position, as for the walls; props pass half their height
        /// instead so that they rest on the floor.
        /// </summary>
        static GameObject Solid(string name, Vector3 position, Vector3 size, Vector3 center = default)
        {
            GameObject go = Make(name);
            go.transform.position = position;
            Box(go, center, size, false);
            return go;
        }

        /// <summary>
        /// Adds T on a new object at position with a trigger box raised by half its height, so the
        /// box stands on the ground; for example, a 6 by 2 by 6 trigger spans y 0 to 2.
        /// </summary>
        static T Trigger<T>(string name, Vector3 position, Vector3 size) where T : Component
        {
            T t = Make<T>(name);
            t.transform.position = position;
            Box(t.gameObject, new Vector3(0, size.y / 2, 0), size, true);
            return t;
        }
    }
}
