/*
 * Drives a player character through hunting, free swimming, driving, hot-air-balloon path flight
 * and following a remote player's target position, and keeps its model and camera-relative
 * rotation in step. Hunting runs as a chain of motion states: StartHunting shows the sprint effect
 * and enters "Hunting". HuntingMove steers and accelerates toward m_foodEntity until the
 * configured distance, then HuntingAutoMove closes in and eats. StopHunting brakes over several
 * frames before switching to "Transform". These steps share Speed and m_curHuntingDirection, which
 * an obstacle-check timer callback also rewrites. Balloon flight needs __HotAirBallonPart to set
 * the path and its length before the per-frame balloon movers read them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Core;
using PathCreation;
using Newtonsoft.Json;

namespace Entity
{
    /// <summary>
    /// 角色
    /// </summary>
    public class PlayerEntity : EntityParent
    {
        #region 角色
        /// <summary>
        /// Effect asset names, shared with subclasses, used to look up player transform and trail
        /// effects.
        /// </summary>
        protected static string PlayerEffectABname = "effect_player";
        protected static string FishToPlayerEffectAssetName = "bianshen_01";
        protected static string PlayerToFishEffecetAssetName = "bianshen";
        protected static string PlayerToDriveEffectAssetName = "qianting_bianshen";
        protected static string PlayerFootTrailEffectAssetName = "tuowei_foot";
        protected static string PlayerHandTrailEffectAssetName = "tuowei_hand";
        #endregion

        private static string SceneEffectAssetName = "effect_scene";

        /// <summary>
        /// Key into OceanEffectManager.EffectAbDic and the effect name for the hunting sprint
        /// effect shown by ShowHuntingSprint.
        /// </summary>
        private static string SprintEffectName = "sprint";

        /// <summary>
        /// Key and effect name for the wall-collision feedback effect used by
        /// ShowCrashObstructWallEff.
        /// </summary>
        private static string ObstructEffName = "pingzhang_feedback";

        public PlayerEntity()
        {
            // FlySpeed is the distance per second the local balloon advances along its path in
            // __HotAirBalloonMove, so 5 means about 5 units each second.
            RotatingSpeed = 35f;
            FlySpeed = 5f;
            m_stopSmoothTime = 1f;
            m_recoverEnAngleTime = 1f;
            // The initial x of this position is MaxVerticalAngle, so 60. __HotAirBallonPart
            // overwrites the whole vector from the scene before balloon flight uses it.
            m_HotAirPostion = new Vector3(MaxVerticalAngle, -47.8f, 110f);
        }

        /// <summary>
        /// Cap for Speed during both hunting phases. Speed rises by a fixed acceleration each frame
        /// and stops rising once it reaches this value, so it can end up slightly above the cap by
        /// one frame's increment.
        /// </summary>
        public float HuntingMaxSpeed { get; set; }

        /// <summary>
        /// Config of the creature the player turns into. StopHunting and the transformed-state
        /// speed code divide its speed fields by 1000 to get units per second.
        /// </summary>
        public OceanCreatureBean TargetCreatureConfig { get; set; }
        /// <summary>
        /// Config of the vehicle being driven. A null value makes both vehicle-type checks return
        /// false, so none of the balloon or off-road behaviour runs.
        /// </summary>
        public VehicleBaseBean TargetVehicleConfig { get; set; }

        #region 生物对象属性
        /// <summary>
        /// 追逐者对象
        /// </summary>
        public GameObject m_originGo;

        public GameObject OriginGo
        {
            get
            {
                return m_originGo;
            }
        }

        /// <summary>
        /// 模型Root
        /// </summary>
        private GameObject m_model;

        /// <summary>
        /// 模型Root
        /// </summary>
        public GameObject Model
        {
            get
            {
                return m_model;
            }
            set
            {
                m_model = value;
            }
        }


        /// <summary>
        /// 生物配置Bean
        /// </summary>
        protected RoleBaseBean m_configBean;

        public RoleBaseBean ConfigBean
        {
            get
            {
                return m_configBean;
            }
            set
            {
                m_configBean = value;
            }
        }

        #endregion

        /// <summary>
        /// 鱼模型对象
        /// </summary>
        public GameObject m_fishGo;

        public GameObject FishGo
        {
            get
            {
                return m_fishGo;
            }
        }

        /// <summary>
        /// 载具对象
        /// </summary>
        public GameObject m_vehicleGo;
        public GameObject VehicleGo
        {
            get { return m_vehicleGo;}
        }

        public VehicleControl m_vehicleControl;
        public VehicleControl VehicleControl
        {
            get { return m_vehicleControl;}
        }


        /// <summary>
        /// 食物Entity 
        /// </summary>
        private FishEntity m_foodEntity;

        public FishEntity FoodEntity
        {
            get
            {
                return m_foodEntity;
            }
            set
            {
                m_foodEntity = value;
            }
        }

        /// <summary>
        /// 角色碰撞控制器
        /// </summary>
        private CharacterController m_characterCtrl;

        public CharacterController CharacterCtrl
        {
            get
            {
                return m_characterCtrl;
            }
            set
            {
                m_characterCtrl = value;
            }
        }

        private bool m_isTransformState;
        public bool IsTransformState
        {
            get
            {
                return m_isTransformState;
            }
            set
            {
                m_isTransformState = value;
            }
        }

        private bool m_isDriveState;
        public bool IsDriveState
        {
            get
            {
                return m_isDriveState;
            }
            set
            {
                m_isDriveState = value;
            }
        }

        /// <summary>
        /// The base implementation does nothing and never invokes the callback. A caller waiting on
        /// the callback only proceeds when a subclass overrides this.
        /// </summary>
        public virtual void Player2Fish(Action callback)
        {

        }

        public virtual void Fish2Player(Action callback)
        {

        }

        public virtual void PlayerStartDrive(Action callback)
        {

        }

        //取消骑乘
        public virtual void PlayerCancleDrive(Action callback)
        {
        }

        //租赁骑乘结束
        public virtual void PlayerRentDriveOver(Action callback)
        {

        }

        /// <summary>
        /// The base version ignores needChange and returns the entity's own GameObject.
        /// </summary>
        public virtual GameObject GetTargetShowFish(bool needChange)
        {
            return GameObject;
        }

        /// <summary>
        /// Distance already covered along vertexPath by the balloon movers. Setting it to 0
        /// restarts the loop, and the remote-player mover also treats 0 as not yet placed on the
        /// path.
        /// </summary>
        public float distanceTravelled
        {
            get { return m_DistanceTravelled; }
            set { m_DistanceTravelled = value; }
        }

        public VertexPath vertexPath
        {
            get { return m_VertexPath; }
            set { m_VertexPath = value; }
        }

        /// <summary>
        /// Total length of vertexPath, cached by __HotAirBallonPart. The balloon movers compare it
        /// with distanceTravelled to detect the end of a loop.
        /// </summary>
        public float pathSumLen
        {
            get { return m_PatSumLen; }
            set { m_PatSumLen = value; }
        }

        public Vector3 HotAirPostion
        {
            get { return m_HotAirPostion; }
            set { m_HotAirPostion = value; }
        }

        /// <summary>
        /// 热气球逻辑，渲染自己
        /// </summary>
        /// <param name="target"></param>
        /// <param name="player"></param>
        public void __HotAirBallonPart(Transform target, Transform player)
        {
            // The setup only applies while the current vehicle config passes the balloon check, so
            // no other vehicle gets its path or position changed here.
            if (!IsDeviceHotAirBallon())
                return;

            GameObject targhov008_03 = target.Find("hov008_02").gameObject;
            if (targhov008_03 != null)
                targhov008_03.SetActive(false);

            // The nav agent is turned off so it does not push the transform while the balloon
            // position is set directly from the path each frame.
            if (NavAgent.enabled)
                NavAgent.enabled = false;

            // The route comes from vehicle-school row 8. Its RouteID selects the path from
            // OceanWorldManager, and the path's length becomes pathSumLen for the end-of-loop
            // test.
            VehicleSchoolBean uavehicleconfig = ExcelParser.DataMgrBase<VehicleSchoolMgr>.instance.GetDataById(8);
            string uavehicleroute = uavehicleconfig.RouteID;
            m_VertexPath = OceanWorldManager.GetInstance().GetPath(uavehicleconfig.RouteID);
            m_PatSumLen = m_VertexPath.length;
            // A scene object named HotAirPos must exist here, because its position is read
            // directly from the result of the lookup.
            m_HotAirPostion = GameObject.Find("HotAirPos").transform.position;
            m_HotAirPostion.y = -46.6f;
            // Clearing the finish latch lets __HotAirBalloonMove advance along the path again
            // after an earlier loop ended.
            m_HotAirMoveFinish = false;

            //修改头部和相机位置
            player.localScale = Vector3.one;
            // The passed player transform gets a unit scale and a fixed local offset inside its
            // parent.
            player.localPosition = new Vector3(-0.5f, 0.5f, 0);
        }

        /// <summary> 
        /// 租赁结束才可以出发
        /// </summary>
        private void __SetSomeVehicleState()
        { 
            {
                // The timer id is captured by the callback below so the callback can delete its
                // own timer after it fires.
                uint timerId = 0;
                GameObject targetVehicle = null; GameObject targetTitle = null;

                if (targetVehicle == null)
                {
                    List<VehicleEntity> vehicleEntityList = CreatureEntityManager.GetInstance().VehicleEnityList;
                    // Every vehicle entity is scanned, and a later match replaces an earlier one,
                    // so the last entity whose config ID equals TargetVehicleConfig.ID wins. Its
                    // title object is looked up under SceneRoot by the vehicle's name.
                    for (int i = 0; i < vehicleEntityList.Count; i++)
                    {
                        if (vehicleEntityList[i].vehicleBeanConfig.ID == TargetVehicleConfig.ID)
                        {
                            targetVehicle = vehicleEntityList[i].GameObject;
                            string name = vehicleEntityList[i].vehicleBeanConfig.VehicleName;
                            targetTitle = GameObject.Find("SceneRoot/" + name);
                        }
                    }
                }

                // Both objects stay visible unless a title object was found. When one was found,
                // both are hidden and the timer shows them again.
                if(targetTitle != null)
                {
                    targetVehicle.SetActive(false);
                    targetTitle.SetActive(false);

                    timerId = TimerHeap.AddTimer(5000, 0, () =>
                    {
                        targetVehicle.SetActive(true);
                        targetTitle.SetActive(true);
                        // The callback removes its own timer after restoring visibility, so the
                        // restore happens once.
                        TimerHeap.DelTimer(timerId);
                    });
                }
            }
        }

        /// <summary>
        /// The sprint effect is shown before the state change, so the Hunting state starts with the
        /// effect already attached to this entity.
        /// </summary>
        public override void StartHunting(FishEntity en)
        {
            ShowHuntingSprint(this);
            ChangeMotionState("Hunting", en);
        }

        #region 向后兼容，保证模型代码不变
        /// <summary>
        /// Shared steering direction for both hunting phases. The move code writes it toward the
        /// food each frame, and the obstacle timer callback may bend it, so it is renormalized
        /// before use.
        /// </summary>
        protected Vector3 m_curHuntingDirection;
        /// <summary>
        /// Acceleration in speed units per second squared. The approach phase uses 10, and the auto
        /// phase and braking use 15.
        /// </summary>
        const float m_huntingAcc = 10;
        const float m_autoHuntingAcc = 15;

        /// <summary>
        /// Per-frame approach toward the food. It hands over to HuntingAutoMove once the gap drops
        /// below the threshold from global config row 11007 (Value1). Otherwise it turns smoothly
        /// toward the food and moves the character controller, accelerating until HuntingMaxSpeed.
        /// </summary>
        public override void HuntingMove(Vector3 raycastScale)
        {
            Vector3 targetDir = m_foodEntity.Transform.position - Transform.position;
            var distanceConfig = ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.GetDataById(11007);
            // The switch returns at once, so no rotation or movement is applied on the frame the
            // state changes.
            if (targetDir.magnitude < distanceConfig.Value1)
            {
                ChangeMotionState("HuntingAuto");
                return;
            }

            targetDir.Normalize();
            m_curHuntingDirection = targetDir;

            // This only creates the obstacle timer the first time. Later frames reuse the existing
            // timer, which keeps adjusting m_curHuntingDirection.
            __CheckObstacleForHuntingMove(raycastScale);

            m_curHuntingDirection.Normalize();
            Quaternion targetRotation = Quaternion.LookRotation(m_curHuntingDirection);
            var rotateEuler = targetRotation.eulerAngles;
            // eulerAngles.x is in [0,360), so it is mapped into a signed pitch before clamping.
            // For example 350 becomes -10 and stays, 300 becomes -60, and 80 is clamped to 60.
            rotateEuler.x = rotateEuler.x >= 180 ? rotateEuler.x - 360 : rotateEuler.x;
            rotateEuler.x = Mathf.Clamp(rotateEuler.x, -MaxVerticalAngle, MaxVerticalAngle);
            rotateEuler.z = 0;
            targetRotation = Quaternion.Euler(rotateEuler);
            // A factor of 3 times deltaTime makes the turn a smooth blend rather than a snap.
            // HuntingAutoMove uses 4 for a quicker turn at close range.
            Transform.rotation = Quaternion.Slerp(Transform.rotation, targetRotation, 3 * Time.deltaTime);

            if (Speed < HuntingMaxSpeed)
                Speed += m_huntingAcc * Time.deltaTime;
            // Movement follows the steering direction rather than the facing, so the body can lag
            // behind the actual path while it rotates.
            CharacterCtrl.Move((m_curHuntingDirection * Speed) * Time.deltaTime);
        }

        /// <summary>
        /// Final chase phase. It accelerates faster than HuntingMove and ignores the config
        /// threshold: it keeps steering until within 1 unit, then stops hunting and records the
        /// food as eaten.
        /// </summary>
        public override void HuntingAutoMove(Vector3 raycastScale)
        {
            if (Speed < HuntingMaxSpeed)
                Speed += m_autoHuntingAcc * Time.deltaTime;

            Vector3 targetDir = m_foodEntity.Transform.position - Transform.position;

            // Within 3 units, collisions between the player layer and the fish layer are switched
            // off so the controller can reach the food instead of being blocked by it.
            if (targetDir.magnitude < 3f)
            {
                UnityEngine.Physics.IgnoreLayerCollision(Common.Utils.GetLayerByName(LayerEnum.MySelf), Common.Utils.GetLayerByName(LayerEnum.Fish), true);
            }

            // At or beyond 1 unit it keeps steering. Closer than that counts as reaching the food.
            // For example, a gap of 0.8 takes the eat branch.
            if (targetDir.magnitude >= 1f)
            {
                targetDir.Normalize();
                m_curHuntingDirection = targetDir;

                __CheckObstacleForHuntingMove(raycastScale);

                m_curHuntingDirection.Normalize();
                Quaternion targetRotation = Quaternion.LookRotation(m_curHuntingDirection);
                var rotateEuler = targetRotation.eulerAngles;
                rotateEuler.x = rotateEuler.x >= 180 ? rotateEuler.x - 360 : rotateEuler.x;
                rotateEuler.x = Mathf.Clamp(rotateEuler.x, -MaxVerticalAngle, MaxVerticalAngle);
                rotateEuler.z = 0;
                targetRotation = Quaternion.Euler(rotateEuler);
                Transform.rotation = Quaternion.Slerp(Transform.rotation, targetRotation, 4 * Time.deltaTime);

                CharacterCtrl.Move((m_curHuntingDirection * Speed) * Time.deltaTime);
            }
            else
            {
                // StopHunting(true) runs one braking step here. Later frames are expected to keep
                // calling it until braking completes.
                StopHunting(true);
                Debug.Log("吃食物" + m_foodEntity.GameObject.name);
                // The cast needs the food entity to be a FishFlockEntity; any other FishEntity
                // type throws InvalidCastException here.
                CreatureEntityManager.GetInstance().AddEatenFish((FishFlockEntity)m_foodEntity);

                //如果碰撞到鱼生物层 取消碰撞检测
                UnityEngine.Physics.IgnoreLayerCollision(Common.Utils.GetLayerByName(LayerEnum.MySelf), Common.Utils.GetLayerByName(LayerEnum.Fish), false);

            }
        }

        /// <summary>
        /// Registers one repeating timer whose callback runs ObstacleCheck.AvoidObstacles on the
        /// shared hunting direction. A nonzero m_checkObstacleTimer stops a second timer from being
        /// added.
        /// </summary>
        private void __CheckObstacleForHuntingMove(Vector3 raycastScale)
        {
            if (m_checkObstacleTimer == 0)
            {
                m_checkObstacleTimer = TimerHeap.AddTimer(0, 1000, () =>
                    {
                        // The callback runs outside the move methods, so it normalizes the shared
                        // direction before the obstacle check reads it.
                        m_curHuntingDirection.Normalize();
                       
                        var layerMask = Common.Utils.GetLayerByName(LayerEnum.Fish);
                        var layerMask2 = Common.Utils.GetLayerByName(LayerEnum.Default);
                        var layerMask3 = Common.Utils.GetLayerByName(LayerEnum.OceanFar);
                        // All three layer indices are shifted into a bit mask here. Change all three
                        // together if the meaning of the helper's return value changes.
                        var layerMaskAll = (1 << layerMask2) | (1 << layerMask3) | (1 << layerMask);

                        // The raycast scale captured here is the one from the first call, because
                        // later calls do not re-register the callback.
                        ObstacleCheck.AvoidObstacles(Transform, ref m_curHuntingDirection, raycastScale, layerMaskAll);
                    });
            }
        }


        /// <summary>
        /// One braking step per call. It keeps moving forward at the current Speed while reducing
        /// Speed and levelling roll. Once Speed is at or below DivingSpeed/1000 and roll is small,
        /// it snaps roll to 0, switches to "Transform" and hides the sprint effect.
        /// </summary>
        public override void StopHunting(bool force)
        {
            // Config speeds are divided by 1000. For example, DivingSpeed 2000 gives a floor of 2
            // units per second.
            float smoothSpeed = TargetCreatureConfig.DivingSpeed;
            float realBrakingSpeed = smoothSpeed / 1000f;
            CharacterCtrl.Move(Transform.forward * Speed * Time.deltaTime);
            Vector3 eulerAngle = Transform.rotation.eulerAngles;

            // The z read from eulerAngles lies in [0,360), so only a roll from 0 up to 0.5 degrees
            // counts as levelled.
            if (Speed > realBrakingSpeed || eulerAngle.z > 0.5f)
            {
                // Deceleration uses m_autoHuntingAcc (15 per second). At 60 frames per second,
                // Speed 5 drops about 0.25 each frame until the floor clamps it.
                Speed -= m_autoHuntingAcc * Time.deltaTime;
                if (Speed < realBrakingSpeed)
                {
                    Speed = realBrakingSpeed;
                }
                var rotateEuler = eulerAngle;
                rotateEuler.x = rotateEuler.x >= 180 ? rotateEuler.x - 360 : rotateEuler.x;
                rotateEuler.x = Mathf.Clamp(rotateEuler.x, -MaxVerticalAngle, MaxVerticalAngle);
                rotateEuler.z = 0;
                var targetRotation = Quaternion.Euler(rotateEuler);
                Transform.rotation = Quaternion.Slerp(Transform.rotation, targetRotation, 4 * Time.deltaTime);
            }
            else
            {
                // The floor speed is kept as the cruising speed for the state that follows
                // hunting.
                Speed = realBrakingSpeed;
                eulerAngle.z = 0;
                Transform.rotation = Quaternion.Euler(eulerAngle);
                Debug.LogError("捕食结束：" + Transform.rotation.eulerAngles);
                ChangeMotionState("Transform");
                HideHuntingSprint();
            }
        }

        #endregion

        #region 人物载具系列变身系列方法
   
        /// <summary>
        /// Must be called before the entity is attached to another transform, because
        /// CancelAccompany restores exactly these values.
        /// </summary>
        public virtual void SaveTransformBeforeAccompany()
        {
            m_accompanyPosition = Transform.position;
            m_accompanyRotation = Transform.rotation;
        }

        public virtual void CancelAccompany()
        {
            Transform.parent = null;
            // After unparenting, local and world space coincide, so the saved world rotation can
            // be assigned to localRotation.
            Transform.position = m_accompanyPosition;
            Transform.localRotation = m_accompanyRotation;

            // The float animation is played on return so the entity does not keep the pose it had
            // while attached.
            this.MecanimBehaviour.PlayAnimation(global::MecanimBehaviour.AnimationKey.Float, true, 1f, false);
        }

        /// <summary>
        /// Per-frame movement in the swimming state. The local player either follows the balloon
        /// path or moves by its own facing. A remote player eases toward its target position, with
        /// speed chosen by transform, fish, balloon or drive state. On reaching the target it
        /// switches to FLOAT.
        /// </summary>
        public virtual void MoveForFSMForSwimming(EntityParent entity)
        {
            var moveDirection = Vector3.zero;

            if (entity is MyselfEntity)
            {
                var stateEntity = (MyselfEntity)entity;
                // A local player that is not asked to move still goes through the balloon mover,
                // which returns at once unless the balloon check passes.
                if (stateEntity.NeedToMove == false)
                {
                    __HotAirBalloonMove(stateEntity);
                    return;
                }
                if (IsDeviceHotAirBallon())
                {
                    __HotAirBalloonMove(stateEntity);
                    return;
                }

                __Move4MyselfEntity(stateEntity);
            }

            // Both type checks run independently. Only one can match unless a type derives from
            // both.
            if (entity is GamePlayerEntity)
            {
                var stateEntity = (GamePlayerEntity)entity;
                var targetPos = stateEntity.NeedToMoveTargetPosition;
                var pos = stateEntity.Transform.position;
                var distanceDir = targetPos - pos;
                var tempDir = distanceDir.normalized;
                var direction = tempDir;
                moveDirection = direction;

                // A remote entity faces the direction it was told to move, not the direction to
                // the target, so its facing matches the heading it was given.
                stateEntity.Transform.forward = stateEntity.NeedToMoveDirection;
                // The speed checks are tried in this order and the first match wins. For example,
                // an entity that is both transformed and driving uses DivingSpeed/1000.
                float moveSpeedRatio = stateEntity.Speed;
                if (stateEntity.IsTransformState)
                {
                    moveSpeedRatio = stateEntity.TargetCreatureConfig.DivingSpeed / 1000f;
                }
                else if (stateEntity.isFish)
                {
                    moveSpeedRatio = stateEntity.TargetCreatureConfig.DivingSpeed / 1000f;
                    stateEntity.PlayFishAnimation("Running");
                }
                else if (stateEntity.IsDeviceHotAirBallon())
                {
                    moveSpeedRatio = stateEntity.FlySpeed;
                }
                else if (stateEntity.IsDriveState)
                {
                    // The drive speed adds the vehicle bonus to this entity's own swimming speed.
                    // For example, 2000 plus 500 divided by 1000 gives 2.5.
                    moveSpeedRatio = ((float)ConfigBean.SwimmingSpeed + TargetVehicleConfig.Speedup) / 1000f;
                    stateEntity.VehicleControl.PlayAnimtion(VehicleAnimType.Swimming);
                }

                // Lerping from p to p plus a unit direction with t = speed times deltaTime moves
                // speed times deltaTime units each frame while t is at most 1. It is a straight
                // step, not an easing.
                stateEntity.Transform.position = Vector3.Lerp(stateEntity.Transform.position, stateEntity.Transform.position + tempDir, moveSpeedRatio * Time.deltaTime);

                if (stateEntity.IsDeviceHotAirBallon())
                {
                    //防止热气球翻转
                    var vehicleRot = stateEntity.Transform.localRotation;
                    var eulerAngle = vehicleRot.eulerAngles;
                    eulerAngle.z = 0f;
                    eulerAngle.x = 0f;
                    vehicleRot = Quaternion.Euler(eulerAngle);
                    stateEntity.Transform.localRotation = vehicleRot;
                }

                {
                    var distanceWithNoY = distanceDir.normalized;
                    var distance = distanceDir.magnitude;

                    // On land, a driven non-balloon vehicle pitches with the change in height
                    // between frames. originY uses 0 to mean not yet recorded, and the same field
                    // is shared with OnDriveRoadMove.
                    if (CustomScenesManager.GetInstance().IsOnLandScene() && stateEntity.IsDriveState && !stateEntity.IsDeviceHotAirBallon())  //陆海转换载具需要的缓动动画
                    {
                        if (this.originY == 0)
                        {
                            this.originY = stateEntity.Transform.position.y;
                        }

                        // A positive value means the entity went down since the last frame. A drop
                        // of 0.05 targets 9 degrees of pitch about x.
                        var distanceY = this.originY - stateEntity.Transform.position.y;
                        this.originY = stateEntity.Transform.position.y;
                        // When hasMove is set, the height record is reset and the vehicle pitch is
                        // cleared, so a jump in position does not turn into a large tilt.
                        if (stateEntity.hasMove)
                        {
                            this.originY = 0;
                            stateEntity.VehicleGo.transform.localRotation = Quaternion.identity;
                            stateEntity.hasMove = false;
                        }
                        else
                        {
                            Quaternion toRotation = Quaternion.Euler(Vector3.right * distanceY * 180);
                            stateEntity.VehicleGo.transform.localRotation = Quaternion.Slerp(stateEntity.VehicleGo.transform.localRotation, toRotation, 6 * Time.deltaTime);
                        }
                    }

                    // Within 0.2 units of the target, x and z rotation are cleared so the entity
                    // rests upright, and the state changes to FLOAT.
                    if (distance <= 0.2f)
                    {
                        //防止热气球翻转
                        var vehicleRot = stateEntity.Transform.localRotation;
                        var eulerAngle = vehicleRot.eulerAngles;
                        eulerAngle.z = 0f;
                        eulerAngle.x = 0f;
                        vehicleRot = Quaternion.Euler(eulerAngle);
                        stateEntity.Transform.localRotation = vehicleRot;

                        stateEntity.ChangeMotionState("FLOAT");
                    }
                }
            }
        }

        /// <summary>
        /// Per-frame movement in the fast-move state. The local player steers by input and moves
        /// along its facing. A remote player moves along its given direction until it passes the
        /// target, then settles and switches to FLOAT.
        /// </summary>
        public virtual void MoveForFSM(EntityParent entity)
        {
            var moveDirection = Vector3.zero;

            if (entity is MyselfEntity)
            {
                var stateEntity = (MyselfEntity)entity;

                // Input is remapped onto rotation axes: forward or back (z) becomes negated pitch
                // about x, and left or right (x) becomes yaw about y. For example, input (1,0,1)
                // gives rotation (-1,1,0).
                if (stateEntity.MoveDirection != Vector3.zero)
                {
                    if (Mathf.Abs(stateEntity.MoveDirection.z) > 0)
                    {
                        moveDirection.x = -stateEntity.MoveDirection.z;
                    }
                    if (Mathf.Abs(stateEntity.MoveDirection.x) > 0)
                    {
                        moveDirection.y = stateEntity.MoveDirection.x;
                    }
                    __Rotate(stateEntity, moveDirection);
                }
                // In transform state the local player moves at QuickDivingSpeed/1000 rather than
                // Speed. Remote players in the same state use DivingSpeed/1000.
                float speed = stateEntity.Speed;
                if (stateEntity.IsTransformState)
                {
                    speed = stateEntity.TargetCreatureConfig.QuickDivingSpeed / 1000f;
                }
                stateEntity.CharacterCtrl.Move((stateEntity.Transform.forward * speed) * Time.deltaTime);
            }
            if (entity is GamePlayerEntity)
            {
                var stateEntity = (GamePlayerEntity)entity;

                var distanceDir = stateEntity.NeedToMoveTargetPosition - stateEntity.Transform.position;
                var direction = distanceDir.normalized;
                moveDirection = direction;

                stateEntity.Transform.forward = stateEntity.NeedToMoveDirection;
                float speed = stateEntity.Speed;
                if (stateEntity.IsTransformState)
                {
                    speed = stateEntity.TargetCreatureConfig.DivingSpeed / 1000f;
                }

                // Movement goes through the character controller, so collisions can stop the
                // remote entity short of the target.
                stateEntity.CharacterCtrl.Move((stateEntity.NeedToMoveDirection * speed) * Time.deltaTime);

                var dirToTargetPos = stateEntity.NeedToMoveTargetPosition - stateEntity.Transform.position;

                var dirToTargetDir = dirToTargetPos.normalized;



                // A negative dot product means the target now lies behind the movement direction,
                // so the entity has passed it and stops.
                if (Vector3.Dot(dirToTargetDir, stateEntity.NeedToMoveDirection) < 0)
                {
                    // An explicit stop rotation wins when one was sent. A zero vector counts as
                    // none, and then only x and z are cleared.
                    if (stateEntity.NeedToStopEulerAngle != default(Vector3))
                    {
                        stateEntity.Transform.localRotation = Quaternion.Euler(stateEntity.NeedToStopEulerAngle);
                    }
                    else
                    {
                        //防止角度不归零
                        var vehicleRot = stateEntity.Transform.localRotation;
                        var eulerAngle = vehicleRot.eulerAngles;
                        eulerAngle.z = 0f;
                        eulerAngle.x = 0f;
                        vehicleRot = Quaternion.Euler(eulerAngle);
                        stateEntity.Transform.localRotation = vehicleRot;
                    }

                    stateEntity.ChangeMotionState("FLOAT");
                }
            }
        }

        /// <summary>
        /// The animation follows the y component of direction: positive plays BackSpeed, negative
        /// plays RunBackSpeed, and zero plays Swimming. Nothing plays unless the entity is driving.
        /// </summary>
        private void __ChangeVehicleAnim(MyselfEntity en, Vector3 direction)
        {
            if (!en.IsDriveState)
            {
                return;
            }

            VehicleAnimType type = VehicleAnimType.Swimming;
            if (direction.y != 0)
            {
                type = direction.y > 0 ? VehicleAnimType.BackSpeed : VehicleAnimType.RunBackSpeed;
            }
            m_vehicleControl.PlayAnimtion(type);
        }

        /// <summary>
        /// Applies direction, as degrees per second scaled by RotateSeed, in the entity's local
        /// frame. It then clamps pitch to plus or minus MaxVerticalAngle and clears roll so the
        /// body never banks.
        /// </summary>
        private void __Rotate(EntityParent en, Vector3 direction)
        {
            Vector3 euler = direction * en.RotateSeed * Time.deltaTime;
            Quaternion targetRotation = en.Transform.rotation * Quaternion.Euler(euler);
            euler = targetRotation.eulerAngles;

            // Same signed-pitch mapping as in hunting. A pitch that reaches 305 after rotating
            // becomes -55 and is kept.
            euler.x = euler.x >= 180 ? euler.x - 360 : euler.x;
            euler.x = Mathf.Clamp(euler.x, -MaxVerticalAngle, MaxVerticalAngle);
            euler.z = 0;
            en.Transform.rotation = Quaternion.Euler(euler);
        }

        #endregion

        #region 打钩特效
        /// <summary>
        /// Sprint effect instance currently shown, or null once it has been recycled.
        /// </summary>
        protected GameObject m_sprintEffectGo;

        /// <summary>
        /// Reuses the current effect if there is one, otherwise fetches one from
        /// OceanEffectManager. It then parents the effect at the origin of en. When en's fish model
        /// has a BoxCollider, the effect and every child are scaled by the box depth, so a box 2
        /// deep gives scale 2.
        /// </summary>
        protected void ShowHuntingSprint(PlayerEntity en)
        {
            if (m_sprintEffectGo == null)
            {
                OceanEffectManager effectMgr = OceanEffectManager.GetInstance();
                m_sprintEffectGo = effectMgr.GetEffect(effectMgr.EffectAbDic[SprintEffectName], SprintEffectName);
            }
            m_sprintEffectGo.SetActive(true);

            if (m_sprintEffectGo != null)
            {
                BoxCollider box = en.FishGo.GetComponent<BoxCollider>();
                if (box != null)
                {
                    m_sprintEffectGo.transform.parent = en.Transform;
                    m_sprintEffectGo.transform.localPosition = Vector3.zero;
                    m_sprintEffectGo.transform.localRotation = Quaternion.identity;
                    Transform[] trans = m_sprintEffectGo.transform.GetComponentsInChildren<Transform>();
                    for (int i = 0; i < trans.Length; i++)
                    {
                        // GetComponentsInChildren includes the root transform, so the root is
                        // scaled along with every child.
                        trans[i].localScale = Vector3.one * box.size.z;
                    }
                }
                else
                {
                    m_sprintEffectGo.transform.parent = en.Transform;
                    m_sprintEffectGo.transform.localPosition = Vector3.zero;
                    m_sprintEffectGo.transform.localRotation = Quaternion.identity;
                    m_sprintEffectGo.transform.localScale = Vector3.one;
                }
            }
        }

        /// <summary>
        /// Clears the field after recycling, so the next ShowHuntingSprint fetches a new instance
        /// instead of touching one the manager has taken back.
        /// </summary>
        public void HideHuntingSprint()
        {
            if (m_sprintEffectGo != null)
            {
                m_sprintEffectGo.SetActive(false);
                OceanEffectManager effectMgr = OceanEffectManager.GetInstance();
                effectMgr.RecycleEffect(m_sprintEffectGo);
                m_sprintEffectGo = null;
            }
        }
        #endregion

        #region 撞墙反馈

        /// <summary>
        /// Wall-feedback effect instance, kept between shows and cleared when recycled.
        /// </summary>
        protected GameObject m_obstructEffGo;

        /// <summary>
        /// Repeated calls reuse the same instance and only move it, so only one feedback effect is
        /// visible at a time.
        /// </summary>
        protected void ShowCrashObstructWallEff(Vector3 pos)
        {
            if (m_obstructEffGo == null)
            {
                OceanEffectManager effectMgr = OceanEffectManager.GetInstance();
                m_obstructEffGo = effectMgr.GetEffect(effectMgr.EffectAbDic[ObstructEffName], ObstructEffName);
            }
            m_obstructEffGo.SetActive(true);

            m_obstructEffGo.transform.position = pos;
        }

        protected void HideCrashObstructWallEff()
        {
            if (m_obstructEffGo != null)
            {
                m_obstructEffGo.SetActive(false);
                OceanEffectManager effectMgr = OceanEffectManager.GetInstance();
                effectMgr.RecycleEffect(m_obstructEffGo);
                m_obstructEffGo = null;
            }
        }

        #endregion

        /// <summary>
        /// Id of the hunting obstacle timer. Zero means none has been registered, and nothing shown
        /// here resets it.
        /// </summary>
        protected uint m_checkObstacleTimer;

        #region 视角调整相关

        /// <summary>
        /// World pose saved by SaveTransformBeforeAccompany and restored by CancelAccompany.
        /// </summary>
        protected Vector3 m_accompanyPosition;
        protected Quaternion m_accompanyRotation;

        protected float RotatingSpeed;

        /// <summary>
        /// Camera-relative rotation input scaled by mouse sensitivity. __Move4MyselfEntity reads it
        /// every frame, so each value keeps applying until the setters replace it.
        /// </summary>
        protected float _localRotationXinput;
        protected float _localRotationYinput;

        /// <summary>
        /// Limit in degrees for pitch above or below the horizon, used by every clamp in this
        /// class.
        /// </summary>
        public const float MaxVerticalAngle = 60;

        protected float FlySpeed;

        protected const uint Transform2FishDuration = 2800;
        protected const uint Transform2DriveDuration = 1800;
        protected const uint Transform2PlayerDuration = 1500;

        protected uint m_transformTimer;

        protected float m_stopSmoothTime;

        protected float m_recoverEnAngleTime;



        protected Vector3 FlyTranformPosition;
        protected Quaternion FlyTranformRotation;


        /// <summary>
        /// Creates the Model child only once and aligns it with the entity transform at identity.
        /// Later calls leave an existing root alone.
        /// </summary>
        protected void __CreateModelRoot()
        {
            if (Model == null)
            {
                Model = new GameObject("Model");
                Model.transform.parent = Transform;
                Model.transform.localPosition = Vector3.zero;
                Model.transform.localEulerAngles = Vector3.zero;
                Model.transform.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// Sets the entity's pitch from the camera's rotation, tilted by the angle of the camera
        /// offset. The offset is the drive distance when driving, the creature's camera depth when
        /// playing as a fish, and the normal distance otherwise.
        /// </summary>
        public void Align2Camera()
        {
            var controller = OceanCameraController.GetInstance();
            var offSet = controller.NormalDistance;

            if (IsDriveState)
            {
                offSet = controller.DriveDistance;
            }
            else
            {
                // This branch casts this to MyselfEntity, so any other subclass that reaches it
                // while not driving throws InvalidCastException.
                if (((MyselfEntity)this).IsFish)
                {
                    offSet.z = TargetCreatureConfig.Camera;
                }
                else
                {
                    offSet = controller.NormalDistance;
                }

            }


            // The angle comes from the ratio of height to depth of the offset. For example, y 3
            // and z -5 give atan(0.6), about 31 degrees.
            float needAngle = Mathf.Atan(Mathf.Abs(offSet.y / offSet.z)) * 180 / 3.1415926f;
            Vector3 euler = controller.transform.rotation.eulerAngles;
            euler.x -= needAngle;
            Transform.rotation = Quaternion.Euler(euler);
            // The model root copies the final rotation, so Model must already exist, for example
            // through __CreateModelRoot.
            m_model.transform.rotation = Transform.rotation;
        }

        /// <summary>
        /// 热气球移动
        /// </summary>
        /// <param name="en"></param>
        private void __HotAirBalloonMove(MyselfEntity en)
        {
            // Advances the local player along the balloon path by FlySpeed each second. When less
            // than 0.5 of the path remains, it resets the distance, latches m_HotAirMoveFinish and
            // schedules the finish event once.
            if (!IsDeviceHotAirBallon())
                return;

            // For example, a path of 100 with 99.6 travelled leaves 0.4, which ends the loop.
            if (pathSumLen - distanceTravelled <= 0.5)
            {
                Debug.Log("热气球环绕结束：" + m_HotAirMoveFinish);
                distanceTravelled = 0;
                if (m_HotAirMoveFinish == false)
                {
                    Debug.Log("热气球环绕结束");
                    m_HotAirMoveFinish = true;
                    __WaitToFinishAround();
                }
                return;
            }

            // After the latch is set, the balloon stays where it is until __HotAirBallonPart
            // clears the latch.
            if (m_HotAirMoveFinish)
                return;

            m_HotAirMoveFinish = false;
            distanceTravelled += en.FlySpeed * Time.deltaTime;
            en.Transform.position = en.vertexPath.GetPointAtDistance(en.distanceTravelled, EndOfPathInstruction.Loop);
            // Only yaw from the path's rotation is kept, so the balloon never tilts or rolls along
            // the curve.
            Vector3 v3 = vertexPath.GetRotationAtDistance(en.distanceTravelled, EndOfPathInstruction.Loop).eulerAngles;
            v3.z = v3.x = 0;
            en.Transform.rotation = Quaternion.Euler(v3);
        }

        /// <summary>
        /// The FinishSkyAround event fires once, after a 1500 delay passed to the timer. Nothing
        /// here cancels it.
        /// </summary>
        private void __WaitToFinishAround()
        {
            TimerHeap.AddTimer(1500, 0, () =>
            {
                EventDispatcher.TriggerEvent("OceanEventsType.FinishSkyAround");
            });
        }

        /// <summary>
        /// 热气球移动
        /// </summary>
        /// <param name="en"></param>
        private void __OthersHotAirBalloonMove(GamePlayerEntity en)
        {
            // A zero path length means no path was set up, so no position is taken from the path.
            if (!IsDeviceHotAirBallon() || pathSumLen == 0)
                return;

            // A remote balloon with no progress is first placed at the path point closest to its
            // target. The closest time (0 to 1) times the length gives the distance; for example,
            // 0.25 on a path of 80 gives 20.
            if (distanceTravelled == 0)
            {
                var closestCWTime = en.vertexPath.GetClosestTimeOnPath(en.NeedToMoveTargetPosition);
                distanceTravelled = closestCWTime * pathSumLen;
            }

            // Remote balloons stop only after passing the end by 0.5, unlike the local mover,
            // which stops 0.5 before it.
            if (pathSumLen - distanceTravelled <= -0.5)
            {
                distanceTravelled = 0;
                m_HotAirMoveFinish = true;
                return;
            }

            if (m_HotAirMoveFinish)
                return;

            m_HotAirMoveFinish = false;
            distanceTravelled += en.FlySpeed * Time.deltaTime;
            en.Transform.position = en.vertexPath.GetPointAtDistance(en.distanceTravelled, EndOfPathInstruction.Loop);
            Vector3 v3 = vertexPath.GetRotationAtDistance(en.distanceTravelled, EndOfPathInstruction.Loop).eulerAngles;
            v3.z = v3.x = 0;
            en.Transform.rotation = Quaternion.Euler(v3);
        }

        /// <summary>
        /// Per-frame free movement for the local player. It picks the speed, moves along the facing
        /// (kept flat on land while the nav agent is active), and syncs the model. It then applies
        /// yaw and pitch input, zeroing pitch input that would pass a limit that depends on the
        /// camera-to-player angle.
        /// </summary>
        protected void __Move4MyselfEntity(MyselfEntity en)
        {
            OceanCameraController cameraController = OceanCameraController.GetInstance();

            // A plain or driving player uses Speed. Only transform state switches to
            // QuickDivingSpeed/1000.
            float speed = en.Speed;
            //计算玩家的速度
            if (en.IsTransformState)
            {
                speed = en.TargetCreatureConfig.QuickDivingSpeed / 1000f;
                if (en.IsFish)
                {
                    en.PlayFishAnimation("Running");
                }
            }
            else if (CustomScenesManager.GetInstance().IsOnLandScene() && en.IsDriveState)
            {
                en.VehicleControl.PlayAnimtion(VehicleAnimType.Swimming);
            }

            var tempDir = en.Transform.forward;

            if (CustomScenesManager.GetInstance().IsOnLandScene())
            {
                //陆地场景固定y轴 不移动
                if (en.NavAgent.enabled)
                {
                    tempDir.y = 0;
                }

                // On land, driving also runs the off-road tilt, which only acts when the off-road
                // vehicle check passes.
                if (en.IsDriveState)
                {
                    OnDriveRoadMove();
                }

            }

            var offset = tempDir * speed;
            en.CharacterCtrl.Move(offset * Time.deltaTime);


            // The model is synced before this frame's input rotation, so it trails the entity
            // rotation by one frame of input.
            m_model.transform.rotation = en.Transform.rotation;

            var offSet = cameraController.NormalDistance;
            if (IsDriveState)
            {
                offSet = cameraController.DriveDistance;
            }
            else
            {
                if (((MyselfEntity)this).IsFish)
                {
                    offSet.z = TargetCreatureConfig.Camera;
                }
                else
                {
                    offSet = cameraController.NormalDistance;
                }
            }
            var cameraAndPlayerAngle = cameraController.GetCameraAndPlayerAngle(offSet);

            // Yaw is applied about world up, so turning stays level whatever the current pitch.
            var h = _localRotationYinput;
            en.Transform.Rotate(Vector3.up * h, Space.World);    // rotate to face input direction relative to camera  

            if (Mathf.Abs(_localRotationXinput) > 0)
            {
                // An eulerAngles.x above 180 means the entity is pitched up, so the upper limit
                // applies. With a camera angle of 10 the limit is 280.5: from 282, an input of -3
                // would reach 279, so the input is zeroed.
                if (en.Transform.eulerAngles.x > 180)
                {
                    var maxAngle = 270.5f + cameraAndPlayerAngle;
                    if (en.Transform.eulerAngles.x + _localRotationXinput < maxAngle && _localRotationXinput <= 0)
                    {
                        _localRotationXinput = 0;
                    }
                }
                else
                {
                    // When pitched down with a camera angle of 10, the limit is 79.5: from 75, an
                    // input of 6 would reach 81, so it is zeroed. Input that moves back toward
                    // level is never blocked.
                    var maxAngle = 89.5f - cameraAndPlayerAngle;
                    if (en.Transform.eulerAngles.x + _localRotationXinput > maxAngle && _localRotationXinput >= 0)
                    {
                        _localRotationXinput = 0;
                    }
                }

                var v = _localRotationXinput;
                en.Transform.Rotate(Vector3.right * v, Space.Self);       // rotate to face input direction relative to camera
            }
        }

        /// <summary>
        /// Stores pitch input already multiplied by the camera controller's Y sensitivity. It takes
        /// effect on the next movement frame.
        /// </summary>
        public void SetLocalRotationVerticalInput(float rotation)
        {
            _localRotationXinput = rotation * OceanCameraController.GetInstance().MouseYSensitivity;
        }

        public void SetLocalRotationHorizontalInput(float rotation)
        {
            _localRotationYinput = rotation * OceanCameraController.GetInstance().MouseXSensitivity;
        }

        /// <summary>
        /// True only when a vehicle config is set and its ID equals the fixed value compared here.
        /// The balloon movement and setup paths are gated on this result.
        /// </summary>
        public bool IsDeviceHotAirBallon()
        {
            bool b = false;
            if (TargetVehicleConfig != null && TargetVehicleConfig.ID == 20000008)
                b = true;

            return b;
        }

        /// <summary>
        /// True only when a vehicle config is set and its ID equals this second fixed value.
        /// OnDriveRoadMove acts only when it is true.
        /// </summary>
        public bool IsDeviceOffRoad()
        {
            bool b = false;
            if (TargetVehicleConfig != null && TargetVehicleConfig.ID == 20000007)
                b = true;

            return b;
        }

        /// <summary>
        /// Tilts the vehicle model about x in proportion to the change in height since the last
        /// call, 180 degrees per unit, eased toward the target each frame.
        /// </summary>
        public void OnDriveRoadMove()
        {
            if (!IsDeviceOffRoad())
                return;

            // Zero means no height recorded yet, so the first call tilts toward 0 instead of
            // reacting to a stale height.
            if (originY == 0)
            {
                originY = Transform.position.y;
            }

            var distanceY = originY - Transform.position.y;
            originY = Transform.position.y;
            Quaternion toRotation = Quaternion.Euler(Vector3.right * distanceY * 180);
            VehicleGo.transform.localRotation = Quaternion.Slerp(VehicleGo.transform.localRotation, toRotation, 6 * Time.deltaTime);
        }

        /// <summary>
        /// Plays a fish clip only when an Animation exists, the scene is a land scene and the
        /// creature's Animal_type is not 3. The same clip is not restarted on repeated calls.
        /// </summary>
        public void PlayFishAnimation(string clip)
        {
            if (m_fishAni == null || !CustomScenesManager.GetInstance().IsOnLandScene() || TargetCreatureConfig.Animal_type == 3)
                return;

            // Calling with the clip already playing does nothing, so per-frame callers do not
            // restart it. CleanFishAniClip clears the record so the next call plays again.
            if (clip == m_fishAniClip && m_fishAniClip != null)
                return;

            m_fishAniClip = clip;
            m_fishAni.Play(clip);
        }

        public void CleanFishAniClip()
        {
            m_fishAniClip = null;
        }
        #endregion

        /// <summary>
        /// 鱼Ani对象 
        /// </summary>
        public Animation m_fishAni;

        /// <summary>
        /// Name of the last clip started by PlayFishAnimation, or null when the next call must
        /// play.
        /// </summary>
        private string m_fishAniClip;

        /// <summary>
        /// Latch for the end of a balloon loop. Once set, the movers stop advancing until something
        /// clears it.
        /// </summary>
        public bool m_HotAirMoveFinish;

        /// <summary>
        /// Nav agent of this entity. The balloon setup turns it off, and on land a flat movement
        /// direction is used while it is enabled.
        /// </summary>
        public UnityEngine.AI.NavMeshAgent NavAgent;

        private float m_DistanceTravelled;
        private VertexPath m_VertexPath;
        private float m_PatSumLen;
        private Vector3 m_HotAirPostion;

        /// <summary>
        /// Height from the previous frame, used for vehicle tilt by both OnDriveRoadMove and the
        /// land-drive branch of MoveForFSMForSwimming. Zero means unset.
        /// </summary>
        private float originY;


    }
}
