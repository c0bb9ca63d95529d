using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the example starts it, from a fresh load, with the example's commands.
/// </summary>
public abstract class Play
{
    protected readonly StringWriter Output = new StringWriter();

    protected Play()
    {
        Console.SetOut(Output);
        Engine.Reset();
        Devices.gamepadDetected = false;
        // Each test is a new run of the game: a quit that an earlier test played is forgotten.
        foreach (var type in new[] { typeof(Play), typeof(Mission) }.SelectMany(t => t.Assembly.GetTypes()))
            type.BaseType?.GetField("applicationIsQuitting", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, false);
    }

    protected static void Start(params string[] args) => Program.Start(args);

    /// <summary>Starts with these missions on the first anchor alone, then presses a key to leave the title.</summary>
    protected static void StartOneAnchor(params string[] args)
    {
        Start(args);
        for (int i = 2; i <= 4; i++)
            GameObject.Find("MissionAnchor_" + i).SetActive(false);
        Do("key space");
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands)
            Program.Command(command);
    }

    protected static T Find<T>(string path) => GameObject.Find(path).GetComponent<T>();

    protected static Transform Anchor => GameObject.Find("MissionAnchor_1").transform;

    protected static float CursorX => GameObject.Find("Canvas/Progression/Cursor").transform.localPosition.x;

    /// <summary>Runs frames until a mission of this kind shows, 30 s at most.</summary>
    protected static T WaitFor<T>() where T : Mission
    {
        for (int i = 0; i < 1800 && UnityEngine.Object.FindObjectOfType(typeof(T)) == null; i++)
            Engine.RunFrame();
        return (T)UnityEngine.Object.FindObjectOfType(typeof(T)) ?? throw new Exception("no " + typeof(T));
    }

    /// <summary>The key a button's sprite shows ("Images/Panel/Touches/H_Key" shows h).</summary>
    protected static string KeyOf(Mission mission, string button)
    {
        var name = mission.transform.Find(button).GetComponent<Image>().sprite.name;
        return name.Split('/').Last().Split('_')[0].ToLower();
    }

    protected int Count(string text) => Output.ToString().Split('\n').Count(l => l.Trim() == text);
}
