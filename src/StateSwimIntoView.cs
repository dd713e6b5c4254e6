/*
 * Opening swim of the local player into the scene: entry either starts an immediate vehicle drive
 * or plays Run on land and Swimming at sea. Process then moves the player forward at a fixed speed
 * until a time limit passes. After that a driver switches camera and state to Drive, while a
 * swimmer waits until the camera reaches its normal offset behind the player before switching to
 * FLOAT. Both paths show the ocean panel, and exit shows it again and reports the final pose to
 * the server.
 */
using System;
using Entity;
using UnityEngine;
using Core;
using proxy;
using UI;

public class StateSwimIntoView : IEntityState
{
    /// <summary>
    /// Accumulated seconds of forward swimming; only Process adds to it.
    /// </summary>
    private float totalTime;

    Vector3 NormalDistance;

    Transform m_cameraTran;

    float swimLimitTime = 5f; //游 5s
    float speed = 2f;

    OceanProxy m_oceanProxy;
    MyselfEntity m_myselfEntity;
    OceanCameraController m_oceanCameraController;

    public void Enter(EntityParent entity, params object[] args)
    {
        Debug.Log("EntityMotionStates->:SWIMINTOVIEW");
        // With the language set to CN the swim lasts 7.4 seconds instead of 5, so at speed 2 the
        // player covers about 14.8 units instead of 10.
        if (LocalizationConfig.GetInstance().GetCurLanguage() == LanguageDefine.CN)
        {
            swimLimitTime = 7.4f;
        }

        m_oceanProxy = ProxyManager.GetInstance().GetProxyByType<OceanProxy>();

        if (m_oceanProxy.IsDriveVehicle)
        {
            entity.CurrentMotionState = "SWIMINTOVIEW";
            // The entity and camera are kept in fields because the drive branch of Process uses
            // them after the time limit.
            m_myselfEntity = entity as MyselfEntity;

            m_oceanCameraController = OceanCameraController.GetInstance();

            m_myselfEntity.PlayerStartDriveImmediately(() =>
            {
                // The vehicle's Action string is parsed into an AnimationKey, so it must match a
                // key name.
                MecanimBehaviour.AnimationKey key = (MecanimBehaviour.AnimationKey)Enum.Parse(typeof(MecanimBehaviour.AnimationKey), m_myselfEntity.TargetVehicleConfig.Action);
                m_myselfEntity.MecanimBehaviour.PlayAnimation(key, true);
            });

        }
        else
        {
            entity.CurrentMotionState = "SWIMINTOVIEW";

            if (CustomScenesManager.GetInstance().IsOnLandScene())
            {
                entity.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Run, true);
            }
            else
            {
                entity.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Swimming, true);
            }
        }
    }

    public void Process(EntityParent entity, params object[] args)
    {
        if (entity is MyselfEntity)
        {
            MyselfEntity myEntity = entity as MyselfEntity;
            if (totalTime < swimLimitTime)
            {
                // CharacterController.Move takes a per-frame offset, so forward * 2 * deltaTime
                // moves the player 2 units per second.
                myEntity.CharacterCtrl.Move(myEntity.Transform.forward * speed * Time.deltaTime);
                totalTime += Time.deltaTime;
            }
            else
            {
                // Turn input is zeroed once the swim time is used up, on every later frame until
                // the state changes.
                myEntity.SetLocalRotationHorizontalInput(0);
                myEntity.SetLocalRotationVerticalInput(0);
                if (m_oceanProxy.IsDriveVehicle)
                {
                    m_oceanCameraController.ChangeMotionState(CameraStates.Drive);
                    m_myselfEntity.ChangeMotionState("Drive");
                    UIData uiData = new UIData();
                    Core.EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.OceanPanel, uiData);
                }
                else
                {
                    // The target camera position is the player's position plus NormalDistance
                    // turned into world space by the player's rotation, and the state holds until
                    // the camera is within 0.2 units of it.
                    NormalDistance = OceanCameraController.GetInstance().NormalDistance;
                    Vector3 newLocalPos = myEntity.Transform.TransformDirection(NormalDistance);
                    Vector3 newPos = myEntity.Transform.position + newLocalPos;
                    Transform camera = OceanCameraController.GetInstance().transform;
                    if (Vector3.Distance(camera.position, newPos) < 0.2f)
                    {
                        myEntity.ChangeMotionState("FLOAT");
                        UIData uiData = new UIData();
                        Core.EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.OceanPanel, uiData);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the ocean panel again on exit, so it appears even when the state is left another way,
    /// and tells the server where the swim ended.
    /// </summary>
    public void Exit(EntityParent entity, params object[] args)
    {
        MyselfEntity playerEntity = entity as MyselfEntity;
        UIData uiData = new UIData();
        Core.EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.OceanPanel, uiData);
        // The swim has carried the player on from where it was born; the others learn where.
        ProxyManager.GetInstance().GetProxyByType<OceanProxy>().MyselfStopMoveRequest(playerEntity.Transform.position, playerEntity.Transform.rotation);
        Debug.Log("swimming into view:" + playerEntity.OceanBornPos + " --- " + playerEntity.Transform.position);
        Debug.Log("swimming into view:" + Vector3.Distance(playerEntity.OceanBornPos, playerEntity.Transform.position));
    }
}
