/*
 * Loads the StartUI scene through the engine's scene registry and checks its parts: the shared
 * objects it turns on, the animated cover, the Start button that counts a login and asks for
 * MainUI, and the Info panel's open and close tweens. Each test registers and loads the scene
 * itself.
 */
using UnityEngine;
using Xunit;

/// <summary>JOBS 1-2: the start scene.</summary>
public class StartUITests : GameTest
{
    [Fact]
    public void StartSwitchesOnTheSharedObjectsAndLoadsMainUIWithALogin()
    {
        Engine.RegisterScene("StartUI", StartScene.Build);
        Engine.LoadScene("StartUI");
        foreach (string name in new[] { "player", "sound", "ReturnKey", "Info" }) Assert.NotNull(Find(name));
        Engine.Run(1f);
        UITexture cover = Find("UI Root/bg").GetComponent<UITexture>();
        Texture frame = cover.mainTexture;
        // Five frames later the cover shows a different texture, so it is animated.
        Engine.Step(5);
        Assert.NotSame(frame, cover.mainTexture);

        Player player = Player.GetInstance();
        int logins = player.Logincout;
        Engine.Tap(Find("UI Root/Buttons/Btn_Start"));
        Assert.Equal("dianjianniu", player.audiomange.audiosouce.clip.name);
        Assert.True(Find("UI Root/LoadingPanel").activeSelf);
        // The MainUI request, the login count and the removal of UI Root appear only after this
        // one step.
        Engine.Step();

        Assert.Equal(new[] { "MainUI" }, Engine.RequestedScenes);
        Assert.Equal(logins + 1, player.Logincout);
        Assert.Same(player, Player.GetInstance());
        Assert.Null(Find("UI Root"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ComingBackToStartUIKeepsTheActivePlayerAndLeavesTheSceneCopyOff()
    {
        Engine.RegisterScene("StartUI", StartScene.Build);
        Engine.LoadScene("StartUI");
        Engine.Run(1f);
        Player player = Player.GetInstance();

        Engine.LoadScene("StartUI");
        Engine.Run(1f);

        Assert.Same(player, Player.GetInstance());
        // FindGameObjectsWithTag returns only active objects, so a single active player shows that
        // the reloaded scene's own copy stays off.
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "player");
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void InfoOpensWithItsTweenAndHidesWhenTheClosingTweenEnds()
    {
        Engine.RegisterScene("StartUI", StartScene.Build);
        Engine.LoadScene("StartUI");
        Engine.Run(1f);
        GameObject info = GameObject.Find("UI Root").transform.Find("InfoPanel").gameObject;

        Engine.Tap(Find("UI Root/Buttons/Btn_Info"));
        Assert.True(info.activeSelf);
        Engine.Run(0.5f);
        Assert.Equal(Vector3.one, info.transform.localScale);

        Engine.Tap(Find("UI Root/InfoPanel/Btn_Close"));
        // Closing plays a tween first: the panel is still active at 0.1 s and is hidden, at scale
        // zero, by 0.5 s.
        Engine.Run(0.1f);
        Assert.True(info.activeSelf);
        Engine.Run(0.4f);
        Assert.False(info.activeSelf);
        Assert.Equal(Vector3.zero, info.transform.localScale);
    }
}
