/*
 * Camera state on entering the ocean. The target entity must be args[0]; an empty args throws.
 * Enter resets the camera, and each Process follows the target at NormalDistance with collision
 * handling.
 */
using UnityEngine;

/// <summary>
/// 进入海洋时的镜头：相机放到玩家身后 NormalDistance 处看向玩家，之后跟随玩家
/// </summary>
public class EnterGameForCamera : ICameraState
{
    Entity.EntityParent m_targetEn;

    public void Enter(OceanCameraController cameraCtrl, params object[] args)
    {
        cameraCtrl.CurrentMotionState = CameraStates.EnterGame;
        this.m_targetEn = (Entity.EntityParent)args[0];
        cameraCtrl.ResetCameraLookAtPlayer();
        cameraCtrl.InitForRotateWatchPlayer();
        cameraCtrl.DesiredDistance = cameraCtrl.NormalDistance.magnitude;
    }

    public void Exit(OceanCameraController cameraCtrl, params object[] args)
    {
    }

    public void Process(OceanCameraController cameraCtrl, params object[] args)
    {
        cameraCtrl.FollowTarget(this.m_targetEn, cameraCtrl.NormalDistance);
        cameraCtrl.UpdateCollisionCamera(this.m_targetEn);
    }
}
