/*
 * An xUnit fixture that boots the game through Host as the player does and drives it with the same
 * typed commands. Each instance gets its own save folder and collects engine errors. On Dispose it
 * resets the engine, deletes the folder and fails the test if any error was recorded. Tests run
 * one at a time because Host and Engine are static.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Qarth;
using SydaTia.Game;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the player does, in a fresh save folder, and drives it with the player's commands.</summary>
public class Play : IDisposable
{
    public readonly List<Exception> Errors = new List<Exception>();
    readonly string m_Dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    public Play()
    {
        // Set before Host.Start, so the game's start already sees this test's folder.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_Dir);
        Engine.onError = Errors.Add;
        Host.Start();
    }

    public string Do(string command) { return Host.Execute(command); }
    public void Tap(string path) { Assert.StartsWith("tapped", Host.Execute("tap " + path)); }
    public string Show(string path) { return Host.Execute("show " + path); }

    /// <summary>
    /// The first station's path has no suffix, and later ones add #n-1. For example, Station(3)
    /// ends in Factry_Profab(Clone)#2.
    /// </summary>
    public static string Station(int n) { return "GamingPanel/FactoryRoot/Factry_Profab(Clone)" + (n > 1 ? "#" + (n - 1) : ""); }
    public static string Machine(int n) { return Station(n) + "/JuiceBox_Clone(Clone)/0"; }
    public static string CoffeeMachine(int n) { return Station(n) + "/CoffeeBox_Clone(Clone)/0"; }
    public static string LevelUp(int n) { return Station(n) + "/Coffee_Tips(Clone)"; }
    public static string Curtain(int n) { return Station(n) + "/Unlock(Clone)"; }
    public void Wait(float seconds) { Host.Execute("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture)); }

    /// <summary>Quits and starts again on the same save.</summary>
    public void Restart() { Host.Execute("quit"); Host.Start(); }

    public GameData Data { get { return GameData.data; } }
    public string Coins { get { return Data.GetCoin(GameCtrl.S.FactoryCoin); } }
    /// <summary>
    /// Resets the balance before adding, so the coins equal amount rather than growing by it.
    /// </summary>
    public void SetCoins(long amount) { Data.RestCoin(GameCtrl.S.FactoryCoin); Data.AddCoin(amount, GameCtrl.S.FactoryCoin, false); }
    /// <summary>
    /// Stations are numbered from 1 here, while FactoryList is indexed from 0.
    /// </summary>
    public UI_Factory Factory(int index) { return GameCtrl.S.FactoryList[index - 1]; }
    public void LevelUpTo(int station, int level) { while (Factory(station).CurLevel < level) Tap(LevelUp(station)); }

    /// <summary>Coins from the V key, then the juice station that opens the coffee line.</summary>
    public void UnlockCoffee()
    {
        Do("key V");
        Tap(Curtain(GameplayMgr.S.GetABTest_Data_UnlockCoffee()));
        Wait(1.5f);
    }

    /// <summary>The map button, then Go: the other line is built.</summary>
    public void Switch()
    {
        Tap("GamingPanel/TitelButtonList3");
        Tap("ChangePanel/btn_Goto");
        Wait(1.5f);
    }

    public void Dispose()
    {
        Engine.Reset();
        Engine.onError = e => Console.Error.WriteLine(e);
        // Engine.Reset runs before the folder is removed, and a folder that cannot be deleted is
        // left behind. The error check comes last, so cleanup still happens when a test recorded
        // errors.
        try { Directory.Delete(m_Dir, true); } catch (IOException) { }
        Assert.Empty(Errors);
    }
}
