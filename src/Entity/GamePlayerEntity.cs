/*
 * Builds and drives the scene object for another player. The record comes from OceanProxy by
 * serverId. CreateModel loads the avatar and, depending on that record, may also load a fish or
 * vehicle form. Player2Fish, Fish2Player, PlayerStartDrive and PlayerCancleDrive each play an
 * effect and use the single timer id m_transformTimer, so starting a new swap cancels the pending
 * completion of an earlier one. These methods read m_originGo, so they depend on CreateModel's
 * load having finished. SetMoveTarget, SetPlayerStop and TransPlayer feed movement, and
 * IsNearMyselfPlayer and IsInView test distance to the local player and camera visibility.
 */
using System;
using Common;
using UnityEngine;
using UnityEngine.AI;
using proxy;
using Core;
using ResourceLoader;
using DG.Tweening;

namespace Entity
{
	public class GamePlayerEntity : PlayerEntity
	{
        #region 声明
        /// <summary>
        /// 需要移动的目标位置
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Vector3 m_needToMoveTargetPosition;

        /// <summary>
        /// 需要移动的方向
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Vector3 m_needToMoveDirection;

        /// <summary>
        /// 需要停止的Enlber
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Vector3 m_needToStopEulerAngle;

		/// <summary>
		/// 是否初始化完成
		/// </summary>
		protected bool isInitEntityFinish;
        
        /// <summary>
        /// Vertical local offset of the avatar under the root. It is used at creation and again
        /// when the avatar is re-parented after driving, so both placements match. With the root at
        /// y=5, the avatar sits at y=4.1.
        /// </summary>
        private float m_offsetY = -0.9f;

        /// <summary>
        /// Set true once the fish form is shown, either in Player2Fish's timer or in
        /// __CreateFishModel. Set false in Fish2Player's timer after the avatar is shown again.
        /// </summary>
        public bool isFish;

        /// <summary>
        /// Written only by TransPlayer in land scenes: it becomes true while driving and is reset
        /// to false on the next land teleport when not driving.
        /// </summary>
        public bool hasMove;
		#endregion

		#region 构造函数
		/// <summary>
		/// Does no setup; the scene objects are built only by CreateModel.
		/// </summary>
		public GamePlayerEntity()
		{
		}
        #endregion

        #region 属性
        /// <summary>
        /// 需要移动的目标位置
        /// </summary>
        public Vector3 NeedToMoveTargetPosition
        {
            get
            {
                return this.m_needToMoveTargetPosition;
            }
            set
            {
                this.m_needToMoveTargetPosition = value;
            }
        }

        /// <summary>
        /// 需要移动的方向
        /// </summary>
        public Vector3 NeedToMoveDirection
        {
            get
            {
                return this.m_needToMoveDirection;
            }
            set
            {
                this.m_needToMoveDirection = value;
            }
        }

        /// <summary>
        /// 需要停止的Enlber
        /// </summary>
        public Vector3 NeedToStopEulerAngle
        {
            get
            {
                return this.m_needToStopEulerAngle;
            }
            set
            {
                this.m_needToStopEulerAngle = value;
            }
        }

		/// <summary>
		/// 当前玩家实体创建是否已经完成
		/// </summary>
		public bool IsInitEntityFinish
		{
			get
			{
				return this.isInitEntityFinish;
			}
			set
			{
				this.isInitEntityFinish = value;
			}
		}
		#endregion

		#region 方法

		/// <summary>
		/// The model loads asynchronously, so GameObject, Transform and m_originGo are unset until
		/// __CreateModel's load callback runs.
		/// </summary>
		public override void CreateModel()
		{
            this.__CreateModel();
		}

		/// <summary>
		/// Returns immediately; callback runs only after the fish asset loads and the
		/// Transform2FishDuration timer fires.
		/// </summary>
		public override void Player2Fish(Action callback)
		{
			this.__Player2FishAsync(callback);
		}

        private void __Player2FishAsync(Action callback)
        {
            // The record must exist; if GetPlayerById returns null, reading Fish throws.
            var playerData = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<proxy.OceanProxy>().GetPlayerById(this.serverId);
            // Kept on the entity because Fish2Player later reads Animal_type from it to decide
            // whether to restore the saved transform.
            TargetCreatureConfig = OceanCreatureMgr.instance.GetDataById(playerData.Fish);
            if (TargetCreatureConfig == null)
            {
                LoggerHelper.Error("其他玩家变身鱼配置不存在：" + playerData.Fish, true);
                return;
            }

            string prefabName = Utils.GetAssetName(TargetCreatureConfig.Model, AssetSuffixEnum.prefab);
            var abname = OceanCreatureMgr.instance.GetDataById(TargetCreatureConfig.ID).ModelAbname;
            var resMrg = TSingleton<ResourceManagerNew>.GetInstance();
            resMrg.LoadAssetAsync<GameObject>(prefabName, abname, (prefab) =>
            {
                // For Animal_type 3, position and rotation are saved here and restored in
                // Fish2Player's timer, and the NavAgent stays off meanwhile.
                if (TargetCreatureConfig.Animal_type == 3)
                {
                    // 飞行类鱼暂时取消导航组件
                    FlyTranformPosition = Transform.position;
                    FlyTranformRotation = Transform.rotation;
                    if (NavAgent != null)
                    {
                        NavAgent.enabled = false;
                    }
                }
                var instance = GameObject.Instantiate(prefab);
                instance.transform.SetParent(Transform);
                // Island_transform from the creature config sets how high the fish sits above the
                // entity root.
                instance.transform.localPosition = new Vector3(0f, TargetCreatureConfig.Island_transform, 0f);
                instance.transform.localRotation = Quaternion.identity;
                // Expects the prefab's first child to carry the Animation; GetChild(0) throws if
                // the prefab has no children.
                this.m_fishAni = instance.transform.GetChild(0).GetComponent<Animation>();
                this.m_fishGo = instance;
                // Fish and avatar are both hidden while the effect plays; only the fish is shown
                // when the timer fires, and the avatar stays hidden.
                this.m_fishGo.SetActive(false);
                this.m_originGo.SetActive(false);
                // 特效
                var effectManager = Core.TSingleton<OceanEffectManager>.GetInstance();
                var effectKeyPath = PlayerEntity.PlayerToFishEffecetAssetName;
                var abName = effectManager.EffectAbDic[effectKeyPath];
                GameObject effect = Core.TSingleton<OceanEffectManager>.GetInstance().GetEffect (abName, effectKeyPath);
                if (effect != null) {
                    effect.transform.parent = this.Transform;
                    effect.transform.localPosition = Vector3.zero;
                    effect.transform.localScale = Vector3.one;
                    effect.transform.localRotation = Quaternion.identity;
                    effect.SetActive(true);
                }
                // 特效时长定时器
                if (this.m_transformTimer != 0 )
                {
                    Core.TimerHeap.DelTimer(this.m_transformTimer);
                    this.m_transformTimer = 0;
                }
                // The returned id is kept so that Fish2Player, PlayerCancleDrive or a new swap can
                // cancel this completion.
                this.m_transformTimer = Core.TimerHeap.AddTimer(Transform2FishDuration, 0, delegate()
                {
                    // 显示大鱼
                    if (m_fishGo != null)
                    {
                        m_fishGo.SetActive(true);
                    }
                    // 切换动画
                    isFish = true;
                    // isFish is set before playing the clip, then the caller's callback runs last,
                    // after the fish is visible.
                    this.PlayFishAnimation("Idle");
                    Debug.Log("当前用户状态:"+OceanCameraController.GetInstance().CurrentMotionState);

                    if (callback != null)
                    {
                        callback();
                    }
                });
            });
        }

		/// <summary>
		/// The base call runs first; the vehicle load and the swap effect then proceed
		/// asynchronously in PlayerStartDriveAsync.
		/// </summary>
		public override void PlayerStartDrive(Action callback)
		{
            base.PlayerStartDrive(callback);
            this.PlayerStartDriveAsync(callback);
		}

        /// <summary>
        /// Works in two phases. Immediately it clears IsDriveState, plays the effect, cancels any
        /// pending swap and hides the vehicle and avatar. After Transform2PlayerDuration it
        /// recycles the effect, destroys the vehicle and reshows the avatar at the root.
        /// </summary>
        public override void PlayerCancleDrive(Action callback)
        {
            base.PlayerCancleDrive(callback);
            this.IsDriveState = false;
            // 特效
            var instance = Core.TSingleton<OceanEffectManager>.GetInstance();
            var effectKeyPath = PlayerEntity.FishToPlayerEffectAssetName;
            var abName = instance.EffectAbDic[effectKeyPath];
            GameObject effect = Core.TSingleton<OceanEffectManager>.GetInstance().GetEffect (abName, effectKeyPath);
            if (effect != null) {
                effect.transform.parent = this.Transform;
                effect.transform.localPosition = Vector3.zero;
                effect.transform.localScale = Vector3.one;
                effect.transform.localRotation = Quaternion.identity;
                effect.SetActive(true);
            }
            // 特效时长定时器
            if (this.m_transformTimer != 0 )
            {
                Core.TimerHeap.DelTimer(this.m_transformTimer);
                this.m_transformTimer = 0;
            }

            // 恢复渲染组件
            CapsuleCollider coll = this.m_originGo.GetComponent<CapsuleCollider>();
            if (coll != null)
            {
                coll.enabled = false;
            }
            if (this.m_vehicleGo != null)
            {
                this.m_vehicleGo.SetActive(false);
            }

            // The avatar stays hidden until the timer, so only the effect is visible during the
            // transition.
            this.m_originGo.SetActive(false);

            this.m_transformTimer = Core.TimerHeap.AddTimer(Transform2PlayerDuration, 0, delegate()
            {
                // 销毁特效
                TSingleton<OceanEffectManager>.GetInstance().RecycleEffect(effect);
                // 销毁载具
                if (this.m_vehicleGo != null)
                {
                    GameObject.Destroy(this.m_vehicleGo);
                }

                // 显示玩家
                if (this.m_originGo != null)
                {
                    this.m_originGo.SetActive(true);
                    // While driving, the avatar was parented to a vehicle seat, so it is moved
                    // back under the entity root before the vehicle is destroyed with it.
                    this.m_originGo.transform.SetParent(this.Transform);
                    this.m_originGo.transform.localRotation = Quaternion.identity;
                    this.m_originGo.transform.position = Vector3.zero;
                    // This local offset overrides the world position set just above. With the root
                    // at (10,2,3), the avatar ends at (10,1.1,3).
                    this.m_originGo.transform.localPosition = new Vector3(0f, m_offsetY, 0f);
                }
                // For the hot air balloon, the vehicle config is cleared once the player is back
                // on foot.
                if (IsDeviceHotAirBallon())
                {
                    TargetVehicleConfig = null;
                }
                if(this.MecanimBehaviour != null)
                {
                    this.MecanimBehaviour.PlayAnimation (MecanimBehaviour.AnimationKey.Float);
                }
                // The callback runs last, after the avatar is restored and the Float animation is
                // requested.
                if (callback != null)
                {
                    callback();
                }
            });
        }

        /// <summary>
        /// IsDriveState is set before the config lookup, so it is already true even when the lookup
        /// fails and the method returns early.
        /// </summary>
        private void PlayerStartDriveAsync(Action callback)
        {
            this.IsDriveState = true;
            var playerData = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<proxy.OceanProxy>().GetPlayerById(this.serverId);
            TargetVehicleConfig = VehicleBaseMgr.instance.GetDataById(playerData.Mount.Mountid);
            if (TargetVehicleConfig == null)
            {
                LoggerHelper.Error("其他玩家载具配置不存在：" + playerData.Fish, true);
                return;
            }

            string prefabName = Utils.GetAssetName(TargetVehicleConfig.Model, AssetSuffixEnum.prefab);
            var abname = TargetVehicleConfig.ModelAbname;
            var resMrg = TSingleton<ResourceManagerNew>.GetInstance();
            resMrg.LoadAssetAsync<GameObject>(prefabName, abname, (prefab) =>
            {
                var instance = GameObject.Instantiate(prefab);
                instance.transform.SetParent(Transform);
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localRotation = Quaternion.identity;
                this.m_vehicleGo = instance;
                // 载具的动画切换挂载
                this.m_vehicleControl = this.m_vehicleGo.AddComponent<VehicleControl>();
                // Vehicle and avatar are both hidden until the timer; during
                // Transform2DriveDuration only the effect is seen.
                this.m_vehicleGo.SetActive(false);
                this.m_originGo.SetActive(false);

                // 特效
                var effectManager = Core.TSingleton<OceanEffectManager>.GetInstance();
                var effectKeyPath = PlayerEntity.PlayerToDriveEffectAssetName;
                var abName = effectManager.EffectAbDic[effectKeyPath];
                GameObject effect = Core.TSingleton<OceanEffectManager>.GetInstance().GetEffect (abName, effectKeyPath);
                if (effect != null) {
                    effect.transform.parent = this.Transform;
                    effect.transform.localPosition = Vector3.zero;
                    effect.transform.localScale = Vector3.one;
                    effect.transform.localRotation = Quaternion.identity;
                    effect.SetActive(true);
                }
                // 特效时长定时器
                if (this.m_transformTimer != 0 )
                {
                    Core.TimerHeap.DelTimer(this.m_transformTimer);
                    this.m_transformTimer = 0;
                }
                // Cancelled by a later swap, so an interrupted drive start never seats the avatar
                // or calls back.
                this.m_transformTimer = Core.TimerHeap.AddTimer(Transform2DriveDuration, 0, delegate()
                {
                    // 销毁特效
                    TSingleton<OceanEffectManager>.GetInstance().RecycleEffect(effect);

                    // 显示载具
                    if (this.m_vehicleGo != null)
                    {
                        // The vehicle is activated before the seat lookup because
                        // GetComponentsInChildren<Transform>() skips inactive objects by default.
                        this.m_vehicleGo.SetActive(true);
                    }
                    if (this.m_originGo != null && this.m_vehicleGo != null)
                    {
                        this.m_originGo.SetActive(true);
                        // Seat 1 is looked up by this player's sex. If no seat is found the result
                        // is null, and SetParent(null) makes the avatar a scene root object.
                        Transform seatTransform = this.GetSeatTrans(m_vehicleGo, 1, this.Sex);
                        this.m_originGo.transform.SetParent(seatTransform);
                        this.m_originGo.transform.localPosition = Vector3.zero;
                        __HotAirBallonPart(m_vehicleGo.transform,m_originGo.transform);
                    }
                    if (this.m_vehicleControl != null)
                    {
                        this.m_vehicleControl.PlayAnimtion(VehicleAnimType.Idle);
                    }

                    // The off-road vehicle is lowered by 0.85 below the entity root after seating.
                    if (IsDeviceOffRoad())
                    {
                        m_vehicleGo.transform.localPosition = new Vector3(0, -0.85f, 0f);
                    }

                    if (callback != null)
                    {
                        callback();
                    }
                });
            });
        }

        /// <summary>
        /// Returns null and logs when seatNum exceeds the config's Passenger count. A single-seat
        /// vehicle uses "ride_" plus the SexEnum name; otherwise "ride_00" plus the number, so seat
        /// 2 gives "ride_002" and seat 12 gives "ride_0012". The search covers the active
        /// descendants of the entity root, and the first name match wins.
        /// </summary>
        public Transform GetSeatTrans(GameObject vehicleGo, int seatNum, SexEnum sex)
        {
            if (seatNum > this.TargetVehicleConfig.Passenger)
            {
                Debug.LogError("载具只能坐"+this.TargetVehicleConfig.Passenger+"|"+seatNum);
                return null;
            }

            string seatName = string.Empty;
            if (this.TargetVehicleConfig.Passenger == 1)
            {
                seatName = "ride_" + sex.ToString();
            }
            else
            {
                seatName = "ride_00" + seatNum;
            }
            Transform[] transArr = this.Transform.GetComponentsInChildren<Transform>();
            foreach (var trans in transArr)
            {
                if (trans.name == seatName)
                {
                    return trans;
                }
            }
            Debug.LogError("未找到改挂点:" + seatName);
            return null;
        }

        /// <summary>
        /// Fetches four trail effects, two from the foot asset and two from the hand asset, and
        /// attaches each to the matching foot or hand bone of m_originGo, which must already exist.
        /// </summary>
        private void GenerateTrailEffect()
        {
            var instance = Core.TSingleton<OceanEffectManager>.GetInstance();
            var footTrailEffect_L = Core.TSingleton<OceanEffectManager>.GetInstance().GetEffect (instance.EffectAbDic[PlayerEntity.PlayerFootTrailEffectAssetName], PlayerEntity.PlayerFootTrailEffectAssetName);
            var footTrailEffect_R = Core.TSingleton<OceanEffectManager>.GetInstance().GetEffect (instance.EffectAbDic[PlayerEntity.PlayerFootTrailEffectAssetName], PlayerEntity.PlayerFootTrailEffectAssetName);
            var handTrailEffect_L = Core.TSingleton<OceanEffectManager>.GetInstance().GetEffect (instance.EffectAbDic[PlayerEntity.PlayerHandTrailEffectAssetName], PlayerEntity.PlayerHandTrailEffectAssetName);
            var handTrailEffect_R = Core.TSingleton<OceanEffectManager>.GetInstance().GetEffect (instance.EffectAbDic[PlayerEntity.PlayerHandTrailEffectAssetName], PlayerEntity.PlayerHandTrailEffectAssetName);

            var footTrans_L = AvatarBone.GetBone(m_originGo, DummyPoint.Trail_L_Foot);
            var footTrans_R = AvatarBone.GetBone(m_originGo, DummyPoint.Trail_R_Foot);
            var handTrans_L = AvatarBone.GetBone(m_originGo, DummyPoint.Trail_L_Hand);
            var handTrans_R = AvatarBone.GetBone(m_originGo, DummyPoint.Trail_R_Hand);
            this.SetEffectParent(footTrailEffect_L, footTrans_L);
            this.SetEffectParent(footTrailEffect_R, footTrans_R);
            this.SetEffectParent(handTrailEffect_L, handTrans_L);
            this.SetEffectParent(handTrailEffect_R, handTrans_R);
        }

        /// <summary>
        /// A null effect is skipped. Local position and scale are reset, but rotation keeps
        /// whatever the effect had.
        /// </summary>
        private void SetEffectParent(GameObject effect, Transform parentTrans)
        {
            if (effect != null)
            {
                effect.transform.parent = parentTrans;
                effect.transform.localPosition = Vector3.zero;
                effect.transform.localScale = Vector3.one;
                effect.SetActive(true);
            }
        }

        /// <summary>
        /// Unlike Player2Fish this runs at once. m_fishGo is hidden only if it already exists.
        /// </summary>
        public override void Fish2Player(Action callback)
        {
            // 销毁变身
            // 播放特效
            var instance2 = Core.TSingleton<OceanEffectManager>.GetInstance();
            var abName = instance2.EffectAbDic[PlayerEntity.FishToPlayerEffectAssetName];
            var effectKeyPath = PlayerEntity.FishToPlayerEffectAssetName;
            GameObject effect = Core.TSingleton<OceanEffectManager>.GetInstance().GetEffect (abName, effectKeyPath);
            if (effect != null) {
                effect.transform.parent = this.Transform;
                effect.transform.localPosition = Vector3.zero;
                effect.transform.localScale = Vector3.one;
                effect.transform.localRotation = Quaternion.identity;
                effect.SetActive(true);
            }
            // 特效时长定时器
            if (this.m_transformTimer != 0 )
            {
                Core.TimerHeap.DelTimer(this.m_transformTimer);
                this.m_transformTimer = 0;
            }

            // 恢复渲染组件
            CapsuleCollider coll = this.m_originGo.GetComponent<CapsuleCollider>();
            if (coll != null)
            {
                coll.enabled = false;
            }
            if (m_fishGo != null)
            {
                m_fishGo.SetActive(false);
            }

            // A later swap cancels this timer. In that case the fish is not destroyed here and the
            // callback is never called.
            this.m_transformTimer = Core.TimerHeap.AddTimer(Transform2PlayerDuration, 0, delegate()
            {
                // 销毁变身对象:异步创建无法提前销毁
                if (this.m_fishGo != null)
                {
                    GameObject.Destroy(this.m_fishGo);
                }

                // 显示玩家
                if (this.m_originGo == null)
                {
                    // If the avatar is gone, the method returns before isFish is reset, before
                    // clip cleanup and before the callback.
                    return;
                }

                this.m_originGo.SetActive(true);
                isFish = false;
                this.CleanFishAniClip();

                // The callback runs before a flying fish's saved transform is restored, so it
                // still sees the position reached while in fish form.
                if (callback != null)
                {
                    callback();
                }
                // 飞行类鱼恢复导航组件
                if (TargetCreatureConfig.Animal_type == 3)
                {
                    Transform.position = FlyTranformPosition;
                    Transform.rotation = FlyTranformRotation;
                    if (NavAgent != null)
                    {
                        NavAgent.enabled = true;
                    }
                }
            });
        }

        /// <summary>
        /// The direction is normalized from the current position. Moving from (0,0,0) to (3,0,4)
        /// gives (0.6,0,0.8). A target at the current spot, or too close for Unity to normalize,
        /// gives zero and the call is ignored without changing state.
        /// </summary>
        public void SetMoveTarget(Vector3 pos)
        {
            Vector3 dirV = pos - this.Transform.position;
            Vector3 dir = dirV.normalized;
            if (dir == Vector3.zero)
            {
                return;
            }
            this.NeedToMoveTargetPosition = pos;
            this.NeedToMoveDirection = dir;
            this.ChangeMotionState("SWIMMING");
        }

        /// <summary>
        /// Same as SetMoveTarget, but also stores the facing to stop with. When pos equals the
        /// current position, the angle is not stored either.
        /// </summary>
        public void SetPlayerStop(Vector3 pos, Vector3 angle)
        {
            Vector3 dirV = pos - this.Transform.position;
            Vector3 dir = dirV.normalized;
            if (dir == Vector3.zero)
            {
                return;
            }
            this.NeedToMoveTargetPosition = pos;
            this.NeedToMoveDirection = dir;
            this.NeedToStopEulerAngle = angle;
            this.ChangeMotionState("SWIMMING");
        }

        /// <summary>
        /// Places the entity at once, with no movement state change. direction is read as Euler
        /// angles in degrees, so (0,90,0) turns forward from +Z to +X.
        /// </summary>
        public void TransPlayer(Vector3 pos, Vector3 direction)
        {
            if (Core.TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
            {
                // 陆地场景
                if (this.NavAgent != null && this.NavAgent.enabled == true)
                {
                    this.NavAgent.enabled = false;
                    Transform.position = pos;
                    this.NavAgent.enabled = true;
                }
                else
                {
                    Transform.position = pos;
                }
                if (IsDriveState)
                {
                    hasMove = true;
                }
                else if (hasMove)
                {
                    hasMove = false;
                }
                
            }
            else
            {
                Transform.position = pos;
            }
            Transform.rotation = Quaternion.Euler(direction);
        }

        /// <summary>
        /// Returns false when either root transform is missing. Otherwise it compares the
        /// straight-line distance to the local player's ConfigBean.Scope, inclusive: an offset of
        /// (3,4,0) has distance 5, so with Scope 5 the result is true.
        /// </summary>
        public override bool IsNearMyselfPlayer()
        {
            if (this.Transform == null)
                return false;

            var myselfEntity = OceanWorldManager.GetInstance().MyselfEntity;

            if (myselfEntity == null)
                return false;

            var dis = this.Transform.position - myselfEntity.Transform.position;
            if (dis.magnitude <= myselfEntity.ConfigBean.Scope)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断当前玩家的位置在镜头视界范围之内。左上角为（0，0），右下角为（1，1）
        /// </summary>
        public override bool IsInView()
        {
            if (Camera.main == null)
                return false;

            Transform camTransform = Camera.main.transform;
            // Viewport x and y run from 0 to 1 across the screen; the depth component is dropped
            // by assigning to a Vector2.
            Vector2 viewPos = Camera.main.WorldToViewportPoint(this.Transform.position);
            Vector3 dir = (this.Transform.position - camTransform.position);
            Vector3 normalizdDir = dir.normalized;
            float dot = Vector3.Dot(camTransform.forward, normalizdDir);
            // The dot test is needed because a point behind the camera can still project to x and
            // y inside 0..1. A negative or zero dot rejects such points.
            if (dot > 0 && viewPos.x >= 0 && viewPos.x <= 1 && viewPos.y >= 0 && viewPos.y <= 1)
            {
                return true;
            }
            return false;
        }

        #region 外挂代码未处理区域

        /// <summary>
        /// 角色视麦逻辑处理
        /// </summary>
        private void __CreateModel()
        {
            // Stays false until the load callback either finds the record missing or runs
            // CreateFinishCallback.
            this.IsInitEntityFinish = false;
            // Runs once the role model is loaded. It creates the root object, named
            // "OtherPlayer--" plus serverId, and places the loaded model under it at m_offsetY.
            Action<GameObject> onModelLoaded = delegate(GameObject go)
            {
                // 索引节点
				this.GameObject = new GameObject("OtherPlayer--" + this.serverId);
                this.Transform = this.GameObject.transform;
                go.transform.parent = this.Transform;
             
                go.transform.localPosition = new Vector3(0f, m_offsetY, 0f);
            
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
                ProxyManager instance = Core.TSingleton<ProxyManager>.GetInstance();
                OceanProxy proxyByType = instance.GetProxyByType<OceanProxy>();
                var playerData = proxyByType.GetPlayerById(serverId);
                // If the record is gone by load time, the new root is destroyed and init is marked
                // finished, so IsInitEntityFinish reads true with no model left.
                if (playerData == null)
                {
                    this.ReleaseModel();
                    this.IsInitEntityFinish = true;
                    return;
                }
                if(playerData.Pos == null)
                {
					Debug.LogError("pos == null");
                }
                else
                {
                    // The position is applied only when Pos is present.
                    this.Transform.position = new Vector3(playerData.Pos.X, playerData.Pos.Y, playerData.Pos.Z);
                }
                // The first Animator found under the root decides which object every later swap
                // shows, hides and re-parents.
                this.m_originGo = this.Transform.GetComponentInChildren<Animator>().gameObject;
                var actor = this.GameObject.AddComponent<ActorPlayer>();
                actor.theEntity = this;
                this.Actor = actor;

                // The controller is added with a centre 0.45 below the root, height 1 and radius
                // 0.2.
                if (this.CharacterCtrl == null)
                {
                    this.CharacterCtrl = this.GameObject.AddComponent<CharacterController>();
                    this.CharacterCtrl.center = new Vector3(0f, -0.45f, 0f);
                    this.CharacterCtrl.radius = 0.2f;
                    this.CharacterCtrl.height = 1f;
                }

                this.MecanimBehaviour = this.GameObject.GetComponent<MecanimBehaviour>();
                if (this.MecanimBehaviour == null)
                {
                    this.MecanimBehaviour = this.GameObject.AddComponent<MecanimBehaviour>();
                }

                this.AudioSourceComponent = this.GameObject.GetComponent<AudioSource>();
                if (this.AudioSourceComponent == null)
                {
                    this.AudioSourceComponent = this.GameObject.AddComponent<AudioSource>();
                }
                ChangeMotionState("FLOAT");

                // IsInitEntityFinish becomes true here only when a CreateFinishCallback is set;
                // otherwise it stays false after a successful load.
                if (this.CreateFinishCallback != null)
                {
                    this.CreateFinishCallback(this.UUID, this);
                    this.IsInitEntityFinish = true;
                }

                // A fish id above zero takes precedence over driving. The vehicle form is built
                // only when there is no fish and IsDriveState is already true.
                if (playerData.Fish > 0)
                {
                    TargetCreatureConfig = OceanCreatureMgr.instance.GetDataById(playerData.Fish);
                    if (TargetCreatureConfig == null)
                    {
                        Core.LoggerHelper.Error("玩家变身鱼类型不存在:" + playerData.Fish, true);
                        // This early return, like the vehicle one below, also skips the NavAgent
                        // setup for land scenes.
                        return;
                    }
                    __CreateFishModel();
                }
                else if (IsDriveState)
                {
                    TargetVehicleConfig = VehicleBaseMgr.instance.GetDataById(playerData.Mount.Mountid);
                    if (TargetVehicleConfig == null)
                    {
                        Core.LoggerHelper.Error("玩家载具类型不存在:" + playerData.Mount.Mountid, true);
                        return;
                    }
                    __CreateVehicleModel();
                }
                // The agent is added after the fish or vehicle load has only been started, since
                // those loads finish asynchronously.
                if (Core.TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
                {
                    // 陆地场景,初始化角色寻路组件
                    this.NavAgent = this.GameObject.AddComponent<NavMeshAgent>();
                    // baseOffset 0.87 lifts the agent's reference point so the root stays above
                    // the navmesh surface.
                    this.NavAgent.baseOffset = 0.87f;
                    this.NavAgent.radius = 0.2f;
                    this.NavAgent.height = 0.7f;
                    // TargetCreatureConfig is non-null here, because a missing config for a
                    // positive fish id returned above.
                    if (playerData.Fish > 0)
                    {
                        // 飞行类鱼暂时取消导航组件
                        if(TargetCreatureConfig.Animal_type == 3)
                        {
                            FlyTranformPosition = Transform.position;
                            FlyTranformRotation = Transform.rotation;
                            NavAgent.enabled = false;
                        }
                    }
                    // The hot air balloon gets a route path from VehicleSchoolMgr record 8. Its
                    // length is cached in pathSumLen, distanceTravelled starts at 0, and the
                    // NavAgent is switched off.
                    if (IsDeviceHotAirBallon())
                    {
                        var vehicleConfig = VehicleSchoolMgr.instance.GetDataById(8);
                        this.vertexPath = OceanWorldManager.GetInstance().GetPath(vehicleConfig.RouteID);
                        this.pathSumLen = vertexPath.length;
                        this.distanceTravelled = 0f;
                        NavAgent.enabled = false;
                    }
                }
            };
            // The initial animation passed to the loader is Idle on land and Float at sea.
            MecanimBehaviour.AnimationKey value;
            if (Core.TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
            {
                value = MecanimBehaviour.AnimationKey.Idle;
            }
            else
            {
                value = MecanimBehaviour.AnimationKey.Float;
            }
            ProxyManager instance2 = Core.TSingleton<ProxyManager>.GetInstance();
            OceanProxy proxyByType2 = instance2.GetProxyByType<OceanProxy>();
            // The record is read here before loading starts and read again inside onModelLoaded. If it is
            // null here, Surface access throws before any load begins.
            var playerData2 = proxyByType2.GetPlayerById(serverId);
            PlayerSkinManager.InstanceRoleModel(playerData2.Surface, onModelLoaded, null, value, true);
        }

        /// <summary>
        /// Clears the creation callback and events, then destroys the root object, which takes the
        /// avatar and any attached fish or vehicle with it.
        /// </summary>
        public override void ReleaseModel()
        {
            this.m_createFinishCallback = null;
            this.RemoveEvent();
            GameObject.Destroy (this.GameObject);
        }

        #region 变身

        /// <summary>
        /// Builds the fish form at once, with no effect or timer: the fish is shown, the avatar
        /// hidden and isFish set as soon as the asset loads.
        /// </summary>
        private void __CreateFishModel()
        {
            string prefabName = Utils.GetAssetName(TargetCreatureConfig.Model, AssetSuffixEnum.prefab);
            var abname = OceanCreatureMgr.instance.GetDataById(TargetCreatureConfig.ID).ModelAbname;
            var resMrg = TSingleton<ResourceManagerNew>.GetInstance();
            resMrg.LoadAssetAsync<GameObject>(prefabName, abname, (prefab) =>
            {
                var instance = GameObject.Instantiate(prefab);
                instance.transform.SetParent(Transform);
                instance.transform.localPosition = new Vector3(0f, TargetCreatureConfig.Island_transform, 0f);
                instance.transform.localRotation = Quaternion.identity;
                this.m_fishAni = instance.transform.GetChild(0).GetComponent<Animation>();
                this.m_fishGo = instance;
                this.m_fishGo.SetActive(true);
                this.m_originGo.SetActive(false);
                isFish = true;
                this.PlayFishAnimation("Idle");
            });
        }

        /// <summary>
        /// Builds the vehicle form at once, with no effect or timer, reusing a VehicleControl
        /// already on the prefab.
        /// </summary>
        private void __CreateVehicleModel()
        {
            string prefabName = Utils.GetAssetName(TargetVehicleConfig.Model, AssetSuffixEnum.prefab);
            var abname = TargetVehicleConfig.ModelAbname;
            var resMrg = TSingleton<ResourceManagerNew>.GetInstance();
            resMrg.LoadAssetAsync<GameObject>(prefabName, abname, (prefab) =>
            {
                var instance = GameObject.Instantiate(prefab);
                instance.transform.SetParent(Transform);
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localRotation = Quaternion.identity;
                this.m_vehicleGo = instance;
                this.m_vehicleControl = this.m_vehicleGo.GetComponent<VehicleControl>();
                if (this.m_vehicleControl == null)
                {
                    this.m_vehicleControl = this.m_vehicleGo.AddComponent<VehicleControl>();
                }
                // Both are activated before the seat lookup, since inactive seat transforms would
                // not be found.
                this.m_vehicleGo.SetActive(true);
                this.m_originGo.SetActive(true);
                Transform seatTransform = this.GetSeatTrans(m_vehicleGo, 1, Sex);
                this.m_originGo.transform.SetParent(seatTransform);
                this.m_originGo.transform.localPosition = Vector3.zero;

                this.m_vehicleControl.PlayAnimtion(VehicleAnimType.Idle);

                // Off-road lowers the vehicle by 0.85. The hot air balloon instead shifts the
                // avatar to (-0.5,0.5,0) relative to its seat.
                if (IsDeviceOffRoad())
                {
                    m_vehicleGo.transform.localPosition = new Vector3(0, -0.85f, 0f);
                }
                else if (IsDeviceHotAirBallon())
                {
                    this.m_originGo.transform.localPosition = new Vector3(-0.5f, 0.5f, 0f);
                }
                MecanimBehaviour.AnimationKey key;
                // The config's Action text must exactly match an AnimationKey name; Enum.Parse
                // throws otherwise, and the animation call is then skipped.
                key = (MecanimBehaviour.AnimationKey)Enum.Parse(typeof(MecanimBehaviour.AnimationKey), TargetVehicleConfig.Action);
                this.MecanimBehaviour.PlayAnimation (key);
            });
        }

        #endregion

        #endregion


        #endregion
	}
}
