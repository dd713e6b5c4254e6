/*
 * Entry step for turning a transformed player back: it resets Speed to the config's SwimmingSpeed
 * divided by 1000, records the state name, hides the hunting sprint and clears the food tips held
 * by CreatureEntityManager; Process and Exit are empty.
 */
using UI;
using Core;
using proxy;

namespace Entity {
    public class StateTransitionForCancelTransform : IEntityState {
        public void Enter(EntityParent entity, params object[] args) {
            PlayerEntity player = entity as PlayerEntity;
            float realSpeed = player.ConfigBean.SwimmingSpeed;
            entity.Speed = realSpeed / 1000f;

            UnityEngine.Debug.Log("进入取消变身过程：");
            entity.CurrentMotionState = "TransitionForCancelTransform";
            player.HideHuntingSprint();
            CreatureEntityManager.GetInstance().ClearFoodTips();
        }

        public void Process(EntityParent entity, params object[] args) {
        }

        public void Exit(EntityParent entity, params object[] args) {
        }
    }
}
