using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps static state (Broker, Page, singletons), so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Launches the example's scene afresh and plays commands into it, as a player types them.</summary>
static class Play
{
    public static StringWriter Log;

    /// <summary>
    /// Seeds Random, clears the saved progress unless kept, saves the level and sublevel given, and launches;
    /// build may change the scene first.
    /// </summary>
    public static Course Launch(bool keepPrefs = false, int seed = 1, Action<Course> build = null, int level = 0, int sublevel = 0)
    {
        Engine.Reset();
        // Static state outlives a scene, as in Unity; a fresh launch starts it empty.
        Page.pageStack.Clear();
        ((Queue<string>)typeof(Broker).GetField("eventQueue", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        ADManager.isExistExitPanel = false;
        Application.platform = RuntimePlatform.Android;
        if (!keepPrefs) PlayerPrefs.DeleteAll();
        if (level > 0) PlayerPrefs.SetInt("current_level", level);
        if (sublevel > 0) PlayerPrefs.SetInt("current_sublevel", sublevel);
        UnityEngine.Random.InitState(seed);
        Console.SetError(Log = new StringWriter());
        if (build == null) return Program.Launch();
        var course = Scene.Load();
        build(course);
        Do("frames 2");
        return course;
    }

    public static void Do(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command, TextWriter.Null);
    }

    public static string Show()
    {
        var output = new StringWriter();
        Program.Run("show", output);
        return output.ToString();
    }

    /// <summary>Taps start and waits until the runners have started.</summary>
    public static void StartRace() => Do("tap start_button", "frames 130");

    /// <summary>Plays as a player would, halting while the wall looks, until done or out of frames.</summary>
    public static void RunUntil(Course course, Func<bool> done, int frames = 3600)
    {
        for (int i = 0; i < frames && !done(); i++) Do(course.IsVisionOn() ? "hold 1" : "frames 1");
    }

    public static GameObject Find(string name) => GameObject.Find(name);
}
