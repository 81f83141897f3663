using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh: a new engine state and its own save folder.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "runner-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Engine.Reset();
        Engine.DataPath = dataPath;
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }

    /// <summary>The persistent player object as the start example makes it, switched on and started.</summary>
    protected Player StartPlayer()
    {
        GameObject sound = null;
        GameObject go = null;
        Engine.Build(() => go = StartScene.PlayerObject(out sound));
        sound.SetActive(true);
        go.SetActive(true);
        Engine.Run(1f);
        return Player.GetInstance();
    }

    /// <summary>The program started again on another day, as the date server answers it, back in the menu.</summary>
    protected Player Restart(int days)
    {
        Engine.Reset();
        NetTime.day = DateTime.Now.Date.AddDays(days);
        Player player = StartPlayer();
        MenuScene.Load();
        return player;
    }

    protected static GameObject Find(string path) { return GameObject.Find(path); }
}
