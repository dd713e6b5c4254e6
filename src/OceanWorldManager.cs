/*
 * Builds and tears down the ocean map scene, reachable through a lazily found or created
 * singleton. InitOceanWorld stores the map and topic ids, then runs a chain of callbacks:
 * OceanPointManager loads point data, and that triggers the creation of topic entrances, garbage,
 * knowledge items and fish. The local player model is created only after every topic entrance
 * reports it is ready. Its creation callback then sets up the camera and the loading-finish UI.
 * OnDestroy releases the player, the managers and the ocean proxy data, and clears the singleton
 * so the next map starts fresh.
 */
using Common;
using Entity;
using proxy;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UI;
using Core;
using Common.SecurityUtil.Pool;
using UnityEngine.UI;

public class OceanWorldManager : MonoBehaviour
{
    #region Prop

    /// <summary>
    /// Set on the first GetInstance call and cleared in OnDestroy, so each map load can bind a new
    /// component.
    /// </summary>
    protected static OceanWorldManager m_instance = null;

    /// <summary>
    /// Stays null until the model-creation callback in __InitMyself runs, so callers during loading
    /// must check for null.
    /// </summary>
    public MyselfEntity MyselfEntity
    {
        get { return m_myselfEntity; }
    }

    /// <summary>
    /// Zero means the map was entered without a topic. Non-zero switches the camera, UI and
    /// welcome-voice paths.
    /// </summary>
    public int TopicId
    {
        get { return m_topicId; }
    }

    /// <summary>
    /// Created in __InitFish. GetPath and the born-point getters depend on it and fail before it
    /// exists.
    /// </summary>
    public OceanPointManager PointManager
    {
        get { return m_pointManager; }
        set { m_pointManager = value; }
    }

    /// <summary>
    /// Keyed by the index of the garbage point in OceanPointManager.garbagePointList, not by a
    /// garbage config id.
    /// </summary>
    public Dictionary<int, GarbageItem> GarbageItemDic
    {
        get { return m_garbageItemDic; }
    }

    public Dictionary<int, TopicEntranceItem> TopicItemDic
    {
        get { return m_topicItemDic; }
    }

    /// <summary>
    /// Keyed by the index into OceanPointManager.KnowledgePointLise that each item was placed on.
    /// </summary>
    public Dictionary<int, KnowledgeItem> KnowledgeItemDic
    {
        get { return m_knowledgeItemDic; }
    }
    #endregion

    #region Member

    private OceanPointManager m_pointManager;

    private int m_mapId;

    private int m_topicId;

    private GameObject m_oceanCameraGo;

    private Camera m_oceanCamera;

    private GameObject m_raceDoor;

    private GameObject m_nextMapDoor;

    private GameObject m_preMapDoor;

    /// <summary>
    /// Set to 2 in __Init and decremented in __InitUI. No other reader appears here.
    /// </summary>
    private int m_loadingCount;

    /// <summary>
    /// Raised in steps: 50 in __Init, +40 once paths load, +30 once the player model exists.
    /// </summary>
    private float m_initOceanProgress;

    private MyselfEntity m_myselfEntity;

    private GamePlayerEntityManager m_otherPlayerMgr;

    private CreatureEntityManager m_fishEntityMgr;

    private TerrainManager m_terrainMgr;

    private OceanCameraController m_cameraCtl;

    private OceanBubbleEffectManager m_oceanBubbleMgr;

    private OceanEffectManager m_oceanEffectMgr;

    /// <summary>
    /// Filled from SceneRoot/Ocean001_colider01 in __InitBoxCollider. It is appended to and never
    /// cleared here.
    /// </summary>
    private List<BoxCollider> m_boxColliderList = new List<BoxCollider>();

    private Dictionary<int, TopicEntranceItem> m_topicItemDic = new Dictionary<int, TopicEntranceItem>();

    private Dictionary<int, GarbageItem> m_garbageItemDic = new Dictionary<int, GarbageItem>();

    private Dictionary<int, KnowledgeItem> m_knowledgeItemDic = new Dictionary<int, KnowledgeItem>();

    /// <summary>
    /// Set only when the topic id passed to InitOceanWorld matches an OceanCreatureMgr row and no
    /// TopicMgr row. Otherwise it is reset to 0 once the player model exists.
    /// </summary>
    public int creatureId;

    public int MapId
    {
        get { return m_mapId; }
    }

    public List<BoxCollider> BoxColliderList
    {
        get { return m_boxColliderList; }
    }

    public GameObject RaceDoor
    {
        get { return m_raceDoor; }
    }

    public GameObject NextMapDoor
    {
        get { return m_nextMapDoor; }
    }

    public GameObject PreMapDoor
    {
        get { return m_preMapDoor; }
    }
    #endregion

    #region API

    /// <summary>
    /// Looks for a scene object named after the class first, so a placed instance wins. Only if
    /// none exists does it create a new GameObject with the component.
    /// </summary>
    public static OceanWorldManager GetInstance()
    {
        if (m_instance == null)
        {
            // 拿到当前的对象
            GameObject go = GameObject.Find(typeof(OceanWorldManager).Name);
            if (null != go)
            {
                m_instance = go.GetComponent<OceanWorldManager>();
            }

            if (null == m_instance)
            {
                go = new GameObject(typeof(OceanWorldManager).Name);
                m_instance = go.AddComponent<OceanWorldManager>();
            }
        }

        return m_instance;
    }

    private void Update()
    {
    }

    /// <summary>
    /// Releases collaborators in turn: camera controller, player model, fish, other players,
    /// effects, bubbles and the ocean proxy data. It then destroys its own object and clears
    /// m_instance so GetInstance will look up or create a new manager.
    /// </summary>
    void OnDestroy()
    {
        RemoveEvent();
        if (m_cameraCtl != null)
        {
            GameObject.Destroy(m_cameraCtl);
            m_cameraCtl = null;
        }

        if (m_myselfEntity != null)
        {
            MyselfEntity.ReleaseModel();
            m_myselfEntity = null;
        }

        if (m_fishEntityMgr != null)
        {
            m_fishEntityMgr.Destory();
        }

        if (m_otherPlayerMgr != null)
        {
            m_otherPlayerMgr.OnDestroy();
        }

        // Fetched from the singleton rather than m_oceanEffectMgr, so effects are destroyed even
        // if __Init never assigned the field.
        var effectMgr = Core.TSingleton<OceanEffectManager>.GetInstance();
        if (null != effectMgr)
        {
            effectMgr.Destroy();
        }

        if (null != m_oceanBubbleMgr)
        {
            m_oceanBubbleMgr.Destroy();
            m_oceanBubbleMgr = null;
        }

        //清除海洋数据
        var oceanProxy = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>();
        if (null != oceanProxy)
        {
            oceanProxy.ClearOceanData();
        }

        GameObject.Destroy(this.gameObject);
        m_instance = null;
    }

    public PathCreation.VertexPath GetPath(string name)
    {
        return PointManager.GetMovePath(name);
    }

    public Vector3 GetPlantBronPoint(string name)
    {
        return PointManager.GetStaticPlantBorn(name);
    }

    public Vector3 GetVehicleBronPoint(string name)
    {
        return PointManager.GetVehicleBorn(name);
    }

    /// <summary>
    /// Call this once per map load. The ids must be stored before __Init, because __InitMapDoor
    /// reads MapId back through GetInstance. Background music comes from the MapMgr row for this
    /// id.
    /// </summary>
    public void InitOceanWorld(int id, int topicId)
    {
        AddEvent();

        m_mapId = id;
        m_topicId = topicId;

        __InitOtherPlayer();
        __Init();

        //背景音乐
        string audioName = Utils.GetAssetName(ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById(id).BackGroudMusic, AssetSuffixEnum.ogg);
        var abName = ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById(id).BGMAbname;
        EventDispatcher.TriggerEvent("SettingEvent.PlayMusic", audioName, abName);
    }

    public void PlayMainPageBgm()
    {
        // Uses fixed AudioFilesMgr row 166001 for the main-page music.
        AudioFilesBean mainBgm = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(166001);
        EventDispatcher.TriggerEvent("SettingEvent.PlayMusic", Utils.GetAssetName(mainBgm.AudioName, AssetSuffixEnum.ogg), mainBgm.AbName);
    }

    void AddEvent()
    {

    }

    void RemoveEvent()
    {

    }

    /// <summary>
    /// Has no effect while the Main scene is current. Otherwise it toggles the ocean camera and its
    /// controller together, and freezes fish movement when hiding (StopAllFishMove receives !show).
    /// </summary>
    public void ShowOceanCamera(bool show)
    {
        if (Core.TSingletonM<CustomScenesManager>.GetInstance().CurGameScene == GameSceneType.Main)
            return;
        if (m_oceanCamera != null)
        {
            m_oceanCamera.enabled = show;
        }
        OceanCameraController.GetInstance().enabled = show;
        Core.TSingleton<CreatureEntityManager>.GetInstance().StopAllFishMove(!show);
    }

    public GameObject GetOceanCamera()
    {
        return m_oceanCameraGo;
    }

    public Camera GetOceanCameraComponent()
    {
        return m_oceanCamera;
    }

    #endregion

    #region  Init

    /// <summary>
    /// The camera must be found before __InitFish starts, because __InitTopic gives m_oceanCamera
    /// to the topic canvas. The OceanCamera tag lookup is dereferenced right away, so a scene
    /// without it throws here.
    /// </summary>
    void __Init()
    {
        Debug.Log("Layer Myself -- Layer OceanGround:" + Physics.GetIgnoreLayerCollision(Common.Utils.GetLayerByName(LayerEnum.MySelf), Common.Utils.GetLayerByName(LayerEnum.OceanGround)));

        //海洋模型都存在Scene这个Root里的，根据Root下的特定模型节点获取此地图的特定模型，如：海门进出，切换地图时会设置的shader
        var sceneRoot = GameObject.Find("SceneRoot");

        __InitMapDoor();
        int mapId = OceanWorldManager.GetInstance().MapId;
        if (sceneRoot != null)
        {
            Debug.Log("更换海洋Shader");
            Transform doorRoot = sceneRoot.transform.Find("RaceDoor");
            if (null != doorRoot)
            {
                m_raceDoor = doorRoot.gameObject;
            }

            // The coroutine runs on the Main singleton, so its lifetime depends on that object and
            // not on this manager.
            TSingletonM<Main>.GetInstance().StartCoroutine(Utils.ShaderRecover(sceneRoot.transform));
        }

        // This path is looked up at the scene root level, outside SceneRoot, and re-shaded
        // separately by ShaderRecoverWaterSuface.
        var WaterSurface = GameObject.Find("Ocean001_Effect002/WaterSurface");
        if (null != WaterSurface)
        {
            ShaderRecoverWaterSuface(WaterSurface);
        }

        m_initOceanProgress = 50f;
        m_loadingCount = 2;
        m_oceanCameraGo = GameObject.FindGameObjectWithTag("OceanCamera");
        m_oceanCamera = m_oceanCameraGo.GetComponentInChildren<Camera>();

        __InitFish();

        if (m_oceanEffectMgr == null)
        {
            m_oceanEffectMgr = Core.TSingleton<OceanEffectManager>.GetInstance();
            StartCoroutine(m_oceanEffectMgr.InitOceanEffect(null));
        }
        __InitBoxCollider();
    }

    /// <summary>
    /// Map 10001 reads only Gate1, as its next door, and leaves the previous-door name empty. Every
    /// other map uses Gate2 for the next door and Gate1 for the previous one. The names are then
    /// resolved with GameObject.Find.
    /// </summary>
    void __InitMapDoor()
    {
        int mapId = GetInstance().MapId;
        MapBean mapConfig = ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById(mapId);
        string nextDoorName = string.Empty;
        string preDoorName = string.Empty;
        if (mapId == 10001)
        {
            nextDoorName = mapConfig.Gate1;
        }
        else
        {
            nextDoorName = mapConfig.Gate2;
            preDoorName = mapConfig.Gate1;
        }

        m_nextMapDoor = GameObject.Find(nextDoorName);
        m_preMapDoor = GameObject.Find(preDoorName);
    }

    /// <summary>
    /// The role's sex is used both as the RoleBaseMgr key and as the entity's Sex. Spawn position
    /// and rotation come from GameProxy, with the stored direction treated as Euler angles.
    /// </summary>
    void __InitMyself()
    {
        var gameProxy = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<GameProxy>();
        var roleProxy = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
        uint sex = (uint)roleProxy.CurRoleData().sex;
        RoleBaseBean configBean = ExcelParser.DataMgrBase<RoleBaseMgr>.instance.GetDataById(sex);
        MyselfEntity tmpEntity = new MyselfEntity();
        tmpEntity.Name = roleProxy.CurRoleData().name;
        tmpEntity.Sex = roleProxy.CurRoleData().sex;
        tmpEntity.ConfigBean = configBean;
        tmpEntity.AbName = configBean.AssetBundle;
        tmpEntity.ModelName = configBean.Model;
        // Starting energy is the slot count times the per-slot value, converted to int.
        tmpEntity.Mp = (int)(configBean.EnergySlot * configBean.Enegy);
        tmpEntity.OceanBornPos = gameProxy.RolePosition;
        tmpEntity.OceanBornRot = Quaternion.Euler(gameProxy.RoleDirection);
        Debug.LogError("OceanBornPos" + tmpEntity.OceanBornPos + " OceanBornRot" + tmpEntity.OceanBornRot);
        // Runs once the model has been created. The order matters: m_myselfEntity must be set
        // before __InitCamera and __InitUI, because both pass or use it.
        tmpEntity.CreateFinishCallback = (uint uuid, EntityParent e) =>
        {
            m_myselfEntity = (MyselfEntity)e;
            __InitCamera();
            __InitUI();

            m_initOceanProgress += 30f;
            creatureId = 0;
            Debug.Log("loading time  =" + (Time.realtimeSinceStartup - CustomScenesManager.loadingTime));
            // A topic id is checked against topics first and creatures second. For example, an id
            // present only in OceanCreatureMgr skips the jump and is kept in creatureId.
            if (m_topicId != 0)
            {
                if (ExcelParser.DataMgrBase<TopicMgr>.instance.GetDataById(m_topicId) != null)
                {
                    m_myselfEntity.Jump2TopicReq(m_topicId, true);
                }
                else if (ExcelParser.DataMgrBase<OceanCreatureMgr>.instance.GetDataById(m_topicId) != null)
                {
                    creatureId = m_topicId;
                }
            }
        };

        tmpEntity.CreateModel();
    }

    /// <summary>
    /// Creates one TopicEntranceItem per topic point, yielding a frame after each one. Every item
    /// shares one world-space canvas on the OceanTopic layer. initTopicCb fires when the completion
    /// count reaches the number of points. With no topic points, the callback never runs, and
    /// neither does player creation.
    /// </summary>
    IEnumerator __InitTopic(Action initTopicCb)
    {
        //创建主题叹号等特效
        GameObject topicRoot = new GameObject("TopicRoot");
        GameObject topicGo = new GameObject("CanvasGo");

        var canvas = topicGo.AddComponent<Canvas>();
        canvas.worldCamera = m_oceanCamera;

        var cs = topicGo.AddComponent<CanvasScaler>();
        cs.dynamicPixelsPerUnit = 10;

        topicGo.transform.SetParent(topicRoot.transform);
        topicGo.layer = Common.Utils.GetLayerByName(LayerEnum.OceanTopic);

        Dictionary<int, Vector3> topicPos = m_pointManager.TopicPointDic;
        float s = Time.realtimeSinceStartup;
        int initCount = 0;
        foreach (var temp in topicPos)
        {
            int topicId = temp.Key;
            string key = temp.Key.ToString();

            GameObject topicItemGo = new GameObject(key);
            topicItemGo.name = key;
            topicItemGo.transform.position = temp.Value;
            topicItemGo.transform.SetParent(topicRoot.transform);

            TopicEntranceItem tpItem = topicItemGo.AddComponent<TopicEntranceItem>();
            tpItem.Init(topicId, topicGo, () =>
            {
                initCount++;

                // A topic already in TopicTransPoint keeps its first position. The duplicate is
                // only logged.
                if (!m_pointManager.TopicTransPoint.ContainsKey(topicId))
                {
                    m_pointManager.TopicTransPoint.Add(topicId, tpItem.BallTrans.position);
                }
                else
                {
                    Debug.Log(topicId + ":已经存在课题表中！");
                }

                if (topicPos.Count == initCount)
                {
                    Debug.Log("课题特效实例化完成时间:" + (Time.realtimeSinceStartup - s));

                    initTopicCb?.Invoke();
                }
            });

            // The keys come from the TopicPointDic dictionary, so they are unique here. A second
            // run would throw, because m_topicItemDic is never cleared.
            m_topicItemDic.Add(topicId, tpItem);
            yield return 0;
        }
    }

    /// <summary>
    /// Places garbage on randomly chosen, distinct garbage points using a partial shuffle of point
    /// indices. Each placed item gets a rubbish id picked at random, and repeats are allowed.
    /// </summary>
    IEnumerator __InitGargabe()
    {
        yield return 0;

        GameObject topicRoot = new GameObject("GarbageRoot");
        topicRoot.layer = Common.Utils.GetLayerByName(LayerEnum.Garbage);

        List<Vector3> topicPos = m_pointManager.garbagePointList;
        System.Random random = new System.Random();
        int index = 0;
        string abName = Common.Utils.GetAssetName("GarbageItem", AssetSuffixEnum.prefab);
        string path = "maps_tropic01_ui_garbageitem";

        GameObjPool.GOLoader.LoadGo("GarbageItem", path, (GameObject prefab) =>
        {
            var identityIndex = new List<int>();
            for (int i = 0; i < topicPos.Count; i++)
            {
                identityIndex.Add(i);
            }

            var garbageConfig = ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.GetDataById(40010);

            var garbageIds = new List<int>();
            foreach (Rubbish_CNBean v in ExcelParser.DataMgrBase<Rubbish_CNMgr>.instance.idDataDic.Values)
            {
                garbageIds.Add(v.RubbishID);
            }

            // Global config 40010's Value1 sets how many items to place. It must not exceed the
            // number of points, or the index lookup goes out of range.
            for (int i = 0; i < garbageConfig.Value1; i++)
            {
                // Slot i swaps with a random slot in [i, Count), so no point is used twice. Slot 0
                // is forced to stay put, so point 0 is always used. Example with 5 points and 3
                // items: i=0 takes point 0; i=1 draws from 1..4, say 3, and takes point 3; i=2
                // draws from 2..4.
                int rndIndex = random.Next(i, topicPos.Count);

                if (i == 0)
                {
                    rndIndex = 0;
                }

                index = identityIndex[rndIndex];

                identityIndex[rndIndex] = identityIndex[i];
                identityIndex[i] = index;

                GameObject obj = GameObject.Instantiate(prefab);

                obj.transform.SetParent(topicRoot.transform);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.transform.position = topicPos[index];

                GarbageItem item = obj.GetComponent<GarbageItem>();

                m_garbageItemDic.Add(index, item);

                // The rubbish table must hold at least one row, otherwise indexing garbageIds
                // fails.
                item.Init(garbageIds[random.Next(0, garbageIds.Count)]);
            }
        });
    }

    /// <summary>
    /// Works like __InitGargabe, but places KnowledgeItem components on knowledge points. The count
    /// comes from global config 60002's Value1.
    /// </summary>
    IEnumerator __InitKnowledge()
    {
        yield return 0;

        GameObject knowledgeRoot = new GameObject("KnowledgeRoot");
        knowledgeRoot.layer = Common.Utils.GetLayerByName(LayerEnum.Knowledge);

        List<Vector3> knowledgePos = m_pointManager.KnowledgePointLise;
        System.Random random = new System.Random();
        int index = 0;
        string abName = Common.Utils.GetAssetName("KnowledgeItem", AssetSuffixEnum.prefab);
        string path = "maps_tropic01_ui_knowledgeitem";
        GameObjPool.GOLoader.LoadGo("KnowledgeItem", path, (GameObject prefab) =>
        {
            var identityIndex = new List<int>();
            for (int i = 0; i < knowledgePos.Count; i++)
            {
                identityIndex.Add(i);
            }

            var globalConfig = ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.GetDataById(60002);

            var knowledgeIds = new List<int>();
            foreach (Knowledge_CNBean v in ExcelParser.DataMgrBase<Knowledge_CNMgr>.instance.idDataDic.Values)
            {
                if (v.SenceID == this.m_mapId)
                {
                    knowledgeIds.Add(v.ID);
                }
            }

            // The same partial shuffle as for garbage: point 0 is always used, and the rest are
            // distinct random picks. The count must not exceed knowledgePos.Count.
            for (int i = 0; i < globalConfig.Value1; i++)
            {
                int rndIndex = random.Next(i, knowledgePos.Count);

                if (i == 0)
                {
                    rndIndex = 0;
                }

                index = identityIndex[rndIndex];

                identityIndex[rndIndex] = identityIndex[i];
                identityIndex[i] = index;

                GameObject obj = GameObject.Instantiate(prefab);

                obj.transform.SetParent(knowledgeRoot.transform);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.transform.position = knowledgePos[index];

                // The component is added here rather than fetched, unlike GarbageItem, which must
                // already be on its prefab.
                KnowledgeItem item = obj.AddComponent<KnowledgeItem>();

                m_knowledgeItemDic.Add(index, item);

                item.Init();
            }
        });
    }

    void __InitBoxCollider()
    {
        float startTime = Time.realtimeSinceStartup;
        GameObject colliderRoot = GameObject.Find("SceneRoot/Ocean001_colider01");
        if (colliderRoot != null)
        {
            // GetComponentsInChildren without arguments skips inactive children, so colliders on
            // disabled objects are not collected.
            BoxCollider[] boxColliderArray = colliderRoot.GetComponentsInChildren<BoxCollider>();

            m_boxColliderList.AddRange(boxColliderArray);

            Debug.Log("collider load Time:___" + (Time.realtimeSinceStartup - startTime) + " count:" + boxColliderArray.Length);
        }
    }

    /// <summary>
    /// Reuses the existing player manager if there is one, and calls OnInit on every map load.
    /// </summary>
    void __InitOtherPlayer()
    {
        if (m_otherPlayerMgr == null)
        {
            m_otherPlayerMgr = Core.TSingleton<GamePlayerEntityManager>.GetInstance();
        }

        m_otherPlayerMgr.OnInit();
    }

    /// <summary>
    /// Entering with a topic starts the camera watching the player directly. Otherwise it starts in
    /// the EnterGame state.
    /// </summary>
    void __InitCamera()
    {
        OceanCameraController.Init();
        m_cameraCtl = OceanCameraController.GetInstance();
        if (m_topicId != 0)
        {
            m_cameraCtl.ChangeCameraState(CameraStates.WatchMyselfEntity, m_myselfEntity);
        }
        else
        {
            m_cameraCtl.ChangeCameraState(CameraStates.EnterGame, m_myselfEntity);
        }
    }

    /// <summary>
    /// Fires LoadingFinish with an action that finishes the entry. With a topic, it may start the
    /// saved vehicle drive and hides the loading panel through the OceanPanel data. Without a
    /// topic, it plays the swim-in motion, hides the loading panel and plays a welcome voice.
    /// </summary>
    void __InitUI()
    {
        Debug.Log("__InitUI");
        m_loadingCount--;
        EventDispatcher.TriggerEvent<Action>("LoadingFinish", () =>
        {
            var uiData = new UIData();
            uiData.needHidePanelList.Add(PanelType.LoadingPanel);

            if (m_topicId != 0)
            {
                var proxy = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>();
                if (proxy.IsDriveVehicle)
                {
                    m_myselfEntity.PlayerStartDriveImmediately(() =>
                    {
                        // The vehicle's Action string is parsed by name into an AnimationKey.
                        // Enum.Parse throws if the name is not a member.
                        var animationKey = (MecanimBehaviour.AnimationKey)Enum.Parse(typeof(MecanimBehaviour.AnimationKey), m_myselfEntity.TargetVehicleConfig.Action);
                        m_myselfEntity.MecanimBehaviour.PlayAnimation(animationKey, true, 1.0f, false);
                        OceanCameraController.GetInstance().ChangeMotionState(CameraStates.Drive);
                        GetInstance().MyselfEntity.ChangeMotionState("Drive");
                    });
                }

                EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.OceanPanel, uiData);
            }
            else
            {
                MyselfEntity myEntity = GetInstance().MyselfEntity;

                myEntity.ChangeMotionState("SWIMINTOVIEW");

                Debug.Log("HideUIPanel");
                EventDispatcher.TriggerEvent("HideUIPanel", PanelType.LoadingPanel);

                DataStatisticsManager.SetPointData("FinishLoadMap1", PointDataType.Guide, InterfaceType.PayInterface);
                YouMengManager.SetGuideData("FinishLoadMap1");
            }

            if ((m_topicId == 0))
            {
                StartCoroutine(PlayWelcomVoiceAsync());
            }

            // The bubble manager is created at most once per manager, and never while a land scene
            // is current.
            if (m_oceanBubbleMgr == null && !Core.TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
            {
                m_oceanBubbleMgr = new OceanBubbleEffectManager();
                m_oceanBubbleMgr.Init();
            }
        });
    }

    private IEnumerator PlayWelcomVoiceAsync()
    {
        int voiceId = GetWelcomVoiceId();
        // In Chinese, the voice is looked up with the extra false argument and the coroutine then
        // waits 4 seconds. Other languages use the default lookup and do not wait.
        if (Core.TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
        {
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Core.TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(voiceId, false), Core.TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(voiceId, false));
            yield return new WaitForSeconds(4);
        }
        else
        {
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Core.TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(voiceId), Core.TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(voiceId));
        }
    }

    /// <summary>
    /// Per-region rotation counters, one per list entry. The list is static, so the counts survive
    /// map reloads within the process.
    /// </summary>
    static List<int> welcomeVoiceList = new List<int>
    { 0, 1, 1, 1 };

    /// <summary>
    /// The first time ever, this returns 260200 and saves the flag in role data. After that it
    /// returns a region base id plus a rotating offset.
    /// </summary>
    int GetWelcomVoiceId()
    {
        int voiceId = 260200;

        bool welcomeVoiceOver = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData().bWelcomeVoiceOver;
        if (!welcomeVoiceOver)
        {
            Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData().bWelcomeVoiceOver = true;
            Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().SaveData();

            return voiceId;
        }

        //进入海洋世界时播放对应海域的欢迎语音
        GameSceneType oceanType = Core.TSingletonM<CustomScenesManager>.GetInstance().CurGameScene;

        switch (oceanType)
        {
            case GameSceneType.Ocean001:
                voiceId = 281000;
                break;
            case GameSceneType.Ocean002:
                voiceId = 282000;
                break;
            case GameSceneType.Ocean003:
                voiceId = 283000;
                break;
            case GameSceneType.Ocean004:
                voiceId = 284000;
                break;
            case GameSceneType.Ocean005:
                voiceId = 285000;
                break;
            default:
                break;
        }

        // The remainder of the scene enum value picks the counter, so the result must fall in 1 to
        // 4 for this list. Example: a counter at 1 gives base+1 and becomes 2. After base+5 it
        // reaches 6 and wraps back to 1.
        int index = (int)oceanType % 10000;
        voiceId += welcomeVoiceList[index - 1];

        welcomeVoiceList[index - 1]++;

        if (welcomeVoiceList[index - 1] == 6)
        {
            welcomeVoiceList[index - 1] = 1;
        }

        return voiceId;
    }

    /// <summary>
    /// The point manager is created fresh each load, and its Init callback starts four independent
    /// loads: topic points, garbage points, knowledge points and paths. Only the topic branch leads
    /// on to player creation. The fish manager is initialised once the paths are ready.
    /// </summary>
    void __InitFish()
    {
        Action fishInitCallback = () =>
        {
            float s = Time.realtimeSinceStartup;
            //实例化多样的课题鱼
            //这里后面可能还会需要垃圾数据等等东西初始化后才是初始化课题鱼，这边用初始化回调实现，先后顺序
            m_pointManager.InitTopicPoint(() =>
            {
                Action initTopicCb = () =>
                {
                    __InitMyself();
                };

                TSingletonM<Main>.GetInstance().StartCoroutine(__InitTopic(initTopicCb));
            });

            // 初始化垃圾点数据

            m_pointManager.InitGarbagePoint(() =>
            {
                TSingletonM<Main>.GetInstance().StartCoroutine(__InitGargabe());
            });

            m_pointManager.InitKnowledgePoint(() =>
            {
                TSingletonM<Main>.GetInstance().StartCoroutine(__InitKnowledge());
            });

            m_pointManager.InitPath(() =>
            {
                Debug.Log("开始初始化鱼");
                m_initOceanProgress += 40f;
                m_fishEntityMgr = Core.TSingleton<CreatureEntityManager>.GetInstance();
                m_fishEntityMgr.Init(m_mapId, null);
            });
        };

        m_pointManager = new OceanPointManager();
        m_pointManager.Init(fishInitCallback);
    }

    //此函数每次切换地图场景的时候会重新设置水面Shader
    void ShaderRecoverWaterSuface(GameObject waterSurface)
    {
        Renderer render = waterSurface.GetComponent<Renderer>();
        if (render.sharedMaterial != null)
        {
            Shader shader = Shader.Find(render.sharedMaterial.shader.name);
            render.sharedMaterial.shader = shader;
        }
        else
        {
            if (render.material != null)
            {
                Shader shader = Shader.Find(render.sharedMaterial.shader.name);
                render.sharedMaterial.shader = shader;
            }
        }
    }
    #endregion

}
