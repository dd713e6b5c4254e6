/*
 * Moves the local player to a chosen knowledge object and opens it on arrival. Enter stores the
 * target Transform from args[0], chooses camera and animation by drive state, and on land sends
 * the NavMeshAgent to a reachable point. Process measures the distance to that point each frame.
 * Underwater it steers by hand with a heading refreshed by a repeating obstacle-check timer.
 * Within range it calls ClickKnowledge and changes to FLOAT or Drive. Exit deletes the timer,
 * resets movement flags and on land stops the agent.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UI;
using Common;

using Entity;

class StateAutoMoveToKnowledge : IEntityState {
    Transform m_autoMoveToTargetPlayer;
    /// <summary>
    /// Arrival radius in world units, compared against the cached target.
    /// </summary>
    private float m_autoMoveStopDistance = 4f;

    Vector3 curDirection;

    /// <summary>
    /// Zero means no timer is running; both Process and Exit test it.
    /// </summary>
    uint m_checkObstacleTimer;

    Vector3 raycastScale = new Vector3(0, 2, 3);
    /// <summary>
    /// Set in Enter and possibly moved onto the nav mesh by CanMovePosition; later movement does
    /// not refresh it.
    /// </summary>
    Vector3 target;

    public StateAutoMoveToKnowledge()
    {

    }

    public void Enter(EntityParent entity, params object[] args)
    {
        if (entity is MyselfEntity)
        {
            MyselfEntity myself = (MyselfEntity)entity;
            // NeedToMove is set in every scene, unlike the nav speed, which is set only on land.
            myself.NeedToMove = true;
        }

        entity.CurrentMotionState = "AutoMoveToKnowledge";

        OceanCameraController instance = OceanCameraController.GetInstance();

        PlayerEntity player = (PlayerEntity)entity;
        // When not driving, the camera watches this entity and a run or swim animation loops. When
        // driving, the camera switches to drive mode.
        if (!player.IsDriveState)
        {
            if (instance != null)
                instance.ChangeMotionState(CameraStates.WatchMyselfEntity, entity);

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
            if (instance != null)
                instance.ChangeMotionState(CameraStates.Drive);
        }

        // args[0] must be a Transform, and its object must hold a KnowledgeItem for the arrival
        // step.
        m_autoMoveToTargetPlayer = (Transform)args[0];

        target = m_autoMoveToTargetPlayer.position;

        if (Core.TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
        {
            bool canMove = NavMeshCheck.CanMovePosition(m_autoMoveToTargetPlayer.position, ref target);
            // The agent gets speed and a destination only when a reachable point is found.
            // Otherwise the error is logged and the agent is left as it was.
            if (canMove)
            {
                player.NavAgent.speed = player.Speed;
                player.NavAgent.SetDestination(target);
            }
            else
            {
                Debug.LogError("无法到达路径点 :" + m_autoMoveToTargetPlayer.position);
            }
        }
    }

    public void Exit(EntityParent entity, params object[] args)
    {
        if (m_checkObstacleTimer != 0)
        {
            Core.TimerHeap.DelTimer(m_checkObstacleTimer);
            m_checkObstacleTimer = 0;
        }

        m_autoMoveToTargetPlayer = null;
        if (entity is MyselfEntity)
        {
            MyselfEntity myself = (MyselfEntity)entity;
            myself.NeedToMove = false;
            // Clearing MoveDirection together with NeedToMove stops leftover input from carrying
            // over.
            myself.MoveDirection = Vector3.zero;
        }
        if (Core.TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
        {
            var player = (PlayerEntity)entity;
            // ResetPath and zero velocity halt the agent on the spot.
            player.NavAgent.ResetPath();
            player.NavAgent.velocity = Vector3.zero;
        }
    }

    public void Process(EntityParent entity, params object[] args)
    {
        var en = (MyselfEntity)entity;
        AutoMoveToPlayer(en);

    }

    public void AutoMoveToPlayer(MyselfEntity en)
    {
        // With no target, the entity falls back to ADJUSTPLAYER.
        if (m_autoMoveToTargetPlayer == null)
        {
            en.ChangeMotionState("ADJUSTPLAYER");
            return;
        }
        Vector3 direction = target - en.CharacterCtrl.transform.position;
        if (direction.magnitude > m_autoMoveStopDistance)
        {
            // On land the agent moves the entity along its path; this code only sets fish or
            // vehicle animations.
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
                if (m_checkObstacleTimer == 0)
                {
                    // First call 0 ms, then every 1000 ms: the heading toward the live target is
                    // rebuilt and passed through AvoidObstacles with a mask of the Default,
                    // OceanFar and Fish layers.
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

                // Between timer callbacks the same curDirection is reused every frame.
                curDirection.Normalize();
                Quaternion rotate = Quaternion.LookRotation(curDirection);
                Vector3 rotation = rotate.eulerAngles;
                // Pitch from eulerAngles is folded into -180..180 before clamping to ±60. For
                // example, 310 becomes -50 and is kept, and 70 is clamped to 60.
                rotation.x = rotation.x >= 180 ? rotation.x - 360 : rotation.x;
                rotation.x = Mathf.Clamp(rotation.x, -60, 60);
                rotation.z = 0;
                rotate = Quaternion.Euler(rotation);

                // Root and model rotations each move a 2 × deltaTime fraction toward the heading,
                // while the controller moves along the unsmoothed direction.
                en.Transform.rotation = Quaternion.Slerp(en.Transform.rotation, rotate, 2 * Time.deltaTime);
                en.Model.transform.rotation = Quaternion.Slerp(en.Model.transform.rotation, rotate, 2 * Time.deltaTime);
                en.CharacterCtrl.Move(curDirection * en.Speed * Time.deltaTime);
                
            }

        }
        else
        {
            // ClickKnowledge runs before the target is cleared and the state changes.
            var goItem = m_autoMoveToTargetPlayer.GetComponent<KnowledgeItem>();
            goItem.ClickKnowledge();
            Core.TimerHeap.DelTimer(m_checkObstacleTimer);
            m_autoMoveToTargetPlayer = null;


            var mysefl = OceanWorldManager.GetInstance().MyselfEntity;
            // The next state follows the global MyselfEntity's drive state, FLOAT or Drive.
            if (!mysefl.IsDriveState)
            {
                en.ChangeMotionState("FLOAT");
            }
            else
            {
                en.ChangeMotionState("Drive");
            }
        }

    }
}
