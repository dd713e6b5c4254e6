/*
 * Entry plays the rest animation for the scene unless the player is driving, using Idle on land
 * and Float at sea. For the local player it then stops movement, sends the camera toward the
 * target and passes the target as the learn panel's data.
 */
using Entity;
using UnityEngine;
using UI;

/// <summary>
/// Learning about a creature: the camera moves to the target entity passed in args[0], and
/// OceanLearnPanel shows it in place of the ocean panel.
/// </summary>
public class StateLearning : IEntityState
{
    public void Enter(EntityParent entity, params object[] args)
    {
		UnityEngine.Debug.Log ("**entity.CurrentMotionState " + entity.CurrentMotionState);
        entity.CurrentMotionState = "Learning";

		MyselfEntity player = entity as MyselfEntity;

		if(CustomScenesManager.GetInstance().IsOnLandScene()){
			if (player.IsDriveState == false)
				player.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Idle, true);
		}
		else{
			if (player.IsDriveState == false)
				player.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Float, true);
		}
        // args[0] must be an EntityParent; it is cast before the local-player check, so every
        // caller has to pass it.
        EntityParent targetEntity = (EntityParent)args[0];


		if (entity is MyselfEntity)
		{
			MyselfEntity myEntity = entity as MyselfEntity;
			myEntity.NeedToMove = false;
			OceanCameraController cam = OceanCameraController.GetInstance();
			if (cam != null)
			{
				cam.ChangeMotionState(CameraStates.MoveToTargetFish, targetEntity);
			}
			UIData uiData = new UIData();
			uiData.needHidePanelList.Add(PanelType.OceanPanel);
			uiData.data = new object[] { targetEntity };
			Core.EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.OceanLearnPanel, uiData);
		}
    }

    public void Process(EntityParent entity, params object[] args)
    {

    }

    public void Exit(EntityParent entity, params object[] args)
    {
        // Exit runs for any entity and always shows OceanPanel while hiding OceanLearnPanel.
        UIData uiData = new UIData();
        uiData.needHidePanelList.Add(PanelType.OceanLearnPanel);
        Core.EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.OceanPanel, uiData);
    }
}
