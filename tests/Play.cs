using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Globals and the engine's scene are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the example's scenes and plays them as the program does.</summary>
static class Play
{
    /// <summary>The game scene at a level, flags down, with the player aside from the enemies' lanes. Without
    /// Steam, the Globals flags stay raised for the test to read.</summary>
    public static GameExecuter Game(int level = 0, bool steam = false)
    {
        foreach (var flag in typeof(Globals).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(bool))) flag.SetValue(null, false);
        Globals.CurLevel = level;
        Globals.GlobalScore = 0;
        Globals.MobsDestroyed = 0;
        Input.mousePosition = new Vector3(16, 300, 0);
        Load("game");
        if (!steam) GameObject.Find("Steam").SetActive(false);
        return GameObject.Find("gameexecuter").GetComponent<GameExecuter>();
    }

    public static void Load(string scene)
    {
        Engine.SceneBuilder = Scenes.Build;
        Engine.LoadScene(scene);
    }

    public static void Wait(float seconds) { Program.Wait(seconds); }

    public static void Frame() { Engine.Frame(0.02f); }

    public static T[] All<T>() where T : Component { return UnityEngine.Object.FindObjectsOfType<T>(); }

    public static GameObject Clone(GameObject prefab, Vector3 position)
    {
        var go = UnityEngine.Object.Instantiate(prefab);
        go.transform.position = position;
        return go;
    }

    public static void Near(Vector3 expected, Vector3 actual)
    {
        var d = expected - actual;
        Assert.True(Math.Abs(d.x) + Math.Abs(d.y) + Math.Abs(d.z) < 0.001f, $"{actual.x} {actual.y} {actual.z}");
    }

    public static string Printed(Action act)
    {
        var old = Console.Out;
        var text = new StringWriter();
        Console.SetOut(text);
        try { act(); }
        finally { Console.SetOut(old); }
        return text.ToString();
    }

    public static int Count(string text, string line)
    {
        return text.Split('\n').Count(l => l.Trim() == line);
    }
}
