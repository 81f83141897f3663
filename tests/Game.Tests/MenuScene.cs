// The main menu scene (MainUI) made the way scene loading would: the title bar, the menu with
// its set browser, the warehouse, the task screen, the switch panel with its models, the sign-in,
// the shop, the gift packs, the settings, the top-up panel, mode select and the stage panel, and
// the beginner guide, each object under the name the scripts look it up by and with its fields
// set. The persistent player object comes from the start scene: start it first.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the whole MainUI object tree under one active UI Root and gives the tests path-based ways
/// to read and tap it. Load hands Build to Engine as the scene's builder, loads the scene and runs
/// half a second of game time. Build creates each panel, adds its scripts and fills their
/// references, some as public fields and some through Engine.Set by member name, so an object is
/// always made before it is handed to a script. Small helpers make any missing path segment, add
/// components, attach click delegates and leave tweens stopped until a script plays them.
/// </summary>
public static class MenuScene
{
    /// <summary>A UI object under the root by path; inactive ones too.</summary>
    public static GameObject Get(string path) { return GameObject.Find("UI Root").transform.Find(path).gameObject; }
    /// <summary>
    /// Reads activeSelf, the object's own flag, so a child switched on under a hidden panel still
    /// counts as shown; tests check parent and child together where that matters.
    /// </summary>
    public static bool Shown(string path) { return Get(path).activeSelf; }
    /// <summary>
    /// Expects a UILabel on the object; these are the paths Build gave a label through
    /// Widget&lt;UILabel&gt;.
    /// </summary>
    public static string Text(string path) { return Get(path).GetComponent<UILabel>().text; }
    /// <summary>
    /// Reads the UISprite's current sprite name, which the scripts set at run time; Build leaves
    /// most of them empty.
    /// </summary>
    public static string Sprite(string path) { return Get(path).GetComponent<UISprite>().spriteName; }
    /// <summary>
    /// Reads normalSprite, which Button seeds from its sprite argument; tab and claim buttons are
    /// checked through it, for example a shop tab ending in 1 when idle and 2 when its page is
    /// open.
    /// </summary>
    public static string ButtonSprite(string path) { return Get(path).GetComponent<UIButton>().normalSprite; }
    /// <summary>
    /// Taps by path through Engine.Tap; objects Build gave no button, like the mode cards, are
    /// tapped with Engine.Tap directly in the tests.
    /// </summary>
    public static void Tap(string path) { Engine.Tap(Get(path)); }

    /// <summary>Loads MainUI as the start scene's Start does and lets it settle.</summary>
    public static void Load()
    {
        // Registers Build under the scene name the scripts load, so any later load of MainUI,
        // including one a script asks for, rebuilds this same tree.
        Engine.RegisterScene("MainUI", Build);
        Engine.LoadScene("MainUI");
        // Half a second outlasts the 0.5-second and 0.3-second tweens set up here, so tests start
        // from a settled screen.
        Engine.Run(0.5f);
    }

    /// <summary>
    /// Order matters only for references: every object handed to a script is made first, and panels
    /// that start hidden are created inactive through the last argument of StartScene.Make.
    /// </summary>
    public static void Build()
    {
        // UI Root must stay active: Get reaches it with GameObject.Find, which skips inactive
        // objects, and everything under it is found with Transform.Find, which does not.
        Transform root = StartScene.Make("UI Root", null, true).transform;
        // One loading panel, hidden at first, is shared by the title bar and the stage panel;
        // leaving MainUI shows it before the next scene is requested.
        LoadingPanel loading = StartScene.Make("LoadingPanel", root, false).AddComponent<LoadingPanel>();

        GameObject menupanel = StartScene.Make("Panel_Menu", root, true);
        MainUI_Menu menu = menupanel.AddComponent<MainUI_Menu>();
        // The click handlers share Panel_Menu with MainUI_Menu, just as the warehouse and its
        // click script share Panel_canku.
        MainUI_MenuBtnClick menuclick = menupanel.AddComponent<MainUI_MenuBtnClick>();
        GameObject canku = StartScene.Make("Panel_canku", root, false);
        MainUI_CanKu cankuitems = canku.AddComponent<MainUI_CanKu>();
        MainUI_CanKuBtnClick cankuclick = canku.AddComponent<MainUI_CanKuBtnClick>();
        GameObject taskpanel = StartScene.Make("TaskPanel", root, false);
        MainUI_TaskPanel tasks = taskpanel.AddComponent<MainUI_TaskPanel>();

        // The models stand in two places; the panel's tween moves the view between them.
        GameObject switchobject = StartScene.Make("SwitchPanel", root, true);
        MainUI_SwitchPanel switchpanel = switchobject.AddComponent<MainUI_SwitchPanel>();
        // A half-second slide, stopped until the switch script plays it; the script also receives
        // it as TP.
        TweenPosition TP = Tween<TweenPosition>(switchobject, 0.5f);
        // Only the end is set, 2000 units left along x; from keeps the tween's default.
        TP.to = new Vector3(-2000f, 0f, 0f);
        // Engine.Set takes the script's own member name as a string, case and spelling included,
        // so these strings must follow any rename in the script.
        Engine.Set(switchpanel, "MenuPanel", menupanel);
        Engine.Set(switchpanel, "CanKuPanel", canku);
        Engine.Set(switchpanel, "TP", TP);
        // Only the Menu copies are collected, in id order, for the set browser's menus array.
        List<GameObject> menumodels = new List<GameObject>();
        // Both places get the same fifteen ids, so every model exists twice, for example
        // SwitchPanel/Menu/2 and SwitchPanel/Canku/2.
        foreach (string where in new[] { "Menu", "Canku" })
        {
            Transform place = StartScene.Make(where, switchobject.transform, true).transform;
            // Three groups of five: as the set tests show, ids 1 to 5 are characters, 11 to 15
            // cars and 21 to 25 weapons, and set n uses n, 10+n and 20+n.
            foreach (int id in new[] { 1, 2, 3, 4, 5, 11, 12, 13, 14, 15, 21, 22, 23, 24, 25 })
            {
                // Models start hidden; the scripts show the equipped ones, which the first menu
                // test expects to be 1, 11 and 21.
                GameObject model = StartScene.Make(id.ToString(), place, false);
                if (where == "Menu") menumodels.Add(model);
                MainUI_AnimatorControl control = model.AddComponent<MainUI_AnimatorControl>();
                Engine.Set(control, "ismainui", true);
                // Characters (ids up to 5) animate through an Animator in anim; every other model
                // gets a TweenRotation in TR and no Animator.
                if (id <= 5) Engine.Set(control, "anim", model.AddComponent<Animator>());
                else Engine.Set(control, "TR", model.AddComponent<TweenRotation>());
            }
        }

        // The title bar: back, the gold and gem counters and their popups.
        GameObject bar = StartScene.Make("biaoti", root, true);
        // The title bar script is the hub most panels receive as biaoti; it holds the counters and
        // decides what Back closes.
        MainUI_biaotiBtnClick biaoti = bar.AddComponent<MainUI_biaotiBtnClick>();
        Button(bar.transform, "Btn_Back", biaoti.BackClick);
        biaoti.goldlabel = Widget<UILabel>(bar.transform, "gold");
        biaoti.zuanshilabel = Widget<UILabel>(bar.transform, "zuanshi");
        // The gold tip gets a one-second position tween and, on the same object, a one-second
        // alpha tween; the test expects it at y 104 and fully faded just after one second, the end
        // point coming from the script.
        biaoti.goldtp = Tween<TweenPosition>(Widget<UILabel>(bar.transform, "goldtip").gameObject, 1f);
        biaoti.goldta = Tween<TweenAlpha>(biaoti.goldtp.gameObject, 1f);
        biaoti.zuanshitp = Tween<TweenPosition>(Widget<UILabel>(bar.transform, "zuanshitip").gameObject, 1f);
        biaoti.zuanshita = Tween<TweenAlpha>(biaoti.zuanshitp.gameObject, 1f);
        biaoti.loadingpanel = loading;
        // Both alpha tweens end at 0, so each tip fades out while it moves.
        biaoti.goldta.to = biaoti.zuanshita.to = 0f;
        Engine.Set(biaoti, "menupanel", menupanel);
        Engine.Set(biaoti, "cankupanel", canku);
        Engine.Set(biaoti, "TaskPanel", taskpanel);
        Engine.Set(biaoti, "switchpanel", switchpanel);
        Button(bar.transform, "Btn_Set", biaoti.SetBtnClick);
        Button(bar.transform, "Btn_zuanshi", biaoti.ZuanshiBuy);
        Button(bar.transform, "Btn_gold", biaoti.GoldBuy);

        // The menu: the equipped character, car and weapon, each a button into the warehouse.
        GameObject btnchaoren = Equipment(menupanel.transform, "Btn_chaoren", "skill/Sprite", menuclick.ChaoRenClick);
        GameObject btncar = Equipment(menupanel.transform, "Btn_car", "HP/Label", menuclick.CarClick);
        GameObject btnweapon = Equipment(menupanel.transform, "Btn_weapon", "hurt/Label", menuclick.WeaponClick);
        Button(menupanel.transform, "Btn_CanKu", menuclick.CanKuClick);
        // Kept as a GameObject so the click script can reach its badge.
        GameObject taskbtn = Button(menupanel.transform, "Btn_Task", menuclick.TaskClick).gameObject;
        // The badge label holds the number of task rewards waiting; the tests expect title hidden
        // when none are.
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
        Button(menupanel.transform, "Btn_Check", menuclick.CheckClick);
        Button(menupanel.transform, "Btn_Shop", menuclick.ShopClick);
        // Kept so the set browser can hide Start while a locked set is on show.
        GameObject startbtn = Button(menupanel.transform, "Btn_Start", menuclick.StartGame).gameObject;

        // The set browser on the menu: it shows a set's models and figures; a locked set has the
        // buy button in place of Start.
        GameObject taozuanobject = StartScene.Make("TaoZuan", menupanel.transform, true);
        TaoZuanPanel taozuan = taozuanobject.AddComponent<TaoZuanPanel>();
        taozuan.menupanel = menu;
        // Only the Menu copies, in the order 1 to 5, 11 to 15, 21 to 25.
        taozuan.menus = menumodels.ToArray();
        taozuan.ico = Widget<UISprite>(taozuanobject.transform, "ico");
        // The icon gets a bare UIButton only so its normalSprite can carry the set number the
        // tests read, starting at 1.
        taozuan.ico.gameObject.AddComponent<UIButton>();
        taozuan.Btn_for = Button(taozuanobject.transform, "Btn_for", taozuan.ForwardClick).gameObject;
        taozuan.Btn_Next = Button(taozuanobject.transform, "Btn_Next", taozuan.NextClick).gameObject;
        // Btn_Buy takes Start's place for locked sets and calls UnlockClick.
        taozuan.Btn_Buy = Button(taozuanobject.transform, "Btn_Buy", taozuan.UnlockClick).gameObject;
        taozuan.StartGameBtn = startbtn;
        // The browser's camera hangs off the root, not the panel, and starts inactive; the tests
        // expect it shown once MainUI has settled.
        taozuan.Camera = StartScene.Make("TaoZuanCamera", root, false);
        // The unlock effect stays hidden until a set is bought.
        taozuan.JieSuoSucesseffect = StartScene.Make("JieSuoSucesseffect", taozuanobject.transform, false);
        biaoti.taozhuanpanel = taozuan;

        // The warehouse: three tabs, five item slots in a list, the action buttons.
        Engine.Set(cankuclick, "chaorenbtn", Button(canku.transform, "Btn_chaoren", cankuclick.chaorenbtnclick, "cangku_chaoren1").gameObject);
        // Each tab's normal sprite ends in 1; the open tab shows its 2 sprite, as the guide test
        // expects cangku_weapon2.
        Engine.Set(cankuclick, "carbtn", Button(canku.transform, "Btn_car", cankuclick.carbtnclick, "cangku_car1").gameObject);
        Engine.Set(cankuclick, "weaponbtn", Button(canku.transform, "Btn_weapon", cankuclick.weaponbtnclick, "cangku_weapon1").gameObject);
        GameObject list = StartScene.Make("ItemList", canku.transform, true);
        // The wrap script sits on the list object and is also handed to both warehouse scripts.
        MainUI_CanKuItemWrap wrap = list.AddComponent<MainUI_CanKuItemWrap>();
        EventDelegate.Callback[] itemclicks = { cankuclick.ItemClick1, cankuclick.ItemClick2, cankuclick.ItemClick3, cankuclick.ItemClick4, cankuclick.ItemClick5 };
        for (int i = 0; i < 5; i++)
        {
            Transform item = Button(list.transform, "item" + (i + 1), itemclicks[i]).transform;
            // Every part is a sprite; the HP label is made under the HP sprite next, and Widget
            // reuses that HP object rather than making a second one.
            foreach (string part in new[] { "itemname", "HP", "Skillico/Sprite", "equipico", "mask" }) Widget<UISprite>(item, part);
            Widget<UILabel>(item, "HP/Label");
            // The lock icon starts hidden; the scripts show it for locked items, as the warehouse
            // test checks on item2.
            Widget<UISprite>(item, "lockico").gameObject.SetActive(false);
            // Ten level pips, LV1 to LV10.
            Pips(item);
            cankuitems.items.Add(item.gameObject);
        }
        Engine.Set(cankuclick, "equipbtn", Button(canku.transform, "Btn_equip", cankuclick.equipbtnclick).gameObject);
        // PriceButton returns the slide tween, not the button, so UnLockTP and UpTP are tweens
        // whose gameObject is the button itself, handed over next as unlockbtn and upbtn.
        cankuclick.UnLockTP = PriceButton(canku.transform, "Btn_unlock", cankuclick.Unlockbtnclick);
        cankuclick.UpTP = PriceButton(canku.transform, "Btn_up", cankuclick.UPbtnclick);
        Engine.Set(cankuclick, "unlockbtn", cankuclick.UnLockTP.gameObject);
        Engine.Set(cankuclick, "upbtn", cankuclick.UpTP.gameObject);
        // The test expects LevelMax shown and both upgrade buttons hidden once an item reaches
        // level 10.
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
        // A 0.3-second scale from zero opens the task screen; closing takes as long, which is why
        // tests run 0.35 seconds after Back.
        Engine.Set(tasks, "TS", Tween<TweenScale>(taskpanel, 0.3f));
        // Group name to slot count: 4 beginner, 3 daily, 4 achievement. The name is both the child
        // under TaskPanel and the start of the member filled below, so Day fills Dayitems.
        foreach (KeyValuePair<string, int> group in new Dictionary<string, int> { { "Greenhand", 4 }, { "Day", 3 }, { "Achievement", 4 } })
        {
            List<GameObject> slots = new List<GameObject>();
            for (int i = 1; i <= group.Value; i++)
            {
                // Widget<Transform> only finds or makes the group object, since every object
                // already has a Transform; the slot is then made under it.
                Transform slot = StartScene.Make("item" + i, Widget<Transform>(taskpanel.transform, group.Key), true).transform;
                foreach (string part in new[] { "name", "awardkind", "mask", "Btn_Get" }) Widget<UISprite>(slot, part);
                foreach (string part in new[] { "introduce", "progress", "awardnum" }) Widget<UILabel>(slot, part);
                slots.Add(slot.gameObject);
            }
            Engine.Set(tasks, group.Key + "items", slots);
        }

        // The sign-in: seven days under BG, whose tween opens and closes it.
        GameObject checkobject = StartScene.Make("CheckPanel", root, true);
        CheckPanel check = checkobject.AddComponent<CheckPanel>();
        // BG is active under an active CheckPanel; the script decides on load whether the sign-in
        // opens.
        Transform bg = StartScene.Make("BG", checkobject.transform, true).transform;
        // The open tween scales BG, not CheckPanel, from zero.
        Engine.Set(check, "TS_CP", Tween<TweenScale>(bg.gameObject, 0.3f));
        // The claim button's normal sprite is qiandao_lingqu2; after a claim the test expects
        // qiandao_lingqu1.
        UIButton get = Button(bg, "Btn_Get", check.GetAward, "qiandao_lingqu2");
        get.gameObject.AddComponent<BoxCollider>();
        Engine.Set(check, "Btn_Get", get);
        Engine.Set(check, "biaoti", biaoti);
        List<UISprite> days = new List<UISprite>();
        // Days 1 to 6 share one layout; day 7 has differently named parts, Sprite, Awardkind and
        // equipico, and an extra Label.
        for (int i = 1; i <= 7; i++)
        {
            UISprite day = Widget<UISprite>(bg, "day" + i);
            foreach (string part in i < 7 ? new[] { "dayico", "awardkind", "mask" } : new[] { "Sprite", "Awardkind", "mask", "equipico" }) Widget<UISprite>(day.transform, part);
            Widget<UILabel>(day.transform, "numLabel");
            // Find looks up the awardkind child just made; on day 7 that child is named Awardkind
            // and this lookup would miss it, so the tween goes on days 1 to 6 only.
            if (i < 7) Tween<TweenPosition>(day.transform.Find("awardkind").gameObject, 1f);
            else Widget<UILabel>(day.transform, "Label");
            days.Add(day);
        }
        Engine.Set(check, "Sprites", days);
        // The menu's check button and the title bar reach the same CheckPanel script.
        Engine.Set(menuclick, "Checkpanel", check);
        Engine.Set(biaoti, "CheckPanel", check);

        // The shop: gem, supply and limited pages, each buy button opening its pack.
        GameObject shopobject = StartScene.Make("ShopPanel", root, false);
        ShopPanel shop = shopobject.AddComponent<ShopPanel>();
        shop.TS = Tween<TweenScale>(shopobject, 0.3f);
        // Tab sprites end in 1 here; the open tab shows its 2 sprite.
        shop.zuanshi = Button(shopobject.transform, "Btn_zuanshi", shop.ZuanShiClick, "shop_zuanshi1");
        shop.canbaoge = Button(shopobject.transform, "Btn_canbaoge", shop.CanbaogeClick, "shop_canbaoge1");
        shop.xianshibuy = Button(shopobject.transform, "Btn_xianshi", shop.xianshiBuyClick, "shop_xianshi1");
        Button(shopobject.transform, "Btn_Close", shop.Close);
        // item1 holds libao8 to libao10, item2 libao12 to libao14, item3 libao4 to libao6; clicks
        // pair with offers by position.
        shop.item1 = Page(shopobject.transform, "item1", new[] { 8, 9, 10 }, shop.Zuanshi1Buy, shop.Zuanshi2buy, shop.Zuanshi3Buy);
        shop.item2 = Page(shopobject.transform, "item2", new[] { 12, 13, 14 }, shop.Canbaoge1Buy, shop.Canbaoge2Buy, shop.Canboage3Buy);
        shop.item3 = Page(shopobject.transform, "item3", new[] { 4, 5, 6 }, shop.Xianshi1Buy, shop.Xianshi2Buy, shop.Xianshi3Buy);
        Engine.Set(menuclick, "shoppanel", shop);

        // The gift packs, each with its tween, its buy button and its close button.
        GameObject libaoobject = StartScene.Make("LiBaoPanel", root, true);
        LiBaoPanel libao = libaoobject.AddComponent<LiBaoPanel>();
        // Fourteen handlers, one per pack; buys[i - 1] belongs to libao i.
        EventDelegate.Callback[] buys = { libao.libao1Buy, libao.libao2Buy, libao.libao3Buy, libao.libao4Buy, libao.libao5Buy, libao.libao6buy, libao.libao7buy,
            libao.libao8buy, libao.libao9buy, libao.libao10buy, libao.libao11buy, libao.libao12buy, libao.libao13buy, libao.libao14buy };
        for (int i = 1; i <= 14; i++)
        {
            // Every pack starts hidden and is filled by built names, for example libao3 and
            // libao3_TS.
            GameObject pack = StartScene.Make("libao" + i, libaoobject.transform, false);
            Engine.Set(libao, "libao" + i, pack);
            Engine.Set(libao, "libao" + i + "_TS", Tween<TweenScale>(pack, 0.3f));
            Button(pack.transform, "Btn_buy", buys[i - 1]);
            // All packs close through the one shared Hide.
            Button(pack.transform, "Btn_close", libao.Hide);
        }

        // The settings, paused while open.
        GameObject setpanel = StartScene.Make("SetPanel", root, false);
        Setting_UI setting = setpanel.AddComponent<Setting_UI>();
        // Settings open with a scale from zero; the tests expect time stopped while the panel is
        // up.
        setting.ts = Tween<TweenScale>(setpanel, 0.3f);
        Engine.Set(setting, "Btn_audioclose", Button(setpanel.transform, "Btn_audioclose", setting.AudioClose).gameObject);
        Engine.Set(setting, "btn_audioopne", Button(setpanel.transform, "btn_audioopne", setting.AudioOpen).gameObject);
        Button(setpanel.transform, "Btn_close", setting.SettingClose);
        Button(setpanel.transform, "Btn_exit", setting.exit);
        Engine.Set(biaoti, "setpanel", setpanel);

        // The top-up panel: a gold group and a gem group of fading offers.
        chongzhipanel topup = StartScene.Make("chongzhipanel", root, false).AddComponent<chongzhipanel>();
        topup.biaoti = biaoti;
        // Each group holds three offers named gold1 to gold3 or zuanshi1 to zuanshi3 directly
        // under the panel, all hidden at first.
        topup.TAS_gold = Fades(topup.transform, "gold");
        topup.TAS_Zuanshi = Fades(topup.transform, "zuanshi");
        Engine.Set(biaoti, "chongzhipanel", topup);

        // Mode select: the story, endless and challenge cards slide in; a tapped card grows and
        // opens the stage panel. The item purchase dialog is shared with the stage panel.
        GameObject useitembuy = StartScene.Make("UseItemBuy", root, false);
        UseItemBuy itembuy = useitembuy.AddComponent<UseItemBuy>();
        // Six item icons; the test expects only the chosen item's icon shown.
        for (int i = 1; i <= 6; i++) Widget<UISprite>(useitembuy.transform, "item" + i);
        Widget<UILabel>(Button(useitembuy.transform, "Btn_buy", itembuy.Buy).transform, "Label");
        Button(useitembuy.transform, "Btn_close", itembuy.Close);
        GameObject modes = StartScene.Make("ModelSelect", root, false);
        MainUI_ModelSelect modelselect = modes.AddComponent<MainUI_ModelSelect>();
        Engine.Set(modelselect, "biaoti", biaoti);
        Engine.Set(modelselect, "menupanel", menupanel);
        // Mode select and the purchase dialog point at each other.
        modelselect.useitembuy = useitembuy;
        itembuy.modelselect = modelselect;
        // The mask fades in from alpha 0 over 0.3 seconds.
        modelselect.TA_Mask = Tween<TweenAlpha>(Widget<UISprite>(modes.transform, "Mask").gameObject, 0.3f);
        modelselect.TA_Mask.from = 0f;
        // The cards rest at x -400, 0 and 400; out writes the tweens straight into the script's
        // fields, which C# allows because they are fields.
        modelselect.StoryBtn = Card(modes.transform, "Story", -400f, out modelselect.TP_S, out modelselect.TS_S);
        modelselect.UnlimitedBtn = Card(modes.transform, "Unlimited", 0f, out modelselect.TP_U, out modelselect.TS_U);
        modelselect.ChallengeBtn = Card(modes.transform, "Challenge", 400f, out modelselect.TP_C, out modelselect.TS_C);
        // Widget makes Mask and its Label; one parent up gives the Mask object itself.
        modelselect.Mask_Unlimited = Widget<UILabel>(modelselect.UnlimitedBtn.transform, "Mask/Label").transform.parent.gameObject;
        modelselect.Mask_Challenge = Widget<UILabel>(modelselect.ChallengeBtn.transform, "Mask/Label").transform.parent.gameObject;
        modelselect.UnlimitedCount = Count(modelselect.UnlimitedBtn.transform);
        modelselect.ChallengeCount = Count(modelselect.ChallengeBtn.transform);
        Engine.Set(menuclick, "ModelSelectPanel", modes);
        Engine.Set(biaoti, "modelselectpanel", modelselect);

        // The stage panel: 32 stages on pages of six, the page dots, the goal, the items, Start.
        GameObject levelsobject = StartScene.Make("Panel_ModelSelect", root, false);
        ModelSelectPanel1 levels = levelsobject.AddComponent<ModelSelectPanel1>();
        levels.biaoti = biaoti;
        levels.loadingpanel = loading;
        List<GameObject> dots = new List<GameObject>();
        // Six page dots: 32 stages at six a page need six pages, five full and one with two.
        for (int i = 1; i <= 6; i++) dots.Add(Widget<UISprite>(levelsobject.transform, "dian" + i).gameObject);
        levels.dains = dots.ToArray();
        levels.StoryGuankaPanel = StartScene.Make("StoryGuanka", levelsobject.transform, true);
        // The rows slide over 0.3 seconds; the stage test expects them at x -548 when the current
        // stage is on page 2.
        TweenPosition rows = Tween<TweenPosition>(StartScene.Make("Guankas", levels.StoryGuankaPanel.transform, true), 0.3f);
        levels.GuankaParents = new[] { rows };
        // One handler per position on a page, not per stage.
        EventDelegate.Callback[] stageclicks = { levels.Guanka1Click, levels.Guanka2Click, levels.Guanka3Click, levels.Guanka4Click, levels.Guanka5Click, levels.Guanka6Click };
        levels.guankas = new Transform[32];
        for (int i = 0; i < 32; i++)
        {
            // Each stage gets the handler for its position on its page: guanka7 (i = 6) gets
            // Guanka1Click and guanka32 (i = 31) gets Guanka2Click, since 31 % 6 = 1.
            Transform stage = Button(rows.transform, "guanka" + (i + 1), stageclicks[i % 6]).transform;
            foreach (string part in new[] { "mask", "newbg", "newico", "xing1", "xing2", "xing3", "lock", "curlevel" }) Widget<UISprite>(stage, part);
            levels.guankas[i] = stage;
        }
        levels.NextBtn = Button(levelsobject.transform, "Btn_Next", levels.NextBtnClick).gameObject;
        levels.FowardBtn = Button(levelsobject.transform, "Btn_Forward", levels.ForwardBtnClick).gameObject;
        // The mode note objects are the parents of their labels.
        levels.wujinmoshi = Widget<UILabel>(levelsobject.transform, "wujinmoshi/Label").transform.parent.gameObject;
        levels.tiaozhanmoshi = Widget<UILabel>(levelsobject.transform, "tiaozhanmoshi/Label").transform.parent.gameObject;
        levels.describeico = Widget<UISprite>(levelsobject.transform, "describe");
        Widget<UISprite>(levels.describeico.transform, "scoreico");
        Button(levelsobject.transform, "Btn_Start", levels.StartGame);
        // The item click script sits on the stage panel object and opens the shared purchase
        // dialog.
        ItemBtnClick_MSP itemclick = levelsobject.AddComponent<ItemBtnClick_MSP>();
        Engine.Set(itemclick, "UseItemBuy", useitembuy);
        EventDelegate.Callback[] itembuys = { itemclick.Item1Click, itemclick.Item2Click, itemclick.Item3Click, itemclick.Item4Click };
        levels.items = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Each item's count label sits at Sprite/Label; item1 calls Item1Click.
            levels.items[i] = Button(levelsobject.transform, "item" + (i + 1), itembuys[i]).gameObject;
            Widget<UILabel>(levels.items[i].transform, "Sprite/Label");
        }
        Engine.Set(modelselect, "ModelSelectPanel", levelsobject);
        Engine.Set(biaoti, "panel_modelselect", levelsobject);

        // The shared hub the packs, the shop and the device's order callback go through.
        LiBaoCenter center = StartScene.Make("LiBaoCenter", root, true).AddComponent<LiBaoCenter>();
        // The hub only receives references; all six panels are built above, so it is made after
        // them.
        center.libaopanel = libao;
        center.shoppanel = shop;
        center.biaotipanel = biaoti;
        center.taozuanpanel = taozuan;
        center.cankupanel = cankuclick;
        center.modelselectpanel1 = levels;

        // The beginner guide: its hints, each a button, and the beginner pack's two sequences.
        GameObject guide = StartScene.Make("GreenHandPanel", root, true);
        GreenHandPanel_Main hand = guide.AddComponent<GreenHandPanel_Main>();
        hand.modelselectpanel = modes;
        hand.modelselectpanel_mainui = modelselect;
        hand.menubtn = menuclick;
        hand.cankubtn = cankuclick;
        hand.modelSelectPanel1 = levels;
        // Each hint is a button made hidden; the guide script shows the one its current step
        // needs.
        hand.GreenHand1 = Hint(guide.transform, "GreenHand1", hand.HandClick1);
        hand.GreenHand2 = Hint(guide.transform, "GreenHand2", hand.HandClick2);
        hand.greenHand3 = Hint(guide.transform, "GreenHand3", hand.HandClick3);
        hand.GreenHand4 = Hint(guide.transform, "GreenHand4", hand.HandClick4);
        hand.QianghuaBtn = Hint(guide.transform, "QianghuaBtn", hand.QianghuaClick);
        hand.Greenlibao = StartScene.Make("Greenlibao", guide.transform, false);
        GreenHandlibao beginnerpack = hand.Greenlibao.AddComponent<GreenHandlibao>();
        beginnerpack.replacetime = 0.1f;
        // Frames for the two sequences, 20 and 10; the test expects the second texture and the get
        // button only after several seconds.
        beginnerpack.libao1 = Frames(20);
        beginnerpack.libao2 = Frames(10);
        beginnerpack.textture1 = Widget<UITexture>(hand.Greenlibao.transform, "texture1");
        beginnerpack.textture2 = Widget<UITexture>(hand.Greenlibao.transform, "texture2");
        // texture2 starts hidden, like the get button made by Hint.
        beginnerpack.textture2.gameObject.SetActive(false);
        beginnerpack.Btn_get = Hint(hand.Greenlibao.transform, "Btn_get", hand.LiBaoget);
    }

    /// <summary>The component on the object at path under parent, making what is missing.</summary>
    static T Widget<T>(Transform parent, string path) where T : Component
    {
        // Walks the slash-separated path one name at a time, making an active child for any
        // missing name, so "HP/Label" under a slot finds or makes HP and then Label.
        Transform t = parent;
        foreach (string part in path.Split('/'))
        {
            Transform child = t.Find(part);
            t = child != null ? child : StartScene.Make(part, t, true).transform;
        }
        // An existing component of that type is reused, so calling Widget twice for one path
        // returns the same component, never a second one.
        T found = t.GetComponent<T>();
        return found != null ? found : t.gameObject.AddComponent<T>();
    }

    /// <summary>A tween at rest; a scale tween opens its panel from nothing.</summary>
    static T Tween<T>(GameObject go, float duration) where T : UITweener
    {
        // A new tween component is added on every call, so one object can hold several, like the
        // gold tip's position and alpha tweens.
        T tween = go.AddComponent<T>();
        tween.duration = duration;
        // Disabled so nothing moves until a script starts the tween.
        tween.enabled = false;
        TweenScale scale = tween as TweenScale;
        // Only scale tweens start from zero, so panels grow from nothing when opened; Card
        // overrides this for the mode cards.
        if (scale != null) scale.from = Vector3.zero;
        return tween;
    }

    static UIButton Button(Transform parent, string name, EventDelegate.Callback click, string sprite = "")
    {
        // Reuses an existing UIButton at the path, so a second call adds another click delegate to
        // the same button.
        UIButton button = Widget<UIButton>(parent, name);
        button.normalSprite = sprite;
        button.onClick.Add(new EventDelegate(click));
        return button;
    }

    /// <summary>A button with its price (Label and Sprite) that slides in with its tween.</summary>
    static TweenPosition PriceButton(Transform parent, string name, EventDelegate.Callback click)
    {
        Transform button = Button(parent, name, click).transform;
        // The price button's own sprite is 60 high; AddComponent, not Widget, so each call adds a
        // new UISprite.
        button.gameObject.AddComponent<UISprite>().height = 60;
        // Label shows the price and Sprite its currency, as the warehouse test reads 1,000 with
        // jinbidanwei.
        Widget<UILabel>(button, "Label");
        Widget<UISprite>(button, "Sprite");
        return Tween<TweenPosition>(button.gameObject, 0.3f);
    }

    /// <summary>A menu equipment button: name icon, its figure, lock and ten level pips.</summary>
    static GameObject Equipment(Transform parent, string name, string figure, EventDelegate.Callback click)
    {
        Transform button = Button(parent, name, click).transform;
        Widget<UISprite>(button, "name");
        // A path ending in Label gets a label, any other a sprite: "HP/Label" a UILabel,
        // "skill/Sprite" a UISprite.
        if (figure.EndsWith("Label")) Widget<UILabel>(button, figure);
        else Widget<UISprite>(button, figure);
        // The lock starts hidden; the set test expects it shown on the car of a locked set.
        StartScene.Make("Lock", button, false);
        Pips(button);
        return button.gameObject;
    }

    /// <summary>A shop page: one offer per pack, each with its buy button and its bought label.</summary>
    static GameObject Page(Transform parent, string name, int[] packs, params EventDelegate.Callback[] clicks)
    {
        // The page starts hidden while its offers are active, so the shop shows one page at a
        // time.
        GameObject page = StartScene.Make(name, parent, false);
        // clicks needs at least as many entries as packs; offer i uses clicks[i].
        for (int i = 0; i < packs.Length; i++)
        {
            Transform offer = StartScene.Make("libao" + packs[i], page.transform, true).transform;
            Button(offer, "Btn_buy", clicks[i]);
            // The bought label starts hidden; the shop shows it in place of Btn_buy for a pack
            // already bought.
            Widget<UILabel>(offer, "buyedLabel").gameObject.SetActive(false);
        }
        return page;
    }

    /// <summary>Three offers of a top-up group, each fading in, hidden until the group is asked for.</summary>
    static TweenAlpha[] Fades(Transform parent, string group)
    {
        TweenAlpha[] fades = new TweenAlpha[3];
        for (int i = 0; i < 3; i++)
        {
            // Offers are named group plus 1 to 3, for example gold1, each fading in from alpha 0
            // over 0.3 seconds.
            fades[i] = Tween<TweenAlpha>(Widget<UISprite>(parent, group + (i + 1)).gameObject, 0.3f);
            fades[i].from = 0f;
            fades[i].gameObject.SetActive(false);
        }
        return fades;
    }

    /// <summary>A mode card where it rests: it slides in from 2000 to the left and grows when tapped.</summary>
    static GameObject Card(Transform parent, string name, float x, out TweenPosition TP, out TweenScale TS)
    {
        GameObject card = Widget<UISprite>(parent, name).gameObject;
        // The rest position is x; the slide starts 2000 further left, so Story at -400 slides in
        // from -2400.
        card.transform.localPosition = new Vector3(x, 0f, 0f);
        TP = Tween<TweenPosition>(card, 0.5f);
        TP.from = new Vector3(x - 2000f, 0f, 0f);
        TS = Tween<TweenScale>(card, 0.3f);
        // Replaces Tween's zero start: the card grows from normal size to 1.2 times.
        TS.from = Vector3.one;
        TS.to = Vector3.one * 1.2f;
        return card;
    }

    /// <summary>A card's attempts: left today and the day's most.</summary>
    static GameObject Count(Transform card)
    {
        // The counter starts hidden; curnum shows attempts left, maxnum the day's most.
        Transform count = StartScene.Make("Count", card, false).transform;
        Widget<UILabel>(count, "curnum");
        Widget<UILabel>(count, "maxnum");
        return count.gameObject;
    }

    static GameObject Hint(Transform parent, string name, EventDelegate.Callback click)
    {
        GameObject hint = Button(parent, name, click).gameObject;
        hint.SetActive(false);
        return hint;
    }

    static Texture[] Frames(int count)
    {
        Texture[] frames = new Texture[count];
        for (int i = 0; i < count; i++) frames[i] = new Texture("frame" + i);
        return frames;
    }

    static void Pips(Transform parent)
    {
        // LV is made active with its ten pips; the tests expect LV1 hidden at level 0, so the
        // scripts switch pips off.
        Transform lv = StartScene.Make("LV", parent, true).transform;
        for (int i = 1; i <= 10; i++) Widget<UISprite>(lv, "LV" + i);
    }
}
