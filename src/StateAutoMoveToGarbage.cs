/*
 * Walks the local player to a clicked garbage object and collects it on arrival. Enter takes the
 * target Transform from args[0], sets animation and camera by drive state, and on land hands a
 * nav-mesh-adjusted destination to the NavMeshAgent. Process checks the distance each frame.
 * Underwater it steers a CharacterController itself, with a repeating timer refreshing the
 * heading. Within the stop distance it calls ClickGarbage and switches to FLOAT or Drive. Exit
 * cancels the timer, clears the movement flags and on land halts the agent.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UI;
using Common;

using Entity;

class StateAutoMoveToGarbage : IEntityState {
    Transform m_autoMoveToTargetPlayer;
    /// <summary>
    /// Arrival radius in world units, measured against target rather than the live transform.
    /// </summary>
    float m_autoMoveStopDistance = 4f;

    Vector3 curDirection;

    /// <summary>
    /// Core.TimerHeap handle; 0 means none, which is how Process decides to start a timer and Exit
    /// decides to delete one.
    /// </summary>
    uint m_checkObstacleTimer;

    Vector3 raycastScale = new Vector3(0, 2, 3);
    List<Vector3> paths;
    /// <summary>
    /// Captured once in Enter; on land CanMovePosition may rewrite it through its ref parameter to
    /// a reachable point.
    /// </summary>
    Vector3 target;
    public StateAutoMoveToGarbage()
    {
    }

    public void Enter(EntityParent entity, params object[] args) {
        if (entity is MyselfEntity) {
            MyselfEntity myself = (MyselfEntity)entity;
            myself.NeedToMove = true;
            if (Core.TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
            {
                // Only on land is the agent's speed copied from the entity, since the agent moves
                // it there.
                myself.NavAgent.speed = myself.Speed;
            }
        }

        entity.CurrentMotionState = "AutoMoveToGarbage";

        OceanCameraController instance = OceanCameraController.GetInstance();
        PlayerEntity player = (PlayerEntity)entity;
        // In drive state the vehicle keeps its own animation and the camera switches to drive
        // mode. Otherwise the camera watches this entity.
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
            if (instance != null)
            {
                instance.ChangeMotionState(CameraStates.WatchMyselfEntity, entity);
            }
        }
        else
        {
            if (instance != null)
                instance.ChangeMotionState(CameraStates.Drive);
        }

        // args[0] must be a Transform. Its position is read only here, so a moving target is not
        // followed.
        m_autoMoveToTargetPlayer = (Transform)args[0];
        target = m_autoMoveToTargetPlayer.position;
        if (Core.TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
        {
            m_autoMoveStopDistance = 4;
            bool canMove = NavMeshCheck.CanMovePosition(m_autoMoveToTargetPlayer.position, ref target);
            if (canMove)
            {
            }
            else
            {
                Debug.LogError("无法到达路径点 :" + m_autoMoveToTargetPlayer.position);
            }

            // SetDestination runs whether CanMovePosition succeeded or not, using target as that
            // call left it.
            player.NavAgent.SetDestination(target);
        }
    }

    public void Exit(EntityParent entity, params object[] args) {
        if (m_checkObstacleTimer != 0) {
            Core.TimerHeap.DelTimer(m_checkObstacleTimer);
            m_checkObstacleTimer = 0;
        }

        m_autoMoveToTargetPlayer = null;
        if (entity is MyselfEntity) {
            MyselfEntity myself = (MyselfEntity)entity;
            myself.NeedToMove = false;
            // Zeroing MoveDirection as well as NeedToMove leaves no stale input for the next
            // state.
            myself.MoveDirection = Vector3.zero;
        }
        if (Core.TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
        {
            var player = (PlayerEntity)entity;
            // ResetPath plus zero velocity stops the agent at once instead of letting it coast.
            player.NavAgent.ResetPath();
            player.NavAgent.velocity = Vector3.zero;
        }
    }

    public void Process(EntityParent entity, params object[] args)
    {
        var en = (MyselfEntity)entity;
        AutoMoveToPlayer(en);
    }

    public void AutoMoveToPlayer(MyselfEntity en) {
        // A null target, cleared on arrival or in Exit, sends the entity to ADJUSTPLAYER instead
        // of moving it.
        if (m_autoMoveToTargetPlayer == null) {
            en.ChangeMotionState("ADJUSTPLAYER");
            return;
        }
        Vector3 direction = target - en.CharacterCtrl.transform.position;
        if (direction.magnitude > m_autoMoveStopDistance)
        {
            // On land the NavMeshAgent does the walking; this branch only picks fish or vehicle
            // animations.
            if (Core.TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
            {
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
                // The timer is made once, with delay 0 and a 1000 ms interval. The heading is
                // therefore recomputed about once a second, while rotation and movement below run
                // every frame with the last heading.
                if (m_checkObstacleTimer == 0)
                {
                    m_checkObstacleTimer = Core.TimerHeap.AddTimer(0, 1000, delegate ()
                    {
                        int fishLayer = Utils.GetLayerByName(LayerEnum.Fish);
                        int defultLayer = Utils.GetLayerByName(LayerEnum.Default);
                        int oceanFarLayer = Utils.GetLayerByName(LayerEnum.OceanFar);
                        // Each layer index is shifted into its own bit.
                        int raycastMask = (1 << defultLayer) | (1 << oceanFarLayer) | (1 << fishLayer);
                        // The callback aims at the live target position and lets AvoidObstacles
                        // bend curDirection away from hits on the three masked layers.
                        direction = m_autoMoveToTargetPlayer.position - en.CharacterCtrl.transform.position;
                        curDirection = direction.normalized;

                        ObstacleCheck.AvoidObstacles(en.Transform, ref curDirection, raycastScale, raycastMask);
                    });
                }

                curDirection.Normalize();
                Quaternion rotate = Quaternion.LookRotation(curDirection);
                Vector3 rotation = rotate.eulerAngles;
                // eulerAngles gives 0 to 360, so pitch above 180 is made negative before clamping.
                // For example, 300 becomes -60 and 330 becomes -30. Pitch is then limited to ±60
                // and roll removed.
                rotation.x = rotation.x >= 180 ? rotation.x - 360 : rotation.x;
                rotation.x = Mathf.Clamp(rotation.x, -60, 60);
                rotation.z = 0;
                rotate = Quaternion.Euler(rotation);

                // Root and model both ease toward the heading at 2 × deltaTime per frame, while
                // movement uses curDirection directly.
                en.Transform.rotation = Quaternion.Slerp(en.Transform.rotation, rotate, 2 * Time.deltaTime);
                en.Model.transform.rotation = Quaternion.Slerp(en.Model.transform.rotation, rotate, 2 * Time.deltaTime);
                en.CharacterCtrl.Move(curDirection * en.Speed * Time.deltaTime);
            }
        }
        else{
            // On arrival the target must carry a GarbageItem, whose ClickGarbage performs the
            // pickup before the state change.
            var goItem = m_autoMoveToTargetPlayer.GetComponent<GarbageItem>();
            goItem.ClickGarbage();
            Core.TimerHeap.DelTimer(m_checkObstacleTimer);
            m_autoMoveToTargetPlayer = null;

            // Drive state is read from OceanWorldManager's MyselfEntity, not from en. Only the
            // non-drive path calls AdjustPlayer after FLOAT.
            var mysefl = OceanWorldManager.GetInstance().MyselfEntity;
            if (!mysefl.IsDriveState)
            {
                en.ChangeMotionState("FLOAT");
                en.AdjustPlayer();
            }
            else
            {
                en.ChangeMotionState("Drive");
            }
        }

    }
}
