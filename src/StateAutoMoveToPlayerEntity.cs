/*
 * Moves the local player toward another player entity until it is within 1.5 units, then hides
 * that player's selection tip. Enter stores the target Transform from args[0], sets animation and
 * camera, and on land starts the NavMeshAgent if it is enabled. Process follows the live target
 * position. On land it re-sends the destination each frame. Underwater it steers a
 * CharacterController with a heading refreshed by a one-second obstacle timer. Exit stops the
 * agent and deletes the timer.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UI;
using Common;

using Entity;

class StateAutoMoveToPlayerEntity : IEntityState {
    Transform m_autoMoveToTargetPlayer;
    /// <summary>
    /// Arrival radius, measured each frame against the target's current position.
    /// </summary>
    float m_autoMoveStopDistance = 1.5f;

    Vector3 curDirection;

    /// <summary>
    /// Obstacle timer handle; 0 means none is running.
    /// </summary>
    uint m_checkObstacleTimer;

    Vector3 raycastScale = new Vector3(0, 2, 3);

    public StateAutoMoveToPlayerEntity() {
        
    }

    public void Enter(EntityParent entity, params object[] args) {
        entity.CurrentMotionState = "AutoMoveToTargetPlayerEntity";

        PlayerEntity player = (PlayerEntity)entity;
        if (!player.IsDriveState)
        {
            if (Core.TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
            {
                entity.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Run, true);
            }
            else
            {
                entity.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Swimming, true);
            }
        }
        else
        {
            // Only the drive case sets the camera here; the non-drive camera is handled by
            // ChangeCameraState below.
            OceanCameraController instance = OceanCameraController.GetInstance();
            if (instance != null)
                instance.ChangeMotionState(CameraStates.Drive);
        }

        m_autoMoveToTargetPlayer = ((Transform)(args[0]));

        ChangeCameraState(entity);


        if (Core.TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
        {
            // A disabled agent ends Enter early, leaving speed and destination untouched.
            if (!player.NavAgent.enabled)
            {
                return;
            }

            MyselfEntity myself = (MyselfEntity)entity;
            // Fish form takes its speed from DivingSpeed / 1000. For example, a DivingSpeed of
            // 3000 gives an agent speed of 3. Other forms use Speed.
            if(myself.IsFish)
                myself.NavAgent.speed = myself.TargetCreatureConfig.DivingSpeed / 1000f;
            else
                myself.NavAgent.speed = myself.Speed;

            // On land the destination is set from the position at Enter and refreshed each frame
            // while the target is out of reach.
            player.NavAgent.SetDestination(m_autoMoveToTargetPlayer.position);
        }
    }

    public void Exit(EntityParent entity, params object[] args) {
        if (Core.TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
        {
            var player = (PlayerEntity)entity;
            // The agent is reset only when enabled, matching the guard in Enter.
            if (player.NavAgent.enabled)
            {
                player.NavAgent.ResetPath();
                player.NavAgent.velocity = Vector3.zero;
            }
        }

        // Deleting the timer and zeroing the handle lets the next Enter start fresh.
        if (m_checkObstacleTimer != 0)
        {
            Core.TimerHeap.DelTimer(m_checkObstacleTimer);
            m_checkObstacleTimer = 0;
        }

        m_autoMoveToTargetPlayer = null;
    }

    public void Process(EntityParent entity, params object[] args) {
        var en = (MyselfEntity)entity;
        AutoMoveToPlayer(en);
    }

    public void AutoMoveToPlayer(MyselfEntity en) {
        // A null target sends the entity to ADJUSTPLAYER.
        if (m_autoMoveToTargetPlayer == null) {
            en.ChangeMotionState("ADJUSTPLAYER");
            return;
        }
        // Unlike the garbage and knowledge states, distance uses the live target position, so a
        // moving player is chased.
        Vector3 direction = m_autoMoveToTargetPlayer.position - en.CharacterCtrl.transform.position;
        if (direction.magnitude > m_autoMoveStopDistance) {

            if (Core.TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
            {
                // Refreshing the destination every frame keeps the path aimed at a target that may
                // have moved.
                if (en.NavAgent.enabled)
                    en.NavAgent.SetDestination(m_autoMoveToTargetPlayer.position);
                if (en.IsFish)
                {
                    en.PlayFishAnimation("Running");
                }
                else if (en.IsDriveState)
                {
                    en.OnDriveRoadMove();
                    en.VehicleControl.PlayAnimtion(VehicleAnimType.Swimming);
                }
            }
            else
            {
                if (m_checkObstacleTimer == 0)
                {
                    // Delay 0 and a 1000 ms repeat: the callback re-aims curDirection at the
                    // target and lets AvoidObstacles adjust it using the Default, OceanFar and
                    // Fish layer mask.
                    m_checkObstacleTimer = Core.TimerHeap.AddTimer(0, 1000, delegate ()
                    {
                        int fishLayer = Utils.GetLayerByName(LayerEnum.Fish);
                        int defultLayer = Utils.GetLayerByName(LayerEnum.Default);
                        int oceanFarLayer = Utils.GetLayerByName(LayerEnum.OceanFar);
                        int raycastMask = (1 << defultLayer) | (1 << oceanFarLayer) | (1 << fishLayer);
                        direction = m_autoMoveToTargetPlayer.position - en.CharacterCtrl.transform.position;
                        curDirection = direction.normalized;

                        ObstacleCheck.AvoidObstacles(en.Transform, ref curDirection, raycastScale, raycastMask);
                    });

                }

                curDirection.Normalize();
                Quaternion rotate = Quaternion.LookRotation(curDirection);
                Vector3 rotation = rotate.eulerAngles;
                // Pitch above 180 is mapped to negative, so 320 becomes -40, then clamped to ±60
                // with roll zeroed.
                rotation.x = rotation.x >= 180 ? rotation.x - 360 : rotation.x;
                rotation.x = Mathf.Clamp(rotation.x, -60, 60);
                rotation.z = 0;
                rotate = Quaternion.Euler(rotation);

                // Root and model ease toward the heading, while the controller moves along
                // curDirection at Speed units per second.
                en.Transform.rotation = Quaternion.Slerp(en.Transform.rotation, rotate, 2 * Time.deltaTime);
                en.Model.transform.rotation = Quaternion.Slerp(en.Model.transform.rotation, rotate, 2 * Time.deltaTime);
                en.CharacterCtrl.Move(curDirection * en.Speed * Time.deltaTime);
            }

        }
        else
        {
            m_autoMoveToTargetPlayer = null;
            Core.TSingleton<OceanTipsManager>.GetInstance().HideGamePlayerSelectTip(m_autoMoveToTargetPlayer);
            m_autoMoveToTargetPlayer = null;

            // A driving entity returns to Drive; any other form goes to ADJUSTPLAYER.
            if ( en.IsDriveState)
            {
                en.ChangeMotionState("Drive");
            }
            else
            {
                en.ChangeMotionState("ADJUSTPLAYER");
            }
            
        }

    }

    /// <summary>
    /// The camera watches the entity only when the global MyselfEntity is neither fish nor driving.
    /// </summary>
    private void ChangeCameraState(EntityParent entity) {
        MyselfEntity myselfEn = OceanWorldManager.GetInstance().MyselfEntity;
        if (!myselfEn.IsFish && !myselfEn.IsDriveState)
        {
            OceanCameraController instance = OceanCameraController.GetInstance();
            if (instance != null)
                instance.ChangeMotionState(CameraStates.WatchMyselfEntity, entity);
        }
    }
}
