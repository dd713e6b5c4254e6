/*
 * Drives the locally controlled player in the ocean and land scenes. CreateModel loads the role
 * model asynchronously, builds a root/"Model"/skin hierarchy, adds the movement, animation and
 * audio components, and starts a repeating timer that reports the player's position to the server.
 * Movement calls switch named motion states. Transformation into a creature and mounting or
 * leaving a vehicle each load a prefab, hide the skin, play an effect and finish after a timed
 * delay. All these share m_transformTimer, so a newer swap cancels a pending one. The Jump2*
 * methods only compute a target pose and send a request. The move itself happens in __Jum2Pos when
 * the "PlayerJumpToTopic" event arrives, using m_jumpTargetTrans and m_needAutoMove left by the
 * request.
 */
using Core;
using DG.Tweening;
using ExcelParser;
using proxy;
using ResourceLoader;
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.Playables;
using Newtonsoft.Json.Linq;

//持续性移动和加速效果: GenerateTrail
//转弯和换向: ResetEntityEuler
//侧滚和上下翻转: AdjustPlayer
//跳转到目的点: Jump2Topic
//加载载具 PlayerStartDrive
/// <summary>
/// myselge entit
/// </summary>
public class MyselfEntity : Entity.PlayerEntity
{
    /// <summary>
    /// Last input direction. Move sets it and StopMove zeroes it.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private Vector3 moveDirection;

    /// <summary>
    /// Gates the periodic position sync. Move sets it true and StopMove sets it false, so an idle
    /// player sends nothing except while in a hot-air balloon.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool needToMove;
	
	/// <summary>
	/// AdjustPlayer fills this with the rotation it is about to flatten, and ResetEntityEuler puts
	/// it back. Identity means nothing is stored, which is why __Jum2Pos resets it to identity
	/// after a teleport.
	/// </summary>
	private Quaternion m_lastQuaternion = Quaternion.identity; //玩家最后的朝向,处理灵敏偏移

	private float RotateMin;
	/// <summary>
	/// Id of the repeating position-report timer. Zero means no timer is running, and ReleaseModel
	/// and CreateModel check it before deleting.
	/// </summary>
	private uint m_sendPositionTimer;
	/// <summary>
	/// Interval in milliseconds for the position report, used both as the first delay and as the
	/// repeat period.
	/// </summary>
	private int m_sendDuratioin;

	//effect
	private GameObject m_detectorEffectGo; //探测器特效

	/// <summary>
	/// True only after the creature model has actually been shown (inside the transform timer), not
	/// when the request starts. Fish2Player's timer sets it back to false.
	/// </summary>
	private bool m_isFish;

	//属性相关
	private int m_Mp;

	private uint m_RecoverMpTimerId;
	private uint m_ReduceMpTimerId;

	/// <summary>
	/// Spawn pose used by CreateModel outside console mode. It must be assigned through
	/// OceanBornPos/OceanBornRot before the model callback runs.
	/// </summary>
	private Vector3 m_oceanBornPos;
	private Quaternion m_oceanBornRot;

	/// <summary>
	/// Updated only through the "PlayerReadTopic" event handler or the property setter.
	/// </summary>
	private bool isReadingTopic;
	/// <summary>
	/// Cooldown flag for the obstacle-hit effect. ShowObstructEff clears it and a timer sets it
	/// again.
	/// </summary>
	private bool isCanShowObstructWallEff;
	/// <summary>
	/// Cooldown length in milliseconds for ShowObstructEff.
	/// </summary>
	private int m_triggerPayWallTimeLimit = 3000;
	private uint m_triggerPayWallTimerId;
	/// <summary>
	/// Vertical offset of the visible skin below the root. Half of it is also applied to the
	/// CharacterController center, e.g. -0.9 / 2 = -0.45.
	/// </summary>
	private float m_offsetY = -0.9f;
	/// <summary>
	/// One-shot choice consumed by __Jum2Pos. True makes the player walk toward m_jumpTargetTrans
	/// after landing, false only levels them. __Jum2Pos resets it to true after each jump.
	/// </summary>
	private bool m_needAutoMove = true;
	private Vector3 lastEulerAngle = Vector3.zero;
	private Vector3 m_tempVetory;
	

	public MyselfEntity()
	{
		// Both operands are ints, so this is integer division. For example, a width of 1930 gives
		// 96.
		RotateMin = Screen.width / 20;
		m_sendDuratioin = 500;
		isCanShowObstructWallEff = true;
	}


	#region property
	public Vector3 MoveDirection
    {
        get
        {
            return moveDirection;
        }
        set
        {
            moveDirection = value;
        }
    }
    public bool NeedToMove
    {
        get
        {
            return needToMove;
        }
        set
        {
            needToMove = value;
        }
    }

    /// <summary>
    /// Config speed is stored in thousandths. SwimmingSpeed 3000 gives 3.0, and while driving with
    /// Speedup 1500 it gives (3000 + 1500) / 1000 = 4.5. Without a ConfigBean the fixed fallback is
    /// 3.
    /// </summary>
    public float Speed
    {
	    get
	    {
		    if (null == ConfigBean) return 3;
		    
		    float speed = ConfigBean.SwimmingSpeed / 1000.0f;
		    if (IsDriveState && null != TargetVehicleConfig)
		    {
			    speed = (ConfigBean.SwimmingSpeed + TargetVehicleConfig.Speedup) / 1000.0f;
		    }
		    return speed;
	    }
    }

    /// <summary>
    /// This and the following config-backed getters return 0 when ConfigBean is null, so callers
    /// cannot tell "no config" from a real zero.
    /// </summary>
    public int EnergySlot
    {
	    get
	    {
		    if (null == ConfigBean) return 0;
		    return (int)ConfigBean.EnergySlot;
	    }
    }

    public int MaxMp
    {
	    get
	    {
		    if (null == ConfigBean) return 0;
		    return (int)ConfigBean.Enegy;
	    }
    }

    public int RestoreSpeed
    {
	    get
	    {
		    if (null == ConfigBean) return 0;
		    return (int)ConfigBean.EnegyRestore;
	    }
    }

    public int TransformEnegyRestoreSpeed
    {
	    get
	    {
		    if (null == ConfigBean) return 0;
		    return (int)ConfigBean.TransformEnegyRestore;
	    }
    }

    public Quaternion LastQuaternion
    {
	    get
	    {
		    return m_lastQuaternion;
	    }
	    set
	    {
		    m_lastQuaternion = value;
	    }
    }

    public bool IsFish
    {
	    get
	    {
		    return m_isFish;
	    }
    }

    public int Mp
    {
	    get
	    {
		    return m_Mp;
	    }
	    set
	    {
		    m_Mp = value;
	    }
    }

    public Vector3 OceanBornPos
    {
	    get
	    {
		    return m_oceanBornPos;
	    }
	    set
	    {
		    m_oceanBornPos = value;
	    }
    }

    public Quaternion OceanBornRot
    {
	    get
	    {
		    return m_oceanBornRot;
	    }
	    set
	    {
		    m_oceanBornRot = value;
	    }
    }

    public bool IsReadingTopic
    {
	    get
	    {
		    return isReadingTopic;
	    }
	    set
	    {
		    isReadingTopic = value;
	    }
    }

    /// <summary>
    /// Target chosen by the most recent Jump2* call. __Jum2Pos hands it to the AutoMoveToEntrance
    /// state.
    /// </summary>
    public Transform JumpTargetTrans
    {
	    get
	    {
		    return m_jumpTargetTrans;
	    }
    }

    #endregion



    #region override method


    public override void CreateModel()
	{
		// Listeners are registered before the asynchronous load, so a jump event can arrive before
		// GameObject and Transform exist. Those are created only inside the callback below.
		AddEvent();
		Action<GameObject> _action = delegate (GameObject go)
		{
			int layerIdx = Utils.GetLayerByName(LayerEnum.MySelf);
			// The root object is created here, not before the load. Every member that touches
			// Transform, Model or m_originGo depends on this callback having run.
			GameObject = new GameObject("MyselfPlayer");
			Transform = GameObject.transform;
			GameObject.layer = layerIdx;

			Model = new GameObject("Model");
			Model.transform.parent = Transform;
			Model.transform.localPosition = Vector3.zero;
			Model.transform.localEulerAngles = Vector3.zero;
			Model.transform.localScale = Vector3.one;
			Model.layer = layerIdx;

			// The skin is parented first and then shifted in world space by m_offsetY, so it sits
			// below the root's pivot.
			go.transform.parent = Model.transform;
			go.transform.position += new Vector3 (0, m_offsetY, 0);
			Utils.SetLayer<SkinnedMeshRenderer>(Transform, layerIdx);
			go.layer = layerIdx;

			GlobalconfigBean configBean = GlobalconfigMgr.instance.GetDataById(11006);
			OceanPointManager pointMgr = OceanWorldManager.GetInstance().PointManager;
	    
			int topicId = OceanWorldManager.GetInstance().TopicId;

			// Console mode places the player at the scene's born point. Otherwise the pose stored
			// in OceanBornPos/OceanBornRot is used.
			if (AppConst.ConsoleGameMode)
			{
				Transform.rotation = pointMgr.BornPoint.direction;
				Transform.position = pointMgr.BornPoint.position;
			}
			else
			{
				Transform.rotation = m_oceanBornRot;
				Transform.position = m_oceanBornPos;
			}

			// The first Animator found under the root is treated as the skin. All later transform
			// and drive code hides, shows and reparents this object.
			m_originGo = Transform.GetComponentInChildren<Animator>().gameObject;

	    
			IsTransformState = false;

			// The controller is added only once. Its center is lowered by half of m_offsetY to
			// match the skin, except on land where it is reset to zero.
			if (null == CharacterCtrl)
			{
				CharacterCtrl = GameObject.AddComponent<CharacterController>();
				CharacterCtrl.center += new Vector3(0, m_offsetY / 2, 0);
				if (TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
				{
					CharacterCtrl.center = Vector3.zero;
				}
				CharacterCtrl.radius = 0.2f;
				CharacterCtrl.height = 1;
			}

			var actor = GameObject.AddComponent<ActorMyself>();
			actor.theEntity = this;
			Actor = actor;
			MecanimBehaviour = GameObject.GetComponent<MecanimBehaviour>();
			if (null == MecanimBehaviour)
			{
				MecanimBehaviour = GameObject.AddComponent<MecanimBehaviour>();
			}

			AudioSourceComponent = GameObject.GetComponent<AudioSource>();
			if (null == AudioSourceComponent)
				AudioSourceComponent = GameObject.AddComponent<AudioSource> ();
	    
			// Ocean scenes get hand and foot trails attached to the skin's bones. Land scenes get
			// a NavMeshAgent instead; the two branches never both apply.
			if (!TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
			{
				GenerateTrailEffect();
			}

			if (TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
			{
				NavAgent = GameObject.AddComponent<UnityEngine.AI.NavMeshAgent>();
				NavAgent.baseOffset = 0.87f;
				NavAgent.radius = 0.2f;
				NavAgent.height = 0.7f;
			}

			// Any earlier report timer is removed first, so calling CreateModel again does not
			// stack senders. At 500 ms the position is sent at most twice per second.
			if (m_sendPositionTimer != 0) TimerHeap.DelTimer(m_sendPositionTimer);
			m_sendPositionTimer = TimerHeap.AddTimer((uint)m_sendDuratioin, m_sendDuratioin, __SendMyEntityStateToServer);

	    
			// Invoked last, after all components exist, so listeners can use Actor,
			// MecanimBehaviour and CharacterCtrl straight away.
			if(CreateFinishCallback != null)
				CreateFinishCallback(UUID, this);

		};
		var roleDataProxy = Core.TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<proxy.RoleDataProxy>();
		// The first animation is Float in the ocean and Idle on land. ReCreateModelForChangeSex
		// repeats the same choice.
		MecanimBehaviour.AnimationKey aniKey = MecanimBehaviour.AnimationKey.Float;
		if (TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
		{
			aniKey = MecanimBehaviour.AnimationKey.Idle;
		}
		PlayerSkinManager.InstanceRoleModel(roleDataProxy.CurRoleData(), _action, null, aniKey, true);
	}

    protected override void AddEvent()
    {
	    base.AddEvent();
	    // RemoveEvent must remove these same two method-group handlers, or the entity keeps
	    // receiving jump and reading events after release.
	    EventDispatcher.AddEventListener<Vector3, Quaternion>("PlayerJumpToTopic", __Jum2Pos);
	    EventDispatcher.AddEventListener<bool>("PlayerReadTopic", __PlayerReadTopic);
    }

    protected override void RemoveEvent()
    {
	    base.RemoveEvent();
	    EventDispatcher.RemoveEventListener<Vector3, Quaternion>("PlayerJumpToTopic", __Jum2Pos);
	    EventDispatcher.RemoveEventListener<bool>("PlayerReadTopic", __PlayerReadTopic);
    }

    public override void OnUpdate(float deltaTime)
    {
	    base.OnUpdate(deltaTime);
    }

    public override void ReleaseModel()
	{
		base.ReleaseModel();
		// Ids are zeroed after deletion so that later "> 0" checks and CreateModel's guard do not
		// delete a stale timer id.
		if (m_sendPositionTimer > 0)
		{
			TimerHeap.DelTimer(m_sendPositionTimer);
			m_sendPositionTimer = 0;
		}

		if (m_triggerPayWallTimerId > 0)
		{
			TimerHeap.DelTimer(m_triggerPayWallTimerId);
			m_triggerPayWallTimerId = 0;
		}
	}

    public override void Move(UnityEngine.Vector3 direction)
    {
        // Storing the direction and raising NeedToMove is what starts server position reports.
        MoveDirection = direction;

        NeedToMove = true;
        // The state depends on the current mode. Driving re-enters Drive, Hunting moves on to
        // HuntingRelease, Transform is left untouched, and anything else becomes SWIMMING.
        if(IsDriveState)
        {
            ChangeMotionState("Drive");
        }
        else 
        {
            if(CurrentMotionState == "Hunting")
            {
                ChangeMotionState("HuntingRelease", false);
            }
            else if(CurrentMotionState == "Transform")
            {
            }
            else
            {
                ChangeMotionState("SWIMMING");
            }

 
        }
    }

    public void StopMove()
    {
        // Only plain swimming gets the slow-down state. Other states keep their state but still
        // lose direction and stop position sync.
        if (CurrentMotionState == "SWIMMING")
        {
            ChangeMotionState("SWIMMINGSLOWDOWN");
        }
        MoveDirection = Vector3.zero;
        NeedToMove = false;
    }

    public void StopMoveImmediately()
    {
        // In creature form the Transform state is re-entered. When driving, a hot-air balloon
        // keeps Fly while other vehicles stop and stay in Drive. On foot the player floats and is
        // levelled to yaw only.
        if (m_isFish)
        {
            ChangeMotionState("Transform");
        }
        else
        {
            if (IsDriveState)
            {
                if (IsDeviceHotAirBallon())
                {
                    ChangeMotionState("Fly");
                }
                else
                {
                    StopMove();
                    ChangeMotionState("Drive");
                }
            }
            else
            {
                ChangeMotionState("FLOAT");
                AdjustPlayer();
            }
        }

    }


    public void RecoverPlayerModel()
    {

		// Does nothing unless driving. Otherwise it clears the proxy's drive and rent flags
		// locally, then floats and levels the player.
		if(IsDriveState == false)
		{
			return;
		}
		OceanProxy oceanProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>();
		Debug.Log("服务器回有返回来修改载具状态，这里暂时这样写，没有通过服务器修改有问题");
		oceanProxy.IsDriveVehicle = false;
		oceanProxy.IsRentVehicle =  false;
		
        ChangeMotionState("FLOAT");
        AdjustPlayer();
    }

    public void OnCrashAriWall(Vector3 normal)
    {
        Vector3 reflectVec = Vector3.Reflect(Transform.forward, normal);
    }

    /// <summary>
    /// The detector effect is created once, attached to the skin's "Neck" bone, and reused on later
    /// calls by reactivating it.
    /// </summary>
    public void ShowDetectorEffect()
    {
        if (m_detectorEffectGo != null)
        {
            m_detectorEffectGo.SetActive(true);
            return;
        }

        string assetName = "maps_tropic01_effect_play_touch_prompt";
        string abName = "play_touch_prompt";
        
        string parentNodeName = "Neck";
        Transform parentNode = AvatarBone.GetBone(m_originGo, parentNodeName);

        m_detectorEffectGo = TSingleton<OceanEffectManager>.GetInstance().GetEffect(assetName, abName);
        m_detectorEffectGo.transform.parent = parentNode;
        m_detectorEffectGo.transform.localPosition = Vector3.zero;
        m_detectorEffectGo.transform.localRotation = Quaternion.identity;
        m_detectorEffectGo.transform.localScale = Vector3.one;
        m_detectorEffectGo.SetActive(true);

    }

    public void HideDetectorEffect()
    {
        if (m_detectorEffectGo != null)
        {
            m_detectorEffectGo.SetActive(false);
        }
    }

    //player to fish
    public override void Player2Fish(Action callback)
    {
        // Returns immediately. The creature appears only after the asset load and
        // Transform2FishDuration have both elapsed, and then the callback runs.
        __Player2FishAsync(callback);
    }

    private void __Player2FishAsync(Action callback)
    {
        OceanProxy oceanProxy = Core.TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<proxy.OceanProxy>();
        // The server request and IsTransformState are set before loading. Fish2Player clears
        // IsTransformState, which makes the load callback below give up if the player changes back
        // first.
        oceanProxy.ChangeBodyReqest(TargetCreatureConfig.ID);
        IsTransformState = true;

        string assetName = Common.Utils.GetAssetName(TargetCreatureConfig.Model, AssetSuffixEnum.prefab);
        string bundleName = OceanCreatureMgr.instance.GetDataById(TargetCreatureConfig.ID).ModelAbname;
        ResourceManagerNew mgr = TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();

        mgr.LoadAssetAsync<GameObject>(assetName, bundleName, delegate (GameObject prefab) { 
            // Stops here when Fish2Player ran while the prefab was still loading, so no creature
            // model is built for a cancelled transformation.
            if (!IsTransformState) return;

            AudioFilesBean audioBean = AudioFilesMgr.instance.GetDataById(120001);
            if (null != audioBean)
            {
                string audioName = audioBean.AudioName;
                string abName = audioBean.AbName;
                if (audioName != string.Empty)
                {
                    string realAssetName = Utils.GetAssetName(audioName, AssetSuffixEnum.ogg);
                    EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayEffectSound", realAssetName, abName);
                }
            }

            __CreateModelRoot();

            var fishGo = GameObject.Instantiate(prefab);

            // For creatures with Animal_type 3, the current model pose is saved and the NavAgent
            // turned off. Fish2Player later sends a jump back to this saved pose and turns the
            // agent on again.
            if (TargetCreatureConfig.Animal_type == 3)
            {
                FlyTranformPosition = Model.transform.position;
                FlyTranformRotation = Model.transform.rotation;
                NavAgent.enabled = false;
            }
            fishGo.transform.SetParent(Model.transform);
            // Island_transform from the creature config is used as the model's local height above
            // the root.
            fishGo.transform.localPosition = new Vector3(0, TargetCreatureConfig.Island_transform, 0);
            fishGo.transform.localRotation = Quaternion.identity;

            // Assumes the prefab's first child carries the Animation component.
            m_fishAni = fishGo.transform.GetChild(0).GetComponent<Animation>();
            m_fishGo = fishGo;
            // Both the creature and the skin stay hidden while the effect plays. Only the timer
            // below reveals the creature.
            m_fishGo.SetActive(false);
            m_originGo.SetActive(false);

            int layerIdx = Utils.GetLayerByName(LayerEnum.MySelf);
            m_fishGo.layer = layerIdx;

            OceanEffectManager effectMgr = TSingleton<OceanEffectManager>.GetInstance();
            var effectName = Entity.PlayerEntity.PlayerToFishEffecetAssetName;
            string effectBundleName = effectMgr.EffectAbDic[effectName];
            GameObject effect = TSingleton<OceanEffectManager>.GetInstance().GetEffect(effectBundleName, effectName);
            if (effect != null)
            {
                effect.transform.parent = Model.transform;
                effect.transform.localPosition = Vector3.zero;
                effect.transform.localScale = Vector3.one;
                effect.transform.localRotation = Quaternion.identity;
                effect.SetActive(true);
            }

            // A pending swap from an earlier transformation or drive change is cancelled, so only
            // the latest one completes.
            if (m_transformTimer != 0)
            {
                TimerHeap.DelTimer(m_transformTimer);
                m_transformTimer = 0;
            }

            m_transformTimer = TimerHeap.AddTimer(Transform2FishDuration, 0, () =>
            {
                m_fishGo.SetActive(true);

                m_isFish = true;

                EventDispatcher.TriggerEvent("ReducePlayerMp");

                if (callback != null)
                {
                    callback();
                }
            });
        });

    }




    //fish to player
    public override void Fish2Player(Action callback)
    {
        // Cleared first so that a creature load still in flight is discarded by its callback.
        IsTransformState = false;

        AudioFilesBean audioBean = AudioFilesMgr.instance.GetDataById(120002);
        if (null != audioBean)
        {
            string audioName = audioBean.AudioName;
            string abName = audioBean.AbName;
            if (audioName != string.Empty)
            {
                string realAssetName = Utils.GetAssetName(audioName, AssetSuffixEnum.ogg);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayEffectSound", realAssetName, abName);
            }
        }

        var oceanProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>();
        oceanProxy.RemoveChangeBodyRequest();

        OceanEffectManager effectMgr = TSingleton<OceanEffectManager>.GetInstance();
        var abName2 = Entity.PlayerEntity.FishToPlayerEffectAssetName;
        string bundleName2 = effectMgr.EffectAbDic[abName2];
        GameObject effect = TSingleton<OceanEffectManager>.GetInstance().GetEffect(bundleName2, abName2);
        if (effect != null)
        {
            effect.transform.parent = Model.transform;
            effect.transform.localPosition = Vector3.zero;
            effect.transform.localScale = Vector3.one;
            effect.transform.localRotation = Quaternion.identity;
            effect.SetActive(true);
        }


        if (m_transformTimer != 0)
        {
            TimerHeap.DelTimer(m_transformTimer);
            m_transformTimer = 0;
        }


        // The skin's capsule collider, if it has one, is turned off.
        CapsuleCollider capColl = m_originGo.GetComponent<CapsuleCollider>();
        if(capColl != null)
        {
            capColl.enabled = false;
        }
        

        // The creature is hidden at once but destroyed only when the timer fires, after the effect
        // has played for Transform2PlayerDuration.
        if (m_fishGo != null) m_fishGo.SetActive(false);
        m_transformTimer = TimerHeap.AddTimer(Transform2PlayerDuration, 0, () =>
        {
            if(m_fishGo != null)
            {
                GameObject.Destroy(m_fishGo);
            }
         
            m_originGo.SetActive(true);

            m_isFish = false;

            // The creature's animation clips are cleared before the MP event and the callback.
            CleanFishAniClip();

            EventDispatcher.TriggerEvent("RecoverPlayerMp");

            if (callback != null)
            {
                callback();
            }

            // Returns a type-3 creature to the pose saved in __Player2FishAsync. m_needAutoMove is
            // set to false so __Jum2Pos only levels the player instead of auto-walking.
            if (TargetCreatureConfig.Animal_type == 3)
            {
                m_needAutoMove = false;
                OceanProxy p = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>();
                p.JumpToPositionRequest(FlyTranformPosition, FlyTranformRotation);
                NavAgent.enabled = true;
                
            }

        });

    }


    //PlayerStartDrive
    public override void PlayerStartDrive(Action callback)
    {
	    Debug.Log("开始骑乘");
	    // Returns immediately. The mount completes only after the vehicle loads and
	    // Transform2DriveDuration passes.
	    __PlayerStartDrive(callback);
    }

    private void __PlayerStartDrive(Action callback)
    {
        // Set before the load, so Speed includes the vehicle's Speedup and Move picks Drive even
        // while the vehicle is still loading.
        IsDriveState = true;

	    string assetName = Common.Utils.GetAssetName(TargetVehicleConfig.Model, AssetSuffixEnum.prefab);
        string bundleName = TargetVehicleConfig.ModelAbname;
        ResourceManagerNew mgr = TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
        

        mgr.LoadAssetAsync<GameObject>(assetName, bundleName, delegate (GameObject prefab)
        {
	        AudioFilesBean audioBean = AudioFilesMgr.instance.GetDataById(120004);
	        if (null != audioBean)
	        {
		        string audioName = audioBean.AudioName;
		        string abName = audioBean.AbName;
		        if (audioName != string.Empty)
		        {
			        string realAssetName = Utils.GetAssetName(audioName, AssetSuffixEnum.ogg);
			        EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayEffectSound", realAssetName, abName);
		        }
	        }

	        __CreateModelRoot();

            GameObject vehicleGo = GameObject.Instantiate(prefab);
            vehicleGo.transform.SetParent(Model.transform);
            vehicleGo.transform.localPosition = Vector3.zero;
            vehicleGo.transform.localRotation = Quaternion.identity;

            m_vehicleGo = vehicleGo;
	        // A fresh VehicleControl is always added here. PlayerStartDriveImmediately reuses one
	        // if the prefab already has it.
	        m_vehicleControl = m_vehicleGo.AddComponent<VehicleControl>();
	        m_vehicleGo.SetActive(false);
            m_originGo.SetActive(false);

            OceanEffectManager effectMgr = TSingleton<OceanEffectManager>.GetInstance();
	        var effectName = Entity.PlayerEntity.PlayerToDriveEffectAssetName;
	        string effectBundleName = effectMgr.EffectAbDic[effectName];
	        GameObject effect = TSingleton<OceanEffectManager>.GetInstance().GetEffect(effectBundleName, effectName);
	        if (effect != null)
	        {
		        // Unlike the creature effect, the drive effect is attached to the root Transform
		        // rather than Model. It is recycled when the timer fires.
		        effect.transform.parent = Transform;
		        effect.transform.localPosition = Vector3.zero;
		        effect.transform.localScale = Vector3.one;
		        effect.transform.localRotation = Quaternion.identity;
		        effect.SetActive(true);
	        }

            if(m_transformTimer != 0)
            {
                TimerHeap.DelTimer(m_transformTimer);
                m_transformTimer = 0;
            }
            m_transformTimer = TimerHeap.AddTimer(Transform2DriveDuration, 0, () =>
            {
                TSingleton<OceanEffectManager>.GetInstance().RecycleEffect(effect);
                m_vehicleGo.SetActive(true);
                m_originGo.SetActive(true);

                // The skin is seated on seat 1 of the vehicle by sex. GetSeatTrans returns null
                // when no seat matches.
                Transform seatTrans = GetSeatTrans(m_vehicleGo, 1, Sex);

                m_originGo.transform.SetParent(seatTrans);
                m_originGo.transform.localPosition = Vector3.zero;
                m_vehicleControl.PlayAnimtion(VehicleAnimType.Idle);

                // On land the hot-air balloon parts are set up, and off-road vehicles are lowered
                // 0.85 units under the model root.
                if (TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
                {
                    __HotAirBallonPart(m_vehicleGo.transform, m_originGo.transform);

                    if (IsDeviceOffRoad())
                    {
                        m_vehicleGo.transform.localPosition = new Vector3(0, -0.85f, 0);
                    }
                        

                }

                if (callback != null)
                {
                    callback();
                }

            });      

        });

    }

    //立即进入骑乘状态
    public void PlayerStartDriveImmediately(Action callback)
    {
        // A synchronous-looking mount with no sound, effect or delay. The vehicle config comes
        // from the proxy's RentVehicleBean, overwriting TargetVehicleConfig, and the asset still
        // loads asynchronously before the callback runs.
        IsDriveState = true;

        TargetVehicleConfig = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>().RentVehicleBean;


        string assetName = Common.Utils.GetAssetName(TargetVehicleConfig.Model, AssetSuffixEnum.prefab);
        string bundleName = TargetVehicleConfig.ModelAbname;
        ResourceManagerNew mgr = TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();


        mgr.LoadAssetAsync<GameObject>(assetName, bundleName, delegate (GameObject prefab)
        {
            __CreateModelRoot();

            GameObject vehicleGo = GameObject.Instantiate(prefab);
            vehicleGo.transform.SetParent(Model.transform);
            vehicleGo.transform.localPosition = Vector3.zero;
            vehicleGo.transform.localRotation = Quaternion.identity;

            m_vehicleGo = vehicleGo;
            m_vehicleControl = m_vehicleGo.GetComponent<VehicleControl>();
            if(m_vehicleControl == null)
            {
                m_vehicleControl = m_vehicleGo.AddComponent<VehicleControl>();
            }
           
            // Vehicle and skin are shown at once, because no transition effect is played here.
            m_vehicleGo.SetActive(true);
            m_originGo.SetActive(true);

            Transform seatTrans = GetSeatTrans(m_vehicleGo, 1, Sex);

            m_originGo.transform.SetParent(seatTrans);
            m_originGo.transform.localPosition = Vector3.zero;
            m_vehicleControl.PlayAnimtion(VehicleAnimType.Idle);

            if (TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene() && IsDeviceOffRoad())
            {
                m_vehicleGo.transform.localPosition = new Vector3(0, -0.85f, 0);
            }

            if (callback != null)
            {
                callback();
            }

        });

    }


    public Transform GetSeatTrans(GameObject vehicleGo, int seatNum, SexEnum sex)
    {
        // A seat number above the vehicle's passenger count is rejected with an error log and
        // null.
        if(seatNum > TargetVehicleConfig.Passenger)
        {
            Debug.LogError("载具只能坐" + TargetVehicleConfig.Passenger + "|"+ seatNum);
            return null;
        }

        string seatName = string.Empty;
        // Single-seat vehicles use "ride_" plus the sex enum member's name. Multi-seat ones use
        // "ride_00" plus the seat number, e.g. seat 2 gives "ride_002".
        if(TargetVehicleConfig.Passenger == 1)
        {
            seatName = "ride_" + sex.ToString();
        }
        else
        {
            seatName = "ride_00" + seatNum;
        }
        // The search covers the whole player hierarchy under Transform, not only vehicleGo, and
        // the first object with a matching name wins.
        Transform[] allChildren = Transform.GetComponentsInChildren<Transform>();
        foreach (Transform obj in allChildren)
        {
            if (obj.name == seatName)
            {
                return obj;
            }
        }

        Debug.LogError("未找到改挂点:" + seatName);

        return null;
    }

    //Cancle Drive
    public override void PlayerCancleDrive(Action callback)
    {
        // Returns immediately. The vehicle is hidden now and destroyed after
        // Transform2PlayerDuration, when the skin is moved back under Model.
        Debug.Log("玩家取消使用载具");
        IsDriveState = false;

        AudioFilesBean audioBean = AudioFilesMgr.instance.GetDataById(120002);
        if (null != audioBean)
        {
            string audioName = audioBean.AudioName;
            string abName = audioBean.AbName;
            if (audioName != string.Empty)
            {
                string realAssetName = Utils.GetAssetName(audioName, AssetSuffixEnum.ogg);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayEffectSound", realAssetName, abName);
            }
        }



        OceanEffectManager effectMgr = TSingleton<OceanEffectManager>.GetInstance();
        var abName2 = Entity.PlayerEntity.FishToPlayerEffectAssetName;
        string bundleName2 = effectMgr.EffectAbDic[abName2];
        // Leaving a vehicle reuses the creature-to-player effect, attached to the root Transform.
        GameObject effect = TSingleton<OceanEffectManager>.GetInstance().GetEffect(bundleName2, abName2);
        if (effect != null)
        {
            effect.transform.parent = Transform;
            effect.transform.localPosition = Vector3.zero;
            effect.transform.localScale = Vector3.one;
            effect.transform.localRotation = Quaternion.identity;
            effect.SetActive(true);
        }

        if (m_transformTimer != 0)
        {
            TimerHeap.DelTimer(m_transformTimer);
            m_transformTimer = 0;
        }

        CapsuleCollider capColl = m_originGo.GetComponent<CapsuleCollider>();
        if (capColl != null)
        {
            capColl.enabled = false;
        }

        if(m_vehicleGo != null)
        {
            m_vehicleGo.SetActive(false);
        }
        
        m_originGo.SetActive(false);
        m_transformTimer = TimerHeap.AddTimer(Transform2PlayerDuration, 0, () =>
        {
            if(m_vehicleGo != null)
            {
                GameObject.Destroy(m_vehicleGo);
            }
           
            m_originGo.SetActive(true);

            // The skin is moved from the seat back under Model. Rotation and position are reset,
            // then m_offsetY is applied to give the same local height CreateModel used.
            m_originGo.transform.SetParent(Model.transform);
            m_originGo.transform.localRotation = Quaternion.identity;
            m_originGo.transform.localPosition = Vector3.zero;

            m_originGo.transform.localPosition += new Vector3(0, m_offsetY, 0);

            // Balloon riders are dropped at a random spot near HotAirPostion. That call also
            // clears TargetVehicleConfig, so the callback below sees it as null in this case.
            if (IsDeviceHotAirBallon())
            {
                __RandPlayerAfterCancleAirBalloon();
                m_originGo.transform.localScale = Vector3.one;
            }
            

            // Idle on land and Float in the ocean, the same choice CreateModel makes.
            if (TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
            {
                this.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Idle, true, 1, false);
            }
            else
            {
                this.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Float, true, 1, false);
            }


            if (callback != null)
            {
                callback();
            }
        });


    }


    void __RandPlayerAfterCancleAirBalloon()
    {
        // X and Z are each moved by a random 2 to 5 units from HotAirPostion while Y is kept. For
        // example, (10, 0, 4) becomes X in 12–15 and Z in 6–9. The result is stored back into
        // HotAirPostion.
        float randX = HotAirPostion.x;
        float randY = HotAirPostion.y;
        float randZ = HotAirPostion.z;
        randX = UnityEngine.Random.Range(randX + 2, randX + 5);
        randZ = UnityEngine.Random.Range(randZ + 2, randZ + 5);
        var rangeVec = new Vector3(randX, randY, randZ);
        HotAirPostion = rangeVec;

        this.Transform.position = rangeVec;
        this.Transform.position = HotAirPostion;
        
        // The NavAgent is turned on again if it was off while riding.
        if(NavAgent.enabled == false)
        {
            NavAgent.enabled = true;
            Vector3 theForward = Transform.forward;
            theForward.y = 0;
        }
        
        TargetVehicleConfig = null;

        Debug.Log("this.Transform.name:" + Transform.name);
        Debug.Log("m_HotAirPostion:" + HotAirPostion);
        Debug.Log("rangeVec:" + rangeVec);
        Debug.Log("this.Transform.position:" + Transform.position);
        
    }

    public void PlayerCancleDriveImmediately(Action callback)
    {
        // Immediate counterpart of PlayerCancleDrive, with no sound, effect or timer. The vehicle
        // is destroyed and the skin reparented in the same call, and the callback runs before
        // returning.
        IsDriveState = false;

        CapsuleCollider capColl = m_originGo.GetComponent<CapsuleCollider>();
        if (capColl != null)
        {
            capColl.enabled = false;
        }

        if (m_vehicleGo != null)
        {
            m_vehicleGo.SetActive(false);
        }
        m_originGo.SetActive(false);
        if (m_vehicleGo != null)
        {
            GameObject.Destroy(m_vehicleGo);
        }
        
        m_originGo.SetActive(true);

        m_originGo.transform.SetParent(Model.transform);
        m_originGo.transform.localPosition = Vector3.zero;
        m_originGo.transform.position += new Vector3(0, m_offsetY, 0);

        // The animation is chosen by scene: Idle on land, Float in the ocean.
        if (TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
        {
            this.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Idle, true, 1, false);
        }
        else
        {
            this.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Float, true, 1, false);
        }

        if (callback != null)
        {
            callback();
        }
    }

    //碰撞动态障碍物
    public void ShowObstructEff(Vector3 pos)
    {
        // Shows the crash effect at most once per m_triggerPayWallTimeLimit (3000 ms). Hits during
        // the cooldown are ignored, and the timer hides the effect and reopens the gate.
        if (isCanShowObstructWallEff == true)
        {
            ShowCrashObstructWallEff(pos);

            isCanShowObstructWallEff = false;
            m_triggerPayWallTimerId = TimerHeap.AddTimer((uint)m_triggerPayWallTimeLimit, 0, () =>
            {
                isCanShowObstructWallEff = true;
                HideCrashObstructWallEff();

            });
        }

    }

    #endregion

    #region require server
    
    public void ResetEntityEuler()
	{
		// Identity is treated as "no stored rotation", so a stored identity is never reapplied.
		if (m_lastQuaternion != Quaternion.identity)
			Transform.rotation = m_lastQuaternion;
	}

    public void AdjustPlayer()
    {
		// Keeps only yaw. For example, Euler (30, 90, 15) becomes (0, 90, 0). The full rotation is
		// saved first, so ResetEntityEuler can restore it.
		var eulerAngle = Transform.rotation;
		Vector3 vec = eulerAngle.eulerAngles;
		vec.x = 0;
		vec.z = 0;
		m_lastQuaternion = Transform.rotation;
		
		Transform.rotation = Quaternion.Euler(vec);
		// Model is set to the same world rotation, which also removes any tilt the model had on
		// its own.
		Model.transform.rotation = Quaternion.Euler(vec);
    }


    private Transform m_jumpTargetTrans;
	//主玩家传送到某个TOPIC的位置
	public void Jump2TopicReq(int topicId, bool needAutoMove = true)
	{
		// Only sends a jump request. The move happens later in __Jum2Pos. If the topic has a land
		// transport point, the target is a small random offset from it; otherwise it is a random
		// spot outside all world box colliders around the topic's transport point.
		Debug.Log($"jump2Topic:{topicId}");
		OceanPointManager pointMgr = OceanWorldManager.GetInstance().PointManager;
		var transTopicPoint = pointMgr.GetTopicTransPoint(topicId);
		m_jumpTargetTrans = OceanWorldManager.GetInstance().TopicItemDic[topicId].BallTrans;
		m_needAutoMove = needAutoMove;

	    Vector3 targetPos = Vector3.zero;
		if (pointMgr.TopicLandTransPoint.TryGetValue(topicId, out targetPos))
		{
			targetPos = CreateRandomLandPosition(targetPos);
		}
		else
		{
			targetPos = CheckAndCreatePos(transTopicPoint);
		}

	    
	    // Faces the player from the target toward the topic point. Pitch is then zeroed while yaw
	    // and roll are kept.
	    Quaternion targetQua = Quaternion.LookRotation(transTopicPoint - targetPos);
	    targetQua = Quaternion.Euler(0f, targetQua.eulerAngles.y, targetQua.eulerAngles.z);
	    OceanProxy oceanProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>();
		oceanProxy.JumpToPositionRequest(targetPos, targetQua);
    }


    
    public void WatchCreature(Entity.EntityParent Entity)
    {
        // Enters the Learning state with the watched entity and records two statistics points, one
        // UV and one PV.
        ChangeMotionState("Learning", Entity);

        DataStatisticsManager.SetPointData("bw_biology_observe_nop", PointDataType.UV, InterfaceType.ActiveInterFace);
        DataStatisticsManager.SetPointData("bw_biology_observe_freq", PointDataType.PV, InterfaceType.ActiveInterFace);
    }


    public void Jump2Race(bool needAutoMove = true)
    {
        // Targets a spot near the race door. The door becomes the auto-move target used after the
        // jump lands.
        GameObject raceDoorObj = OceanWorldManager.GetInstance().RaceDoor;
        Vector3 targetPos = CreatRaceRandomPos(raceDoorObj.transform);
        m_jumpTargetTrans = raceDoorObj.transform;
        m_needAutoMove = needAutoMove;

        // The request carries the pitch-free rotation, while the log prints the raw look rotation.
        Quaternion lookQua = Quaternion.LookRotation(raceDoorObj.transform.position - targetPos);
        Quaternion targetQua = Quaternion.Euler(0f, lookQua.eulerAngles.y, lookQua.eulerAngles.z);

        OceanProxy oceanProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>();

        Debug.Log("jump2Race-->:" + targetPos + ":" + lookQua);
        oceanProxy.JumpToPositionRequest(targetPos, targetQua);
    }

    public void Jump2MapDoor(bool needAutoMove = true)
    {
        GameObject nextDoorObj = OceanWorldManager.GetInstance().NextMapDoor;
        Vector3 targetPos;
        // With no next-map door, the previous-map door is used and isNextDoor false places the
        // player on the opposite side of it.
        if(nextDoorObj == null)
        {
            nextDoorObj = OceanWorldManager.GetInstance().PreMapDoor;
            targetPos = CreateNextMapDoorPos(nextDoorObj.transform, false);
        }
        else
        {
            targetPos = CreateNextMapDoorPos(nextDoorObj.transform);
        }
        
        m_jumpTargetTrans = nextDoorObj.transform;
        m_needAutoMove = needAutoMove;

        Quaternion lookQua = Quaternion.LookRotation(nextDoorObj.transform.position - targetPos);
        Quaternion targetQua = Quaternion.Euler(0f, lookQua.eulerAngles.y, lookQua.eulerAngles.z);

        OceanProxy oceanProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>();

        Debug.Log("jump2nextMapDoor-->:" + targetPos + ":" + lookQua);
        oceanProxy.JumpToPositionRequest(targetPos, targetQua);
    }

    public void Jump2NearestVehicle()
    {
        List<VehicleEntity> allVehicles = TSingleton<CreatureEntityManager>.GetInstance().VehicleEnityList;

        float minDic = float.MaxValue;
        int nearestVehicleId = 0;

        // Linear scan for the smallest distance. On ties the first vehicle in the list is kept.
        foreach (var item in allVehicles)
        {
            float dic = Vector3.Distance(item.Transform.position, Transform.position);
            if (dic < minDic)
            {
                nearestVehicleId = item.vehicleBeanConfig.ID;
                minDic = dic;
            }
        }


        // If the vehicle list is empty, there is no vehicle to jump to.
        if (allVehicles.Count == 0) return;
        Jump2Vehicle(nearestVehicleId, false);
    }

    public void Jump2Vehicle(int vehicleId, bool needAutoMove = true)
    {
        // The vehicle id must resolve to an entity. The target pose is built with the same
        // placement rule as race doors, and the vehicle becomes the auto-move target.
        VehicleEntity vehicleEntity = TSingleton<CreatureEntityManager>.GetInstance().GetVehicleEntityById(vehicleId);
        Transform vehicleTrans = vehicleEntity.GameObject.transform;
        Vector3 targetPos = CreatRaceRandomPos(vehicleTrans);
        
        m_jumpTargetTrans = vehicleTrans;
        m_needAutoMove = needAutoMove;

        Quaternion lookQua = Quaternion.LookRotation(vehicleTrans.position - targetPos);
        Quaternion targetQua = Quaternion.Euler(0f, lookQua.eulerAngles.y, lookQua.eulerAngles.z);

        OceanProxy oceanProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>();

        Debug.Log("Jump2Vehicle-->:" + targetPos + ":" + lookQua);
        oceanProxy.JumpToPositionRequest(targetPos, targetQua);
    }

    public void TvTouchVehicleAjust(Vector3 myPos, Vector3 direction)
    {
        // Places the player 5 units back along -direction at the current height, facing direction.
        // For myPos (0,2,0) and direction (0,3,4), the offset is (0,-3,-4) and the target is
        // (0,2,-4) once y is reset to 2.
        Vector3 reversePos = Vector3.zero - direction;
        Vector3 normalVec = reversePos.normalized * 5;
        Vector3 targetPos = myPos + normalVec;
        targetPos.y = myPos.y;

        Quaternion targetQua = Quaternion.LookRotation(direction);
        targetQua = Quaternion.Euler(0f, targetQua.eulerAngles.y, targetQua.eulerAngles.z);

        OceanProxy oceanProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>();
        
        oceanProxy.JumpToPositionRequest(targetPos, targetQua);
    }


    #endregion PwTargetRequest 

    #region create pos


    private Vector3 CreateRandomPosition(Vector3 topicPos)
    {
	    // Each call seeds System.Random from a new Guid's hash. Radius is 10 to 14 (the upper
	    // bound is exclusive) and the angle is a whole degree from 0 to 359. For radius 10 and
	    // angle 90, the offset is (10,0,0), plus 3.5 up.
	    var myGuid = Guid.NewGuid();
	    int myGuidHash = myGuid.GetHashCode();
	    System.Random rnd = new System.Random(myGuidHash);
	    int radius = rnd.Next(10, 15);
	    Vector3 circleDirection = new Vector3(0, 0, radius);

	    float angleY = rnd.Next(0, 360);
	    Vector3 targetEulerAngle = new Vector3(0, angleY, 0);

	    Vector3 targetPos = Quaternion.Euler(targetEulerAngle) * circleDirection;
	    Vector3 offset = new Vector3(0, 3.5f, 0);

	    Vector3 resultPos = topicPos + targetPos + offset;
        return resultPos;
    }

    //在陆地传送门生成随机安全点
    private Vector3 CreateRandomLandPosition(Vector3 topicPos)
    {
	    // Radius 5 to 19 divided by 20 gives 0.25 to 0.95 units with no height change. For
	    // example, 10 gives a point 0.5 units from the land transport point.
	    var myGuid = Guid.NewGuid();
	    int myGuidHash = myGuid.GetHashCode();
	    System.Random rnd = new System.Random(myGuidHash);
	    int radius = rnd.Next(5, 20);
	    Vector3 circleDirection = new Vector3(0, 0, (float)radius/20);

	    float angleY = rnd.Next(0, 360);
	    Vector3 targetEulerAngle = new Vector3(0, angleY, 0);

	    Vector3 targetPos = Quaternion.Euler(targetEulerAngle) * circleDirection;
	    Vector3 resultPos = topicPos + targetPos;
        return resultPos;
    }

    //生成比赛点
    private Vector3 CreatRaceRandomPos(Transform raceTran)
    {
        // On land the point is based on the child named "TranslatePoint" of the given transform.
        // In the ocean it lies 10 to 14 units along the target's forward and 3 to 7 units up,
        // since int Random.Range excludes the maximum.
        if (TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
        {
            Debug.LogError("raceTran =" + raceTran);
            var myGuid = Guid.NewGuid();
            int myGuidHash = myGuid.GetHashCode();
            System.Random rnd = new System.Random(myGuidHash);
            int radius = rnd.Next(0, 1);
            Vector3 circleDirection = new Vector3(0, 0, radius);

            float angleY = rnd.Next(0, 360);
            Vector3 targetEulerAngle = new Vector3(0, angleY, 0);

            Vector3 targetPos = Quaternion.Euler(targetEulerAngle) * circleDirection;
            Vector3 rootPos = raceTran.Find("TranslatePoint").position;
            Vector3 resultPos = raceTran.Find("TranslatePoint").position + targetPos;
            return resultPos;
        }
        else
        {
            int upValue = UnityEngine.Random.Range(10, 15);
            int upValue2 = UnityEngine.Random.Range(3, 8);

            Vector3 direVec = raceTran.forward * upValue + Vector3.up * upValue2;

            return raceTran.position + direVec;
        }


    }

    private Vector3 CreateNextMapDoorPos(Transform doorTrans,bool isNextDoor= true)
    {
        // On land the point is based on the child named "NextMapPoint" of the door.
        if (TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
        {
            var myGuid = Guid.NewGuid();
            int myGuidHash = myGuid.GetHashCode();
            System.Random rnd = new System.Random(myGuidHash);
            int radius = rnd.Next(0, 1);
            Vector3 circleDirection = new Vector3(0, 0, radius);

            float angleY = rnd.Next(0, 360);
            Vector3 targetEulerAngle = new Vector3(0, angleY, 0);

            Vector3 targetPos = Quaternion.Euler(targetEulerAngle) * circleDirection;
            Vector3 rootPos = doorTrans.Find("NextMapPoint").position;
            Vector3 resultPos = doorTrans.Find("NextMapPoint").position + targetPos;
            return resultPos;
        }
        else
        {
            // In the ocean the player is placed 15 to 19 units along the door's forward axis and 3
            // to 7 up. The axis is negated for the next door and kept for the previous one. For
            // example, a next door facing (0,0,1) with values 15 and 5 gives an offset of
            // (0,5,-15).
            int upValue = UnityEngine.Random.Range(15, 20);
            int upValue2 = UnityEngine.Random.Range(3, 8);
            int directValue = isNextDoor ? -1 : 1;
            Vector3 direVec = directValue * doorTrans.forward * upValue + Vector3.up * upValue2;

            return doorTrans.position + direVec;
        }
    }

    private Vector3 CreateVehiclePos(Transform vehicleTrans)
    {
       

        int upValue = UnityEngine.Random.Range(15, 20);
        int upValue2 = UnityEngine.Random.Range(3, 8);

        Vector3 direVec = vehicleTrans.forward * upValue + Vector3.up * upValue2;

        return vehicleTrans.position + direVec;

    }

    private Vector3 CheckAndCreatePos(Vector3 topicPos)
    {
	    // Rejection sampling: a random candidate is tested against every box in the world list.
	    // The method calls itself for a fresh candidate until one lies outside all of them.
	    Vector3 targetPos = CreateRandomPosition(topicPos);
        List<BoxCollider> colliders = OceanWorldManager.GetInstance().BoxColliderList;
	    bool isInCollider = false;
	    foreach (var col in colliders)
	    {
		    if (CheckIsInCollider(targetPos, col))
		    {
			    isInCollider = true;
			    break;
		    }
	    }

	    if (!isInCollider)
	    {
		    return targetPos;
	    }
	    else
	    {
		    return CheckAndCreatePos(topicPos);
	    }

	}

    private Vector3 CheckAndCreateLandPos(Vector3 topicPos)
    {
        Vector3 targetPos = CreateRandomPosition(topicPos);
        List<BoxCollider> colliders = OceanWorldManager.GetInstance().BoxColliderList;
        bool isInCollider = false;
        foreach (var col in colliders)
        {
            if (CheckIsInCollider(targetPos, col))
            {
                isInCollider = true;
                break;
            }
        }

        if (!isInCollider)
        {
            return targetPos;
        }
        else
        {
            return CheckAndCreatePos(topicPos);
        }

    }



    private bool CheckIsInCollider(Vector3 pos,BoxCollider collider)
    {

	    // The point is moved into the box's local space, so rotated and scaled boxes are tested by
	    // their own axes. It is inside when each axis distance from the center is at most half the
	    // size, boundary included. For size (4,2,4) and center zero, local (2,0,-1) counts as
	    // inside.
	    Vector3 localPos = collider.transform.InverseTransformPoint(pos);
	    Vector3 dif = localPos - collider.center;
	    return Mathf.Abs(dif.x) <= collider.size.x / 2 && Mathf.Abs(dif.y) <= collider.size.y / 2 && Mathf.Abs(dif.z) <= collider.size.z / 2;
        
    }


    #endregion

    #region 瞬移

    public void __Jum2Pos(Vector3 pos, Quaternion qua)
    {

        // On land the agent is off while the transform is set and turned on again afterwards, so
        // the new position is applied with the agent disabled.
        if (TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
        {
            this.NavAgent.enabled = false;
            this.Transform.position = pos;
            this.Transform.rotation = qua;
            this.NavAgent.enabled = true;
        }
        else
        {
            this.Transform.position = pos;
            this.Transform.rotation = qua;
        }

        // The new pose is reported as a stop at the landing point.
        OceanProxy oceanProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>();
        oceanProxy.MyselfStopMoveRequest(Transform.position, Transform.rotation);

        var cameraCtroller = OceanCameraController.GetInstance();
        // The stored tilt is cleared so ResetEntityEuler cannot restore a pre-jump rotation.
        m_lastQuaternion = Quaternion.identity;
        cameraCtroller.ResetCameraLookAtPlayer();
        cameraCtroller.InitForRotateWatchPlayer();

        // The camera follows the player on foot, or switches to drive mode when the proxy says a
        // vehicle is being driven.
        if (oceanProxy.IsDriveVehicle == false)
        {
            cameraCtroller.ChangeMotionState(CameraStates.WatchMyselfEntity, this);
        }
        else
        {
            cameraCtroller.ChangeMotionState(CameraStates.Drive, this);
        }


        // Either walks toward the target set by the last Jump2* call, or only levels the player.
        if (m_needAutoMove == true)
        {
            ChangeMotionState("AutoMoveToEntrance", m_jumpTargetTrans);
        }
        else
        {
            ChangeMotionState("ADJUSTPLAYER");
        }
        
        // Reset so that a needAutoMove of false applies to a single jump only.
        m_needAutoMove = true;
    }


    #endregion


    #region 
    private void __PlayerReadTopic(bool isReading)
    {
	    // Handler for the "PlayerReadTopic" event. It only stores the flag.
	    isReadingTopic = isReading;
    }


    public void GenerateTrailEffect()
    {
        // Runs two independent asynchronous loads. Each instantiates one prefab twice, for the
        // left and right bones of the skin, so m_originGo must already be set (CreateModel sets it
        // before calling this).
        ResourceManagerNew mgr = TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
        string footAssetName = Common.Utils.GetAssetName("tuowei_foot", AssetSuffixEnum.prefab);
        string handAssetName = Common.Utils.GetAssetName("tuowei_hand", AssetSuffixEnum.prefab);
        mgr.LoadAssetAsync<GameObject>(footAssetName, "maps_tropic01_effect_tuowei_foot", delegate (GameObject footEffPrefab) 
        {
            GameObject leftFootEffect = GameObject.Instantiate(footEffPrefab);
            GameObject rightFootEffect = GameObject.Instantiate(footEffPrefab);

            Transform leftFoot = AvatarBone.GetBone(m_originGo, DummyPoint.Trail_L_Foot);
            Transform rightFoot = AvatarBone.GetBone(m_originGo, DummyPoint.Trail_R_Foot);

            SetEffectParent(leftFootEffect, leftFoot);
            SetEffectParent(rightFootEffect, rightFoot);
        });

        mgr.LoadAssetAsync<GameObject>(handAssetName, "maps_tropic01_effect_tuowei_hand", delegate (GameObject handEffPrefab) {

            GameObject leftHandEffect = GameObject.Instantiate(handEffPrefab);
            GameObject rightHandEffect = GameObject.Instantiate(handEffPrefab);

            Transform leftHand = AvatarBone.GetBone(m_originGo, DummyPoint.Trail_L_Hand);
            Transform rightHand = AvatarBone.GetBone(m_originGo, DummyPoint.Trail_R_Hand);

            SetEffectParent(leftHandEffect, leftHand);
            SetEffectParent(rightHandEffect, rightHand);
        });

    }

    private void SetEffectParent(GameObject effect, Transform parentTrans)
    {
        // The effect's local position is zeroed and scale reset, while its rotation is left
        // unchanged. A null effect is skipped.
        if (effect != null)
        {
            effect.transform.parent = parentTrans;
            effect.transform.localPosition = Vector3.zero;
            effect.transform.localScale = Vector3.one;
            effect.SetActive(true);
        }
    }

    public void ResetVelocity()
    {
    }
    #endregion


    #region SynEntitySate
    private void __SendMyEntityStateToServer()
    {
	    // Called by the repeating timer every m_sendDuratioin ms. It does nothing until
	    // CreateModel has added the controller.
	    if (null == CharacterCtrl) return;
	    

        OceanProxy handerProxy = Core.TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<proxy.OceanProxy>();
	    
	    // A hot-air balloon reports its position on every tick even without input. Otherwise the
	    // position is sent only while NeedToMove is true.
	    if (handerProxy.IsHotBallonVehicle && IsDeviceHotAirBallon())
	    {
		    handerProxy.MoveToPathRequest(Transform.position);
		    return;
	    }
	    
	    if (!NeedToMove) return;

        OceanProxy oceanProxy = Core.TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<proxy.OceanProxy>();
        oceanProxy.MoveToPathRequest(Transform.position);
    }
    #endregion


    #region property

    public bool GetMpIsFull()
    {
	    // Full means exactly slot count times per-slot energy. For example, 3 slots of 100 is full
	    // only at exactly 300.
	    bool isFull = m_Mp == ConfigBean.EnergySlot * ConfigBean.Enegy;
	    return isFull;
    }

    private void ReduceMpByTransform()
    {
	    // Subtracts the configured cost and clamps at zero, e.g. 50 - 80 gives 0, then notifies
	    // listeners with "ChangePlayerMp".
	    GlobalconfigBean configBean = GlobalconfigMgr.instance.GetDataById(10001);
	    int reduceVal = configBean.Value1;

	    int targetMp = m_Mp - reduceVal;
	    if (targetMp <= 0)
	    {
		    targetMp = 0;
	    }
	    m_Mp = targetMp;

	    EventDispatcher.TriggerEvent("ChangePlayerMp");
    }

    public bool IsMpEnoughTransform()
    {
	    // True when MP is at least the same configured cost that ReduceMpByTransform subtracts.
	    GlobalconfigBean configBean = GlobalconfigMgr.instance.GetDataById(10001);
	    int reduceVal = configBean.Value1;

        return m_Mp >= reduceVal;
    }

    public void ReCreateModelForChangeSex()
    {
	    int layerIdx = Utils.GetLayerByName(LayerEnum.MySelf);
	    var roleDataProxy = Core.TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<proxy.RoleDataProxy>();
	    // The current Model is hidden before loading, and a new "Model" node replaces the Model
	    // reference once the new role model arrives.
	    Model.SetActive(false);

	    MecanimBehaviour.AnimationKey aniKey = MecanimBehaviour.AnimationKey.Float;
	    if (TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
	    {
		    aniKey = MecanimBehaviour.AnimationKey.Idle;
	    }
        PlayerSkinManager.InstanceRoleModel(roleDataProxy.CurRoleData(),  delegate (GameObject model)
        {
            Model = new GameObject("Model");
            Model.transform.parent = Transform;
            Model.transform.localPosition = Vector3.zero;
            Model.transform.localEulerAngles = Vector3.zero;
            Model.transform.localScale = Vector3.one;
            Model.layer = layerIdx;

            model.transform.parent = Model.transform;
            // Unlike CreateModel, the offset here is set in local space and the rotation reset,
            // and the animator of MecanimBehaviour is rebound to the new skin.
            model.transform.localPosition = new Vector3(0, m_offsetY, 0);
            model.transform.localEulerAngles = Vector3.zero;
            m_originGo = model.gameObject;
            Utils.SetLayer<SkinnedMeshRenderer>(Transform, layerIdx);
            model.layer = layerIdx;

            this.MecanimBehaviour.m_animator = model.GetComponent<Animator>();

            // If the proxy says the player is driving, the vehicle is mounted again without
            // effects. 500 ms later the vehicle's Action animation is played, and the camera and
            // state switch to Drive.
            if (TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>().IsDriveVehicle)
            {
	            PlayerStartDriveImmediately(delegate ()
	            {
		            TimerHeap.AddTimer(500, 0, delegate ()
		            {
			            // Enum.Parse throws if TargetVehicleConfig.Action does not name an
			            // AnimationKey member.
			            MecanimBehaviour.AnimationKey statekey = (MecanimBehaviour.AnimationKey)Enum.Parse(typeof(MecanimBehaviour.AnimationKey), TargetVehicleConfig.Action);
			            this.MecanimBehaviour.PlayAnimation(statekey, true, 1, false);

			            OceanCameraController.GetInstance().ChangeMotionState(CameraStates.Drive);
			            OceanWorldManager.GetInstance().MyselfEntity.ChangeMotionState("Drive");
		            });
	            });
            }
            
        
        }, null, aniKey, false);
    }

    #endregion
}
