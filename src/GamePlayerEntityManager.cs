/*
 * Keeps the other players in the scene in step with view events. Enter-view ids become
 * GamePlayerEntity objects, created one at a time by a coroutine; leave-view ids release those
 * entities and drop them. The other events pass movement, fish form, clothing, mount, sex and name
 * changes to the entity found by server id. m_entityDic and m_entityList hold the same entities
 * and change together, while m_showPlayerEntityList is a subset kept by the screen enter and leave
 * calls. OnInit must run before events arrive, because it registers the listeners and creates the
 * shared root; OnDestroy removes the listeners and releases every model.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using COMMON;
using Core;
using Entity;
using proxy;
using ROLE;
using Scene;
using UnityEngine;
using Object = System.Object;
using Vector3 = UnityEngine.Vector3;
using Surface = COMMON.Surface;

public class GamePlayerEntityManager : TSingleton<GamePlayerEntityManager>
{
    //玩家对象
    private Transform m_root;
    /// <summary>
    /// Maps server id to entity and is the lookup every handler uses. An entity is added as soon as
    /// its model load starts, so it can be present while IsInitEntityFinish is still false.
    /// </summary>
    private Dictionary<UInt64, GamePlayerEntity> m_entityDic = new Dictionary<UInt64, GamePlayerEntity>();
    /// <summary>
    /// Holds the same entities as m_entityDic, as a list that OnDestroy walks by index.
    /// </summary>
    private List<GamePlayerEntity> m_entityList = new List<GamePlayerEntity>();
    //需要显示的玩家
    private List<GamePlayerEntity> m_showPlayerEntityList = new List<GamePlayerEntity>();
    /// <summary>
    /// Returns the live list itself, so changes made through it affect this manager.
    /// </summary>
    public List<GamePlayerEntity> ShowPlayerEntityList { get { return m_showPlayerEntityList; }}

    //已经准备好创建的玩家，但是资源还没准备好，将存储起来继续创建
    public List<UInt64> m_addPlayerList = new List<ulong>(); 
    private uint creatureRoleTimer;
    /// <summary>
    /// The root is created only while m_root is null, so later calls reuse the same "Other Player"
    /// object.
    /// </summary>
    public void OnInit()
    {
        __InitEvent();
        if(m_root == null)
        {
            m_root = new GameObject("Other Player").transform;
            m_root.position = Vector3.zero;
        }

    }

    public void OnDestroy()
    {
        __RemoveEvent();
        // Calls ReleaseModel on every entity, including ones whose model is still loading, before
        // the lists and the dictionary are cleared.
        for (int i = 0; i < m_entityList.Count; i++)
        {
            GamePlayerEntity entity = m_entityList[i];
            entity.ReleaseModel();
            entity = null;
        }
        m_entityList.Clear();
        m_entityDic.Clear();
        m_showPlayerEntityList.Clear();
        m_addPlayerList.Clear();
    }

    /// <summary>
    /// The Contains check keeps each entity in the on-screen list at most once.
    /// </summary>
    public void GamePlayerEnterScreen(GamePlayerEntity en)
    {
        if (!m_showPlayerEntityList.Contains(en))
        {
            m_showPlayerEntityList.Add(en);
        }
    }

    public void GamePlayerLeaveScreen(GamePlayerEntity en)
    {
        if (m_showPlayerEntityList.Contains(en))
        {
            m_showPlayerEntityList.Remove(en);
        }
    }

    /// <summary>
    /// Event names must match the sender's strings exactly; two of them contain "OceanEventsType."
    /// as literal text. Each listener here has a matching removal in __RemoveEvent with the same
    /// generic signature and handler.
    /// </summary>
    private void __InitEvent()
    {
        EventDispatcher.AddEventListener<List<UInt64>>("OtherPlayerEnterView", __OtherPlayerEnterView);
        EventDispatcher.AddEventListener<List<UInt64>>("OtherPlayerLeaveView", __OtherPlayerLeaveView);
        EventDispatcher.AddEventListener<UInt64, Vector3>("OtherPlayerNeedMove", __OtherPlayerMoveToTarget);
        EventDispatcher.AddEventListener<UInt64, Vector3,Vector3>("OtherPlayerJump2Pos", __OtherPlayerJump2Pos);
        EventDispatcher.AddEventListener<UInt64, Vector3, Vector3>("OtherPlayerNeedStop", __OtherPlayerStopMove);
        EventDispatcher.AddEventListener<UInt64>("OtherPlayerChangeToFish", __OtherPlayerChangeToFish);
        EventDispatcher.AddEventListener<UInt64>("OtherPlayerChangeToOrign", __OtherPlayerChangeToOrign);
        EventDispatcher.AddEventListener<UInt64>("OtherPlayerChangeCloth", __OtherPlayerChangeCloth);
        EventDispatcher.AddEventListener<MountUp>("OtherPlayerChangeToDriveUp", __OtherPlayerChangeToDriveUp);
        EventDispatcher.AddEventListener<MountAction>("OtherPlayerChangeToDriveDown", __OtherPlayerChangeToDriveDown);
        EventDispatcher.AddEventListener<Surface>("OceanEventsType.OtherPlayerChangeSex", __OtherPlayerChangeSex);
        EventDispatcher.AddEventListener<NotifyChangeName>("OceanEventsType.OtherPlayerChangeName", __OtherPlayerChangeName);

    }

    private void __RemoveEvent()
    {
        EventDispatcher.RemoveEventListener<List<UInt64>>("OtherPlayerEnterView", __OtherPlayerEnterView);
        EventDispatcher.RemoveEventListener<List<UInt64>>("OtherPlayerLeaveView", __OtherPlayerLeaveView);
        EventDispatcher.RemoveEventListener<UInt64, Vector3>("OtherPlayerNeedMove", __OtherPlayerMoveToTarget);
        EventDispatcher.RemoveEventListener<UInt64, Vector3, Vector3>("OtherPlayerJump2Pos", __OtherPlayerJump2Pos);
        EventDispatcher.RemoveEventListener<UInt64, Vector3, Vector3>("OtherPlayerNeedStop", __OtherPlayerStopMove);
        EventDispatcher.RemoveEventListener<UInt64>("OtherPlayerChangeToFish", __OtherPlayerChangeToFish);
        EventDispatcher.RemoveEventListener<UInt64>("OtherPlayerChangeToOrign", __OtherPlayerChangeToOrign);
        EventDispatcher.RemoveEventListener<UInt64>("OtherPlayerChangeCloth", __OtherPlayerChangeCloth);
        EventDispatcher.RemoveEventListener<MountUp>("OtherPlayerChangeToDriveUp", __OtherPlayerChangeToDriveUp);
        EventDispatcher.RemoveEventListener<MountAction>("OtherPlayerChangeToDriveDown", __OtherPlayerChangeToDriveDown);
        EventDispatcher.RemoveEventListener<Surface>("OceanEventsType.OtherPlayerChangeSex", __OtherPlayerChangeSex);
        EventDispatcher.RemoveEventListener<NotifyChangeName>("OceanEventsType.OtherPlayerChangeName", __OtherPlayerChangeName);        
    }

    /// <summary>
    /// The coroutine is started on the Main instance, which drives the timed creation loop.
    /// </summary>
    private void __OtherPlayerEnterView(List<UInt64> ids)
    {
        TSingletonM<Main>.GetInstance().StartCoroutine(CreatePlayerList(ids));
    }

    private IEnumerator CreatePlayerList(List<UInt64> ids)
    {
        for (int i = 0; i < ids.Count; i++)
        {
            __ExecutePlayerEnter(ids[i]);
            // Spaces creation out by 0.3 seconds: for five ids, the first starts at once and the
            // fifth about 1.2 seconds later.
            yield return new WaitForSeconds(0.3f);
        }
    }

    /// <summary>
    /// Unlike entering, leaving is handled for all ids at once, in the same call.
    /// </summary>
    private void __OtherPlayerLeaveView(List<UInt64> ids)
    {
        for (int i = 0; i < ids.Count; i++)
        {
            UInt64 id = ids[i];
            __ExecutePlayerLeave(id);
        }
    }

    private void __OtherPlayerMoveToTarget(UInt64 id, Vector3 pos)
    {
        GamePlayerEntity en = null;
        // Unknown ids are ignored. While the model is still loading the move is dropped, not
        // queued; the load callback places the entity at ServerData.Pos instead.
        if (m_entityDic.TryGetValue(id, out en))
        {
            if (en.IsInitEntityFinish == false)
            {
                return;
            }
            en.SetMoveTarget(pos);
        }
    }

    /// <summary>
    /// Dropped in the same way as moves while the model is loading.
    /// </summary>
    private void __OtherPlayerStopMove(UInt64 id, Vector3 pos, Vector3 dir)
    {
        GamePlayerEntity en = null;
        if (m_entityDic.TryGetValue(id, out en))
        {
            if (en.IsInitEntityFinish == false)
            {
                return;
            }
            en.SetPlayerStop(pos, dir);
        }
    }

    /// <summary>
    /// Teleports a loaded entity to pos facing dir; it is ignored while loading.
    /// </summary>
    private void __OtherPlayerJump2Pos(UInt64 id, Vector3 pos, Vector3 dir)
    {
        GamePlayerEntity en = null;
        if (m_entityDic.TryGetValue(id, out en))
        {
            if (en.IsInitEntityFinish == false)
            {
                return;
            }
            en.TransPlayer(pos, dir);
        }
    }

    /// <summary>
    /// Unlike the movement handlers, this one does not check IsInitEntityFinish.
    /// </summary>
    private void __OtherPlayerChangeToFish(UInt64 id)
    {
        GamePlayerEntity en = null;
        if (m_entityDic.TryGetValue(id, out en))
        {
            en.Player2Fish(null);
        }
    }

    private void __OtherPlayerChangeToOrign(UInt64 id)
    {
        GamePlayerEntity en = null;
        if (m_entityDic.TryGetValue(id, out en))
        {
            en.Fish2Player(()=>
            {
                // After the switch back to player form, a TimerHeap timer of 100 chooses the
                // looping animation: Idle on a land scene, Float otherwise.
                TimerHeap.AddTimer(100, 0, () =>
                {
                    bool IsLand = TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene();
                    if (IsLand)
                    {
                        en.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Idle, true, 1f, false);
                    }
                    else
                    {
                        en.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Float, true, 1f, false);
                    }
                });
            });
        }
    }

    private void __OtherPlayerChangeCloth(UInt64 id)
    {

        GamePlayerEntity en = null;
        if (m_entityDic.TryGetValue(id, out en))
        {
            // Reads the current Surface from OceanProxy and applies that equipment to the entity's
            // OriginGo.
            ViewAddPlayer p = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>().GetPlayerById(id);
            PlayerSkinManager.ChangeEquipment(p.Surface, en.OriginGo, false);
        }
    }

    private void __OtherPlayerChangeToDriveUp(MountUp mount)
    {
        GamePlayerEntity en = null;
        if (!m_entityDic.TryGetValue(mount.Pid, out en))
        {
            return;
        }
        en.PlayerStartDrive(()=>
        {
            VehicleBaseBean conf = ExcelParser.DataMgrBase<VehicleBaseMgr>.instance.GetDataById(mount.Mountid);
            // Enum.Parse turns the vehicle config's Action text into an AnimationKey, and it
            // throws if the text names no member.
            MecanimBehaviour.AnimationKey key = (MecanimBehaviour.AnimationKey)Enum.Parse(typeof(MecanimBehaviour.AnimationKey), conf.Action);
            // The ride animation is played one frame after PlayerStartDrive's callback, through
            // WaitForFrame.
            IEnumerator ie = WaitForFrame(()=>
            {
                en.MecanimBehaviour.PlayAnimation(key, true, 1f, false);
            });
            TSingletonM<Main>.GetInstance().StartCoroutine(ie);
        });
    }

    private IEnumerator WaitForFrame(Action cb)
    {
        // Yielding 0 resumes the coroutine on the next frame.
        yield return 0;
        if (cb != null)
        {
            cb();
        }
    }

    private void __OtherPlayerChangeToDriveDown(MountAction mount)
    {
        GamePlayerEntity en = null;
        if (!m_entityDic.TryGetValue(mount.Pid, out en))
        {
            return;
        }
        en.PlayerCancleDrive(()=>
        {
            // Float is the default. On a land scene it becomes Idle, and a disabled NavAgent is
            // moved to HotAirPostion, enabled and set to IDLE. If NavAgent is null on land, the
            // method returns before playing any animation.
            MecanimBehaviour.AnimationKey key = MecanimBehaviour.AnimationKey.Float;
            if (TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
            {
                Debug.Log("其他玩家在陆地下载具的显示");
                key = MecanimBehaviour.AnimationKey.Idle;
                if (en.NavAgent == null) return;
                if (!en.NavAgent.enabled)
                {
                    en.Transform.position = en.HotAirPostion;
                    en.NavAgent.enabled = true;
                    en.ChangeMotionState("IDLE");
                }
            }
            en.MecanimBehaviour.PlayAnimation(key, true, 1f, false);
        });
    }

    private void _AddPlayer(UInt64 id)
    {
        if (!m_addPlayerList.Contains(id))
        {
            m_addPlayerList.Add(id);
        }
    }

    /// <summary>
    /// Builds a fresh entity from OceanProxy data on every call. That entity is used only when the
    /// id is not yet tracked. Surface.Job serves both as the role config key and as the SexEnum
    /// value.
    /// </summary>
    private void __ExecutePlayerEnter(UInt64 id)
    {
        OceanProxy proxy = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>();
        ViewAddPlayer player = proxy.GetPlayerById(id);
        if (player == null)
        {
            return;
        }
        RoleBaseBean roleConfigBean = ExcelParser.DataMgrBase<RoleBaseMgr>.instance.GetDataById((UInt32)player.Surface.Job);
        GamePlayerEntity en = new GamePlayerEntity();
        en.Name = player.Surface.Name;
        en.Sex = (SexEnum)player.Surface.Job;
        en.ServerId = id;
        en.ServerData = player;
        en.ConfigBean = roleConfigBean;
        en.AbName = roleConfigBean.AssetBundle;
        en.ModelName = roleConfigBean.Model;
        en.IsDriveState = false;
        // IsDriveState is set whenever Mount is present, even if no vehicle config is found; the
        // sex-change path also requires the config.
        if (player.Mount != null) //是乘坐状态
        {
            en.TargetVehicleConfig = ExcelParser.DataMgrBase<VehicleBaseMgr>.instance.GetDataById(player.Mount.Mountid);
            en.IsDriveState = true;
        }
        // Runs when the model has loaded. If a leave removed the id, or a later entity replaced
        // it, the new model is released. Otherwise the model goes on the Model layer under m_root,
        // at ServerData.Pos, turned only by Direction.Y.
        en.CreateFinishCallback = (uint uuid, EntityParent e) =>
        {
            Debug.Log("finish =" + id);
            if (m_entityDic.ContainsKey(e.ServerId) == false || m_entityDic[e.ServerId] != e)
            {
                UnityEngine.Debug.LogError("其他玩家资源加载完成，但是已经退出:" + e.ServerId);
                e.ReleaseModel();
                return;
            }
            int layer = Utils.GetLayerByName(LayerEnum.Model);
            e.GameObject.layer = layer;
            e.Transform.parent = m_root;
            GamePlayerEntity tempEn = (GamePlayerEntity)e;
            e.Transform.position = new UnityEngine.Vector3(tempEn.ServerData.Pos.X, tempEn.ServerData.Pos.Y, tempEn.ServerData.Pos.Z);
            e.Transform.rotation = Quaternion.Euler(0, tempEn.ServerData.Direction.Y, 0);
        };

        // The entity is registered before CreateModel, so the callback's dictionary check finds it
        // even if loading completes during the call.
        if (!m_entityDic.ContainsKey(id))
        {
            m_entityDic.Add(id, en);
            m_entityList.Add(en);
            en.CreateModel();
        }
        else
        {
            GamePlayerEntity oldEn = m_entityDic[id];       
            // If the old entity is still loading, only ServerData is updated, and its callback
            // then places it at the newest position. A loaded entity is moved directly.
            if (oldEn.IsInitEntityFinish == false)
            {
                oldEn.ServerData = player;
                return;
            }
            oldEn.Transform.position = new UnityEngine.Vector3(player.Pos.X, player.Pos.Y , player.Pos.Z);
            oldEn.Transform.rotation =  Quaternion.Euler(0, player.Direction.Y, 0);
        }
    }

    private void __ExecutePlayerLeave(UInt64 id)
    {
        GamePlayerEntity en = null;
        if (m_entityDic.TryGetValue(id, out en))
        {
            // Only loaded models are released here. A still-loading entity is just removed, so its
            // callback later finds the id missing and releases the model itself.
            if (en.IsInitEntityFinish)
            {
                en.ReleaseModel();
            }
            m_entityDic.Remove(id);
            m_entityList.Remove(en);
            if (m_showPlayerEntityList.Contains(en))
            {
                m_showPlayerEntityList.Remove(en);
            }
        }
    }


    /// <summary>
    /// Rebuilds the model for a new sex. Cloth, trousers and hair are kept from the stored Surface,
    /// and the new Surface is written back to the proxy. The same entity object is then reset from
    /// the role config for the new Job and its model is created again.
    /// </summary>
    private void __OtherPlayerChangeSex(Surface surface)
    {
        Debug.LogError("__OtherPlayerChangeSex");
        GamePlayerEntity en = null;
        if (m_entityDic.TryGetValue(surface.RoleId, out en))
        {
            if (en.IsInitEntityFinish == false)
            {
                return;
            }
            ViewAddPlayer p = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>().GetPlayerById(surface.RoleId);
            surface.Cloth = p.Surface.Cloth;
            surface.Trousers = p.Surface.Trousers;
            surface.Hair = p.Surface.Hair;
            p.Surface = surface;
            en.ReleaseModel();
            ViewAddPlayer player = p;
            if (player == null)
            {
                return;
            }
            RoleBaseBean roleConfigBean = ExcelParser.DataMgrBase<RoleBaseMgr>.instance.GetDataById((UInt32)player.Surface.Job);
            en.Sex = (SexEnum)player.Surface.Job;
            en.ServerId = surface.RoleId;
            en.ServerData = player;
            en.ConfigBean = roleConfigBean;
            en.AbName = roleConfigBean.AssetBundle;
            en.ModelName = roleConfigBean.Model;
            en.IsDriveState = false;
            if (player.Mount != null) //是乘坐状态
            {
                en.TargetVehicleConfig = ExcelParser.DataMgrBase<VehicleBaseMgr>.instance.GetDataById(player.Mount.Mountid);
                // Unlike the enter path, drive state is set here only when the vehicle config is
                // found.
                if (en.TargetVehicleConfig != null)
                {
                    en.IsDriveState = true;
                }
                
            }
            en.CreateFinishCallback = (uint uuid, EntityParent e) =>
            {
                Debug.Log("finish =" + surface.RoleId);
                // Only key presence is checked, not identity, because this path reuses the same
                // entity object under the same id.
                if (m_entityDic.ContainsKey(e.ServerId) == false)
                {
                    UnityEngine.Debug.LogError("其他玩家资源加载完成，但是已经退出:" + e.ServerId);
                    e.ReleaseModel();
                    return;
                }
                int layer = Utils.GetLayerByName(LayerEnum.Model);
                e.GameObject.layer = layer;
                e.Transform.parent = m_root;
                GamePlayerEntity tempEn = (GamePlayerEntity)e;
                e.Transform.position = new UnityEngine.Vector3(tempEn.ServerData.Pos.X, tempEn.ServerData.Pos.Y, tempEn.ServerData.Pos.Z);
                e.Transform.rotation = Quaternion.Euler(0, tempEn.ServerData.Direction.Y, 0);
            };

            if (m_entityDic.ContainsKey(surface.RoleId))
            {
                en.CreateModel();
            }
        }
    }

    /// <summary>
    /// Renames are skipped while the model loads. Otherwise OceanTipsManager is asked to refresh
    /// the shown name.
    /// </summary>
    private void __OtherPlayerChangeName(NotifyChangeName changeName)
    {
        GamePlayerEntity en = null;
        if (m_entityDic.TryGetValue(changeName.Pid, out en))
        {
            if (en.IsInitEntityFinish == false)
            {
                return;
            }
            en.Name = changeName.Name; 
            TSingleton<OceanTipsManager>.GetInstance().ChangePlayerName(en);
        }
    }
}
