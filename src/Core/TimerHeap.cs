/*
 * Each timer is kept both in a dictionary by id, used for deletion, and in a set ordered by due
 * time, whose minimum fires next. The clock is a stopwatch's elapsed milliseconds minus the total
 * time spent paused, so every pause pushes all due times later by its length. All state is static.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Core
{
    /// <summary>
    /// Timers run from Main.Update through Tick. AddTimer(start, interval, handler) runs the
    /// handler start milliseconds later, then every interval milliseconds when interval is above 0.
    /// Due timers run in the order of their due time, then of their id. While paused, time stands.
    /// </summary>
    public static class TimerHeap
    {
        private static uint m_nNextTimerId;
        private static Stopwatch m_stopWatch = Stopwatch.StartNew();
        private static long m_pausedMs;
        private static long m_pauseStartMs;
        private static bool m_isPause;
        private static Dictionary<uint, AbsTimerData> m_timers = new Dictionary<uint, AbsTimerData>();
        /// <summary>
        /// The id tiebreak keeps two timers due in the same millisecond distinct. Without it,
        /// SortedSet would treat them as equal and ignore the second add.
        /// </summary>
        private static SortedSet<AbsTimerData> m_queue = new SortedSet<AbsTimerData>(Comparer<AbsTimerData>.Create((a, b) =>
        {
            int c = a.UnNextTick.CompareTo(b.UnNextTick);
            return c != 0 ? c : a.NTimerId.CompareTo(b.NTimerId);
        }));

        public static bool isPause
        {
            get { return m_isPause; }
            set
            {
                if (value == m_isPause) return;
                if (value)
                {
                    m_pauseStartMs = m_stopWatch.ElapsedMilliseconds;
                }
                else
                {
                    // Resuming adds the paused span to the total. Pausing at 1000 and resuming at
                    // 1500 makes every later reading 500 lower.
                    m_pausedMs += m_stopWatch.ElapsedMilliseconds - m_pauseStartMs;
                }
                m_isPause = value;
            }
        }

        private static ulong __Now()
        {
            long now = m_isPause ? m_pauseStartMs : m_stopWatch.ElapsedMilliseconds;
            return (ulong)(now - m_pausedMs);
        }

        public static uint AddTimer(uint start, int interval, Action handler)
        {
            var p = new TimerData();
            p.Action = handler;
            return __Add(p, start, interval);
        }

        /// <summary>
        /// As AddTimer, the handler getting arg1 on each run.
        /// </summary>
        public static uint AddTimer<T>(uint start, int interval, Action<T> handler, T arg1)
        {
            var p = new TimerData<T>();
            p.Action = handler;
            p.Arg1 = arg1;
            return __Add(p, start, interval);
        }

        private static uint __Add(AbsTimerData p, uint start, int interval)
        {
            // Ids start at 1 and rise by one for each timer added.
            p.NTimerId = ++m_nNextTimerId;
            p.NInterval = interval;
            // A start of 200 added when __Now is 1000 fires on the first Tick at or after 1200.
            p.UnNextTick = __Now() + start;
            m_timers.Add(p.NTimerId, p);
            m_queue.Add(p);
            return p.NTimerId;
        }

        public static void DelTimer(uint timerId)
        {
            AbsTimerData p;
            if (m_timers.TryGetValue(timerId, out p))
            {
                m_timers.Remove(timerId);
                // Removing from the set relies on UnNextTick still matching the value the timer
                // was sorted by. That holds because only Tick changes it, and only after taking
                // the timer out of the set.
                m_queue.Remove(p);
            }
        }

        public static void Tick()
        {
            if (m_isPause) return;
            ulong now = __Now();
            while (m_queue.Count > 0)
            {
                var p = m_queue.Min;
                // The loop stops at the first timer that is not yet due, since every later one is
                // due later still.
                if (p.UnNextTick > now) break;
                m_queue.Remove(p);
                if (p.NInterval > 0)
                {
                    // The next run is due one interval after the previous due time, not after now,
                    // so a late Tick catches up. With interval 100, a timer due at 1000 and a Tick
                    // at 1350, the handler runs four times, for 1000, 1100, 1200 and 1300.
                    p.UnNextTick += (ulong)p.NInterval;
                    m_queue.Add(p);
                }
                else
                {
                    m_timers.Remove(p.NTimerId);
                }
                // The handler runs after its timer has been rescheduled or removed, so it may call
                // DelTimer on its own id. A timer it adds runs within this Tick if its due time is
                // not past the now read at the start.
                p.DoAction();
            }
        }
    }
}
