/*
 * Starts the player's drive into a vehicle: it picks the target vehicle config from OceanProxy,
 * moves the local player's camera into the drive transition, blocks clicks and announces the
 * change, then hands a callback to PlayerStartDrive. When that callback runs, it plays the
 * vehicle's animation and sets the camera to Drive. It then switches the entity into Fly for a hot
 * air balloon or into Drive otherwise, announces the change again and frees clicks.
 */
using System;
using UnityEngine;
using Core;
using proxy;

namespace Entity {
    public class StateTransitionForDrive : IEntityState {

        public void Enter(EntityParent entity, params object[] args) {
            UnityEngine.Debug.Log("-> StateTransitionForDrive");
            entity.CurrentMotionState = "TransitionForDrive";
            var en = entity as PlayerEntity;
            en.TargetVehicleConfig = ProxyManager.GetInstance().GetProxyByType<OceanProxy>().RentVehicleBean;

            // A hot air balloon overrides the rented vehicle, so its bean wins when both are set.
            if (ProxyManager.GetInstance().GetProxyByType<OceanProxy>().IsHotBallonVehicle) {
                en.TargetVehicleConfig = ProxyManager.GetInstance().GetProxyByType<OceanProxy>().HotBallonVehicleBean;
            }

            bool isSelf = entity is MyselfEntity;
			OceanCameraController ctrl = OceanCameraController.GetInstance();
			if (ctrl != null && isSelf)
			{
				ctrl.ChangeMotionState(CameraStates.DriveTransition);
			}
			EventDispatcher.TriggerEvent("ForbiddengClick", true);
			EventDispatcher.TriggerEvent("PlayerChangeState", en);
			en.PlayerStartDrive(() => {
                // The config's Action string must match an AnimationKey name exactly, or
                // Enum.Parse throws and the rest of the callback is skipped, leaving clicks
                // blocked.
                var key = (MecanimBehaviour.AnimationKey)Enum.Parse(typeof(MecanimBehaviour.AnimationKey), en.TargetVehicleConfig.Action);
                en.MecanimBehaviour.PlayAnimation(key, true);
                UnityEngine.Debug.LogError("key:" + key.ToString());
                UnityEngine.Debug.LogError("en.TargetVehicleConfig.Action:" + en.TargetVehicleConfig.Action);
                en.MecanimBehaviour.PlayAnimation(key, true);

                if (ctrl != null && isSelf)
                {
                    ctrl.ChangeMotionState(CameraStates.Drive);
                }
                if (en.IsDeviceHotAirBallon ()) {
					en.ChangeMotionState ("Fly");
					if(isSelf){
						EventDispatcher.TriggerEvent ("OceanEventsType.StartSkyAround");
					}
				} else {
					en.ChangeMotionState ("Drive");
				}
                UnityEngine.Debug.LogWarning("变身或者伴游");
                EventDispatcher.TriggerEvent("PlayerChangeState", en);
                EventDispatcher.TriggerEvent("ForbiddengClick", false);
			});
        }

        public void Process(EntityParent entity, params object[] args) {
        }

        public void Exit(EntityParent entity, params object[] args) {
        }
    }
}
