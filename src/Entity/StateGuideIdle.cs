/*
 * Guide-idle motion state for a PlayerEntity: on entry it records its state name and, unless the
 * player is driving, loops the Idle animation on a land scene and the Float animation elsewhere,
 * while Process and Exit do nothing.
 */
using UnityEngine;
using Entity;
using Core;

namespace Entity
{
	public class StateGuideIdle : IEntityState
	{
		public void Enter(EntityParent entity, params object[] args)
		{
			entity.CurrentMotionState = "StateGuideIdle";
			PlayerEntity player = entity as PlayerEntity;
            if (player.IsDriveState == false){
                if (CustomScenesManager.GetInstance().IsOnLandScene())
                {
                    player.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Idle, true);
                }
                else
                {
                    player.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Float, true);
                }
            }
		}

		public void Process(EntityParent entity, params object[] args)
		{
		}

		public void Exit(EntityParent entity, params object[] args)
		{
		}

	}
}
