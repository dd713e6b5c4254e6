// Engine stand-in: Animator and legacy Animation (they take parameters and states and let time run; nothing moves).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum AnimationPlayMode { Stop, Queue, Mix }

    public class Motion : Object { }

    public sealed class AnimationClip : Motion
    {
        public float length { get; set; } = 1f;
        public float frameRate { get; set; } = 30f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; }
        public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
        public void AddEvent(AnimationEvent evt) { var l = new List<AnimationEvent>(events) { evt }; events = l.ToArray(); }
    }

    public sealed class AnimationEvent
    {
        public float time { get; set; }
    }

    public class RuntimeAnimatorController : Object { }

    public sealed class AnimatorOverrideController : RuntimeAnimatorController
    {
        /// <summary>
        /// Reading gives null and assignments are dropped, unlike Unity, which returns and stores
        /// override clips.
        /// </summary>
        public AnimationClip this[string name] { get => null; set { } }
    }

    /// <summary>
    /// Fixed answers here, whereas Unity reports each avatar's own validity and humanoid state.
    /// </summary>
    public sealed class Avatar : Object { public bool isValid => true; public bool isHuman => false; }

    public struct AnimatorStateInfo
    {
        internal int m_Hash;
        internal float m_Time, m_Length;
        public bool IsName(string name) => Animator.StringToHash(name) == m_Hash || Animator.StringToHash("Base Layer." + name) == m_Hash;
        public float normalizedTime => m_Length > 0 ? m_Time / m_Length : 0f;
        public float length => m_Length;
        /// <summary>
        /// Always 1 here, unlike Unity, which reports the state's own speed.
        /// </summary>
        public float speed => 1f;
    }

    public struct AnimatorTransitionInfo
    {
        public float normalizedTime => 0f;
        public float duration => 0f;
        public bool IsName(string name) => false;
    }

    public sealed class Animator : Behaviour
    {
        readonly Dictionary<int, object> m_Params = new Dictionary<int, object>();
        int m_State;
        double m_StateStart;

        public float speed { get; set; } = 1f;

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return h;
            }
        }

        T Get<T>(int id) => m_Params.TryGetValue(id, out var v) && v is T t ? t : default;
        public void SetBool(string name, bool value) => m_Params[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => m_Params[id] = value;
        public void SetInteger(string name, int value) => m_Params[StringToHash(name)] = value;
        public void SetInteger(int id, int value) => m_Params[id] = value;
        public void SetFloat(string name, float value) => m_Params[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => m_Params[id] = value;
        /// <summary>
        /// The damped overload sets the value at once, ignoring dampTime and deltaTime, whereas
        /// Unity moves it there gradually.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => SetFloat(name, value);
        public float GetFloat(string name) => Get<float>(StringToHash(name));
        public float GetFloat(int id) => Get<float>(id);
        public void SetTrigger(string name) => m_Params[StringToHash(name)] = true;
        public void SetTrigger(int id) => m_Params[id] = true;

        public void Play(string stateName) => Play(StringToHash(stateName), -1, 0f);
        public void Play(string stateName, int layer) => Play(StringToHash(stateName), layer, 0f);
        public void Play(string stateName, int layer, float normalizedTime) => Play(StringToHash(stateName), layer, normalizedTime);
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f)
        {
            m_State = stateNameHash;
            m_StateStart = Time.time - (float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime);
        }
        /// <summary>
        /// Each CrossFade overload cuts straight to the state without blending, unlike Unity, which
        /// fades over transitionDuration.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration) => Play(stateName);
        public void CrossFade(string stateName, float transitionDuration, int layer) => Play(stateName, layer);
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) => Play(stateName, layer, normalizedTime);
        public void CrossFade(int stateHashName, float transitionDuration) => Play(stateHashName);

        /// <summary>
        /// Every state lasts one second here, whereas Unity reports the playing clip's real length.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { m_Hash = m_State, m_Length = 1f, m_Time = (float)(Time.time - m_StateStart) * speed };
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;
        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) => default;
        /// <summary>
        /// Always false here, since no transitions are ever run, unlike Unity.
        /// </summary>
        public bool IsInTransition(int layerIndex) => false;
        public void Update(float deltaTime) => m_StateStart -= deltaTime;
    }

    public sealed class AnimationState
    {
        internal double m_Start = -1;
        internal AnimationState(AnimationClip clip, string name) { this.clip = clip; this.name = name; }
        public AnimationClip clip { get; }
        public string name { get; set; }
        public bool enabled { get => m_Start >= 0; set { if (!value) m_Start = -1; else if (m_Start < 0) m_Start = Time.time; } }
        public float speed { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public float length => clip != null ? clip.length : 1f;
        public float time
        {
            get => m_Start < 0 ? 0f : (float)(Time.time - m_Start) * speed;
            set { m_Start = Time.time - value / (speed == 0 ? 1f : speed); }
        }
        public float normalizedTime { get => time / length; set => time = value * length; }
        internal bool Playing => m_Start >= 0 && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || (clip != null && clip.wrapMode == WrapMode.Loop) || time < length);
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> m_States = new List<AnimationState>();
        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }

        public AnimationState this[string name] => State(name);
        AnimationState State(string name)
        {
            foreach (var s in m_States) if (s.name == name) return s;
            // Unlike Unity, which gives null for a name with no clip, a name matching no state
            // gets a new state with an empty clip when the object has no game object or its game
            // object is flagged m_Blank.
            if (gameObject != null && !gameObject.m_Blank && (clip == null || clip.name != name)) return null;
            var st = new AnimationState(clip != null && clip.name == name ? clip : new AnimationClip { name = name }, name) { wrapMode = wrapMode };
            m_States.Add(st);
            return st;
        }

        public bool isPlaying { get { foreach (var s in m_States) if (s.Playing) return true; return false; } }
        public bool Play() => clip != null && Play(clip.name);
        public bool Play(PlayMode mode) => Play();
        public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);
        public bool Play(string animation, AnimationPlayMode mode) => mode == AnimationPlayMode.Queue ? PlayQueued(animation) != null : Play(animation);
        public bool Play(string animation, PlayMode mode)
        {
            var st = State(animation);
            if (st == null) return false;
            foreach (var s in m_States) if (s != st) s.enabled = false;
            st.m_Start = Time.time;
            return true;
        }
        public void CrossFade(string animation) => Play(animation);
        public void CrossFade(string animation, float fadeLength) => Play(animation);
        public void CrossFade(string animation, float fadeLength, PlayMode mode) => Play(animation);
        public AnimationState PlayQueued(string animation)
        {
            var st = State(animation);
            if (st == null || !isPlaying) { Play(animation); return st; }
            PlayerLoop.Tick(() =>
            {
                if (m_Destroyed) return false;
                if (isPlaying) return true;
                Play(animation);
                return false;
            });
            return st;
        }
        public void Stop() { foreach (var s in m_States) s.enabled = false; }
        public void Stop(string name) { foreach (var s in m_States) if (s.name == name) s.enabled = false; }
        public AnimationClip GetClip(string name) => State(name)?.clip;
        public IEnumerator GetEnumerator() => m_States.ToArray().GetEnumerator();
    }

    [Serializable]
    public struct Keyframe
    {
        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] m_Keys;
        public AnimationCurve(params Keyframe[] keys) { m_Keys = keys ?? new Keyframe[0]; Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time)); }
        public Keyframe[] keys { get => (Keyframe[])m_Keys.Clone(); set => m_Keys = value ?? new Keyframe[0]; }
        public int length => m_Keys.Length;
        public Keyframe this[int i] => m_Keys[i];
        public int AddKey(float time, float value) => AddKey(new Keyframe(time, value));
        public int AddKey(Keyframe key)
        {
            var l = new List<Keyframe>(m_Keys) { key };
            l.Sort((a, b) => a.time.CompareTo(b.time));
            m_Keys = l.ToArray();
            // A key at a time that is already used is still added, whereas Unity refuses it and
            // returns -1.
            return l.IndexOf(key);
        }
        /// <summary>
        /// Interpolates linearly between neighbouring keys, ignoring tangents, unlike Unity's
        /// curve, which uses them to shape the segment.
        /// </summary>
        public float Evaluate(float t)
        {
            if (m_Keys.Length == 0) return 0f;
            if (t <= m_Keys[0].time) return m_Keys[0].value;
            for (int i = 1; i < m_Keys.Length; i++)
                if (t <= m_Keys[i].time)
                {
                    var a = m_Keys[i - 1]; var b = m_Keys[i];
                    return Mathf.LerpUnclamped(a.value, b.value, (t - a.time) / Math.Max(b.time - a.time, 1e-6f));
                }
            return m_Keys[m_Keys.Length - 1].value;
        }
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) => new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        public static AnimationCurve Constant(float timeStart, float timeEnd, float value) => Linear(timeStart, value, timeEnd, value);
    }

    public abstract class StateMachineBehaviour : ScriptableObject { }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }
}
