/*
 * Caches spawn positions and movement paths read from a per-map configuration prefab that is
 * loaded from an asset bundle. Init must complete, and its callback fire, before any member that
 * reads the prefab, because each of them dereferences oceanPointPrefab without a null check.
 * InitTopicPoint, InitGarbagePoint, InitKnowledgePoint and InitPath each fill one cache from a
 * named child group of the prefab, then invoke their callback synchronously. Static plant and
 * vehicle positions are filled lazily on a lookup miss instead. Topic rows from TopicMgr and map
 * rows from MapMgr decide which topic points belong to the current map.
 */
using System;
using System.Collections.Generic;
using Core;
using Common;
using PathCreation;
using ResourceLoader;
using UnityEngine;

/// <summary>
/// Holds one loaded prefab at a time; every cache below describes that prefab until the next Init
/// replaces it.
/// </summary>
public class OceanPointManager
{
    private GameObject oceanPointPrefab;

    /// <summary>
    /// Bundle name of the currently loaded prefab, kept so the next Init can unload it.
    /// </summary>
    private string m_loadedAbName;

    private OceanPoint m_bornPoint;

    /// <summary>
    /// Shared by fish paths from InitPath and vehicle paths from GetVehicleBorn, keyed by the
    /// GameObject name, so GetMovePath serves both.
    /// </summary>
    private Dictionary<string, VertexPath> m_fishMovePath;

    private int excuteCount;
    private const int MaxExcuteCount = 2;

    /// <summary>
    /// Topic ID to the position of its QuestionBornPoint child, filled by InitTopicPoint.
    /// </summary>
    private Dictionary<int, Vector3> m_topicPointDic;

    /// <summary>
    /// 传送点建造课题物
    /// </summary>
    public Dictionary<int, Vector3> m_topicTransPoint;
    
    /// <summary>
    /// Topic ID to the position of the first child under that topic's point; only topics whose
    /// point has children get an entry.
    /// </summary>
    private Dictionary<int, Vector3> m_topicLandTransPoint;

    /// <summary>
    /// Static植物类型的出生点字典
    /// </summary>
    public Dictionary<string, Vector3> m_staticPlantBornPointDic;

    /// <summary>
    /// 海洋载具的出生点
    /// </summary>
    private Dictionary<string, Vector3> m_vehiclePointDic;

    /// <summary>
    /// 垃圾堆出生点
    /// </summary>
    private List<Vector3> m_garbagePointList;

    /// <summary>
    /// 海洋知识点
    /// </summary>
    private List<Vector3> m_knowledgePointList;

    public OceanPointManager()
    {
        m_bornPoint = new OceanPoint();
        m_fishMovePath = new Dictionary<string, VertexPath>();

        m_topicPointDic = new Dictionary<int, Vector3>();
        m_topicTransPoint = new Dictionary<int, Vector3>();
        m_topicLandTransPoint = new Dictionary<int, Vector3>();
        m_staticPlantBornPointDic = new Dictionary<string, Vector3>();
        m_vehiclePointDic = new Dictionary<string, Vector3>();
        m_garbagePointList = new List<Vector3>();
        m_knowledgePointList = new List<Vector3>();
    }

    /// <summary>
    /// Returns the same shared OceanPoint instance on every call and overwrites its fields in
    /// place, so any reference a caller keeps changes on the next read. When the BornPoint group or
    /// the named child is missing, the previous position and rotation are returned unchanged.
    /// </summary>
    public OceanPoint BornPoint
    {
        get
        {
            Transform pointTransform = oceanPointPrefab.transform;
            Transform bornPointTransform = pointTransform.Find("BornPoint");
            if (bornPointTransform != null)
            {
                // The map ID comes from OceanWorldManager here, while the Init methods use the
                // current scene from CustomScenesManager.
                int mapId = OceanWorldManager.GetInstance().MapId;

                string bornPointName = string.Empty;
                // The first trail row whose Map matches wins, in the dictionary's enumeration
                // order; later matches are ignored.
                foreach (TrailBean trailBean in TrailMgr.instance.idDataDic.Values)
                {
                    if (trailBean.Map == mapId)
                    {
                        bornPointName = trailBean.BornPoint;
                        break;
                    }
                }
                Transform bornPointChild = bornPointTransform.Find(bornPointName);
                GameObject bornPoint = bornPointChild != null ? bornPointChild.gameObject : null;
                if (bornPoint != null)
                {
                    m_bornPoint.position = bornPoint.transform.position;
                    m_bornPoint.direction = bornPoint.transform.rotation;
                }
                else
                {
                    UnityEngine.Debug.LogError("未找到出生点!" + bornPointName);
                }
            }

            return m_bornPoint;
        }
    }

    public Dictionary<int, Vector3> TopicPointDic
    {
        get
        {
            return m_topicPointDic;
        }
    }

    public Dictionary<int, Vector3> TopicTransPoint
    {
        get
        {
            return m_topicTransPoint;
        }

        set
        {
            m_topicTransPoint = value;
        }
    }

    public Dictionary<int, Vector3> TopicLandTransPoint
    {
        get
        {
            return m_topicLandTransPoint;
        }

        set
        {
            m_topicLandTransPoint = value;
        }
    }

    public Dictionary<string, Vector3> StaticPlantBornPointDic
    {
        get
        {
            return m_staticPlantBornPointDic;
        }
    }

    public Dictionary<string, Vector3> VehiclePointDic
    {
        get
        {
            return m_vehiclePointDic;
        }

        set
        {
            m_vehiclePointDic = value;
        }
    }

    public List<Vector3> garbagePointList
    {
        get
        {
            return m_garbagePointList;
        }
    }

    public List<Vector3> KnowledgePointLise
    {
        get
        {
            return m_knowledgePointList;
        }
    }

    /// <summary>
    /// Returns null and logs an error when no fish or vehicle path has this name; a vehicle path
    /// only exists after a GetVehicleBorn call has scanned the vehicle group.
    /// </summary>
    public VertexPath GetMovePath(string name)
    {
        VertexPath res = null;
        if (m_fishMovePath.TryGetValue(name,out res))
        {
            return res;
        }
        Debug.LogError("未找到路径:" + name);
        return res;
    }

    /// <summary>
    /// Unknown IDs log a message and return Vector3.zero, so a zero result cannot be told apart
    /// from a point stored at the origin.
    /// </summary>
    public Vector3 GetTopicTransPoint(int id)
    {
        Vector3 pos = Vector3.zero;
        if (!m_topicTransPoint.TryGetValue(id, out pos))
        {
            Debug.Log("课题传送点不存在:" + id);
        }
        return pos;
    }
    /// <summary>
    /// Linear scan of the topic table comparing the Position column; the first matching row's ID is
    /// returned, and 0 when none matches.
    /// </summary>
    public int GetTopicIdByPosName(string tPosName)
    {
        foreach (var item in TopicMgr.instance.idDataDic.Values)
        {
            if (((TopicBean)item).Position == tPosName)
            {
                return ((TopicBean)item).ID;
            }
        }
        Debug.Log("课题名称在表中不存在,查不到id:" + tPosName);
        return 0;
    }

    /// <summary>
    /// Lazy cache: a miss rescans every child of StaticBornPoint, overwriting entries by name, then
    /// retries. A name that never exists triggers a full rescan on each call and returns the
    /// default Vector3.zero from TryGetValue.
    /// </summary>
    public Vector3 GetStaticPlantBorn(string name)
    {
        Vector3 pos;
        if (!m_staticPlantBornPointDic.TryGetValue(name, out pos))
        {
            Transform pointTransform = oceanPointPrefab.transform;

            Transform staticPlantTransform = pointTransform.Find("StaticBornPoint");
            if (staticPlantTransform != null)
            {
                int num = staticPlantTransform.childCount;
                for (int i = 0; i < num; i++)
                {
                    GameObject obj = staticPlantTransform.GetChild(i).gameObject;
                    m_staticPlantBornPointDic[obj.name] = obj.transform.position;
                }
            }

            if (!m_staticPlantBornPointDic.TryGetValue(name, out pos))
            {
                Debug.Log("植物点不存在:" + name);
            }
        }
        return pos;
    }

    /// <summary>
    /// Same lazy pattern as GetStaticPlantBorn, over the VehicleBornPoint group. Each rescan also
    /// registers any PathCreator path on those children, so vehicle paths appear in GetMovePath
    /// only after the first miss here.
    /// </summary>
    public Vector3 GetVehicleBorn(string name)
    {
        Vector3 pos;
        if (!m_vehiclePointDic.TryGetValue(name, out pos))
        {
            Transform pointTransform = oceanPointPrefab.transform;

            Transform staticPlantTransform = pointTransform.Find("VehicleBornPoint");
            if (staticPlantTransform != null)
            {
                int num = staticPlantTransform.childCount;
                for (int i = 0; i < num; i++)
                {
                    GameObject obj = staticPlantTransform.GetChild(i).gameObject;
                    m_vehiclePointDic[obj.name] = obj.transform.position;
                    __GetHotAirPath(obj.transform);
                }
            }
            
            if (!m_vehiclePointDic.TryGetValue(name, out pos))
            {
                Debug.Log("植物点不存在:" + name);
            }
        }
        return pos;
    }

    /// <summary>
    /// Unlike InitPath, an existing entry with the same name is overwritten, so a vehicle path
    /// replaces a fish path of that name.
    /// </summary>
    private void __GetHotAirPath(Transform transform)
    {
        var pathCreator = transform.GetComponent<PathCreator>();
        if (pathCreator == null)
        {
            return;
        }
        var path = pathCreator.path;
        var pathName = transform.name;
        if (!m_fishMovePath.ContainsKey(pathName))
        {
            m_fishMovePath.Add(transform.name, path);
        }
        else
        {
            m_fishMovePath[pathName] = path;
        }
    }

    public Vector3 GetTopicPointById(int id)
    {
        return Vector3.zero;
    }

    /// <summary>
    /// 初始化OceanPoint
    /// </summary>
    public void Init(Action callback)
    {
        // Init starts the asynchronous load; the caches are cleared and the callback runs only
        // when the load completes.
        ResourceManagerNew resManager = TSingleton<ResourceManagerNew>.GetInstance();

        excuteCount = 2;

        int curWorldID = (int)CustomScenesManager.GetInstance().CurGameScene;
        string assetName = Utils.GetAssetName(MapMgr.instance.GetDataById(curWorldID).MapConfig, AssetSuffixEnum.prefab);
        string abName = MapMgr.instance.GetDataById(curWorldID).MapConfigAbname;
        if (oceanPointPrefab != null)
        {
            // Releases the bundle from the previous Init before loading the next one; on the first
            // call the prefab is still null, so nothing is unloaded.
            resManager.UnloadAssetByAssetBundleName(m_loadedAbName, true);
        }
        
        // Asset and bundle names both come from the MapBean of the current scene ID.
        resManager.LoadAssetAsync<GameObject>(assetName, abName, (obj) =>
        {
            oceanPointPrefab = obj;
            m_loadedAbName = abName;
            // Clearing happens inside the load callback, so callers see empty caches only once the
            // new prefab is in place. m_topicTransPoint is not cleared and keeps whatever was
            // assigned through TopicTransPoint.
            m_fishMovePath.Clear();
            m_topicPointDic.Clear();
            m_topicLandTransPoint.Clear();
            m_staticPlantBornPointDic.Clear();
            m_vehiclePointDic.Clear();
            m_garbagePointList.Clear();
            m_knowledgePointList.Clear();
            if (callback != null)
            {
                callback();
            }
        });
    }

    /// <summary>
    /// 课题出生点
    /// </summary>
    /// <param name="cb"></param>
    public void InitTopicPoint(Action cb)
    {
        //地图ID
        int worldId = (int)CustomScenesManager.GetInstance().CurGameScene;
        // The enum is cast back to int to compare with the TopicBean AssetModule column.
        int assetModule = (int)GetAssetModuleByMapId(worldId);

        // Requires a QuestionBornPoint child; without it questionBornTransform is null and the
        // Find inside the loop throws.
        Transform pointTransform = oceanPointPrefab.transform;
        //得到课题点的Transform
        Transform questionBornTransform = pointTransform.Find("QuestionBornPoint");
        //得到课题表里的数据
        var allTopicData = TopicMgr.instance.idDataDic;
        foreach (var kv in allTopicData)
        {
            TopicBean bean = kv.Value as TopicBean;

            //如果表中的资源模块为当前场景的资源模块
            if (bean.AssetModule == assetModule)
            {
                Transform posData = questionBornTransform.Find(bean.Position);
                if (posData != null)
                {
                    // Duplicate IDs are skipped with an error. Calling InitTopicPoint twice
                    // without an Init in between hits this branch for every matching topic,
                    // because the first call's entries are still present.
                    if (m_topicPointDic.ContainsKey(bean.ID))
                    {
                        Debug.LogError("表中存在多条相同路径:" + bean.Position);
                        continue;
                    }

                    m_topicPointDic.Add(bean.ID, posData.position);

                    if (posData.childCount > 0)
                    {
                        // Only the first child is read. For example, topic 101 whose point P1 has
                        // children A and B stores P1 in m_topicPointDic and A in
                        // m_topicLandTransPoint.
                        m_topicLandTransPoint.Add(bean.ID, posData.GetChild(0).position);
                    }
                }
                else
                {
                    Debug.LogError("场景预制体中未找到课题出生点:" + bean.Position);
                }
            }
        }
        
        if (cb != null)
        {
            cb();
        }
    }

    /// <summary>
    /// 垃圾堆点
    /// </summary>
    /// <param name="cb"></param>
    public void InitGarbagePoint(Action cb)
    {
        //地图ID
        int worldId = (int)CustomScenesManager.GetInstance().CurGameScene;
        int assetModule = (int)GetAssetModuleByMapId(worldId);

        Transform pointTransform = oceanPointPrefab.transform;
        Transform questionBornTransform = pointTransform.Find("RubbishPoint");

        var allTopicData = TopicMgr.instance.idDataDic;
        // The list is cleared first, so each call holds only the current prefab's positions.
        m_garbagePointList.Clear();
        // Requires a RubbishPoint child; every direct child contributes one position, in sibling
        // order.
        for (int i = 0; i < questionBornTransform.childCount; i++)
        {
            m_garbagePointList.Add(questionBornTransform.GetChild(i).position);
        }
        if (cb != null)
        {
            cb();
        }
    }

    /// <summary>
    /// 知识点
    /// </summary>
    /// <param name="cb"></param>
    public void InitKnowledgePoint(Action cb)
    {
        Transform pointTransform = oceanPointPrefab.transform;
        Transform questionBornTransform = pointTransform.Find("KnowledgePoint");

        // Like InitGarbagePoint, the list is cleared first.
        m_knowledgePointList.Clear();
        // Requires a KnowledgePoint child; direct children only, in sibling order.
        for (int i = 0; i < questionBornTransform.childCount; i++)
        {
            m_knowledgePointList.Add(questionBornTransform.GetChild(i).position);
        }
        if (cb != null)
        {
            cb();
        }
    }

    /// <summary>
    /// 初始化鱼路径
    /// </summary>
    /// <param name="cb"></param>
    public void InitPath(Action cb)
    {
        Transform pointTransform = oceanPointPrefab.transform;
        Transform fishBornTransform = pointTransform.Find("FishBornPoint");
        if (fishBornTransform != null)
        {
            // GetComponentsInChildren searches FishBornPoint itself and all its descendants, not
            // just direct children.
            PathCreator[] pathCreators = fishBornTransform.GetComponentsInChildren<PathCreator>();

            for (int i = 0; i < pathCreators.Length; ++i)
            {
                var pathCreators2 = pathCreators[i];
                // The first PathCreator with a given name wins; later ones with the same name are
                // silently skipped, and the list is not cleared here but in Init.
                if (!m_fishMovePath.ContainsKey(pathCreators[i].name))
                {
                    try
                    {
                        // Reading the path property can throw for a malformed path; the exception
                        // is logged and that path is left out so the remaining ones still load.
                        var path =
                        pathCreators2.path;
                        m_fishMovePath.Add(pathCreators[i].name, path);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogError("路径出错，检查Oceanpoint：" + pathCreators[i].name + ":" + e.Message);
                    }
                }
            }
        }

        if (cb != null)
        {
            cb();
        }
    }

    /// <summary>
    /// Throws if MapMgr has no row for the ID, since mapBean is dereferenced directly.
    /// </summary>
    private AssetModule GetAssetModuleByMapId(int mapid)
    {
        MapBean mapBean = MapMgr.instance.GetDataById(mapid);
        return (AssetModule)mapBean.AssetModule;
    }

}

/// <summary>
/// Plain data holder; OceanPointManager sets position and direction but never name.
/// </summary>
public class OceanPoint
{
    /// <summary>
    /// 对象名
    /// </summary>
    public string name;
    /// <summary>
    /// 位置
    /// </summary>
    public Vector3 position;
    /// <summary>
    /// 方向
    /// </summary>
    public Quaternion direction;

}
