// Stand-in for the Unity engine's player loop: not Unity API. The host and the tests drive it: StandIn.Frame runs
// one frame (Start, Update, coroutines, timed and deferred destroys), StandIn.Prefab takes an object out of the
// scene as a prefab, StandIn.Reset empties the world between tests. Time and Input read what it sets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class StandIn
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(GameObject go, double due)> destroys = new List<(GameObject, double)>();
        internal static readonly HashSet<object> inputDown = new HashSet<object>();
        static readonly HashSet<object> inputNext = new HashSet<object>();
        internal static double clock;
        internal static int frameCount;
        static bool inFrame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int yieldFrame;
            public double due;
        }

        /// <summary>The frame that is running, or, between frames, the one that runs next.</summary>
        internal static int CurrentFrame => inFrame ? frameCount : frameCount + 1;

        /// <summary>Every object of the scene, depth first, active or not.</summary>
        public static IEnumerable<GameObject> SceneObjects()
        {
            var stack = new Stack<Transform>(roots.Select(r => r.transform).Reverse());
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                yield return t.gameObject;
                for (int i = t.childCount - 1; i >= 0; i--) stack.Push(t.GetChild(i));
            }
        }

        /// <summary>Takes the object out of the scene as a prefab; with a path, Resources.Load finds it there.</summary>
        public static GameObject Prefab(GameObject go, string path = null)
        {
            roots.Remove(go);
            if (path != null) prefabs[path] = go;
            return go;
        }

        public static void MouseDown(int button) => inputNext.Add(button);

        public static void KeyDown(KeyCode key) => inputNext.Add(key);

        public static void Reset()
        {
            roots.Clear();
            prefabs.Clear();
            routines.Clear();
            destroys.Clear();
            inputDown.Clear();
            inputNext.Clear();
            PlayerPrefs.Forget();
            clock = 0;
            frameCount = 0;
        }

        /// <summary>One frame of the given length.</summary>
        public static void Frame(float seconds)
        {
            inFrame = true;
            frameCount++;
            clock += seconds;
            Time.deltaTime = seconds;
            inputDown.Clear();
            inputDown.UnionWith(inputNext);
            inputNext.Clear();

            List<MonoBehaviour> live = Live().ToList();
            foreach (MonoBehaviour b in live.Where(b => !b.started).ToList())
            {
                if (!IsLive(b)) continue;
                b.started = true;
                Call(b, "Start");
            }
            // Only Start and Update are called each frame; Unity also runs FixedUpdate and
            // LateUpdate, which this loop never calls.
            foreach (MonoBehaviour b in live)
            {
                if (b.started && IsLive(b)) Call(b, "Update");
            }

            foreach (Routine r in routines.ToList())
            {
                if (!routines.Contains(r)) continue;
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                }
                else if (r.yieldFrame < frameCount && Ready(r))
                {
                    routines.Remove(r);
                    Step(r);
                }
            }

            foreach (var d in destroys.ToList())
            {
                if (d.due < 0 || d.due <= clock + 1e-6)
                {
                    destroys.Remove(d);
                    Remove(d.go);
                }
            }
            inFrame = false;
        }

        static IEnumerable<MonoBehaviour> Live() =>
            SceneObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>().ToList()).Where(b => b.enabled);

        static bool IsLive(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        static bool Ready(Routine r)
        {
            switch (r.body.Current)
            {
                case WaitForSeconds _: return clock + 1e-6 >= r.due;
                case WaitUntil until: return until.predicate();
                default: return true;
            }
        }

        static void Step(Routine r)
        {
            if (!r.body.MoveNext()) return;
            r.yieldFrame = CurrentFrame;
            if (r.body.Current is WaitForSeconds wait) r.due = clock + wait.seconds;
            routines.Add(r);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Step(new Routine { owner = owner, body = body });
            return new Coroutine();
        }

        /// <summary>Awake for each behaviour under go that is now active in the scene and has not had it.</summary>
        internal static void Awaken(GameObject go)
        {
            if (!go.InScene || !go.activeInHierarchy) return;
            var pending = new List<MonoBehaviour>();
            var stack = new Stack<Transform>();
            stack.Push(go.transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (!t.gameObject.activeSelf) continue;
                pending.AddRange(t.gameObject.components.OfType<MonoBehaviour>().Where(b => !b.awoken));
                for (int i = t.childCount - 1; i >= 0; i--) stack.Push(t.GetChild(i));
            }
            foreach (MonoBehaviour b in pending)
            {
                b.awoken = true;
                // Only Awake is invoked here; Unity also calls OnEnable on each script right after
                // its Awake, and this stub never calls OnEnable.
                Call(b, "Awake");
            }
        }

        static void Call(MonoBehaviour b, string method)
        {
            for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    m.Invoke(b, null);
                    return;
                }
            }
        }

        internal static void Destroy(GameObject go, float seconds) => destroys.Add((go, seconds < 0 ? -1 : clock + seconds));

        /// <summary>
        /// Marks the object, its children and their components destroyed but calls no OnDisable or
        /// OnDestroy, which Unity calls on each destroyed behaviour.
        /// </summary>
        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            roots.Remove(go);
            var stack = new Stack<Transform>();
            stack.Push(go.transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                t.gameObject.destroyed = true;
                foreach (Component c in t.gameObject.components) c.destroyed = true;
                foreach (Transform child in t.children) stack.Push(child);
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// A plain field that Frame sets; Unity's deltaTime is read-only and scaled by a timeScale
        /// that this stub does not have.
        /// </summary>
        public static float deltaTime;
    }

    public static class Input
    {
        public static bool GetMouseButtonDown(int button) => StandIn.inputDown.Contains(button);

        public static bool GetKeyDown(KeyCode key) => StandIn.inputDown.Contains(key);
    }

    public enum KeyCode
    {
        X = 120
    }
}
