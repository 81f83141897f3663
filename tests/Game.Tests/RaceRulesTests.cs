using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The race's rules the jobs rest on: the player's health and the shots.</summary>
public class RaceRulesTests : GameTest
{
    RaceScene race;
    Player player;

    /// <summary>A story race on the given stage, started and run past its first frames.</summary>
    void StartRace(int track)
    {
        player = StartPlayer();
        player.GameModel = "StoryModel";
        player.curtrackid = track;
        Engine.Build(() => race = RaceScene.Build());
        Engine.Step(2);
    }

    float Hp(int hp) { return (float)hp / player.MaxHP; }

    [Fact]
    public void HealthAtZeroOpensTheReviveScreenOnceAndReviveHealsToMaxHP()
    {
        StartRace(1);
        player.zuanshiAdd(10);
        int max = player.MaxHP;
        Transform price = race.Resurgence.transform.Find("GameObject/CD/Btn_Resurgence/Label");

        CenterFPU.Getinstance.BeATK(max / 2);
        Assert.Equal(Hp(max - max / 2), race.Record.PlayerHp);
        Assert.Equal(Hp(max - max / 2), race.HP.value);
        Assert.False(race.Resurgence.activeSelf);

        CenterFPU.Getinstance.BeATK(max);
        Assert.Equal(0f, race.Record.PlayerHp);
        Assert.True(race.Resurgence.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("10", price.GetComponent<UILabel>().text);

        // Hits after the health is gone change nothing and do not open the screen again.
        CenterFPU.Getinstance.BeATK(5);
        Assert.Equal("10", price.GetComponent<UILabel>().text);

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
        player.UseItemAdd(3, 1);
        int max = player.MaxHP;
        CenterFPU.Getinstance.BeATK(10);

        Engine.Tap(race.MainUI.DefenseSkillBtn);
        Assert.True(race.Car.transform.Find("wudi_hudun").gameObject.activeSelf);
        CenterFPU.Getinstance.BeATK(30);
        Assert.Equal(Hp(max - 10), race.Record.PlayerHp);
        CenterFPU.Getinstance.BeATK(-4);
        Assert.Equal(Hp(max - 6), race.Record.PlayerHp);

        Engine.Run(5.1f);
        Assert.False(race.Car.transform.Find("wudi_hudun").gameObject.activeSelf);
        CenterFPU.Getinstance.BeATK(30);
        Assert.Equal(Hp(max - 36), race.Record.PlayerHp);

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
        GameObject carshot = race.Car.GetComponentsInChildren<EffectATK>(true)[0].gameObject;
        GameObject monstershot = monster.transform.Find("zidan").gameObject;

        // A monster's shot lying on the monster and the car's shot lying on the car hurt neither.
        EffectAtk_Monster onmonster = Fire<EffectAtk_Monster>(monstershot, monster.transform.position);
        onmonster.Init(new object[] { "Player", Vector3.forward, 0f, 10, 1f, 1, new Vector2(0, 0) });
        CenterFPU.Getinstance.ZidanAdd(onmonster.gameObject);
        EffectATK oncar = Fire<EffectATK>(carshot, race.Car.transform.position);
        oncar.Init("Enemy", Vector3.forward, 0f, 5, 1f);
        Engine.Step(2);
        Assert.Equal(full, life.getHud());
        Assert.Equal(1f, race.Record.PlayerHp);
        Assert.True(onmonster.gameObject && oncar.gameObject);

        // The car's shot that reaches the monster hurts it once and goes, showing the damage.
        EffectATK atmonster = Fire<EffectATK>(carshot, monster.transform.position - new Vector3(0, 0, 5));
        atmonster.Init("Enemy", Vector3.forward, 60f, 3, 1f);
        Engine.Step(6);
        Assert.False(atmonster.gameObject);
        Assert.Equal(full - 3, life.getHud());
        Assert.Equal(3, race.Record._hurtout);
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
        Assert.DoesNotContain(onmonster.gameObject, Engine.Get<List<GameObject>>(race.Track, "zidans"));
        Assert.Equal(full - 3, life.getHud());
        Assert.Empty(Engine.Errors);
    }

    /// <summary>A shot copied from its template and put at p, as the shooters do before Init.</summary>
    static T Fire<T>(GameObject template, Vector3 p) where T : Component
    {
        GameObject g = Object.Instantiate(template);
        g.transform.position = p;
        g.SetActive(true);
        return g.GetComponent<T>();
    }
}
