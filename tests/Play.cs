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
        // The old scene goes first, so that none of its scripts runs on the new PlayerPrefs.
        SceneManager.LoadScene("loading");
        EngineLoop.Step(EngineLoop.FrameTime);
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

    // Whether an active Text of the scene shows the string id (its fixed part before any "{0}").
    public static bool Shows(int id)
    {
        string text = LanguageBase.GetString(id).Split('{')[0];
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
            if (Shows(root.transform, text)) return true;
        return false;
    }

    static bool Shows(Transform t, string text)
    {
        if (!t.gameObject.activeSelf) return false;
        foreach (UnityEngine.UI.Text label in t.gameObject.GetComponents<UnityEngine.UI.Text>())
            if (label.text != null && label.text.Contains(text)) return true;
        foreach (Transform child in t)
            if (Shows(child, text)) return true;
        return false;
    }

    // Closes every open popup with its confirm button, as the player would.
    public static void CloseTips()
    {
        while (GameObject.Find("Canvas/UI/tip").transform.childCount > 0)
        {
            Transform tip = GameObject.Find("Canvas/UI/tip").transform.GetChild(0);
            Get<SystemTip>().CloseTip(tip.gameObject);
            EngineLoop.Step(EngineLoop.FrameTime);
        }
    }

    // No script callback threw since the last start.
    public static void NoErrors()
    {
        Assert.Equal(errors, EngineLoop.ExceptionCount);
    }
}
