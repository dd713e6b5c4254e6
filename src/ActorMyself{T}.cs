/*
 * Drives the player's own actor. Each frame it runs the entity's current motion. On
 * character-controller collisions it routes by the hit object's layer to a bounce, a race or topic
 * entrance, a map door, a vehicle approach or a fish catch. A single cooldown in CanHit gates
 * every collision that reaches it, so at most one such hit is acted on per three seconds.
 * Dispatcher events switch the entity into auto-move states, and the PlayerMoveEntranceFinish
 * event repeats the race, topic and map-door entry steps for a given entrance transform without
 * the cooldown.
 */
using Common;
using Core;
using Entity;
using proxy;
using System;
using UI;
using UnityEngine;
using UnityEngine.Events;
public class ActorMyself<T> : ActorParent<T> where T : MyselfEntity
{
    #region Fields
    /// <summary>
    /// Stores Time.realtimeSinceStartup of the last accepted hit; while it and m_hitLayer are both
    /// 0, no hit has been accepted yet.
    /// </summary>
    private float m_hitTime;                        // 连续碰两次屏障之间的间隔
    /// <summary>
    /// Recorded on every accepted hit, but read only by CanHit's first-hit check.
    /// </summary>
    private int m_hitLayer;                         // 连续碰两次屏障的LayerName
    /// <summary>
    /// The cooldown is shared by every layer that CanHit sees, not only walls.
    /// </summary>
    private float wallWaitTime = 3;                 // 本次碰到屏障的P-Hit2Wall , 3秒内无法响应下次碰撞
    #endregion

    #region Functions
    /// <summary>
    /// Each subscription here is removed in OnDestroy with the same event name and handler; a new
    /// listener needs a matching removal, or the dispatcher would still hold this actor's handler
    /// after destruction.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        EventDispatcher.AddEventListener<Transform>("PlayerAutoMove", SetPlayerAutoMove);
        EventDispatcher.AddEventListener<Transform>("PlayerAutoMove2Entrance", SetPlayerAutoMove2Entrance);
        EventDispatcher.AddEventListener<Transform>("PlayerAutoMoveToGarbage", SetPlayerAutoMoveToGarbage);
        EventDispatcher.AddEventListener<Transform>("PlayerAutoMoveToVehicle", SetPlayerAutoMoveToVehicle);
        EventDispatcher.AddEventListener<Transform>("PlayerAutoMoveToKnowledge", SetPlayerAutoMoveToKnowledge);
        EventDispatcher.AddEventListener<Transform>("PlayerMoveEntranceFinish", PlayerMoveEntranceFinish);
    }

    /// <summary>
    /// theEntity stays null until it is assigned from outside, so the actor idles until then;
    /// afterwards each frame hands the entity to its current motion's Porcess.
    /// </summary>
    protected override void Update()
    {
        if (theEntity == null)
        {
            return;
        }

        theEntity.CurMotion.Porcess(theEntity);
    }

    protected void OnDestroy()
    {
        EventDispatcher.RemoveEventListener<Transform>("PlayerAutoMove", SetPlayerAutoMove);
        EventDispatcher.RemoveEventListener<Transform>("PlayerAutoMove2Entrance", SetPlayerAutoMove2Entrance);
        EventDispatcher.RemoveEventListener<Transform>("PlayerAutoMoveToGarbage", SetPlayerAutoMoveToGarbage);
        EventDispatcher.RemoveEventListener<Transform>("PlayerAutoMoveToVehicle", SetPlayerAutoMoveToVehicle);
        EventDispatcher.RemoveEventListener<Transform>("PlayerAutoMoveToKnowledge", SetPlayerAutoMoveToKnowledge);
        EventDispatcher.RemoveEventListener<Transform>("PlayerMoveEntranceFinish", PlayerMoveEntranceFinish);
    }

    /// <summary>
    /// 碰撞到障碍
    /// </summary>
    /// <param name="hit"></param>
    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // Ground contacts on land scenes are ignored before the cooldown, so walking does not restart it.
        if (hit.gameObject.layer == Common.Utils.GetLayerByName(LayerEnum.OceanGround) && TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
        {
            return;
        }

        // CanHit also records the hit time, so the three-second cooldown starts even for branches
        // that later return early, such as an OceanTopic hit while triggering is off or a Vehicle
        // hit during Transform.
        var isCanHit = CanHit(hit.gameObject.layer);
        if (!isCanHit)
        {
            return;
        }

        Int32 layer = hit.gameObject.layer;
        if (layer == Common.Utils.GetLayerByName(LayerEnum.OceanWall))
        {
            OnHitOceanWall(hit);
        }
        else if (layer == Common.Utils.GetLayerByName(LayerEnum.OceanGround))
        {
            if (TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
            {
                return;
            }
            OnHitOceanGround(hit);
        }
        else if (layer == Common.Utils.GetLayerByName(LayerEnum.OceanRace))
        {
            OnHitOceanRace(hit);
        }
        else if (layer == Common.Utils.GetLayerByName(LayerEnum.OceanTopic))
        {
            // This gate applies only to topic entrances reached by collision;
            // PlayerMoveEntranceFinish does not read IsCanTrigger.
            var isCantrigger = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>().IsCanTrigger;
            if (!isCantrigger)
            {
                return;
            }

            OnHitOceanTopic(hit.collider);
        }
        else if (layer == Common.Utils.GetLayerByName(LayerEnum.MapDoor))
        {
            OnHitMapDoor(hit);
        }
        else if (layer == Common.Utils.GetLayerByName(LayerEnum.Vehicle))
        {
            // Set before the motion-state check, so the input delay is applied even when the hit
            // is then ignored.
            TvInputManager.GetInstance().FColliderDelay = 1;
            //玩家变形中
            var curEntity = OceanWorldManager.GetInstance().MyselfEntity;
            // Reads the state from OceanWorldManager's player entity rather than from theEntity.
            if (curEntity.CurrentMotionState == "Transform" || curEntity.CurrentMotionState == "TransitionForTransform" || curEntity.CurrentMotionState == "Fly" || curEntity.CurrentMotionState == "Drive")
            {
                return;
            }
            curEntity.StopMoveImmediately();
            // This actor subscribes to this event in Awake, so the hit loops back into
            // SetPlayerAutoMoveToVehicle and the AutoMoveToVehicleTitle state aimed at the
            // vehicle's transform; the return skips the hunting check below.
            EventDispatcher.TriggerEvent<Transform>("PlayerAutoMoveToVehicle", hit.transform);
            return;
        }

        // The wall, ground, race, topic and map-door branches all fall through to here. A
        // Fish-layer hit counts as eaten only in Hunting or HuntingAuto, and HuntingRelease is
        // excluded explicitly.
        if (theEntity.CurrentMotionState == "HuntingRelease")
        {
            return;
        }

        if (theEntity.CurrentMotionState != "Hunting" && theEntity.CurrentMotionState != "HuntingAuto")
        {
            return;
        }

        var hitGo = hit.gameObject;
        if (hitGo.layer == Utils.GetLayerByName(LayerEnum.Fish))
        {
            // CanHit runs first, so fish hits share the three-second cooldown with every other
            // layer.
            TSingleton<CreatureEntityManager>.GetInstance().AddEatenFish(hitGo);
        }
    }

    /// <summary>
    /// Mirrors the facing direction about the contact normal and passes both vectors to the
    /// CrashAriWall state; e.g. forward (1,0,0) against normal (-1,0,0) reflects to (-1,0,0).
    /// </summary>
    private void OnHitOceanWall(ControllerColliderHit hit)
    {
        var normal = hit.normal;
        Vector3 tmpReflect = Vector3.Reflect(theEntity.Transform.forward, normal);

        theEntity.ChangeMotionState("CrashAriWall", normal, tmpReflect);
    }

    private void OnHitOceanGround(ControllerColliderHit hit)
    {
        // 海底地面
        // 如果正在猎食中 则不处理反弹方向
        if (theEntity.CurrentMotionState == "Hunting")
        {
            return;
        }
        var normal = hit.normal;

        // 如果是上升模式 则直接贴海底海面前进
        if (Vector3.Dot(theEntity.Transform.forward, Vector3.up) >= 0)
        {
            return;
        }

        // The reflection uses the real surface normal, but the crash state receives straight up as
        // its normal, so sloped floors still report a vertical normal; e.g. forward (0,-0.6,0.8)
        // on a flat floor reflects to (0,0.6,0.8).
        var tmpReflect = Vector3.Reflect(theEntity.Transform.forward, normal);
        normal = Vector3.up;

        theEntity.ChangeMotionState("CrashAriWall", normal, tmpReflect);
    }

    /// <summary>
    /// Fish-form players are ignored. The OceanRace branch of PlayerMoveEntranceFinish repeats
    /// these steps, so a change here usually belongs there too.
    /// </summary>
    private void OnHitOceanRace(ControllerColliderHit hit)
    {
        if (OceanWorldManager.GetInstance().MyselfEntity.IsFish)
        {
            return;
        }

        MyselfEntity tmpEntity = OceanWorldManager.GetInstance().MyselfEntity;
        // FLOAT and the race jump happen before any download or unlock check, so they run even
        // when a panel then blocks entry.
        tmpEntity.ChangeMotionState("FLOAT");
        tmpEntity.Jump2Race(false);
        OnHandleGuideEvent();

        // In console mode, race entry always ends in a network reconnect instead of the download
        // or unlock panels.
        if (AppConst.ConsoleGameMode)
        {
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
            return;
        }

        var proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<AssetModuleProxy>();
        if (proxy == null)
        {
            return;
        }

        var moduleType = ResourceLoader.ModuleType.Games.ToString().ToLower();
        var mapId = OceanWorldManager.GetInstance().MapId;
        var mapName = Common.Utils.GetRaceModuleNameById(mapId);
        // The download panel receives the Games module type and the race module name derived from
        // the current map id.
        if (proxy.GetAssetModuleStatus(moduleType, mapName) != AssetModuleStatus.Finish)
        {
            var tmpUIData = new UIData();
            tmpUIData.data = new object[]
            {
                    ResourceLoader.ModuleType.Games,
                    mapName,
            };
            EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.DownLoadPanel, tmpUIData);
        }
        else
        {
            // Race unlock is looked up by the current game scene's enum value as an int, not by
            // map id.
            var gameLoad = (Int32)TSingletonM<CustomScenesManager>.GetInstance().CurGameScene;

            var isUnlockRace = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>().IsUnlockRace(gameLoad);
            if (!isUnlockRace)
            {
                // The parent check panel receives FreeUnlock as its first data item and this
                // shop-opening closure as its second.
                UnityAction unlockAction = () => { EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.ShopPanel, new UIData()); };
                var tmpData = new UIData();
                tmpData.data = new object[]
                {
                  (Int32)RacePwdType.FreeUnlock,
                  unlockAction
                };
                EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.ParentCheckPanel, tmpData);
                return;
            }

            var showData = new UIData();
            // The join panel's data lists OceanPanel among the panels to hide.
            showData.needHidePanelList.Add(PanelType.OceanPanel);
            EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.JoinRacePanel, showData);
        }
    }

    /// <summary>
    /// Nothing happens while a topic is already being read or while the player is a fish.
    /// </summary>
    private void OnHitOceanTopic(Collider hit)
    {
        if (OceanWorldManager.GetInstance().MyselfEntity.IsFish)
        {
            return;
        }

        if (!theEntity.IsReadingTopic)
        {
            MyselfEntity tmpEntity = OceanWorldManager.GetInstance().MyselfEntity;
            tmpEntity.ChangeMotionState("FLOAT");

            // On collision the TopicEntranceItem is read from the collider's parent, while
            // PlayerMoveEntranceFinish reads it three parents above the entrance transform; the
            // two paths expect different hierarchies.
            var target = hit.gameObject.transform.parent.GetComponent<TopicEntranceItem>();

            theEntity.Jump2TopicReq(target.TopicId, false);

            OnHandleGuideEvent();
            // The asset download check applies only in the Ocean001 scene; in other scenes the
            // topic goes straight to the console and unlock checks.
            if (TSingletonM<CustomScenesManager>.GetInstance().CurGameScene == GameSceneType.Ocean001)
            {
                var moduleType = ResourceLoader.ModuleType.Topics.ToString().ToLower();
                TopicBean topicInfo = ExcelParser.DataMgrBase<TopicMgr>.instance.GetDataById(target.TopicId);
                // The topic's AssetModule number is cast to ResourceLoader.MapType, and its
                // lowercase name is the module name that gets checked.
                var moduleName = ((ResourceLoader.MapType)topicInfo.AssetModule).ToString().ToLower();
                if (TSingleton<ProxyManager>.GetInstance().GetProxyByType<AssetModuleProxy>().GetAssetModuleStatus(moduleType, moduleName) != AssetModuleStatus.Finish)
                {
                    if (AppConst.ConsoleGameMode)
                    {
                        TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
                    }
                    else
                    {
                        var tmpUIData = new UIData();
                        tmpUIData.data = new object[]
                        {
                    ResourceLoader.ModuleType.Topics,
                    moduleName,
                    target.TopicId
                        };
                        EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.DownLoadPanel, tmpUIData);
                    }
                    return;
                }
            }
            // Console mode reconnects here as well, so on console a collided topic never reaches
            // the unlock check or OpenTopic.
            if (AppConst.ConsoleGameMode)
            {
                TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
                return;
            }
            var isUnlockTopic = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>().IsUnlockTopic(target.TopicId);
            if (!isUnlockTopic)
            {
                UnityAction unlockAction = () => { EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.ShopPanel, new UIData()); };
                var tmpData = new UIData();
                tmpData.data = new object[]
                {
                  (Int32)RacePwdType.FreeUnlock,
                  unlockAction
                };
                EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.ParentCheckPanel, tmpData);
                return;
            }

            // The topic opens only after the download, console and unlock checks have all passed.
            target.OpenTopic();
            EventDispatcher.TriggerEvent("PlayerReadTopic", true);
        }
    }

    /// <summary>
    /// The door's object name is matched against the current map's gates to find the destination
    /// map id.
    /// </summary>
    private void OnHitMapDoor(ControllerColliderHit hit)
    {
        if (OceanWorldManager.GetInstance().MyselfEntity.IsFish)
        {
            return;
        }
        Debug.LogError("进入地图id:" + hit.gameObject.name);
        string hitGoName = hit.gameObject.name;
        string mapidString = GetHitMapId(hitGoName);
        Int32 mapid = int.Parse(mapidString);
        var type = ResourceLoader.ModuleType.Maps;
        var name = Common.Utils.GetMapModuleNameById(mapid);
        // Map id 10001 goes straight to scene login, without a download check or the console
        // branch.
        if (mapid == 10001)
        {
            EventDispatcher.TriggerEvent("DestoryUIPanel", PanelType.OceanPanel);
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<GameProxy>().OnRequestLoginGameSceneByMapDoor(hitGoName, mapid);
            return;
        }
        var purchaseProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<AssetModuleProxy>();
        // Download status is read once before the closure is built, so the closure acts on that
        // single reading.
        bool isDownload = purchaseProxy.GetAssetModuleStatus(type.ToString().ToLower(), name) == AssetModuleStatus.Finish;
        Action action = () =>
        {
            if (!isDownload)
            {
                // When the map is not downloaded, the player sees the obstruct effect at the
                // contact point and bounces as off a wall. This action, which opens the download
                // panel with type, name, map id and door name, is handed to the CrashAriWall
                // state.
                Action tmpEntityAction = () =>
                {
                    var tmpData = new UIData();
                    tmpData.data = new object[]
                    {
                        type,
                        name,
                        mapid,
                        hitGoName
                    };
                    EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.DownLoadPanel, tmpData);
                };
                theEntity.ShowObstructEff(hit.point);
                var normal = hit.normal;
                Vector3 tmpReflect = Vector3.Reflect(theEntity.Transform.forward, normal);
                theEntity.ChangeMotionState("CrashAriWall", normal, tmpReflect, tmpEntityAction);
            }
            else
            {
                EventDispatcher.TriggerEvent("DestoryUIPanel", PanelType.OceanPanel);
                TSingleton<ProxyManager>.GetInstance().GetProxyByType<GameProxy>().OnRequestLoginGameSceneByMapDoor(hitGoName, mapid);
            }
        };

        // Console mode reconnects instead of running the action, so neither the download panel nor
        // the login happens there.
        if (AppConst.ConsoleGameMode)
        {
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
            return;
        }
        action();
    }

    /// <summary>
    /// Compares the door name with Gate1, then Gate2, of the current map's table row and returns
    /// that gate's TargetMap string; e.g. a name equal to Gate2 returns TargetMap2. With no match
    /// it logs and returns string.Empty.
    /// </summary>
    private string GetHitMapId(string hitGoName)
    {
        var curMapId = OceanWorldManager.GetInstance().MapId;
        MapBean mapInfo = ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById(curMapId);

        if (mapInfo.Gate1 == hitGoName)
        {
            return mapInfo.TargetMap1;
        }
        else if (mapInfo.Gate2 == hitGoName)
        {
            return mapInfo.TargetMap2;
        }
        else
        {
            Debug.LogError("地图表中无该数值:" + hitGoName);
            return string.Empty;
        }
    }
    #endregion

    #region CanHit
    /// <summary>
    /// An accepted hit stores the current real time and layer, and any later call within
    /// wallWaitTime returns false, whatever its layer. Example: a hit accepted at 10.0 s blocks a
    /// hit at 12.5 s (2.5 &lt; 3); a hit at 13.0 s gives 3.0 and is accepted, moving the start to
    /// 13.0.
    /// </summary>
    private bool CanHit(Int32 layer)
    {
        if (m_hitTime == 0 && m_hitLayer == 0)
        {
            m_hitTime = Time.realtimeSinceStartup;
            m_hitLayer = layer;
            return true;
        }

        var tmpTime = Time.realtimeSinceStartup - m_hitTime;
        if (tmpTime < wallWaitTime)
        {
            return false;
        }
        // Each named layer below stores the same time and layer as the final fallback, so after
        // the cooldown all layers are treated alike.
        if (layer == Common.Utils.GetLayerByName(LayerEnum.ObstructWall))
        {
            m_hitTime = Time.realtimeSinceStartup;
            m_hitLayer = Common.Utils.GetLayerByName(LayerEnum.ObstructWall);
            return true;
        }
        else if (layer == Common.Utils.GetLayerByName(LayerEnum.OceanGround))
        {
            m_hitTime = Time.realtimeSinceStartup;
            m_hitLayer = Common.Utils.GetLayerByName(LayerEnum.OceanGround);
            return true;
        }
        else if (layer == Common.Utils.GetLayerByName(LayerEnum.OceanWall))
        {
            m_hitTime = Time.realtimeSinceStartup;
            m_hitLayer = Common.Utils.GetLayerByName(LayerEnum.OceanWall);
            return true;
        }
        else if (layer == Common.Utils.GetLayerByName(LayerEnum.OceanRace))
        {
            m_hitTime = Time.realtimeSinceStartup;
            m_hitLayer = Common.Utils.GetLayerByName(LayerEnum.OceanRace);
            return true;
        }
        else if (layer == Common.Utils.GetLayerByName(LayerEnum.MapDoor))
        {
            m_hitTime = Time.realtimeSinceStartup;
            m_hitLayer = Common.Utils.GetLayerByName(LayerEnum.MapDoor);
            return true;
        }

        m_hitTime = Time.realtimeSinceStartup;
        m_hitLayer = layer;
        return true;
    }
    #endregion
    #region Auto
    /// <summary>
    /// Handlers for the dispatcher events registered in Awake; each one switches theEntity into an
    /// auto-move state with the event's Transform as its target.
    /// </summary>
    protected void SetPlayerAutoMove(Transform targetPlayer)
    {
        theEntity.ChangeMotionState("AutoMoveToTargetPlayerEntity", targetPlayer);
    }

    protected void SetPlayerAutoMove2Entrance(Transform entrance)
    {
        theEntity.ChangeMotionState("AutoMoveToEntrance", entrance);
    }

    protected void SetPlayerAutoMoveToGarbage(Transform entrance)
    {
        theEntity.ChangeMotionState("AutoMoveToGarbage", entrance);
    }

    protected void SetPlayerAutoMoveToVehicle(Transform entrance)
    {
        theEntity.ChangeMotionState("AutoMoveToVehicleTitle", entrance);
    }

    protected void SetPlayerAutoMoveToKnowledge(Transform entrance)
    {
        theEntity.ChangeMotionState("AutoMoveToKnowledge", entrance);
    }

    /// <summary>
    /// Runs entry steps by the entrance's layer, mirroring the race, topic and map-door collision
    /// handlers without CanHit's cooldown; wall and ground layers do nothing.
    /// </summary>
    private void PlayerMoveEntranceFinish(Transform entrance)
    {
        Int32 layer = entrance.gameObject.layer;
        if (layer == Common.Utils.GetLayerByName(LayerEnum.OceanWall))
        {
        }
        else if (layer == Common.Utils.GetLayerByName(LayerEnum.OceanGround))
        {
        }
        else if (layer == Common.Utils.GetLayerByName(LayerEnum.OceanRace))
        {
            if (OceanWorldManager.GetInstance().MyselfEntity.IsFish)
            {
                return;
            }
            MyselfEntity tmpEntity = OceanWorldManager.GetInstance().MyselfEntity;
            tmpEntity.ChangeMotionState("FLOAT");
            tmpEntity.Jump2Race(false);

            OnHandleGuideEvent();

            if (AppConst.ConsoleGameMode)
            {
                TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
                return;
            }

            var proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<AssetModuleProxy>();
            if (proxy == null)
            {
                return;
            }

            var moduleType = ResourceLoader.ModuleType.Games.ToString().ToLower();
            var mapId = OceanWorldManager.GetInstance().MapId;
            var mapName = Common.Utils.GetRaceModuleNameById(mapId);
            if (proxy.GetAssetModuleStatus(moduleType, mapName) != AssetModuleStatus.Finish)
            {
                var tmpUIData = new UIData();
                tmpUIData.data = new object[]
                {
                    ResourceLoader.ModuleType.Games,
                    mapName,
                };
                EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.DownLoadPanel, tmpUIData);
            }
            else
            {
                var gameLoad = (Int32)TSingletonM<CustomScenesManager>.GetInstance().CurGameScene;

                var isUnlockRace = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>().IsUnlockRace(gameLoad);
                if (!isUnlockRace)
                {
                    UnityAction unlockAction = () => { EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.ShopPanel, new UIData()); };
                    var tmpData = new UIData();
                    tmpData.data = new object[]
                    {
                  (Int32)RacePwdType.FreeUnlock,
                  unlockAction
                    };
                    EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.ParentCheckPanel, tmpData);
                    return;
                }

                var showData = new UIData();
                showData.needHidePanelList.Add(PanelType.OceanPanel);
                EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.JoinRacePanel, showData);
            }
        }
        else if (layer == Common.Utils.GetLayerByName(LayerEnum.OceanTopic))
        {
            if (OceanWorldManager.GetInstance().MyselfEntity.IsFish)
            {
                return;
            }

            Debug.LogError("-- 碰撞触发课题--" + entrance.parent.name + "---" + theEntity.IsReadingTopic);
            // Unlike OnHitOceanTopic, this path does not consult OceanProxy.IsCanTrigger.
            if (!theEntity.IsReadingTopic)
            {
                MyselfEntity tmpEntity = OceanWorldManager.GetInstance().MyselfEntity;
                tmpEntity.ChangeMotionState("FLOAT");

                // Expects the TopicEntranceItem three parents above the entrance transform.
                var target = entrance.parent.parent.parent.GetComponent<TopicEntranceItem>();
                theEntity.Jump2TopicReq(target.TopicId, false);
                OnHandleGuideEvent();
                // Topic 112 skips both the Ocean001 download check and the console reconnect, so
                // in this handler it is the only topic that reaches the unlock check in console
                // mode.
                if (TSingletonM<CustomScenesManager>.GetInstance().CurGameScene == GameSceneType.Ocean001 && target.TopicId != 112)
                {
                    var moduleType = ResourceLoader.ModuleType.Topics.ToString().ToLower();
                    TopicBean topicInfo = ExcelParser.DataMgrBase<TopicMgr>.instance.GetDataById(target.TopicId);
                    var moduleName = ((ResourceLoader.MapType)topicInfo.AssetModule).ToString().ToLower();
                    if (TSingleton<ProxyManager>.GetInstance().GetProxyByType<AssetModuleProxy>().GetAssetModuleStatus(moduleType, moduleName) != AssetModuleStatus.Finish)
                    {
                        if (AppConst.ConsoleGameMode)
                        {
                            TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
                        }
                        else
                        {
                            var tmpUIData = new UIData();
                            tmpUIData.data = new object[]
                            {
                    ResourceLoader.ModuleType.Topics,
                    moduleName,
                    target.TopicId
                            };
                            EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.DownLoadPanel, tmpUIData);
                        }
                        return;
                    }
                }
                if (AppConst.ConsoleGameMode && target.TopicId != 112)
                {
                    TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
                    return;
                }
                var isUnlockTopic = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>().IsUnlockTopic(target.TopicId);
                if (!isUnlockTopic)
                {
                    UnityAction unlockAction = () => { EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.ShopPanel, new UIData()); };
                    var tmpData = new UIData();
                    tmpData.data = new object[]
                    {
                  (Int32)RacePwdType.FreeUnlock,
                  unlockAction
                    };
                    EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.ParentCheckPanel, tmpData);
                    return;
                }

                target.OpenTopic();
                EventDispatcher.TriggerEvent("PlayerReadTopic", true);
            }
        }
        else if (layer == Common.Utils.GetLayerByName(LayerEnum.MapDoor))
        {
            if (OceanWorldManager.GetInstance().MyselfEntity.IsFish)
            {
                return;
            }
            Debug.LogError("进入地图id:" + entrance.gameObject.name);
            string hitGoName = entrance.gameObject.name;
            string mapidString = GetHitMapId(hitGoName);
            Int32 mapid = int.Parse(mapidString);
            var type = ResourceLoader.ModuleType.Maps;
            var name = Common.Utils.GetMapModuleNameById(mapid);
            if (mapid == 10001)
            {
                EventDispatcher.TriggerEvent("DestoryUIPanel", PanelType.OceanPanel);
                TSingleton<ProxyManager>.GetInstance().GetProxyByType<GameProxy>().OnRequestLoginGameSceneByMapDoor(hitGoName, mapid);
                return;
            }
            var purchaseProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<AssetModuleProxy>();
            bool isDownload = purchaseProxy.GetAssetModuleStatus(type.ToString().ToLower(), name) == AssetModuleStatus.Finish;
            // Unlike OnHitMapDoor, a missing download opens the download panel directly, without
            // the obstruct effect or bounce.
            Action action = () =>
            {
                if (!isDownload)
                {
                    var tmpData = new UIData();
                    tmpData.data = new object[]
                    {
                        type,
                        name,
                        mapid,
                        hitGoName
                    };
                    EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.DownLoadPanel, tmpData);
                }
                else
                {
                    EventDispatcher.TriggerEvent("DestoryUIPanel", PanelType.OceanPanel);
                    TSingleton<ProxyManager>.GetInstance().GetProxyByType<GameProxy>().OnRequestLoginGameSceneByMapDoor(hitGoName, mapid);
                }
            };

            if (AppConst.ConsoleGameMode)
            {
                TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
                return;
            }
            action();
        }
    }
    #endregion

    /// <summary>
    /// Returns at once if the guide is finished. Otherwise a saved-finished topic-approach step is
    /// moved to its waiting state and announced, and a saved-finished race-entrance step is
    /// announced. Both checks run, so both can fire on one entry.
    /// </summary>
    private void OnHandleGuideEvent()
    {
        var proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<GuideContentProxy>();
        if (proxy.IsFinishGuide())
        {
            return;
        }

        if (proxy.IsSaveFinishGuideFlow(GuideEventType.GUIDE_TOPIC_CLOSETO))
        {
            proxy.ChangeGuideEventState(GuideEventType.GUIDE_TOPIC_CLOSETO_WAITING);
            EventDispatcher.TriggerEvent("GuideContentProxy.MsgFinishGuideStep", GuideEventType.GUIDE_TOPIC_CLOSETO);
        }

        if (proxy.IsSaveFinishGuideFlow(GuideEventType.GUIDE_RACE_ENTRANCE))
        {
            EventDispatcher.TriggerEvent("GuideContentProxy.MsgFinishGuideStep", GuideEventType.GUIDE_RACE_ENTRANCE);
        }
    }
}
