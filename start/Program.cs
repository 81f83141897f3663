// The start: loads the StartUI scene as the engine would, lets it run, presses Start as a player
// would, runs until the scene changes and prints what the game did.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length > 0) Engine.DataPath = args[0];
        Engine.RegisterScene("StartUI", StartScene.Build);
        Engine.LoadScene("StartUI");
        Engine.Run(1f);

        Player player = Player.GetInstance();
        Console.WriteLine("tables read: {0} characters, {1} cars, {2} weapons, {3} tasks, {4} stages, {5} monsters, {6} sign-in days",
            player.chaorendatas.Count - 1, player.carDatas.Count - 1, player.weapondatas.Count - 1, player.taskdatas.Count - 1,
            player.storymodeldatas.Count - 1, player.monsterdatas.Count - 1, player.checkdatas.Count - 1);
        Console.WriteLine("equipped: character {0}, car {1}, weapon {2}; MaxHP {3}, Hurt {4}, SkillHurt {5}",
            player.chaorenid, player.carid, player.weaponid, player.MaxHP, player.Hurt, player.SkillHurt);
        Console.WriteLine("gold {0}, gems {1}, logins so far {2}", player.gold, player.zuanshi, player.Logincout);

        Engine.Tap(GameObject.Find("UI Root/Buttons/Btn_Start"));
        for (int i = 0; i < 100 && Engine.LoadedScene == "StartUI"; i++) Engine.Step();

        Console.WriteLine("after Start: logins {0}, record saved in {1}", player.Logincout, Application.persistentDataPath);
        Console.WriteLine("scene asked for: {0}", string.Join(", ", Engine.RequestedScenes));
        return Engine.Errors.Count == 0 ? 0 : 1;
    }
}
