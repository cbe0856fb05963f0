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
        UnityEngine.Random.InitState(0);
        // As in a new process: game2's clock runs (only its windows pause and resume it).
        GameLogic2.TimeGo = true;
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

    // A typed host command, e.g. "click UI_Npc.ProduceNpc", that must not throw; returns what the
    // host printed.
    public static string Do(string line)
    {
        StringWriter output = new StringWriter();
        Commands.Execute(line, output);
        Assert.DoesNotContain("exception", output.ToString());
        Assert.DoesNotContain("error:", output.ToString());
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

    // Whether the object exists and is active (a look that creates nothing on demand).
    public static bool Shown(string path)
    {
        Transform t = Scenes.Walk(null, path);
        return t != null && t.gameObject.activeSelf;
    }

    // Whether an active Text of the scene shows the string id (its fixed part before any "{0}").
    public static bool Shows(int id)
    {
        string text = LanguageBase.GetString(id).Split('{')[0];
        return Shows(label => label.Contains(text));
    }

    // Whether an active Text of the scene shows exactly this line.
    public static bool Shows(string text)
    {
        return Shows(label => label == text);
    }

    static bool Shows(Func<string, bool> match)
    {
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
            if (Shows(root.transform, match)) return true;
        return false;
    }

    static bool Shows(Transform t, Func<string, bool> match)
    {
        if (!t.gameObject.activeSelf) return false;
        foreach (UnityEngine.UI.Text label in t.gameObject.GetComponents<UnityEngine.UI.Text>())
            if (label.text != null && match(label.text)) return true;
        foreach (Transform child in t)
            if (Shows(child, match)) return true;
        return false;
    }

    // The child of parent (a list, the world map) whose OptionData ID is id, as the host finds "path#N".
    public static Transform Row(string parent, int id)
    {
        return Commands.Object(parent + "#" + id).transform;
    }

    // A wall-clock start time that many seconds ago, for the timers that run on DateTime.Now.
    public static string Ago(double seconds)
    {
        return DateTime.Now.AddSeconds(-seconds).ToString("yyyy-MM-dd HH:mm:ss");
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
