using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

// The engine player's part: loads the first scene, then runs the commands read from standard input.
public static class Program
{
    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        SceneManager.LoadScene("loading");
        EngineLoop.Step(EngineLoop.FrameTime);
        Commands.Report(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Commands.Execute(line, Console.Out);
            if (line.Trim() == "quit") break;
        }
    }
}
