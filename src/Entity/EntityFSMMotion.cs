/*
 * Drives the motion of game entities through a table of named states, each of which supplies
 * Enter, Process and Exit steps. ChangeStatus looks up the requested name, drops some transitions,
 * calls Exit on the current state and then Enter on the new one. Each Enter writes its own name
 * into the owner's CurrentMotionState, and Porcess reads that name to run the per-frame Process.
 * The states shown cover riding on a creature, levelling the player after a move and aligning to
 * the camera. They also cover auto-moving to an entrance, by NavMesh agent on land scenes or by a
 * steered CharacterController with periodic obstacle checks in the ocean.
 */
using System;
using System.Collections.Generic;
using Core;
using Entity;

namespace Entity
{
    public class EntityFSMMotion
    {
        /// <summary>
        /// Maps names to state objects, one per state per EntityFSMMotion. Keys are case-sensitive,
        /// and they must match the strings each Enter writes into CurrentMotionState. Every owner
        /// passed to this instance shares these objects and their fields.
        /// </summary>
        protected Dictionary<string, IEntityState> theFSM = new Dictionary<string, IEntityState>();

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so a new state needs a name not already
        /// registered here.
        /// </summary>
        public EntityFSMMotion()
        {
            theFSM.Add("IDLE", new StateIdle());
            theFSM.Add("SWIMINTOVIEW", new StateSwimIntoView());
            theFSM.Add("FLOAT", new StateFloat());
            theFSM.Add("OceanRelax", new StateOceanRelax());
            theFSM.Add("ADJUSTPLAYER", new StateAdjustPlayer());
            theFSM.Add("SWIMMING", new StateSwimming());
            theFSM.Add("Fly", new StateFly());
            theFSM.Add("SWIMMINGSLOWDOWN", new StateSwimmingSlowDown());
            theFSM.Add("Learning", new StateLearning());
            theFSM.Add("Accompany", new StateAccompany());
            theFSM.Add("TransitionForTransform", new StateTransitionForTransform());
            theFSM.Add("TransitionForDrive", new StateTransitionForDrive());
            theFSM.Add("Transform", new StateTransform());
            theFSM.Add("TransitionForCancelTransform", new StateTransitionForCancelTransform());
            theFSM.Add("TransitionForCancelDrive", new StateTransitionForCancelDrive());
            theFSM.Add("Hunting", new StateHunting());
            theFSM.Add("HuntingAuto", new StateHuntingAuto());
            theFSM.Add("HuntingRelease", new StateHuntingRelase());
            theFSM.Add("AutoMoveToTargetPlayerEntity", new StateAutoMoveToPlayerEntity());
            theFSM.Add("AutoMoveToEntrance", new StateAutoMoveToEntrance());
            theFSM.Add("CrashAriWall", new StateCrashAriWall());
            theFSM.Add("AutoMoveToGarbage", new StateAutoMoveToGarbage());
            theFSM.Add("AutoMoveToVehicleTitle", new StateAutoMoveToVehicleTitle());
            theFSM.Add("AutoMoveToKnowledge", new StateAutoMoveToKnowledge());
            theFSM.Add("Drive", new StateDrive());
            theFSM.Add("StateGuideIdle", new StateGuideIdle());
            theFSM.Add("RotateWatchTarget", new StateRotateWatchPlayer());
            theFSM.Add("AlignPlayer2Camera", new StateAlignPlayer2Camera());
        }

        /// <summary>
        /// Extra args go to both the old state's Exit and the new state's Enter, so a state such as
        /// StateAccompany can read args[0] as its target.
        /// </summary>
        public void ChangeStatus(EntityParent theOwner, string newState, params object[] args)
        {
            // Unknown names only log an error, and the owner keeps its current state.
            if (!theFSM.ContainsKey(newState))
            {
                Core.LoggerHelper.Error("不存在当前状态：" + newState, true);
                return;
            }

            // A request for the current state is ignored, except for the two auto-move states.
            // Re-requesting those runs Exit and then Enter again, which replaces the target
            // Transform with the new args[0].
            if (theOwner.CurrentMotionState == newState &&
                newState != "AutoMoveToEntrance" && newState != "AutoMoveToTargetPlayerEntity") return;

            // ADJUSTPLAYER is accepted only when leaving one of the listed states, such as slowing
            // down, an auto-move or cancelling a transform. From any other state, the request is
            // silently dropped.
            if (theOwner.CurrentMotionState != "SWIMMINGSLOWDOWN"
                && theOwner.CurrentMotionState != "AutoMoveToTargetPlayerEntity"
                && theOwner.CurrentMotionState != "AutoMoveToEntrance"
                && theOwner.CurrentMotionState != "AutoMoveToVehicleTitle"
                && theOwner.CurrentMotionState != "AutoMoveToGarbage"
                && theOwner.CurrentMotionState != "AutoMoveToKnowledge"
                && theOwner.CurrentMotionState != "TransitionForCancelTransform"
                  && newState == "ADJUSTPLAYER") return;

            // The check skips Exit when the current name is not a registered state.
            if (theFSM.ContainsKey(theOwner.CurrentMotionState)) theFSM[theOwner.CurrentMotionState].Exit(theOwner, args);

            // Enter, not this method, sets CurrentMotionState, so the log below prints the new
            // name.
            theFSM[newState].Enter(theOwner, args);

            if (theOwner is MyselfEntity) UnityEngine.Debug.Log("进入状态:" + theOwner.CurrentMotionState);
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException if CurrentMotionState is not a
        /// registered name. An owner must therefore enter a state before this runs.
        /// </summary>
        public void Porcess(EntityParent theOwner)
        {
            theFSM[theOwner.CurrentMotionState].Process(theOwner);
        }
    }
}


/// <summary>
/// Seats a PlayerEntity on a FishEntity given as args[0] by parenting the player to the fish's ride
/// bone.
/// </summary>
public class StateAccompany : IEntityState
{
    public StateAccompany()
    {
    }

    public void Enter(EntityParent entity, params object[] args)
    {
        entity.CurrentMotionState = "Accompany";

        FishEntity dragon = (FishEntity)args[0];

        UnityEngine.Transform dragonBone = AvatarBone.GetBone(dragon.GameObject, DummyPoint.ride);

        PlayerEntity player = (PlayerEntity)entity;
        player.SaveTransformBeforeAccompany();
        // After parenting, the zeroed local position, unit scale and identity rotation place the
        // player exactly on the bone and make it follow the bone's movement.
        player.Transform.parent = dragonBone;
        player.Transform.localPosition = UnityEngine.Vector3.zero;
        player.Transform.localScale = UnityEngine.Vector3.one;
        player.Transform.localRotation = UnityEngine.Quaternion.identity;
        var collider = player.Transform.GetComponent<UnityEngine.CapsuleCollider>();
        if (collider != null)
        {
            // Turning the collider off while seated is undone in Exit. Exit restores only the
            // collider, not the parent or transform.
            collider.enabled = false;
        }

        player.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Accompany, true);
        player.TargetCreatureConfig = dragon.config;

        EventDispatcher.TriggerEvent("PlayerChangeState", player);
    }

    public void Process(EntityParent entity, params object[] args)
    {
    }

    public void Exit(EntityParent entity, params object[] args)
    {
        PlayerEntity player = (PlayerEntity)entity;
        var collider = player.Transform.GetComponent<UnityEngine.CapsuleCollider>();
        if (collider != null)
        {
            collider.enabled = true;
        }
    }
}


/// <summary>
/// Rotates the local player's model from its current tilt to level, keeping yaw and roll. When that
/// finishes, it switches to FLOAT and reports the final position and rotation through OceanProxy.
/// </summary>
public class StateAdjustPlayer : IEntityState
{
    UnityEngine.Quaternion startQua;
    UnityEngine.Quaternion targetQua;
    PlayerEntity pEn;

    private UnityEngine.Quaternion m_adjustStartRotation = UnityEngine.Quaternion.identity;
    private UnityEngine.Quaternion m_adjustTargetRotation = UnityEngine.Quaternion.identity;
    private UnityEngine.Quaternion m_adjustStartRotation4Model = UnityEngine.Quaternion.identity;
    private UnityEngine.Quaternion m_adjustTargetRotation4Model = UnityEngine.Quaternion.identity;
    /// <summary>
    /// Progress advances by speed times deltaTime until it reaches this time. With 5 and 1, the
    /// blend lasts about 0.2 seconds, for example about 12 frames at 60 fps.
    /// </summary>
    private float m_adjustPlayerTime = 1;
    private float m_adjustPlayerCurTime = 0f;
    private float m_adjustPlayerSpeed = 5f;

    public void Enter(EntityParent entity, params object[] args)
    {
        UnityEngine.Debug.Log("->StateAdjustPlayer" + entity.Speed);
        entity.CurrentMotionState = "ADJUSTPLAYER";
        PlayerEntity player = (PlayerEntity)entity;
        pEn = player;

        //陆上游吧判定
        if (TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
        {
            if (!player.IsDriveState)
            {
                player.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Idle, true);
            }
        }
        else
        {
            if (!player.IsDriveState)
            {
                player.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Float, true);
            }
        }

        // Later steps use the world's MyselfEntity rather than the entity argument, so the blend
        // always applies to the local player. Process reads pEn, which Enter sets.
        MyselfEntity MySelfPlayer = OceanWorldManager.GetInstance().MyselfEntity;
        MySelfPlayer.LastQuaternion = MySelfPlayer.Transform.rotation;

        startQua = entity.Transform.rotation;
        var euler = entity.Transform.rotation.eulerAngles;
        // Dropping the x angle removes pitch. For example, Euler (30, 90, 0) becomes (0, 90, 0).
        targetQua = UnityEngine.Quaternion.Euler(0f, euler.y, euler.z);

        ResetAdjustPlayer(MySelfPlayer);
        var componase = OceanCameraController.GetInstance();
        if (componase != null)
        {
            componase.InitForRotateWatchPlayer();
        }
    }

    public void Process(EntityParent entity, params object[] args)
    {
        MyselfEntity MySelfPlayer = OceanWorldManager.GetInstance().MyselfEntity;

        // Progress runs from 0 and doubles as the Lerp factor, so it is already on the 0-to-1
        // scale that Lerp expects.
        m_adjustPlayerCurTime += m_adjustPlayerSpeed * UnityEngine.Time.deltaTime;
        if (m_adjustPlayerCurTime >= m_adjustPlayerTime)
        {
            // The model snaps to the exact target rotation because the last step may overshoot 1.
            // The stop-move request then gives the server the resting pose.
            MySelfPlayer.Model.transform.rotation = m_adjustTargetRotation4Model;
            this.pEn.ChangeMotionState("FLOAT");
            var oceanProxy = TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<proxy.OceanProxy>();
            oceanProxy.MyselfStopMoveRequest(this.pEn.Transform.position, this.pEn.Transform.rotation);
        }
        else
        {
            MySelfPlayer.Model.transform.rotation = UnityEngine.Quaternion.Lerp(m_adjustStartRotation4Model, m_adjustTargetRotation4Model, m_adjustPlayerCurTime);
        }
    }

    public void Exit(EntityParent entity, params object[] args)
    {
        PlayerEntity player = (PlayerEntity)entity;
        var collider = player.Transform.GetComponent<UnityEngine.CapsuleCollider>();
        if (collider != null)
        {
            collider.enabled = true;
        }
    }

    /// <summary>
    /// This must run on every Enter. The fields belong to the shared state object and would
    /// otherwise keep the previous run's progress and rotations.
    /// </summary>
    public void ResetAdjustPlayer(PlayerEntity entity)
    {
        m_adjustPlayerCurTime = 0;
        m_adjustStartRotation = entity.Transform.rotation;
        var euler = entity.Transform.rotation.eulerAngles;
        m_adjustTargetRotation = UnityEngine.Quaternion.Euler(0f, euler.y, euler.z);
        m_adjustStartRotation4Model = entity.Model.transform.rotation;
        m_adjustTargetRotation4Model = UnityEngine.Quaternion.Euler(0f, euler.y, euler.z);
    }
}

/// <summary>
/// Enter calls Align2Camera only for players. Exit casts without a check and clears both rotation
/// inputs.
/// </summary>
public class StateAlignPlayer2Camera : IEntityState
{
    public StateAlignPlayer2Camera()
    {
    }

    public void Enter(EntityParent entity, params object[] args)
    {
        entity.CurrentMotionState = "AlignPlayer2Camera";
        if (entity is PlayerEntity)
        {
            PlayerEntity player = (PlayerEntity)entity;

            player.Align2Camera();
        }
    }

    public void Exit(EntityParent entity, params object[] args)
    {
        PlayerEntity player = (PlayerEntity)entity;
        player.SetLocalRotationHorizontalInput(0.0f);
        player.SetLocalRotationVerticalInput(0.0f);
    }

    public void Process(EntityParent entity, params object[] args)
    {
    }
}

/// <summary>
/// 自动移动到月台
/// </summary>
class StateAutoMoveToEntrance : IEntityState
{
    /// <summary>
    /// Transform of the entrance being approached. Null means no target, and AutoMoveToPlayer then
    /// falls back to ADJUSTPLAYER.
    /// </summary>
    private UnityEngine.Transform m_autoMoveToTargetPlayer;
    // In the ocean the swim ends within reach of the entrance's collider, whose hit opens it.
    private float m_autoMoveStopDistance = 1.5f;

    UnityEngine.Vector3 curDirection;
    /// <summary>
    /// Id of the repeating obstacle-check timer. Zero means none is registered, which lets
    /// AutoMoveToPlayer create it only once.
    /// </summary>
    uint m_checkObstacleTimer;
    UnityEngine.Vector3 raycastScale = new UnityEngine.Vector3(0, 2, 3);
    System.Collections.Generic.List<UnityEngine.Vector3> paths;
    bool isPathing = false;
    UnityEngine.Vector3 target;
    /// <summary>
    /// Heading that the obstacle timer writes and each frame steers toward in the ocean.
    /// </summary>
    private float originY;

    public StateAutoMoveToEntrance()
    {
    }

    public void Enter(EntityParent entity, params object[] args)
    {
        if (entity is MyselfEntity)
        {
            MyselfEntity MySelfPlayer = (MyselfEntity)entity;
            MySelfPlayer.NeedToMove = true;

            if (TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
            {
                MySelfPlayer.NavAgent.speed = MySelfPlayer.Speed;
            }
        }

        entity.CurrentMotionState = "AutoMoveToEntrance";

        OceanCameraController origCamCtr = OceanCameraController.GetInstance();
        PlayerEntity player = (PlayerEntity)entity;

        if (!player.IsDriveState)
        {
            //陆上游吧判定
            if (TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
            {
                player.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Run, true);
            }
            else
            {
                player.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Swimming, true);
            }

            if (origCamCtr != null)
            {
                origCamCtr.ChangeMotionState(CameraStates.WatchMyselfEntity, entity);
            }
        }
        else
        {
            if (origCamCtr != null)
            {
                origCamCtr.ChangeMotionState(CameraStates.Drive);
            }
        }

        // args[0] must be a Transform. If it is null, Enter stops here, and the next Process
        // switches to ADJUSTPLAYER.
        m_autoMoveToTargetPlayer = (UnityEngine.Transform)args[0];

        if (m_autoMoveToTargetPlayer == null) return;

        // The destination is captured once. Later arrival checks use this copy even if the
        // entrance moves.
        target = m_autoMoveToTargetPlayer.position;

        //陆上游吧关闭航迹相关逻辑
        if (TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
        {
            // On land, the stop distance is 4 instead of the ocean value.
            m_autoMoveStopDistance = 4;

            // CanMovePosition may rewrite target through ref, and the agent heads to that
            // position. If it fails, no path is set and only an error is logged.
            bool res = NavMeshCheck.CanMovePosition(m_autoMoveToTargetPlayer.position, ref target);
            if (res)
                player.NavAgent.SetDestination(target);
            else
                UnityEngine.Debug.LogError("无法到达路径点 :" + m_autoMoveToTargetPlayer.position);
        }
    }

    public void Exit(EntityParent entity, params object[] args)
    {
        // Removing the timer here stops obstacle checks when the state is left early, for example
        // by re-entering with a new target.
        if (this.m_checkObstacleTimer != 0)
        {
            Core.TimerHeap.DelTimer(m_checkObstacleTimer);
            m_checkObstacleTimer = 0;
        }
        this.m_autoMoveToTargetPlayer = null;

        if (entity is MyselfEntity)
        {
            MyselfEntity MySelfPlayer = (MyselfEntity)entity;
            MySelfPlayer.NeedToMove = false;
            MySelfPlayer.MoveDirection = UnityEngine.Vector3.zero;


        }

        //陆上游吧判定
        if (TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
        {
            PlayerEntity player = (PlayerEntity)entity;
            if (player.NavAgent.enabled)
            {
                player.NavAgent.ResetPath();
                player.NavAgent.velocity = UnityEngine.Vector3.zero;
            }
        }
    }

    public void Process(EntityParent entity, params object[] args)
    {
        MyselfEntity me = (MyselfEntity)entity;
        AutoMoveToPlayer(me);
    }

    /// <summary>
    /// Called every frame by Process, so the casts there require a MyselfEntity owner.
    /// </summary>
    public void AutoMoveToPlayer(MyselfEntity en)
    {
        if (m_autoMoveToTargetPlayer == null)
        {
            en.ChangeMotionState("ADJUSTPLAYER");
            return;
        }

        //使用目标位置
        UnityEngine.Vector3 direction = target - en.CharacterCtrl.transform.position;

        // Arrival is judged by straight-line distance from the CharacterController to the captured
        // target. For example, with the ocean value, 1.4 units away counts as arrived.
        if (direction.magnitude > m_autoMoveStopDistance)
        {
            //陆上游吧判定
            if (TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
            {
                //鱼的奔跑动画
                if (en.IsFish)
                {
                    // On land, a fish only plays its running animation, and a driver only steps
                    // the vehicle. In both cases, and otherwise, the NavMeshAgent destination set
                    // in Enter does the moving.
                    en.PlayFishAnimation("Running");
                    return;
                }

                //处于驾驶状态
                if (en.IsDriveState)
                {
                    en.OnDriveRoadMove();
                    en.VehicleControl.PlayAnimtion(VehicleAnimType.Swimming);

                    return;
                }
            }
            else
            {
                if (m_checkObstacleTimer == 0)
                {
                    // The callback recomputes the direction from the entrance's live position. It
                    // then lets ObstacleCheck bend curDirection away from hits on the three
                    // layers, and the frames between callbacks reuse that result.
                    m_checkObstacleTimer = Core.TimerHeap.AddTimer(0, 1000, () =>
                    {
                        //物体碰撞检测
                        var lFish = Common.Utils.GetLayerByName(LayerEnum.Fish);
                        var lDefalut = Common.Utils.GetLayerByName(LayerEnum.Default);
                        var lFar = Common.Utils.GetLayerByName(LayerEnum.OceanFar);

                        // Each layer index becomes one bit of the raycast mask. For example,
                        // layers 0 and 9 give (1 << 0) | (1 << 9) = 513.
                        int finallayer = (1 << lDefalut) | (1 << lFar) | (1 << lFish);

                        direction = m_autoMoveToTargetPlayer.position - en.CharacterCtrl.transform.position;
                        curDirection = direction.normalized;
                        ObstacleCheck.AvoidObstacles(en.Transform, ref curDirection, raycastScale, finallayer);
                    });
                }



                curDirection.Normalize();
                var quaternion = UnityEngine.Quaternion.LookRotation(curDirection);
                var eulerAngles = quaternion.eulerAngles;
                // eulerAngles reports pitch from 0 to 360. Folding it to a signed angle lets the
                // clamp work: 300 becomes -60 and stays -60, while 290 becomes -70 and is clamped
                // to -60.
                eulerAngles.x = eulerAngles.x >= 180 ? eulerAngles.x - 360 : eulerAngles.x;
                eulerAngles.x = UnityEngine.Mathf.Clamp(eulerAngles.x, -60, 60);
                // Zeroing roll and clamping pitch keep the swimmer from banking or diving steeper
                // than 60 degrees.
                eulerAngles.z = 0;
                quaternion = UnityEngine.Quaternion.Euler(eulerAngles);
                // Body and model turn together at a rate of 2 times deltaTime. The move below
                // follows curDirection, not the smoothed facing.
                en.Transform.rotation = UnityEngine.Quaternion.Slerp(en.Transform.rotation, quaternion, 2 * UnityEngine.Time.deltaTime);
                en.Model.transform.rotation = UnityEngine.Quaternion.Slerp(en.Model.transform.rotation, quaternion, 2 * UnityEngine.Time.deltaTime);
                en.CharacterCtrl.Move(curDirection * en.Speed * UnityEngine.Time.deltaTime);
            }
        }
        else//到达门口
        {
            //陆上游吧判定
            if (TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
            {
                en.NavAgent.ResetPath();
                en.NavAgent.velocity = UnityEngine.Vector3.zero;
                // Only land scenes raise this event, with the entrance Transform as its argument.
                Core.EventDispatcher.TriggerEvent("PlayerMoveEntranceFinish", m_autoMoveToTargetPlayer);
            }

            Core.TimerHeap.DelTimer(m_checkObstacleTimer);
            // Clearing the target makes any further Process call fall back to ADJUSTPLAYER, the
            // same as in Enter's null case.
            m_autoMoveToTargetPlayer = null;

            // Drivers return to Drive. Others go to ADJUSTPLAYER, which ChangeStatus accepts
            // because the current state is AutoMoveToEntrance.
            if (en.IsDriveState)
            {
                en.ChangeMotionState("Drive");
            }
            else
            {
                en.ChangeMotionState("ADJUSTPLAYER");
            }
        }
    }
}
