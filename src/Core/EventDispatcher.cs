/*
 * Keeps one multicast delegate per event name. Adding a listener combines it into that delegate,
 * and removing one takes it out and drops the name once no listener is left. Each trigger works on
 * a snapshot of the listener list and checks every entry against the exact Action type given by
 * its own type arguments; entries of another type are logged instead of called. All state is
 * static and no lock is taken.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Core
{
    /// <summary>
    /// Game-wide events by string name. Listeners are kept per name; a trigger calls those whose
    /// argument types match, in the order they were added.
    /// </summary>
    public static class EventDispatcher
    {
        /// <summary>
        /// Each value is a single delegate whose invocation list holds every listener registered
        /// under that name.
        /// </summary>
        private static Dictionary<string, Delegate> m_listeners = new Dictionary<string, Delegate>();

        private static void __Add(string eventType, Delegate handler)
        {
            Delegate d;
            // For a new name d stays null, and Delegate.Combine(null, handler) returns the handler
            // itself, so the first add needs no special case.
            m_listeners.TryGetValue(eventType, out d);
            // Every listener under one name must have the same delegate type. Delegate.Combine
            // throws ArgumentException when, for example, an Action<int> is added to a name that
            // already holds an Action.
            m_listeners[eventType] = Delegate.Combine(d, handler);
        }

        private static void __Remove(string eventType, Delegate handler)
        {
            Delegate d;
            if (!m_listeners.TryGetValue(eventType, out d))
            {
                return;
            }
            // Delegate.Remove takes out only the last occurrence of the handler. A handler added
            // twice therefore needs two removes, and removing one that is absent leaves d
            // unchanged.
            d = Delegate.Remove(d, handler);
            // When the last listener is removed, Remove returns null, and the name is dropped so
            // that triggers treat it as unregistered.
            if (d == null)
            {
                m_listeners.Remove(eventType);
            }
            else
            {
                m_listeners[eventType] = d;
            }
        }

        private static Delegate[] __Get(string eventType)
        {
            Delegate d;
            // The null check comes first because Dictionary.TryGetValue throws on a null key.
            if (eventType == null || !m_listeners.TryGetValue(eventType, out d))
            {
                return null;
            }
            // This returns a copy of the list. A listener removed during a trigger still runs this
            // time, and one added during a trigger waits for the next.
            return d.GetInvocationList();
        }

        private static void __Mismatch(string eventType, Delegate d)
        {
            Debug.LogError("TriggerEvent " + eventType + ": listener " + d.Method.Name + " takes other arguments");
        }

        public static void AddEventListener(string eventType, Action handler) { __Add(eventType, handler); }
        public static void AddEventListener<T>(string eventType, Action<T> handler) { __Add(eventType, handler); }
        public static void AddEventListener<T, U>(string eventType, Action<T, U> handler) { __Add(eventType, handler); }
        public static void AddEventListener<T, U, V>(string eventType, Action<T, U, V> handler) { __Add(eventType, handler); }

        public static void RemoveEventListener(string eventType, Action handler) { __Remove(eventType, handler); }
        public static void RemoveEventListener<T>(string eventType, Action<T> handler) { __Remove(eventType, handler); }
        public static void RemoveEventListener<T, U>(string eventType, Action<T, U> handler) { __Remove(eventType, handler); }
        public static void RemoveEventListener<T, U, V>(string eventType, Action<T, U, V> handler) { __Remove(eventType, handler); }

        /// <summary>
        /// Only plain Action listeners are called; every other listener under this name is reported
        /// through __Mismatch.
        /// </summary>
        public static void TriggerEvent(string eventType)
        {
            var list = __Get(eventType);
            if (list == null) return;
            foreach (var d in list)
            {
                if (d is Action a) a(); else __Mismatch(eventType, d);
            }
        }

        public static void TriggerEvent<T>(string eventType, T arg1)
        {
            var list = __Get(eventType);
            if (list == null) return;
            foreach (var d in list)
            {
                // T comes from the call site. TriggerEvent("x", 5) has T as int, so a listener
                // added as Action<long> is logged as a mismatch and not called.
                if (d is Action<T> a) a(arg1); else __Mismatch(eventType, d);
            }
        }

        public static void TriggerEvent<T, U>(string eventType, T arg1, U arg2)
        {
            var list = __Get(eventType);
            if (list == null) return;
            foreach (var d in list)
            {
                if (d is Action<T, U> a) a(arg1, arg2); else __Mismatch(eventType, d);
            }
        }

        public static void TriggerEvent<T, U, V>(string eventType, T arg1, U arg2, V arg3)
        {
            var list = __Get(eventType);
            if (list == null) return;
            foreach (var d in list)
            {
                if (d is Action<T, U, V> a) a(arg1, arg2, arg3); else __Mismatch(eventType, d);
            }
        }

        public static void TriggerEvent<T, U, V, W>(string eventType, T arg1, U arg2, V arg3, W arg4)
        {
            var list = __Get(eventType);
            if (list == null) return;
            foreach (var d in list)
            {
                if (d is Action<T, U, V, W> a) a(arg1, arg2, arg3, arg4); else __Mismatch(eventType, d);
            }
        }
    }
}
