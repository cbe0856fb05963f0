using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The player's side of the engine: one command a line, as taps, button presses and time passing.
public static class Commands
{
    static string scene = "";
    static int exceptions;

    public static void Execute(string line, TextWriter output)
    {
        List<string> words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToList();
        if (words.Count == 0 || words[0].StartsWith("#")) return;
        string arg = words.Count > 1 ? words[1] : null;
        try
        {
            switch (words[0])
            {
                case "click":
                    output.WriteLine(Click(arg, words.Skip(2).ToArray()));
                    break;
                case "touch":
                    GameObject target = Object(arg);
                    target.SendMessage("OnMouseDown");
                    target.SendMessage("OnMouseUp");
                    output.WriteLine("touched " + arg);
                    break;
                case "slide":
                    // The player drags a slider to a value (clamped to its range).
                    Slider slider = Object(arg).GetComponent<Slider>();
                    slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
                    output.WriteLine("slid " + arg + " to " + slider.value);
                    break;
                case "wait":
                    float seconds = float.Parse(arg, CultureInfo.InvariantCulture);
                    EngineLoop.Run(seconds);
                    output.WriteLine("waited " + seconds + " s");
                    break;
                case "show":
                    if (arg == null)
                        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects()) Show(root.transform, 0, output);
                    else
                        Show(Object(arg).transform, 0, output);
                    break;
                case "pause":
                case "resume":
                case "quit":
                    EngineLoop.Broadcast("OnApplicationPause", words[0] != "resume");
                    output.WriteLine(words[0] == "resume" ? "resumed" : "paused");
                    break;
                default:
                    output.WriteLine("unknown command: " + words[0] + " (click, touch, slide, wait, show, pause, resume, quit)");
                    break;
            }
        }
        catch (TargetInvocationException e)
        {
            Exception x = e.InnerException;
            output.WriteLine("exception: " + x.GetType().Name + ": " + x.Message);
            foreach (string frame in x.StackTrace.Split('\n').TakeWhile(f => !f.Contains("System.Reflection."))) output.WriteLine(frame.TrimEnd());
        }
        catch (Exception e)
        {
            output.WriteLine("error: " + e.Message);
        }
        // A press ends with the rest of its frame, so end-of-frame work (Destroy, scene load) happens.
        if (words[0] == "click" || words[0] == "touch" || words[0] == "pause" || words[0] == "resume")
            EngineLoop.Step(EngineLoop.FrameTime);
        Report(output);
    }

    // Tells when the active scene changed or script callbacks threw since the last report.
    public static void Report(TextWriter output)
    {
        if (EngineLoop.ExceptionCount > exceptions)
            output.WriteLine("script exceptions: +" + (EngineLoop.ExceptionCount - exceptions) + " (see standard error)");
        exceptions = EngineLoop.ExceptionCount;
        string name = SceneManager.GetActiveScene().name;
        if (name != scene) output.WriteLine("scene: " + name);
        scene = name;
    }

    // Calls a public method of a component in the active scene, as a button's OnClick does.
    static string Click(string target, string[] args)
    {
        int dot = target == null ? -1 : target.LastIndexOf('.');
        if (dot < 0) throw new ArgumentException("usage: click <Component>.<Method> [arg...]");
        string type = target.Substring(0, dot), name = target.Substring(dot + 1);
        Component component = All(SceneManager.GetActiveScene().GetRootGameObjects().Select(r => r.transform))
            .SelectMany(t => t.gameObject.GetComponents<Component>()).FirstOrDefault(c => c.GetType().Name == type);
        if (component == null) throw new ArgumentException("no " + type + " in scene " + SceneManager.GetActiveScene().name);
        MethodInfo method = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
        if (method == null) throw new ArgumentException("no public " + type + "." + name + " with " + args.Length + " argument(s)");
        ParameterInfo[] ps = method.GetParameters();
        object result = method.Invoke(method.IsStatic ? null : component, ps.Select((p, i) => Convert(args[i], p.ParameterType)).ToArray());
        return "clicked " + type + "." + name + "(" + string.Join(", ", args) + ")" + (method.ReturnType == typeof(void) ? "" : " = " + result);
    }

    static object Convert(string arg, Type type)
    {
        if (type == typeof(GameObject)) return Object(arg);
        if (type == typeof(Transform)) return Object(arg).transform;
        if (type == typeof(Text))
        {
            // An object's Text, or else the word itself as typed into an input field.
            Transform t = arg.Contains('#') ? Object(arg).transform : Scenes.Walk(null, arg);
            if (t != null) return t.GetComponent<Text>();
            Text typed = new GameObject("typed").AddComponent<Text>();
            typed.text = arg;
            UnityEngine.Object.Destroy(typed.gameObject);
            return typed;
        }
        if (type.IsEnum) return Enum.Parse(type, arg, true);
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    // The object at a path in the active scene; "path#N" is the child of path whose OptionData.ID is N.
    public static GameObject Object(string path)
    {
        if (path == null) throw new ArgumentException("a path is needed");
        string[] parts = path.Split('#');
        Transform t = Scenes.Walk(null, parts[0]);
        if (t != null && parts.Length > 1)
        {
            int id = int.Parse(parts[1], CultureInfo.InvariantCulture);
            t = Enumerable.Range(0, t.childCount).Select(t.GetChild)
                .FirstOrDefault(c => c.gameObject.GetComponents<OptionData>().Any(o => o.ID == id));
        }
        if (t == null) throw new ArgumentException("no object at " + path);
        return t.gameObject;
    }

    static IEnumerable<Transform> All(IEnumerable<Transform> roots)
    {
        foreach (Transform t in roots)
        {
            yield return t;
            foreach (Transform c in All(Enumerable.Range(0, t.childCount).Select(t.GetChild))) yield return c;
        }
    }

    // The screen: active objects as an indented tree, with their non-empty texts.
    static void Show(Transform t, int depth, TextWriter output)
    {
        if (!t.gameObject.activeSelf)
        {
            if (depth == 0) output.WriteLine(t.name + " (inactive)");
            return;
        }
        string text = string.Join(" | ", t.gameObject.GetComponents<Text>().Select(x => x.text)
            .Concat(t.gameObject.GetComponents<TextMesh>().Select(x => x.text)).Where(s => !string.IsNullOrEmpty(s)));
        output.WriteLine(new string(' ', depth * 2) + t.name + (text.Length > 0 ? ": " + text.Replace("\n", "\\n") : ""));
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1, output);
    }
}
