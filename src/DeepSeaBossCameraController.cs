/*
 * Plays named states on the Animator of the scene object called CameraPoint. Init must run after
 * that object exists.
 */
using UnityEngine;

/// <summary>
/// 深海boss战的镜头：播放场景相机上 Animator 的状态
/// </summary>
public class DeepSeaBossCameraController
{
    private string m_animatorName;
    private Animator m_cameraAnimator;

    public void Init()
    {
        GameObject cameraObj = GameObject.Find("CameraPoint");
        if (cameraObj != null)
        {
            m_cameraAnimator = cameraObj.GetComponent<Animator>();
        }
    }

    public void UnInit()
    {
        m_animatorName = null;
    }

    /// <summary>
    /// 正在播放的状态再次请求时不重播
    /// </summary>
    public void PlayAnimator(string animatorName)
    {
        if (!string.IsNullOrEmpty(m_animatorName) && m_animatorName == animatorName)
        {
            return;
        }
        // The name is stored even when no Animator was found. UnInit clears it so the same state
        // can play again.
        m_animatorName = animatorName;
        if (m_cameraAnimator)
        {
            m_cameraAnimator.Play(animatorName);
        }
    }
}
