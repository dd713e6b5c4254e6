/*
 * Camera state that, on Enter, fixes an offset for the local player and the desired distance from
 * it, then on each Process rotates around the target at that offset and corrects for collisions.
 */
using UnityEngine;

/// <summary>
/// 静止时转视角：镜头按 UpdateXinput/UpdateYinput 给出的角度绕自己转，距离取人、鱼或载具各自的镜头距离
/// </summary>
public class RotateWatchTargetForCamera : ICameraState
{
    Entity.EntityParent m_targetEn;
    Vector3 m_curDistance;

    public void Enter(OceanCameraController cameraCtrl, params object[] args)
    {
        cameraCtrl.CurrentMotionState = CameraStates.RotateWatchTarget;
        MyselfEntity player = OceanWorldManager.GetInstance().MyselfEntity;
        this.m_targetEn = player;
        this.m_curDistance = cameraCtrl.NormalDistance;
        // Driving takes the DriveDistance offset with z from the vehicle config; as a fish only z
        // is replaced by the creature's Camera value, keeping the x and y of NormalDistance.
        if (player.IsDriveState)
        {
            this.m_curDistance = cameraCtrl.DriveDistance;
            this.m_curDistance.z = player.TargetVehicleConfig.Camera;
        }
        else if (player.IsFish)
        {
            this.m_curDistance.z = player.TargetCreatureConfig.Camera;
        }
        cameraCtrl.DesiredDistance = this.m_curDistance.magnitude;
    }

    public void Exit(OceanCameraController cameraCtrl, params object[] args)
    {
    }

    public void Process(OceanCameraController cameraCtrl, params object[] args)
    {
        cameraCtrl.RotateWatchTarget(this.m_curDistance);
        cameraCtrl.UpdateCollisionCamera(this.m_targetEn);
    }
}
