/*
 * Drive motion state: entry resets the local player's LastQuaternion, and each Process step moves
 * a PlayerEntity with the same swimming movement as the other travel states.
 */
using Entity;
using UnityEngine;
using proxy;

public class StateDrive : IEntityState
{
    public void Enter(EntityParent entity, params object[] args)
    {
        Debug.LogError("EntityMotion state drive");
        entity.CurrentMotionState = "Drive";
        MyselfEntity my_Entity = entity as MyselfEntity;
        if (my_Entity != null)
            my_Entity.LastQuaternion = Quaternion.identity;

        if (entity is MyselfEntity)
        {
            OceanProxy oceanProxy = proxy.ProxyManager.GetInstance().GetProxyByType<OceanProxy>();
            // A stop requested while the drive was starting is carried out here, and returning
            // skips the camera and vehicle animation setup.
            if (oceanProxy.IsDelayedStopDrive == true)
            {
                oceanProxy.DelayedRentVehicleOver();
                return;
            }
            OceanCameraController cam = OceanCameraController.GetInstance();
            if (cam != null) {
                cam.ChangeMotionState(CameraStates.Drive);
            }
            // On land the vehicle itself plays its Idle animation; no animation is started in the
            // ocean.
            if (CustomScenesManager.GetInstance().IsOnLandScene())
            {
                my_Entity.VehicleControl.PlayAnimtion(VehicleAnimType.Idle);
            }
        }
    }

    public void Process(EntityParent entity, params object[] args)
    {
        if (entity is PlayerEntity)
        {
            (entity as PlayerEntity).MoveForFSMForSwimming(entity);
        }
    }

    public void Exit(EntityParent entity, params object[] args)
    {
    }
}
