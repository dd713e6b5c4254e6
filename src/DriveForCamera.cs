/*
 * Camera state while driving. Enter takes DriveDistance, replaces z with the vehicle's Camera
 * value and stores that as the offset. Each Process follows the player at that offset, then
 * handles collision. A vehicle change needs the state re-entered.
 */
using UnityEngine;

/// <summary>
/// 骑乘载具时的镜头：DriveDistance 的 z 换成载具配置的 Camera 距离，跟随自己
/// </summary>
public class DriveForCamera : ICameraState
{
    Entity.EntityParent m_targetEn;
    Vector3 m_curDistance;

    public void Enter(OceanCameraController cameraCtrl, params object[] args)
    {
        Debug.Log("camera state:->DriveForCamera");
        cameraCtrl.CurrentMotionState = CameraStates.Drive;
        MyselfEntity player = OceanWorldManager.GetInstance().MyselfEntity;
        this.m_targetEn = player;
        this.m_curDistance = cameraCtrl.DriveDistance;
        this.m_curDistance.z = player.TargetVehicleConfig.Camera;
        cameraCtrl.DesiredDistance = this.m_curDistance.magnitude;
    }

    public void Exit(OceanCameraController cameraCtrl, params object[] args)
    {
    }

    public void Process(OceanCameraController cameraCtrl, params object[] args)
    {
        cameraCtrl.FollowTarget(this.m_targetEn, this.m_curDistance);
        cameraCtrl.UpdateCollisionCamera(this.m_targetEn);
    }
}
