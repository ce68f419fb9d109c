// Stand-in for the Unity engine: the frame loop, event functions, coroutines, scene loading and the
// engine's static services (Application, Time, PlayerPrefs, Random, Input).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Drives the scripts as the engine would; the start builds the scenes and calls Load and Frame.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static (string name, Action build)[] scenes = new (string, Action)[0];
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static int? pendingLoad;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double until;
            public bool endOfFrame, dead;
        }

        /// <summary>A fresh run: no objects, empty PlayerPrefs, time at zero.</summary>
        public static void Reset()
        {
            foreach (var g in objects)
                g.destroyed = true;
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            PlayerPrefs.values.Clear();
            pendingLoad = null;
            Time.now = 0;
            Time.timeScale = 1;
            Input.pointer = null;
            // Seeded with 1 on every reset, so each run gives the same numbers, unlike Unity,
            // which seeds its generator differently on each launch.
            Random.generator = new System.Random(1);
        }

        /// <summary>
        /// Replaces the scene: what DontDestroyOnLoad kept stays, scene n is built and awakened in the order its objects
        /// were made, then OnLevelWasLoaded reaches the kept objects.
        /// </summary>
        public static void Load(int n)
        {
            if (n < 0 || n >= scenes.Length)
            {
                Console.WriteLine("error: no scene " + n);
                return;
            }
            foreach (var g in objects.ToList())
                if (!g.kept && g.transform.parent == null)
                    Kill(g);
            int kept = objects.Count;
            Application.loadedLevel = n;
            Application.loadedLevelName = scenes[n].name;
            Console.WriteLine("load scene " + n + " " + scenes[n].name);
            scenes[n].build();
            Awaken(objects.Skip(kept).ToList());
            foreach (var g in objects.Take(kept).ToList())
                if (g.activeInHierarchy)
                    g.SendMessage("OnLevelWasLoaded", n, SendMessageOptions.DontRequireReceiver);
        }

        static void Awaken(List<GameObject> made)
        {
            foreach (var g in made)
                foreach (var b in g.GetComponents<MonoBehaviour>())
                    if (!b.awoken && g.activeInHierarchy)
                        Wake(b);
        }

        /// <summary>One frame of 1/60 s: Start, FixedUpdate, Update, coroutines, LateUpdate, end of frame.</summary>
        public static void Frame()
        {
            // Each frame lasts a fixed 1/60 s times timeScale, unlike Unity, where deltaTime is
            // the measured frame time. FixedUpdate also runs once every frame here, even at
            // timeScale 0, whereas Unity runs it on its own fixed step and not at all while time
            // is stopped.
            Time.deltaTime = Time.timeScale / 60f;
            Time.now += Time.deltaTime;
            foreach (var b in Live())
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            Each("FixedUpdate");
            Each("Update");
            Resume(false);
            Each("LateUpdate");
            Resume(true);
            foreach (var g in doomed.ToList())
                Kill(g);
            doomed.Clear();
            if (pendingLoad is int n)
            {
                pendingLoad = null;
                Load(n);
            }
        }

        static void Each(string step)
        {
            foreach (var b in Live())
                if (b.started)
                    Call(b, step, null);
        }

        // Checked as each one is reached, so what an earlier script turns off this frame is skipped.
        static IEnumerable<MonoBehaviour> Live() =>
            objects.ToList().SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => b.enabled && b.gameObject.activeInHierarchy);

        internal static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        internal static IEnumerable<Collider2D> Colliders() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled);

        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", null);
            }
            if (b.enabled && b.gameObject.activeInHierarchy)
                Call(b, "OnEnable", null);
        }

        /// <summary>activeInHierarchy changed: Awake once and OnEnable, or OnDisable and its coroutines stopped, children included.</summary>
        internal static void Toggle(GameObject g, bool on)
        {
            foreach (var b in g.GetComponents<MonoBehaviour>())
            {
                if (g.activeInHierarchy != on)
                    return;
                if (on)
                    Wake(b);
                else
                {
                    routines.ForEach(r => r.dead |= r.owner == b);
                    if (b.awoken && b.enabled)
                        Call(b, "OnDisable", null);
                }
            }
            foreach (var child in g.transform.children.ToList())
                if (child.gameObject.activeSelf)
                    Toggle(child.gameObject, on);
        }

        /// <summary>
        /// Destroying sends OnDisable through Toggle but never OnDestroy, which Unity calls on each
        /// destroyed script.
        /// </summary>
        internal static void Kill(GameObject g)
        {
            if (g.destroyed)
                return;
            bool active = g.activeInHierarchy;
            g.transform.parent?.children.Remove(g.transform);
            foreach (var x in Tree(g).ToList())
            {
                x.destroyed = true;
                objects.Remove(x);
            }
            if (active)
                Toggle(g, false);
        }

        /// <summary>Takes a built object tree out of the scene, to be used only through Instantiate.</summary>
        public static GameObject Prefab(GameObject g)
        {
            foreach (var x in Tree(g))
                objects.Remove(x);
            return g;
        }

        /// <summary>Clones the tree; fields that pointed into the original point into the clone.</summary>
        internal static GameObject Clone(GameObject original, Vector3 position)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, null, map);
            copy.name += "(Clone)";
            foreach (var c in map.Values.OfType<MonoBehaviour>())
                foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                {
                    var value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out var mapped))
                        f.SetValue(c, mapped);
                    else if (value is Object[] array)
                    {
                        var remapped = (Object[])array.Clone();
                        for (int i = 0; i < array.Length; i++)
                            if (array[i] is Object item && map.TryGetValue(item, out var m))
                                remapped[i] = m;
                        f.SetValue(c, remapped);
                    }
                }
            copy.transform.position = position;
            Awaken(Tree(copy).ToList());
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            g.transform.parent = parent;
            g.transform.localPosition = original.transform.localPosition;
            g.transform.localScale = original.transform.localScale;
            g.transform.eulerAngles = original.transform.eulerAngles;
            g.SetActive(original.activeSelf);
            map[original] = g;
            map[original.transform] = g.transform;
            foreach (var c in original.components.Skip(1))
            {
                var copy = c.Copy();
                copy.gameObject = g;
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in original.transform.children)
                Copy(child.gameObject, g.transform, map);
            return g;
        }

        internal static void Run(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            try
            {
                r.dead = !r.steps.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                r.dead = true;
            }
            if (r.dead)
                return;
            r.endOfFrame = r.steps.Current is WaitForEndOfFrame;
            r.until = Time.now + (r.steps.Current is WaitForSeconds w ? w.seconds : 0);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var r in routines.ToList())
                if (!r.dead && r.endOfFrame == endOfFrame && Time.now + 1e-6 >= r.until)
                    Advance(r);
            routines.RemoveAll(r => r.dead);
        }

        /// <summary>Calls an event function or message by name, public or private; one that returns IEnumerator runs as a coroutine.</summary>
        internal static bool Call(MonoBehaviour b, string name, object arg)
        {
            var type = b.GetType();
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length < 2);
                methods[(type, name)] = m;
            }
            if (m == null)
                return false;
            try
            {
                if (m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }) is IEnumerator steps)
                    Run(b, steps);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
            return true;
        }

        static void Report(Exception e) => Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
    }

    public static class Application
    {
        public static int loadedLevel;
        public static string loadedLevelName;
        public static int targetFrameRate;
        public static void LoadLevel(int index) => Engine.pendingLoad = index;
    }

    public static class Time
    {
        internal static double now;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and Reset clears them, unlike Unity, which writes PlayerPrefs
        /// to storage that outlasts the run.
        /// </summary>
        public static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
    }

    public static class Random
    {
        internal static System.Random generator = new System.Random(1);
        public static int Range(int min, int max) => max > min ? generator.Next(min, max) : min;
        public static float Range(float min, float max) => min + (max - min) * (float)generator.NextDouble();
    }

    public static class Input
    {
        /// <summary>Where the pointer is held, in world units; null when released.</summary>
        public static Vector3? pointer;
        /// <summary>
        /// The button number is ignored, so a held pointer counts as every button, unlike Unity,
        /// which reports each mouse button separately.
        /// </summary>
        public static bool GetMouseButton(int button) => pointer != null;
        public static Vector3 mousePosition => pointer ?? default;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForEndOfFrame
    {
    }
}
