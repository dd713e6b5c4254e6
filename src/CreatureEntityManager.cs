/*
 * Loads the fish, static plant and vehicle entities configured for one ocean map, keeps each kind
 * indexed by UUID, and tracks which creature types currently have a name tip or food tip shown.
 * Init filters each config table by MapID, makes a root GameObject, and creates one entity per
 * matching row. Each entity's CreateFinishCallback registers it through AddFish, AddStaticPlant or
 * AddVehicle and counts down toward the caller's callback. Fish are created across frames by a
 * coroutine run on the Main singleton, which StopLoadCreatureIEnumtor can halt, while plants and
 * vehicles are created in one pass. Destory releases every model and empties all collections, and
 * AddEatenFish ties a fish entity to the player's hunt, a sound and an effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common;
using ExcelParser;
using Core;
using Entity;

/// <summary>
///实体管理器：单例实现
/// </summary>
public class CreatureEntityManager : TSingleton<CreatureEntityManager>
{

    /// <summary>
    /// Creations since the last yield in __LoadFishShool; it is a field, so the count carries over
    /// between loads and is reset only when the coroutine yields.
    /// </summary>
    public int curInitFishCount;
    /// <summary>
    /// Threshold for yielding: a yield happens once the counter goes past this value, so with 1 the
    /// coroutine creates at most two fish per frame after the first frame.
    /// </summary>
    public const int MaxInitFishCount = 1;
    /// <summary>
    /// Enumerator of the running fish load, kept so StopLoadCreatureIEnumtor can stop that exact
    /// coroutine; each InitFishSchool call replaces it.
    /// </summary>
    IEnumerator m_loadFishIEnumtor = null;
    //鱼实体
    Dictionary<uint,FishFlockEntity> m_entityDic;
    /// <summary>
    /// Mirrors m_entityDic in insertion order; AddFish adds to both together, and the list is what
    /// Destory, StopAllFishMove and AddEatenFish walk.
    /// </summary>
    List<FishFlockEntity> m_entityList;
    //植物实体
    Dictionary<uint,PlantEntity> m_plantEnityDic;
    List<PlantEntity> m_plantEnityList;

    //载具实体
    Dictionary<uint,VehicleEntity> m_vehicleEnityDic;
    List<VehicleEntity> m_vehicleEnityList;

    //展示的鱼
    Dictionary<string, uint> m_showTimeEntityDic;
    //植物实体
    Dictionary<string, uint> m_showPlantEnityDic;
    //载具实体
    Dictionary<string, uint> m_showVehicleEnityDic;
    //吃鱼的鱼
    Dictionary<string, uint> m_foodEntityDic;

    /// <summary>
    /// Effect prefab name, built once in the constructor and used by __EatenFish together with the
    /// bundle name below.
    /// </summary>
    string m_eatenFishEffectName;
    const string m_effectAssetName = "effect_scene";

    public CreatureEntityManager() {
        m_entityDic = new Dictionary<uint,FishFlockEntity>();
        m_entityList = new List<FishFlockEntity>();
        m_plantEnityDic = new Dictionary<uint, PlantEntity>();
        m_plantEnityList = new List<PlantEntity>();
        m_vehicleEnityDic = new Dictionary<uint, VehicleEntity>();
        m_vehicleEnityList = new List<VehicleEntity>();

        m_showTimeEntityDic = new Dictionary<string, uint>();
        m_showPlantEnityDic = new Dictionary<string, uint>();
        m_showVehicleEnityDic = new Dictionary<string, uint>();

        m_foodEntityDic = new Dictionary<string, uint>();
        m_eatenFishEffectName = Utils.GetAssetName("eat_fish", AssetSuffixEnum.prefab);
    }

    /// <summary>
    /// Returns the live dictionary itself, so callers that change it change this manager's state.
    /// </summary>
    public Dictionary<string, uint> ShowTimeEntityDic
    {
        get
        {
            return m_showTimeEntityDic;
        }
    }

    public Dictionary<string, uint> FoodEntityDic {
        get {
            return m_foodEntityDic;
        }
    }

    public Dictionary<uint, FishFlockEntity> EntityDic
    {
        get { return m_entityDic; }
    }

    public Dictionary<string, uint> ShowPlantEnityDic {
        get { return m_showPlantEnityDic; }
    }

    public Dictionary<string, uint> ShowVehicleEnityDic
    {
        get { return m_showVehicleEnityDic; }
    }

    public List<VehicleEntity> VehicleEnityList
    {
        get { return m_vehicleEnityList; }
    }

    /// <summary>
    /// Starts all three loads with the same callback; fish creation continues over later frames,
    /// while plant and vehicle creation is requested right away.
    /// </summary>
    public void Init(int oceanMapId, Action callback)
    {
        InitFishSchool(oceanMapId, callback);
        InitStaticPlants(oceanMapId, callback);
        InitVehicleSchool(oceanMapId, callback);
    }

    /// <summary>
    /// Collects the StaticSchoolBean rows whose MapID equals oceanMapId; with no rows it invokes
    /// the callback at once and creates no root.
    /// </summary>
    private void InitStaticPlants(int oceanMapId, Action callback) {
        List<StaticSchoolBean> staticConfigList = new List<StaticSchoolBean>();
        var configs = DataMgrBase<StaticSchoolMgr>.instance.idDataDic;
        foreach (var item in configs)
        {
            var bean = item.Value as StaticSchoolBean;
            if (oceanMapId == bean.MapID)
            {
                staticConfigList.Add(bean);
            }
        }
        if (staticConfigList.Count == 0) {
            if (callback != null)
            {
                callback();
            }
            return;
        }
        // The root sits at the origin with unit scale on the Fish layer, so children placed under
        // it keep their own positions unchanged.
        GameObject root = new GameObject("StaticPlantRoot");
        root.layer = Utils.GetLayerByName(LayerEnum.Fish);
        root.transform.position = Vector3.zero;
        root.transform.localScale = Vector3.one;
        int initPlantCount = staticConfigList.Count;
        LoadPlants(staticConfigList, root, initPlantCount, callback);
    }

    /// <summary>
    /// Same flow as InitStaticPlants, but over VehicleSchoolBean rows, and it logs the map id and
    /// the number of vehicles found.
    /// </summary>
    private void InitVehicleSchool(int oceanMapId, Action callback)
    {
        Debug.LogWarning("oceanMapId:" + oceanMapId);
        List<VehicleSchoolBean> staticConfigList = new List<VehicleSchoolBean>();
        var configs = DataMgrBase<VehicleSchoolMgr>.instance.idDataDic;
        foreach (var item in configs)
        {
            var bean = item.Value as VehicleSchoolBean;
            if (oceanMapId == bean.MapID)
            {
                staticConfigList.Add(bean);
            }
        }
        if (staticConfigList.Count == 0)
        {
            if (callback != null)
            {
                callback();
            }
            return;
        }
        GameObject root = new GameObject("VehicleRoot");
        root.layer = Utils.GetLayerByName(LayerEnum.Fish);
        root.transform.position = Vector3.zero;
        root.transform.localScale = Vector3.one;
        int initPlantCount = staticConfigList.Count;
        Debug.LogWarning("initVehicleCount:" + initPlantCount);
        LoadVehicle(staticConfigList, root, initPlantCount, callback);
    }

    /// <summary>
    /// Unlike the plant and vehicle paths, there is no early return for an empty list; the root is
    /// always made and the coroutine always started.
    /// </summary>
    private void InitFishSchool(int oceanMapId, Action callback)
    {
        List<FishSchoolBean> fishConfigList = new List<FishSchoolBean>();
        var fishConfigs = DataMgrBase<FishSchoolMgr>.instance.idDataDic;
        foreach (var item in fishConfigs)
        {
            var bean = item.Value as FishSchoolBean;
            if (oceanMapId == bean.MapID) {
                fishConfigList.Add(bean);
            }
        }
        GameObject root = new GameObject("FishRoot");
        root.layer = Utils.GetLayerByName(LayerEnum.Fish);
        root.transform.position = Vector3.zero;
        root.transform.localScale = Vector3.one;
        int initFishCount = fishConfigList.Count;
        // The enumerator is stored before being started so it can later be passed to
        // StopCoroutine.
        m_loadFishIEnumtor = __LoadFishShool(fishConfigList, root, initFishCount, callback);
        TSingletonM<Main>.GetInstance().StartCoroutine(m_loadFishIEnumtor);
    }

    /// <summary>
    /// With MaxInitFishCount 1 and the counter starting at 0, fish 0 is created in the first frame,
    /// then the coroutine yields before fish 1, 3, 5 and so on, giving fish 1 and 2 in the next
    /// frame, fish 3 and 4 after that.
    /// </summary>
    IEnumerator __LoadFishShool(List<FishSchoolBean> oceanFishSchoolList, GameObject root, int initFishCount, Action callback)
    {
        for (int i = 0; i < oceanFishSchoolList.Count; i++)
        {
            curInitFishCount++;
            if (curInitFishCount > MaxInitFishCount)
            {
                curInitFishCount = 0;
                yield return 0;
            }
            FishSchoolBean fsb = oceanFishSchoolList[i];
            // The creature config is looked up by the school row's CreatureID and shared by the
            // entity as its config.
            OceanCreatureBean ocb = DataMgrBase<OceanCreatureMgr>.instance.GetDataById(fsb.CreatureID);
            FishFlockEntity fish = new FishFlockEntity();
            fish.UUID = Utils.GetFishUUID();
            fish.config = ocb;
            fish.fishSchoolConfig = fsb;
            fish.ParentRoot = root.transform;
            fish.Path = OceanWorldManager.GetInstance().GetPath(fsb.RouteID);
            // A missing route is only logged; the fish is still created with a null Path.
            if (fish.Path == null)
            {
                Debug.LogError("路径错误：" + fish.config.ID);
            }
            // Every lambda from one call captures the same initFishCount parameter, so the count
            // falls once per finished fish; with 3 fish it goes 3, 2, 1, 0, and only the last
            // completion fires the event and the callback.
            fish.CreateFinishCallback = (uuid, e) =>
            {
                AddFish(uuid, (FishFlockEntity)e);
                initFishCount--;
                if (initFishCount <= 0)
                {
                    // The FinishLoadFish event is raised before the caller's callback runs.
                    EventDispatcher.TriggerEvent("FinishLoadFish");
                    if (callback != null)
                    {
                        callback();
                    }
                }
            };
            fish.CreateModel();
        }

    }

    /// <summary>
    /// Requires an object named "zhiwu" in the scene; it is moved under the new root, and the
    /// plants are parented to it rather than to the root directly.
    /// </summary>
    void LoadPlants(List<StaticSchoolBean> oceanStaticPlantList, GameObject root, int initPlantCount, Action callback)
    {
        GameObject plantRoot = GameObject.Find("zhiwu");
        plantRoot.transform.SetParent(root.transform);
        for (int i = 0; i < oceanStaticPlantList.Count; i++)
        {
            StaticSchoolBean ssb = oceanStaticPlantList[i];
            OceanCreatureBean ocb = DataMgrBase<OceanCreatureMgr>.instance.GetDataById(ssb.CreatureID);
            PlantEntity plant = new PlantEntity();
            plant.UUID = Utils.GetStaticPlantUUID();
            plant.config = ocb;
            plant.staticPlantConfig = ssb;
            plant.ParentRoot = plantRoot.transform;
            // The spawn point comes from the world manager by the row's RouteID, the same field
            // fish use for their path.
            plant.PlantBronPos = OceanWorldManager.GetInstance().GetPlantBronPoint(ssb.RouteID);

            // Same shared countdown as the fish path: the callback runs when the last plant
            // reports creation.
            plant.CreateFinishCallback = (uuid, e) =>
            {
                AddStaticPlant(uuid, (PlantEntity)e);
                initPlantCount--;
                if (initPlantCount <= 0)
                {
                    if (callback!=null)
                    {
                        callback();
                    }
                }
            };
            plant.CreateModel();
        }
        
    }

    /// <summary>
    /// Mirrors LoadPlants for vehicles, using the scene object "zaiju" as the parent and
    /// VehicleBaseBean rows as config.
    /// </summary>
    void LoadVehicle(List<VehicleSchoolBean> oceanStaticPlantList, GameObject root, int initPlantCount, Action callback)
    {
        GameObject plantRoot = GameObject.Find("zaiju");
        plantRoot.transform.SetParent(root.transform);
        for (int i = 0; i < oceanStaticPlantList.Count; i++)
        {
            VehicleSchoolBean ssb = oceanStaticPlantList[i];
            VehicleBaseBean ocb = DataMgrBase<VehicleBaseMgr>.instance.GetDataById(ssb.CreatureID);
            VehicleEntity vehicle = new VehicleEntity();
            vehicle.UUID = Utils.GetVehicleUUID();
            vehicle.vehicleBeanConfig = ocb;
            vehicle.vehicleShoolConfig = ssb;
            vehicle.ParentRoot = plantRoot.transform;
            vehicle.VehicleBronPos = OceanWorldManager.GetInstance().GetVehicleBronPoint(ssb.RouteID);

            vehicle.CreateFinishCallback = (uuid, e) =>
            {
                AddVehicle(uuid, (VehicleEntity)e);
                initPlantCount--;
                if (initPlantCount <= 0)
                {
                    if (callback != null)
                    {
                        callback();
                    }
                }
            };

            vehicle.CreateModel();

            // Right after CreateModel is requested, an object named after the vehicle is looked up
            // under "SceneRoot"; if it exists it gets an OceanVechileTitle bound to this vehicle's
            // UUID.
            GameObject vehicleGo = GameObject.Find("SceneRoot/" + ocb.VehicleName);
            if (vehicleGo != null)
            {
                OceanVechileTitle comp = vehicleGo.AddComponent<OceanVechileTitle>();
                comp.Init(vehicle.UUID);
            }
        }

    }

    /// <summary>
    /// Calls ReleaseModel on every fish, plant and vehicle, then clears all entity collections and
    /// every tip dictionary; it does not stop the fish coroutine, which is
    /// StopLoadCreatureIEnumtor's job.
    /// </summary>
    public void Destory()
    {
        for (int i = 0; i < m_entityList.Count; i++)
        {
            FishFlockEntity f = m_entityList[i];
            f.ReleaseModel();
        }

        for (int i = 0; i < m_plantEnityList.Count; i++)
        {
            PlantEntity p = m_plantEnityList[i];
            p.ReleaseModel();
        }

        for (int i = 0; i < m_vehicleEnityList.Count; i++)
        {
            VehicleEntity v = m_vehicleEnityList[i];
            v.ReleaseModel();
        }
        m_entityList.Clear();
        m_entityDic.Clear();
        m_plantEnityList.Clear();
        m_plantEnityDic.Clear();
        m_vehicleEnityList.Clear();
        m_vehicleEnityDic.Clear();
        m_foodEntityDic.Clear();
        m_showTimeEntityDic.Clear();
        m_showPlantEnityDic.Clear();
        m_showVehicleEnityDic.Clear();
    }

    /// <summary>
    /// Stops the stored fish coroutine and drops the handle, so a second call does nothing.
    /// </summary>
    public void StopLoadCreatureIEnumtor()
    {
        if (m_loadFishIEnumtor != null)
        {
            TSingletonM<Main>.GetInstance().StopCoroutine(m_loadFishIEnumtor);
            m_loadFishIEnumtor = null;
        }
    }

    /// <summary>
    /// Returns null when the UUID is not registered, via TryGetValue leaving the default.
    /// </summary>
    public FishFlockEntity GetFishFlockEntityByUUID(uint id)
    {
        FishFlockEntity FlockEntity =null;
        m_entityDic.TryGetValue(id, out FlockEntity);
        return FlockEntity;
    }

    public PlantEntity GetPlantEntityByUUID(uint id)
    {
        PlantEntity FlockEntity = null;
        m_plantEnityDic.TryGetValue(id, out FlockEntity);
        return FlockEntity;
    }

    public VehicleEntity GetVehicleEntityByUUID(uint id)
    {
        VehicleEntity FlockEntity = null;
        m_vehicleEnityDic.TryGetValue(id, out FlockEntity);
        return FlockEntity;
    }

    /// <summary>
    /// Linear search by vehicle config ID rather than UUID; returns the first match found in
    /// dictionary order, or null.
    /// </summary>
    public VehicleEntity GetVehicleEntityById(int id)
    {
        VehicleEntity FlockEntity = null;
        foreach (VehicleEntity vehicle in m_vehicleEnityDic.Values)
        {
            if (id == vehicle.vehicleBeanConfig.ID)
            {
                FlockEntity = vehicle;
                break;
            }
        }
        return FlockEntity;
    }

    /// <summary>
    /// Searches by creature config ID, fish before plants, returning the first match; vehicles are
    /// not searched, and null comes back when nothing matches.
    /// </summary>
    public EntityParent GetEntityById(uint id)
    {
        EntityParent FlockEntity = null;
        foreach (FishFlockEntity entity in m_entityDic.Values)
        {
            if (id == entity.config.ID) {
                FlockEntity = entity;
                return FlockEntity;
            }
        }
        foreach (PlantEntity entity in m_plantEnityDic.Values){
            if (id == entity.config.ID)
            {
                FlockEntity = entity;
                return FlockEntity;
            }
        }
        return FlockEntity;
    }

    /// <summary>
    /// Capacity comes from the current map's FishNameNum; with FishNameNum 3 and three entries
    /// held, count is 0 and the call is ignored.
    /// </summary>
    public void AddShowTimeFish(string fishType, uint id)
    {
        int oceanID = OceanWorldManager.GetInstance().MapId;
        MapBean mbOcean = DataMgrBase<MapMgr>.instance.GetDataById(oceanID);
        int count = mbOcean.FishNameNum - m_showTimeEntityDic.Count;
        if (count <= 0)
        {
            return;
        }
        // A type already present keeps its first id; a later entity of the same type does not
        // replace it.
        if (m_showTimeEntityDic.ContainsKey(fishType))
        {
            return;
        }
        m_showTimeEntityDic.Add(fishType, id);
    }

    /// <summary>
    /// Same rule as AddShowTimeFish, capped by the map's StaticNameNum.
    /// </summary>
    public void AddShowTimePlant(string plantType, uint id)
    {
        int oceanID = OceanWorldManager.GetInstance().MapId;
        MapBean mbOcean = DataMgrBase<MapMgr>.instance.GetDataById(oceanID);
        int count = mbOcean.StaticNameNum - m_showPlantEnityDic.Count;
        if (count <= 0)
        {
            return;
        }
        if (m_showPlantEnityDic.ContainsKey(plantType))
        {
            return;
        }
        m_showPlantEnityDic.Add(plantType, id);
    }

    /// <summary>
    /// Same rule again for vehicles, also capped by the map's StaticNameNum.
    /// </summary>
    public void AddShowTimeVehicle(string vehicleType, uint id)
    {
        int oceanID = OceanWorldManager.GetInstance().MapId;
        MapBean mbOcean = DataMgrBase<MapMgr>.instance.GetDataById(oceanID);
        int count = mbOcean.StaticNameNum - m_showVehicleEnityDic.Count;
        if (count <= 0)
        {
            return;
        }
        if (m_showVehicleEnityDic.ContainsKey(vehicleType))
        {
            return;
        }
        m_showVehicleEnityDic.Add(vehicleType, id);
    }

    /// <summary>
    /// Removes the tip only when the stored id equals the given id, so if entity 7 holds the
    /// "shark" tip, a call with entity 9 for "shark" leaves it in place.
    /// </summary>
    public void RemoveShowTimeFish(string fishType, uint id)
    {
        uint key = 0;
        if (m_showTimeEntityDic.TryGetValue(fishType, out key)) {
            if (key == id) {
                m_showTimeEntityDic.Remove(fishType);
            }
        }
    }

    public void RemoveShowTimePlant(string plantType, uint id)
    {
        uint key = 0;
        if (m_showPlantEnityDic.TryGetValue(plantType, out key))
        {
            if (key == id)
            {
                m_showPlantEnityDic.Remove(plantType);
            }
        }
    }

    public void RemoveShowTimeVehicle(string vehicleType, uint id)
    {
        uint key = 0;
        if (m_showVehicleEnityDic.TryGetValue(vehicleType, out key))
        {
            if (key == id)
            {
                m_showVehicleEnityDic.Remove(vehicleType);
            }
        }
    }

    /// <summary>
    /// Empties the fish name tips without touching the entities themselves.
    /// </summary>
    public void ClearShowTimeFishTips() {
        m_showTimeEntityDic.Clear();
    }

    public void ClearShowTimePlantTips()
    {
        m_showPlantEnityDic.Clear();
    }

    public void ClearShowTimeVehicleTips()
    {
        m_showVehicleEnityDic.Clear();
    }

    /// <summary>
    /// The cap is Value1 of global config row 20002 minus the number of show-time fish entries;
    /// duplicate types are ignored as in the show-time methods.
    /// </summary>
    public void AddFoodTipsFish(string type, uint id)
    {
        GlobalconfigBean config = ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.GetDataById(20002);
        int count = config.Value1 - m_showTimeEntityDic.Count;
        if (count <= 0)
        {
            return;
        }
        if (m_foodEntityDic.ContainsKey(type))
        {
            return;
        }
        m_foodEntityDic.Add(type, id);
    }

    /// <summary>
    /// Same id-matching removal as RemoveShowTimeFish, applied to the food tips.
    /// </summary>
    public void RemoveFoodTipsFish(string type, uint id)
    {
        uint key = 0;
        if (m_foodEntityDic.TryGetValue(type, out key))
        {
            if (key == id)
            {
                m_foodEntityDic.Remove(type);
            }
        }
    }

    public void ClearFoodTips()
    {
        m_foodEntityDic.Clear();
    }

    /// <summary>
    /// Finds the fish entity that owns the given GameObject through IsFishElement; an object
    /// belonging to no entity is ignored.
    /// </summary>
    public void AddEatenFish(GameObject fishGo)
    {
        var entity = m_entityList.Find(e => e.IsFishElement(fishGo));
        if (entity != null)
        {
            AddEatenFish(entity);
        }
    }

    /// <summary>
    /// Proceeds only for a registered entity that is also the player's current FoodEntity; any
    /// other fish is logged and left untouched.
    /// </summary>
    public void AddEatenFish(FishFlockEntity fishFlockEntity)
    {
        var entity = m_entityList.Find(e => e == fishFlockEntity);
        if (entity != null)
        {
            var mf = OceanWorldManager.GetInstance().MyselfEntity;
            if (mf.FoodEntity != entity)
            {
                Debug.LogError("不是目标鱼：" + mf.FoodEntity);
                return;
            }
            // Switches the player's motion state to "HuntingRelease" before the eaten fish is
            // hidden.
            mf.ChangeMotionState("HuntingRelease", true);

            // Picks the fish to show as eaten, records it on the entity, hides it, plays the sound
            // and effect at its position, then removes its food tip by model name and UUID.
            var go = entity.GetTargetShowFish(false);
            entity.AddBeEatenFish(go);
            go.SetActive(false);
            __EatenFish(go, fishFlockEntity.config.ID);
            RemoveFoodTipsFish(fishFlockEntity.ModelName, fishFlockEntity.UUID);
        }
    }

    /// <summary>
    /// Plays the creature's name voice only when CreatureParse returns a non-empty name, sending
    /// the clip and bundle names through the effect-sound event.
    /// </summary>
    void __EatenFish(GameObject go,int id) {
        string eatVoiceName = CreatureParse.GetNameVoice(id);
        if (eatVoiceName!=string.Empty)
        {
            string clipName = Utils.GetAssetName(eatVoiceName, AssetSuffixEnum.ogg);
            string abName = CreatureParse.GetNameVoiceAB(id);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayEffectSound", clipName, abName);
        }
        OceanEffectManager eff_mgr = TSingleton<OceanEffectManager>.GetInstance();
        GameObject objEffect = eff_mgr.GetEffect(m_effectAssetName, m_eatenFishEffectName);
        if (objEffect != null)
        {
            objEffect.transform.position = go.transform.position;

            // When the eaten fish has a BoxCollider, its depth sets a uniform scale; with size.z 2
            // each transform in the effect, including its root, gets scale (2, 2, 2).
            BoxCollider box = go.GetComponent<BoxCollider>();
            if (box != null)
            {
                float a = 0f;
                a = box.size.z;

                Transform[] childTrans = objEffect.transform.GetComponentsInChildren<Transform>();
                for (int i = 0; i < childTrans.Length; i++)
                {
                    childTrans[i].localScale = Vector3.one * a;
                }
            }
            
            // The effect is activated only after its position and scale are set; without a pooled
            // effect nothing is shown.
            objEffect.SetActive(true);
        }
    }

    /// <summary>
    /// A UUID already present is logged and ignored, so the dictionary and list never disagree or
    /// hold duplicates.
    /// </summary>
    public void AddFish(uint uuid, FishFlockEntity en)
    {
        if (m_entityDic.ContainsKey(uuid)) {
            LoggerHelper.Error("鱼数据已经存在" + en.ModelName, true);
            return;
        }
        m_entityDic.Add(uuid, en);
        m_entityList.Add(en);
    }

    /// <summary>
    /// Turns every fish's Actor off or on; ground movers also switch to kinematic so physics cannot
    /// move them while stopped.
    /// </summary>
    public void StopAllFishMove(bool isStop)
    {
        foreach (var entity in m_entityList)
        {
            entity.Actor.enabled = !isStop;
            if (entity.IsGroundMove())
            {
                entity.Rigidbody.isKinematic = isStop;
            }
        }
    }

    /// <summary>
    /// Same duplicate guard as AddFish, keeping the plant dictionary and list in step.
    /// </summary>
    public void AddStaticPlant(uint uuid,PlantEntity en)
    {
        if (m_plantEnityDic.ContainsKey(uuid))
        {
            LoggerHelper.Error("植物数据已经存在" + en.ModelName, true);
            return;
        }
        m_plantEnityDic.Add(uuid, en);
        m_plantEnityList.Add(en);
    }

    /// <summary>
    /// Same duplicate guard for vehicles.
    /// </summary>
    public void AddVehicle(uint uuid, VehicleEntity en)
    {
        if (m_vehicleEnityDic.ContainsKey(uuid))
        {
            LoggerHelper.Error("植物数据已经存在" + en.ModelName, true);
            return;
        }
        m_vehicleEnityDic.Add(uuid, en);
        m_vehicleEnityList.Add(en);
    }

    /// <summary>
    /// Sets each fish's GameObject active only while IsInView reports it visible.
    /// </summary>
    void __CheckFishShowOrHide()
    {
        foreach (var item in m_entityDic)
        {
            item.Value.GameObject.SetActive(item.Value.IsInView());
        }
    }

    public void __CheckHuntingFoodFishEntity()
    {
        
    }
}
