/*
 * Moves the local player to a vehicle title object and then either starts the vehicle's Learning
 * state or, if the vehicle is locked, stops the player and opens a check panel. Enter reads the
 * target Transform and its OceanVechileTitle from args[0], sets camera and animation, and on land
 * sends the NavMeshAgent to a reachable point. Process compares the distance to that point with a
 * 10-unit radius. Underwater it steers by hand with a heading refreshed once a second.
 * ArrayVehicleTitle runs on arrival, clears the target and looks up the vehicle by the title's ID.
 * Exit cleans up the timer, flags and agent.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UI;
using Common;

using Entity;

class StateAutoMoveToVehicleTitle : IEntityState {
    Transform m_autoMoveToTargetPlayer;
    /// <summary>
    /// Arrival radius in world units, compared against the cached target.
    /// </summary>
    private float m_autoMoveStopDistance = 10f;
    private float m_autoMoveHotBallonStopDistance = 8f;
    /// <summary>
    /// Static callback for the check panel; each locked-vehicle arrival replaces it.
    /// </summary>
    static UnityEngine.Events.UnityAction cob;
    Vector3 curDirection;

    uint m_checkObstacleTimer;

    Vector3 raycastScale = new Vector3(0, 2, 3);
    /// <summary>
    /// Read once in Enter; ArrayVehicleTitle uses its ID after the target Transform has been
    /// cleared.
    /// </summary>
    OceanVechileTitle m_oceanVechileTitle;
    Vector3 target;
    public StateAutoMoveToVehicleTitle()
    {

    }

    public void Enter(EntityParent entity, params object[] args)
    {
        entity.CurrentMotionState = "AutoMoveToVehicleTitle";
        OceanCameraController instance = OceanCameraController.GetInstance();
        PlayerEntity player = (PlayerEntity)entity;
        // NeedToMove and, on land, the agent speed are set only for a MyselfEntity. The cast to
        // PlayerEntity above still requires a PlayerEntity.
        if (entity is MyselfEntity) {
            MyselfEntity myself = (MyselfEntity)entity;
            myself.NeedToMove = true;
            if(Core.TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
            player.NavAgent.speed = myself.Speed;
        }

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


        m_autoMoveToTargetPlayer = (Transform)args[0];
        // The target must carry an OceanVechileTitle, or ArrayVehicleTitle fails when it reads the
        // ID.
        m_oceanVechileTitle = m_autoMoveToTargetPlayer.GetComponent<OceanVechileTitle>();

        target = m_autoMoveToTargetPlayer.position;
        if (Core.TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
        {
            // The destination is set only if a reachable point is found; otherwise only an error
            // is logged.
            bool canMove = NavMeshCheck.CanMovePosition(m_autoMoveToTargetPlayer.position, ref target);
            if (canMove)
            {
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
            myself.MoveDirection = Vector3.zero;
        }
        if (Core.TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
        {
            var player = (PlayerEntity)entity;
            // ResetPath and zero velocity stop the agent immediately on leaving the state.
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
        // After ArrayVehicleTitle clears the target, for example on the locked-vehicle path, the
        // next Process lands here and switches to ADJUSTPLAYER.
        if (m_autoMoveToTargetPlayer == null)
        {
            en.ChangeMotionState("ADJUSTPLAYER");
            return;
        }
        Vector3 direction = target - en.CharacterCtrl.transform.position;
        if (direction.magnitude > m_autoMoveStopDistance)
        {
            // On land the agent moves the entity; this block only sets fish or vehicle animations.
            if (Core.TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
            {
                if (direction.magnitude < m_autoMoveHotBallonStopDistance)
                {
                    //立即停止
                    if (en.IsDriveState)
                    {
                        en.OnDriveRoadMove();
                        en.VehicleControl.PlayAnimtion(VehicleAnimType.Idle);
                    }

                    ArrayVehicleTitle(en);
                    return;
                }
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
                    // Starts at 0 ms and repeats every 1000 ms, re-aiming curDirection at the live
                    // target before AvoidObstacles adjusts it.
                    m_checkObstacleTimer = Core.TimerHeap.AddTimer(0, 1000, delegate ()
                    {
                        int fishLayer = Utils.GetLayerByName(LayerEnum.Fish);
                        int defultLayer = Utils.GetLayerByName(LayerEnum.Default);
                        int oceanFarLayer = Utils.GetLayerByName(LayerEnum.OceanFar);
                        int raycastMask = defultLayer | (1 << oceanFarLayer) | fishLayer;
                        direction = m_autoMoveToTargetPlayer.position - en.CharacterCtrl.transform.position;
                        curDirection = direction.normalized;

                        ObstacleCheck.AvoidObstacles(en.Transform, ref curDirection, raycastScale, raycastMask);
                    });
                }

                // curDirection changes only inside the timer callback, so each frame reuses the
                // latest heading.
                curDirection.Normalize();
                Quaternion rotate = Quaternion.LookRotation(curDirection);
                Vector3 rotation = rotate.eulerAngles;
                // Pitch is folded from 0..360 into signed form before clamping; 300 becomes -60
                // and 250 becomes -110, which is then clamped to -60.
                rotation.x = rotation.x >= 180 ? rotation.x - 360 : rotation.x;
                rotation.x = Mathf.Clamp(rotation.x, -60, 60);
                rotation.z = 0;
                rotate = Quaternion.Euler(rotation);

                // Root and model rotate a 2 × deltaTime fraction toward the heading, while the
                // controller moves along the direction directly.
                en.Transform.rotation = Quaternion.Slerp(en.Transform.rotation, rotate, 2 * Time.deltaTime);
                en.Model.transform.rotation = Quaternion.Slerp(en.Model.transform.rotation, rotate, 2 * Time.deltaTime);
                en.CharacterCtrl.Move(curDirection * en.Speed * Time.deltaTime);
            }


        }
        else
        {
            ArrayVehicleTitle(en);
        }

    }

    private void ArrayVehicleTitle(MyselfEntity en)
    {
        // The timer is deleted and the target cleared before either outcome, so later Process
        // calls go to ADJUSTPLAYER unless the state changes.
        Core.TimerHeap.DelTimer(m_checkObstacleTimer);
        m_autoMoveToTargetPlayer = null;

        proxy.PurchaseProxy purchaseProxy = Core.TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<proxy.PurchaseProxy>();
        // The vehicle is found by the title component's ID, and its config ID is checked against
        // the purchase proxy.
        VehicleEntity transportEn= Core.TSingleton<CreatureEntityManager>.GetInstance().GetVehicleEntityByUUID(m_oceanVechileTitle.ID);
        if (!purchaseProxy.IsUnlockVehicle(transportEn.vehicleBeanConfig.ID))
        {

            // For a locked vehicle, the player is halted and a ParentCheckPanel is shown with a
            // data array holding a number and cob, which opens the ShopPanel.
            OceanWorldManager.GetInstance().MyselfEntity.StopMoveImmediately();

             cob = () =>
            {
                Core.EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ShopPanel, new UIData());
            };

            UIData uiData = new UIData();
            uiData.data = new object[] { 82, cob };
            Core.EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ParentCheckPanel, uiData);

            return;
        }
        // For an unlocked vehicle, the entity enters Learning with the vehicle entity, then clicks
        // are blocked and PlayerEnterLookFish is raised with that vehicle.
        en.ChangeMotionState("Learning", transportEn);
        Core.EventDispatcher.TriggerEvent<bool>("ForbiddengClick", true);
        Core.EventDispatcher.TriggerEvent<EntityParent>("PlayerEnterLookFish", transportEn);
    }
}
