/*
 * Camera state for leaving a vehicle: Enter snaps the camera to NormalDistance in the player's
 * local frame, faces the player and sets DesiredDistance to that offset's length. Process is
 * empty.
 */
using UnityEngine;

/// <summary>
/// 下载具：镜头直接放回人的 NormalDistance 处看向自己，之后由 WatchMyselfEntity 镜头跟随
/// </summary>
public class DriveCancleTransitionForCamera : ICameraState
{
    public void Enter(OceanCameraController cameraCtrl, params object[] args)
    {
        cameraCtrl.CurrentMotionState = CameraStates.DriveCancleTransition;
        Entity.EntityParent target = OceanWorldManager.GetInstance().MyselfEntity;
        cameraCtrl.transform.position = target.Transform.position + target.Transform.TransformDirection(cameraCtrl.NormalDistance);
        cameraCtrl.transform.LookAt(target.Transform);
        cameraCtrl.DesiredDistance = cameraCtrl.NormalDistance.magnitude;
    }

    public void Exit(OceanCameraController cameraCtrl, params object[] args)
    {
    }

    public void Process(OceanCameraController cameraCtrl, params object[] args)
    {
    }
}
