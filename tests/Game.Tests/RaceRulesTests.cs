/*
 * Drives a race scene through the test engine and checks its rules by asserting on the race
 * record, the HUD labels, Time.timeScale and which objects still exist. Most tests use StartRace,
 * which fills the shared player and race fields. Others start their own race with another mode,
 * stage or saved flags. Shots, monsters, obstacles and pickups are added with Fire, and the test
 * then calls their Init or init before stepping frames. Every test ends by asserting that the
 * engine logged no errors.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The race's rules the jobs rest on: health, shots, pickups, touch, the final skill, combos
/// and the stage hints.</summary>
public class RaceRulesTests : GameTest
{
    /// <summary>
    /// Each test sets these before use, through StartRace or directly. xUnit builds a new instance
    /// for every test, so nothing carries over between tests.
    /// </summary>
    RaceScene race;
    Player player;

    /// <summary>A story race on the given stage after the tutorial, started and run past its first frames.</summary>
    void StartRace(int track)
    {
        player = StartPlayer();
        player.IsGreenHandTishi = true;
        race = RaceScene.Start(player, "StoryModel", track);
    }

    /// <summary>
    /// Turns absolute health into the fraction that the record and the HP bar hold: with MaxHP 100,
    /// Hp(50) is 0.5. The cast comes before the division because integer division would give 0 for
    /// any hp below MaxHP.
    /// </summary>
    float Hp(int hp) { return (float)hp / player.MaxHP; }

    [Fact]
    public void HealthAtZeroOpensTheReviveScreenOnceAndReviveHealsToMaxHP()
    {
        StartRace(1);
        // The 10 given here match the revive price shown on the label, so paying leaves exactly 0.
        player.zuanshiAdd(10);
        int max = player.MaxHP;
        Transform price = race.Resurgence.transform.Find("GameObject/CD/Btn_Resurgence/Label");

        // Integer halving: with an odd max such as 121 the hit is 60 and 61 is left, which is why
        // the expected value is written as max - max / 2.
        CenterFPU.Getinstance.BeATK(max / 2);
        Assert.Equal(Hp(max - max / 2), race.Record.PlayerHp);
        Assert.Equal(Hp(max - max / 2), race.HP.value);
        Assert.False(race.Resurgence.activeSelf);

        // A full-max hit on half health would go below zero, but the record shows 0 and the revive
        // screen opens with time frozen.
        CenterFPU.Getinstance.BeATK(max);
        Assert.Equal(0f, race.Record.PlayerHp);
        Assert.True(race.Resurgence.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("10", price.GetComponent<UILabel>().text);

        // Hits after the health is gone change nothing and do not open the screen again.
        CenterFPU.Getinstance.BeATK(5);
        Assert.Equal("10", price.GetComponent<UILabel>().text);

        // The button is the label's parent, so tapping it pays the price and revives to full
        // health (fraction 1) with time running again.
        Engine.Tap(price.parent.gameObject);
        Assert.False(race.Resurgence.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, race.Record.PlayerHp);
        Assert.Equal(0, player.zuanshi);
        Assert.Equal("0", race.Zuanshi.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheShieldIgnoresDamageUntilItEndsAndHealingStopsAtMaxHP()
    {
        StartRace(1);
        // One item 3 is given so that the defense skill button has a charge to spend.
        player.UseItemAdd(3, 1);
        int max = player.MaxHP;
        // Starting 10 below max leaves room for the heal that follows.
        CenterFPU.Getinstance.BeATK(10);

        Engine.Tap(race.MainUI.DefenseSkillBtn);
        Assert.True(race.Car.transform.Find("wudi_hudun").gameObject.activeSelf);
        CenterFPU.Getinstance.BeATK(30);
        Assert.Equal(Hp(max - 10), race.Record.PlayerHp);
        // A negative hit heals, even while the shield is up: max-10 becomes max-6.
        CenterFPU.Getinstance.BeATK(-4);
        Assert.Equal(Hp(max - 6), race.Record.PlayerHp);

        // Just past the shield's time; once it is off, a 30 hit takes max-6 down to max-36.
        Engine.Run(5.1f);
        Assert.False(race.Car.transform.Find("wudi_hudun").gameObject.activeSelf);
        CenterFPU.Getinstance.BeATK(30);
        Assert.Equal(Hp(max - 36), race.Record.PlayerHp);

        // A heal of 1000 stops at MaxHP (fraction 1) and does not touch the revive screen.
        CenterFPU.Getinstance.BeATK(-1000);
        Assert.Equal(1f, race.Record.PlayerHp);
        Assert.False(race.Resurgence.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AShotHurtsOnlyWhatHasItsTargetTagAndGoesWhenItsTimeEnds()
    {
        StartRace(1);
        GameObject monster = race.Monster(1, 2, 100);
        Engine.Step(1);
        MonsterLife life = monster.GetComponent<MonsterLife>();
        int full = life.getHud();
        // The car's first EffectATK child, found even when inactive, serves as the template for
        // car shots; the monster's zidan child serves for monster shots.
        GameObject carshot = race.Car.GetComponentsInChildren<EffectATK>(true)[0].gameObject;
        GameObject monstershot = monster.transform.Find("zidan").gameObject;

        // A monster's shot lying on the monster and the car's shot lying on the car hurt neither.
        EffectAtk_Monster onmonster = Fire<EffectAtk_Monster>(monstershot, monster.transform.position);
        // As the health asserts show, the 0 speed keeps the shot still, the fourth value is its
        // damage, and it goes after the 1f time.
        onmonster.Init(new object[] { "Player", Vector3.forward, 0f, 10, 1f, 1, new Vector2(0, 0) });
        // Puts the monster shot on the track's zidans list, which is checked below to lose it when
        // it expires.
        CenterFPU.Getinstance.ZidanAdd(onmonster.gameObject);
        EffectATK oncar = Fire<EffectATK>(carshot, race.Car.transform.position);
        oncar.Init("Enemy", Vector3.forward, 0f, 5, 1f);
        Engine.Step(2);
        Assert.Equal(full, life.getHud());
        Assert.Equal(1f, race.Record.PlayerHp);
        // Unity's bool conversion is false for a destroyed object, so this proves both shots still
        // exist.
        Assert.True(onmonster.gameObject && oncar.gameObject);

        // The car's shot that reaches the monster hurts it once and goes, showing the damage.
        EffectATK atmonster = Fire<EffectATK>(carshot, monster.transform.position - new Vector3(0, 0, 5));
        // Starts 5 behind the monster and flies forward at 60, so the six frames that follow carry
        // it into the monster.
        atmonster.Init("Enemy", Vector3.forward, 60f, 3, 1f);
        Engine.Step(6);
        Assert.False(atmonster.gameObject);
        Assert.Equal(full - 3, life.getHud());
        Assert.Equal(3, race.Record._hurtout);
        // A hit of 3 shows as 30 on the spawned hurt label.
        Assert.Equal("30", race.HurtLabel.transform.parent.Find("hurtlabel(Clone)").GetComponent<UILabel>().text);

        // The monster's shot that reaches the car hurts the player and goes.
        EffectAtk_Monster atcar = Fire<EffectAtk_Monster>(monstershot, race.Car.transform.position + new Vector3(0, 0, 5));
        atcar.Init("Player", Vector3.back, 60f, 10, 1f, 1, new Vector2(0, 0));
        Engine.Step(6);
        Assert.False(atcar.gameObject);
        Assert.Equal(Hp(player.MaxHP - 10), race.Record.PlayerHp);

        // The shots that met nothing go when their time ends and leave the shot list.
        Engine.Run(1f);
        Assert.False(onmonster.gameObject || oncar.gameObject);
        // Reads the track's zidans list by name to check that the expired shot was taken off it.
        Assert.DoesNotContain(onmonster.gameObject, Engine.Get<List<GameObject>>(race.Track, "zidans"));
        Assert.Equal(full - 3, life.getHud());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AMonsterRunIntoHurtsTheCarAndGoesUncountedAndShotsBreakOnlyBreakableObstacles()
    {
        StartRace(1);
        // Put so close that it runs into the car within two frames, costing 10 health without
        // counting as a kill.
        GameObject monster = race.Monster(1, 2, 2);
        Engine.Step(2);
        Assert.Equal(Hp(player.MaxHP - 10), race.Record.PlayerHp);
        Assert.False(monster);
        Assert.Equal(0, race.Record._monsterkill);
        Assert.Empty(race.Track.enemys);

        GameObject carshot = race.Car.GetComponentsInChildren<EffectATK>(true)[0].gameObject;
        Vector3 ahead = race.Car.transform.position + new Vector3(0, 0, 60);
        // The wall sits one lane over (x -3.2) and the crate straight ahead, both 60 in front of
        // the car.
        GameObject wall = Fire<ObstacleCollider>(race.Track.zhangais[0], ahead + new Vector3(-3.2f, 0, 0)).gameObject;
        GameObject crate = Fire<ObstacleCollider>(race.Track.zhangais[1], ahead).gameObject;
        // Each round fires one 10-damage shot at each obstacle. The crate must still exist at the
        // start of every round and be gone after the third, while the wall survives all three.
        for (int i = 0; i < 3; i++)
        {
            Assert.True(crate);
            foreach (GameObject target in new[] { wall, crate }) Fire<EffectATK>(carshot, target.transform.position - new Vector3(0, 0, 5)).Init("Enemy", Vector3.forward, 60f, 10, 1f);
            Engine.Step(6);
        }
        Assert.False(crate);
        Assert.True(wall);
        // No copied car shot is left, so shots that hit the wall go as well.
        Assert.DoesNotContain(Engine.All(), o => o.name == "zidan1(Clone)");
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PickupsRunOverPayGoldGemsAndSkillItemsAndTheHudShowsThem()
    {
        player = StartPlayer();
        race = RaceScene.Start(player, "UnlimitedModel", 0, "1");
        // Lets the car get moving first; the drops are placed 10, 15, 20 and 25 ahead in its path.
        Engine.Run(0.2f);
        CenterFPU c = CenterFPU.Getinstance;
        GameObject[] drops = { c.jinbi, c.zuanshi, c.item3, c.item4 };
        string[] types = { "gold", "zuanshi", "skill3", "skill4" };
        for (int i = 0; i < 4; i++)
        {
            GameObject g = Fire<DropItem>(drops[i], race.Car.transform.position + new Vector3(0, 0, 10 + 5 * i)).gameObject;
            g.GetComponent<DropItem>().init(types[i], 1);
        }
        // Before any pickup the defense skill has no charge, so its buy button is shown.
        Assert.True(race.MainUI.DefenseSkillBtn.transform.Find("Btn_buy").gameObject.activeSelf);
        Engine.Run(2f);
        Assert.Equal(1, player.gold);
        Assert.Equal(1, player.zuanshi);
        Assert.Equal("1", race.Gold.text);
        Assert.Equal("1", race.Zuanshi.text);
        Assert.Equal(1, race.Record._goldget);
        foreach (GameObject b in new[] { race.MainUI.DefenseSkillBtn, race.MainUI.FinalSkillBtn })
        {
            // The skill counts show as two digits, and the buy buttons hide once there is a
            // charge.
            Assert.Equal("01", b.transform.Find("Label").GetComponent<UILabel>().text);
            Assert.False(b.transform.Find("Btn_buy").gameObject.activeSelf);
        }
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ASwipeStopsAtTheOuterLaneAShortOneIsNoneAndOnlyEnemiesUnder50AheadAreChased()
    {
        StartRace(1);
        Transform car = race.Car.transform;
        Engine.Run(4f);
        // Lanes are 3.2 apart. Two long swipes move the car to 3.2 and then 6.4. Once the car is
        // past x 6, the later entries use a short swipe of 5, which must leave it at 6.4.
        foreach (float x in new[] { 3.2f, 6.4f, 6.4f, 6.4f })
        {
            RaceScene.Swipe(x == 6.4f && car.position.x > 6 ? 5 : 100);
            Engine.Run(0.5f);
            Assert.Equal(x, car.position.x, 0.1f);
        }
        // The index matches x / 3.2: 6.4 gives 2, and later -3.2 gives -1.
        Assert.Equal(2, CenterFPU.Getinstance.CurTrackIndex_player);

        // The far monster is 70 ahead and the near one 35. Only the near one is under 50, so only
        // tapping it makes the car chase its lane.
        GameObject far = race.Monster(1, 0, 70), near = race.Monster(2, 1, 35);
        Engine.Step(1);
        RaceScene.TapAt(far);
        Engine.Run(0.5f);
        Assert.Equal(6.4f, car.position.x, 0.1f);
        RaceScene.TapAt(near);
        Engine.Run(1f);
        Assert.Equal(-3.2f, car.position.x, 0.5f);
        Assert.Equal(-1, CenterFPU.Getinstance.CurTrackIndex_player);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ACurvesEntryForThePlayerLeavesMonstersAloneAndItsEntryForMonstersSteersThem()
    {
        race = RaceScene.Start(StartPlayer(), "UnlimitedModel", 0, "1");
        Assert.True(RaceScene.RunUntil(() => race.Track.enemys.Count > 0, 15));
        // Set to 1 so that the wait below sees a curve appear.
        race.Track.CurveCreatePro = 1f;
        Assert.True(RaceScene.RunUntil(() => race.Curve.activeSelf, 10));
        MonsterControl m = race.Track.enemys[0].GetComponent<MonsterControl>();
        // The enemy is put on each gate in turn. Its Swerve flag, read by name, must stay false at
        // exit and enter and turn true only at enter_monster.
        foreach (string gate in new[] { "exit", "enter", "enter_monster" })
        {
            m.transform.position = race.Curve.transform.Find(gate).position;
            Engine.Step(2);
            Assert.Equal(gate == "enter_monster", Engine.Get<bool>(m, "Swerve"));
        }
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheFinalSkillTakesAwayTheObstaclesAndHurtsTheBossWithItsBonuses()
    {
        player = StartPlayer();
        // Marks the boss hint as seen, as the replay test shows it recorded, so no hint stops the
        // race.
        player.IsBossKillTishi = true;
        player.UseItemAdd(1, 1);
        player.UseItemAdd(4, 1);
        race = RaceScene.Start(player, "StoryModel", 8);
        Assert.True(player.item1xiaogouhave && player.ALLAttributeAdd);
        GameObject boss = null;
        // Dodges obstacles while waiting up to 40 for the track's current boss to exist and start
        // attacking.
        Assert.True(race.Dodge(() => (boss = Engine.Get<GameObject>(race.Track, "curboss")) && boss.GetComponent<BossAI>().StartAtk, 40));
        // The lambda uses Unity's bool conversion, so this picks the last obstacle that has not
        // been destroyed.
        GameObject obstacle = race.Track.obscales.Last(o => o);

        Engine.Tap(race.MainUI.FinalSkillBtn);
        Engine.Run(0.5f);
        Assert.False(obstacle);
        MonsterLife life = boss.GetComponent<MonsterLife>();
        int hp = life.getHud();
        Engine.Run(1.4f);
        // SkillHurt 50, +20% with item 1 is 60, +5% with the first set is 63.
        Assert.Equal(hp - 63, life.getHud());
        // The record holds the boss's health as a fraction of 150, and the tip shows it truncated
        // to a percent: 75 left gives 0.5 and "50%".
        Assert.Equal((float)(hp - 63) / 150, race.Record.BossHud, 3);
        Assert.Equal((int)((float)(hp - 63) / 150 * 100) + "%", race.Label("Panel_main/takstip/boss").text);
        RaceScene.EndSkillClip();
        Engine.Run(0.1f);
        Assert.True(boss);

        // Two shots landing in the frame that kills the boss leave its goal's tip at 0%.
        GameObject carshot = race.Car.GetComponentsInChildren<EffectATK>(true)[0].gameObject;
        // Each shot carries the boss's whole remaining health, so together they would overkill it
        // in one frame; the record and the tip must still stop at 0.
        for (int i = 0; i < 2; i++) Fire<EffectATK>(carshot, boss.transform.position - new Vector3(0, 0, 5)).Init("Enemy", Vector3.forward, 60f, life.getHud(), 1f);
        Assert.True(RaceScene.RunUntil(() => !boss, 1));
        Assert.Equal(0f, race.Record.BossHud);
        Assert.Equal("0%", race.Label("Panel_main/takstip/boss").text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheFinalSkillCanKillTheBoss()
    {
        player = StartPlayer();
        player.IsBossKillTishi = true;
        player.UseItemAdd(4, 1);
        race = RaceScene.Start(player, "StoryModel", 8);
        GameObject boss = null;
        Assert.True(race.Dodge(() => (boss = Engine.Get<GameObject>(race.Track, "curboss")) && boss.GetComponent<BossAI>().StartAtk, 40));
        // A shot leaves the boss less health than the skill's damage; the skill's hit kills it.
        GameObject carshot = race.Car.GetComponentsInChildren<EffectATK>(true)[0].gameObject;
        Fire<EffectATK>(carshot, boss.transform.position - new Vector3(0, 0, 5)).Init("Enemy", Vector3.forward, 60f, boss.GetComponent<MonsterLife>().getHud() - 40, 1f);
        Assert.True(RaceScene.RunUntil(() => boss.GetComponent<MonsterLife>().getHud() == 40, 1));

        Engine.Tap(race.MainUI.FinalSkillBtn);
        // 1.9 s covers the 0.5 and 1.4 s that the skill took to land in the previous test.
        Engine.Run(1.9f);
        Assert.False(boss);
        Assert.True(race.Record._bosskill);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void CombosCountTheHitsOnceThePlayHasStartedAndLapseThreeSecondsAfterTheLast()
    {
        StartRace(1);
        MonsterLife life = race.Monster(2, 0, 100).GetComponent<MonsterLife>();
        UILabel label = race.Combo.transform.Find("combo/Label").GetComponent<UILabel>();
        // Waits until play has started, since combos only count from then.
        Engine.Run(5f);
        life.BeATK(1);
        life.BeATK(1);
        Engine.Step(1);
        Assert.True(race.Combo.activeSelf);
        Assert.Equal("2", label.text);
        // Each hit restarts the lapse. After the third hit, 2.9 s later the combo still shows, and
        // 0.2 s more (3.1 s) hides it. The next hit starts again at 1.
        Engine.Run(2.9f);
        life.BeATK(1);
        Assert.Equal("3", label.text);
        Engine.Run(2.9f);
        Assert.True(race.Combo.activeSelf);
        Engine.Run(0.2f);
        Assert.False(race.Combo.activeSelf);
        life.BeATK(1);
        Assert.Equal("1", label.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheKillStagesHintStopsTimeUntilClosedAndIsRecordedSoItShowsOnce()
    {
        player = StartPlayer();
        race = RaceScene.Start(player, "StoryModel", 3);
        Engine.Run(1f);
        Assert.True(race.Hint.ShowTip.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Engine.Tap(race.Hint.ShowTip.transform.Find("Btn_Close").gameObject);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(race.Hint.gameObject.activeSelf);
        GameDataMange saved = player.GetComponent<GameDataMange>();
        // Reloads the save from disk to prove the hint flag was written, not just set in memory.
        saved.Load();
        Assert.True(saved.gameData.IsMonstrKillTishi);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheFirstBossStageIsMadeTooHardAndLostItReplaysWithTheBestGearAndIsRecorded()
    {
        player = StartPlayer();
        race = RaceScene.Start(player, "StoryModel", 4);
        Engine.Run(1f);
        Engine.Tap(race.Hint.ShowTip.transform.Find("Btn_Close").gameObject);
        Engine.Run(2.1f);
        // After the hint is closed and 2.1 s pass, the stage's monster health add is 5 and its
        // attack factor 3.
        Assert.Equal(5f, race.Track.CurMonsterHpAdd);
        Assert.Equal(3f, race.Track.CurAtkPer);

        // Lost, the stage offers no revive but a replay with the best character, car and weapon.
        CenterFPU.Getinstance.BeATK(player.MaxHP);
        Assert.False(race.Resurgence.activeSelf);
        Assert.True(race.Hint.showtip3.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // Registers scene "4" so that the replay button's load request can be met.
        Engine.RegisterScene("4", () => RaceScene.Build("4"));
        Engine.Tap(race.Hint.showtip3.transform.Find("Btn_Resure").gameObject);
        Assert.Equal(new[] { "4" }, Engine.RequestedScenes);
        Assert.Equal(new[] { 5, 15, 25 }, new[] { player.chaorenid, player.carid, player.weaponid });
        Assert.Equal(180, player.MaxHP);

        // The replay keeps the stage's own strength and records the hint as seen.
        Engine.Run(1.2f);
        Assert.True(GameObject.Find("UI Root_Tracks/Panel_popup/GreenHandPanel_Track/ShowTip"));
        // The rebuilt stage's monster health add is back to 1.
        Assert.Equal(1f, GameObject.Find("GamMange_Tracks").GetComponent<TrackMange>().CurMonsterHpAdd);
        Assert.True(player.IsBossKillTishi);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>A shot copied from its template and put at p, as the shooters do before Init.</summary>
    static T Fire<T>(GameObject template, Vector3 p) where T : Component
    {
        // Instantiate copies the template's inactive state. Position is set before
        // SetActive(true), so the copy is already at p when it is enabled. GetComponent returns
        // null if the copy lacks T.
        GameObject g = Object.Instantiate(template);
        g.transform.position = p;
        g.SetActive(true);
        return g.GetComponent<T>();
    }
}
