using MinionMastersPlusPlus;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Settings and the engine stand-in are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game in a new temporary current folder, with the console as the log.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly string folder = Directory.CreateTempSubdirectory("mmpp").FullName;
    private readonly string previousFolder = Directory.GetCurrentDirectory();
    private readonly TextWriter previousOut = Console.Out;
    protected readonly StringWriter Log = new StringWriter();
    private static readonly FieldInfo[] settingsFields = typeof(Settings).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
    private static readonly object[] settingsAtStart = settingsFields.Select(field => field.GetValue(null)).ToArray();

    protected GameTest()
    {
        Directory.SetCurrentDirectory(folder);
        Console.SetOut(Log);
    }

    /// <summary>The game starts (again): a new state, the mod's InitState hook, one frame.</summary>
    protected static void Start(string ini = null)
    {
        // Settings as a new process has them.
        for (int i = 0; i < settingsFields.Length; i++)
        {
            settingsFields[i].SetValue(null, settingsAtStart[i]);
        }
        Debug.unityLogger.filterLogType = LogType.Log;
        World.Build();
        if (ini != null)
        {
            File.WriteAllText("mmpp.ini", ini);
        }
        new RootStateMachine().InitState();
        Host.Frame();
    }

    protected static string Frame(string click = null, KeyCode key = KeyCode.None)
    {
        Host.Click = click;
        if (key != KeyCode.None)
        {
            Host.KeysDown.Add(key);
            Host.KeysHeld.Add(key);
        }
        Host.Frame();
        return Host.Screen;
    }

    protected static string Search(string text)
    {
        World.DeckBuilder.SearchField.text = text;
        return string.Join(",", World.DeckBuilder.RelevantCardsForMode);
    }

    public void Dispose()
    {
        Console.SetOut(previousOut);
        Directory.SetCurrentDirectory(previousFolder);
        Directory.Delete(folder, true);
    }
}
