/*
 * Float (resting) state: entry records the previous state name, then for the local player finishes
 * any delayed drive stop or else stops movement, plays the fish Idle if transformed and sets the
 * camera to watch the player. For other game players riding a hot air balloon it starts a timer
 * that hides them if they have not moved. It then chooses a rest animation from the scene and the
 * drive state; Process does no work.
 */
using Entity;
using UnityEngine;
using System.Collections.Generic;
using Core;
using proxy;
using static MecanimBehaviour;

public class StateFloat : IEntityState
{
    private float enterRelaxTimeLimit = 5.0f;
    private float limitAngle = 30f;
    private float idleTotalTime;

    private Vector3 originPos;

    public void Enter(EntityParent entity, params object[] args)
    {
        // Kept so that a player coming from ADJUSTPLAYER does not have its current animation
        // restarted below.
        string lastMotion = entity.CurrentMotionState;
        entity.CurrentMotionState = "FLOAT";
        if (entity is MyselfEntity)
        {
            OceanProxy oceanProxy = proxy.ProxyManager.GetInstance().GetProxyByType<OceanProxy>();
            if (oceanProxy.IsDelayedStopDrive == true)
            {
                oceanProxy.DelayedRentVehicleOver();
                return;
            }
            MyselfEntity myEntity = entity as MyselfEntity;
            myEntity.NeedToMove = false;
            if (myEntity.IsFish)
            {
                myEntity.PlayFishAnimation("Idle");
            }
            OceanCameraController cam = OceanCameraController.GetInstance();
            if (cam != null)
            {
                cam.InitForRotateWatchPlayer();
            }            
        }           
        if (entity is GamePlayerEntity)
        {
            GamePlayerEntity gPlayerEnitiy = entity as GamePlayerEntity;
            if (gPlayerEnitiy.IsDeviceHotAirBallon())
            {
                this.originPos = gPlayerEnitiy.Transform.position;
                Core.TimerHeap.AddTimer(5000, 0, delegate () {
                    if (gPlayerEnitiy.Transform != null) {
                        // Only the x coordinate is compared: if it is unchanged when the timer
                        // fires, the player is hidden and OtherPlayerLeaveView is raised with its
                        // ServerId in a one-item list.
                        if (this.originPos.x == gPlayerEnitiy.Transform.position.x) {
                            gPlayerEnitiy.Transform.gameObject.SetActive(false);
                            List<ulong> idList = new List<ulong>() { gPlayerEnitiy.ServerId };
                            Core.EventDispatcher.TriggerEvent("OtherPlayerLeaveView", idList);
                        }
                    }
                }); 
            }
            if (gPlayerEnitiy.isFish)
            {
                gPlayerEnitiy.PlayFishAnimation("Idle");
            }
        }
        PlayerEntity player = (entity as PlayerEntity);
        // A driving player keeps its vehicle: on land the vehicle plays Idle, and in the ocean no
        // animation changes.
        if(player.IsDriveState == false)
        {
            if (CustomScenesManager.GetInstance().IsOnLandScene())
            {
                if(lastMotion != "ADJUSTPLAYER")
                    player.MecanimBehaviour.PlayAnimation(AnimationKey.Idle, true);
            }
            else if (lastMotion != "ADJUSTPLAYER")
            {
                player.MecanimBehaviour.PlayAnimation(AnimationKey.Float, true);
            }
        } else {
            if (CustomScenesManager.GetInstance().IsOnLandScene() && player.VehicleControl != null)
                player.VehicleControl.PlayAnimtion(VehicleAnimType.Idle);
        }
        idleTotalTime = 0;

    }

    public void Process(EntityParent entity, params object[] args)
    {
        if (entity is MyselfEntity)
        {
        }
    }

    public void Exit(EntityParent entity, params object[] args)
    {
    }
}
