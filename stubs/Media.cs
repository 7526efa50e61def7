// Stand-in for Unity's renderers, audio, animation, particles, GUI, UI, input, screen, log and
// scene loading: nothing is drawn or heard, but each keeps the state its callers set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { return colors.TryGetValue(name, out var c) ? c : new Color(1, 1, 1); }
    }

    public class Renderer : Component
    {
        /// <summary>Each renderer, a clone's too, has a material of its own.</summary>
        public Material material { get; private set; } = new Material();

        internal override void Reset(GameObject owner)
        {
            base.Reset(owner);
            material = new Material();
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        double endsAt;

        public bool isPlaying { get { return Time.clock < endsAt; } }

        public void Play() { endsAt = Time.clock + (clip ? clip.length : 0); }

        public void PlayOneShot(AudioClip oneShot) { endsAt = Math.Max(endsAt, Time.clock + (oneShot ? oneShot.length : 0)); }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public float emissionRate;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public static class GUILayout
    {
        /// <summary>The labels of the last frame, for the host to show.</summary>
        public static readonly List<string> labels = new List<string>();
        public static void Label(string text) { labels.Add(text); }
        public static void Space(float pixels) { }
    }

    public enum KeyCode { Alpha1, Alpha2, Alpha3, Alpha4 }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>Set by the host, in screen pixels.</summary>
        public static Vector3 mousePosition { get; set; }

        /// <summary>The host presses a key: GetKeyDown is true for it in the next frame.</summary>
        public static void Press(KeyCode key) { pressed.Add(key); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        internal static void NextFrame()
        {
            down = new HashSet<KeyCode>(pressed);
            pressed.Clear();
        }
    }

    public static class Screen
    {
        public static int width { get { return 800; } }
        public static int height { get { return 600; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1);
        /// <summary>Needs an object made with typeof(RectTransform).</summary>
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame the scene's objects go and the host builds this one.</summary>
        public static void LoadScene(string sceneName) { Engine.sceneToLoad = sceneName; }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex.ToString()); }
    }
}
