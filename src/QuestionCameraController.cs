/*
 * Wraps the question-match camera rig. The Animator on CameraPoint plays named shots, while the
 * child Camera transform takes DOTween shakes and delays. Init must run first to find both.
 */
using DG.Tweening;
using UnityEngine;

public class QuestionCameraController
{
    private string m_animatorName;
    private Transform m_cameraTrans;
    private Animator m_cameraAnimator;

    public void Init()
    {
        GameObject questionMatch = GameObject.Find("QuestionMatch");
        Transform cameraPoint = questionMatch.transform.Find("CameraPoint").transform;
        m_cameraTrans = cameraPoint.Find("Camera");
        m_cameraAnimator = cameraPoint.GetComponent<Animator>();
    }
    public void UnInit()
    {

    }
    public void PlayCameraEnter()
    {
        m_cameraAnimator.Play(QuestionMatchCameraAnimatorKey.Start);
    }
    public void PlayShake(float duration)
    {
        // Strength 0.3 with 10 vibrations and fade-out, a milder shake than the one
        // PlayDelayedShake uses.
        m_cameraTrans.DOShakePosition(duration, 0.3f, 10, 90, false, true);
    }
    public void PlayDelayedShake(float duration, float delayed, System.Action callbackFun = null)
    {
        // The local X tween to 0 serves as a wait of delayed seconds. The callback fires before
        // the stronger shake of strength 1 starts.
        m_cameraTrans.DOLocalMoveX(0, delayed).SetEase(Ease.Linear).OnComplete(() => {
            callbackFun?.Invoke();
            m_cameraTrans.DOShakePosition(duration, 1, 10, 90, false, true); 
        });
    }
    public void PlayAnimator(string animatorName)
    {
        // A repeated request for the shot already recorded is ignored. PlayCameraEnter plays
        // directly and does not update this record.
        if (!string.IsNullOrEmpty(m_animatorName) && m_animatorName == animatorName)
        {
            return;
        }
        m_animatorName = animatorName;
        if (m_cameraAnimator)
        {
            m_cameraAnimator.Play(animatorName);
        }
    }
}
