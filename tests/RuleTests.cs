/*
 * guards the save rules behind the menus by starting from prepared saves and checking each key the
 * menus write, so a slip that costs gold, items or progress fails by name. The tests cover the
 * first-start reset, the test button and F1, prices and gold limits in the shops, the order and
 * cost of upgrades, challenge rewards, paid packs and ads. Paid packs are faked by setting Soomla
 * balances before a start, and a missing ad by an environment variable read at the time of the
 * request.
 */
using Example;
using UnityEngine;
using Xunit;

//the rules the menus rest on, where a slip would cost the player gold, items or progress
public class RuleTests : GameTest
{
    [Fact]
    public void FirstStart_ResetsTheSave_AndTheMenusNextSaveKeepsIt()
    {
        // with no ResetSave key this counts as a first start: the 50 gold, the steel sword and the
        // upgrades are wiped, leaving the copper sword and the 5 gold this press pays.
        Start("MainMenu", ("Gold", 50), ("Weapons2", 1), ("Upgrades0", 2));
        Press("BtnCombat");
        Assert.Equal(5, Saved("Gold"));
        Assert.Equal(1, Saved("Weapons0"));
        Assert.Equal(0, Saved("Weapons2"));
        Assert.Equal(0, Saved("Upgrades0"));
        Assert.Equal(0, Saved("CurrentWeapon"));
    }

    [Fact]
    public void TestButton_GivesTheTestInventoryAndLevel17_AndF1ResetsIt()
    {
        Start();
        Press("BtnTest");
        Assert.Equal(1, Saved("Weapons9"));
        Assert.Equal(5, Saved("InvItemCount2"));
        Assert.Equal(3, Saved("Upgrades3"));
        Assert.Equal(17, Saved("LastLevelNum"));
        // F1 brings the save back to its first-start state.
        Driver.Key(KeyCode.F1, 0);
        Assert.Equal(0, Saved("Weapons9"));
        Assert.Equal(1, Saved("Weapons0"));
        Assert.Equal(0, Saved("InvItemCount2"));
        Assert.Equal(0, Saved("Upgrades3"));
        Assert.Equal(0, Saved("LastLevelNum"));
    }

    [Fact]
    public void AfterAFinishedLevel_TheMainMenuOpensThePregameMenu()
    {
        // LevelEnded 1 sends the main menu straight to the pregame menu and clears the flag.
        Start("MainMenu", ("LevelEnded", 1), ("LevelNum", 2));
        Assert.NotNull(Find<PregameMenu>());
        Assert.Null(Find<MainMenu>());
        Assert.Equal(0, Saved("LevelEnded"));
    }

    //the saved game holds the copper sword, and a level's reward has put the iron sword, and it alone, in the store
    [Fact]
    public void Shops_TooLittleGoldBuysNothing_AndConsumablesStayListed()
    {
        Start("MainMenu", ("ResetSave", 0), ("Weapons0", 1), ("WeaponInStore1", 1));
        Press("BtnCombat");
        ToPregame();
        Press("BtnBuy");
        Press("Weapon1");
        Assert.Equal("Iron Sword", Btn("WeaponTitle").Text);
        // the iron sword costs more than 5 gold, so nothing is bought and the gold is unchanged.
        Press("BtnBuy");
        Assert.Equal(0, Saved("Weapons1"));
        Assert.Equal(5, Saved("Gold"));
        Press("Weapon2");
        // the first press buys the meat for all 5 gold; the second finds no gold, so only one
        // piece is bought.
        Press("BtnBuy", 2);
        Assert.Equal(1, Saved("InvItemCount1"));
        Assert.Equal(0, Saved("Gold"));
        Assert.Equal("Icon-Meat", Btn("Weapon2").Image.name);
        Press("BtnBack");

        Press("BtnSell");
        Press("Weapon2");
        // of two sells, only one piece exists to sell, paying the 5 back.
        Press("BtnSell", 2);
        Assert.Equal(0, Saved("InvItemCount1"));
        Assert.Equal(5, Saved("Gold"));
        // the meat stays listed, now with a count of 0.
        Assert.Equal("Icon-Meat", Btn("Weapon2").Image.name);
        Assert.Equal("0", Btn("Weapon2").Text);
    }

    [Theory]
    [InlineData(false, null)]
    [InlineData(true, "Icon-Helmet")]
    public void Buy_ListsArmourPartsOnlyWithTheArmourPack(bool paid, string fifthSlot)
    {
        // set before Start so billing reports the armour pack as owned.
        if (paid)
            Soomla.Store.StoreInventory.Balances["RostamPack_3"] = 1;
        Start();
        ToPregame();
        Press("BtnBuy");
        // Image?.name gives null when the slot has no image.
        Assert.Equal(fifthSlot, Btn("Weapon5").Image?.name);
    }

    [Fact]
    public void Upgrades_GoInOrder_AndEachLevelCostsItsNumberInScrolls()
    {
        Start();
        // 45 gold buys 3 scrolls at 15 each.
        Press("BtnCombat", 9);
        ToPregame();
        Buy("Weapon3", 3);
        Press("BtnUpgrade");
        // Health2 is inactive until Health1 is bought.
        Assert.True(Btn("Health2").InActive);
        // the track's first level is bought for 1 scroll, leaving 2.
        Press("BtnUpgrade");
        Assert.Equal(1, Saved("Upgrades0"));
        Assert.Equal(2, Saved("InvItemCount3"));
        Press("Health1");
        // buying Health1 again does nothing.
        Press("BtnUpgrade");
        Assert.Equal(1, Saved("Upgrades0"));
        Press("Health2");
        // level 2 costs 2 scrolls, so 1 plus 2 uses all 3.
        Assert.Equal("2", Btn("Price").Text);
        Press("BtnUpgrade");
        Assert.Equal(2, Saved("Upgrades0"));
        Assert.Equal(0, Saved("InvItemCount3"));
        Press("Health3");
        // Health3 would need 3 scrolls, and none are left.
        Press("BtnUpgrade");
        Assert.Equal(2, Saved("Upgrades0"));
    }

    [Fact]
    public void WeaponUpgrade_StopsAtLevel10()
    {
        Start();
        // 110 gold buys 11 iron at 10 each, one more than the 10 levels take, so one iron is left.
        Press("BtnCombat", 22);
        ToPregame();
        Buy("Weapon2", 11);
        Press("BtnUpgradeWpn");
        Press("BtnUpgrade", 11);
        Assert.Equal(10, Saved("WeaponsLevel0"));
        Assert.Equal(1, Saved("InvItemCount2"));
        Assert.True(Btn("BtnUpgrade").InActive);
    }

    [Fact]
    public void Challenges_AReachedOneIsChecked_AndItsRewardIsTakenOnce()
    {
        Start();
        // 100 gold, reaching challenge 4's target of 100.
        Press("BtnCombat", 20);
        Press("BtnChallenges");
        Assert.Equal("(100/100)", Btn("ChCount4").Text);
        Assert.True(Btn("ChCheck4").Selected);
        Assert.False(Btn("ChCheck1").Selected);
        Press("BtnReward4");
        // the reward adds 100 to the 100 held.
        Assert.Equal(200, Saved("Gold"));
        // the key counts from zero, so TookReward3 belongs to the fourth challenge.
        Assert.Equal(1, Saved("TookReward3"));
        // Click returns false because the reward button is gone.
        Assert.False(Driver.Click("BtnReward4"));
        Press("BtnBack");
        Press("BtnChallenges");
        Assert.Null(Btn("BtnReward4"));
        Assert.Equal(200, Saved("Gold"));
    }

    [Theory]
    [InlineData("BtnBuy2", "RostamPack_2", "EnableNewWeapons", "Weapons3")]
    [InlineData("BtnBuy3", "RostamPack_3", "EnableArmorParts", "ArmorParts0")]
    public void Packs_FlagsWaitWhileUnpaid_AndAreAppliedOncePaid(string button, string pack, string flag, string unlocked)
    {
        Start();
        Press("BtnStore");
        Press(button);
        Press("BtnBack");
        // while the pack is unpaid, only the flag is saved.
        Assert.Equal(1, Saved(flag));
        Assert.Equal(0, Saved(unlocked));

        //paid later: billing answers at the next start, and the next visit of the main menu applies the flag
        Soomla.Store.StoreInventory.Balances[pack] = 1;
        Driver.Run("load MainMenu");
        Press("BtnStore");
        Assert.True(Btn(button).InActive);
        Press("BtnBack");
        Assert.Equal(0, Saved(flag));
        Assert.Equal(1, Saved(unlocked));
    }

    [Fact]
    public void LevelSelect_WrapsOverFivePages_AndLockedLevelsDoNothing()
    {
        Start();
        Press("BtnStory");
        // going back from page 1 wraps round to page 5, which holds levels 17 and 18 and no third.
        Press("BtnPrevius");
        Assert.Equal("17", Btn("Level1").Text);
        Assert.Equal("18", Btn("Level2").Text);
        Assert.Null(Btn("Level3"));
        Assert.Equal("LockLevel", Btn("Level1").Image.name);
        Press("Level1");
        Assert.NotNull(Find<LevelMenu>());
        Assert.Null(Find<PregameMenu>());
        Press("BtnNext");
        Assert.Equal("1", Btn("Level1").Text);
        // five pages of four cover the 18 levels, so five presses of Next come round to page 1.
        Press("BtnNext", 5);
        Assert.Equal("1", Btn("Level1").Text);
    }

    [Fact]
    public void StoreVideo_TheThirdCountedViewPays50_ThenTheOfferIsInactive()
    {
        Start();
        Press("BtnStore");
        // the first two counted views pay nothing.
        Press("BtnBuy5", 2);
        Assert.Equal(0, Saved("Gold"));
        Press("BtnBuy5");
        Assert.Equal(50, Saved("Gold"));
        Assert.True(Btn("BtnBuy5").InActive);
        // the offer is spent: no further gold, though the ad is still asked for.
        Press("BtnBuy5");
        Assert.Equal(50, Saved("Gold"));
        Assert.Equal(3, PrintedCount("ad asked for: tapligh"));
    }

    [Fact]
    public void Ad_WithNoTaplighAdReady_ShowsMagnetAndPays()
    {
        // tapligh reports no ad ready, so the magnet interstitial is asked for instead.
        System.Environment.SetEnvironmentVariable("TAPLIGH_RESULT", "NO_AD_READY");
        Start();
        Press("BtnAdplay");
        Assert.Equal(1, PrintedCount("ad asked for: magnet interstitial"));
        Assert.Equal(5, Saved("Gold"));
    }

    [Fact]
    public void Ad_RewardKeepsAPurchaseMadeInTheSameScene()
    {
        Start();
        Press("BtnCombat");
        ToPregame();
        Press("BtnBuy");
        // Weapon5 on this buy list is the meat.
        Press("Weapon5");
        Press("BtnBuy");
        // the ad's 5 gold is saved without undoing the purchase: one meat kept and 0 plus 5 gold.
        Press("BtnAdplay");
        Assert.Equal(1, Saved("InvItemCount1"));
        Assert.Equal(5, Saved("Gold"));
    }

    [Fact]
    public void Sell_AnArmourPartSellsWithNoGoldInHand()
    {
        Soomla.Store.StoreInventory.Balances["RostamPack_3"] = 1;
        Start();
        // 60 gold buys the helmet, leaving none in hand.
        Press("BtnCombat", 12);
        ToPregame();
        Buy("Weapon5");
        Press("BtnSell");
        // on the sell list the helmet is slot 6, and selling it pays back the full 60.
        Press("Weapon6");
        Assert.Equal("Helmet", Btn("WeaponTitle").Text);
        Press("BtnSell");
        Assert.Equal(0, Saved("ArmorParts0"));
        Assert.Equal(60, Saved("Gold"));
    }
}
