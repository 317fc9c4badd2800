/*
 * checks each menu scene by starting the game on a given save, pressing buttons by name and
 * reading the save, the shown texts and the lines the host printed. Every test opens with Start,
 * which can name a scene and save keys, and several reach the pregame menu through ToPregame
 * before shopping. Gold comes from the combat button at 5 gold a press, so tests press it as often
 * as a purchase needs. Ads, purchases and opened links leave nothing on screen, so they are
 * checked in the printed log.
 */
using Example;
using UnityEngine;
using Xunit;

//one short test for each thing the menus do, played as a player would
public class MenuTests : GameTest
{
    [Fact]
    public void Start_OpensTheMainMenuWithItsGold()
    {
        // with no arguments, Start opens the main menu on a save that shows 0 gold.
        Start();
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.NotNull(Find<MainMenu>());
        // ResetSave reads 0 afterwards, showing the first-start reset has run.
        Assert.Equal(0, Saved("ResetSave"));
        Assert.True(Shown("0"));
    }

    [Fact]
    public void MainMenu_ButtonsDoWhatTheySay()
    {
        Start();
        // each combat press pays 5 gold.
        Press("BtnCombat");
        Assert.Equal(5, Saved("Gold"));
        Assert.True(Shown("5"));

        //the banner opens the link of the image it shows
        string banner = Btn("BtnAds1").Image.name;
        Press("BtnAds1");
        string[] apps = { "AppOne", "AppTwo", "AppThree" };
        // the last character of the banner image's name, a digit 1 to 3, picks the expected app: a
        // name ending in 2 gives index 1, AppTwo. That link must have been opened exactly once.
        Assert.Single(Host.Printed, l => l.StartsWith("open url: http") && l.EndsWith(apps[banner[banner.Length - 1] - '1']));
        Press("BtnCmnt");
        Assert.Contains(Host.Printed, l => l.StartsWith("open url: bazaar://details"));

        Press("BtnChallenges");
        Assert.NotNull(Find<ChallengeMenu>());
        Assert.Null(Find<MainMenu>());
        Press("BtnBack");
        Press("BtnStore");
        Assert.NotNull(Find<StoreMenu>());
        Press("BtnBack");
        Press("BtnStory");
        Assert.NotNull(Find<LevelMenu>());
        Press("BtnBack");
        Press("BtnExit");
        // exit only asks the host to quit.
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void LevelSelect_OpensTheChosenLevelsPregameMenu()
    {
        Start("MainMenu", ("LastLevelNum", 5));
        Press("BtnStory");
        Assert.Equal("LevelImage1", Btn("Level1").Image.name);
        // pages hold four levels, so page 2 starts at 5 and its second button is level 6; with
        // LastLevelNum 5, level 6 is open and level 7 is locked.
        Press("BtnNext");
        Assert.Equal("6", Btn("Level2").Text);
        Assert.Equal("LevelImage6", Btn("Level2").Image.name);
        Assert.Equal("LockLevel", Btn("Level3").Image.name);
        Press("Level2");
        // level 6 is saved as LevelNum 5, counting from zero.
        Assert.Equal(5, Saved("LevelNum"));
        Assert.NotNull(Find<PregameMenu>());
        Assert.Null(Find<LevelMenu>());
    }

    [Fact]
    public void Pregame_StartsTheLevelsStory_AndBackLeaves()
    {
        Start();
        ToPregame();
        Press("BtnBack");
        Assert.NotNull(Find<LevelMenu>());
        Press("Level1");
        Press("BtnStart");
        Assert.Equal("StoryViewer", Application.loadedLevelName);
        // starting level 1 first shows the begin story.
        Assert.Equal("Story-Begin", PlayerPrefs.GetString("CurrentStory"));

        //run as a scene of its own, Back opens the main menu
        Driver.Run("load PreLevel");
        Press("BtnBack");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void Buy_PaysThePriceForAPieceOfMeat()
    {
        Start();
        // one press gives exactly the 5 gold the meat costs.
        Press("BtnCombat");
        ToPregame();
        Press("BtnBuy");
        Press("Weapon1");
        Assert.Equal("Meat", Btn("WeaponTitle").Text);
        Assert.Equal("5", Btn("Price").Text);
        Press("BtnBuy");
        Assert.Equal(0, Saved("Gold"));
        Assert.Equal(1, Saved("InvItemCount1"));
        Assert.Equal("1", Btn("Weapon1").Text);
    }

    [Fact]
    public void Sell_GivesTheWeaponsPrice()
    {
        Start();
        ToPregame();
        Press("BtnSell");
        Assert.Equal("Copper Sword", Btn("WeaponTitle").Text);
        // selling the copper sword pays 20 gold.
        Press("BtnSell");
        Assert.Equal(20, Saved("Gold"));
        Assert.Equal(0, Saved("Weapons0"));
        // once the sword is gone, the meat moves up to the first slot.
        Assert.Equal("Icon-Meat", Btn("Weapon1").Image.name);
        Press("BtnBack");
        Assert.True(Shown("20"));
    }

    [Fact]
    public void Upgrade_AScrollBuysTheFirstLevelOfATrack()
    {
        Start();
        // 15 gold, the price of one scroll.
        Press("BtnCombat", 3);
        ToPregame();
        Buy("Weapon3");
        Press("BtnUpgrade");
        Press("FistChain1");
        // the first level of a track costs 1 scroll.
        Assert.Equal("1", Btn("Price").Text);
        Press("BtnUpgrade");
        Assert.Equal(1, Saved("Upgrades1"));
        Assert.Equal(0, Saved("InvItemCount3"));
        Assert.Equal("UpgradeActive", Btn("FistChain1").Background.name);
    }

    [Fact]
    public void WeaponUpgrade_IronRaisesTheWeaponsLevel()
    {
        Start();
        // 10 gold, the price of one iron.
        Press("BtnCombat", 2);
        ToPregame();
        Buy("Weapon2");
        Press("BtnUpgradeWpn");
        Assert.Equal("Copper Sword", Btn("WeaponTitle").Text);
        Press("BtnUpgrade");
        Assert.Equal(1, Saved("WeaponsLevel0"));
        Assert.Equal(0, Saved("InvItemCount2"));
        // the bar's level is read through the LevelBar cast.
        Assert.Equal(1, ((LevelBar)Btn("Level")).Level);
        // with no iron left, the button is inactive.
        Assert.True(Btn("BtnUpgrade").InActive);
        Press("Resume");
        Assert.NotNull(Find<PregameMenu>());
    }

    [Fact]
    public void Challenges_ShowTheirCountsAgainstTheirMaximum()
    {
        Start();
        Press("BtnChallenges");
        Assert.Equal("Eat 5 pieces of meat", Btn("ChText1").Text);
        Assert.Equal("(0/5)", Btn("ChCount1").Text);
        // there is no reward button until the challenge is reached.
        Assert.Null(Btn("BtnReward1"));
        Press("BtnBack");
        Assert.NotNull(Find<MainMenu>());
    }

    [Fact]
    public void Store_AnUnpaidPackUnlocksNothing_AndTheVideoOfferCountsDown()
    {
        Start();
        Press("BtnStore");
        Press("BtnBuy1");
        // an unpaid purchase is logged as not made and writes no pack key.
        Assert.Single(Host.Printed, l => l.StartsWith("purchase asked for:") && l.Contains("RostamPack_1") && l.Contains("not made"));
        Assert.False(Btn("BtnBuy1").InActive);
        Assert.False(PlayerPrefs.HasKey("StorePacks0"));
        Assert.Equal(0, Saved("LastLevelNum"));
        Press("BtnBuy5");
        // after one view, the video offer's price reads 1.
        Assert.Equal("1", Btn("Price5").Text);
    }

    [Fact]
    public void Ad_PaysFiveGold()
    {
        Start();
        ToPregame();
        Press("BtnAdplay");
        Assert.Equal(1, PrintedCount("ad asked for: tapligh"));
        Assert.Equal(5, Saved("Gold"));
    }

    [Fact]
    public void Story_SlidesFadeInAndAreSkipped_ThenTheNextSceneLoads()
    {
        Start("StoryViewer", ("CurrentStory", "Story-End"));
        Assert.Null(Btn("BtnSkip"));
        Driver.Wait(1.3f);
        // after 1.3 s, slide 1 is fully faded in.
        Assert.Contains(GUI.Items, i => i.texture == "Story-End-1" && i.color.a == 1);
        Press("BtnSkip");
        Driver.Wait(2.6f);
        Assert.Contains(GUI.Items, i => i.texture == "Story-End-2");
        Press("BtnSkip");
        Driver.Wait(1.3f);
        Assert.Equal("StoryViewer", Application.loadedLevelName);
        Driver.Wait(3.1f);
        // after the last slide, the end story leads on to the credits.
        Assert.Equal("Credits", Application.loadedLevelName);
    }

    [Fact]
    public void Credits_ScrollAndOfferExitAfterThirtySeconds()
    {
        Start("Credits");
        float top = Find<CreditsMenu>().ButtonsList["Text"].transform.position.y;
        Driver.Wait(29.5f);
        Assert.Null(Btn("BtnExit"));
        // the text must have moved at least 2 units down from where it started.
        Assert.True(Find<CreditsMenu>().ButtonsList["Text"].transform.position.y < top - 2);
        Driver.Wait(1);
        Press("BtnExit");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void GameOver_ShowsLastAndBestLevel_AndExits()
    {
        Start("GameOver", ("LastLevel", 4), ("BestLevel", 9));
        // a tenth of a second for the saved levels to be drawn.
        Driver.Wait(0.1f);
        Assert.True(Shown("Level : 4"));
        Assert.True(Shown("Best Level : 9"));
        Press("BtnExit");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}
