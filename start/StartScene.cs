// The host's part of the start: makes the objects of the start scene (StartUI) the way the
// engine's scene loading would, with their fields set as the scene holds them. The tests make
// the persistent player object the same way.
using System.Collections.Generic;
using UnityEngine;

public static class StartScene
{
    /// <summary>The clips the sound object holds: every name the scripts play, blank.</summary>
    public static readonly string[] Sounds =
    {
        "dianjianniu", "notime", "aisichuchang", "aisijineng", "chaorensheji", "chaorenyidong", "chiwupin",
        "guaishousiwang", "jiekechuchang", "jiekejineng", "saiwenchuchang", "saiwenjineng", "shenglijiesuan",
        "shibaijiesuan", "tailuochuchang", "tailuojineng", "zhuangbeijiesuo", "zhuangbeiqianghua",
        "zufeichuchang", "zufeijineng", "changjing1", "changjing2", "changjing3", "changjing4", "jiemianbeijing"
    };

    public static GameObject Make(string name, Transform parent, bool active)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        g.SetActive(active);
        return g;
    }

    /// <summary>The persistent "player" object (Player, its record and the ten tables) and the
    /// "sound" object beside it, both switched off as the start scene holds them.</summary>
    public static GameObject PlayerObject(out GameObject sound)
    {
        sound = Make("sound", null, false);
        AudioMange audio = sound.AddComponent<AudioMange>();
        audio.audiosouce = sound.AddComponent<AudioSource>();
        audio.BGMAudiosouce = Make("bgm", sound.transform, true).AddComponent<AudioSource>();
        List<AudioClip> clips = new List<AudioClip>();
        foreach (string s in Sounds) clips.Add(new AudioClip(s));
        audio.audios = clips.ToArray();
        audio.notimesouce = Make("notime", sound.transform, false).AddComponent<AudioSource>();
        audio.notimesouce.clip = clips.Find(c => c.name == "notime");
        audio.notimesouce.loop = true;

        GameObject go = Make("player", null, false);
        Player player = go.AddComponent<Player>();
        go.AddComponent<GameDataMange>();
        player.audiomange = audio;
        Engine.Set(player, "loadstorymodel", go.AddComponent<LoadStoryModelGuanka>());
        Engine.Set(player, "loadcar", go.AddComponent<LoadCar>());
        Engine.Set(player, "loadchaoren", go.AddComponent<LoadChaoRen>());
        Engine.Set(player, "loadmonster", go.AddComponent<LoadMonster>());
        Engine.Set(player, "loadweapon", go.AddComponent<LoadWeapon>());
        Engine.Set(player, "loadtask", go.AddComponent<Loadtask>());
        Engine.Set(player, "loadcheck", go.AddComponent<LoadCheck>());
        Engine.Set(player, "loadfaipai", go.AddComponent<LoadFaiPai>());
        Engine.Set(player, "loadfaipai_daoju", go.AddComponent<LoadFaiPai_daoju>());
        Engine.Set(player, "loadfaipai_equip", go.AddComponent<LoadFaiPai_equip>());
        return go;
    }

    /// <summary>The StartUI scene: the shared objects, the cover, the buttons, the info panel and
    /// the loading panel.</summary>
    public static void Build()
    {
        GameObject sound;
        GameObject player = PlayerObject(out sound);
        GameObject returnKey = Make("ReturnKey", null, false);
        GameObject info = Make("Info", null, false);

        Transform root = Make("UI Root", null, true).transform;
        StartUI_Init init = Make("StartUI_Init", root, true).AddComponent<StartUI_Init>();
        Engine.Set(init, "player", player);
        init.soundmange = sound;
        init.sdk = returnKey;
        init.sdk_message = info;
        Engine.Set(init, "bgeffect", Make("bg", root, true).AddComponent<UITexture>());
        Engine.Set(init, "ico", Make("ico", root, true).AddComponent<UITexture>());
        for (int i = 1; i <= 4; i++) init.covereffect1.Add(new Texture("cover" + i));

        GameObject infoPanel = Make("InfoPanel", root, false);
        StartUI_Info infoUI = infoPanel.AddComponent<StartUI_Info>();
        infoUI.TS_Info = infoPanel.AddComponent<TweenScale>();
        infoUI.TS_Info.from = Vector3.zero;
        infoUI.TS_Info.duration = 0.3f;
        infoUI.TS_Info.enabled = false;
        UIButton close = Make("Btn_Close", infoPanel.transform, true).AddComponent<UIButton>();
        close.onClick.Add(new EventDelegate(infoUI.Close));

        LoadingPanel loading = Make("LoadingPanel", root, false).AddComponent<LoadingPanel>();

        GameObject buttons = Make("Buttons", root, true);
        StartUI_BtnClick click = buttons.AddComponent<StartUI_BtnClick>();
        Engine.Set(click, "infopanel", infoUI);
        Engine.Set(click, "loadingpanel", loading);
        Make("Btn_Start", buttons.transform, true).AddComponent<UIButton>().onClick.Add(new EventDelegate(click.StartGame));
        Make("Btn_Info", buttons.transform, true).AddComponent<UIButton>().onClick.Add(new EventDelegate(click.Info));
    }
}
