/*
 * Idle motion state: entry sets the state name to "IDLE" and, when the player is not driving,
 * loops the Idle animation whatever the scene; Process and Exit are empty.
 */
using UnityEngine;
using Core;

namespace Entity {
    public class StateIdle : IEntityState {

        public void Enter(EntityParent entity, params object[] args) {
            entity.CurrentMotionState = "IDLE";
            PlayerEntity player = entity as PlayerEntity;
            if (player.IsDriveState == false)
                player.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Idle, true);
        }

        public void Process(EntityParent entity, params object[] args) {

        }

        public void Exit(EntityParent entity, params object[] args) {
        }

    }
}
