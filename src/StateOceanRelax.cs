/*
 * Relax state in the ocean: entry records the state name and plays Idle on land or Float elsewhere
 * unless the player is driving, and for the local player it sets the camera to rotate around it.
 */
using Entity;
using UnityEngine;
using Core;

public class StateOceanRelax : IEntityState
{
    public void Enter(EntityParent entity, params object[] args)
    {
        Debug.Log("player state -> OceanRelax");
        entity.CurrentMotionState = "OceanRelax";
        PlayerEntity player = entity as PlayerEntity;

		if(CustomScenesManager.GetInstance().IsOnLandScene()){
			if (player.IsDriveState == false)
				player.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Idle, true);
		}
		else{
			if (player.IsDriveState == false)
				player.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Float, true);
		}

		if(entity is MyselfEntity){
			// The entity is passed so that the camera circles this player.
			OceanCameraController.GetInstance().ChangeMotionState(CameraStates.WatchAndRotateAroundMyself,entity);
		}
    }

    public void Process(EntityParent entity, params object[] args)
    {

    }

    public void Exit(EntityParent entity, params object[] args)
    {
    
    }
}
