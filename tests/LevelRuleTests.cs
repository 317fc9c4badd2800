using System.Linq;
using Example;
using UnityEngine;
using Xunit;

//the rules the levels rest on, where a slip would cost the player his life, his items or his progress
public class LevelRuleTests : LevelTest
{
    [Fact]
    public void Shield_CutsEachHitByItsShare_AndAShieldStoneAddsATenthUntilItIsBroken()
    {
        Play(2);
        Olad olad = Find<Olad>();
        Assert.Equal(0.33f + 0.1f, olad.damage.SheildEffect, 4);
        Hit(olad, 10);
        Assert.Equal(20 - 10 * 0.57f, olad.damage.Damage, 4);

        Hit(Find<SheildStone>(), 3);
        Driver.Wait(0.1f);
        Assert.Null(Find<SheildStone>());
        Assert.Equal(0.33f, olad.damage.SheildEffect, 4);
        Hit(olad, 3);
        Assert.Equal(20 - 10 * 0.57f - 3 * 0.67f, olad.damage.Damage, 4);
    }

    [Fact]
    public void Death_ComesWhenLifeReachesZero_AndADeadHeroTakesNoMoreHits()
    {
        Play(1);
        Hit(Rostam, 4);
        Assert.Equal(6, Rostam.damage.Damage);
        Assert.False(Rostam.damage.Dead);
        Assert.Equal(GameStates.LevelStart, Game.gameState);

        Hit(Rostam, 7);
        Assert.Equal(0, Rostam.damage.Damage);
        Assert.True(Rostam.damage.Dead);
        Assert.Equal(GameStates.GameOver, Game.gameState);
        float died = Game.StateStartTime;
        Driver.Wait(0.5f);
        Hit(Rostam, 1);
        Assert.Equal(died, Game.StateStartTime);
        Assert.Equal(1, PrintedCount("ad asked for: tapligh"));
    }

    [Fact]
    public void Healing_MeatAndVideoHealAThirdOfFullLifeAtMost_NeverAboveIt_AndMeatIsKeptAtFullLife()
    {
        Play(1, ("InvItemCount1", 2));
        Press("ItemMeat");
        Assert.Equal(2, Inventory.PlayerInventory.ItemCount[1]);
        Assert.Equal(0, ChallengeControl.MainChallengeControl.ChallengeCounts[0]);

        Hit(Rostam, 4);
        Press("ItemMeat");
        Assert.Equal(9, Rostam.damage.Damage, 4);
        Press("ItemMeat");
        Assert.Equal(10, Rostam.damage.Damage);
        Assert.Equal(0, Inventory.PlayerInventory.ItemCount[1]);
        Assert.Equal(2, ChallengeControl.MainChallengeControl.ChallengeCounts[0]);

        Hit(Rostam, 1);
        Press("AddLife");
        Press("WatchVideoBtn");
        Assert.Equal(10, Rostam.damage.Damage);
    }

    //the hero pushes the box only while he walks into it: let go of the key and he stands, free to aim and throw a dagger
    [Fact]
    public void PushBox_IsPushedOnlyWhileTheHeroWalksIntoIt()
    {
        Play(1, ("InvItemCount4", 3));
        Vector3 box = Named<PushBox>("PushBox").transform.position;
        Hold(KeyCode.RightArrow, 2.5f, 1);
        Assert.True(Named<PushBox>("PushBox").transform.position.x > box.x + 1);

        Vector3 stood = Rostam.transform.position;
        Driver.Wait(1);
        Assert.True(Vector3.Distance(stood, Rostam.transform.position) < 0.001f);
        Assert.NotEqual(CharacterStates.Run, Rostam.CharState);

        int daggers = Inventory.PlayerInventory.ItemCount[4];
        Hold(KeyCode.C, 0.5f, 1);
        Assert.Equal(daggers - 1, Inventory.PlayerInventory.ItemCount[4]);
    }

    [Fact]
    public void Beasts_AHitOneIsAlertedAlone_TakesAnAttackSlotWhenItClosesIn_AndGivesItBackWhenKilled()
    {
        Play(1);
        JungleBeastA[] beasts = Host.Objects.Select(o => o.GetComponent<JungleBeastA>()).Where(b => b != null).ToArray();
        Hit(beasts[0], 1);
        Driver.Wait(0.1f);
        Assert.Equal(new AIBase[] { beasts[0] }, Game.AlertedEnemies);
        Assert.False(beasts[1].Alert || beasts[2].Alert);
        Assert.Equal(0, Game.AttackingEnemyCount);

        Driver.Wait(5.5f);
        Assert.True(Vector3.Distance(beasts[0].transform.position, Rostam.transform.position) < 3);
        Assert.Equal(1, Game.AttackingEnemyCount);

        //rounds of attacks keep the one slot it took
        Driver.Wait(6);
        Assert.Equal(1, Game.AttackingEnemyCount);

        //one killed before it ever closed in has no slot to give back: the count stays at one
        Hit(beasts[1], 5);
        Driver.Wait(0.1f);
        Assert.Equal(new AIBase[] { beasts[0] }, Game.AlertedEnemies);
        Assert.Equal(1, Game.AttackingEnemyCount);

        Hit(beasts[0], 5);
        Assert.Empty(Game.AlertedEnemies);
        Assert.Equal(0, Game.AttackingEnemyCount);
    }

    //damage that takes a boss's life from just above half to just below it calls his reinforcements; seven more since his
    //last rest sends most of them to rest
    [Theory]
    [InlineData(2, 1, true)]
    [InlineData(3, 2, true)]
    [InlineData(4, 3, true)]
    [InlineData(5, 1, false)]
    [InlineData(6, 1, false)]
    [InlineData(7, 1, true)]
    public void Bosses_CallReinforcementsAsTheirLifeFallsPastHalf_AndRestAfterHeavyDamage(int level, int reinforcements, bool rests)
    {
        Play(level);
        AIBase boss = Host.Objects.Select(o => o.GetComponent<AIBase>()).Single(a => a != null && a.GetComponent<LifeBar>() is LifeBar bar && !(bar is SmallLifeBar));
        boss.damage.Damage = 11;
        int beasts = Count<JungleBeastA>();

        Hit(boss, 2);
        Assert.Equal(beasts + reinforcements, Count<JungleBeastA>());
        Assert.NotEqual(AIStates.alert_rest, boss.ai_state);
        Hit(boss, 5);
        Assert.Equal(rests, boss.ai_state == AIStates.alert_rest);
    }

    //Arjang's sword hits the hero beside a beast of his and spares the beast; with one spawn point, two reinforcements called
    //come as one
    [Fact]
    public void Arjang_SwordSparesHisOwnBeasts_AndNoMoreReinforcementsComeThanSpawnPoints()
    {
        Play(3);
        Arjang arjang = Find<Arjang>();
        JungleBeastA beast = Find<JungleBeastA>();
        Transform at = arjang.transform;
        beast.transform.position = at.position + at.forward + 0.6f * at.right;
        Rostam.transform.position = at.position + at.forward - 0.6f * at.right;
        float life = beast.damage.Damage;
        arjang.StartState(CharacterStates.AttackWpn1);
        Driver.Wait(0.4f);
        Assert.True(Rostam.damage.Damage < 10);
        Assert.Equal(life, beast.damage.Damage);

        arjang.EnmFactory.SpawnPoints = new[] { arjang.EnmFactory.SpawnPoints[0] };
        arjang.damage.Damage = 11;
        int beasts = Count<JungleBeastA>();
        Hit(arjang, 2);
        Assert.Equal(beasts + 1, Count<JungleBeastA>());
    }

    //a witch in a level with no points to teleport to stays where she is
    [Fact]
    public void Witch_WithNoPointToTeleportTo_StaysWhereSheIs()
    {
        Play(6);
        Witch witch = Find<Witch>();
        witch.MovePoints = new Transform[0];
        Vector3 at = witch.transform.position;
        Driver.Wait(6.5f);
        Assert.Equal(AIStates.alert_attack, witch.ai_state);
        Assert.True(Vector3.Distance(at, witch.transform.position) < 0.1f);
    }

    [Fact]
    public void Respawn_IsAtTheLastCheckpointPassed_WithFullLife()
    {
        Play(1);
        Assert.Equal(0, Game.LastCheckPointID);
        Hold(KeyCode.UpArrow, 1.5f);
        Assert.Equal(1, Game.LastCheckPointID);
        Hit(Rostam, 10);
        Driver.Wait(3.2f);
        Assert.True(Vector3.Distance(Named<SpawnPoint>("SpawnPoint1").transform.position, Rostam.transform.position) < 0.1f);
        Assert.Equal(10, Rostam.damage.Damage);
        Assert.Equal(GameStates.LevelStart, Game.gameState);
    }

    [Fact]
    public void FallArea_KillsTheHeroWithoutAHit_AndHeRespawnsAtTheStart()
    {
        Play(1);
        Hold(KeyCode.DownArrow, 0.75f);
        Hold(KeyCode.LeftArrow, 4.5f);
        Assert.Equal(GameStates.GameOver, Game.gameState);
        Assert.Equal(CharacterStates.Dead, Rostam.CharState);
        Assert.Equal(10, Rostam.damage.Damage);
        Driver.Wait(3.2f);
        Assert.Equal(GameStates.LevelStart, Game.gameState);
        Assert.True(Rostam.transform.position.magnitude < 0.1f);
    }

    [Fact]
    public void Death_InALevelThatResetsOnDeath_ReloadsTheLevelInsteadOfRespawning()
    {
        Play(4);
        Hit(Rostam, 20);
        Driver.Wait(2.9f);
        Assert.Equal(1, PrintedCount("scene loaded: Level4"));
        Driver.Wait(0.3f);
        Assert.Equal(2, PrintedCount("scene loaded: Level4"));
        Assert.Equal(GameStates.LevelStart, Game.gameState);
        Assert.Equal(10, Rostam.damage.Damage);
    }

    [Fact]
    public void Pickups_WaitASecondBeforeTheyAreTaken_ThenEachKindCountsInItsOwnSlot_AndGoldIsSavedAtOnce()
    {
        Play(1);
        Hold(KeyCode.RightArrow, 0.8f);
        Assert.True(Rostam.transform.position.x < 3);
        Assert.Equal(0, Inventory.PlayerInventory.Gold);

        Hold(KeyCode.RightArrow, 1.5f);
        Assert.Equal(new[] { 0, 1, 1, 1, 1 }, Inventory.PlayerInventory.ItemCount.Take(5));
        Assert.InRange(Inventory.PlayerInventory.Gold, 1, 5);
        Assert.Equal(Inventory.PlayerInventory.Gold, Saved("Gold"));
        Assert.Equal(0, Host.Objects.Count(o => o.GetComponent<Pickup>() != null && o.transform.position.z == 0));
    }

    //the end of level 6 of the free game keeps the player on level 6 until the levels pack is bought
    [Theory]
    [InlineData(false, 5, 0)]
    [InlineData(true, 6, 1)]
    public void FreeGame_StopsAdvancingAtLevel6_UnlessTheLevelsPackIsOwned(bool pack, int levelNum, int pregameMenus)
    {
        if (pack)
            Soomla.Store.StoreInventory.Balances["RostamPack_1"] = 1;
        Play(6);
        FollowTheGuideSheepToItsPathsEnd();
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(levelNum, Saved("LevelNum"));
        Assert.Equal(pregameMenus, Host.Objects.Count(o => o.GetComponent<PregameMenu>() != null));
    }

    //the guide sheep walks on along its path while the hero keeps close, and its path's end ends the level
    static void FollowTheGuideSheepToItsPathsEnd()
    {
        Hold(KeyCode.DownArrow, 2.2f);
        Hold(KeyCode.LeftArrow, 2.2f);
        GuideSheep sheep = Find<GuideSheep>();
        for (int i = 0; i < 30 && Application.loadedLevelName.StartsWith("Level"); i++)
        {
            Vector3 to = sheep.transform.position - Rostam.transform.position;
            Hold(Mathf.Abs(to.x) > Mathf.Abs(to.z) ? (to.x > 0 ? KeyCode.RightArrow : KeyCode.LeftArrow)
                : (to.z > 0 ? KeyCode.UpArrow : KeyCode.DownArrow), 0.2f, 0.3f);
        }
    }

    [Fact]
    public void Android_TheJoystickWalksAndTheFiveButtonsActAsTheKeys_WhichDoNothingThere()
    {
        Play(1);
        Application.platform = RuntimePlatform.Android; //as the host's --android start sets it
        Hold(KeyCode.RightArrow, 0.5f);
        Assert.True(Rostam.transform.position.magnitude < 0.1f);

        //a touch a little below the stick's centre turns the hero to the pot; E grabs it, and E again puts it down
        Driver.Touch(157, 613, 0.05f);
        Driver.Wait(0.5f);
        Driver.Touch(1216, 648, 0);
        Assert.True(Rostam.GrabObject);
        Driver.Touch(1216, 648, 0);
        Assert.False(Rostam.GrabObject);

        //to the right of the centre: the hero walks over the pickups into the box and pushes it
        Vector3 box = Named<PushBox>("PushBox").transform.position;
        Driver.Touch(307, 563, 4);
        Assert.Equal(1, Inventory.PlayerInventory.ItemCount[4]);
        Assert.True(Named<PushBox>("PushBox").transform.position.x > box.x + 1);

        Driver.Touch(704, 648, 0);
        Driver.Wait(0.1f);
        Assert.Equal(CharacterStates.Rise, Rostam.CharState);
        Driver.Wait(1.5f);
        Driver.Touch(832, 648, 0);
        Assert.Equal(CharacterStates.Attack, Rostam.CharState);
        Driver.Wait(0.5f);
        Driver.Touch(960, 648, 0);
        Assert.Equal(CharacterStates.AttackWpn1, Rostam.CharState);
        Driver.Wait(1);
        Driver.Touch(1088, 648, 0.5f);
        Driver.Wait(0.5f);
        Assert.Equal(0, Inventory.PlayerInventory.ItemCount[4]);

        Press("Pause");
        Assert.Equal(0, Time.timeScale);
    }
    [Fact]
    public void Sheep_GrazeWhileTheHeroIsAway_AndFleeWhenHeComesClose()
    {
        Play(1);
        Sheep sheep = Host.Objects.Select(o => o.GetComponent<Sheep>()).First(x => x != null && !(x is GuideSheep));
        Driver.Wait(1.5f);
        Assert.Equal(CharacterStates.Bored, sheep.CharState);

        //up a little, then left and up toward the two grazing sheep
        Hold(KeyCode.UpArrow, 0.5f);
        Hold(KeyCode.LeftArrow, 2.2f);
        float before = 0;
        for (int i = 0; i < 20 && sheep.ai_state != AIStates.alert_move_to_radius; i++)
        {
            before = Vector3.Distance(sheep.transform.position, Rostam.transform.position);
            Hold(sheep.transform.position.z > Rostam.transform.position.z + 1 ? KeyCode.UpArrow : KeyCode.LeftArrow, 0.2f);
        }
        Assert.Equal(AIStates.alert_move_to_radius, sheep.ai_state);
        Driver.Wait(0.5f);
        Assert.True(Vector3.Distance(sheep.transform.position, Rostam.transform.position) > before);
    }

    [Fact]
    public void Flame_BurnsTheHeroStandingInIt()
    {
        Play(1);
        Hold(KeyCode.UpArrow, 0.6f);
        Hold(KeyCode.LeftArrow, 1.5f);
        Hold(KeyCode.UpArrow, 0.9f);
        Assert.True(Rostam.damage.Damage < 9);
    }
}
