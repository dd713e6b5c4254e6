/*
 * Rotate-watch state: entry names the state RotateWatchTarget and, if the ocean camera exists,
 * prepares it to rotate while watching the player; the other steps do nothing.
 */
using Entity;
using UnityEngine;

public class StateRotateWatchPlayer : IEntityState
{

    public void Enter(EntityParent entity, params object[] args)
    {
        entity.CurrentMotionState = "RotateWatchTarget";
        OceanCameraController cameraCtrl = OceanCameraController.GetInstance();
        if (cameraCtrl != null)
        {
            cameraCtrl.InitForRotateWatchPlayer();
        }
    }

    public void Exit(EntityParent entity, params object[] args)
    {
    }

    public void Process(EntityParent entity, params object[] args)
    {
    }
}
