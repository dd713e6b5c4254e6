// Engine stand-in: the Android bridge (no Java here: calls do nothing and answer defaults, but for the player activity's video player) and UnityEngine.Android permissions.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public virtual void Call(string methodName, params object[] args) { }
        public virtual ReturnType Call<ReturnType>(string methodName, params object[] args) => default;
        public void CallStatic(string methodName, params object[] args) { }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) => default;
        public FieldType Get<FieldType>(string fieldName) => default;
        public void Set<FieldType>(string fieldName, FieldType val) { }
        public virtual FieldType GetStatic<FieldType>(string fieldName) => default;
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string m_ClassName;
        public AndroidJavaClass(string className) : base(className) { m_ClassName = className; }

        /// <summary>UnityPlayer.currentActivity is the player's activity; other fields answer defaults.</summary>
        public override FieldType GetStatic<FieldType>(string fieldName)
            => m_ClassName == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && UnityPlayerActivity.Current is FieldType activity ? activity : default;
    }

    /// <summary>
    /// The player's activity with the channel SDK's video player: doVideoPlay opens the device's
    /// player over the game (the game gets OnApplicationPause(true)), plays nothing for the video's
    /// length, then closes it (OnApplicationPause(false)) with the video complete. Other calls do
    /// nothing and answer defaults.
    /// </summary>
    public sealed class UnityPlayerActivity : AndroidJavaObject
    {
        /// <summary>Videos are blank: they last as long as the engine's blank clip.</summary>
        public const float VideoLength = 1f;
        public static readonly UnityPlayerActivity Current = new UnityPlayerActivity();
        bool m_Playing, m_Complete;
        int m_Run;

        UnityPlayerActivity() : base("com.unity3d.player.UnityPlayerActivity") { }

        public override void Call(string methodName, params object[] args)
        {
            if (methodName != "doVideoPlay") return;
            int run = ++m_Run;
            m_Playing = true;
            m_Complete = false;
            PlayerLoop.Post(() => PlayerLoop.Pause(true));
            PlayerLoop.After(VideoLength, () =>
            {
                if (run != m_Run) return;
                m_Playing = false;
                m_Complete = true;
                PlayerLoop.Pause(false);
            });
        }

        public override ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            object answer = methodName == "doIsVideoPlaying" ? m_Playing : methodName == "doIsVideoComplete" ? m_Complete : methodName == "doIsVideoError" ? false : null;
            return answer is ReturnType value ? value : default;
        }
    }
}

namespace UnityEngine.Android
{
    public struct Permission
    {
        public const string Microphone = "android.permission.RECORD_AUDIO";
        public const string Camera = "android.permission.CAMERA";
        public static bool HasUserAuthorizedPermission(string permission) => false;
        public static void RequestUserPermission(string permission) { }
    }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static void BeginSample(string name) { }
        public static void EndSample() { }
    }
}
