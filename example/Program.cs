using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's start: plays the engine's part on the stand-in in stubs/. Arguments: the missions
/// that every anchor offers (all twelve when none), gamepad, webcam, seed N. Then one command a
/// line from standard input: key K, mouse X Y, down, up, stick H V, webcam G, wait S, show.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Start(args);
        string line;
        while ((line = Console.ReadLine()) != null)
            Command(line);
        Engine.Quit();
    }

    /// <summary>
    /// Plugs the devices asked for, seeds Random and loads the scene.
    /// </summary>
    public static void Start(params string[] args)
    {
        Engine.Reset();
        int seed = 1;
        var missions = args.ToList();
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "gamepad")
                Engine.PlugGamepad("Gamepad");
            else if (args[i] == "webcam")
                Engine.SetWebcam(0.5f);
            else if (args[i] == "seed")
                seed = int.Parse(args[i + 1]);
            else
                continue;
            missions.Remove(args[i]);
            if (args[i] == "seed")
                missions.Remove(args[i + 1]);
        }
        UnityEngine.Random.InitState(seed);
        GameScene.Missions = missions.Count > 0 ? missions : GameScene.AllMissions.ToList();
        Engine.RegisterScene("Game", GameScene.Build);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Game");
    }

    /// <summary>
    /// Carries out one command.
    /// </summary>
    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words.FirstOrDefault())
        {
            case "key":
                Engine.Press(words[1]);
                Engine.RunFrame();
                Engine.Release(words[1]);
                Engine.RunFrame();
                break;
            case "mouse":
                Engine.MoveMouse(Number(1), Number(2));
                Engine.RunFrame();
                break;
            case "down":
            case "up":
                Engine.SetMouseButton(words[0] == "down");
                Engine.RunFrame();
                break;
            case "stick":
                Engine.SetStick(Number(1), Number(2));
                Engine.RunFrame();
                break;
            case "webcam":
                Engine.SetWebcam(Number(1));
                break;
            case "wait":
                Engine.RunSeconds(Number(1));
                break;
            case "show":
                Console.Write(Engine.Show());
                break;
            case null:
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }
}
