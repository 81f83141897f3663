/*
 * Checks the Player's audio calls against the three sources on its audiomange: effects, the notime
 * warning and the background music. Also checks the saved music setting and the BGMinit component
 * that picks each scene's music and volume. Each test starts its own player; the music test
 * restarts the engine to read the setting back from disk.
 */
using UnityEngine;
using Xunit;

/// <summary>JOB 4: effects by name, the "notime" loop, music off, each scene's music.</summary>
public class SoundTests : GameTest
{
    [Fact]
    public void EffectsPlayByNameAndOnlyNotimeLoops()
    {
        Player p = StartPlayer();
        AudioSource effects = p.audiomange.audiosouce;

        p.AudioPlay("zhuangbeijiesuo");
        Assert.Equal("zhuangbeijiesuo", effects.clip.name);
        Assert.True(effects.isPlaying);
        Assert.False(effects.loop);

        // Only notime loops on the effects source, and the next effect sets loop back to false.
        p.AudioPlay("notime");
        Assert.True(effects.loop);
        p.AudioPlay("dianjianniu");
        Assert.False(effects.loop);
        Assert.Equal("dianjianniu", effects.clip.name);

        // The separate warning source loops notime until NotimeStop, which also switches its
        // object off.
        AudioSource warning = p.audiomange.notimesouce;
        p.NotimePlay();
        Assert.True(warning.isPlaying && warning.loop);
        Assert.Equal("notime", warning.clip.name);
        p.NotimeStop();
        Assert.False(warning.isPlaying || warning.gameObject.activeSelf);
    }

    [Fact]
    public void WithMusicOffNothingPlaysAndTheSettingIsSaved()
    {
        Player p = StartPlayer();
        p.AudioPlayBgm("jiemianbeijing");

        // With music off the playing music stops. Later effect and music calls play nothing and
        // leave the old clip in place.
        p.AudioSet(false);
        Assert.False(p.audiomange.BGMAudiosouce.isPlaying);
        p.AudioPlay("dianjianniu");
        p.AudioPlayBgm("changjing1");
        Assert.False(p.audiomange.audiosouce.isPlaying);
        Assert.Equal("jiemianbeijing", p.audiomange.BGMAudiosouce.clip.name);

        // The engine is reset with the same data path, so the new player reads the saved setting.
        Engine.Reset();
        Engine.DataPath = dataPath;
        Assert.False(StartPlayer().Musichave);
    }

    [Fact]
    public void EachSceneStartsItsMusicAtItsVolume()
    {
        Player p = StartPlayer();
        BGMinit race = null, menu = null;
        Engine.Build(() =>
        {
            race = StartScene.Make("bgm3", null, true).AddComponent<BGMinit>();
            race.sceneaudiotype = BGMinit.SceneAudioType.Scene03;
        });
        Engine.Step();
        Assert.Equal("changjing3", p.audiomange.BGMAudiosouce.clip.name);
        Assert.Equal(0.4f, p.audiomange.BGMAudiosouce.volume);

        // The menu's BGMinit keeps its default type. One step later the old music is still set;
        // after 0.1 s it switches to jiemianbeijing at 0.3.
        Engine.Build(() => menu = StartScene.Make("bgmMain", null, true).AddComponent<BGMinit>());
        Engine.Step();
        Assert.Equal("changjing3", p.audiomange.BGMAudiosouce.clip.name);
        Engine.Run(0.1f);
        Assert.Equal("jiemianbeijing", p.audiomange.BGMAudiosouce.clip.name);
        Assert.Equal(0.3f, p.audiomange.BGMAudiosouce.volume);
    }
}
