using UnityEngine;

/// <summary>
/// Shows the frames per second of the last half second in the top-left corner (debug builds).
/// </summary>
public class FPSCounter : MonoBehaviour
{
    private const float UpdateInterval = 0.5f;

    private int m_frames;
    private float m_elapsed;
    private float m_fps;

    private void Update()
    {
        m_frames++;
        m_elapsed += Time.unscaledDeltaTime;
        if (m_elapsed >= UpdateInterval)
        {
            m_fps = m_frames / m_elapsed;
            m_frames = 0;
            m_elapsed = 0f;
        }
    }

    private void OnGUI()
    {
        GUI.Label(new Rect(10, 10, 120, 30), "FPS: " + m_fps.ToString("F1"));
    }
}
