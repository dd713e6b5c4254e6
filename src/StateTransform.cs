/*
 * Transformed (fish) state: entry resets the local player's LastQuaternion, sets the camera to
 * Transform and plays the fish Idle animation when the player is a fish. Each Process step moves a
 * PlayerEntity with the shared swimming movement.
 */
using Entity;
using UnityEngine;

public class StateTransform : IEntityState
{
    public void Enter(EntityParent entity, params object[] args)
    {
		MyselfEntity myEntity = entity as MyselfEntity;
        if (myEntity != null)
            myEntity.LastQuaternion = Quaternion.identity;

        entity.CurrentMotionState = "Transform";
        if (entity is MyselfEntity)
        {            
			OceanCameraController cam = OceanCameraController.GetInstance();
			if (cam != null)
			{
				cam.ChangeMotionState(CameraStates.Transform);
			}
            if (myEntity.IsFish)
                myEntity.PlayFishAnimation("Idle");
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
