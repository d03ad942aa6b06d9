// Stand-in for the engine's player loop, which the host and the tests drive frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTime;

        /// <summary>Calls every static method marked [RuntimeInitializeOnLoadMethod] in the assembly.</summary>
        public static void Boot(Assembly game)
        {
            foreach (var m in game.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)))
                if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))) m.Invoke(null, null);
        }

        /// <summary>Every live object, root by root, in drawing order.</summary>
        public static IEnumerable<GameObject> Objects => roots.ToArray().SelectMany(r => r.Walk()).Select(t => t.gameObject).Where(g => g);

        /// <summary>One frame of dt seconds of real time.</summary>
        public static void Frame(float dt = 1 / 60f)
        {
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            fixedTime += Time.deltaTime;
            // Unlike the engine, which limits catch-up steps by Time.maximumDeltaTime, this loop
            // runs as many FixedUpdate steps as the accumulated time allows. For example, a 1
            // second frame at timeScale 1 gives 50 steps of 0.02.
            while (Time.timeScale > 0 && fixedTime >= Time.fixedDeltaTime)
            {
                fixedTime -= Time.fixedDeltaTime;
                foreach (var s in Live().ToList()) { StartOnce(s); Send(s, "FixedUpdate"); }
            }
            foreach (var s in Live().ToList()) { StartOnce(s); Send(s, "Update"); }
            Step(false);
            DG.Tweening.DOTween.Step(Time.deltaTime);
            Step(true);
            Sweep();
            Input.keysDown.Clear();
        }

        /// <summary>Runs frames until that much game time has passed (real time while the game is frozen).</summary>
        public static void Run(float seconds)
        {
            for (float game = 0, real = 0; game < seconds - 1e-4f && real < seconds * 10 && (Time.timeScale > 0 || real < seconds); real += 1 / 60f)
            {
                float t = Time.time;
                Frame();
                game += Time.time - t;
            }
        }

        /// <summary>Ends the scene and every tween, and starts time again from zero.</summary>
        public static void Reset()
        {
            foreach (var g in Objects.ToList()) Destroy(g, false);
            Sweep();
            roots.Clear();
            coroutines.Clear();
            DG.Tweening.DOTween.Clear();
            Time.time = 0; Time.timeScale = 1; fixedTime = 0;
            Input.mousePosition = Vector3.zero; Input.mouseButton = false;
        }

        static IEnumerable<MonoBehaviour> Live() =>
            Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled && !m.destroyed && m.awoken);

        static void StartOnce(MonoBehaviour s)
        {
            if (s.started || !s.enabled || !s.gameObject.activeInHierarchy) return;
            s.started = true;
            var m = Find(s.GetType(), "Start", 0);
            if (m?.ReturnType == typeof(IEnumerator)) StartCoroutine(s, (IEnumerator)Call(s, m));
            else if (m != null) Call(s, m);
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour mb && !mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
        }

        internal static void AwakeTree(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (var t in g.transform.Walk())
                if (t.gameObject.activeInHierarchy)
                    foreach (var c in t.gameObject.components.ToArray()) Awake(c);
        }

        internal static MethodInfo Find(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && !m.IsSpecialName && m.GetParameters().Length == args);
            return methods[(type, name)] = found;
        }

        /// <summary>Calls a script's method; an exception is printed and the loop goes on, as in the engine.</summary>
        static object Call(MonoBehaviour s, MethodInfo m, params object[] args)
        {
            try { return m.Invoke(s, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static void Send(MonoBehaviour s, string name, params object[] args)
        {
            var m = Find(s.GetType(), name, args.Length);
            if (m != null) Call(s, m, args);
        }

        internal static void Invoke(MonoBehaviour s, string name, object[] args)
        {
            var m = Find(s.GetType(), name, args.Length);
            if (m != null) Call(s, m, args.Select((a, i) => Convert.ChangeType(a, m.GetParameters()[i].ParameterType)).ToArray());
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Step(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if ((co.waitFor is WaitForEndOfFrame) != endOfFrame) continue;
                if (co.waitFor is WaitForSeconds && Time.time < co.until - 1e-5f) continue;
                if (co.waitFor is WWW w && !w.isDone) continue;
                if (co.waitFor is Coroutine inner && !inner.done) continue;
                Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void Advance(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                var it = co.stack.Peek();
                bool more;
                try { more = it.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (!more) { co.stack.Pop(); continue; }
                co.waitFor = it.Current;
                if (it.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (it.Current is WaitForSeconds ws) co.until = Time.time + ws.seconds;
                return;
            }
            co.done = true;
        }

        internal static void Destroy(Object o, bool now)
        {
            if (!o) return;
            if (!doomed.Contains(o)) doomed.Add(o);
            if (now) Sweep();
        }

        static void Sweep()
        {
            while (doomed.Count > 0)
            {
                var o = doomed[0];
                doomed.RemoveAt(0);
                if (!o) continue;
                if (o is GameObject g && !g.asset)
                {
                    var all = g.transform.Walk().ToList();
                    foreach (var t in all)
                        foreach (var c in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
                            if (c.awoken) Send(c, "OnDestroy");
                    foreach (var t in all) { t.gameObject.destroyed = true; t.gameObject.components.ForEach(c => c.destroyed = true); }
                    (g.transform.parent is null ? roots : g.transform.parent.children).Remove(g.transform);
                }
                else if (o is Component c && !(c is Transform))
                {
                    if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
        }

        /// <summary>Two objects touch: a trigger message if either collider is a trigger, else a collision, to both.</summary>
        public static void Touch(GameObject a, GameObject b)
        {
            var ca = a.GetComponent<Collider2D>();
            var cb = b.GetComponent<Collider2D>();
            if (ca == null || cb == null) { Debug.Log("nothing to touch: " + (ca == null ? a.name : b.name) + " has no collider"); return; }
            // Unlike the engine, neither object needs a Rigidbody2D for these messages, and
            // nothing checks whether the two colliders actually overlap.
            bool trigger = ca.isTrigger || cb.isTrigger;
            foreach (var (self, other) in new[] { (a, cb), (b, ca) })
                foreach (var s in self.components.OfType<MonoBehaviour>().ToArray())
                    if (trigger) Send(s, "OnTriggerEnter2D", other);
                    else Send(s, "OnCollisionEnter2D", new Collision2D(other));
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
