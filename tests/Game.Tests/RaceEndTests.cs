/*
 * Drives races through RaceScene.Start and the CenterFPU instance, then checks the end screens,
 * star sprites, saved record and requested scenes. Race is the shared setup: it stores the player
 * and scene in the fields p and r, which Star and the assertions read, so a test either calls Race
 * or sets both itself. A story settlement through jiesuan(true) is followed by 5.1 seconds of
 * engine time before the result panel is checked. Saved progress is checked by reloading
 * GameDataMange from disk rather than trusting the live Player.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the end of a race rests on: stars by the stage's thresholds, the timer, the
/// fragments, endless and challenge runs, the cards, revive, replay and back to the menu.</summary>
public class RaceEndTests : GameTest
{
    Player p;
    RaceScene r;

    /// <summary>A race as the mode select starts it, for a player who has seen the stage hints.</summary>
    RaceScene Race(string model, int track, string scene = "1")
    {
        p = StartPlayer();
        p.IsGreenHandTishi = p.IsSuipianTishi = p.IsMonstrKillTishi = p.IsBossKillTishi = true;
        return r = RaceScene.Start(p, model, track, scene);
    }

    /// <summary>
    /// Reads whether the star sprite numbered i is active; the win screen has stars 1 to 3.
    /// </summary>
    bool Star(int i) { return r.UI("Panel_popup/winui/BG/Xingxing/xingxing" + i).activeSelf; }

    /// <summary>
    /// Each row is a track, an amount done and the stars expected. On track 8, 50 gives
    /// BossHudUpdate(0.5) and 2 stars, while 80 gives 0.8 and 1 star. Track 5 with nothing done
    /// gives 0 stars and the lose screen.
    /// </summary>
    [Theory]
    [InlineData(7, 2, 2)]
    [InlineData(6, 1, 1)]
    [InlineData(8, 50, 2)]
    [InlineData(8, 80, 1)]
    [InlineData(5, 0, 0)]
    public void AStoryRaceAtTheFinishSettlesWithTheStarsOfItsStagesThresholds(int track, int count, int stars)
    {
        Race("StoryModel", track);
        CenterFPU c = CenterFPU.Getinstance;
        // The loop runs only on track 7, because the track check is part of its condition.
        for (int i = 0; i < count && track == 7; i++) c.monsterkillUpdate(1, 1);
        if (track == 6) c.fragmentnumupdate(count);
        if (track == 8) c.BossHudUpdate(count / 100f);
        c.jiesuan(true);
        Engine.Run(5.1f);

        Assert.Equal(stars > 0, r.MainUI.winui.activeSelf);
        Assert.Equal(stars == 0, r.MainUI.loseui.activeSelf);
        for (int i = 1; i <= 3; i++) Assert.Equal(i <= stars, Star(i));
        GameDataMange saved = p.GetComponent<GameDataMange>();
        saved.Load();
        // guankapassrecord is zero-based, so track 7 is stored at index 6.
        Assert.Equal(stars, saved.gameData.guankapassrecord[track - 1]);
        // A fresh player's curmaxlevel is 1, and only a win moves it to the track after the one
        // raced.
        Assert.Equal(stars > 0 ? track + 1 : 1, saved.gameData.curmaxlevel);
        Assert.Equal(stars > 0 ? 1 : 0, saved.gameData.StoryModelcount);
        Assert.Equal(track == 7 ? count : 0, saved.gameData.monsterkillcount);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheStoryTimerCountsDownToItsEndAndTheRaceThenSettlesByWhatWasDone()
    {
        Race("StoryModel", 7);
        UILabel time = r.Label("Panel_main/Time/Label");
        Transform car = r.Car.transform;

        // One monster chased down; after that every obstacle and monster is kept out of the way.
        Assert.True(RaceScene.RunUntil(() => r.Track.enemys.Count > 0, 15));
        GameObject m = r.Track.enemys[0];
        // The car closes in until the monster is less than 45 units ahead, then the monster is
        // tapped.
        Assert.True(RaceScene.RunUntil(() => m.transform.position.z - car.position.z < 45, 10));
        RaceScene.TapAt(m);
        Assert.True(RaceScene.RunUntil(() => !m, 5));
        Assert.Equal("1/3", r.Label("Panel_main/takstip/monsterkill").text);
        // At ten seconds left the label turns red and its scale tween starts, while the race is
        // still running.
        Assert.True(r.Dodge(() => time.text == "10", 120));
        Assert.Equal(Color.red, time.color);
        Assert.True(time.GetComponent<TweenScale>().enabled);
        Assert.False(r.Track.IsGameFinish);

        // At zero the time tip shows and the finish is laid; crossing it settles one star.
        Assert.True(r.Dodge(() => r.MainUI.TimeTipShow.activeSelf, 11));
        Assert.Equal("0", time.text);
        Assert.True(r.Track.IsGameFinish);
        Assert.True(RaceScene.RunUntil(() => r.MainUI.winui.activeSelf, 15));
        // One kill of the three needed still wins, with exactly one star.
        Assert.Equal(1, r.Record._monsterkill);
        Assert.True(Star(1) && !Star(2));
        Assert.Equal(1, p.guankapassrecord[6]);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FragmentsLieInTheLanesAheadAndThoseRunOverCountTowardsTheGoal()
    {
        Race("StoryModel", 6);
        UILabel tip = r.Label("Panel_main/takstip/suipian");
        Transform car = r.Car.transform;
        // Converts x to a lane index for lanes 3.2 apart; for example x = 3.1 gives 1 and x = -3.3
        // gives -1.
        System.Func<float, int> lane = x => (int)System.Math.Round(x / 3.2f);
        Assert.Equal("0/3", tip.text);
        for (int n = 1; n <= 3; n++)
        {
            GameObject f = null;
            // Looks for a fragment clone more than 30 units ahead, allowing 30 seconds for the
            // first and 10 for each later one.
            Assert.True(r.Dodge(() => (f = Engine.All().FirstOrDefault(o => o.name == "suipian(Clone)" && o.transform.position.z > car.position.z + 30)) != null, n == 1 ? 30 : 10));
            while (lane(car.position.x) != lane(f.transform.position.x))
            {
                // Each swipe moves one lane toward the fragment, with 0.3 seconds for the move,
                // until the lanes match.
                RaceScene.Swipe(f.transform.position.x > car.position.x ? 100 : -100);
                Engine.Run(0.3f);
            }
            Assert.True(RaceScene.RunUntil(() => r.Record._fragmentget == n, 5));
            Assert.Equal(n + "/3", tip.text);
        }
        // The third fragment shows the success tip, and the win then carries all three stars.
        Assert.True(r.MainUI.SucessTip.activeSelf);
        Assert.True(RaceScene.RunUntil(() => r.MainUI.winui.activeSelf, 15));
        Assert.True(Star(3));
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    [InlineData("UnlimitedModel")]
    [InlineData("ChallengeModel")]
    public void AnEndlessOrChallengeRaceLostEndsAsAWonRunThatKeepsItsBestScore(string model)
    {
        p = StartPlayer();
        bool endless = model == "UnlimitedModel";
        // A previous best of 100 is stored first, so the new-best mark appears only once the score
        // passes it.
        if (endless) p.wujinmoshirecord(100);
        else p.tiaozhanmoshirecord(100);
        r = RaceScene.Start(p, model, 0, "3");
        p.IsMonstrKillTishi = true;
        UILabel score = r.Label("Panel_main/Score/Label");
        Assert.False(r.UI("Panel_main/Time").activeSelf);

        // The score shows instead of the timer, and a new best is told once it passes the old one.
        Assert.True(RaceScene.RunUntil(() => r.UI("Panel_main/Score/New").activeSelf, 5));
        Assert.True(int.Parse(score.text) > 100);
        Engine.Run(1f);
        // A hit equal to MaxHP opens the revive screen, and closing it declines the revive.
        CenterFPU.Getinstance.BeATK(p.MaxHP);
        Engine.Tap(r.UI("Panel_popup/Resurgence/GameObject/Btn_Close"));

        // The expected best is recomputed with scoreGet from the damage and distance the race
        // recorded.
        int best = p.scoreGet(r.Record._hurtout, r.Record._traveldistance);
        // A lost endless or challenge run still ends on the win screen with all three stars.
        Assert.True(r.MainUI.winui.activeSelf && Star(3));
        GameDataMange saved = p.GetComponent<GameDataMange>();
        saved.Load();
        Assert.Equal(best, endless ? saved.gameData.wujinmoshiscore : saved.gameData.tiaozhanmoshiscore);
        Assert.Equal(1, endless ? saved.gameData.UnlimitedModelcount : saved.gameData.ChallengeModelCount);
        Assert.Empty(r.Track.enemys);
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    [InlineData("StoryModel", 300, 8, 0)]
    [InlineData("UnlimitedModel", 200, 26, 0)]
    [InlineData("ChallengeModel", 300, 8, 1)]
    public void TheFourCardsPayTheModesPrizesOnceEachTheFirstFreeTheNextFor10And20And40Gems(string model, int gold, int gems, int items)
    {
        Race(model, 7, "3");
        CenterFPU c = CenterFPU.Getinstance;
        if (model == "StoryModel")
        {
            for (int i = 0; i < 3; i++) c.monsterkillUpdate(1, 1);
            c.jiesuan(true);
            Engine.Run(5.1f);
        }
        else c.jiesuan(false);
        Assert.True(r.MainUI.winui.activeSelf);
        // The fourth card's award sprite is matched by ico to find which equipment it gives.
        string shown = r.Win.cards[3].transform.parent.Find("Award/Award").GetComponent<UISprite>().spriteName;
        int equip = p.faipai_equipdatas.First(e => e.ico == shown).id;
        int gold0 = p.gold, items0 = p.item1num + p.item2num + p.item3num + p.item4num;
        Assert.False(p.EquipLockState(equip));

        p.zuanshiAdd(70);
        foreach (GameObject card in r.Win.cards) Engine.Tap(card);
        Assert.Equal(gold0 + gold, p.gold);
        Assert.Equal(gems, p.zuanshi);
        Assert.Equal(items0 + items, p.item1num + p.item2num + p.item3num + p.item4num);
        Assert.True(p.EquipLockState(equip));

        // A card once turned takes no more taps: nothing more is charged.
        p.zuanshiAdd(40);
        Engine.Tap(r.Win.cards[3]);
        Assert.Equal(gems + 40, p.zuanshi);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ReviveCostsDoubleEachTimeShortOfGemsTheShopHaltsTheCountdownAndItsEndLosesTheStage()
    {
        Race("StoryModel", 5);
        // 30 zuanshi pays the 10 and 20 revives, leaving nothing for the 40 one, which opens the
        // shop.
        p.zuanshiAdd(30);
        GameObject screen = r.Resurgence, revive = r.UI("Panel_popup/Resurgence/GameObject/CD/Btn_Resurgence");
        foreach (int cost in new[] { 10, 20, 40 })
        {
            Engine.Run(0.5f);
            CenterFPU.Getinstance.BeATK(p.MaxHP);
            Assert.True(screen.activeSelf);
            Assert.Equal(cost.ToString(), revive.transform.Find("Label").GetComponent<UILabel>().text);
            Engine.Tap(revive);
        }
        Assert.Equal(0, p.zuanshi);
        Assert.True(r.Popup("ShopPanel").activeSelf);
        // While the shop is open the revive countdown stands still, so after 11 seconds the screen
        // is still shown.
        Engine.Run(11f);
        Assert.True(screen.activeSelf);
        Engine.Tap(r.Popup("ShopPanel/Btn_Close"));
        // Once the shop closes, the countdown runs out within 10.5 seconds, the stage is lost and
        // time is frozen.
        Engine.Run(10.5f);
        Assert.False(screen.activeSelf);
        Assert.True(r.MainUI.loseui.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheFifthSetRevivesOnceForNothing()
    {
        p = StartPlayer();
        // Equips ids 5, 15 and 25, the fifth character, car and weapon.
        foreach (int id in new[] { 5, 15, 25 }) p.equipreplace(id);
        r = RaceScene.Start(p, "StoryModel", 5);
        GameObject revive = r.UI("Panel_popup/Resurgence/GameObject/CD/Btn_Resurgence");
        CenterFPU.Getinstance.BeATK(p.MaxHP);
        Assert.Equal("0", revive.transform.Find("Label").GetComponent<UILabel>().text);
        Engine.Tap(revive);
        Assert.False(r.Resurgence.activeSelf);
        Assert.Equal(1f, r.Record.PlayerHp);
        CenterFPU.Getinstance.BeATK(p.MaxHP);
        // The free revive is used once; the next death asks 10 again.
        Assert.Equal("10", revive.transform.Find("Label").GetComponent<UILabel>().text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ReplayReloadsTheStagesSceneOnceAndBackToTheMenuIsThenIgnored()
    {
        Race("StoryModel", 6);
        CenterFPU.Getinstance.jiesuan(false);
        Assert.True(r.MainUI.loseui.activeSelf);
        // The second Recover tap and the Continue tap must add no scene request beyond the single
        // "2".
        Engine.Tap(r.Popup("loseui/Btn_Recover"));
        Engine.Tap(r.Popup("loseui/Btn_Recover"));
        Engine.Tap(r.Popup("loseui/Btn_Continue"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new[] { "2" }, Engine.RequestedScenes);
        Assert.False(r.MainUI.loadingpanel.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(1, 0, true)]
    [InlineData(0, 10, true)]
    [InlineData(0, 0, false)]
    public void AnEndlessReplaySpendsAnAttemptOrElseTenGemsOrElseOpensTheItemPanel(int attempts, int gems, bool replays)
    {
        Race("UnlimitedModel", 0, "4");
        // Uses up every kind-2 attempt until taozhancountuse returns false, so exactly the row's
        // attempts remain.
        while (p.taozhancountuse(2)) { }
        p.taozhancountadd(2, attempts);
        p.zuanshiAdd(gems);
        CenterFPU.Getinstance.jiesuan(false);
        Engine.Tap(r.Popup("winui/BG/Btn_Recover"));

        // Leaving the win screen with no card turned turns the third card first (its prize may be gems).
        Assert.Equal(replays ? 1 : 0, r.Win.clickcount);
        Transform face = r.Win.cards[2].transform.parent.Find("Award");
        // The third card's prize counts only when its sprite is the gem sprite, and then its label
        // gives the number.
        int prize = replays && face.Find("Award").GetComponent<UISprite>().spriteName == "zhuanshibit1" ? int.Parse(face.Find("numLabel").GetComponent<UILabel>().text) : 0;
        Assert.Equal(0, p.UnlimitedModelHave);
        Assert.Equal(prize, p.zuanshi);
        Assert.Equal(!replays, r.MainUI.UseItemBuyPanel.activeSelf);
        // The scene request comes only after a delay, so 1.1 seconds are run before it is checked.
        Engine.Run(1.1f);
        Assert.Equal(replays ? new[] { "4" } : new string[0], Engine.RequestedScenes);
        Assert.Empty(Engine.Errors);
    }
}
