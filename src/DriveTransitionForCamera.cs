/*
 * Camera state for mounting a vehicle: Enter snaps the camera to DriveDistance, with z from the
 * vehicle's Camera value, in the player's local frame. Unlike the leaving state, it leaves
 * DesiredDistance unchanged.
 */
using UnityEngine;

/// <summary>
/// 上载具：镜头直接放到载具的镜头距离处看向自己，之后由 Drive 镜头跟随
/// </summary>
public class DriveTransitionForCamera : ICameraState
{
    public void Enter(OceanCameraController cameraCtrl, params object[] args)
    {
        cameraCtrl.CurrentMotionState = CameraStates.DriveTransition;
        MyselfEntity player = OceanWorldManager.GetInstance().MyselfEntity;
        Vector3 distance = cameraCtrl.DriveDistance;
        distance.z = player.TargetVehicleConfig.Camera;
        cameraCtrl.transform.position = player.Transform.position + player.Transform.TransformDirection(distance);
        cameraCtrl.transform.LookAt(player.Transform);
    }

    public void Exit(OceanCameraController cameraCtrl, params object[] args)
    {
    }

    public void Process(OceanCameraController cameraCtrl, params object[] args)
    {
    }
}
