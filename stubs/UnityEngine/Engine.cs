// Stand-in for the Unity engine: the frame (time, Start, physics, Update, coroutines, invokes, removals),
// input, saved settings and level loading, with the members the host uses to drive them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class engine
    {
        private class routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float until; }
        private class invoke { public MonoBehaviour owner; public string method; public float due; public float rate; }

        private static int frame_count;
        private static List<routine> routines = new List<routine>();
        private static List<invoke> invokes = new List<invoke>();
        private static List<GameObject> doomed = new List<GameObject>();
        private static List<(Collider2D, Collider2D)> touching = new List<(Collider2D, Collider2D)>();

        private static IEnumerable<GameObject> tree(GameObject g)
        {
            yield return g;
            foreach (Transform child in g.transform.children.ToList())
                foreach (GameObject d in tree(child.gameObject)) yield return d;
        }

        //Active objects of the scene
        internal static IEnumerable<GameObject> live()
        {
            return GameObject.roots.ToList().SelectMany(tree).Where(g => g.activeInHierarchy);
        }

        private static IEnumerable<T> live_components<T>()
        {
            return live().SelectMany(g => g.components).OfType<T>();
        }

        //Calls the method that fits the arguments, public or private; a coroutine is started. False if there is none
        internal static bool call(MonoBehaviour b, string name, params object[] args)
        {
            for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] p = m.GetParameters();
                    if (m.Name != name || p.Length != args.Length || p.Where((q, i) => !q.ParameterType.IsInstanceOfType(args[i])).Any()) continue;
                    object result = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
                    if (result is IEnumerator e) b.StartCoroutine(e);
                    return true;
                }
            return false;
        }

        internal static void start_coroutine(MonoBehaviour owner, IEnumerator body)
        {
            routine r = new routine { owner = owner, body = body };
            if (step(r)) routines.Add(r);
        }

        private static bool step(routine r)
        {
            if (!r.body.MoveNext()) return false;
            r.frame = frame_count;
            r.until = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }

        internal static void invoke_repeating(MonoBehaviour owner, string method, float due, float rate)
        {
            invokes.Add(new invoke { owner = owner, method = method, due = due, rate = rate });
        }

        internal static bool invoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(v => v.owner == owner && v.method == method);
        }

        internal static void destroy(GameObject g)
        {
            if (g.destroyed) return;
            foreach (GameObject d in tree(g)) d.destroyed = true;
            doomed.Add(g);
        }

        internal static void clear()
        {
            GameObject.roots.Clear();
            routines.Clear();
            invokes.Clear();
            doomed.Clear();
            touching.Clear();
        }

        internal static void frame(float dt)
        {
            frame_count++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.begin_frame();
            // Only Start, Update, coroutines, invokes and OnTriggerEnter2D reach behaviours here.
            // Awake, OnEnable, FixedUpdate and LateUpdate are never sent, unlike Unity.
            List<MonoBehaviour> behaviours = live_components<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                call(b, "Start");
            }
            physics();
            foreach (MonoBehaviour b in behaviours)
                if (b.gameObject.activeInHierarchy) call(b, "Update");
            foreach (routine r in routines.ToList())
                if (r.owner.gameObject.destroyed || (frame_count > r.frame && Time.time >= r.until && !step(r))) routines.Remove(r);
            foreach (invoke v in invokes.ToList())
            {
                if (v.owner.gameObject.destroyed) invokes.Remove(v);
                else if (Time.time >= v.due)
                {
                    v.due += v.rate;
                    call(v.owner, v.method);
                }
            }
            foreach (GameObject g in doomed) g.transform.detach();
            doomed.Clear();
        }

        //Moves the bodies, then sends OnTriggerEnter2D to both sides of each pair that began to overlap
        private static void physics()
        {
            foreach (Rigidbody2D body in live_components<Rigidbody2D>())
                body.transform.position += (Vector3)body.velocity * Time.deltaTime;
            List<Collider2D> colliders = live_components<Collider2D>().Where(c => c.enabled).ToList();
            var now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // A pair counts when either side has a Rigidbody2D. No trigger flag is
                    // checked, and leaving a pair sends nothing, unlike Unity, which also sends
                    // OnTriggerExit2D.
                    if ((a.GetComponent(typeof(Rigidbody2D)) != null || b.GetComponent(typeof(Rigidbody2D)) != null) && a.overlaps(b)) now.Add((a, b));
                }
            var began = now.Where(p => !touching.Contains(p) && !touching.Contains((p.Item2, p.Item1))).ToList();
            touching = now;
            foreach ((Collider2D a, Collider2D b) in began)
            {
                foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) call(m, "OnTriggerEnter2D", b);
                foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) call(m, "OnTriggerEnter2D", a);
            }
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public struct Touch
    {
        public Vector2 position;
        public int tapCount;
    }

    public static class Input
    {
        private static Vector2[] fingers = new Vector2[0];
        private static int fingers_before;
        public static Touch[] touches { get; private set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        /// <summary>
        /// Only fingers count as keys here, while Unity also counts keyboard keys and mouse
        /// buttons.
        /// </summary>
        public static bool anyKey { get { return touches.Length > 0; } }
        public static bool anyKeyDown { get; private set; }

        //For the host: the fingers down from the next frame on, each at its screen point; finger i stays finger i
        public static void set_fingers(params Vector2[] points)
        {
            fingers = points;
        }

        internal static void begin_frame()
        {
            touches = fingers.Select(p => new Touch { position = p, tapCount = 1 }).ToArray();
            anyKeyDown = fingers.Length > fingers_before;
            fingers_before = fingers.Length;
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) ? (int)v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) ? (float)v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        /// <summary>
        /// Save does nothing and the values live only in memory for the run, unlike Unity, which
        /// keeps them in persistent storage across runs.
        /// </summary>
        public static void Save() { }
    }

    public static class Application
    {
        //For the host: the levels by name, each built into the emptied scene by its builder
        public static Dictionary<string, Action> levels = new Dictionary<string, Action>();

        public static void LoadLevel(string name)
        {
            if (!levels.TryGetValue(name, out Action build)) throw new ArgumentException("no level " + name);
            engine.clear();
            build();
        }

        //For the host: plays frames of 1/60 s for that many seconds of real time, at least one
        public static void run(float seconds)
        {
            for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds * 60)); i++) engine.frame(1 / 60f);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
