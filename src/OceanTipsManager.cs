/*
 * Pools and drives the on-screen info tips for fish, plants, vehicles, food and other players,
 * plus one separate tip for the local player. InitPool stores the UI parent and starts one load
 * per type, and each load callback fills the pool for its type and registers that type's pool and
 * shown list. Until a type's callback has run, its update pass returns early. Each frame, Update
 * compares each type's shown list with the entity manager's current set: tips whose entity is gone
 * go back to the pool, new entities take a pooled tip, and every shown tip is refreshed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ExcelParser;
using Core;

/// <summary>
/// 带血条的Tips管理类
/// </summary>
public class OceanTipsManager : TSingleton<OceanTipsManager>
{
    //生成Tips的父节点
    private Transform m_tipsRootTrans = null;
    //Tips对象池
    private Dictionary<TipsType, List<ITips>> m_tipsPoolDic = new Dictionary<TipsType, List<ITips>>();
    //已经显示的血条Tips
    private Dictionary<TipsType, List<ITips>> m_showTipsDic = new Dictionary<TipsType, List<ITips>>();

    /// <summary>
    /// Keys of both dictionaries, with one pool and one shown list per value; each list holds only
    /// the tip class that GetTipsByType creates for that value.
    /// </summary>
    private enum TipsType
    {
        FishTips=0,
        PlantTips, 
        GamePlayerTips,
        FoodInfoTips,
        VehicleTips,
    }

    /// <summary>
    /// 初始化对象池
    /// </summary>
    public void InitPool(Transform parent)
    {
        // Set before any load is started, because every load callback reads this transform's
        // RectTransform and passes it to each tip's __Init.
        m_tipsRootTrans = parent;
        // Unity runs a coroutine up to its first yield inside StartCoroutine, so all five prefab
        // loads are requested during this call; Main only hosts the coroutines.
        Core.TSingletonM<Main>.GetInstance().StartCoroutine(InitFishTips());
        Core.TSingletonM<Main>.GetInstance().StartCoroutine(InitPlantTips());
        Core.TSingletonM<Main>.GetInstance().StartCoroutine(InitVehicleTips());
        Core.TSingletonM<Main>.GetInstance().StartCoroutine(InitFoodTips());
        Core.TSingletonM<Main>.GetInstance().StartCoroutine(InitGamePlayerTips());
        // The local player's tip is built outside the pools, so the per-frame reconcile passes
        // never release or reassign it.
        InitMyselfNameTips();
       
    }


    /// <summary>
    /// Stays null until its prefab load finishes, which is why Update, OnDestroy and ShowChat all
    /// check it first.
    /// </summary>
    GamePlayerInfoTips m_myselfTip = null;
    /// <summary>
    /// The local tip only redraws its own name each frame, while fish, plant, vehicle and player
    /// tips are reconciled against their entity lists in that order.
    /// </summary>
    public void Update()
    {
        if (m_myselfTip != null)
        {
            m_myselfTip.ShowSelfName();
        }
        OnFishTipsUpdate();
        OnPlantTipsUpdate();
        OnVehicleTipsUpdate();
        OnGamePlayerTipsUpdate();
    }
    /// <summary>
    /// 释放
    /// </summary>
    public void OnDestroy()
    {
        // A tip is only ever in a type's pool or in its shown list, never both, so destroying both
        // collections reaches every pooled tip exactly once.
        foreach (var kv in m_tipsPoolDic)
        {
            var tipList = kv.Value;
            for (int i = 0, count = tipList.Count; i < count; i++)
            {
                tipList[i].Destroy();
            }
            tipList.Clear();
        }
        foreach (var kv in m_showTipsDic)
        {
            var tipList = kv.Value;
            for (int i = 0, count = tipList.Count; i < count; i++)
            {
                tipList[i].Destroy();
            }
            tipList.Clear();
        }

        // Clearing the dictionaries lets a later InitPool register the types again; otherwise
        // Dictionary.Add in the load callback would reject the existing keys.
        m_tipsPoolDic.Clear();
        m_showTipsDic.Clear();
        if (m_myselfTip != null)
        {
            m_myselfTip.Destroy();
        }
    }
    /// <summary>
    /// Picks a pool size from the current map's data row: fish use FishNameNum, plants and vehicles
    /// both read StaticNameNum, and any other type gets 0. Food and player pools are sized
    /// elsewhere.
    /// </summary>
    private int GetTipsCount(TipsType type)
    {
        int count = 0;
        int mapId= OceanWorldManager.GetInstance().MapId;
        switch (type)
        {
            case TipsType.FishTips:
                {
                    count= MapMgr.instance.GetDataById(mapId).FishNameNum;
                }
                break;
            case TipsType.PlantTips:
                {
                    count = MapMgr.instance.GetDataById(mapId).StaticNameNum;
                }
                break;
            case TipsType.VehicleTips:
                {
                    count = MapMgr.instance.GetDataById(mapId).StaticNameNum;
                }
                break;
            default:
                break;
        }
        return count;
    }
    /// <summary>
    /// Init FishInfoTips
    /// </summary>
    /// <returns></returns>
    private IEnumerator InitFishTips()
    {
        // Each Init*Tips coroutine only chooses the asset, bundle and pool size and passes them to
        // InitTips; all the work happens before the single yield.
        string assetName = "fishinfotips";
        string abName = "maps_tropic01_ui_fishinfotips";
        int count = GetTipsCount(TipsType.FishTips);
        InitTips(assetName, abName, count, TipsType.FishTips);
        yield return 0;
    }
    private IEnumerator InitPlantTips()
    {
        string assetName = "plantinfotips";
        string abName = "maps_tropic01_ui_plantinfotips";
        int count = GetTipsCount(TipsType.PlantTips);
        InitTips(assetName, abName, count, TipsType.PlantTips);
        yield return 0;
    }
    private IEnumerator InitVehicleTips()
    {
        string assetName = "vehicleinfotips";
        string abName = "maps_tropic01_ui_vehicleinfotips";
        int count = GetTipsCount(TipsType.VehicleTips);
        InitTips(assetName, abName, count, TipsType.VehicleTips);
        yield return 0;
    }
    private IEnumerator InitFoodTips()
    {
        string assetName = "foodinfotips";
        string  abName = "maps_tropic01_ui_foodinfotips";
        // The food pool size is Value1 of global config entry 20002, not a value from the map
        // data.
        GlobalconfigBean globalBean = GlobalconfigMgr.instance.GetDataById(20002);
        int count = globalBean.Value1;
        InitTips(assetName, abName, count, TipsType.FoodInfoTips);
        yield return 0;
    }
    private IEnumerator InitGamePlayerTips()
    {
        string assetName = "GamePlayerInfoTips";
        string abName = "maps_tropic01_ui_gameplayerinfotips";
        // Other players share a fixed pool of 10 tips. An eleventh visible player gets no tip
        // until one of the ten is released.
        int count = 10;
        InitTips(assetName, abName, count, TipsType.GamePlayerTips);
        yield return 0;
    }
    /// <summary>
    /// Loads the same prefab as the player tips but creates one GamePlayerInfoTips that never
    /// enters the pools, and stores it in m_myselfTip once the load callback runs.
    /// </summary>
    private void InitMyselfNameTips()
    {
        string assetName = "GamePlayerInfoTips";
        string abName = "maps_tropic01_ui_gameplayerinfotips";
        ResourceLoader.ResourceManagerNew resMgr = Core.TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
        resMgr.LoadAssetAsync<GameObject>(Common.Utils.GetAssetName(assetName,AssetSuffixEnum.prefab), abName, delegate (GameObject prefab)
         {
             GameObject go = GameObject.Instantiate(prefab);
        
             GamePlayerInfoTips tip = new GamePlayerInfoTips();
             RectTransform rectTrans = m_tipsRootTrans.GetComponent<RectTransform>();
             tip.__Init(go, rectTrans);
             m_myselfTip = tip;
         });
    }
    /// <summary>
    /// 锚点信息的更新方法
    /// </summary>
    private void OnFishTipsUpdate()
    {
        TipsType type = TipsType.FishTips;
        // Both keys are added together only by InitTips' callback, so before the fish prefab loads
        // this pass does nothing.
        if (m_showTipsDic == null || !m_showTipsDic.ContainsKey(type))
        {
            return;
        }
        if (m_tipsPoolDic == null || !m_tipsPoolDic.ContainsKey(type))
        {
            return;
        }

        List<ITips> showList = m_showTipsDic[type];
        List<ITips> poolList = m_tipsPoolDic[type];
        if (showList == null)
        {
            return;
        }
        CreatureEntityManager creatureEntityManager = Core.TSingleton<CreatureEntityManager>.GetInstance();
        if (creatureEntityManager == null)
        {
            return;
        }
        // Only the values, the entity UUIDs, are used below; each one is compared with a tip's
        // Entity.UUID, and the string keys are ignored.
        Dictionary<string, uint> showBarDic = creatureEntityManager.ShowTimeEntityDic;
        //先把不在显示的移除
        foreach (var uuId in showBarDic.Values)
        {
            for (int i = 0; i < showList.Count; i++)
            {
                FishInfoTips t = showList[i] as FishInfoTips;
                if (!showBarDic.ContainsValue(t.Entity.UUID))
                {
                    m_tipsPoolDic[type].Add(t);
                    m_showTipsDic[type].Remove(t);
                    t.Release();
                }
            }
        }
        //移除数据中删除的对象
        for (int i = 0; i < showList.Count; i++)
        {
            FishInfoTips t = showList[i] as FishInfoTips;
            // A tip is kept only if some value in the dictionary equals its entity's UUID; if the
            // dictionary is empty, every shown fish tip is released here.
            bool hasEntity = false;
            foreach (var uUId in showBarDic.Values)
            {
                if (uUId == t.Entity.UUID)
                {
                    hasEntity = true;
                }
            }
            if (!hasEntity)
            {
                m_tipsPoolDic[type].Add(t);
                m_showTipsDic[type].Remove(t);
                t.Release();
            }
        }
        //遍历数据 如果有一个之前没在显示的加进来 已经在显示的更新
        foreach (var item in showBarDic)
        {
            // Finds the shown tip already bound to this entity. The scan does not break, so if two
            // tips matched, the last one would be used.
            FishInfoTips t = null;
            for (int i = 0; i < showList.Count; i++)
            {
                FishInfoTips tipItem = showList[i] as FishInfoTips;

                if (tipItem.Entity.UUID == item.Value)
                {
                    t = tipItem;
                }
                else
                {
                    continue;
                }
            }
            if (null == t)
            {
                // An unbound entity takes the first pooled tip. If the pool is empty, the entity
                // is skipped this frame and tried again on the next.
                if (poolList.Count > 0)
                {
                    t = poolList[0] as FishInfoTips;
                    poolList.RemoveAt(0);
                    showList.Add(t);
                }
              
                if (t == null)
                {
                    continue;
                }
                // The name is written only when a tip is first bound to an entity; later frames
                // only call UpdateInfo.
                FishFlockEntity enity = creatureEntityManager.GetFishFlockEntityByUUID(item.Value);
                t.ShowFishName(enity);
            }
            // Runs every frame both for tips that were already shown and for tips bound just
            // above.
            t.UpdateInfo();
        }
    }
    private void OnPlantTipsUpdate()
    {
        TipsType type = TipsType.PlantTips;
        if (m_showTipsDic == null || !m_showTipsDic.ContainsKey(type))
        {
            return;
        }
        if (m_tipsPoolDic == null || !m_tipsPoolDic.ContainsKey(type))
        {
            return;
        }

        List<ITips> showList = m_showTipsDic[type];
        List<ITips> poolList = m_tipsPoolDic[type];
        if (showList == null)
        {
            return;
        }
        CreatureEntityManager creatureEntityManager = Core.TSingleton<CreatureEntityManager>.GetInstance();
        if (creatureEntityManager == null)
        {
            return;
        }
        // Same reconcile as for fish, keyed on ShowPlantEnityDic UUID values, with a single
        // release pass before binding.
        Dictionary<string, uint> showBarDic = creatureEntityManager.ShowPlantEnityDic;
        //先把不在显示的移除
        for (int i = 0; i < showList.Count; i++)
        {
            PlantInfoTips t = showList[i] as PlantInfoTips;
            if (!showBarDic.ContainsValue(t.Entity.UUID))
            {
                m_tipsPoolDic[type].Add(t);
                m_showTipsDic[type].Remove(t);
                t.Release();
            }
        }
        //遍历数据 如果有一个之前没在显示的加进来 已经在显示的更新
        foreach (var item in showBarDic)
        {
            PlantInfoTips t = null;
            for (int i = 0; i < showList.Count; i++)
            {
                PlantInfoTips tipItem = showList[i] as PlantInfoTips;

                if (tipItem.Entity.UUID == item.Value)
                {
                    t = tipItem;
                }
                else
                {
                    continue;
                }
            }
            if (null == t)
            {
                if (poolList.Count > 0)
                {
                    t = poolList[0] as PlantInfoTips;
                    poolList.RemoveAt(0);
                    showList.Add(t);
                }

                if (t == null)
                {
                    continue;
                }
                PlantEntity enity = creatureEntityManager.GetPlantEntityByUUID(item.Value);
                t.ShowPlantName(enity);
            }
            t.UpdateInfo();
        }
    }
    private void OnVehicleTipsUpdate()
    {
        TipsType type = TipsType.VehicleTips;
        if (m_showTipsDic == null || !m_showTipsDic.ContainsKey(type))
        {
            return;
        }
        if (m_tipsPoolDic == null || !m_tipsPoolDic.ContainsKey(type))
        {
            return;
        }

        List<ITips> showList = m_showTipsDic[type];
        List<ITips> poolList = m_tipsPoolDic[type];
        if (showList == null)
        {
            return;
        }
        CreatureEntityManager creatureEntityManager = Core.TSingleton<CreatureEntityManager>.GetInstance();
        if (creatureEntityManager == null)
        {
            return;
        }
        // Vehicle tips follow the plant pattern, using the UUID values of ShowVehicleEnityDic.
        Dictionary<string, uint> showBarDic = creatureEntityManager.ShowVehicleEnityDic;
        //先把不在显示的移除
        for (int i = 0; i < showList.Count; i++)
        {
            VehicleInfoTips t = showList[i] as VehicleInfoTips;
            if (!showBarDic.ContainsValue(t.Entity.UUID))
            {
                m_tipsPoolDic[type].Add(t);
                m_showTipsDic[type].Remove(t);
                t.Release();
            }
        }
        //遍历数据 如果有一个之前没在显示的加进来 已经在显示的更新
        foreach (var item in showBarDic)
        {
            VehicleInfoTips t = null;
            for (int i = 0; i < showList.Count; i++)
            {
                VehicleInfoTips tipItem = showList[i] as VehicleInfoTips;

                if (tipItem.Entity.UUID == item.Value)
                {
                    t = tipItem;
                }
                else
                {
                    continue;
                }
            }
            if (null == t)
            {
                if (poolList.Count > 0)
                {
                    t = poolList[0] as VehicleInfoTips;
                    poolList.RemoveAt(0);
                    showList.Add(t);
                }

                if (t == null)
                {
                    continue;
                }
                VehicleEntity enity = creatureEntityManager.GetVehicleEntityByUUID(item.Value);
                // The vehicle tip receives its VehicleEntity through ShowPlantName, once, when it
                // is first bound.
                t.ShowPlantName(enity);
            }
            t.UpdateInfo();
        }
    }
    private void OnFoodTipsUpdate()
    {
        TipsType type = TipsType.FoodInfoTips;
        if (m_showTipsDic == null || !m_showTipsDic.ContainsKey(type))
        {
            return;
        }
        if (m_tipsPoolDic == null || !m_tipsPoolDic.ContainsKey(type))
        {
            return;
        }

        List<ITips> showList = m_showTipsDic[type];
        List<ITips> poolList = m_tipsPoolDic[type];
        CreatureEntityManager creatureEntityManager = Core.TSingleton<CreatureEntityManager>.GetInstance();
        if (creatureEntityManager == null)
        {
            return;
        }
        // Food uses FoodEntityDic and, unlike the other passes, returns early if that dictionary
        // is null.
        Dictionary<string, uint> showBarDic = creatureEntityManager.FoodEntityDic;
        if (showBarDic == null)
        {
            return;
        }
        //先把不在显示的移除
        for (int i = 0; i < showList.Count; i++)
        {
            FoodInfoTips t = showList[i] as FoodInfoTips;
            if (!showBarDic.ContainsValue(t.Entity.UUID))
            {
             
                m_tipsPoolDic[type].Add(t);
                m_showTipsDic[type].Remove(t);
                t.Release();
            }
        }
        //遍历数据 如果有一个之前没在显示的加进来 已经在显示的更新
        foreach (var item in showBarDic)
        {
            FoodInfoTips t = null;
            for (int i = 0; i < showList.Count; i++)
            {
                FoodInfoTips tipItem = showList[i] as FoodInfoTips;

                if (tipItem.Entity.UUID == item.Value)
                {
                    t = tipItem;
                }
                else
                {
                    continue;
                }
            }
            if (null == t)
            {
                if (poolList.Count > 0)
                {
                    t = poolList[0] as FoodInfoTips;
                    poolList.RemoveAt(0);
                    showList.Add(t);
                }
               
                if (t == null)
                {
                    continue;
                }
                // Food entities are looked up as fish flocks by UUID before their name is shown.
                FishFlockEntity enity = creatureEntityManager.GetFishFlockEntityByUUID(item.Value);
                t.ShowFishName(enity);
            }
            t.UpdateInfo();

        }
    }

    private void OnGamePlayerTipsUpdate()
    {
        TipsType type = TipsType.GamePlayerTips;
        if (m_showTipsDic == null || !m_showTipsDic.ContainsKey(type))
        {
            return;
        }
        if (m_tipsPoolDic == null || !m_tipsPoolDic.ContainsKey(type))
        {
            return;
        }

        List<ITips> showList = m_showTipsDic[type];
        List<ITips> poolList = m_tipsPoolDic[type];
        if (showList == null)
        {
            return;
        }
        var gpmgr= Core.TSingleton<GamePlayerEntityManager>.GetInstance();
        // Players are matched by entity reference, through List.Contains and ==, instead of by
        // UUID.
        List<Entity.GamePlayerEntity> showBarList = gpmgr.ShowPlayerEntityList;
        if (showBarList == null)
        {
            return;
        }
        //先把不在显示的移除
        for (int i = 0; i < showList.Count; i++)
        {
            GamePlayerInfoTips t = showList[i] as GamePlayerInfoTips;
            if (!showBarList.Contains(t.Entity))
            {
                m_tipsPoolDic[type].Add(t);
                m_showTipsDic[type].Remove(t);
                t.Release();
            }
        }
        for (int i = 0; i < showBarList.Count; i++)
        {
            Entity.GamePlayerEntity item = showBarList[i];
            GamePlayerInfoTips t = null;
            for (int j = 0; j < showList.Count; j++)
            {
                GamePlayerInfoTips tipItem = showList[j] as GamePlayerInfoTips;
                if (tipItem.Entity == item)
                {
                    t = tipItem;
                }
                else
                {
                    continue;
                }
            }
            if (null == t)
            {
                if (poolList.Count > 0)
                {
                    t = poolList[0] as GamePlayerInfoTips;
                    poolList.RemoveAt(0);
                    showList.Add(t);
                }

                if (t == null)
                {
                    continue;
                }
                // On binding, ShowFishName receives the player entity and writes that player's
                // displayed name.
                t.ShowFishName(item);
            }
            t.UpdateInfo();
        }
    }

   
    /// <summary>
    /// Runs once per type when its prefab arrives. It creates count tips that all start in the
    /// pool, then registers the pool and an empty shown list. It must not run twice for a type
    /// before OnDestroy clears the dictionaries, because Add rejects a duplicate key.
    /// </summary>
    private void InitTips(string assetName, string abName, int count, TipsType TipsType)
    {
        ResourceLoader.ResourceManagerNew resMgr = Core.TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();


        resMgr.LoadAssetAsync<GameObject>(Common.Utils.GetAssetName(assetName,AssetSuffixEnum.prefab), abName, delegate (GameObject prefab)
        {
            List<ITips> tipsList = null;
            List<ITips> showTipsList = null;
            if (tipsList == null)
            {
                // The capacity equals count. A count of 0 gives an empty pool, so that type's pass
                // still runs but never binds a tip.
                tipsList = new List<ITips>(count);
            }
            if (showTipsList == null)
            {
                showTipsList = new List<ITips>(count);
            }
            for (int i = 0; i < count; i++)
            {
                GameObject go = GameObject.Instantiate(prefab);
                ITips t = GetTipsByType(TipsType);
                RectTransform rectTrans = m_tipsRootTrans.GetComponent<RectTransform>();
                // Each instance is named by its pool index, e.g. "0" to "9" for the ten player
                // tips.
                go.name = i.ToString();
               
                t.__Init(go, rectTrans);
                tipsList.Add(t);
            }
            // Adding both keys last is what enables this type's update pass.
            m_tipsPoolDic.Add(TipsType, tipsList);
            m_showTipsDic.Add(TipsType, showTipsList);
        });
    }

    /// <summary>
    /// Finds the first shown player tip whose entity Transform is the given one and hides its
    /// selection. The indexer needs the player tips to be loaded already.
    /// </summary>
    public void HideGamePlayerSelectTip(Transform enTran)
    {
        List<ITips> showList = m_showTipsDic[TipsType.GamePlayerTips];
        GamePlayerInfoTips t = null;
        for (int j = 0; j < showList.Count; j++)
        {
            GamePlayerInfoTips tipItem = showList[j] as GamePlayerInfoTips;
            if (tipItem.Entity.Transform== enTran)
            {
                t = tipItem;
                break;
            }
        }
        if (t != null)
        {
            t.HideSelect();
        }

    }

    /// <summary>
    /// Hides the selection on every shown player tip; pooled tips are untouched.
    /// </summary>
    public void HideAllPlayerSelectTips()
    {
        List<ITips> showList = m_showTipsDic[TipsType.GamePlayerTips];
        for (int i = 0; i < showList.Count; i++)
        {
            GamePlayerInfoTips t = showList[i] as GamePlayerInfoTips;
            t.HideSelect();
        }
    }

    /// <summary>
    /// 玩家显示气泡
    /// </summary>
    /// <param name="roleId"></param>
    /// <param name="id"></param>
    public void ShowChat(ulong roleId,int id)
    {
        // Chat from the local player always shows, with distance 0. For other players, the chat
        // shows only if they have a shown tip and are within 20 units of the local player: at 12.5
        // it shows, at 20.1 it does not.
        if (m_myselfTip == null)
        {
            return;
        }
        if (m_myselfTip.roleId == roleId)
        {
            m_myselfTip.ShowChat(id, 0f);
            return;
        }
        List<ITips> showList = null;
        if (!m_showTipsDic.TryGetValue(TipsType.GamePlayerTips, out showList))
        {
            return;
        }

        GamePlayerInfoTips tip = null;
        for (int i = 0; i < showList.Count; i++)
        {
            GamePlayerInfoTips tipItem = showList[i] as GamePlayerInfoTips;
            if (tipItem.roleId == roleId)
            {
                tip = tipItem;
                break;
            }
        }
        if (tip != null)
        {
            // Straight-line distance between the two players' root GameObjects, which is then
            // passed to the tip.
            float distance = (tip.Entity.OriginGo.transform.position - OceanWorldManager.GetInstance().MyselfEntity.OriginGo.transform.position).magnitude;
            if (distance <= 20f)
            {
                tip.ShowChat(id, distance);
            }
        }
    }
    /// <summary>
    /// 玩家改名
    /// </summary>
    /// <param name="en"></param>
    public void ChangePlayerName( Entity.GamePlayerEntity en)
    {
        // Finds the shown tip whose roleId equals the entity's ServerId and re-runs ShowFishName
        // to redraw its name. A player with no shown tip is named when a tip is next bound to
        // them.
        List<ITips> showList = null;
        if (!m_showTipsDic.TryGetValue(TipsType.GamePlayerTips, out showList))
        {
            return;
        }

        GamePlayerInfoTips tip = null;
        for (int i = 0; i < showList.Count; i++)
        {
            GamePlayerInfoTips tipItem = showList[i] as GamePlayerInfoTips;
            if (tipItem.roleId == en.ServerId)
            {
                tip = tipItem;
                break;
            }
        }
        if (tip != null)
        {
            tip.ShowFishName(en);
        }

    }

    /// <summary>
    /// Maps each type to its tip class. The update passes cast with `as`, so a mismatch here would
    /// make those casts return null.
    /// </summary>
    private ITips GetTipsByType(TipsType tipsType)
    {
        switch (tipsType)
        {
            case TipsType.FishTips:
                return new FishInfoTips();
            case TipsType.PlantTips:
                return new PlantInfoTips();
            case TipsType.FoodInfoTips:
                return new FoodInfoTips();
            case TipsType.GamePlayerTips:
                return new GamePlayerInfoTips();
            case TipsType.VehicleTips:
                return new VehicleInfoTips();
            default:
                return null;
        }
    }

}
