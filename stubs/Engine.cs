// Stand-in for the Unity engine's object model, message loop and coroutines: the engine is not on
// these machines. Only what the game's scripts and the host call is here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;
        public string name;

        public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

        /// <summary>Clones the hierarchy, active, with references inside it pointed at the clone.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(original, null, map);
            foreach (var c in map.Values.OfType<Component>())
                foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
            copy.Wake();
            return copy;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(parent == null ? src.name + "(Clone)" : src.name);
            go.active = false;
            go.layer = src.layer;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            go.transform.SetParent(parent);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.components)
            {
                var clone = (Component)c.MemberwiseClone();
                clone.Reset(go);
                go.components.Add(clone);
                map[c] = clone;
            }
            foreach (var child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
            // The clone's root is always active in this stub, even when the original is inactive,
            // while Unity gives the clone the original's active state.
            go.active = src.active || parent == null;
            return go;
        }

        /// <summary>Takes effect at the end of the frame, for the object and its children.</summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject can be destroyed in this stub; a component passed here is ignored,
            // while Unity removes that component from its object.
            if (obj is GameObject go && go) Engine.doomed.Add(go);
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Prepend(g.transform).OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public int layer;
        public Transform transform { get; }
        public bool activeSelf { get { return active; } }
        internal bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>Give typeof(RectTransform) for a UI object.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.Reset(this);
            Engine.objects.Add(this);
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.Reset(this);
            components.Add(c);
            if (activeInHierarchy) c.Wake();
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            if (!value && was) ForTree(c => c.Sleep());
            active = value;
            if (value && activeInHierarchy) Wake();
        }

        internal void Wake() { ForTree(c => c.Wake()); }

        /// <summary>Runs on the components of this object and its children that are active.</summary>
        internal void ForTree(Action<Component> act)
        {
            foreach (var c in components.ToArray()) act(c);
            foreach (var child in transform.children.ToArray())
                if (child.gameObject.active) child.gameObject.ForTree(act);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; private set; }
        public Transform transform { get { return gameObject.transform; } }
        internal bool awoken;

        internal virtual void Reset(GameObject owner)
        {
            gameObject = owner;
            name = owner.name;
            awoken = false;
            destroyed = false;
        }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal virtual void Wake()
        {
            if (!awoken) { awoken = true; Engine.Send(this, "Awake"); }
        }

        internal virtual void Sleep() { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        internal override void Wake()
        {
            base.Wake();
            if (enabled) Engine.Send(this, "OnEnable");
        }

        internal override void Sleep()
        {
            if (enabled) Engine.Send(this, "OnDisable");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        class Routine { public IEnumerator body; public string name; public int frame; public double due; }
        List<Routine> routines = new List<Routine>();
        internal bool started;

        internal override void Reset(GameObject owner)
        {
            base.Reset(owner);
            routines = new List<Routine>();
            started = false;
        }

        internal override void Sleep()
        {
            base.Sleep();
            routines.Clear();
        }

        public void StartCoroutine(IEnumerator routine) { Step(new Routine { body = routine }); }

        /// <summary>The method is found by name, private ones too; it can be stopped by that name.</summary>
        public void StartCoroutine(string methodName)
        {
            var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Step(new Routine { body = (IEnumerator)m.Invoke(this, null), name = methodName });
        }

        public void StopCoroutine(string methodName) { routines.RemoveAll(r => r.name == methodName); }

        void Step(Routine r)
        {
            routines.Remove(r);
            if (!r.body.MoveNext()) return;
            r.frame = Engine.frameCount + 1;
            r.due = Time.clock + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
            routines.Add(r);
        }

        internal void RunCoroutines()
        {
            foreach (var r in routines.ToArray())
                if (routines.Contains(r) && r.frame <= Engine.frameCount && r.due <= Time.clock + 1e-6) Step(r);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored in this stub, so AddComponent never adds a required component,
        /// unlike Unity, which adds it first.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public static class Time
    {
        internal static double clock;
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)clock; } }
        /// <summary>
        /// Real time is the game clock in this stub, so it only moves as frames run, unlike Unity,
        /// where it follows the wall clock.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)clock; } }
    }

    /// <summary>The host's side of the engine: it builds scenes and runs frames.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static int frameCount;
        internal static string sceneToLoad;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Builds the named scene (a name or a build index) after the old one is gone.</summary>
        public static Action<string> SceneBuilder;

        public static void LoadScene(string scene)
        {
            foreach (var go in objects.Where(g => g.transform.parent == null).ToArray()) Remove(go);
            SceneBuilder(scene);
        }

        /// <summary>One frame: clock, Start, contacts, Update, coroutines, OnGUI, destruction, scene load.</summary>
        public static void Frame(float dt)
        {
            frameCount++;
            Time.deltaTime = dt;
            Time.clock += dt;
            Input.NextFrame();
            foreach (var b in Live()) Begin(b);
            // Physics steps once per frame by the frame's time in this stub, where Unity steps it
            // at a fixed rate of its own, possibly several times or not at all in a frame.
            Physics.Step(dt);
            foreach (var b in Live()) { Begin(b); if (Live(b)) Send(b, "Update"); }
            foreach (var b in Live()) b.RunCoroutines();
            GUILayout.labels.Clear();
            foreach (var b in Live()) Send(b, "OnGUI");
            foreach (var go in doomed.ToArray()) Remove(go);
            doomed.Clear();
            if (sceneToLoad != null)
            {
                var scene = sceneToLoad;
                sceneToLoad = null;
                LoadScene(scene);
            }
        }

        static void Begin(MonoBehaviour b)
        {
            if (b.started || !Live(b)) return;
            b.started = true;
            Send(b, "Start");
        }

        static bool Live(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

        static MonoBehaviour[] Live()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(Live).ToArray();
        }

        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy) go.ForTree(c => c.Sleep());
            Forget(go);
        }

        static void Forget(GameObject go)
        {
            foreach (var c in go.components)
            {
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
            }
            foreach (var child in go.transform.children.ToArray()) Forget(child.gameObject);
            go.destroyed = true;
            go.transform.destroyed = true;
            go.transform.SetParent(null);
            objects.Remove(go);
        }

        /// <summary>Calls the message method of that name, private ones too, if the component has one.</summary>
        internal static void Send(Component c, string message, object arg = null)
        {
            var key = (c.GetType(), message);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }
}
