// Stand-in for the Unity engine (UnityEngine): the player loop a host drives (load a scene, run frames, unload).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// The host's side of the engine: what Unity's player does between the scripts.
    public static class Host
    {
        /// Exceptions the scripts threw (logged, play goes on as in Unity).
        public static int errors;
        internal static bool loaded;
        internal static List<Transform> roots = new List<Transform>();
        internal static List<Coroutine> co = new List<Coroutine>();
        internal static List<Object> doomed = new List<Object>();
        static int frame;
        static double fixedTime;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// Makes these hierarchies the loaded scene and wakes them (Awake, OnEnable).
        public static void Load(params GameObject[] _roots)
        {
            loaded = true;
            foreach (var g in _roots)
            {
                foreach (var t in g.GetComponentsInChildren<Transform>(true)) t.go.scene = true;
                if (g.transform.p == null && !roots.Contains(g.transform)) roots.Add(g.transform);
            }
            foreach (var g in _roots) Refresh(g);
        }

        /// One frame of 1/60 s: Start, FixedUpdate steps, Update, coroutines, LateUpdate, then the frame's Destroy calls.
        public static void Frame()
        {
            frame++;
            // Every frame lasts exactly 1/60 s of unscaled time, whereas Unity measures the real
            // time that has passed.
            double dt = 1.0 / 60, scaled = dt * Time.timeScale;
            Time.unscaledDeltaTime = (float)dt;
            Time.deltaTime = (float)scaled;
            Time.now += scaled;
            Input.Begin();
            Each("Start");
            for (fixedTime += scaled; fixedTime >= Time.fixedDeltaTime - 1e-6; fixedTime -= Time.fixedDeltaTime)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                Each("FixedUpdate");
                Time.deltaTime = (float)scaled;
            }
            Each("Update");
            foreach (var c in co.ToArray())
            {
                if (!c.owner) c.done = true;
                if (c.done || c.frame == frame || c.wait != null && !c.wait.done || Time.now < c.until - 1e-6) continue;
                c.wait = null;
                Step(c);
            }
            co.RemoveAll(c => c.done);
            Each("LateUpdate");
            while (doomed.Count > 0)
            {
                var l = doomed.ToArray();
                doomed.Clear();
                foreach (var o in l) Kill(o);
            }
            Input.End();
        }

        /// OnDisable for all, then OnDestroy; the scene is empty and time and input start anew.
        public static void Unload()
        {
            loaded = false;
            var r = roots.ToArray();
            foreach (var t in r) Refresh(t.gameObject);
            foreach (var t in r) Bury(t.gameObject);
            roots.Clear();
            co.Clear();
            doomed.Clear();
            Time.timeScale = 1;
            Time.now = fixedTime = 0;
            Input.Reset();
        }

        internal static List<Component> All()
        {
            var l = new List<Component>();
            foreach (var t in roots) GameObject.Collect(t, true, l);
            return l;
        }

        static void Each(string _message)
        {
            bool start = _message == "Start";
            foreach (var c in All())
                if (c.live && !c.dead && c is MonoBehaviour && c.started != start)
                {
                    c.started = true;
                    Call(c, _message);
                }
        }

        internal static bool On(GameObject g) => loaded && g.scene && g.activeInHierarchy;

        /// Brings a hierarchy's life cycle in line with its state: Awake once, OnEnable/OnDisable, coroutines end.
        internal static void Refresh(GameObject g)
        {
            bool on = On(g);
            foreach (var c in g.comps.ToArray()) Wake(c, on);
            if (!on)
                foreach (var c in co)
                    if (c.owner.go == g) c.done = true;
            foreach (var k in g.transform.kids.ToArray()) Refresh(k.gameObject);
        }

        internal static void Wake(Component c, bool on)
        {
            if (c.dead) return;
            on = on && On(c.go);
            if (on && !c.awake)
            {
                c.awake = true;
                Call(c, "Awake");
                on = On(c.go);
            }
            on = on && (!(c is Behaviour b) || b.on);
            if (on && !c.live)
            {
                c.live = true;
                Call(c, "OnEnable");
            }
            else if (!on && c.live)
            {
                c.live = false;
                Call(c, "OnDisable");
            }
        }

        internal static void Kill(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                g.active = false;
                Refresh(g);
                Bury(g);
                if (g.transform.p != null) g.transform.p.kids.Remove(g.transform);
                else roots.Remove(g.transform);
            }
            else if (o is Component c)
            {
                Wake(c, false);
                End(c);
                c.go.comps.Remove(c);
            }
            else o.dead = true;
        }

        static void Bury(GameObject g)
        {
            foreach (var c in g.comps.ToArray()) End(c);
            g.dead = true;
            foreach (var k in g.transform.kids.ToArray()) Bury(k.gameObject);
        }

        static void End(Component c)
        {
            if (c.awake) Call(c, "OnDestroy");
            c.dead = true;
        }

        internal static void Call(Component c, string _message)
        {
            var t = c.GetType();
            if (!methods.TryGetValue((t, _message), out var m))
            {
                for (var x = t; x != null && m == null; x = x.BaseType)
                    m = x.GetMethod(_message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                methods[(t, _message)] = m;
            }
            if (m == null) return;
            try
            {
                // Any message that returns an IEnumerator becomes a coroutine here, whereas Unity
                // runs only certain messages, such as Start, as coroutines.
                if (m.Invoke(c, null) is IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
            }
            catch (TargetInvocationException x)
            {
                Error(x.InnerException);
            }
        }

        static void Error(Exception x)
        {
            errors++;
            // Exceptions go to standard error and are counted in errors, whereas Unity logs them
            // to its console.
            Console.Error.WriteLine("Exception: " + x);
        }

        /// Runs a coroutine to its next yield.
        internal static void Step(Coroutine c)
        {
            c.frame = frame;
            while (!c.done)
            {
                var e = c.stack.Peek();
                try
                {
                    if (!e.MoveNext())
                    {
                        c.stack.Pop();
                        c.done = c.stack.Count == 0;
                        continue;
                    }
                }
                catch (Exception x)
                {
                    Error(x);
                    c.done = true;
                    return;
                }
                if (e.Current is IEnumerator n) c.stack.Push(n);
                else
                {
                    if (e.Current is WaitForSeconds w) c.until = Time.now + w.seconds;
                    c.wait = e.Current as Coroutine;
                    return;
                }
            }
        }
    }
}
