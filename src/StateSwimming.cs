/*
 * Swimming state: entry remembers the previous state name and plays Run on land or Swimming at sea
 * for any entity that is not a driving player. For the local player it also resets LastQuaternion
 * and sets the camera. Each Process step moves a PlayerEntity with the shared swimming movement.
 */
using Entity;
using UnityEngine;

public class StateSwimming : IEntityState
{
	private string m_lastMotionState;
    public void Enter(EntityParent entity, params object[] args)
    {
		m_lastMotionState = entity.CurrentMotionState;
        entity.CurrentMotionState = "SWIMMING";
		// Entities that are not a PlayerEntity have no drive state.
		PlayerEntity playerEntity = entity as PlayerEntity;

		if(CustomScenesManager.GetInstance().IsOnLandScene()){
			if (playerEntity == null || playerEntity.IsDriveState == false)
				entity.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Run, true);
		}
		else{
			if (playerEntity == null || playerEntity.IsDriveState == false)
				entity.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Swimming, true);
		}
        if (entity is MyselfEntity)
        {
            MyselfEntity myEntity = entity as MyselfEntity;
            myEntity.LastQuaternion = Quaternion.identity;
			ChangeCameraState(entity);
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

	/// <summary>
	/// 当前玩家进入此状态，切换相机跟随角度
	/// </summary>
	/// <param name="entity">Entity.</param>
	private void ChangeCameraState(EntityParent entity){
		// The fish check reads the world manager's MyselfEntity rather than the entity argument.
		MyselfEntity myEntity = OceanWorldManager.GetInstance ().MyselfEntity;
		if (!myEntity.IsFish) {			//变身后就不改变了
			OceanCameraController cameraCtrl = OceanCameraController.GetInstance ();
			if (cameraCtrl != null) {
				// On land the camera rotates to watch the entity; at sea it follows it.
				if (CustomScenesManager.GetInstance ().IsOnLandScene ()) {
					cameraCtrl.ChangeMotionState (CameraStates.RotateWatchTarget, entity);
				} else {
					cameraCtrl.ChangeMotionState (CameraStates.WatchMyselfEntity, entity);
				}
			}
		}
	}
}
