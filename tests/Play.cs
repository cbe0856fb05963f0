using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Statics are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the program's own scenes through the host's builders and steps the engine loop.
public static class Play
{
    static bool registered;
    static int errors;

    // A first start with empty PlayerPrefs, in a temporary file: the splash, then the menu.
    public static void Fresh()
    {
        if (!registered)
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Scenes.Register();
            registered = true;
        }
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.GetTempFileName());
        PlayerPrefs.Reload();
        Restart();
    }

    // The program starts again from "loading" on the same PlayerPrefs, statics kept.
    public static void Restart()
    {
        SceneManager.LoadScene("loading");
        EngineLoop.Step(EngineLoop.FrameTime);
        errors = EngineLoop.ExceptionCount;
        Wait(3);
    }

    // A new player: the splash, the menu, Menu.EnterGame, and the game scene started.
    public static void NewGame()
    {
        Fresh();
        Click("Menu.EnterGame");
        Wait(3);
        Assert.Equal("game", Scene);
    }

    public static string Scene { get { return SceneManager.GetActiveScene().name; } }

    public static void Wait(float seconds)
    {
        EngineLoop.Run(seconds);
    }

    // A typed host command, e.g. "click UI_Npc.ProduceNpc"; returns what the host printed.
    public static string Do(string line)
    {
        StringWriter output = new StringWriter();
        Commands.Execute(line, output);
        return output.ToString();
    }

    public static string Click(string call)
    {
        return Do("click " + call);
    }

    public static T Get<T>() where T : Component
    {
        return GameObject.Find("Game").GetComponent<T>();
    }

    public static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text;
    }

    public static bool Shown(string path)
    {
        return GameObject.Find(path).activeSelf;
    }

    // No script callback threw since the last start.
    public static void NoErrors()
    {
        Assert.Equal(errors, EngineLoop.ExceptionCount);
    }
}
