// The main menu scene (MainUI) made the way scene loading would: the title bar, the menu, the
// warehouse, the task screen and the switch panel with its models, each object under the name
// the scripts look it up by and with its fields set. The persistent player object comes from
// the start scene: start it first. Panels the menu opens that are not made here are left unset.
using System.Collections.Generic;
using UnityEngine;

public static class MenuScene
{
    /// <summary>A UI object under the root by path; inactive ones too.</summary>
    public static GameObject Get(string path) { return GameObject.Find("UI Root").transform.Find(path).gameObject; }

    public static void Build()
    {
        Transform root = StartScene.Make("UI Root", null, true).transform;
        LoadingPanel loading = StartScene.Make("LoadingPanel", root, false).AddComponent<LoadingPanel>();

        GameObject menupanel = StartScene.Make("Panel_Menu", root, true);
        MainUI_Menu menu = menupanel.AddComponent<MainUI_Menu>();
        MainUI_MenuBtnClick menuclick = menupanel.AddComponent<MainUI_MenuBtnClick>();
        GameObject canku = StartScene.Make("Panel_canku", root, false);
        MainUI_CanKu cankuitems = canku.AddComponent<MainUI_CanKu>();
        MainUI_CanKuBtnClick cankuclick = canku.AddComponent<MainUI_CanKuBtnClick>();
        GameObject taskpanel = StartScene.Make("TaskPanel", root, false);
        MainUI_TaskPanel tasks = taskpanel.AddComponent<MainUI_TaskPanel>();

        // The models stand in two places; the panel's tween moves the view between them.
        GameObject switchobject = StartScene.Make("SwitchPanel", root, true);
        MainUI_SwitchPanel switchpanel = switchobject.AddComponent<MainUI_SwitchPanel>();
        TweenPosition TP = Tween<TweenPosition>(switchobject, 0.5f);
        TP.to = new Vector3(-2000f, 0f, 0f);
        Engine.Set(switchpanel, "MenuPanel", menupanel);
        Engine.Set(switchpanel, "CanKuPanel", canku);
        Engine.Set(switchpanel, "TP", TP);
        foreach (string where in new[] { "Menu", "Canku" })
        {
            Transform place = StartScene.Make(where, switchobject.transform, true).transform;
            foreach (int id in new[] { 1, 2, 3, 4, 5, 11, 12, 13, 14, 15, 21, 22, 23, 24, 25 })
            {
                GameObject model = StartScene.Make(id.ToString(), place, false);
                MainUI_AnimatorControl control = model.AddComponent<MainUI_AnimatorControl>();
                Engine.Set(control, "ismainui", true);
                if (id <= 5) Engine.Set(control, "anim", model.AddComponent<Animator>());
                else Engine.Set(control, "TR", model.AddComponent<TweenRotation>());
            }
        }

        // The title bar: back, the gold and gem counters and their popups.
        GameObject bar = StartScene.Make("biaoti", root, true);
        MainUI_biaotiBtnClick biaoti = bar.AddComponent<MainUI_biaotiBtnClick>();
        Button(bar.transform, "Btn_Back", biaoti.BackClick);
        biaoti.goldlabel = Widget<UILabel>(bar.transform, "gold");
        biaoti.zuanshilabel = Widget<UILabel>(bar.transform, "zuanshi");
        biaoti.goldtp = Tween<TweenPosition>(Widget<UILabel>(bar.transform, "goldtip").gameObject, 1f);
        biaoti.goldta = Tween<TweenAlpha>(biaoti.goldtp.gameObject, 1f);
        biaoti.zuanshitp = Tween<TweenPosition>(Widget<UILabel>(bar.transform, "zuanshitip").gameObject, 1f);
        biaoti.zuanshita = Tween<TweenAlpha>(biaoti.zuanshitp.gameObject, 1f);
        biaoti.loadingpanel = loading;
        Engine.Set(biaoti, "menupanel", menupanel);
        Engine.Set(biaoti, "cankupanel", canku);
        Engine.Set(biaoti, "TaskPanel", taskpanel);
        Engine.Set(biaoti, "switchpanel", switchpanel);

        // The menu: the equipped character, car and weapon, each a button into the warehouse.
        GameObject btnchaoren = Equipment(menupanel.transform, "Btn_chaoren", "skill/Sprite", menuclick.ChaoRenClick);
        GameObject btncar = Equipment(menupanel.transform, "Btn_car", "HP/Label", menuclick.CarClick);
        GameObject btnweapon = Equipment(menupanel.transform, "Btn_weapon", "hurt/Label", menuclick.WeaponClick);
        Button(menupanel.transform, "Btn_CanKu", menuclick.CanKuClick);
        GameObject taskbtn = Button(menupanel.transform, "Btn_Task", menuclick.TaskClick).gameObject;
        Widget<UILabel>(taskbtn.transform, "title/Label");
        Engine.Set(menu, "Btn_chaoren", btnchaoren);
        Engine.Set(menu, "Btn_car", btncar);
        Engine.Set(menu, "Btn_weapon", btnweapon);
        Engine.Set(menu, "switchpanel", switchpanel);
        Engine.Set(menuclick, "CanKuPanel", canku);
        Engine.Set(menuclick, "mainbiao", biaoti);
        Engine.Set(menuclick, "maincankubtnclick", cankuclick);
        Engine.Set(menuclick, "Taskpanel", taskpanel);
        Engine.Set(menuclick, "TaskBtn", taskbtn);
        Engine.Set(menuclick, "switchpanel", switchpanel);

        // The warehouse: three tabs, five item slots in a list, the action buttons.
        Engine.Set(cankuclick, "chaorenbtn", Button(canku.transform, "Btn_chaoren", cankuclick.chaorenbtnclick, "cangku_chaoren1").gameObject);
        Engine.Set(cankuclick, "carbtn", Button(canku.transform, "Btn_car", cankuclick.carbtnclick, "cangku_car1").gameObject);
        Engine.Set(cankuclick, "weaponbtn", Button(canku.transform, "Btn_weapon", cankuclick.weaponbtnclick, "cangku_weapon1").gameObject);
        GameObject list = StartScene.Make("ItemList", canku.transform, true);
        MainUI_CanKuItemWrap wrap = list.AddComponent<MainUI_CanKuItemWrap>();
        EventDelegate.Callback[] itemclicks = { cankuclick.ItemClick1, cankuclick.ItemClick2, cankuclick.ItemClick3, cankuclick.ItemClick4, cankuclick.ItemClick5 };
        for (int i = 0; i < 5; i++)
        {
            Transform item = Button(list.transform, "item" + (i + 1), itemclicks[i]).transform;
            foreach (string part in new[] { "itemname", "HP", "Skillico/Sprite", "equipico", "mask" }) Widget<UISprite>(item, part);
            Widget<UILabel>(item, "HP/Label");
            Widget<UISprite>(item, "lockico").gameObject.SetActive(false);
            Pips(item);
            cankuitems.items.Add(item.gameObject);
        }
        Engine.Set(cankuclick, "equipbtn", Button(canku.transform, "Btn_equip", cankuclick.equipbtnclick).gameObject);
        cankuclick.UnLockTP = PriceButton(canku.transform, "Btn_unlock", cankuclick.Unlockbtnclick);
        cankuclick.UpTP = PriceButton(canku.transform, "Btn_up", cankuclick.UPbtnclick);
        Engine.Set(cankuclick, "unlockbtn", cankuclick.UnLockTP.gameObject);
        Engine.Set(cankuclick, "upbtn", cankuclick.UpTP.gameObject);
        Engine.Set(cankuclick, "UpmaxBtn", Button(canku.transform, "Btn_upmax", cankuclick.UpMax).gameObject);
        Engine.Set(cankuclick, "LevelMaxBtn", StartScene.Make("LevelMax", canku.transform, false));
        Engine.Set(cankuclick, "maincanku", cankuitems);
        Engine.Set(cankuclick, "CanKuItemWrap", wrap);
        Engine.Set(cankuclick, "switchpanel", switchpanel);
        cankuitems.LevelUpEffect = StartScene.Make("LevelUpEffect", canku.transform, false);
        Engine.Set(cankuitems, "mainbiaoti", biaoti);
        Engine.Set(cankuitems, "wrap", wrap);
        Engine.Set(cankuitems, "menu", menu);

        // The task screen: a slot per entry of the three task lists.
        Engine.Set(tasks, "biaoti", biaoti);
        Engine.Set(tasks, "menubtnclick", menuclick);
        TweenScale TS = Tween<TweenScale>(taskpanel, 0.3f);
        TS.from = Vector3.zero;
        Engine.Set(tasks, "TS", TS);
        foreach (KeyValuePair<string, int> group in new Dictionary<string, int> { { "Greenhand", 4 }, { "Day", 3 }, { "Achievement", 4 } })
        {
            List<GameObject> slots = new List<GameObject>();
            for (int i = 1; i <= group.Value; i++)
            {
                Transform slot = StartScene.Make("item" + i, Widget<Transform>(taskpanel.transform, group.Key), true).transform;
                foreach (string part in new[] { "name", "awardkind", "mask", "Btn_Get" }) Widget<UISprite>(slot, part);
                foreach (string part in new[] { "introduce", "progress", "awardnum" }) Widget<UILabel>(slot, part);
                slots.Add(slot.gameObject);
            }
            Engine.Set(tasks, group.Key + "items", slots);
        }
    }

    /// <summary>The component on the object at path under parent, making what is missing.</summary>
    static T Widget<T>(Transform parent, string path) where T : Component
    {
        Transform t = parent;
        foreach (string part in path.Split('/'))
        {
            Transform child = t.Find(part);
            t = child != null ? child : StartScene.Make(part, t, true).transform;
        }
        T found = t.GetComponent<T>();
        return found != null ? found : t.gameObject.AddComponent<T>();
    }

    static T Tween<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.AddComponent<T>();
        tween.duration = duration;
        tween.enabled = false;
        return tween;
    }

    static UIButton Button(Transform parent, string name, EventDelegate.Callback click, string sprite = "")
    {
        UIButton button = Widget<UIButton>(parent, name);
        button.normalSprite = sprite;
        button.onClick.Add(new EventDelegate(click));
        return button;
    }

    /// <summary>A button with its price (Label and Sprite) that slides in with its tween.</summary>
    static TweenPosition PriceButton(Transform parent, string name, EventDelegate.Callback click)
    {
        Transform button = Button(parent, name, click).transform;
        button.gameObject.AddComponent<UISprite>().height = 60;
        Widget<UILabel>(button, "Label");
        Widget<UISprite>(button, "Sprite");
        return Tween<TweenPosition>(button.gameObject, 0.3f);
    }

    /// <summary>A menu equipment button: name icon, its figure, lock and ten level pips.</summary>
    static GameObject Equipment(Transform parent, string name, string figure, EventDelegate.Callback click)
    {
        Transform button = Button(parent, name, click).transform;
        Widget<UISprite>(button, "name");
        if (figure.EndsWith("Label")) Widget<UILabel>(button, figure);
        else Widget<UISprite>(button, figure);
        StartScene.Make("Lock", button, false);
        Pips(button);
        return button.gameObject;
    }

    static void Pips(Transform parent)
    {
        Transform lv = StartScene.Make("LV", parent, true).transform;
        for (int i = 1; i <= 10; i++) Widget<UISprite>(lv, "LV" + i);
    }
}
