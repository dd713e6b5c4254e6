// Engine stand-in: the frame loop that the Player and the tests drive, and Time.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<Timer> s_Timers = new List<Timer>();
        static readonly Queue<Action> s_Posted = new Queue<Action>();
        static readonly List<Func<bool>> s_Ticks = new List<Func<bool>>();
        static float s_FixedAccum;

        sealed class Timer
        {
            public float at, repeat;
            public Action action;
            public MonoBehaviour owner;
            public string name;
        }

        static int s_MainThread;

        public static bool quitRequested { get; internal set; }
        internal static bool OnMainThread => s_MainThread == 0 || s_MainThread == Environment.CurrentManagedThreadId;

        internal static void Register(MonoBehaviour b) { if (!b.m_Registered) { b.m_Registered = true; s_Behaviours.Add(b); } }
        internal static void Unregister(MonoBehaviour b) { b.m_Registered = false; s_Behaviours.Remove(b); }
        internal static void Tick(Func<bool> step) => s_Ticks.Add(step);
        internal static void QueueDestroy(Object o) => s_DestroyQueue.Add(o);
        internal static void After(float t, Action a) => s_Timers.Add(new Timer { at = Time.time + t, repeat = -1f, action = a });
        internal static void AddInvoke(MonoBehaviour b, string name, MethodInfo m, float t, float repeat)
        {
            s_Timers.Add(new Timer { at = Time.time + t, repeat = repeat, owner = b, name = name, action = () => Lifecycle.Call(b, m) });
        }
        internal static void CancelInvoke(MonoBehaviour b, string name) => s_Timers.RemoveAll(x => x.owner == (object)b && (name == null || x.name == name));
        internal static bool IsInvoking(MonoBehaviour b, string name) => s_Timers.Exists(x => x.owner == (object)b && (name == null || x.name == name));

        /// <summary>Queues an action to run on the frame loop's thread at the start of the next frame.</summary>
        public static void Post(Action a) { lock (s_Posted) s_Posted.Enqueue(a); }

        /// <summary>Moves the game clock forward, as if that much time had passed.</summary>
        public static void Advance(float seconds) => Time.Skip(seconds);

        public static void RunFrame()
        {
            s_MainThread = Environment.CurrentManagedThreadId;
            Time.BeginFrame();
            while (true)
            {
                Action a;
                lock (s_Posted) { if (s_Posted.Count == 0) break; a = s_Posted.Dequeue(); }
                try { a(); } catch (Exception e) { Debug.LogException(e); }
            }
            s_FixedAccum += Time.deltaTime;
            // This runs at most five fixed steps per frame, drops any leftover above one step, and
            // sends triggers only after the first step. Unity limits catch-up only through
            // maximumDeltaTime and handles physics callbacks after every fixed step.
            for (int i = 0; i < 5 && s_FixedAccum >= Time.fixedDeltaTime; i++)
            {
                s_FixedAccum -= Time.fixedDeltaTime;
                Each(b => Lifecycle.Call(b, b.Life.FixedUpdate), true);
                if (i == 0) Physics.SendTriggers();
            }
            if (s_FixedAccum > Time.fixedDeltaTime) s_FixedAccum = 0f;
            foreach (var b in s_Behaviours.ToArray())
                if (!b.m_Started && !b.m_Destroyed && b.isActiveAndEnabled) b.RunStart();
            Each(b => Lifecycle.Call(b, b.Life.Update), true);
            RunTimers();
            foreach (var t in s_Ticks.ToArray())
            {
                bool keep;
                try { keep = t(); } catch (Exception e) { Debug.LogException(e); keep = false; }
                if (!keep) s_Ticks.Remove(t);
            }
            StepCoroutines(false);
            Each(b => Lifecycle.Call(b, b.Life.LateUpdate), true);
            FlushDestroy();
            StepCoroutines(true);
            FlushDestroy();
            Input.EndFrame();
            Time.EndFrame();
        }

        static void Each(Action<MonoBehaviour> a, bool started)
        {
            foreach (var b in s_Behaviours.ToArray())
                if (!b.m_Destroyed && b.m_Started == started && b.isActiveAndEnabled) a(b);
        }

        static void RunTimers()
        {
            foreach (var t in s_Timers.ToArray())
            {
                if (t.at > Time.time || !s_Timers.Contains(t)) continue;
                if (t.owner != null && t.owner.m_Destroyed) { s_Timers.Remove(t); continue; }
                if (t.repeat > 0f) t.at += t.repeat; else s_Timers.Remove(t);
                try { t.action(); } catch (Exception e) { Debug.LogException(e); }
            }
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (var b in s_Behaviours.ToArray())
                foreach (var c in b.m_Coroutines.ToArray())
                    if (!c.m_Done && c.Ready(endOfFrame)) c.Step();
        }

        static void FlushDestroy()
        {
            while (s_DestroyQueue.Count > 0)
            {
                var all = s_DestroyQueue.ToArray();
                s_DestroyQueue.Clear();
                foreach (var o in all) if (!o.m_Destroyed) o.DestroyNow();
            }
        }

        /// <summary>Sends OnApplicationPause to every live behaviour.</summary>
        public static void Pause(bool paused) => EachLive(b => Lifecycle.Call(b, b.Life.OnApplicationPause, new object[] { paused }));

        /// <summary>Sends OnApplicationQuit and tears down the scene, the way the player exits.</summary>
        public static void Quit()
        {
            EachLive(b => Lifecycle.Call(b, b.Life.OnApplicationQuit));
            PlayerPrefs.SaveIfLoaded();
            foreach (var g in GameObject.s_Roots.ToArray()) g.DestroyNow();
            s_Timers.Clear();
        }

        static void EachLive(Action<MonoBehaviour> a)
        {
            foreach (var b in s_Behaviours.ToArray()) if (!b.m_Destroyed) a(b);
        }

        /// <summary>Destroys every object and resets the clock: a fresh start for the next run in the same process.</summary>
        public static void Reset()
        {
            foreach (var g in GameObject.s_Roots.ToArray()) g.DestroyNow();
            s_Behaviours.Clear();
            s_DestroyQueue.Clear();
            s_Timers.Clear();
            s_Ticks.Clear();
            lock (s_Posted) s_Posted.Clear();
            quitRequested = false;
            Time.Restart();
        }
    }

    public static class Time
    {
        static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        static double s_Skip, s_LastReal, s_Time, s_Unscaled, s_PendingSkip;

        public static float time => (float)s_Time;
        public static float unscaledTime => (float)s_Unscaled;
        /// <summary>
        /// In this stub deltaTime is always the scaled frame delta, even when read inside
        /// FixedUpdate, whereas Unity returns fixedDeltaTime there; time likewise never switches to
        /// a fixed-step clock.
        /// </summary>
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup => (float)realtimeSinceStartupAsDouble;
        /// <summary>
        /// Advance adds to this value, so it jumps forward with skipped time, unlike Unity's
        /// realtimeSinceStartup, which follows the wall clock only.
        /// </summary>
        public static double realtimeSinceStartupAsDouble => s_Clock.Elapsed.TotalSeconds + s_Skip;

        internal static void Skip(float seconds) { s_Skip += seconds; s_PendingSkip += seconds; }
        internal static void Restart()
        {
            s_PendingSkip = s_Time = s_Unscaled = 0;
            s_LastReal = realtimeSinceStartupAsDouble;
            frameCount = 0;
        }

        internal static void BeginFrame()
        {
            double now = realtimeSinceStartupAsDouble;
            double real = now - s_LastReal - s_PendingSkip;
            s_LastReal = now;
            if (real < 0) real = 0;
            if (real > maximumDeltaTime) real = maximumDeltaTime;
            real += s_PendingSkip;
            s_PendingSkip = 0;
            unscaledDeltaTime = (float)real;
            deltaTime = (float)(real * timeScale);
            s_Unscaled += real;
            s_Time += real * timeScale;
        }

        internal static void EndFrame() => frameCount++;
    }
}
