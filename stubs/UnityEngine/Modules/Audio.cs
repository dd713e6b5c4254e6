// Engine stand-in: audio (a source "plays" for its clip's length; no sound).
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public float length => frequency > 0 ? (float)samples / frequency : 0f;
        /// <summary>
        /// Both report success without copying any samples, so the array is left as it was; in
        /// Unity GetData fills the array with the clip's sample data and SetData writes the array
        /// into the clip.
        /// </summary>
        public bool GetData(float[] data, int offsetSamples) => true;
        public bool SetData(float[] data, int offsetSamples) => true;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
    }

    public sealed class AudioSource : Behaviour
    {
        double m_StartedAt = -1, m_PausedAt = -1;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float maxDistance { get; set; } = 500f;

        float Span => clip == null ? 0f : clip.length / Math.Max(Math.Abs(pitch), 0.0001f);
        public bool isPlaying => clip != null && m_StartedAt >= 0 && m_PausedAt < 0 && (loop || Time.unscaledTime - m_StartedAt < Span);
        public float time
        {
            get { if (m_StartedAt < 0 || clip == null) return 0f; var t = (float)((m_PausedAt >= 0 ? m_PausedAt : Time.unscaledTime) - m_StartedAt) * pitch; return loop && clip.length > 0 ? t % clip.length : Math.Min(t, clip.length); }
            set { m_StartedAt = Time.unscaledTime - value / Math.Max(Math.Abs(pitch), 0.0001f); }
        }

        public void Play() { m_StartedAt = Time.unscaledTime; m_PausedAt = -1; }
        public void Play(ulong delay) => PlayDelayed(delay / 44100f);
        public void PlayDelayed(float delay) { m_StartedAt = Time.unscaledTime + delay; m_PausedAt = -1; }
        public void Stop() { m_StartedAt = -1; m_PausedAt = -1; }
        public void Pause() { if (m_StartedAt >= 0 && m_PausedAt < 0) m_PausedAt = Time.unscaledTime; }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public static class Microphone
    {
        public static string[] devices => new string[0];
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency) { Debug.LogError("No microphone device"); return null; }
        public static void End(string deviceName) { }
        public static int GetPosition(string deviceName) => 0;
    }
}
