// The host: builds a scene and runs frames from commands typed on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const float FrameTime = 0.02f;

    public static void Main(string[] args)
    {
        // Parsing and printing use the invariant culture, so "wait 0.5" and the printed positions
        // use a dot whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The builder has to be set before the first LoadScene, which calls it to make the scene's
        // objects.
        Engine.SceneBuilder = Scenes.Build;
        Engine.LoadScene(args.Length > 0 ? args[0] : "game");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words.Length == 0) continue;
                else if (words[0] == "mouse") Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                else if (words[0] == "key") Input.Press(Enum.Parse<KeyCode>(words[1]));
                else if (words[0] == "wait") Wait(float.Parse(words[1]));
                else if (words[0] == "show") Show();
                else throw new FormatException();
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                // A missing word, a key name not in KeyCode or an unparsable number lands here;
                // the usage is printed and the next line is read.
                Console.WriteLine("commands: mouse X Y | key NAME | wait SECONDS | show");
            }
        }
    }

    public static void Wait(float seconds)
    {
        // Time advances in fixed steps: 1 second gives 50 frames of 0.02 s, and a wait under a
        // hundredth of a second rounds to none.
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Engine.Frame(FrameTime);
    }

    static void Show()
    {
        Console.WriteLine("level " + Globals.CurLevel);
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>()) Console.WriteLine($"text {text.name}: {text.text}");
        foreach (var label in GUILayout.labels) Console.WriteLine("gui: " + label);
        // Only active root objects are listed, with world positions to two decimals.
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
            Console.WriteLine($"object {t.name} {t.position.x:0.##} {t.position.y:0.##} {t.position.z:0.##}");
    }
}
