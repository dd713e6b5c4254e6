// Engine stand-in: MonoBehaviour, its lifecycle messages found by reflection, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Started, m_OnEnabled, m_Registered;
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        internal Lifecycle m_Life;

        internal Lifecycle Life => m_Life ?? (m_Life = Lifecycle.Of(GetType()));

        internal void Activate()
        {
            if (!m_Awoken)
            {
                m_Awoken = true;
                PlayerLoop.Register(this);
                Lifecycle.Call(this, Life.Awake);
                if (m_Destroyed || !m_GameObject.activeInHierarchy) return;
            }
            if (m_Enabled && !m_OnEnabled)
            {
                m_OnEnabled = true;
                Lifecycle.Call(this, Life.OnEnable);
            }
        }

        internal void Deactivate()
        {
            StopAllCoroutines();
            if (m_OnEnabled)
            {
                m_OnEnabled = false;
                Lifecycle.Call(this, Life.OnDisable);
            }
        }

        internal void EnabledChanged()
        {
            if (!m_Awoken || m_GameObject == null || !m_GameObject.activeInHierarchy) return;
            if (m_Enabled && !m_OnEnabled) { m_OnEnabled = true; Lifecycle.Call(this, Life.OnEnable); }
            else if (!m_Enabled && m_OnEnabled) { m_OnEnabled = false; Lifecycle.Call(this, Life.OnDisable); }
        }

        internal override void OnDestroyComponent()
        {
            Deactivate();
            CancelInvoke();
            if (m_Awoken) Lifecycle.Call(this, Life.OnDestroy);
            PlayerLoop.Unregister(this);
        }

        internal void RunStart()
        {
            m_Started = true;
            var m = Life.Start;
            if (m == null) return;
            if (typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                var e = Lifecycle.Call(this, m) as IEnumerator;
                if (e != null) StartCoroutine(e);
            }
            else Lifecycle.Call(this, m);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            m_Coroutines.Add(c);
            c.Step();
            return c;
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Lifecycle.Find(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var c = StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
            if (c != null) c.m_Name = methodName;
            return c;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in m_Coroutines.ToArray()) if (c.m_Root == routine) c.Stop();
        }
        public void StopCoroutine(string methodName)
        {
            foreach (var c in m_Coroutines.ToArray()) if (c.m_Name == methodName) c.Stop();
        }
        public void StopAllCoroutines()
        {
            foreach (var c in m_Coroutines.ToArray()) c.Stop();
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            var m = Lifecycle.Find(GetType(), methodName);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called."); return; }
            PlayerLoop.AddInvoke(this, methodName, m, time, repeatRate);
        }
        public void CancelInvoke() => PlayerLoop.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => PlayerLoop.CancelInvoke(this, methodName);
        public bool IsInvoking() => PlayerLoop.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => PlayerLoop.IsInvoking(this, methodName);
    }

    sealed class Lifecycle
    {
        static readonly Dictionary<Type, Lifecycle> s_Cache = new Dictionary<Type, Lifecycle>();
        public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy, OnApplicationPause, OnApplicationQuit;

        public static Lifecycle Of(Type t)
        {
            lock (s_Cache)
            {
                if (s_Cache.TryGetValue(t, out var l)) return l;
                l = new Lifecycle
                {
                    Awake = Find(t, "Awake", 0), OnEnable = Find(t, "OnEnable", 0), Start = Find(t, "Start", 0),
                    Update = Find(t, "Update", 0), LateUpdate = Find(t, "LateUpdate", 0), FixedUpdate = Find(t, "FixedUpdate", 0),
                    OnDisable = Find(t, "OnDisable", 0), OnDestroy = Find(t, "OnDestroy", 0),
                    OnApplicationPause = Find(t, "OnApplicationPause", 1), OnApplicationQuit = Find(t, "OnApplicationQuit", 0),
                };
                return s_Cache[t] = l;
            }
        }

        public static MethodInfo Find(Type t, string name) => Find(t, name, 0) ?? Find(t, name, 1);

        static MethodInfo Find(Type t, string name, int parameters)
        {
            for (var b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
                foreach (var m in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethodDefinition) return m;
            return null;
        }

        public static object Call(object target, MethodInfo m, object[] args = null)
        {
            if (m == null) return null;
            try
            {
                // Called with no arguments, a one-parameter message gets false for a bool
                // parameter and null otherwise; Unity passes the real value, such as the actual
                // pause state for OnApplicationPause.
                if (args == null && m.GetParameters().Length == 1) args = new object[] { m.GetParameters()[0].ParameterType == typeof(bool) ? (object)false : null };
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }
    }
}
