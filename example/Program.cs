using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part for one arena match: loads the arena with bot players, runs frames until the
/// game loads "WinScreen", then builds the win screen and reports the result.
/// Usage: example [players 2-4] [mode 1 = last man standing, 2 = deathmatch]
/// </summary>
public static class Program
{
    const float FrameTime = 0.02f;
    const float GameTimeCap = 900f;

    public static int Main(string[] args)
    {
        int players = args.Length > 0 ? int.Parse(args[0]) : 2;
        int mode = args.Length > 1 ? int.Parse(args[1]) : 1;

        GameMaster gm = Arena.Build(players, mode);
        Arena.AimBots(gm);
        int[] points = gm.playerPoints;
        while (SceneManager.GetActiveScene().name != "WinScreen")
        {
            if (Time.time > GameTimeCap)
            {
                Console.WriteLine($"The match did not finish within {GameTimeCap} seconds of game time.");
                return 1;
            }
            Host.Step(FrameTime);
            Arena.AimBots(gm);
        }

        WinText wt = Arena.BuildWinScreen();
        Console.WriteLine($"{players} players, mode {mode}, finished after {Time.time:F1} s of game time.");
        Console.WriteLine(wt.text.text);
        for (int i = 0; i < players; i++)
        {
            Console.WriteLine($"Player {i + 1}: {points[i]} points");
        }
        return 0;
    }
}
