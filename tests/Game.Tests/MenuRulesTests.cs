/*
 * Drives the menu scene through taps and simulated time, then checks what the panels, labels,
 * sprites and player record show. Each test builds a player with StartPlayer, changes its record
 * through the player's own methods, and then loads the scene so the screens read that record. Taps
 * press buttons. Engine.Step and Engine.Run advance frames or seconds, because panel switches,
 * callbacks and scene requests are only expected to take effect after time passes. Restart hands
 * back a player that later asserts must use, and every test ends by requiring Engine.Errors to be
 * empty.
 */
using System;
using UnityEngine;
using Xunit;
using static MenuScene;

/// <summary>The rules the menu's jobs (JOBS 5-15) rest on: the switch panel, the task screen, the
/// sign-in week, the daily attempts, the stage pages and the upgrade cap.</summary>
public class MenuRulesTests : GameTest
{
    /// <summary>
    /// The argument, usually StartPlayer(), is evaluated before Load runs, so the player exists
    /// when the scene loads. The same player is handed back so setup and load fit in one line.
    /// </summary>
    static Player LoadMenu(Player player)
    {
        Load();
        return player;
    }

    [Fact]
    public void SwitchingHidesTheMenuRunsTheWarehouseCallbacksOnceWhenDoneAndShowsTheMenuAgainOnTheWayBack()
    {
        Player player = LoadMenu(StartPlayer());
        MainUI_SwitchPanel switchpanel = Get("SwitchPanel").GetComponent<MainUI_SwitchPanel>();
        Assert.Equal("100", Text("Panel_Menu/Btn_car/HP/Label"));
        Assert.True(Shown("SwitchPanel/Menu/1") && Shown("SwitchPanel/Menu/11") && Shown("SwitchPanel/Menu/21"));

        int runs = 0;
        bool? sortflag = null;
        // The handlers are attached after the tap that starts the switch, yet runs is expected to
        // stay 0 through one Engine.Step. So the panel is expected to call del and del1 later, not
        // inside the tap.
        Engine.Tap(Get("Panel_Menu/Btn_car"));
        switchpanel.del += () => runs++;
        MainUI_SwitchPanel.SortInit carsortinit = switchpanel.del1;
        // This wraps del1 instead of replacing it: the earlier delegate is kept in carsortinit, so
        // the car list is still sorted while the flag it receives is recorded.
        switchpanel.del1 = flag => { sortflag = flag; carsortinit(flag); };
        Assert.False(Shown("Panel_Menu"));
        Assert.True(Shown("Panel_canku"));
        Assert.False(Shown("SwitchPanel/Menu/1") || Shown("SwitchPanel/Menu/11") || Shown("SwitchPanel/Menu/21"));
        Engine.Step();
        Assert.Equal(0, runs);
        Assert.Equal("cangku_car1", Get("Panel_canku/Btn_car").GetComponent<UIButton>().normalSprite);

        Engine.Run(0.5f);
        Assert.Equal(1, runs);
        // Assert.False on a bool? also fails on null, so this proves del1 was called and that it
        // was called with false.
        Assert.False(sortflag);
        Assert.Equal("cangku_car2", Get("Panel_canku/Btn_car").GetComponent<UIButton>().normalSprite);
        Assert.True(Shown("SwitchPanel/Canku/11"));

        // The list is dragged to y = 300 and 100 gold is added so Btn_up can upgrade the car. Back
        // must then snap the list to zero at once, before any time passes.
        Transform list = Get("Panel_canku/ItemList").transform;
        Vector3 dragged = new Vector3(0f, 300f, 0f);
        list.localPosition = dragged;
        player.goldAdd(100);
        Engine.Tap(Get("Panel_canku/Btn_up"));
        Engine.Tap(Get("biaoti/Btn_Back"));
        Assert.Equal(Vector3.zero, list.localPosition);
        Assert.True(Shown("Panel_Menu"));
        Assert.False(Shown("Panel_canku") || Shown("SwitchPanel/Canku/11"));
        Engine.Run(0.5f);
        // The menu shows the upgrade only after the half-second run: HP goes from 100 to 110 and
        // the LV1 marker appears.
        Assert.Equal("110", Text("Panel_Menu/Btn_car/HP/Label"));
        Assert.True(Shown("Panel_Menu/Btn_car/LV/LV1"));
        Assert.True(Shown("SwitchPanel/Menu/1") && Shown("SwitchPanel/Menu/11") && Shown("SwitchPanel/Menu/21"));
        Assert.Equal("Panel_Menu", Get("biaoti").GetComponent<MainUI_biaotiBtnClick>().curpanelname);

        Engine.Tap(Get("Panel_Menu/Btn_weapon"));
        // A second switch re-drags the list to check it is reset again. runs must stay 1, since
        // del is expected to fire only once, not on every switch.
        list.localPosition = dragged;
        Engine.Run(0.5f);
        Assert.Equal(1, runs);
        Assert.Equal(Vector3.zero, list.localPosition);
        Assert.Equal("cangku_weapon2", Get("Panel_canku/Btn_weapon").GetComponent<UIButton>().normalSprite);
        Assert.True(Shown("SwitchPanel/Canku/21"));
        Assert.False(Shown("SwitchPanel/Canku/11"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ADoneTaskPaysItsAwardOnceAndOnlyWhenDone()
    {
        Player player = StartPlayer();
        player.StoryModeltiaozhan_Add();
        player.UnlimitedModeltiaozhan_Add();
        // The record is seeded before the scene loads. From these two calls the task button's
        // badge is expected to count two tasks ready to claim.
        LoadMenu(player);
        Assert.Equal("2", Text("Panel_Menu/Btn_Task/title/Label"));

        Engine.Tap(Get("Panel_Menu/Btn_Task"));
        Engine.Run(0.3f);
        Assert.Equal("TaskPanel", Get("biaoti").GetComponent<MainUI_biaotiBtnClick>().curpanelname);
        Assert.Equal("Play 1 story run", Text("TaskPanel/Greenhand/item1/introduce"));
        Assert.True(Shown("TaskPanel/Greenhand/item1/Btn_Get"));
        Assert.Equal("0/1", Text("TaskPanel/Greenhand/item3/progress"));
        Assert.False(Shown("TaskPanel/Greenhand/item3/Btn_Get"));
        Assert.Equal("1/3", Text("TaskPanel/Day/item1/progress"));

        // The first claim pays 100 gold and drops the badge to 1. A task further down the same
        // list turns masked instead of claimable.
        Engine.Tap(Get("TaskPanel/Greenhand/item1/Btn_Get"));
        Assert.Equal(100, player.gold);
        Assert.Equal("100", Text("biaoti/gold"));
        Assert.Equal("1", Text("Panel_Menu/Btn_Task/title/Label"));
        Assert.True(Shown("TaskPanel/Greenhand/item4/mask"));
        Assert.False(Shown("TaskPanel/Greenhand/item4/Btn_Get"));

        // A second tap on the same path is expected to pay 10 zuanshi, the other finished task's
        // award. The badge then hides because nothing is left to claim.
        Engine.Tap(Get("TaskPanel/Greenhand/item1/Btn_Get"));
        Assert.Equal(10, player.zuanshi);
        Assert.False(Shown("Panel_Menu/Btn_Task/title"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheSeventhSignInDayUnlocksItsCharacterAndLaterDaysPayTheEighthDaysReward()
    {
        Player player = StartPlayer();
        player.GreenHandOperation(1);
        player.GreenHandOperation(6);
        Load();
        // Each pass claims the day shown and then moves on with Restart. player is reassigned
        // every time because the asserts below read gold and zuanshi from the returned object.
        for (int day = 1; day <= 6; day++)
        {
            Tap("CheckPanel/BG/Btn_Get");
            player = Restart(day);
        }
        // Six days of claims are expected to total 1000 gold and 15 zuanshi. Day seven's slot
        // still shows the off sprite and its equipment icon.
        Assert.Equal(new[] { 1000, 15 }, new[] { player.gold, player.zuanshi });
        Assert.Equal("QD-day7-off", Sprite("CheckPanel/BG/day7"));
        Assert.True(Shown("CheckPanel/BG/day7/equipico") && !Shown("CheckPanel/BG/day7/Sprite"));
        Assert.True(Shown("CheckPanel/BG/day1/mask") && Shown("CheckPanel/BG/day6/mask"));
        Tap("CheckPanel/BG/Btn_Get");
        Assert.True(player.EquipLockState(5));
        Assert.Equal("QD-day7-on", Sprite("CheckPanel/BG/day7"));

        // After day seven the day7 slot is reused for later days. It shows the new label and +500,
        // and its claim raises gold from 1000 to 1500.
        player = Restart(7);
        Assert.Equal("第8天", Text("CheckPanel/BG/day7/Label"));
        Assert.Equal("+500", Text("CheckPanel/BG/day7/numLabel"));
        Assert.False(Shown("CheckPanel/BG/day7/mask"));
        Tap("CheckPanel/BG/Btn_Get");
        Assert.Equal(1500, player.gold);
        Assert.True(Shown("CheckPanel/BG/day7/mask"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EndlessAndChallengeWaitForTheirStarsSpendADailyAttemptRefuseAtZeroAndRefillOnANewDay()
    {
        Player player = StartPlayer();
        Load();
        Tap("Panel_Menu/Btn_Start");
        // With a fresh record both modes are covered by masks, and the challenge mask reads 20.
        Assert.True(Shown("ModelSelect/Unlimited/Mask") && Shown("ModelSelect/Challenge/Mask"));
        Assert.Equal("20", Text("ModelSelect/Challenge/Mask/Label"));
        Assert.False(Shown("ModelSelect/Unlimited/Count"));

        // Tracks 1 to 7 each get guangkaireocrd(3). curtrackid is set before each call because the
        // call itself names no track.
        for (int t = 1; t <= 7; t++)
        {
            player.curtrackid = t;
            player.guangkaireocrd(3);
        }
        player.wujinmoshirecord(1234);
        // The scene is loaded again so the menu reads the new records.
        Load();
        Tap("Panel_Menu/Btn_Start");
        Engine.Tap(Get("ModelSelect/Unlimited"));
        Engine.Run(0.35f);
        Assert.True(Shown("Panel_ModelSelect/wujinmoshi") && !Shown("Panel_ModelSelect/StoryGuanka"));
        Assert.Equal("1234", Text("Panel_ModelSelect/wujinmoshi/Label"));
        Assert.Equal("xuanzheguankaN_wJJ", Sprite("Panel_ModelSelect/describe"));
        Tap("Panel_ModelSelect/Btn_Start");
        // Starting endless uses one attempt, from 10 to 9; the refill near the end shows 10 is the
        // daily amount. The scene request only appears after Engine.Step, and any of "1" to "4" is
        // accepted.
        Assert.Equal(9, player.UnlimitedModelHave);
        Engine.Step();
        Assert.Contains(Engine.RequestedScenes[0], new[] { "1", "2", "3", "4" });

        Load();
        Tap("Panel_Menu/Btn_Start");
        Assert.Equal("9", Text("ModelSelect/Unlimited/Count/curnum"));
        Engine.Tap(Get("ModelSelect/Challenge"));
        Engine.Run(0.35f);
        Assert.True(Shown("Panel_ModelSelect/tiaozhanmoshi") && !Shown("Panel_ModelSelect/wujinmoshi"));
        Tap("Panel_ModelSelect/Btn_Start");
        // Challenge goes from 3 to 2 attempts. Scene requests accumulate, so its scene is the
        // second entry.
        Assert.Equal(2, player.ChallengeModelHave);
        Engine.Step();
        Assert.Equal(player.CurSceneName, Engine.RequestedScenes[1]);

        // Two calls with 1 and nine calls with 2 match the 2 challenge and 9 endless attempts
        // left. Both counts are expected to read 0 afterwards.
        for (int i = 0; i < 11; i++) player.taozhancountuse(i < 2 ? 1 : 2);
        player.zuanshiAdd(10);
        Load();
        Tap("Panel_Menu/Btn_Start");
        Assert.Equal("0", Text("ModelSelect/Challenge/Count/curnum"));
        Assert.Equal("0", Text("ModelSelect/Unlimited/Count/curnum"));
        Engine.Tap(Get("ModelSelect/Challenge"));
        // At zero attempts, tapping a mode opens the buy panel for item type 5 at a price of 20
        // instead of starting it.
        Assert.Equal(5, player.curselectitemtype);
        Assert.Equal("20", Text("UseItemBuy/Btn_buy/Label"));
        Tap("UseItemBuy/Btn_close");
        Engine.Tap(Get("ModelSelect/Unlimited"));
        Assert.Equal(6, player.curselectitemtype);
        Engine.Run(0.35f);
        // Even after 0.35 seconds the stage panel stays hidden, because the refused tap must not
        // switch screens.
        Assert.True(Shown("UseItemBuy/item6") && Shown("ModelSelect") && !Shown("Panel_ModelSelect"));
        Tap("UseItemBuy/Btn_buy");
        Assert.Equal("1", Text("ModelSelect/Unlimited/Count/curnum"));
        // Buying spends all 10 zuanshi and gives exactly one endless attempt.
        Assert.Equal(new[] { 1, 0 }, new[] { player.UnlimitedModelHave, player.zuanshi });

        player = Restart(1);
        Tap("Panel_Menu/Btn_Start");
        // A new day sets the counts to 10 and 3 rather than adding to them: the bought attempt
        // does not make 11.
        Assert.Equal("10", Text("ModelSelect/Unlimited/Count/curnum"));
        Assert.Equal("3", Text("ModelSelect/Challenge/Count/curnum"));
        Assert.Equal(new[] { 10, 3 }, new[] { player.UnlimitedModelHave, player.ChallengeModelHave });
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void StagePagesMoveOneAtATimeWithinTheirBoundsAndALockedStageDoesNotStartNorTakeThePress()
    {
        Player player = StartPlayer();
        // One item1 is added so the test can check later that the refused start does not use it
        // up.
        player.UseItemAdd(1, 1);
        Load();
        Tap("Panel_Menu/Btn_Start");
        Engine.Tap(Get("ModelSelect/Story"));
        Engine.Run(0.35f);
        Transform rows = Get("Panel_ModelSelect/StoryGuanka/Guankas").transform;
        Tap("Panel_ModelSelect/Btn_Forward");
        Engine.Run(0.35f);
        // Forward on the first page must not move the rows past 0.
        Assert.Equal(0f, rows.localPosition.x);
        for (int i = 0; i < 6; i++) Tap("Panel_ModelSelect/Btn_Next");
        Engine.Run(0.35f);
        // Six Next taps stop at the sixth page, since pages are 548 wide: -5 × 548 = -2740. The
        // page marker dian6 is selected.
        Assert.Equal(-5 * 548f, rows.localPosition.x);
        Assert.Equal("xuanzheguankaN_XZ", Sprite("Panel_ModelSelect/dian6"));
        Tap("Panel_ModelSelect/Btn_Forward");
        Engine.Run(0.35f);
        // One Forward moves back exactly one page, to -4 × 548 = -2192. The selected marker moves
        // from dian6 to dian5.
        Assert.Equal(-4 * 548f, rows.localPosition.x);
        Assert.Equal("xuanzheguankaN_KX", Sprite("Panel_ModelSelect/dian6"));
        Assert.Equal("xuanzheguankaN_XZ", Sprite("Panel_ModelSelect/dian5"));

        Assert.True(Shown("Panel_ModelSelect/StoryGuanka/Guankas/guanka25/lock"));
        Tap("Panel_ModelSelect/StoryGuanka/Guankas/guanka25");
        // A locked stage still shows its description and score icon when pressed.
        Assert.Equal("xuanzheguankaN_3000", Sprite("Panel_ModelSelect/describe"));
        Assert.Equal("xuanzheguankaN_3000_3", Sprite("Panel_ModelSelect/describe/scoreico"));
        Tap("Panel_ModelSelect/Btn_Start");
        Engine.Step();
        Assert.Empty(Engine.RequestedScenes);
        // Start on a locked stage requests no scene, and item1 stays at 1.
        Assert.Equal(1, player.item1num);

        // The refused press is given back: Start on the open first stage loads it.
        for (int i = 0; i < 4; i++) Tap("Panel_ModelSelect/Btn_Forward");
        // The four Forward taps above step the rows from -4 × 548 back to 0, the page holding
        // guanka1.
        Tap("Panel_ModelSelect/StoryGuanka/Guankas/guanka1");
        Tap("Panel_ModelSelect/Btn_Start");
        Engine.Step();
        Assert.Equal(new[] { "GreenhandScene" }, Engine.RequestedScenes);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void UpgradingToTheLevelCapCountsTheItemAndTakesTheUpgradeAway()
    {
        Player player = StartPlayer();
        // 5500 gold is exactly what the ten upgrades are expected to cost, since gold ends at 0.
        player.goldAdd(5500);
        Load();
        Tap("Panel_Menu/Btn_car");
        Engine.Run(0.5f);
        for (int i = 0; i < 10; i++) Tap("Panel_canku/Btn_up");
        Assert.Equal(10, player.Playeritems_car[0].level);
        Assert.Equal(0, player.gold);
        // Each upgrade counts once in equipintensifycount. Reaching the cap also counts the item
        // once in equipcount_20.
        Assert.Equal(new[] { 10, 1 }, new[] { player.equipintensifycount, player.equipcount_20 });
        // HP rises 10 per level, as in the first test's 100 to 110, so level 10 gives 100 + 10 ×
        // 10 = 200.
        Assert.Equal("200", Text("Panel_canku/ItemList/item1/HP/Label"));
        Assert.True(Shown("Panel_canku/LevelMax"));
        // At the cap, both upgrade buttons are hidden and only the LevelMax marker remains.
        Assert.False(Shown("Panel_canku/Btn_up") || Shown("Panel_canku/Btn_upmax"));
        Assert.Empty(Engine.Errors);
    }
}
