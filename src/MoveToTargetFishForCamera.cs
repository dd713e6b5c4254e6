/*
 * Enter records the camera's pose and resets the timer. Each Process rebuilds the end pose from
 * the creature's current transform, so a moving creature is tracked, and blends toward it by
 * elapsed time over MoveTime. When the blend reaches 1, it switches the controller to
 * WatchTargetLearningFish and passes the same target.
 */
using UnityEngine;

/// <summary>
/// 学习时镜头在 MoveTime 秒内移到生物侧面 LearningDistance 处并看向它，到达后转为观察学习的生物
/// </summary>
public class MoveToTargetFishForCamera : ICameraState
{
    private const float MoveTime = 1f;

    Transform m_cameraTran;
    Entity.EntityParent m_targetEn;
    Vector3 m_startPos;
    Quaternion m_startRot;
    float m_passTime;

    public void Enter(OceanCameraController cameraCtrl, params object[] args)
    {
        cameraCtrl.CurrentMotionState = CameraStates.MoveToTargetFish;
        this.m_targetEn = (Entity.EntityParent)args[0];
        this.m_cameraTran = cameraCtrl.transform;
        m_startPos = m_cameraTran.position;
        m_startRot = m_cameraTran.rotation;
        m_passTime = 0;
    }

    public void Exit(OceanCameraController cameraCtrl, params object[] args)
    {
    }

    public void Process(OceanCameraController cameraCtrl, params object[] args)
    {
        Transform target = m_targetEn.Transform;
        Vector3 endPos = target.position + target.TransformDirection(cameraCtrl.LearningDistance);
        Quaternion endRot = Quaternion.LookRotation(target.position - endPos);
        m_passTime += Time.deltaTime;
        // The clamp keeps a long frame from overshooting: an elapsed time of 1.2 s still gives t =
        // 1, the exact end pose.
        float t = Mathf.Clamp01(m_passTime / MoveTime);
        m_cameraTran.position = Vector3.Lerp(m_startPos, endPos, t);
        m_cameraTran.rotation = Quaternion.Slerp(m_startRot, endRot, t);
        if (t >= 1)
        {
            cameraCtrl.ChangeMotionState(CameraStates.WatchTargetLearningFish, m_targetEn);
        }
    }
}
