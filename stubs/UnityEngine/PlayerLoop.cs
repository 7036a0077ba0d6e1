// Engine stand-in: the player loop. Sends Start, Update and LateUpdate in Unity's order, steps
// coroutines and runs Invoke / InvokeRepeating. The host (stubs/Player, or a test) calls RunFrame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        class Routine
        {
            public MonoBehaviour owner;
            public Coroutine handle;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public IEnumerator root;
            public object waitingOn;
            public bool endOfFrame;
            public int steppedFrame = -1;
            public bool done;
        }

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public Action action;
            public float due;
            public float repeat;
        }

        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static bool quitRequested { get; internal set; }

        internal static void Register(Behaviour b) { behaviours.Add(b); }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            lock (methods)
            {
                if (methods.TryGetValue(key, out var m)) return m;
                for (var t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                        .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                }
                methods[key] = m;
                return m;
            }
        }

        /// <summary>Sends a message to a component, as Unity does; an exception is logged and the loop goes on.</summary>
        internal static void Send(Component target, string message, object arg = null)
        {
            var m = FindMethod(target.GetType(), message);
            if (m == null) return;
            try
            {
                var result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>Runs one frame: Start, Update, coroutines, Invoke, LateUpdate, end of frame.</summary>
        public static void RunFrame()
        {
            Time.BeginFrame();
            foreach (var b in Live())
            {
                if (!b.started) { b.started = true; Send(b, "Start"); }
            }
            // FixedUpdate runs as often as fixed steps fit into the time gone by, with deltaTime the step.
            while (Time.BeginFixedStep())
            {
                foreach (var b in Live()) if (b.started) Send(b, "FixedUpdate");
                Rigidbody.Simulate(Time.deltaTime);
            }
            Time.EndFixedSteps();
            // Trigger messages go out once a frame here, after all the fixed steps, whereas Unity
            // sends them as part of each physics step.
            Physics.SendTriggers();
            foreach (var b in Live()) if (b.started) Send(b, "Update");
            AI.NavMeshAgent.StepAgents();
            StepRoutines(false);
            RunInvocations();
            foreach (var b in Live()) if (b.started) Send(b, "LateUpdate");
            StepRoutines(true);
            DestroyLater();
            behaviours.RemoveAll(b => b.destroyed);
        }

        /// <summary>What Object.Destroy was given goes at the end of the frame, as in Unity.</summary>
        internal static readonly List<Object> destroyLater = new List<Object>();

        static void DestroyLater()
        {
            while (destroyLater.Count > 0)
            {
                var obj = destroyLater[0];
                destroyLater.RemoveAt(0);
                if (!Object.IsNull(obj)) obj.DestroyNow();
            }
        }

        static List<Behaviour> Live()
        {
            return behaviours.Where(b => !b.destroyed && b.isActiveAndEnabled).ToList();
        }

        /// <summary>Quits and unloads everything: every object is destroyed, coroutines and invokes are dropped.</summary>
        public static void Reset()
        {
            Shutdown();
            foreach (var go in GameObject.all.ToArray()) if (go.transform.parent == null) Object.Destroy(go);
            DestroyLater();
            behaviours.Clear();
            routines.Clear();
            invocations.Clear();
            quitRequested = false;
        }

        /// <summary>Sends OnApplicationQuit to every live behaviour (Application.Quit asks the host to stop).</summary>
        public static void Shutdown()
        {
            foreach (var b in behaviours.Where(b => !b.destroyed).ToList()) Send(b, "OnApplicationQuit");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            var r = new Routine { owner = owner, handle = new Coroutine(), root = routine };
            r.stack.Push(routine);
            routines.Add(r);
            Advance(r, false);
            return r.handle;
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine handle, IEnumerator e)
        {
            foreach (var r in routines.Where(r => r.owner == (object)owner && (r.handle == handle && handle != null || r.root == e && e != null)).ToList()) Finish(r);
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (var r in routines.Where(r => r.owner == (object)owner && (name == null || r.root.GetType().Name.Contains("<" + name + ">"))).ToList()) Finish(r);
        }

        static void Finish(Routine r)
        {
            r.done = true;
            r.handle.isDone = true;
            routines.Remove(r);
        }

        static void StepRoutines(bool endOfFrame)
        {
            foreach (var r in routines.ToList())
            {
                if (r.done || r.endOfFrame != endOfFrame || !endOfFrame && r.steppedFrame == Time.frameCount) continue;
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { Finish(r); continue; }
                if (!Ready(r.waitingOn)) continue;
                Advance(r, endOfFrame);
            }
        }

        static bool Ready(object wait)
        {
            switch (wait)
            {
                case null: return true;
                case WaitForSeconds w: return Time.time >= w.due;
                case WaitForSecondsRealtime w: return Time.realtimeSinceStartup >= w.due;
                case Coroutine c: return c.isDone;
                case CustomYieldInstruction c: return !c.keepWaiting;
                case AsyncOperation a: return a.isDone;
                default: return true;
            }
        }

        static void Advance(Routine r, bool fromEndOfFrame)
        {
            r.waitingOn = null;
            r.endOfFrame = false;
            r.steppedFrame = Time.frameCount;
            while (r.stack.Count > 0)
            {
                var e = r.stack.Peek();
                bool more;
                try
                {
                    more = e.MoveNext();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    Finish(r);
                    return;
                }
                if (r.done) return;
                if (!more) { r.stack.Pop(); continue; }
                var y = e.Current;
                if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) w.due = Time.time + w.seconds;
                if (y is WaitForSecondsRealtime wr) wr.due = Time.realtimeSinceStartup + wr.seconds;
                if (y is WaitForEndOfFrame) { r.endOfFrame = true; return; }
                r.waitingOn = y;
                return;
            }
            Finish(r);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invocations.Add(new Invocation { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        }

        internal static void Schedule(float time, Action action)
        {
            invocations.Add(new Invocation { action = action, due = Time.time + time, repeat = -1f });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invocations.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invocations.Any(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        static void RunInvocations()
        {
            foreach (var i in invocations.Where(i => i.due <= Time.time).ToList())
            {
                if (!invocations.Contains(i)) continue;
                if (i.repeat > 0f) i.due += i.repeat; else invocations.Remove(i);
                if (i.action != null) { i.action(); continue; }
                if (i.owner.destroyed) { invocations.Remove(i); continue; }
                // As in Unity, an Invoke also runs on a disabled behaviour or an inactive object.
                Send(i.owner, i.method);
            }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool isDone;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        internal float due;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Unlike Unity's WaitForSecondsRealtime, this one has no constructor that takes the seconds,
    /// so seconds and due stay at zero unless code in this assembly sets them.
    /// </summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        internal float seconds;
        internal float due;
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < due; } }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    /// <summary>
    /// Nothing here waits for a fixed step: yielding this resumes the coroutine at the next frame's
    /// Update-time step, as any unknown yield does, not after FixedUpdate as in Unity.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; } = true;
        public event Action<AsyncOperation> completed;
        internal void Complete() { isDone = true; completed?.Invoke(this); }
    }

    public static class Time
    {
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        static float lastReal;

        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }

        static float fixedTime, frameDelta;

        internal static bool BeginFixedStep()
        {
            if (fixedTime + fixedDeltaTime > time) return false;
            if (frameDelta == 0f) frameDelta = deltaTime;
            fixedTime += fixedDeltaTime;
            // Only deltaTime is switched to the step here; Time.time keeps the frame's value,
            // whereas Unity returns fixedTime from Time.time inside FixedUpdate.
            deltaTime = fixedDeltaTime;
            return true;
        }

        internal static void EndFixedSteps()
        {
            if (frameDelta != 0f) deltaTime = frameDelta;
            frameDelta = 0f;
        }

        internal static void BeginFrame()
        {
            float now = realtimeSinceStartup;
            unscaledDeltaTime = frameCount == 0 ? 0f : Math.Min(now - lastReal, maximumDeltaTime);
            lastReal = now;
            deltaTime = unscaledDeltaTime * timeScale;
            time += deltaTime;
            unscaledTime += unscaledDeltaTime;
            frameCount++;
        }
    }
}
