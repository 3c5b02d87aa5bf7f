using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does, with its own empty PlayerPrefs, and drives it with the
// example's commands at a fixed 30 frames a second.
public abstract class Play : IDisposable
{
    protected readonly StringWriter Out = new StringWriter();
    protected Game Game;
    readonly string data = Directory.CreateTempSubdirectory().FullName;
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", data);
        Console.SetOut(Out);
        Host.Reset();
    }

    protected static int Now => MagiTimer.GetUnixTime(DateTime.Now);

    // The first launch, or with a save: a board and the tutorial already seen.
    protected void Launch(string status = null)
    {
        if (status != null)
        {
            PlayerPrefs.SetString("GameStatus", status);
            PlayerPrefs.SetInt("Tutorial", 1);
        }
        Game = new Game(Out, 1 / 30f);
        Run("video ok", "wait 1.4");
    }

    // Quits, saving as the example does, and starts again on the same data.
    protected void Restart()
    {
        PlayerPrefs.Save();
        Host.Reset();
        Launch();
    }

    protected void Run(params string[] lines)
    {
        foreach (var line in lines) Game.Run(line);
    }

    protected string Show()
    {
        Out.GetStringBuilder().Clear();
        Game.Run("show");
        return Out.ToString();
    }

    protected static string Status => PlayerPrefs.GetString("GameStatus");

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(data, true);
    }
}
