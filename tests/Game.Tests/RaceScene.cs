// The race scene (scenes 1-4) made the way scene loading would: "UI Root_Tracks" with the HUD and
// the popups, "GamMange_Tracks" with CenterFPU, TrackMange, the main camera and the templates the
// scripts copy (pickups, monsters 1-4, bosses 5-8, obstacles, the skill), and the car tagged
// Player with every character, car and weapon for CarControl to choose from. Names and paths are
// the ones the scripts look up. Track pieces, waypoints, curves, the win screen, the settings,
// the shop and the tutorial panels are not made yet.
using System.Collections.Generic;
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
    Transform templates;

    /// <summary>Makes the scene; call it inside Engine.Build, after the player object is up.</summary>
    public static RaceScene Build()
    {
        RaceScene r = new RaceScene();
        r.MakeUI();
        r.MakeManage();
        r.MakeCar();
        return r;
    }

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
        MainUI.winui = Make("winui", popup, false);
        Transform stars = Make("Xingxing", Make("BG", MainUI.winui.transform).transform).transform;
        for (int i = 1; i <= 3; i++) Make("xingxing" + i, stars, false);
        MainUI.loseui = Make("loseui", popup, false);
        MainUI.UseItemBuyPanel = Make("UseItemBuyPanel", popup, false);
        MainUI.loadingpanel = Add<LoadingPanel>("LoadingPanel", popup, false);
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
        Engine.Set(Track, "Suipiantemp", Make("suipian", templates, false));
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
            Make("Quad", mesh.transform);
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
