// The tests' common start: PlayerPrefs in a temporary folder (never the player's), a clean engine,
// DeleteAll, the host's own scenes from "Loading", and the host's own commands to drive the game.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    static readonly string dataDir = Path.Combine(Path.GetTempPath(), "drift-game-tests-" + Environment.ProcessId);
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter Out = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(Out);
        Application.persistentDataPath = dataDir;
        PlayerPrefs.DeleteAll();
        PlayGamesScript.unlockedAchievements.Clear();
        Billing.Store.answerPaid = false;
        Scenes.Boot();
    }

    public virtual void Dispose()
    {
        Billing.Store.answerPaid = false;
        Console.SetOut(console);
        Assert.True(Engine.exceptions == 0, "a script threw:\n" + Out);
    }

    /// <summary>Runs host commands, one a line, as a player types them.</summary>
    protected void Do(params string[] commands)
    {
        foreach (var c in commands) Commands.Execute(c);
    }

    /// <summary>A returning player (profile saved) on the menu, after a fresh start.</summary>
    protected void ReturningPlayer(string name = "Alice")
    {
        PlayerPrefs.SetInt("isSave", 1);
        PlayerPrefs.SetString("username", name);
        Scenes.Boot();
        Do("wait 1");
    }

    protected static string Show(string name) { return Commands.Show(name); }
    protected static bool Active(string name) { return Show(name).Contains("active=true"); }
    protected static int Int(string key) { return PlayerPrefs.GetInt(key); }
}
