/*
 * Starts turning the player into a fish: args[0] must be the FishEntity whose config becomes the
 * target. The local player's camera enters the transform transition, clicks are blocked and the
 * change is announced before Player2Fish runs. Its callback sets the camera to Transform, plays
 * the fish Idle animation, switches into the Transform state and frees clicks.
 */
using UnityEngine;
using Core;
using proxy;

namespace Entity {
    public class StateTransitionForTransform : IEntityState {
        public void Enter(EntityParent entity, params object[] args) {
            Debug.Log("-> StateTransitionForTransform");
            entity.CurrentMotionState = "TransitionForTransform";
            var en = entity as PlayerEntity;
            var fishEntity = (FishEntity)args[0];
			en.TargetCreatureConfig = fishEntity.config;

			bool isSelf = entity is MyselfEntity;
			OceanCameraController ctrl = OceanCameraController.GetInstance();
			if (ctrl != null && isSelf)
			{
				ctrl.ChangeMotionState(CameraStates.TransformToFishTransition);
			}
			EventDispatcher.TriggerEvent("ForbiddengClick", true);
			EventDispatcher.TriggerEvent("PlayerChangeState", en);
			en.Player2Fish(() => {
				if(ctrl != null && isSelf)
				{
					ctrl.ChangeMotionState(CameraStates.Transform);
				}
                en.PlayFishAnimation ("Idle");
				en.ChangeMotionState("Transform");
                EventDispatcher.TriggerEvent("PlayerChangeState", en);
                EventDispatcher.TriggerEvent("ForbiddengClick", false);
			});

            // The show-time fish, plant and vehicle tips are cleared straight after Player2Fish is
            // started, not inside its callback.
            CreatureEntityManager creature = CreatureEntityManager.GetInstance();
            creature.ClearShowTimeFishTips();
            creature.ClearShowTimePlantTips();
            creature.ClearShowTimeVehicleTips();
        }

        public void Process(EntityParent entity, params object[] args) {
        }

        public void Exit(EntityParent entity, params object[] args) {
        }
    }
}
