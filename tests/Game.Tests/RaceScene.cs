// The race scenes made the way scene loading would: "UI Root_Tracks" with the HUD and the popups
// (revive, win and lose screens with the cards, the item purchase dialog, settings, the shop and
// its LiBaoCenter),
// "GamMange_Tracks" with CenterFPU, TrackMange, the main camera and the templates the scripts copy
// (pickups, fragments, monsters 1-4, bosses 5-8, obstacles, the skill), and the car tagged Player
// with every character, car and weapon for CarControl to choose from. Scenes 1-4 lay straight
// pieces and a curve with its lane paths, and scenes 2-4 hold their stage hint; GreenhandScene
// holds the tutorial's panel, its trigger zones and its monsters instead of the pieces. Names and
// paths are the ones the scripts look up.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RaceScene
{
    public GameObject UIRoot, Manage, Car;
    public FightSceneMainUI MainUI;
    public RaceRecord Record;
    public CenterFPU Center;
    public TrackMange Track;
    public GameObject Resurgence, Combo, HurtLabel;
    public UISlider HP;
    public UILabel Gold, Zuanshi;
    public Winui Win;
    public GreenHandPanel_Track Hint;
    public GreenHandPanel Guide;
    public GameObject Curve, Monster1;
    public List<GameObject> Wave = new List<GameObject>();
    Transform templates;
    /// <summary>The length of every track piece.</summary>
    public const float L = 60f;

    /// <summary>Makes scene "1".."4" or "GreenhandScene"; call it inside Engine.Build, after the
    /// player object is up.</summary>
    public static RaceScene Build(string scene = "1")
    {
        RaceScene r = new RaceScene();
        r.MakeUI();
        r.MakeManage();
        r.MakeCar();
        if (scene == "GreenhandScene") r.MakeTutorial();
        else r.MakeTrack();
        if (scene == "2" || scene == "3" || scene == "4") r.MakeHint(int.Parse(scene));
        return r;
    }

    /// <summary>What the mode select does before it loads a race (ModelSelectPanel1.StartGame): the
    /// mode, the stage, items 1 and 2 spent if owned, the set bonus, an endless or challenge attempt
    /// and the scene's name; then the scene is loaded and run past its first frames. Endless and
    /// challenge take the scene given.</summary>
    public static RaceScene Start(Player p, string model, int track, string scene = "1")
    {
        p.SuitCancel();
        p.AttributeUpdate();
        p.GameModel = model;
        p.UseItemUse(1, 1);
        p.UseItemUse(2, 1);
        if (model == "StoryModel")
        {
            p.curtrackid = track;
            scene = p.storymodeldatas[track].sceneid.ToString();
        }
        p.SuitAddition();
        if (model != "StoryModel") p.taozhancountuse(model == "UnlimitedModel" ? 2 : 1);
        p.CurSceneName = scene;
        RaceScene r = null;
        Engine.Build(() => r = Build(track == 1 && model == "StoryModel" && !p.IsGreenHandTishi ? "GreenhandScene" : scene));
        Engine.Step(2);
        return r;
    }

    /// <summary>Runs frames until the condition holds; false if it did not within the seconds.</summary>
    public static bool RunUntil(System.Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds / Engine.FrameTime; i++)
        {
            if (done()) return true;
            Engine.Step(1);
        }
        return done();
    }

    /// <summary>Runs frames as a player who keeps out of the way: when an obstacle or an enemy is
    /// close ahead in the car's lane, a swipe takes the car to a free lane beside it.</summary>
    public bool Dodge(System.Func<bool> done, float seconds)
    {
        Transform car = Car.transform;
        System.Func<float, bool> busy = x => Track.obscales.Concat(Track.enemys).Any(g => g && Mathf.Abs(g.transform.position.x - x) < 2
            && g.transform.position.z > car.position.z + 3 && g.transform.position.z < car.position.z + 40);
        return RunUntil(() =>
        {
            float x = car.position.x;
            if (Mathf.Abs(x - (float)System.Math.Round(x / 3.2f) * 3.2f) < 0.2f && busy(x))
            {
                if (x < 6 && !busy(x + 3.2f)) Swipe(100);
                else if (x > -6 && !busy(x - 3.2f)) Swipe(-100);
            }
            return done();
        }, seconds);
    }

    /// <summary>A swipe on the screen from x to x + dx: press, move, release.</summary>
    public static void Swipe(float dx)
    {
        Engine.Mouse(new Vector3(640, 100, 0), true);
        Engine.Step(1);
        Engine.Mouse(new Vector3(640 + dx, 100, 0), true);
        Engine.Step(1);
        Engine.Mouse(new Vector3(640 + dx, 100, 0), false);
        Engine.Step(1);
    }

    /// <summary>A tap on the screen where the main camera sees the object.</summary>
    public static void TapAt(GameObject g)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(g.transform.position);
        Engine.Mouse(new Vector3(p.x, p.y, 0), true);
        Engine.Step(1);
        Engine.Mouse(new Vector3(p.x, p.y, 0), false);
        Engine.Step(1);
    }

    /// <summary>The final skill's clip comes to its end (its animator leaves the skill state).</summary>
    public static void EndSkillClip()
    {
        GameObject.Find("skill(Clone)").GetComponent<Animator>().Play("end");
    }

    public GameObject Popup(string path) { return UI("Panel_popup/" + path); }
    public GameObject UI(string path) { return UIRoot.transform.Find(path).gameObject; }
    public UILabel Label(string path) { return UI(path).GetComponent<UILabel>(); }

    static GameObject Make(string name, Transform parent, bool active = true) { return StartScene.Make(name, parent, active); }
    static T Add<T>(string name, Transform parent, bool active = true) where T : Component { return Make(name, parent, active).AddComponent<T>(); }
    static GameObject At(GameObject g, Vector3 p) { g.transform.localPosition = p; return g; }
    static void Box(GameObject g, Vector3 size, bool trigger)
    {
        BoxCollider b = g.AddComponent<BoxCollider>();
        b.size = size;
        b.isTrigger = trigger;
    }
    static T Tween<T>(GameObject g, float duration) where T : UITweener
    {
        T t = g.AddComponent<T>();
        t.duration = duration;
        t.enabled = false;
        return t;
    }
    static GameObject Button(string name, Transform parent, EventDelegate.Callback click, bool active = true)
    {
        UIButton b = Add<UIButton>(name, parent, active);
        b.onClick.Add(new EventDelegate(click));
        return b.gameObject;
    }

    void MakeUI()
    {
        UIRoot = Make("UI Root_Tracks", null);
        Transform root = UIRoot.transform;
        MainUI = UIRoot.AddComponent<FightSceneMainUI>();
        HpAndItemUdateEffect hp = UIRoot.AddComponent<HpAndItemUdateEffect>();
        Record = UIRoot.AddComponent<RaceRecord>();
        Add<Camera>("Camera", root).orthographic = true;

        Transform main = Make("Panel_main", root).transform;
        Tween<TweenScale>(Add<UILabel>("Label", Make("Time", main).transform).gameObject, 0.5f);
        Make("TimeTipShow", main, false);
        Make("SucessTipShow", main, false);
        TaskTipUI tip = Add<TaskTipUI>("takstip", main);
        List<GameObject> tips = new List<GameObject>();
        foreach (string s in new[] { "score", "suipian", "monsterkill", "boss" }) tips.Add(Add<UILabel>(s, tip.transform, false).gameObject);
        Engine.Set(tip, "tips", tips);
        GameObject mask = Make("HudMask", main, false);
        mask.AddComponent<UISprite>();
        Tween<TweenAlpha>(mask, 0.15f).from = 0f;
        Engine.Set(MainUI, "StartMask", Make("StartMask", main));
        Combo = Make("Combo", main, false);
        Tween<TweenScale>(Make("combo", Combo.transform), 0.3f);
        Add<UILabel>("Label", Combo.transform.Find("combo"));
        MainUI.Combo = Combo;
        MainUI.Score = Make("Score", main);
        Add<UILabel>("Label", MainUI.Score.transform);
        Tween<TweenAlpha>(Add<UILabel>("New", MainUI.Score.transform, false).gameObject, 1f);
        MainUI.normalatkBtn = Make("Btn_Atk", main);
        MainUI.DefenseSkillBtn = SkillButton("Btn_Defense", main, MainUI.UseDefenseSkill, MainUI.BuyItem3);
        MainUI.FinalSkillBtn = SkillButton("Btn_Final", main, MainUI.UseFinalSkill, MainUI.BuyItem4);
        HP = Add<UISlider>("HP", main);
        Gold = Add<UILabel>("Label", At(Make("Gold", main), new Vector3(-500, 300, 0)).transform);
        Zuanshi = Add<UILabel>("Label", At(Make("Zuanshi", main), new Vector3(-300, 300, 0)).transform);
        Engine.Set(hp, "hpslider", HP);
        Engine.Set(hp, "goldlabel", Gold);
        Engine.Set(hp, "zuanshilabel", Zuanshi);
        Engine.Set(hp, "goldeffect", Flying("goldeffect", main, Vector3.zero).gameObject);
        Engine.Set(hp, "zuanshieffect", Flying("zuanshieffect", main, Vector3.zero).gameObject);
        TweenPosition rise = Flying("hurtlabel", main, new Vector3(0, 60, 0));
        rise.gameObject.AddComponent<UILabel>();
        HurtLabel = rise.gameObject;
        Engine.Set(hp, "hurtlabel", HurtLabel);
        GameObject bosstip = Make("Bosshowtip", main, false);
        bosstip.AddComponent<UITexture>();
        Tween<TweenAlpha>(bosstip, 0.5f).to = 0f;
        bosstip.AddComponent<UIEffectLoop>();
        Engine.Set(MainUI, "Bosshowtip", bosstip);

        Transform popup = Make("Panel_popup", root).transform;
        Add<SkillRelease>("Skill", popup);
        Resurgence = Make("Resurgence", popup, false);
        GameObject box = Make("GameObject", Resurgence.transform);
        Tween<TweenScale>(box, 0.3f).from = Vector3.zero;
        Tween<TweenAlpha>(Button("Btn_Close", box.transform, MainUI.ResurgenceCloseBtnClick), 0.3f);
        GameObject cd = Make("CD", box.transform);
        cd.AddComponent<UISprite>();
        TweenFillAmount fill = Tween<TweenFillAmount>(cd, 10f);
        fill.to = 0f;
        fill.SetOnFinished(MainUI.ResurgenceCloseBtnClick);
        Add<UILabel>("Label", Button("Btn_Resurgence", cd.transform, MainUI.ResurgenceBtnClick).transform);
        Engine.Set(MainUI, "ResurgenceUI", Resurgence);
        MakeWinui(popup);
        MainUI.loseui = Make("loseui", popup, false);
        EndButtons(MainUI.loseui.transform);
        MainUI.UseItemBuyPanel = Make("UseItemBuyPanel", popup, false);
        UseItemBuy itembuy = MainUI.UseItemBuyPanel.AddComponent<UseItemBuy>();
        for (int i = 1; i <= 6; i++) Make("item" + i, MainUI.UseItemBuyPanel.transform);
        Add<UILabel>("Label", Button("Btn_buy", MainUI.UseItemBuyPanel.transform, itembuy.Buy).transform);
        Button("Btn_close", MainUI.UseItemBuyPanel.transform, itembuy.Close);
        MainUI.loadingpanel = Add<LoadingPanel>("LoadingPanel", popup, false);
        Button("Btn_Pause", main, MainUI.GameStop);

        // The settings, paused while open.
        GameObject setting = Make("Setting", popup, false);
        Setting_UI set = MainUI.setting = setting.AddComponent<Setting_UI>();
        set.ts = Tween<TweenScale>(setting, 0.3f);
        set.ts.from = Vector3.zero;
        Engine.Set(set, "Btn_audioclose", Button("Btn_audioclose", setting.transform, set.AudioClose));
        Engine.Set(set, "btn_audioopne", Button("Btn_audioopen", setting.transform, set.AudioOpen));
        Button("Btn_Close", setting.transform, set.SettingClose);
        Button("Btn_MainUI", setting.transform, set.exit_mainui);

        // The shop the revive screen and the cards open when gems run short, through the race's
        // LiBaoCenter (which refreshes this HUD).
        GameObject shop = Make("ShopPanel", popup, false);
        ShopPanel sp = shop.AddComponent<ShopPanel>();
        sp.TS = Tween<TweenScale>(shop, 0.3f);
        sp.item1 = Make("item1", shop.transform, false);
        sp.item2 = Make("item2", shop.transform, false);
        sp.item3 = Make("item3", shop.transform, false);
        sp.zuanshi = Add<UIButton>("Btn_zuanshi", shop.transform);
        sp.canbaoge = Add<UIButton>("Btn_canbaoge", shop.transform);
        sp.xianshibuy = Add<UIButton>("Btn_xianshi", shop.transform);
        foreach (UIButton b in new[] { sp.zuanshi, sp.canbaoge, sp.xianshibuy }) b.normalSprite = "tab1";
        Button("Btn_Close", shop.transform, sp.Close);
        LiBaoCenter center = Add<LiBaoCenter>("LiBaoCenter", root);
        center.mainui = MainUI;
        center.shoppanel = sp;
    }

    /// <summary>The win screen: the stars, four cards (each a back that turns and its prize face)
    /// and the end buttons.</summary>
    void MakeWinui(Transform popup)
    {
        MainUI.winui = Make("winui", popup, false);
        Win = MainUI.winui.AddComponent<Winui>();
        Transform bg = Make("BG", MainUI.winui.transform).transform;
        Tween<TweenScale>(bg.gameObject, 0.3f).from = Vector3.zero;
        Transform stars = Make("Xingxing", bg).transform;
        for (int i = 1; i <= 3; i++) Make("xingxing" + i, stars, false);
        EventDelegate.Callback[] clicks = { Win.CardClick1, Win.CardClick2, Win.CardClick3, Win.CardClick4 };
        List<GameObject> cards = new List<GameObject>();
        for (int i = 0; i < 4; i++)
        {
            Transform slot = Make("card" + (i + 1), bg).transform;
            GameObject card = Button("card", slot, clicks[i]);
            Box(card, new Vector3(100, 150, 1), false);
            Tween<TweenRotation>(card, 0.3f).to = new Vector3(0, 90, 0);
            Make("Free", card.transform);
            Add<UILabel>("Label", Make("show", card.transform).transform);
            GameObject award = Make("Award", slot);
            Tween<TweenRotation>(award, 0.3f).from = new Vector3(0, 90, 0);
            Add<UISprite>("Award", award.transform);
            Add<UILabel>("numLabel", award.transform);
            Add<UISprite>("nameico", award.transform);
            cards.Add(card);
        }
        Win.cards = cards.ToArray();
        EndButtons(bg);
    }

    /// <summary>Replay and back to the menu; the back button hands itself to the handler, as its
    /// click's parameter is set in the scene.</summary>
    void EndButtons(Transform parent)
    {
        Button("Btn_Recover", parent, MainUI.Recover);
        UIButton back = Add<UIButton>("Btn_Continue", parent);
        back.onClick.Add(new EventDelegate(() => MainUI.BtnContinueClick(back.gameObject)));
    }

    /// <summary>The stage hint of scenes 2 (fragments), 3 (kills) and 4 (boss).</summary>
    void MakeHint(int scene)
    {
        GameObject panel = Make("GreenHandPanel_Track", UIRoot.transform.Find("Panel_popup"));
        Hint = panel.AddComponent<GreenHandPanel_Track>();
        Hint.greentype = (GreenHandPanel_Track.GreenPaneltype)(scene - 2);
        Hint.ShowTip = Make("ShowTip", panel.transform, false);
        Button("Btn_Close", Hint.ShowTip.transform, Hint.CloseClick);
        Hint.Showtip1 = Make("Showtip1", panel.transform, false);
        Button("Btn_Close", Hint.Showtip1.transform, Hint.CloseClick);
        Hint.showtip3 = Make("showtip3", panel.transform, false);
        Button("Btn_Resure", Hint.showtip3.transform, Hint.ResureClick1);
        Hint.Suipian = Make("Suipian", panel.transform, false);
        Engine.Set(Center, "GreenhandPanel", Hint);
    }

    /// <summary>A skill button: the button, its cooldown fill, its buy button and its count.</summary>
    static GameObject SkillButton(string name, Transform parent, EventDelegate.Callback use, EventDelegate.Callback buy)
    {
        GameObject b = Button(name, parent, use);
        Box(b, new Vector3(100, 100, 1), false);
        GameObject cd = Make("CD", b.transform, false);
        cd.AddComponent<UISprite>();
        Tween<TweenFillAmount>(cd, 5f).to = 0f;
        Button("Btn_buy", b.transform, buy, false);
        Add<UILabel>("Label", b.transform);
        return b;
    }

    /// <summary>A template the HUD copies and moves (the rise for a damage number).</summary>
    static TweenPosition Flying(string name, Transform parent, Vector3 rise)
    {
        GameObject g = Make(name, parent, false);
        g.AddComponent<UISprite>();
        TweenPosition t = Tween<TweenPosition>(g, 0.5f);
        t.to = rise;
        return t;
    }

    void MakeManage()
    {
        Manage = Make("GamMange_Tracks", null);
        Center = Manage.AddComponent<CenterFPU>();
        Track = Manage.AddComponent<TrackMange>();
        GameObject cam = Make("Main Camera", Manage.transform);
        cam.tag = "MainCamera";
        At(cam, new Vector3(0, 3, -10)).AddComponent<Camera>();
        Center.smoothFollow = cam.AddComponent<SmoothFollow>();
        Engine.Set(Center.smoothFollow, "HudMask", UIRoot.transform.Find("Panel_main/HudMask").gameObject);
        CameraFollow follow = cam.AddComponent<CameraFollow>();
        Engine.Set(follow, "overlookpostion", At(Make("overlook", Manage.transform), new Vector3(0, 30, 0)).transform);

        templates = Make("templates", Manage.transform).transform;
        Center.jinbi = Pickup("jinbi");
        Center.item3 = Pickup("item3");
        Center.item4 = Pickup("item4");
        Center.zuanshi = Pickup("zuanshi");
        Track.monster = new List<GameObject>();
        for (int id = 1; id <= 4; id++) Track.monster.Add(Monster(id));
        Track.boss = new List<GameObject>();
        for (int id = 5; id <= 8; id++) Track.boss.Add(Boss(id));
        Engine.Set(Track, "MonsterCareatePoint_X", new List<float> { -6.4f, -3.2f, 0f, 3.2f, 6.4f });
        Track.zhangais = new[] { Obstacle("zhangai1", 0), Obstacle("zhangai2", 30) };
        Engine.Set(Track, "Suipiantemp", Pickup("suipian"));
        ThingFllow sky = At(Make("sky", Manage.transform), new Vector3(0, 30, 200)).AddComponent<ThingFllow>();
        Engine.Set(sky, "tag", "Player");
        GameObject end = Make("end", Manage.transform, false);
        Box(end, new Vector3(20, 5, 1), true);
        end.AddComponent<TrackEnd>();
        Track.endtemp = end.transform;

        GameObject skill = Make("skill", templates, false);
        AnimFinish anim = skill.AddComponent<AnimFinish>();
        anim.animname = "skill";
        anim.anim = skill.AddComponent<Animator>();
        anim._targetTrans = Make("chaoren", skill.transform).transform;
        anim._camTrans = Make("Camera", skill.transform).transform;
        anim._camTrans.gameObject.AddComponent<Camera>();
        // The skill's controller starts in its clip; the clip is art, so the test ends it.
        anim.anim.Play("skill");
        UIRoot.transform.Find("Panel_popup/Skill").GetComponent<SkillRelease>().skillprefab = skill;
    }

    GameObject Pickup(string name)
    {
        GameObject g = Make(name, templates, false);
        Box(g, new Vector3(1, 1, 1), true);
        g.AddComponent<DropItem>();
        return g;
    }

    /// <summary>A shot template the shooter copies: a body, a trigger and the shot's script.</summary>
    static GameObject Shot<T>(string name, Transform parent) where T : Component
    {
        GameObject g = Make(name, parent, false);
        g.AddComponent<Rigidbody>();
        Box(g, new Vector3(0.5f, 0.5f, 1), true);
        g.AddComponent<T>();
        return g;
    }

    /// <summary>An enemy's parts MonsterLife reads: the head the damage number shows over and the
    /// health bar.</summary>
    GameObject Enemy(int id, string tag, int layer, MonsterLife.MonsterType type)
    {
        GameObject g = Make(id.ToString(), templates, false);
        g.tag = tag;
        g.layer = layer;
        g.AddComponent<Rigidbody>();
        Box(g, new Vector3(2, 2, 2), true);
        MonsterLife life = g.AddComponent<MonsterLife>();
        Engine.Set(life, "Monsterid", id);
        life.monstertype = type;
        life.head = At(Make("head", g.transform), new Vector3(0, 2, 0)).transform;
        life.Hud = Make("Hud", g.transform, false);
        Make("hud", life.Hud.transform);
        At(Make("Playerpoint", g.transform), new Vector3(0, 0, -4));
        return g;
    }

    GameObject Monster(int id)
    {
        GameObject g = Enemy(id, "Enemy", 8, MonsterLife.MonsterType.Monster);
        MonsterAI ai = g.AddComponent<MonsterAI>();
        ai.ATKTime = 3;
        ai.StartAtk = true;
        ai.manim = g.AddComponent<Animator>();
        ai.ATKPoint = Make("ATKPoint", g.transform).transform;
        ai.zidantest = Shot<EffectAtk_Monster>("zidan", g.transform);
        MonsterControl control = g.AddComponent<MonsterControl>();
        Engine.Set(control, "distcane", 10f);
        Engine.Set(control, "distancefactor", 5f);
        return g;
    }

    GameObject Boss(int id)
    {
        GameObject g = Enemy(id, "Boss", 9, MonsterLife.MonsterType.Boss);
        BossControl control = g.AddComponent<BossControl>();
        control.bosstype = id >= 7 ? BossControl.BossType.boss1 : BossControl.BossType.boss2;
        control.boss1Createspeed = 2;
        control.distcane = 15;
        control.distancefactor = 5;
        Engine.Set(control, "ShowCamera", Make("ShowCamera", g.transform, false));
        BossAI ai = g.AddComponent<BossAI>();
        ai.ATKTime = 3;
        ai.manim = g.AddComponent<Animator>();
        ai.ATKpoint = Make("ATKpoint", g.transform).transform;
        ai.zidantest = Shot<EffectAtk_Monster>("zidan", g.transform);
        ai.ShootHidetime = 0.5f;
        ai.StartEffectAtktime = 0.3f;
        return g;
    }

    /// <summary>An obstacle; with hp above 0 it can be shot down.</summary>
    GameObject Obstacle(string name, int hp)
    {
        GameObject g = Make(name, templates, false);
        g.tag = "obstacle";
        Box(g, new Vector3(3, 2, 1), true);
        Engine.Set(g.AddComponent<ObstacleCollider>(), "hurt", 20);
        if (hp > 0) Engine.Set(g.AddComponent<Obstaclelife>(), "hp", hp);
        return g;
    }

    void MakeCar()
    {
        Car = Make("Car", null);
        Car.tag = "Player";
        Car.AddComponent<Car>()._MaxSpeed = 20;
        Car.AddComponent<Rigidbody>();
        Box(Car, new Vector3(2, 1, 4), false);
        Car.AddComponent<CarCollider>();
        CarControl control = Car.AddComponent<CarControl>();
        control.AtkSucesstime = 0.2f;
        control.f1 = 0.002f;
        Engine.Set(control, "Saidaowigth", 3.2f);
        List<GameObject> equips = new List<GameObject>();
        for (int id = 1; id <= 5; id++)
        {
            GameObject chaoren = Make(id.ToString(), Car.transform);
            chaoren.AddComponent<Animator>();
            equips.Add(chaoren);
        }
        for (int id = 11; id <= 15; id++)
        {
            GameObject mesh = Make(id.ToString(), Car.transform);
            Engine.Set(Make("Quad", mesh.transform).AddComponent<RoationLock>(), "Lock_Y", true);
            equips.Add(mesh);
        }
        for (int id = 21; id <= 25; id++)
        {
            Transform weapon = Make(id.ToString(), Car.transform).transform;
            Make("02", weapon);
            Make("03", weapon);
            At(Shot<EffectATK>("zidan1", weapon), new Vector3(-0.5f, 0, 2));
            At(Shot<EffectATK>("zidan2", weapon), new Vector3(0.5f, 0, 2));
            Make("shoot1", weapon, false);
            Make("shoot2", weapon, false);
            equips.Add(weapon.gameObject);
        }
        Engine.Set(control, "equips", equips);
        foreach (string s in new[] { "leftangle", "rightangle", "centerangle", "playerleftangle", "playerrightangle", "playercenterangle" })
            Engine.Set(control, s, Make(s, Car.transform).transform);
        control._speedEffect = Make("speedeffect", Car.transform, false);
        Make("wudi_hudun", Car.transform, false);
        Center.smoothFollow.target = Car.transform;
    }

    /// <summary>Three straight pieces laid from z 0 (the first without coins), one straight piece
    /// and one curve in TrackMange's pools.</summary>
    void MakeTrack()
    {
        Transform track = Make("Tracks", null).transform;
        for (int i = 0; i < 3; i++) Piece("saidao" + i, track, i * L, false, true, i == 0);
        GameObject line = Piece("saidao3", track, 0, false, false, false);
        Curve = Piece("wandao", track, 0, true, false, false);
        Engine.Set(Track, "CurSaidaoLength", 3 * L);
        Engine.Set(Track, "saidao_Lines", new List<Transform> { line.transform });
        Engine.Set(Track, "saidao_lineLength", new List<float> { L });
        Engine.Set(Track, "saidao_Curves", new List<Transform> { Curve.transform });
        Engine.Set(Track, "saidao_CurveLength", new List<float> { L });
    }

    /// <summary>A piece: five lanes of two coin places each (ObstacleCreate), the finish's place,
    /// the trigger at its far end that hands it back (TrackRepalce); a curve also has its entry
    /// triggers for monsters and for the player, its exit trigger and a path of three waypoints
    /// per lane that bends 2.5 to the left.</summary>
    GameObject Piece(string name, Transform parent, float z, bool curve, bool active, bool first)
    {
        GameObject g = At(Make(name, parent, active), new Vector3(0, 0, z));
        List<Transform> lanes = new List<Transform>();
        for (int lane = -2; lane <= 2; lane++)
        {
            Transform t = Make("line" + (lane + 3), g.transform).transform;
            At(Make("1", t), new Vector3(lane * 3.2f, 0, 15));
            At(Make("2", t), new Vector3(lane * 3.2f, 0, 40));
            lanes.Add(t);
        }
        ObstacleCreate create = g.AddComponent<ObstacleCreate>();
        Engine.Set(create, "obstaclseparents", lanes);
        Engine.Set(create, "Maxnum", 2);
        Engine.Set(create, "lanspace", 2);
        Engine.Set(create, "Isfirst", first);
        Engine.Set(create, "Endpoint", At(Make("Endpoint", g.transform), new Vector3(0, 0, L / 2)).transform);
        GameObject end = At(Make("replace", g.transform), new Vector3(0, 0, L));
        Box(end, new Vector3(20, 5, 0.5f), true);
        TrackRepalce replace = end.AddComponent<TrackRepalce>();
        replace.track = g.transform;
        replace.length = L;
        replace.tracktype = curve ? TrackRepalce.Tracktype.Curve : TrackRepalce.Tracktype.Line;
        if (!curve) return g;
        foreach (string gate in new[] { "enter_monster", "enter", "exit" })
        {
            GameObject swerve = At(Make(gate, g.transform), new Vector3(0, 0, gate == "exit" ? L - 6 : gate == "enter" ? 2 : 0));
            Box(swerve, new Vector3(20, 5, 1), true);
            SwerveMange m = swerve.AddComponent<SwerveMange>();
            m.IsEnter = gate != "exit";
            m.type = gate == "enter_monster" ? SwerveMange.Type_Swerve.Monster : SwerveMange.Type_Swerve.Player;
        }
        WaypointMange paths = Make("waypoints", g.transform).AddComponent<WaypointMange>();
        List<Transform> parents = new List<Transform>();
        for (int k = 1; k <= 5; k++)
        {
            Transform path = Make("path" + k, paths.transform).transform;
            float x = (k - 3) * 3.2f;
            Vector3[] points = { new Vector3(x, 0, 12), new Vector3(x - 2.5f, 0, 30), new Vector3(x, 0, 48) };
            for (int i = 0; i < 3; i++)
            {
                GameObject w = At(Make("A" + (i + 1), path), points[i]);
                w.tag = "waypoint";
                Box(w, new Vector3(1, 3, 1), true);
                w.AddComponent<WayPoint>();
            }
            parents.Add(path);
        }
        paths.pathparents = parents.ToArray();
        return g;
    }

    /// <summary>GreenhandScene: no monsters or obstacles from TrackMange; the car is steered by the
    /// guide (no touch, no distance); the guide's panel with its five hands; the door; the trigger
    /// zones of the steps along the road (the shield step's zone rides ahead of the car and meets
    /// the wave's shots); the first monster and the wave of five.</summary>
    void MakeTutorial()
    {
        Track.ismonstercreate = true;
        Track.CanCreateZhangai = false;
        CarControl control = Car.GetComponent<CarControl>();
        control.IsgreenHand = true;
        control.f1 = 0f;
        GameObject panel = Make("GreenHandPanel", UIRoot.transform.Find("Panel_popup"));
        Guide = panel.AddComponent<GreenHandPanel>();
        Guide.mainui = MainUI;
        Guide.player = Car;
        Guide.p1 = new Vector3(-3.2f, 0, 0);
        Guide.p2 = Vector3.zero;
        Guide.hand1 = Make("hand1", panel.transform, false);
        Guide.hand2 = Make("hand2", panel.transform, false);
        foreach (GameObject hand in new[] { Guide.hand1, Guide.hand2 })
        {
            GreenHandTouch arrow = Add<GreenHandTouch>("arrow", hand.transform);
            arrow.sprite = arrow.gameObject.AddComponent<UISprite>();
            arrow.WaitTime = 0.5f;
            arrow.IgnoreTimeScale = true;
        }
        Guide.hand3 = Button("hand3", panel.transform, Guide.Hand3, false);
        Guide.hand4 = Button("hand4", panel.transform, Guide.Hand4, false);
        Guide.hand5 = Button("hand5", panel.transform, Guide.Hand5, false);

        Transform road = Make("greenhand", null).transform;
        GameObject door = At(Make("men", road), new Vector3(0, 0, 20));
        Box(door, new Vector3(20, 5, 1), true);
        menjiguang men = door.AddComponent<menjiguang>();
        men.TP_men = Tween<TweenPosition>(Make("door", door.transform), 0.5f);
        men.TP_men.to = new Vector3(0, 10, 0);
        men.TS_men = Tween<TweenScale>(Make("light", door.transform), 0.5f);
        men.TS_men.from = Vector3.zero;
        Zone("LeftMove", road, 40, GreendColiider.Collidetype.LeftMove);
        Zone("RightMove", road, 80, GreendColiider.Collidetype.RightMove);
        Zone("NormalAtk", road, 120, GreendColiider.Collidetype.NormalAtk);
        Zone("monstercreate", road, 200, GreendColiider.Collidetype.monstercreate);
        Zone("Skill2", road, 300, GreendColiider.Collidetype.Skill2);
        Zone("End", road, 380, GreendColiider.Collidetype.End);
        Zone("Skill1", Car.transform, 12, GreendColiider.Collidetype.Skill1, 1);
        Guide.monster1 = Monster1 = TutorMonster("monster1", road, 0, 160);
        for (int lane = 0; lane < 5; lane++) Wave.Add(TutorMonster("monster" + (lane + 2), road, new[] { 0, -2, -1, 1, 2 }[lane] * 3.2f, 260));
        Guide.monster2 = Wave[0];
        Guide.monster3 = Wave[1];
        Guide.monster4 = Wave[2];
        Guide.monster5 = Wave[3];
        Guide.monster6 = Wave[4];
    }

    void Zone(string name, Transform parent, float z, GreendColiider.Collidetype type, float width = 20)
    {
        GameObject g = At(Make(name, parent), new Vector3(0, 0, z));
        Box(g, new Vector3(width, 5, 1), true);
        GreendColiider zone = g.AddComponent<GreendColiider>();
        zone.greenhandpanel = Guide;
        zone.collidertype = type;
    }

    /// <summary>A tutorial monster, hidden until its step: 30 HP, running at 15, with the shot it
    /// leaves on the road (tagged effect).</summary>
    static GameObject TutorMonster(string name, Transform parent, float x, float z)
    {
        GameObject g = At(Make(name, parent, false), new Vector3(x, 0, z));
        g.tag = "MonsterGreenhand";
        g.layer = 8;
        Box(g, new Vector3(2, 2, 2), true);
        GreenHand_Monster m = g.AddComponent<GreenHand_Monster>();
        m.rigidbody = g.AddComponent<Rigidbody>();
        m.anim = g.AddComponent<Animator>();
        m.curhp = m.maxhp = 30;
        m.speed = 15;
        m.moveforward = Vector3.forward;
        m.Playerpoint = At(Make("Playerpoint", g.transform), new Vector3(0, 0, -4)).transform;
        m.head = At(Make("head", g.transform), new Vector3(0, 2, 0)).transform;
        m.Hud = Make("Hud", g.transform, false);
        m.HudSprite = Make("hud", m.Hud.transform);
        m.tkpoint = At(Make("tkpoint", g.transform), new Vector3(0, 0, -6)).transform;
        m.atkeffect = Shot<EffectATK>("atkeffect", g.transform);
        m.atkeffect.tag = "effect";
        return g;
    }

    /// <summary>A monster put in the race as TrackMange.CreateMonster does, in lane slot x (0-4),
    /// z ahead of the car; once the race has started.</summary>
    public GameObject Monster(int id, int x, float z)
    {
        GameObject clone = Object.Instantiate(templates.Find(id.ToString()).gameObject);
        Engine.Get<System.Collections.ArrayList>(Track, "monstercareatepoint").Remove(x);
        Engine.Get<System.Collections.ArrayList>(Track, "enemypoint_X").Add(x);
        float X = Engine.Get<float[]>(Track, "MonsterCareatePoint_X")[x];
        clone.transform.position = new Vector3(X, 0, Car.transform.position.z + z);
        clone.GetComponent<MonsterControl>().curTrackIndex = (int)(X / 3.2f);
        clone.GetComponent<MonsterLife>().Init(Track.CurMonsterHpAdd);
        clone.GetComponent<MonsterAI>().init(Track.CurAtkPer);
        Track.enemys.Add(clone);
        clone.SetActive(true);
        return clone;
    }
}
