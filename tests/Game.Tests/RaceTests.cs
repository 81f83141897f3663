using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The race's jobs, each run through the race scene by frames: driving, fighting, the HUD
/// and the skills, the end of a race, the tutorial race.</summary>
public class RaceTests : GameTest
{
    [Fact]
    public void TheCarRunsTheTrackLaidAheadThroughACurveChangesLaneBySwipeAndObstaclesShakeTheCamera()
    {
        Player p = StartPlayer();
        RaceScene r = RaceScene.Start(p, "UnlimitedModel", 0, "1");
        r.Track.CurveCreatePro = 1f; // the curve chance (a tenth at first): the next piece laid is the curve
        Transform car = r.Car.transform, cam = Camera.main.transform;
        GameObject first = GameObject.Find("Tracks/saidao0");

        // Leaving the first piece hands it back and lays the curve after the last piece.
        Assert.True(RaceScene.RunUntil(() => r.Curve.activeSelf, 5));
        Assert.False(first.activeSelf);
        Assert.Equal(3 * RaceScene.L, r.Curve.transform.position.z);
        int distance = r.Record._traveldistance;
        Assert.True(distance > 0);

        // After the opening turn round the car the camera follows behind it; the sky keeps ahead.
        Engine.Run(1.2f);
        Assert.True(r.Record._traveldistance > distance);
        Assert.Equal(car.position.z - 10, cam.position.z, 0.5f);
        Assert.Equal(car.position.z + 200, GameObject.Find("GamMange_Tracks/sky").transform.position.z, 3);

        // A swipe to the right takes the car one lane over.
        RaceScene.Swipe(100);
        Engine.Run(0.5f);
        Assert.Equal(3.2f, car.position.x, 0.1f);
        Assert.Equal(1, r.Center.CurTrackIndex_player);

        // In the curve the car follows its lane's path (the shadow keeps its heading), and out of
        // it goes back to its lane's centre; the curve is handed back once left.
        Assert.True(RaceScene.RunUntil(() => r.Center.GetSwerveState(), 10));
        Assert.True(r.Car.GetComponent<CarControl>().CanSwerve);
        Assert.True(RaceScene.RunUntil(() => car.position.x < 1.5f, 3));
        Assert.InRange(car.eulerAngles.y, 330f, 359f);
        Assert.Equal(0f, r.Car.transform.Find("Quad").eulerAngles.y, 3);
        Assert.True(RaceScene.RunUntil(() => !r.Center.GetSwerveState(), 3));
        Assert.True(RaceScene.RunUntil(() => !r.Curve.activeSelf, 2));
        Assert.False(r.Track.ISHaveCurve);
        Engine.Run(2f);
        Assert.Equal(3.2f, car.position.x, 0.01f);

        // An obstacle laid in the car's lane hurts it, shakes the camera and flashes the screen.
        float before = 1f;
        Assert.True(RaceScene.RunUntil(() => { if (!r.Center.smoothFollow.IsShake_Obstacle) before = r.Record.PlayerHp; return r.Center.smoothFollow.IsShake_Obstacle; }, 10));
        Assert.Equal(0.2f, before - r.Record.PlayerHp, 3);
        Assert.True(r.UI("Panel_main/HudMask").activeSelf);
        Engine.Step(5);
        Assert.False(r.Center.smoothFollow.IsShake_Obstacle);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MonstersComeUpToTheStagesNumberFightAndDieAndTheBossComesOnItsTimer()
    {
        Player p = StartPlayer();
        p.IsBossKillTishi = true;
        RaceScene r = RaceScene.Start(p, "StoryModel", 8);
        Transform car = r.Car.transform;
        int most = 0;
        float hp = 1f;
        List<float> hits = new List<float>();
        System.Func<bool> watch = () =>
        {
            most = System.Math.Max(most, r.Track.enemys.Count);
            if (r.Record.PlayerHp < hp) hits.Add((float)System.Math.Round(hp - r.Record.PlayerHp, 3));
            hp = r.Record.PlayerHp;
            return false;
        };

        // The stage's two monsters come 100 ahead and wait further on.
        Assert.True(RaceScene.RunUntil(() => watch() || r.Track.enemys.Count == 2, 15));
        Assert.All(r.Track.enemys, e => Assert.Contains(e.name, new[] { "1(Clone)", "2(Clone)" }));
        GameObject target = r.Track.enemys.First(e => Mathf.Abs(e.transform.position.x - car.position.x) > 1);
        float x = target.transform.position.x;
        int full = target.GetComponent<MonsterLife>().getHud();

        // Tapped, a monster is chased into its lane, shot at and killed: the kill, the damage and
        // the combo count.
        Assert.True(RaceScene.RunUntil(() => watch() || target.transform.position.z - car.position.z < 45, 10));
        RaceScene.TapAt(target);
        Assert.True(RaceScene.RunUntil(() => watch() || !target, 5));
        Assert.Equal(x, car.position.x, 0.5f);
        Assert.Equal(1, r.Record._monsterkill);
        Assert.True(r.Record._hurtout >= full);
        Assert.True(r.Combo.activeSelf);

        // 20 s into play (a second later while a curve lies ahead) the boss is announced: the
        // monsters go, the race stops until the boss has come out in front; then it fights, and
        // chased it dies.
        Assert.True(RaceScene.RunUntil(() => watch() || r.UI("Panel_main/Bosshowtip").activeSelf, 20));
        Assert.InRange(Time.time, 25f, 26.1f);
        Assert.Empty(r.Track.enemys);
        GameObject boss = Engine.Get<GameObject>(r.Track, "curboss");
        Assert.Equal("6(Clone)", boss.name);
        Assert.True(RaceScene.RunUntil(() => watch() || !r.UI("Panel_main/Bosshowtip").activeSelf, 15));
        Assert.True(boss.activeSelf && boss.GetComponent<BossAI>().StartAtk);
        Assert.True(boss.transform.position.z > car.position.z);
        Engine.Step(1);
        RaceScene.TapAt(boss);
        Assert.True(RaceScene.RunUntil(() => watch() || !boss, 10));
        Assert.True(r.Record._bosskill);
        Assert.True(r.Record.BossHud <= 0);

        // Obstacles hurt by 20, the monsters' shots by 5; coins picked up pay gold.
        Assert.Equal(2, most);
        Assert.Contains(0.2f, hits);
        Assert.Contains(0.05f, hits);
        Assert.True(p.gold > 0);
        Assert.Equal(p.gold.ToString(), r.Gold.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheHudFollowsTheRaceAndTheShieldTheFinalSkillBuyingAndPauseWork()
    {
        Player p = StartPlayer();
        p.IsGreenHandTishi = true;
        p.UseItemAdd(3, 1);
        p.UseItemAdd(4, 1);
        RaceScene r = RaceScene.Start(p, "StoryModel", 5);
        UILabel time = r.Label("Panel_main/Time/Label"), tip = r.Label("Panel_main/takstip/score");
        GameObject defense = r.MainUI.DefenseSkillBtn, final = r.MainUI.FinalSkillBtn;
        Transform car = r.Car.transform;

        // The countdown, the score goal and the items before play starts.
        Engine.Run(0.2f);
        Assert.Equal("120", time.text);
        Assert.Equal("0/10000", tip.text);
        Assert.False(r.MainUI.Score.activeSelf);
        Assert.Equal("01", defense.transform.Find("Label").GetComponent<UILabel>().text);
        Assert.False(defense.transform.Find("Btn_buy").gameObject.activeSelf);
        Engine.Run(7f);
        Assert.Equal("117", time.text);
        Assert.Equal(p.scoreGet(r.Record._hurtout, r.Record._traveldistance) + "/10000", tip.text);

        // Health falls with the hits.
        Assert.True(RaceScene.RunUntil(() => r.Record.PlayerHp < 1, 10));
        Assert.Equal(r.Record.PlayerHp, r.HP.value);

        // The shield: an obstacle met in its time does no harm.
        Engine.Tap(defense);
        Assert.True(car.Find("wudi_hudun").gameObject.activeSelf);
        Assert.True(defense.transform.Find("Btn_buy").gameObject.activeSelf);
        float shielded = r.Record.PlayerHp;
        Assert.True(RaceScene.RunUntil(() => r.Center.smoothFollow.IsShake_Obstacle, 4.5f));
        Assert.Equal(shielded, r.Record.PlayerHp);

        // The final skill: the race stops, the car waits at the skill's place while the skill
        // plays, every enemy takes the skill's damage, then the car is put back and the race goes on.
        Assert.True(RaceScene.RunUntil(() => r.Track.enemys.Count > 0 && !r.Center.GetSwerveState(), 10));
        List<GameObject> enemies = r.Track.enemys.ToList();
        int kills = r.Record._monsterkill;
        Vector3 at = car.position;
        Engine.Tap(final);
        Assert.Equal(Vector3.zero, car.position);
        Assert.NotNull(GameObject.Find("skill(Clone)"));
        Engine.Run(1.9f);
        Assert.All(enemies, e => Assert.False(e));
        Assert.Equal(kills + enemies.Count, r.Record._monsterkill);
        RaceScene.EndSkillClip();
        Engine.Step(1);
        Assert.Null(GameObject.Find("skill(Clone)"));
        Assert.Equal(at, car.position);
        Assert.True(Engine.Get<bool>(r.Center.smoothFollow, "IsRation_OP"));
        Engine.Run(0.5f);
        Assert.True(car.position.z > at.z + 5);

        // Pause opens the settings and stops time until they close.
        Engine.Tap(r.UI("Panel_main/Btn_Pause"));
        Assert.True(r.Popup("Setting").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Engine.Run(0.5f);
        Engine.Tap(r.Popup("Setting/Btn_Close"));
        Engine.Run(0.5f);
        Assert.False(r.Popup("Setting").activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // With none left, the skill's buy button opens the item dialog and stops time. Short of
        // gems, Buy opens the shop's gem page; with them it adds one; Close lets time run again.
        Assert.True(final.transform.Find("Btn_buy").gameObject.activeSelf);
        Engine.Tap(final.transform.Find("Btn_buy").gameObject);
        Assert.True(r.MainUI.UseItemBuyPanel.activeSelf);
        Assert.Equal(4, p.curselectitemtype);
        Assert.Equal(0f, Time.timeScale);
        p.zuanshiAdd(9 - p.zuanshi);
        Engine.Tap(r.Popup("UseItemBuyPanel/Btn_buy"));
        Assert.True(r.Popup("ShopPanel").activeSelf && r.Popup("ShopPanel/item1").activeSelf);
        Assert.Equal(new[] { 0, 9 }, new[] { p.item4num, p.zuanshi });
        Engine.Tap(r.Popup("ShopPanel/Btn_Close"));
        Engine.Run(0.5f);
        p.zuanshiAdd(1);
        Engine.Tap(r.Popup("UseItemBuyPanel/Btn_buy"));
        Assert.Equal("01", final.transform.Find("Label").GetComponent<UILabel>().text);
        Assert.False(final.transform.Find("Btn_buy").gameObject.activeSelf);
        Assert.Equal("0", r.Zuanshi.text);
        Engine.Tap(r.Popup("UseItemBuyPanel/Btn_close"));
        Assert.False(r.MainUI.UseItemBuyPanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AStageWonAtItsGoalSavesItsStarsUnlocksTheNextAndTheCardsPayThenTheMenuIsAskedFor()
    {
        Player p = StartPlayer();
        p.IsGreenHandTishi = true;
        RaceScene r = RaceScene.Start(p, "StoryModel", 5);

        // Curves come until 5000 before the score goal; the goal reached, the finish is laid ahead;
        // crossing it turns the camera round the car and then the win screen shows the three stars.
        bool curved = false;
        Assert.True(r.Dodge(() => (curved |= r.Curve.activeSelf) && false || r.MainUI.SucessTip.activeSelf, 100));
        Assert.True(curved);
        Assert.True(p.scoreGet(r.Record._hurtout, r.Record._traveldistance) >= 10000);
        Assert.True(RaceScene.RunUntil(() => r.MainUI.winui.activeSelf, 15));
        for (int i = 1; i <= 3; i++) Assert.True(r.MainUI.winui.transform.Find("BG/Xingxing/xingxing" + i).gameObject.activeSelf);
        GameDataMange saved = p.GetComponent<GameDataMange>();
        saved.Load();
        Assert.Equal(3, saved.gameData.guankapassrecord[4]);
        Assert.Equal(3, saved.gameData.xingxinghave);
        Assert.Equal(6, saved.gameData.curmaxlevel);
        Assert.Equal(1, saved.gameData.StoryModelcount);

        // The first card is free and pays one of the story prizes; the next costs 10 gems: short
        // of them the shop opens, with them it pays.
        int gold = p.gold;
        Engine.Tap(r.Win.cards[0]);
        Transform face = r.Win.cards[0].transform.parent.Find("Award");
        if (face.Find("numLabel").gameObject.activeSelf) Assert.Equal("+" + (p.gold - gold + p.zuanshi), face.Find("numLabel").GetComponent<UILabel>().text);
        else Assert.Equal(4, p.Playeritems_chaoren.Concat(p.Playeritems_car).Concat(p.Playeritems_weapon).Count(i => i.unlock));
        Assert.Equal("10", r.Win.cards[1].transform.Find("show/Label").GetComponent<UILabel>().text);
        Engine.Tap(r.Win.cards[1]);
        Assert.True(r.Popup("ShopPanel").activeSelf);
        Assert.Equal(1, r.Win.clickcount);
        p.zuanshiAdd(10);
        Engine.Tap(r.Win.cards[1]);
        Assert.Equal(2, r.Win.clickcount);
        Assert.Equal("20", r.Win.cards[0].transform.Find("show/Label").GetComponent<UILabel>().text);

        // Back to the menu through the loading panel.
        Engine.Tap(r.MainUI.winui.transform.Find("BG/Btn_Continue").gameObject);
        Assert.True(r.MainUI.loadingpanel.gameObject.activeSelf);
        Assert.Equal(new[] { "MainUI" }, Engine.RequestedScenes);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheTutorialRaceGuidesItsStepsInOrderShootsItsMonsterAndIsRecordedSoItDoesNotComeBack()
    {
        Player p = StartPlayer();
        RaceScene r = RaceScene.Start(p, "StoryModel", 1);
        GreenHandPanel g = r.Guide;
        Transform car = r.Car.transform;
        GameObject[] hands = { g.hand1, g.hand2, g.hand3, g.hand4, g.hand5 };
        System.Action<int> shown = n =>
        {
            Assert.True(RaceScene.RunUntil(() => hands[n - 1].activeSelf, 20));
            Assert.Single(hands, h => h.activeSelf);
            float z = car.position.z;
            Engine.Run(0.5f);
            Assert.Equal(z, car.position.z);
        };

        // The door opens as the car passes it.
        Assert.True(RaceScene.RunUntil(() => GameObject.Find("greenhand/men/door").transform.localPosition.y >= 10, 3));

        // Swipe left, then right, when asked; the arrow blinks while the race waits.
        shown(1);
        UISprite arrow = g.hand1.transform.Find("arrow").GetComponent<UISprite>();
        string blink = arrow.spriteName;
        Engine.Run(0.5f);
        Assert.NotEqual(blink, arrow.spriteName);
        RaceScene.Swipe(-100);
        Engine.Run(1f);
        Assert.Equal(-3.2f, car.position.x, 0.1f);
        shown(2);
        RaceScene.Swipe(100);
        Engine.Run(1f);
        Assert.Equal(0f, car.position.x, 0.1f);

        // The attack step: the monster comes out, the car goes for it and shoots it down.
        shown(3);
        Engine.Tap(g.hand3);
        Assert.True(RaceScene.RunUntil(() => !r.Monster1, 5));

        // The wave comes, each monster leaving a shot on the road; the car nearing one asks for the
        // shield, then for the final skill, which brings the whole wave down.
        Assert.True(RaceScene.RunUntil(() => r.Wave.All(w => w.activeSelf), 10));
        Assert.Equal(5, Engine.All().Count(o => o.name == "atkeffect(Clone)"));
        shown(4);
        Engine.Tap(g.hand4);
        Assert.True(car.Find("wudi_hudun").gameObject.activeSelf);
        shown(5);
        Engine.Tap(g.hand5);
        Engine.Run(1.9f);
        Assert.All(r.Wave, w => Assert.False(w));
        RaceScene.EndSkillClip();

        // At the end the stage is settled as won with three stars, and the record says the
        // tutorial is done: the mode select sends the next start of stage 1 to its own scene.
        Assert.True(RaceScene.RunUntil(() => r.MainUI.winui.activeSelf, 30));
        Assert.True(r.MainUI.winui.transform.Find("BG/Xingxing/xingxing3").gameObject.activeSelf);
        GameDataMange saved = p.GetComponent<GameDataMange>();
        saved.Load();
        Assert.True(saved.gameData.IsGreenHandTishi);
        Assert.Equal(3, saved.gameData.guankapassrecord[0]);
        Assert.Equal(2, saved.gameData.curmaxlevel);
        Assert.Empty(Engine.Errors);
    }
}
