/*
 * Flying motion state for hot-air-balloon travel: entry resets the local player's LastQuaternion
 * and sets the camera to its Drive setting, and each Process step moves a PlayerEntity with the
 * swimming movement.
 */
using Entity;
using UnityEngine;
using proxy;

public class StateFly : IEntityState
{
    public void Enter(EntityParent entity, params object[] args)
    {
        Debug.LogError("EntityMotion state fly");
        entity.CurrentMotionState = "Fly";

        if (entity is MyselfEntity)
        {
            MyselfEntity my_Entity = entity as MyselfEntity;
            my_Entity.LastQuaternion = Quaternion.identity;
            OceanProxy oceanProxy = proxy.ProxyManager.GetInstance().GetProxyByType<OceanProxy>();
            // A delayed vehicle stop is finished here instead, and the camera is then left
            // unchanged; LastQuaternion has already been reset.
            if (oceanProxy.IsDelayedStopDrive == true)
            {
                oceanProxy.DelayedRentVehicleOver();
                return;
            }
            OceanCameraController cam = OceanCameraController.GetInstance();
            if (cam != null)
            {
                cam.ChangeMotionState(CameraStates.Drive);
            }
        }
    }

    public void Exit(EntityParent entity, params object[] args)
    {
    }

    public void Process(EntityParent entity, params object[] args)
    {
        if (entity is PlayerEntity)
        {
            (entity as PlayerEntity).MoveForFSMForSwimming(entity);
        }
    }
}
