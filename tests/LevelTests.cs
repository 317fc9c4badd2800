/*
 * plays the levels through a driver of key holds, waits and button presses, then checks the hero,
 * enemies, camera, HUD and save against what a player should see. LevelTest builds on GameTest:
 * its constructor resets the shared random seed and ad listeners, Play starts a level on a
 * first-start save joined with each test's own keys, and the small helpers find arena objects,
 * count active pickups, read what the GUI drew and deal damage directly. Each test in LevelTests
 * calls Play first and then moves the hero step by step, asserting after each step. Each hold
 * starts from wherever the last one left the hero, so reordering or retiming a step moves him
 * somewhere else.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

//what the level tests share: a level started on a save of its own, and short ways to reach and poke the arena's things
public abstract class LevelTest : GameTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test body.
    /// </summary>
    protected LevelTest()
    {
        //the engine's random numbers and the ad SDK's listener outlive a test: start each level test from the same ones
        UnityEngine.Random.seed = 1;
        TaplighInterface.Instance.OnShowAdListener = null;
        TaplighInterface.Instance.OnGetRewardFinishedListener = null;
    }

    //level n as its pre-game menu would start it, on a save made by the main menu's first start (the copper sword) and
    //holding the given keys
    protected void Play(int level, params (string key, object value)[] save)
    {
        // LevelNum is saved one below the level because the save counts levels from zero: Play(2)
        // stores LevelNum 1 and loads scene Level2. ResetSave 0 keeps the main menu's first-start
        // wipe from clearing the rest.
        var firstStart = new (string key, object value)[] { ("LevelNum", level - 1), ("ResetSave", 0), ("FreeVersion", 1), ("Weapons0", 1) };
        // the test's keys follow the first-start ones in the array handed to Start; the scene name
        // comes from the level number, so Play(18) loads Level18.
        Start("Level" + level, firstStart.Concat(save).ToArray());
    }

    /// <summary>
    /// a property read each time, so it always gives the hero Hero.MainHero points to at that
    /// moment, including after a respawn or a scene load.
    /// </summary>
    protected static Hero Rostam { get { return Hero.MainHero; } }

    protected static GameControl Game { get { return GameControl.MainGameControl; } }

    //the component on the arena's object of that name
    protected static T Named<T>(string name) where T : Component
    {
        // scans every object the host lists, keeps exact name matches and returns the first that
        // carries T, or null when none does. Tests use that null to show a pot, box or barrel has
        // been destroyed.
        return Host.Objects.Where(o => o.name == name).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    protected static int Count<T>() where T : Component
    {
        // counts inactive objects too, unlike Pickups.
        return Host.Objects.Count(o => o.GetComponent<T>() != null);
    }

    protected static int Pickups()
    {
        // only active pickups count, so a collected one drops out; tests compare the count before
        // and after a kill to measure the loot dropped.
        return Host.Objects.Count(o => o.activeInHierarchy && o.GetComponent<Pickup>() != null);
    }

    protected static bool Drawn(string texture)
    {
        // true when any item in GUI.Items has exactly that texture name.
        return GUI.Items.Any(i => i.texture == texture);
    }

    protected static void Hit(Component target, float damage)
    {
        // the hit lands at once at the target's own position, with no aim, weapon or damage type
        // involved.
        target.GetComponent<DamageControl>().ApplyDamage(damage, target.transform.position, Vector3.forward, DamageTypes.None);
    }

    //holds a key, then lets the game run on
    protected static void Hold(KeyCode key, float seconds, float then = 0)
    {
        // tests pass 0 seconds for a single press, as with V at a lever or chest.
        Driver.Key(key, seconds);
        // with no then, the next call starts right after the key is released.
        if (then > 0)
            Driver.Wait(then);
    }

    //a tap of an arrow turns the hero to face that way
    protected static void Face(KeyCode arrow)
    {
        Hold(arrow, 0.05f, 0.5f);
    }

    //from the start: a little behind, then left to the lever that shows the level's end menu, and V
    protected static void PullTheEndLever()
    {
        Hold(KeyCode.DownArrow, 0.75f);
        Hold(KeyCode.LeftArrow, 2.4f, 0.8f);
        // the 1.5 s after V lets the end menu come up; the tests find time stopped afterwards.
        Hold(KeyCode.V, 0, 1.5f);
    }
}

//one short test for each thing the levels do, played as a player would
public class LevelTests : LevelTest
{
    [Fact]
    public void LevelStart_HeroAtTheSpawnPoint_CameraFollows_FadeIn_AndTheHudCounts()
    {
        Play(1, ("InvItemCount1", 2), ("InvItemCount4", 3), ("Gold", 7));
        // the hero must stand exactly on SpawnPoint0, with no offset.
        Assert.Equal(Named<SpawnPoint>("SpawnPoint0").transform.position, Rostam.transform.position);
        // Damage holds the life left, falling with each hit; 10 is the full life the other tests
        // measure losses from.
        Assert.Equal(10, Rostam.damage.Damage);
        // a nearly opaque Black item at the start is the fade-in; after the two-second wait below,
        // it must be under 0.7.
        Assert.Contains(GUI.Items, i => i.texture == "Black" && i.color.a > 0.9f);
        Assert.True(Drawn("LifeBar") && Drawn("LifeIcon"));
        // the HUD shows the saved counts: InvItemCount1 as meat, InvItemCount4 as daggers, Gold as
        // gold.
        Assert.Equal("2", Btn("ItemMeat").Text);
        Assert.Equal("3", Btn("ItemDager").Text);
        Assert.Equal("7", Btn("ItemGold").Text);

        Hold(KeyCode.LeftArrow, 0.5f, 2);
        Transform cam = CameraControl.MainCamera.transform;
        Vector3 hero = Rostam.transform.position;
        Assert.Equal(CameraStates.FollowPlayer, CameraControl.MainCamera.state);
        // after walking left, the camera is at the hero's x to two decimals, behind and above him,
        // and aimed at him within 5 degrees.
        Assert.Equal(hero.x, cam.position.x, 2);
        Assert.True(cam.position.z < hero.z && cam.position.y > hero.y);
        Assert.True(Vector3.Angle(cam.forward, hero - cam.position) < 5);
        Assert.Contains(GUI.Items, i => i.texture == "Black" && i.color.a < 0.7f);
    }

    [Fact]
    public void Hero_CarriesAndThrows_MovesAndJumps_PunchesSwingsThrowsADaggerAndStomps_AndChangesWeapon()
    {
        // one dagger for the C throw, and the second fist upgrade for the stomp below.
        Play(1, ("InvItemCount4", 1), ("Upgrades1", 2));
        DamageControl dummy = Named<DamageControl>("CombatDummy");
        // starting the dummy at 10 lets each hit's cost be read off: the pot takes 2 (10 to 8), X
        // 1.5 (to 6.5), Z 1.4 (to 5.1) and the dagger 3 (to 2.1).
        dummy.Damage = 10;

        //the pot behind on the left: grab it, turn round and throw it at the dummy ahead
        Face(KeyCode.DownArrow);
        Hold(KeyCode.V, 0);
        Assert.True(Rostam.GrabObject);
        Face(KeyCode.UpArrow);
        Hold(KeyCode.Z, 0.3f, 1.5f);
        Assert.Equal(8, dummy.Damage);
        // Named gives null once the pot has broken on the dummy.
        Assert.Null(Named<GrabableObject>("Pot"));

        Hold(KeyCode.UpArrow, 1.5f, 0.5f);
        // z above 9 brings him within reach of the dummy.
        Assert.True(Rostam.transform.position.z > 9);
        Hold(KeyCode.X, 0, 0.8f);
        Assert.Equal(6.5f, dummy.Damage, 3);
        Hold(KeyCode.Z, 0, 0.5f);
        Assert.Equal(5.1f, dummy.Damage, 3);
        Hold(KeyCode.C, 0.5f, 1);
        Assert.Equal(2.1f, dummy.Damage, 3);
        // the C throw used up the only dagger.
        Assert.Equal(0, Inventory.PlayerInventory.ItemCount[4]);

        //a jump, and Z in the air with the second fist upgrade: the stomp breaks the dummy and the box beside it
        Hold(KeyCode.Space, 0, 0.15f);
        Assert.True(Rostam.transform.position.y > 1);
        Hold(KeyCode.Z, 0, 1);
        Assert.True(dummy.Dead);
        Assert.Null(Named<SmashBox>("SmashBox"));
        Assert.Equal(0.6f, Rostam.PowerAmount, 3);

        //the barrel on the other side caught the stomp too: it burns down and blows up beside the hero
        Assert.Contains(Host.Objects, o => o.name == "BarrelFire(Clone)");
        // 3.5 s gives the fire time to burn down to the blast.
        Driver.Wait(3.5f);
        Assert.Null(Named<ExplosiveBarrel>("ExplosiveBarrel"));
        // the blast takes 5 of his 10 life.
        Assert.Equal(5, Rostam.damage.Damage);

        Assert.Equal("Copper Sword", Rostam.CurrentWeapon.Title);
        // Keypad1 selects weapon 1, the iron sword.
        Hold(KeyCode.Keypad1, 0);
        Assert.Equal("Iron Sword", Rostam.CurrentWeapon.Title);
    }

    [Fact]
    public void Enemies_BeastsAlertEachOther_CloseIn_AndAttack_AndAPunchedOneDiesAndDropsItsLoot()
    {
        Play(1);
        // collected once at the start, so the array still holds a beast after it dies.
        JungleBeastA[] beasts = Host.Objects.Select(o => o.GetComponent<JungleBeastA>()).Where(b => b != null).ToArray();
        // before the hero moves, every beast is idle.
        Assert.All(beasts, b => Assert.True(b.ai_state == AIStates.idle_wait || b.ai_state == AIStates.idle_walk));

        //up a little, right past the pickups, then up toward them
        Hold(KeyCode.UpArrow, 0.5f);
        Hold(KeyCode.RightArrow, 2);
        Hold(KeyCode.UpArrow, 1.5f);
        // the count of 3, together with every beast being in the list, shows that coming near one
        // brings them all in.
        Assert.Equal(3, Game.AlertedEnemies.Count);
        Assert.All(beasts, b => Assert.Contains(b, Game.AlertedEnemies));
        Driver.Wait(6);
        // six seconds lets them close within 4 units and land at least one hit.
        Assert.True(beasts.All(b => Vector3.Distance(b.transform.position, Rostam.transform.position) < 4));
        Assert.True(Rostam.damage.Damage < 10);

        int loot = Pickups();
        // at most 12 punches, 0.35 s apart, ending as soon as any beast dies, so the loop stops
        // even if none falls.
        for (int i = 0; i < 12 && !beasts.Any(b => b.damage.Dead); i++)
            Hold(KeyCode.Z, 0, 0.35f);
        // Single throws if none or more than one died, so exactly one must have.
        JungleBeastA dead = beasts.Single(b => b.damage.Dead);
        // a dead beast leaves the alert list.
        Assert.DoesNotContain(dead, Game.AlertedEnemies);
        Driver.Wait(1);
        // one second for its loot to appear: two more active pickups.
        Assert.Equal(loot + 2, Pickups());
    }

    [Fact]
    public void Boss_ChasesTheHero_HitsHim_ShowsHisLifeBar_AndDropsHisItemsWhenKilled()
    {
        Play(2);
        // level 2's boss starts alerted and waiting, with his life bar and name already drawn.
        Olad olad = Find<Olad>();
        Assert.Equal(AIStates.alert_wait, olad.ai_state);
        Assert.True(Drawn("BossLifeBar") && Drawn("Name-Olad"));
        // the bar's starting width, used to measure the shrink after the first hit.
        float width = GUI.Items.Single(i => i.texture == "BossLifeBar").rect.width;

        Hold(KeyCode.UpArrow, 1, 3);
        Assert.Equal(AIStates.alert_chase, olad.ai_state);
        // three seconds after the hero moves up, z under 28 shows the boss has come toward him.
        Assert.True(olad.transform.position.z < 28);
        Driver.Wait(7);
        Assert.Equal(AIStates.alert_attack, olad.ai_state);
        Assert.True(Rostam.damage.Damage < 10);

        // 10 damage must shrink the bar below 80% of its starting width within a second.
        Hit(olad, 10);
        Driver.Wait(1);
        Assert.True(GUI.Items.Single(i => i.texture == "BossLifeBar").rect.width < 0.8f * width);
        int loot = Pickups();
        // 50 more kills him: a tenth of a second later, five more pickups are active and the bar
        // is gone.
        Hit(olad, 50);
        Driver.Wait(0.1f);
        Assert.Equal(loot + 5, Pickups());
        Assert.False(Drawn("BossLifeBar"));
    }

    [Fact]
    public void Damage_TheBladeThrowsTheHeroBack_LowLifeShows_AndDeathFadesOutAndRespawnsHimWithFullLife()
    {
        Play(1);
        // down, then right, walks him into the blade, which takes 4 of his 10 life; the state
        // check allows any point of the knock-back.
        Hold(KeyCode.DownArrow, 3.2f, 0.5f);
        Hold(KeyCode.RightArrow, 1.8f);
        Assert.Equal(6, Rostam.damage.Damage);
        Assert.Contains(Rostam.CharState, new[] { CharacterStates.ThrownBack, CharacterStates.Drop, CharacterStates.OnGround });
        // at 6 life the effect is gone within 1.5 s, but at 2.5 life (6 minus 3.5) it is still
        // drawn 1.5 s after the hit, which is the low-life display.
        Assert.True(Drawn("DeathEffect"));
        Driver.Wait(1.5f);
        Assert.False(Drawn("DeathEffect"));

        Hit(Rostam, 3.5f);
        Driver.Wait(1.5f);
        Assert.True(Drawn("DeathEffect"));

        // 3 more than his 2.5 remaining life kills him.
        Hit(Rostam, 3);
        Driver.Wait(0.1f);
        Assert.Equal(GameStates.GameOver, Game.gameState);
        Assert.False(Rostam.ControlEnable);
        Assert.Equal(CameraStates.StayOnPoint, CameraControl.MainCamera.state);
        // dying asks for one ad.
        Assert.Equal(1, PrintedCount("ad asked for: tapligh"));
        Driver.Wait(2);
        // two seconds in, the Black fade-out is past 0.3 alpha.
        Assert.Contains(GUI.Items, i => i.texture == "Black" && i.color.a > 0.3f);

        Driver.Wait(1);
        Assert.Equal(GameStates.LevelStart, Game.gameState);
        // one second later he is back within 0.1 of the origin, with full life, control and a new
        // fade-in.
        Assert.True(Rostam.transform.position.magnitude < 0.1f);
        Assert.Equal(10, Rostam.damage.Damage);
        Assert.True(Rostam.ControlEnable);
        Assert.Contains(GUI.Items, i => i.texture == "Black" && i.color.a > 0.9f);
    }

    [Fact]
    public void Items_AChestOpenedWithV_DropsItsItemsOnTheHero_AndTheGoldShowsItsMessage()
    {
        Play(1);
        // 1.2 s left brings him to the chest.
        Hold(KeyCode.LeftArrow, 1.2f, 1);
        Hold(KeyCode.V, 0);
        Assert.Equal(DoorStates.Opening, Find<Chest>().state);
        // read before the chest opens; once the gold lands, the label has moved and shows the new
        // total.
        Vector3 goldLabel = Btn("ItemGold").transform.position;

        Driver.Wait(3);
        Assert.Equal(DoorStates.Open, Find<Chest>().state);
        Assert.True(Inventory.PlayerInventory.Gold > 0);
        // besides gold, the chest gives one each of items 2 and 3.
        Assert.Equal(1, Inventory.PlayerInventory.ItemCount[2]);
        Assert.Equal(1, Inventory.PlayerInventory.ItemCount[3]);
        Assert.NotEqual(goldLabel, Btn("ItemGold").transform.position);
        Assert.Equal(Inventory.PlayerInventory.Gold.ToString(), Btn("ItemGold").Text);
    }

    [Fact]
    public void Mechanics_HintLeverEvents_MovingPlatform_Teleport_AndCameraZone()
    {
        Play(1);
        Vector3 platform = Named<LineMovement>("MovingPlatform").transform.position;
        // walking down to the lever brings up the hint, which Close removes.
        Hold(KeyCode.DownArrow, 0.9f, 0.8f);
        Assert.Equal("Stand by a lever and press V.", Btn("HintText").Text);
        Press("Close");
        Assert.Null(Find<HintMessage>());

        // one lever opens the gate and both bridges, reveals LeverReward, and makes the camera
        // focus at distance factor 1.2.
        Hold(KeyCode.V, 0, 1.5f);
        Assert.Equal(DoorStates.Opening, Find<GateA>().state);
        Assert.Equal(DoorStates.Opening, Find<BridgeA>().state);
        Assert.Equal(DoorStates.Opening, Find<MovingBridge>().state);
        Assert.True(Host.Objects.Single(o => o.name == "LeverReward").activeSelf);
        Assert.Equal(CameraStates.FocusOnPoint, CameraControl.MainCamera.state);
        Assert.Equal(1.2f, CameraControl.MainCamera.DistanceFactor);

        // 12 s for all three to finish opening and the camera to follow the player again.
        Driver.Wait(12);
        Assert.Equal(DoorStates.Open, Find<GateA>().state);
        Assert.Equal(DoorStates.Open, Find<BridgeA>().state);
        Assert.Equal(DoorStates.Open, Find<MovingBridge>().state);
        Assert.Equal(CameraStates.FollowPlayer, CameraControl.MainCamera.state);
        // the moving platform has moved from its starting place in the meantime.
        Assert.NotEqual(platform, Named<LineMovement>("MovingPlatform").transform.position);

        //the teleport just right of the lever leads to the far left, beside the camera zone
        Hold(KeyCode.RightArrow, 1, 0.5f);
        Assert.True(Vector3.Distance(Rostam.transform.position, new Vector3(-20, 0, 8)) < 1.5f);
        // no camera trigger yet; 0.7 s up steps into the zone.
        Assert.Null(CameraControl.MainCamera.CurrentCamTrigger);
        Hold(KeyCode.UpArrow, 0.7f);
        Assert.Equal(Find<CameraTrigger>(), CameraControl.MainCamera.CurrentCamTrigger);
    }

    [Fact]
    public void PauseMenu_PausesTheGame_PlaysAnAdForGold_Resumes_AndExits()
    {
        Play(1);
        Press("Pause");
        // timeScale 0 freezes the game: a held arrow leaves the hero where he was.
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find<PauseMenu>());
        Assert.Null(Btn("Pause"));
        Vector3 paused = Rostam.transform.position;
        Hold(KeyCode.RightArrow, 0.5f);
        Assert.Equal(paused, Rostam.transform.position);

        Press("WatchVideo");
        Assert.Equal(1, PrintedCount("ad asked for: tapligh"));
        // the watched ad pays 5 gold and saves it at once, even while paused.
        Assert.Equal(5, Saved("Gold"));
        Press("Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find<PauseMenu>());

        Press("Pause");
        Press("Exit");
        // leaving the level asks for a second ad.
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(2, PrintedCount("ad asked for: tapligh"));
    }

    [Fact]
    public void WeaponsMenu_AnOwnedWeaponChosenIsWielded()
    {
        Play(1, ("Weapons2", 1));
        Press("Weapons");
        Assert.Equal(0, Time.timeScale);
        // the slots list owned weapons only: copper, then steel, with the third inactive.
        Assert.True(Btn("Weapon1").Selected);
        Assert.Equal("Icon-Steel Sword", Btn("Weapon2").Image.name);
        Assert.True(Btn("Weapon3").InActive);

        Press("Weapon2");
        Assert.Equal("Steel Sword", Rostam.CurrentWeapon.Title);
        Assert.Equal("Steel Sword", Btn("WeaponTitle").Text);
        Press("Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find<WeaponsMenu>());
        // CurrentWeapon is saved as 2, the index of the Weapons2 key.
        Assert.Equal(2, Inventory.PlayerInventory.CurrentWeapon);
    }

    [Fact]
    public void VideoMenu_AnAdHealsTheHero()
    {
        Play(1);
        // 4 damage leaves 6 life.
        Hit(Rostam, 4);
        Press("AddLife");
        Assert.Equal(0, Time.timeScale);

        //no ad to show, no heal
        System.Environment.SetEnvironmentVariable("TAPLIGH_RESULT", "NO_AD_READY");
        Press("WatchVideoBtn");
        Assert.Equal(6, Rostam.damage.Damage);
        System.Environment.SetEnvironmentVariable("TAPLIGH_RESULT", null);

        Press("WatchVideoBtn");
        // both presses are counted as ad requests, the refused one too.
        Assert.Equal(2, PrintedCount("ad asked for: tapligh"));
        Assert.True(Rostam.damage.Damage > 6);
        Press("Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find<WatchVideoMenu>());
    }

    [Fact]
    public void LevelEnd_TheEndMenuShowsTheReward_AndResumeGoesOnToTheNextLevel_OrAfterTheLastToTheEndStory()
    {
        // four pieces of meat in the save, so the end menu must list them.
        Play(2, ("InvItemCount1", 4));
        PullTheEndLever();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Icon-Iron Sword", Btn("Reward").Image.name);
        Assert.Equal("Iron Sword", Btn("RewardText").Text);
        Assert.Equal("Icon-Meat", Btn("Weapon1").Image.name);
        Assert.Equal("4", Btn("Weapon1").Text);

        Press("Resume");
        // after level 2 both keys read 2, and because LevelNum counts from zero it now points at
        // level 3.
        Assert.Equal(2, Saved("LevelNum"));
        Assert.Equal(2, Saved("LastLevelNum"));
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.NotNull(Find<PregameMenu>());

        // loading Level18 directly plays it on the current save without Play's first-start keys,
        // with LevelNum set as Play(18) would set it.
        PlayerPrefs.SetInt("LevelNum", 17);
        Driver.Run("load Level18");
        PullTheEndLever();
        Assert.Null(Btn("Reward"));
        Press("Resume");
        Assert.Equal("StoryViewer", Application.loadedLevelName);
        Assert.Equal("Story-End", PlayerPrefs.GetString("CurrentStory"));
        // there is no level after 18, so LevelNum stays 17.
        Assert.Equal(17, Saved("LevelNum"));
    }

    [Fact]
    public void Challenges_MeatEatenAndThingsThrownAreSavedAtTheLevelsEnd_WithTheGoldAndTheWeaponsAtLevel10()
    {
        Play(1, ("InvItemCount1", 1), ("Gold", 120), ("WeaponsLevel0", 10));
        // 3 damage first, then the meat is eaten, then the pot is grabbed and thrown.
        Hit(Rostam, 3);
        Press("ItemMeat");
        Face(KeyCode.DownArrow);
        Hold(KeyCode.V, 0);
        Face(KeyCode.UpArrow);
        Hold(KeyCode.Z, 0.3f, 1.5f);
        // nothing is saved for the challenges until the level ends.
        Assert.Equal(0, Saved("ChallengeCounts0"));
        Assert.Equal(0, Saved("ChallengeCounts1"));

        PullTheEndLever();
        Press("Resume");
        // by key: 0 is meat eaten, 1 things thrown, 2 stays 0, 3 is the 120 gold held, 4 a weapon
        // at level 10.
        Assert.Equal(1, Saved("ChallengeCounts0"));
        Assert.Equal(1, Saved("ChallengeCounts1"));
        Assert.Equal(0, Saved("ChallengeCounts2"));
        Assert.Equal(120, Saved("ChallengeCounts3"));
        Assert.Equal(1, Saved("ChallengeCounts4"));
    }
}
