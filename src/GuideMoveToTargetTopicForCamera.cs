/*
 * Enter records the camera's pose and resets the timer, so it must run before Process. For the
 * first MoveTime seconds, Process rebuilds the end pose from the target's current transform and
 * blends toward it. After that, each frame hands the camera to FollowTarget and
 * UpdateCollisionCamera instead.
 */
using UnityEngine;

/// <summary>
/// 引导时镜头在 MoveTime 秒内移回自己（args[0]）身后 NormalDistance 处并看向它，之后跟随，等玩家点击引导目标
/// </summary>
public class GuideMoveToTargetTopicForCamera : ICameraState
{
    private const float MoveTime = 1f;

    Transform m_cameraTran;
    Entity.EntityParent m_targetEn;
    Vector3 m_startPos;
    Quaternion m_startRot;
    float m_passTime;

    public void Enter(OceanCameraController cameraCtrl, params object[] args)
    {
        cameraCtrl.CurrentMotionState = CameraStates.GuideMoveToTargetTopic;
        this.m_targetEn = (Entity.EntityParent)args[0];
        this.m_cameraTran = cameraCtrl.transform;
        m_startPos = m_cameraTran.position;
        m_startRot = m_cameraTran.rotation;
        m_passTime = 0;
        // This is the length of the offset; for example, a NormalDistance of (0, 2, -6) gives
        // about 6.32.
        cameraCtrl.DesiredDistance = cameraCtrl.NormalDistance.magnitude;
    }

    public void Exit(OceanCameraController cameraCtrl, params object[] args)
    {
    }

    public void Process(OceanCameraController cameraCtrl, params object[] args)
    {
        m_passTime += Time.deltaTime;
        if (m_passTime >= MoveTime)
        {
            cameraCtrl.FollowTarget(m_targetEn, cameraCtrl.NormalDistance);
            cameraCtrl.UpdateCollisionCamera(m_targetEn);
            return;
        }
        Transform target = m_targetEn.Transform;
        // TransformDirection turns the offset by the target's rotation, so the end point moves as
        // the target turns.
        Vector3 endPos = target.position + target.TransformDirection(cameraCtrl.NormalDistance);
        Quaternion endRot = Quaternion.LookRotation(target.position - endPos);
        float t = m_passTime / MoveTime;
        m_cameraTran.position = Vector3.Lerp(m_startPos, endPos, t);
        m_cameraTran.rotation = Quaternion.Slerp(m_startRot, endRot, t);
    }
}
