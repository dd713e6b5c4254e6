/*
 * A motion state that does nothing in any of its three steps and does not change
 * CurrentMotionState.
 */
using UnityEngine;
using Core;

namespace Entity {
    public class StateTransitionForLearn : IEntityState {

        public void Enter(EntityParent entity, params object[] args) {

        }

        public void Process(EntityParent entity, params object[] args) {
        }

        public void Exit(EntityParent entity, params object[] args) {
        }
    }
}
