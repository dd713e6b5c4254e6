// Engine stand-in: UnityEngine.Video (a player prepares at once and reaches the end of its clip; no frames).
using System;

namespace UnityEngine.Video
{
    public enum VideoSource { VideoClip, Url }
    public enum VideoAudioOutputMode { None, AudioSource, Direct, APIOnly }
    public enum VideoRenderMode { CameraFarPlane, CameraNearPlane, RenderTexture, MaterialOverride, APIOnly }

    public sealed class VideoClip : Object
    {
        /// <summary>
        /// Every clip reports one second at 30 frames per second, unlike Unity, which reports the
        /// clip's own length and rate.
        /// </summary>
        public double length => 1.0;
        public double frameRate => 30.0;
        public ulong frameCount => 30;
    }

    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public delegate void ErrorEventHandler(VideoPlayer source, string message);

        public event EventHandler prepareCompleted;
        public event EventHandler loopPointReached;
        public event EventHandler started;
        public event ErrorEventHandler errorReceived;

        double m_StartedAt = -1, m_PausedAt = -1;
        bool m_Prepared;
        int m_Run;

        public VideoSource source { get; set; }
        public string url { get; set; }
        public VideoClip clip { get; set; }
        public bool isLooping { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public VideoAudioOutputMode audioOutputMode { get; set; }
        public VideoRenderMode renderMode { get; set; }
        public Camera targetCamera { get; set; }
        public RenderTexture targetTexture { get; set; }
        public Texture texture => m_Prepared ? (targetTexture ?? (Texture)(m_Texture ??= new Texture2D(16, 9))) : null;
        Texture2D m_Texture;

        public bool isPlaying => m_StartedAt >= 0 && m_PausedAt < 0;
        public double length => clip != null ? clip.length : 1.0;
        public float frameRate => 30f;
        public ulong frameCount => (ulong)(length * frameRate);
        public double time
        {
            get => m_StartedAt < 0 ? 0 : ((m_PausedAt >= 0 ? m_PausedAt : Time.time) - m_StartedAt) * playbackSpeed;
            set { if (m_StartedAt >= 0) m_StartedAt = (m_PausedAt >= 0 ? m_PausedAt : Time.time) - value / playbackSpeed; }
        }
        public long frame { get => (long)(time * frameRate); set => time = value / (double)frameRate; }

        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { }

        public void Prepare()
        {
            if (m_Prepared) return;
            if (string.IsNullOrEmpty(url) && clip == null) { PlayerLoop.Post(() => errorReceived?.Invoke(this, "No video source")); return; }
            // The source is never opened here, so any url or clip that is set prepares
            // successfully; Unity sends errorReceived when the source cannot be read.
            m_Prepared = true;
            PlayerLoop.Post(() => prepareCompleted?.Invoke(this));
        }

        public void Play()
        {
            if (isPlaying) return;
            Prepare();
            if (!m_Prepared) return;
            if (m_PausedAt >= 0) { m_StartedAt += Time.time - m_PausedAt; m_PausedAt = -1; }
            else m_StartedAt = Time.time;
            int run = ++m_Run;
            PlayerLoop.Post(() => started?.Invoke(this));
            PlayerLoop.Tick(() =>
            {
                if (run != m_Run || m_Destroyed) return false;
                if (!isPlaying || time < length / playbackSpeed * playbackSpeed) return true;
                if (isLooping) m_StartedAt = Time.time; else { m_StartedAt = -1; m_Run++; }
                loopPointReached?.Invoke(this);
                return isLooping;
            });
        }

        public void Pause() { if (isPlaying) m_PausedAt = Time.time; }
        public void Stop() { m_StartedAt = -1; m_PausedAt = -1; m_Prepared = false; m_Run++; }
    }
}
