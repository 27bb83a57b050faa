// Stand-in for the Unity engine (UnityEngine): the player loop (host API), Time and Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    // one Frame() = 1/60 s of simulated time, never waited for
    public static class PlayerLoop {
        const double Eps = 1e-5;
        internal static List<GameObject> objs = new();
        internal static List<(MonoBehaviour m, string n, double at, int frame)> invokes = new();
        internal static List<Coroutine> cos = new();
        internal static List<(Object o, double at)> dels = new();
        static Dictionary<(Type, string), MethodInfo> methods = new();

        public static IEnumerable<GameObject> Objects => objs;

        /// <summary>
        /// Only Start and Update are called each frame; FixedUpdate and LateUpdate, which Unity
        /// also calls, never run here.
        /// </summary>
        public static void Frame() {
            var bs = objs.SelectMany(g => g.comps).OfType<MonoBehaviour>().ToArray();
            foreach (var m in bs)
                if (!m.started && Live(m)) {
                    m.started = true;
                    if (Call(m, "Start") is IEnumerator e) m.StartCoroutine(e);
                }
            foreach (var m in bs)
                if (m.started && Live(m)) Call(m, "Update");

            // invokes on scaled time, not in the frame they were asked, not while inactive
            foreach (var i in invokes.OrderBy(i => i.at).ToArray())
                if (i.at <= Time.t + Eps && i.frame < Time.frameCount && i.m.gameObject.activeInHierarchy && invokes.Remove(i))
                    Call(i.m, i.n);

            foreach (var c in cos.ToArray())
                if (!c.eof && c.frame <= Time.frameCount && c.at <= Time.t + Eps && cos.Contains(c)) Step(c);

            foreach (var d in dels.ToArray())
                if (d.at <= Time.t + Eps && dels.Remove(d)) Object.Destroy(d.o);

            // Bodies only gain gravity and move, once per frame and after the coroutines. Unity
            // steps physics at a fixed timestep before Update and also resolves collisions and
            // triggers, none of which happens in this stub.
            float dt = Time.deltaTime;
            foreach (var r in objs.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<Rigidbody2D>().ToArray()) {
                r.velocity += Physics2D.gravity * r.gravityScale * dt;
                r.transform.position += (Vector3)(r.velocity * dt);
            }

            // end of frame: resume WaitForEndOfFrame
            foreach (var c in cos.ToArray())
                if (c.eof && cos.Contains(c)) Step(c);

            Time.t += Time.timeScale / 60.0;
            Time.frameCount++;
            Input.Clear();
        }

        public static void Run(float seconds) {
            for (int n = (int)Math.Round(seconds * 60); n > 0; n--) Frame();
        }

        public static void Reset() {
            foreach (var g in objs.ToArray()) Object.Destroy(g);
            invokes.Clear();
            cos.Clear();
            dels.Clear();
            Time.t = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Input.Clear();
        }

        static bool Live(MonoBehaviour m) => m && m.enabled && m.gameObject.activeInHierarchy;

        internal static void Step(Coroutine c) {
            if (!c.e.MoveNext()) {
                cos.Remove(c);
                return;
            }
            var y = c.e.Current;
            c.eof = y is WaitForEndOfFrame;
            c.frame = Time.frameCount + 1;
            c.at = y is WaitForSeconds w ? Time.t + w.s : 0;
        }

        internal static void Wake(GameObject g) {
            if (!g.activeInHierarchy) return;
            foreach (var m in g.comps.OfType<MonoBehaviour>().ToArray())
                if (!m.awoken) Awake(m);
            foreach (var t in g.transform.kids.ToArray()) Wake(t.gameObject);
        }

        internal static void Awake(MonoBehaviour m) {
            m.awoken = true;
            Call(m, "Awake");
        }

        // a parameterless method of any access, declared on the type or a base (cached per type)
        static object Call(MonoBehaviour m, string name) {
            var k = (m.GetType(), name);
            if (!methods.TryGetValue(k, out var mi)) {
                for (var t = k.Item1; mi == null && t != null; t = t.BaseType)
                    mi = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                methods[k] = mi;
            }
            return mi?.Invoke(m, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public static class Time {
        internal static double t;
        public static float timeScale = 1;
        public static int frameCount;
        /// <summary>
        /// Fixed at timeScale / 60 here; Unity measures the last frame's real duration.
        /// </summary>
        public static float deltaTime => timeScale / 60;
        public static float unscaledDeltaTime => 1 / 60f;
        public static float time => (float)t;
        public static float unscaledTime => frameCount / 60f;
        /// <summary>
        /// Counts simulated frames, not wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
    }

    public enum KeyCode { Escape }

    // set by the host, true during the next frame only
    public static class Input {
        static bool down;
        static KeyCode? key;
        public static bool GetMouseButtonDown(int button) => down && button == 0;
        public static bool GetKey(KeyCode k) => key == k;
        public static void SetMouseButtonDown() => down = true;
        public static void SetKey(KeyCode k) => key = k;
        internal static void Clear() {
            down = false;
            key = null;
        }
    }
}
