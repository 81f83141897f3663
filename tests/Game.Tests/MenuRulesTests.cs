using UnityEngine;
using Xunit;

/// <summary>The rules the menu's switch panel and task screen add, which JOBS 5, 7 and 11 rest on.</summary>
public class MenuRulesTests : GameTest
{
    static Player LoadMenu(Player player)
    {
        Engine.RegisterScene("MainUI", MenuScene.Build);
        Engine.LoadScene("MainUI");
        Engine.Run(0.5f);
        return player;
    }

    static bool Shown(string path) { return MenuScene.Get(path).activeSelf; }
    static string Text(string path) { return MenuScene.Get(path).GetComponent<UILabel>().text; }

    [Fact]
    public void SwitchingHidesTheMenuRunsTheWarehouseCallbacksOnceWhenDoneAndShowsTheMenuAgainOnTheWayBack()
    {
        Player player = LoadMenu(StartPlayer());
        MainUI_SwitchPanel switchpanel = MenuScene.Get("SwitchPanel").GetComponent<MainUI_SwitchPanel>();
        Assert.Equal("100", Text("Panel_Menu/Btn_car/HP/Label"));
        Assert.True(Shown("SwitchPanel/Menu/1") && Shown("SwitchPanel/Menu/11") && Shown("SwitchPanel/Menu/21"));

        int runs = 0;
        bool? sortflag = null;
        Engine.Tap(MenuScene.Get("Panel_Menu/Btn_car"));
        switchpanel.del += () => runs++;
        MainUI_SwitchPanel.SortInit carsortinit = switchpanel.del1;
        switchpanel.del1 = flag => { sortflag = flag; carsortinit(flag); };
        Assert.False(Shown("Panel_Menu"));
        Assert.True(Shown("Panel_canku"));
        Assert.False(Shown("SwitchPanel/Menu/1") || Shown("SwitchPanel/Menu/11") || Shown("SwitchPanel/Menu/21"));
        Engine.Step();
        Assert.Equal(0, runs);
        Assert.Equal("cangku_car1", MenuScene.Get("Panel_canku/Btn_car").GetComponent<UIButton>().normalSprite);

        Engine.Run(0.5f);
        Assert.Equal(1, runs);
        Assert.False(sortflag);
        Assert.Equal("cangku_car2", MenuScene.Get("Panel_canku/Btn_car").GetComponent<UIButton>().normalSprite);
        Assert.True(Shown("SwitchPanel/Canku/11"));

        Transform list = MenuScene.Get("Panel_canku/ItemList").transform;
        Vector3 dragged = new Vector3(0f, 300f, 0f);
        list.localPosition = dragged;
        player.goldAdd(100);
        Engine.Tap(MenuScene.Get("Panel_canku/Btn_up"));
        Engine.Tap(MenuScene.Get("biaoti/Btn_Back"));
        Assert.Equal(Vector3.zero, list.localPosition);
        Assert.True(Shown("Panel_Menu"));
        Assert.False(Shown("Panel_canku") || Shown("SwitchPanel/Canku/11"));
        Engine.Run(0.5f);
        Assert.Equal("110", Text("Panel_Menu/Btn_car/HP/Label"));
        Assert.True(Shown("Panel_Menu/Btn_car/LV/LV1"));
        Assert.True(Shown("SwitchPanel/Menu/1") && Shown("SwitchPanel/Menu/11") && Shown("SwitchPanel/Menu/21"));
        Assert.Equal("Panel_Menu", MenuScene.Get("biaoti").GetComponent<MainUI_biaotiBtnClick>().curpanelname);

        Engine.Tap(MenuScene.Get("Panel_Menu/Btn_weapon"));
        list.localPosition = dragged;
        Engine.Run(0.5f);
        Assert.Equal(1, runs);
        Assert.Equal(Vector3.zero, list.localPosition);
        Assert.Equal("cangku_weapon2", MenuScene.Get("Panel_canku/Btn_weapon").GetComponent<UIButton>().normalSprite);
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
        LoadMenu(player);
        Assert.Equal("2", Text("Panel_Menu/Btn_Task/title/Label"));

        Engine.Tap(MenuScene.Get("Panel_Menu/Btn_Task"));
        Engine.Run(0.3f);
        Assert.Equal("TaskPanel", MenuScene.Get("biaoti").GetComponent<MainUI_biaotiBtnClick>().curpanelname);
        Assert.Equal("Play 1 story run", Text("TaskPanel/Greenhand/item1/introduce"));
        Assert.True(Shown("TaskPanel/Greenhand/item1/Btn_Get"));
        Assert.Equal("0/1", Text("TaskPanel/Greenhand/item3/progress"));
        Assert.False(Shown("TaskPanel/Greenhand/item3/Btn_Get"));
        Assert.Equal("1/3", Text("TaskPanel/Day/item1/progress"));

        Engine.Tap(MenuScene.Get("TaskPanel/Greenhand/item3/Btn_Get"));
        Assert.Equal(0, player.gold);
        Engine.Tap(MenuScene.Get("TaskPanel/Greenhand/item1/Btn_Get"));
        Assert.Equal(100, player.gold);
        Assert.Equal("100", Text("biaoti/gold"));
        Assert.Equal("1", Text("Panel_Menu/Btn_Task/title/Label"));
        Assert.True(Shown("TaskPanel/Greenhand/item4/mask"));
        Assert.False(Shown("TaskPanel/Greenhand/item4/Btn_Get"));
        Engine.Tap(MenuScene.Get("TaskPanel/Greenhand/item4/Btn_Get"));
        Assert.Equal(100, player.gold);

        Engine.Tap(MenuScene.Get("TaskPanel/Greenhand/item1/Btn_Get"));
        Assert.Equal(10, player.zuanshi);
        Assert.False(Shown("Panel_Menu/Btn_Task/title"));

        player.GuankatiaozhanCountClear_Day();
        Engine.Tap(MenuScene.Get("biaoti/Btn_Back"));
        Engine.Run(0.3f);
        Assert.False(Shown("TaskPanel"));
        Engine.Tap(MenuScene.Get("Panel_Menu/Btn_Task"));
        Assert.Equal("0/3", Text("TaskPanel/Day/item1/progress"));
        Assert.Equal(100, player.gold);
        Assert.Empty(Engine.Errors);
    }
}
