/*
 * Entry step for leaving a vehicle: it resets the player's speed from the swimming speed in its
 * config and records the state name. For the local player it also moves the camera into its cancel
 * transition when riding a hot air balloon, and blocks clicks for a fixed time.
 */
using UnityEngine;
using Core;

namespace Entity {
    public class StateTransitionForCancelDrive : IEntityState {

        Transform m_cameraTran;
        EntityParent m_targetEn;

        public void Enter(EntityParent entity, params object[] args) {
            PlayerEntity player = entity as PlayerEntity;
            float realSpeed = player.ConfigBean.SwimmingSpeed;
            // Config speeds are divided by 1000, so a SwimmingSpeed of 2000 gives a Speed of 2.
            entity.Speed = realSpeed / 1000f;
            entity.CurrentMotionState = "TransitionForCancelDrive";
            if (entity is MyselfEntity) {
                MyselfEntity myself = entity as MyselfEntity;
                if (myself.IsDeviceHotAirBallon ()) {
					OceanCameraController cam = OceanCameraController.GetInstance();
					if (cam != null)
					{
                        Debug.LogError("CameraStates Change");
						cam.ChangeMotionState(CameraStates.DriveCancleTransition);
					}
                }
                EventDispatcher.TriggerEvent("ForbiddengClick", true);
                // Clicks are blocked on entry and released by a one-shot TimerHeap timer after the
                // 1500 delay, whether or not the state has been left by then.
                TimerHeap.AddTimer(1500, 0, () => {
                    EventDispatcher.TriggerEvent("ForbiddengClick", false);
                });
            }
        }

        public void Process(EntityParent entity, params object[] args) {
        }

        public void Exit(EntityParent entity, params object[] args) {

        }
    }
}
