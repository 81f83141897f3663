/*
 * Drives the main menu the way a player would and checks what each job changes. Each test starts
 * the persistent player with StartPlayer, loads MainUI through MenuScene, taps objects by path and
 * advances game time with Engine.Run or Engine.Step so tweens and deferred work finish. Results
 * are read from shown flags, labels and sprites, from the live player and from the record through
 * Saved. Device.paid decides whether a pack order succeeds, Engine.RequestedScenes lists the
 * scenes asked for, and every test ends by requiring Engine.Errors to be empty.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static MenuScene;

/// <summary>JOBS 5-15: each main menu job from the button a player presses to what it changes.</summary>
public class MenuTests : GameTest
{
    static GameData Saved()
    {
        // Load runs before gameData is read, so asserts check the record after a fresh Load, not
        // just the live player fields.
        GameDataMange record = Player.GetInstance().GetComponent<GameDataMange>();
        record.Load();
        return record.gameData;
    }

    static MainUI_biaotiBtnClick Biaoti() { return Get("biaoti").GetComponent<MainUI_biaotiBtnClick>(); }

    [Fact]
    public void MenuShowsTheEquippedSetAndTheTaskBadgeAndEachButtonOpensItsPanel()
    {
        // The player must exist before Load, since MainUI's scripts use the persistent player from
        // the start scene.
        Player player = StartPlayer();
        Load();
        // A new player starts with set 1: character 1, car 11 with HP 100, weapon 21 with hurt 10,
        // all at level 0 so no pip shows.
        Assert.Equal("chaoren1_name", Sprite("Panel_Menu/Btn_chaoren/name"));
        Assert.Equal("skill1", Sprite("Panel_Menu/Btn_chaoren/skill/Sprite"));
        Assert.Equal("car11_name", Sprite("Panel_Menu/Btn_car/name"));
        Assert.Equal("100", Text("Panel_Menu/Btn_car/HP/Label"));
        Assert.Equal("10", Text("Panel_Menu/Btn_weapon/hurt/Label"));
        Assert.False(Shown("Panel_Menu/Btn_weapon/LV/LV1"));
        Assert.True(Shown("SwitchPanel/Menu/1") && Shown("SwitchPanel/Menu/11") && Shown("SwitchPanel/Menu/21"));
        Assert.False(Shown("SwitchPanel/Menu/2") || Shown("SwitchPanel/Menu/12"));
        // No task reward is waiting yet, so the badge is hidden.
        Assert.False(Shown("Panel_Menu/Btn_Task/title"));

        // A story run recorded after the menu is built only shows as 1 on the badge once the menu
        // comes back from the warehouse.
        player.StoryModeltiaozhan_Add();
        Tap("Panel_Menu/Btn_CanKu");
        Engine.Run(0.5f);
        Assert.True(Shown("Panel_canku"));
        Assert.False(Shown("Panel_Menu"));
        Tap("biaoti/Btn_Back");
        Engine.Run(0.5f);
        Assert.Equal("1", Text("Panel_Menu/Btn_Task/title/Label"));

        Tap("Panel_Menu/Btn_Task");
        Assert.True(Shown("TaskPanel"));
        Tap("biaoti/Btn_Back");
        // 0.35 seconds outlasts the 0.3-second closing scale, so each panel has finished closing
        // before the next is opened.
        Engine.Run(0.35f);
        Tap("Panel_Menu/Btn_Check");
        Assert.True(Shown("CheckPanel"));
        Tap("biaoti/Btn_Back");
        Engine.Run(0.35f);
        Assert.False(Shown("CheckPanel"));
        Tap("Panel_Menu/Btn_Shop");
        // The shop opens on its gem page, item1.
        Assert.True(Shown("ShopPanel") && Shown("ShopPanel/item1"));
        Tap("ShopPanel/Btn_Close");
        Engine.Run(0.35f);
        Assert.False(Shown("ShopPanel"));
        Tap("Panel_Menu/Btn_Start");
        Assert.True(Shown("ModelSelect"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TitleBarBackClosesEachPanelOrLeavesForStartUIAndItsCountersAnimateAddAndRefuse()
    {
        Player player = StartPlayer();
        Load();
        // Back on the bare menu leaves MainUI: the loading panel shows at once and StartUI is
        // requested on the next step.
        Tap("biaoti/Btn_Back");
        Assert.True(Shown("LoadingPanel"));
        Engine.Step();
        Assert.Equal(new[] { "StartUI" }, Engine.RequestedScenes);
        // Loading again gives a fresh scene, while RequestedScenes keeps what was asked before.
        Load();
        MainUI_biaotiBtnClick biaoti = Biaoti();
        // A true flag adds: 150 gold goes to the player, the label and a +150 tip.
        Assert.True(biaoti.goldUpdate(150, true));
        Assert.Equal(150, player.gold);
        Assert.Equal("150", Text("biaoti/gold"));
        Assert.Equal("+150", Text("biaoti/goldtip"));
        Engine.Run(0.5f);
        // Half a second into the one-second tween the tip is between its start and 104.
        float y = Get("biaoti/goldtip").transform.localPosition.y;
        Assert.True(y > 0f && y < 104f);
        // At 1.1 seconds the tween is done: the tip rests at y 104 with alpha 0.
        Engine.Run(0.6f);
        Assert.Equal(104f, Get("biaoti/goldtip").transform.localPosition.y);
        Assert.Equal(0f, Get("biaoti/goldtip").GetComponent<UILabel>().alpha);
        // A false flag spends: 151 gold with 150 held and 1 gem with none are refused, returning
        // false and leaving counts, save and tip unchanged.
        Assert.False(biaoti.goldUpdate(151, false));
        Assert.False(biaoti.zuanshiupdate(1, false));
        Assert.Equal(150, player.gold);
        Assert.Equal(150, Saved().gold);
        Assert.Equal("+150", Text("biaoti/goldtip"));

        Tap("Panel_Menu/Btn_CanKu");
        Engine.Run(0.5f);
        // Back from the warehouse shows the menu at once; the half second after lets the slide
        // back finish.
        Tap("biaoti/Btn_Back");
        Assert.True(Shown("Panel_Menu") && !Shown("Panel_canku"));
        Engine.Run(0.5f);
        Tap("Panel_Menu/Btn_Start");
        // The Story card is tapped with Engine.Tap directly; its tween needs the 0.35 seconds
        // before the stage panel shows.
        Engine.Tap(Get("ModelSelect/Story"));
        Engine.Run(0.35f);
        Assert.True(Shown("Panel_ModelSelect") && !Shown("Panel_Menu"));
        Tap("biaoti/Btn_Back");
        Assert.True(Shown("Panel_Menu") && !Shown("Panel_ModelSelect"));
        Tap("Panel_Menu/Btn_Task");
        Tap("biaoti/Btn_Back");
        Engine.Run(0.35f);
        Assert.False(Shown("TaskPanel"));

        chongzhipanel topup = Get("chongzhipanel").GetComponent<chongzhipanel>();
        // init with a group name shows that group's three offers only.
        topup.init("gold");
        Assert.True(Shown("chongzhipanel/gold1") && Shown("chongzhipanel/gold3"));
        Assert.False(Shown("chongzhipanel/zuanshi1"));
        // Back hides the top-up panel and its offers, so the next init starts with nothing shown.
        Tap("biaoti/Btn_Back");
        Assert.False(Shown("chongzhipanel") || Shown("chongzhipanel/gold1"));
        topup.init("zuanshi");
        Assert.True(Shown("chongzhipanel/zuanshi1") && !Shown("chongzhipanel/gold1"));
        Tap("biaoti/Btn_Back");

        // The gem counter opens the shop on item1, the gold counter on item2.
        Tap("biaoti/Btn_zuanshi");
        Assert.True(Shown("ShopPanel/item1") && !Shown("ShopPanel/item2"));
        Tap("biaoti/Btn_gold");
        Assert.True(Shown("ShopPanel/item2") && !Shown("ShopPanel/item1"));
        Tap("biaoti/Btn_Set");
        Assert.True(Shown("SetPanel"));
        Tap("SetPanel/Btn_close");
        Engine.Run(0.35f);
        // Back from mode select closes it after its tween instead of leaving MainUI.
        Tap("Panel_Menu/Btn_Start");
        Engine.Run(0.5f);
        Tap("biaoti/Btn_Back");
        Engine.Run(0.35f);
        Assert.False(Shown("ModelSelect"));

        // With nothing open, Back leaves for StartUI again, the second request in the list.
        Tap("biaoti/Btn_Back");
        Engine.Step();
        Assert.Equal(new[] { "StartUI", "StartUI" }, Engine.RequestedScenes);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WarehouseSortsEquipsUnlocksForItsMoneyAndUpgradesToTheCap()
    {
        Player player = StartPlayer();
        Load();
        Tap("Panel_Menu/Btn_CanKu");
        Engine.Run(0.5f);
        // The character list puts id 1 first and every other character locked.
        Assert.Equal(1, player.Playeritems_chaoren[0].id);
        Assert.True(player.Playeritems_chaoren.Skip(1).All(i => !i.unlock));
        Assert.Equal("chaoren1_name", Sprite("Panel_canku/ItemList/item1/itemname"));
        Assert.True(Shown("Panel_canku/ItemList/item1/equipico") && !Shown("Panel_canku/ItemList/item1/lockico"));
        Assert.True(Shown("Panel_canku/ItemList/item2/lockico"));

        // GetPointByIDInPlayeritems gives the 0-based place of character 2; the slot name is one
        // more, so place 1 means item2.
        string slot2 = "Panel_canku/ItemList/item" + (player.GetPointByIDInPlayeritems(2, "chaoren") + 1);
        Tap(slot2);
        Assert.True(Shown("SwitchPanel/Canku/2"));
        // Character 2 costs 1,000 gold.
        Assert.Equal("1,000", Text("Panel_canku/Btn_unlock/Label"));
        Assert.Equal("jinbidanwei", Sprite("Panel_canku/Btn_unlock/Sprite"));
        // With no gold, unlocking opens the shop's supply page and leaves character 2 locked.
        Tap("Panel_canku/Btn_unlock");
        Assert.True(Shown("ShopPanel/item2"));
        Assert.False(player.EquipLockState(2));
        Tap("ShopPanel/Btn_Close");
        Engine.Run(0.35f);

        // 1450 gold minus the 1000 price leaves 450.
        Biaoti().goldUpdate(1450, true);
        Tap("Panel_canku/Btn_unlock");
        Assert.Equal(450, player.gold);
        Assert.True(player.EquipLockState(2));
        Assert.False(Shown(slot2 + "/lockico"));
        // Equipping moves the equip icon to the new slot and saves chaorenid.
        Tap("Panel_canku/Btn_equip");
        Assert.Equal(2, player.chaorenid);
        Assert.Equal(2, Saved().chaorenid);
        Assert.True(Shown(slot2 + "/equipico") && !Shown("Panel_canku/ItemList/item1/equipico"));

        // Level 0 to 1 costs 150, leaving 300; the next level then shows 300.
        Assert.Equal("150", Text("Panel_canku/Btn_up/Label"));
        Tap("Panel_canku/Btn_up");
        Assert.Equal(300, player.gold);
        Assert.Equal(1, player.Playeritems_chaoren[player.GetPointByIDInPlayeritems(2, "chaoren")].level);
        Assert.True(Shown(slot2 + "/LV/LV1") && !Shown(slot2 + "/LV/LV2"));
        Assert.Equal("300", Text("Panel_canku/Btn_up/Label"));
        // One upgrade counts toward the upgrade task, which brings the badge to 1.
        Assert.Equal(1, Saved().equipintensifycount);
        Assert.Equal("1", Text("Panel_Menu/Btn_Task/title/Label"));

        // Upgrade-to-max opens pack 11; unpaid, the level stays 1.
        Tap("Panel_canku/Btn_upmax");
        Tap("LiBaoPanel/libao11/Btn_buy");
        Assert.Equal(1, player.Playeritems_chaoren[player.GetPointByIDInPlayeritems(2, "chaoren")].level);
        // Paid, the item reaches level 10, equipcount_20 counts it, LevelMax shows and both
        // upgrade buttons hide.
        Device.paid = true;
        Tap("LiBaoPanel/libao11/Btn_buy");
        Assert.Equal(10, Saved().Playeritems_chaoren[player.GetPointByIDInPlayeritems(2, "chaoren")].level);
        Assert.Equal(1, player.equipcount_20);
        Assert.True(Shown("Panel_canku/LevelMax"));
        Assert.False(Shown("Panel_canku/Btn_up") || Shown("Panel_canku/Btn_upmax"));

        string slot4 = "Panel_canku/ItemList/item" + (player.GetPointByIDInPlayeritems(4, "chaoren") + 1);
        Tap(slot4);
        // Character 4 costs 50 gems; with none, unlocking opens the gem page, item1.
        Assert.Equal("zhuangshidanwei", Sprite("Panel_canku/Btn_unlock/Sprite"));
        Assert.Equal("50", Text("Panel_canku/Btn_unlock/Label"));
        Tap("Panel_canku/Btn_unlock");
        Assert.True(Shown("ShopPanel/item1") && !Shown("ShopPanel/item2"));
        Assert.False(player.EquipLockState(4));

        // The next tab highlights its first slot, and the buttons act on that one.
        Tap("Panel_canku/Btn_car");
        // The car tab masks its first slot, and upgrading car 11 from level 0 costs 100, leaving
        // 200.
        Assert.True(Shown("Panel_canku/ItemList/item1/mask"));
        Assert.Equal("100", Text("Panel_canku/Btn_up/Label"));
        Tap("Panel_canku/Btn_up");
        Assert.Equal(200, player.gold);
        Assert.Equal(1, player.Playeritems_car[0].level);
        // Reopening the character tab resorts the list: equipped 2 first, then unlocked 1, then
        // the locked ones.
        Tap("Panel_canku/Btn_chaoren");
        Assert.Equal(new[] { 2, 1 }, player.Playeritems_chaoren.Take(2).Select(i => i.id));
        Assert.True(player.Playeritems_chaoren.Skip(2).All(i => !i.unlock));
        Assert.True(Shown("Panel_canku/ItemList/item1/equipico") && !Shown("Panel_canku/ItemList/item2/lockico"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ShopPagesSwapTheirTabsShowBoughtBundlesAndEachBuyButtonOpensItsPack()
    {
        Player player = StartPlayer();
        // Pack 2 is bought before the scene loads.
        player.LibaoBuy(2);
        Load();
        Tap("Panel_Menu/Btn_Shop");
        // The gem tab is open on entry, so its sprite ends in 2.
        Assert.Equal("shop_zuanshi2", ButtonSprite("ShopPanel/Btn_zuanshi"));
        // Each entry is a tab button, its page and the packs its offers open; the limited page
        // lists only packs 1 and 3 because pack 2 is bought.
        var pages = new[] { Tuple.Create("Btn_zuanshi", "item1", new[] { 8, 9, 10 }), Tuple.Create("Btn_canbaoge", "item2", new[] { 12, 13, 14 }),
            Tuple.Create("Btn_xianshi", "item3", new[] { 1, 3 }) };
        foreach (var page in pages)
        {
            Tap("ShopPanel/" + page.Item1);
            Assert.EndsWith("2", ButtonSprite("ShopPanel/" + page.Item1));
            // Exactly one page shows after each tab tap.
            Assert.Single(pages, p => Shown("ShopPanel/" + p.Item2));
            Assert.True(Shown("ShopPanel/" + page.Item2));
            foreach (int pack in page.Item3)
            {
                // Limited offers are named libao4 to libao6 but open packs 1 to 3, so pack 1 is
                // found as libao4.
                string offer = "ShopPanel/" + page.Item2 + "/libao" + (page.Item2 == "item3" ? pack + 3 : pack);
                if (pack == 1) Assert.True(Shown(offer + "/Btn_buy") && !Shown(offer + "/buyedLabel"));
                Tap(offer + "/Btn_buy");
                Assert.True(Shown("LiBaoPanel/libao" + pack));
                Tap("LiBaoPanel/libao" + pack + "/Btn_close");
                Engine.Run(0.35f);
                Assert.False(Shown("LiBaoPanel/libao" + pack));
            }
        }
        // The limited tab was opened last, so the gem tab is back to its 1 sprite.
        Assert.Equal("shop_zuanshi1", ButtonSprite("ShopPanel/Btn_zuanshi"));
        // The bought pack's offer shows its label in place of the buy button.
        Assert.True(Shown("ShopPanel/item3/libao5/buyedLabel") && !Shown("ShopPanel/item3/libao5/Btn_buy"));
        // Calling the buy handler of a bought pack directly still opens nothing.
        Get("ShopPanel").GetComponent<ShopPanel>().Xianshi2Buy();
        Assert.False(Shown("LiBaoPanel/libao2"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void GiftPackOpensAndClosesWithItsTweenGrantsNothingUnpaidAndItsRewardsWhenPaid()
    {
        Player player = StartPlayer();
        Load();
        Tap("Panel_Menu/Btn_Shop");
        Tap("ShopPanel/Btn_xianshi");
        Tap("ShopPanel/item3/libao4/Btn_buy");
        // One step in, the pack has barely grown from zero; after 0.35 seconds it is full size.
        Engine.Step();
        Assert.True(Get("LiBaoPanel/libao1").transform.localScale.x < 0.1f);
        Engine.Run(0.35f);
        Assert.Equal(Vector3.one, Get("LiBaoPanel/libao1").transform.localScale);
        // Unpaid, order 001 goes to the device, but the pack stays open and grants nothing.
        Tap("LiBaoPanel/libao1/Btn_buy");
        Assert.Equal(new[] { "001" }, Device.orders);
        Assert.True(Shown("LiBaoPanel/libao1"));
        Assert.Equal(0, player.gold + player.zuanshi);
        Assert.False(player.libao1Buy);
        Tap("LiBaoPanel/libao1/Btn_close");
        Engine.Run(0.35f);
        Assert.False(Shown("LiBaoPanel/libao1"));

        // Paid, pack 1 grants 1000 gold and 10 gems, closes, and its offer shows as bought.
        Device.paid = true;
        Tap("ShopPanel/item3/libao4/Btn_buy");
        Tap("LiBaoPanel/libao1/Btn_buy");
        Assert.Equal(1000, player.gold);
        Assert.Equal("10", Text("biaoti/zuanshi"));
        Engine.Run(0.35f);
        Assert.False(Shown("LiBaoPanel/libao1"));
        Assert.True(Shown("ShopPanel/item3/libao4/buyedLabel"));
        // Packs 2 and 3 bring gold to 41000, gems to 80 and items 3 and 4 to three each, all
        // saved.
        Tap("ShopPanel/item3/libao5/Btn_buy");
        Tap("LiBaoPanel/libao2/Btn_buy");
        Tap("ShopPanel/item3/libao6/Btn_buy");
        Engine.Run(0.35f);
        Tap("LiBaoPanel/libao3/Btn_buy");
        Assert.Equal(41000, player.gold);
        Assert.Equal(80, player.zuanshi);
        GameData saved = Saved();
        Assert.True(saved.libao1Buy && saved.libao2buy && saved.libao3buy);
        Assert.Equal(new[] { 3, 3 }, new[] { saved.item3num, saved.item4num });
        Assert.Equal("41,000", Text("biaoti/gold"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SignInOpensOnANewDayPaysTheDayOnceAndRestartsTheStreakAfterAGap()
    {
        Player player = StartPlayer();
        // Two beginner-guide steps are recorded before Load.
        player.GreenHandOperation(1);
        player.GreenHandOperation(6);
        Load();
        // On a new day the sign-in opens by itself and becomes the title bar's current panel, so
        // Back closes it.
        Assert.True(Shown("CheckPanel"));
        Assert.Equal("CheckPanel", Biaoti().curpanelname);
        // Day 1 pays 100 gold and day 3 gems; today's icon uses -off and the other days -on.
        Assert.Equal("+100", Text("CheckPanel/BG/day1/numLabel"));
        Assert.Equal("jinbibit", Sprite("CheckPanel/BG/day1/awardkind"));
        Assert.Equal("zhuanshibit", Sprite("CheckPanel/BG/day3/awardkind"));
        Assert.Equal("QD-day1-off", Sprite("CheckPanel/BG/day1/dayico"));
        Assert.Equal("QD-day2-on", Sprite("CheckPanel/BG/day2/dayico"));
        // The second claim the same day pays nothing: gold stays 100.
        Tap("CheckPanel/BG/Btn_Get");
        Tap("CheckPanel/BG/Btn_Get");
        Assert.Equal(100, player.gold);
        Assert.True(Shown("CheckPanel/BG/day1/mask"));
        Assert.Equal("qiandao_lingqu1", ButtonSprite("CheckPanel/BG/Btn_Get"));
        GameData saved = Saved();
        // CurDay becomes 2, the next day to pay, and lastday today's day of the month.
        Assert.Equal(new[] { 2, DateTime.Now.Day }, new[] { saved.CurDay, saved.lastday });
        Assert.True(saved.CheckAwardGet);

        // Closed and opened again the same day, today's slot keeps its own day's icon.
        Tap("biaoti/Btn_Back");
        Engine.Run(0.35f);
        Tap("Panel_Menu/Btn_Check");
        Assert.Equal("QD-day1-off", Sprite("CheckPanel/BG/day1/dayico"));

        // Restart(0) stays on the same day: no automatic sign-in, and the menu is the current
        // panel.
        Restart(0);
        Assert.False(Shown("CheckPanel"));
        Assert.Equal("Panel_Menu", Biaoti().curpanelname);

        // Restart(1) is the next day: day 2 is today's, day 1 stays masked and the claim adds 200,
        // making 300.
        player = Restart(1);
        Assert.True(Shown("CheckPanel"));
        Assert.Equal("QD-day2-off", Sprite("CheckPanel/BG/day2/dayico"));
        Assert.True(Shown("CheckPanel/BG/day1/mask"));
        Tap("CheckPanel/BG/Btn_Get");
        Assert.Equal(300, player.gold);
        // The third day in a row pays 5 gems.
        player = Restart(2);
        Assert.Equal("QD-day3-off", Sprite("CheckPanel/BG/day3/dayico"));
        Tap("CheckPanel/BG/Btn_Get");
        Assert.Equal(5, player.zuanshi);

        // Restart(4) after Restart(2) skips a day, so the streak restarts at day 1 with its mask
        // cleared, paying 100 for 400 in all and saving CurDay 2 and the new day.
        player = Restart(4);
        Assert.Equal("QD-day1-off", Sprite("CheckPanel/BG/day1/dayico"));
        Assert.False(Shown("CheckPanel/BG/day1/mask"));
        Tap("CheckPanel/BG/Btn_Get");
        Assert.Equal(400, player.gold);
        Assert.Equal(2, Saved().CurDay);
        Assert.Equal(DateTime.Now.AddDays(4).Day, Saved().lastday);
        Tap("biaoti/Btn_Back");
        Engine.Run(0.35f);
        Assert.False(Shown("CheckPanel"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TasksShowProgressPayOnceOpenTheNextAchievementAndANewDayClearsTheDailyOnes()
    {
        Player player = StartPlayer();
        // Five story runs make three rewards ready before Load.
        for (int i = 0; i < 5; i++) player.StoryModeltiaozhan_Add();
        Load();
        Assert.Equal("3", Text("Panel_Menu/Btn_Task/title/Label"));
        Tap("Panel_Menu/Btn_Task");
        // The first achievement is complete at 5/5; claiming pays 300 and replaces it with the
        // 20-run goal at 5/20, whose button stays hidden.
        Assert.Equal("Play 5 story runs", Text("TaskPanel/Achievement/item1/introduce"));
        Assert.Equal("5/5", Text("TaskPanel/Achievement/item1/progress"));
        Tap("TaskPanel/Achievement/item1/Btn_Get");
        Assert.Equal(300, player.gold);
        Assert.Equal("Play 20 story runs", Text("TaskPanel/Achievement/item1/introduce"));
        Assert.Equal("5/20", Text("TaskPanel/Achievement/item1/progress"));
        Assert.False(Shown("TaskPanel/Achievement/item1/Btn_Get"));

        // Claiming the finished daily task adds 200, making 500; the claimed task moves to the
        // last daily slot, masked, and the badge drops to 1.
        Assert.Equal("3/3", Text("TaskPanel/Day/item1/progress"));
        Tap("TaskPanel/Day/item1/Btn_Get");
        Assert.False(Shown("TaskPanel/Day/item3/Btn_Get"));
        Assert.Equal(500, player.gold);
        Assert.Equal("Play 3 story runs today", Text("TaskPanel/Day/item3/introduce"));
        Assert.True(Shown("TaskPanel/Day/item3/mask"));
        Assert.Equal("1", Text("Panel_Menu/Btn_Task/title/Label"));

        // Restart(0) keeps the claimed daily task masked at 3/3.
        Restart(0);
        Tap("Panel_Menu/Btn_Task");
        Assert.True(Shown("TaskPanel/Day/item3/mask"));
        Assert.Equal("3/3", Text("TaskPanel/Day/item3/progress"));

        // Restart(1) clears daily progress to 0/3 and unmasks it, while the achievement keeps its
        // 20-run goal and gold is untouched.
        player = Restart(1);
        Tap("Panel_Menu/Btn_Task");
        Assert.Equal("Play 3 story runs today", Text("TaskPanel/Day/item1/introduce"));
        Assert.Equal("0/3", Text("TaskPanel/Day/item1/progress"));
        Assert.False(Shown("TaskPanel/Day/item1/mask"));
        Assert.Equal("Play 20 story runs", Text("TaskPanel/Achievement/item1/introduce"));
        Assert.Equal(500, player.gold);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LevelGiftBrowsesTheFiveSetsUnlocksTheChosenOneAndEquipsIt()
    {
        Player player = StartPlayer();
        Load();
        // Set 1 shows first, with Start available and no buy button.
        Assert.Equal("1", ButtonSprite("Panel_Menu/TaoZuan/ico"));
        Assert.True(Shown("TaoZuanCamera") && Shown("Panel_Menu/Btn_Start") && !Shown("Panel_Menu/TaoZuan/Btn_Buy"));
        // Next walks sets 2 to 5 and back to 1; each shows models n and 20+n under Menu, and only
        // set 1 hides the buy button.
        foreach (string set in new[] { "2", "3", "4", "5", "1" })
        {
            Tap("Panel_Menu/TaoZuan/Btn_Next");
            Assert.Equal(set, ButtonSprite("Panel_Menu/TaoZuan/ico"));
            Assert.True(Shown("SwitchPanel/Menu/" + set) && Shown("SwitchPanel/Menu/2" + set));
            Assert.Equal(set != "1", Shown("Panel_Menu/TaoZuan/Btn_Buy"));
        }
        Assert.False(Shown("SwitchPanel/Menu/2"));

        // Set 2's car shows HP 120 and its lock, and Start hides while the set is locked.
        Tap("Panel_Menu/TaoZuan/Btn_Next");
        Assert.Equal("120", Text("Panel_Menu/Btn_car/HP/Label"));
        Assert.True(Shown("Panel_Menu/Btn_car/Lock") && !Shown("Panel_Menu/Btn_Start"));
        // Buy opens pack 4; unpaid, nothing unlocks.
        Tap("Panel_Menu/TaoZuan/Btn_Buy");
        Tap("LiBaoPanel/libao4/Btn_buy");
        Assert.False(player.EquipLockState(2));
        // Paid, ids 2, 12 and 22 unlock and are saved as equipped, Start returns and the unlock
        // effect shows.
        Device.paid = true;
        Tap("LiBaoPanel/libao4/Btn_buy");
        Assert.True(player.EquipLockState(2) && player.EquipLockState(12) && player.EquipLockState(22));
        GameData saved = Saved();
        Assert.Equal(new[] { 2, 12, 22 }, new[] { saved.chaorenid, saved.carid, saved.weaponid });
        Assert.True(Shown("Panel_Menu/Btn_Start") && !Shown("Panel_Menu/TaoZuan/Btn_Buy") && !Shown("Panel_Menu/Btn_car/Lock"));
        Assert.True(Shown("Panel_Menu/TaoZuan/JieSuoSucesseffect"));

        // Going back to set 1 and pressing Start equips the shown set, 1, 11 and 21, and opens
        // mode select.
        Tap("Panel_Menu/TaoZuan/Btn_for");
        Assert.Equal("1", ButtonSprite("Panel_Menu/TaoZuan/ico"));
        Tap("Panel_Menu/Btn_Start");
        Assert.Equal(new[] { 1, 11, 21 }, new[] { player.chaorenid, player.carid, player.weaponid });
        Assert.True(Shown("ModelSelect"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ModeSelectShowsStoryStagesWithStarsAndGoalsTakesItemsAndStartsTheStage()
    {
        Player player = StartPlayer();
        // Tracks 1 to 7 each get a record of 3 and unlock the next, so stage 8 is the newest open
        // stage.
        for (int t = 1; t <= 7; t++)
        {
            player.curtrackid = t;
            player.guangkaireocrd(3);
            player.guankaijiesuo();
        }
        player.GreenHandOperation(1);
        player.UseItemAdd(1, 1);
        player.UseItemAdd(2, 1);
        // One each of items 1 and 2 and 10 gems pay for what follows.
        player.zuanshiAdd(10);
        Load();
        Tap("Panel_Menu/Btn_Start");
        Engine.Run(0.5f);
        // After the slide the Unlimited card rests at its x of 0, and neither mode mask shows.
        Assert.Equal(Vector3.zero, Get("ModelSelect/Unlimited").transform.localPosition);
        Assert.False(Shown("ModelSelect/Unlimited/Mask") || Shown("ModelSelect/Challenge/Mask"));
        Assert.Equal("10", Text("ModelSelect/Unlimited/Count/curnum"));
        Assert.Equal("3", Text("ModelSelect/Challenge/Count/curnum"));

        Engine.Tap(Get("ModelSelect/Story"));
        Engine.Run(0.35f);
        Assert.True(Shown("Panel_ModelSelect") && !Shown("ModelSelect") && !Shown("Panel_Menu"));
        string stages = "Panel_ModelSelect/StoryGuanka/Guankas/guanka";
        Assert.True(Shown(stages + "1/xing3") && !Shown(stages + "1/lock"));
        Assert.Equal("xuanzheguankaN_a1", Sprite(stages + "1/curlevel"));
        Assert.True(Shown(stages + "8/newbg") && Shown(stages + "8/mask") && !Shown(stages + "8/xing1"));
        Assert.True(Shown(stages + "9/lock"));
        // Stage 8 is on the second page, since (8 - 1) / 6 = 1 in whole numbers, so dian2 is
        // highlighted and the goal shows the boss sprite.
        Assert.Equal("xuanzheguankaN_XZ", Sprite("Panel_ModelSelect/dian2"));
        Assert.Equal("xuanzheguankaN_boss", Sprite("Panel_ModelSelect/describe"));
        Engine.Run(0.35f);
        Assert.Equal(-548f, Get("Panel_ModelSelect/StoryGuanka/Guankas").transform.localPosition.x);

        // Tapping stage 7 moves the highlight mask to it and changes the goal sprite.
        Engine.Tap(Get(stages + "7"));
        Assert.Equal("xuanzheguankaN_30", Sprite("Panel_ModelSelect/describe"));
        Assert.True(Shown(stages + "7/mask") && !Shown(stages + "8/mask"));
        Assert.Equal("1", Text("Panel_ModelSelect/item1/Sprite/Label"));
        // Item 1 becomes the selected type, and the dialog shows only its icon with a price of 10.
        Tap("Panel_ModelSelect/item1");
        Assert.Equal(1, player.curselectitemtype);
        Assert.True(Shown("UseItemBuy/item1") && !Shown("UseItemBuy/item2"));
        Assert.Equal("10", Text("UseItemBuy/Btn_buy/Label"));
        // Buying raises item 1 to 2 and spends all 10 gems.
        Tap("UseItemBuy/Btn_buy");
        Assert.Equal("2", Text("Panel_ModelSelect/item1/Sprite/Label"));
        Assert.Equal("0", Text("biaoti/zuanshi"));
        Tap("UseItemBuy/Btn_close");
        Assert.False(Shown("UseItemBuy"));

        // Start spends one of each held item, 2 to 1 and 1 to 0, sets their flags and
        // ALLAttributeAdd, keeps track 7 and asks for the scene named 3.
        Tap("Panel_ModelSelect/Btn_Start");
        Assert.Equal(new[] { 1, 0 }, new[] { Saved().item1num, Saved().item2num });
        Assert.True(player.item1xiaogouhave && player.item2xiaogouhave);
        Assert.True(player.ALLAttributeAdd);
        Assert.Equal(7, player.curtrackid);
        Engine.Step();
        Assert.Equal(new[] { "3" }, Engine.RequestedScenes);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SettingsPauseWhileOpenSaveMusicOffGoBackToMainUIAndExitThroughTheDevice()
    {
        Player player = StartPlayer();
        Load();
        Assert.True(player.audiomange.BGMAudiosouce.isPlaying);
        // Opening settings sets Time.timeScale to 0, yet the panel still reaches full scale.
        Tap("biaoti/Btn_Set");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("SetPanel/Btn_audioclose") && !Shown("SetPanel/btn_audioopne"));
        Engine.Run(0.35f);
        Assert.Equal(Vector3.one, Get("SetPanel").transform.localScale);
        // Music off stops the background source, saves Musichave false and swaps the buttons.
        Tap("SetPanel/Btn_audioclose");
        Assert.False(player.audiomange.BGMAudiosouce.isPlaying);
        Assert.False(Saved().Musichave);
        Assert.True(Shown("SetPanel/btn_audioopne") && !Shown("SetPanel/Btn_audioclose"));
        // Time stays stopped one step after Close and resumes at 1 once the closing tween ends,
        // with the panel hidden.
        Tap("SetPanel/Btn_close");
        Engine.Step();
        Assert.Equal(0f, Time.timeScale);
        Engine.Run(0.35f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("SetPanel"));

        Tap("biaoti/Btn_Set");
        Tap("SetPanel/btn_audioopne");
        Assert.True(player.Musichave && Saved().Musichave && player.audiomange.BGMAudiosouce.isPlaying);
        // exit_mainui restores time at once and requests MainUI; the half second after lets the
        // rebuilt scene settle before settings open again.
        Get("SetPanel").GetComponent<Setting_UI>().exit_mainui();
        Assert.Equal(1f, Time.timeScale);
        Engine.Step();
        Assert.Equal(new[] { "MainUI" }, Engine.RequestedScenes);
        Engine.Run(0.5f);
        Tap("biaoti/Btn_Set");
        Tap("SetPanel/Btn_exit");
        Assert.True(Engine.Quit);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BeginnerGuideRunsItsStepsInOrderPaysThePackOnceAndShowsTheFirstUpgradeOnce()
    {
        Player player = StartPlayer();
        Load();
        // A fresh player sees the first hint; tapping it opens mode select and hides the hint.
        Assert.True(Shown("GreenHandPanel/GreenHand1"));
        Tap("GreenHandPanel/GreenHand1");
        Assert.True(Shown("ModelSelect") && !Shown("GreenHandPanel/GreenHand1"));
        // Each wait outlasts the step's tweens before the next hint is tapped; GreenHand4 appears
        // on the stage panel.
        Engine.Run(1f);
        Tap("GreenHandPanel/GreenHand2");
        Engine.Run(1.1f);
        Assert.True(Shown("Panel_ModelSelect") && Shown("GreenHandPanel/GreenHand4"));
        // The last step hides the guide, asks for GreenhandScene and sets CurSceneName to 1.
        Tap("GreenHandPanel/GreenHand4");
        Assert.False(Shown("GreenHandPanel"));
        Engine.Step();
        Assert.Equal(new[] { "GreenhandScene" }, Engine.RequestedScenes);
        Assert.Equal("1", player.CurSceneName);

        // With step 1 recorded, the beginner pack shows; its second texture and get button appear
        // only after four seconds.
        player.GreenHandOperation(1);
        Load();
        Assert.True(Shown("GreenHandPanel/Greenlibao") && !Shown("GreenHandPanel/GreenHand1"));
        Assert.False(Shown("GreenHandPanel/Greenlibao/texture2") || Shown("GreenHandPanel/Greenlibao/Btn_get"));
        Engine.Run(4f);
        Assert.True(Shown("GreenHandPanel/Greenlibao/texture2") && Shown("GreenHandPanel/Greenlibao/Btn_get"));
        // Getting the pack saves one each of items 3 and 4 and the got flag, and the next load
        // shows no guide.
        Tap("GreenHandPanel/Greenlibao/Btn_get");
        Assert.Equal(new[] { 1, 1 }, new[] { Saved().item3num, Saved().item4num });
        Assert.True(Saved().IsGetGreenHandlibao);
        Load();
        Assert.False(Shown("GreenHandPanel"));

        player.GreenHandOperation(4);
        player.goldAdd(100);
        Load();
        // With step 4 and 100 gold, GreenHand3 opens the warehouse on its weapon tab with the
        // upgrade hint shown.
        Tap("GreenHandPanel/GreenHand3");
        Engine.Run(0.6f);
        Assert.True(Shown("Panel_canku") && Shown("GreenHandPanel/QianghuaBtn"));
        Assert.Equal("cangku_weapon2", ButtonSprite("Panel_canku/Btn_weapon"));
        // The hint upgrades the first weapon to level 1 for all 100 gold and saves
        // ISqianghuanFirst, so the next load shows no guide.
        Tap("GreenHandPanel/QianghuaBtn");
        Assert.Equal(1, Saved().Playeritems_weapon[0].level);
        Assert.Equal(0, player.gold);
        Assert.True(Saved().ISqianghuanFirst);
        Load();
        Assert.False(Shown("GreenHandPanel"));
        Assert.Equal(new[] { 1, 1 }, new[] { player.item3num, player.item4num });
        Assert.Empty(Engine.Errors);
    }
}
