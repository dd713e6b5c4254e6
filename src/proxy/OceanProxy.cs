/*
 * Keeps the client-side state of the ocean scene: the other players in view, the local player's
 * rented mount and the hot-air-balloon ride. It turns game-server messages into local events, and
 * it builds requests back to the server. AddNotify wires each server message id, plus two named
 * local events, to one handler, and RemoveNotify takes the same set back off. Outgoing requests
 * are protobuf messages wrapped by GetMessagePackage and sent by firing the
 * SendMessageToGameServereRequest event. Renting runs as a chain: RentVehicleRequest, the buy
 * response, DriveVehicleRequest and the mount-up response; expiry goes through
 * __NotifyRentVehicleOver, which either dismounts at once or leaves a flag for
 * DelayedRentVehicleOver.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using proxy;
using Common;
using Scene;
using Network.Protobuff;

namespace proxy
{
  /// <summary>
  /// Init, Destory and OnUpdate pass straight through to ProxyBase; AddNotify and RemoveNotify
  /// attach and detach the handlers below.
  /// </summary>
  public class OceanProxy : ProxyBase
  {
    /// <summary>
    /// Other players currently in view, keyed by player id. __NotifyPlayerEnterView fills it,
    /// __NotifyPlayerLeaveView prunes it, and the move, stop, body, cloth and mount notices update
    /// records in place. Handlers that look up an id missing here drop their message.
    /// </summary>
    private Dictionary<ulong, Scene.ViewAddPlayer> m_playerDic;
    private bool m_isRentVehicle = false;
    private bool m_isDriveVehicle = false;
    private bool m_isHotBallonVehicle = false;
    /// <summary>
    /// Absolute end of the current rental: the remaining duration plus
    /// Common.Utils.GetCurrentUnixTime() at the moment it was learned, or zero when nothing is
    /// rented. For example, a remaining 300 learned at time 1000 gives 1300.
    /// </summary>
    private long m_rentVehicleTime = 0;
    /// <summary>
    /// Set when a rental expires at a moment the dismount is not played at once (inside a game
    /// scene, or in certain motion states). DelayedRentVehicleOver acts on it and clears it.
    /// </summary>
    private bool m_isDelayedStopDrive = false;
    /// <summary>
    /// Set only together with the deferred stop in the Learning state; it is passed to the camera
    /// when the deferred dismount finishes and cleared there.
    /// </summary>
    private bool m_isWatchMyResetRotate = false;
    /// <summary>
    /// Definition of the rented mount; its ID is what the buy, mount-up and mount-down requests
    /// carry.
    /// </summary>
    private VehicleBaseBean m_vehicleBean;
    /// <summary>
    /// Mount definition for the balloon ride. It is cleared on a failed ride response and at the
    /// end of the ride, and __FinishAirBalloonRequest checks it before asking to descend.
    /// </summary>
    private VehicleBaseBean m_hotBallonVehicleBean;
    public bool IsFirstOpenOceanPanel = true;//第一次打开海王界面
    public bool IsOpenActivity = true;// 是否开启海洋活动
    /// <summary>
    /// Copied from the role init message only when that value is positive, so a zero keeps the
    /// earlier value.
    /// </summary>
    public ulong GuoqingRewardtime = 0;
    public bool IsNewPlayer = false;  // 是否是新玩家
    public bool IsFunOpen = false;  // 是否开启功能预告
    public bool IsCanTrigger = true;  // 是否能触发
    public bool IsLoadingKnowledge = false;  //是否在加载科普
    public OceanProxy()
    {
      m_playerDic = new Dictionary<ulong, ViewAddPlayer>();
    }

    /// <summary>
    /// SetRentVehicleInfo and the role init and mount info handlers set it; ResetVehicleData and
    /// ClearVechileData zero it.
    /// </summary>
    public long RentVehicleTime
    {
      get { return m_rentVehicleTime; }
      set { m_rentVehicleTime = value; }
    }
    public bool IsRentVehicle
    {
      get { return m_isRentVehicle; }
      set
      {
        m_isRentVehicle = value;
      }
    }
    public bool IsDriveVehicle
    {
      get { return m_isDriveVehicle; }
      set
      {
        m_isDriveVehicle = value;
      }
    }
    public bool IsHotBallonVehicle
    {
      get { return m_isHotBallonVehicle; }
      set
      {
        m_isHotBallonVehicle = value;
      }
    }
    public VehicleBaseBean RentVehicleBean
    {
      get
      {
        return m_vehicleBean;
      }
      set
      {
        m_vehicleBean = value;
      }
    }
    public VehicleBaseBean HotBallonVehicleBean
    {
      get
      {
        return m_hotBallonVehicleBean;
      }
      set
      {
        m_hotBallonVehicleBean = value;
      }
    }
    public bool IsDelayedStopDrive
    {
      get { return m_isDelayedStopDrive; }
      set
      {
        m_isDelayedStopDrive = value;
      }
    }
    
    public override void Init()
    {
      base.Init();
    }

    public override void Destory()
    {
      base.Destory();
    }

    /// <summary>
    /// Event keys are the message id converted to ushort and then to its decimal string.
    /// RemoveNotify must use the same key and handler for each entry so that every listener added
    /// here is detached there.
    /// </summary>
    public override void AddNotify()
    {
      ushort msgId = 0;

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyRoleInitInfo);
      Core.EventDispatcher.AddEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyRoleInitInfo);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResJumpToPos);
      Core.EventDispatcher.AddEventListener<Core.Network.MessagePackage>(msgId.ToString(), __JumpToPositionResponse);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyJumpToPos);
      Core.EventDispatcher.AddEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyPlayerJump2Pos);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyPlayerIntoView);
      Core.EventDispatcher.AddEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyPlayerEnterView);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyPlayerLeaveView);
      Core.EventDispatcher.AddEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyPlayerLeaveView);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyPlayerMoveAtPath);
      Core.EventDispatcher.AddEventListener<Core.Network.MessagePackage>(msgId.ToString(), __PlayerMoveToPath);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyPlayerStopMove);
      Core.EventDispatcher.AddEventListener<Core.Network.MessagePackage>(msgId.ToString(), __PlayerStopMoveResponse);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResMoveAtPath);
      Core.EventDispatcher.AddEventListener<Core.Network.MessagePackage>(msgId.ToString(), __MyselfMoveToPathResponse);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResStopMove);
      Core.EventDispatcher.AddEventListener<Core.Network.MessagePackage>(msgId.ToString(), __MyselfStopResponse);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyChangeBody);
      Core.EventDispatcher.AddEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyChangeBodyResponse);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyRemoveChangeBody);
      Core.EventDispatcher.AddEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyRemoveChangeBodyResponse);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyChangeCloth);
      Core.EventDispatcher.AddEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyChangeCloth);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyMountUp);
      Core.EventDispatcher.AddEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyMountUp);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyMountDown);
      Core.EventDispatcher.AddEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyMountDown);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResMountUp);
      Core.EventDispatcher.AddEventListener<Core.Network.MessagePackage>(msgId.ToString(), __DriveVehicleRespone);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResMountDown);
      Core.EventDispatcher.AddEventListener<Core.Network.MessagePackage>(msgId.ToString(), __CancleDriveVehicleRespone);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResBuyMount);
      Core.EventDispatcher.AddEventListener<Core.Network.MessagePackage>(msgId.ToString(), __RentVehicleRespone);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyMountTimeout);
      Core.EventDispatcher.AddEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyRentVehicleOver);

      // A named event with no payload; after a reconnect the handler may resend the balloon
      // descent.
      Core.EventDispatcher.AddEventListener("NetWorkEventType.ReConnectGameServerSuccess", OnReConnectGameServerSuccess);

      // 空中漫步
      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResUpBalloon);
      Core.EventDispatcher.AddEventListener<Core.Network.MessagePackage>(msgId.ToString(), __RideBalloonRespone);
      

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResDownBalloon);
      Core.EventDispatcher.AddEventListener<Core.Network.MessagePackage>(msgId.ToString(), __FinishBalloonRespone);

      // A named local event with no payload; its handler sends the descend request for the
      // balloon.
      Core.EventDispatcher.AddEventListener("OceanEventsType.FinishSkyAround", __FinishSkyAround);

      // 载具部分
      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyMountInfo);
      Core.EventDispatcher.AddEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyMountInfo);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyChangeSex);
      Core.EventDispatcher.AddEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyChangeSex);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyChangeName);
      Core.EventDispatcher.AddEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyChangeName);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResTvPicture);
      Core.EventDispatcher.AddEventListener<Core.Network.MessagePackage>(msgId.ToString(), __ResTvPictureResponse);
    }

    /// <summary>
    /// Mirrors AddNotify entry for entry, with the same keys and delegates, so each listener added
    /// there is taken off here.
    /// </summary>
    public override void RemoveNotify()
    {
      ushort msgId = 0;

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyRoleInitInfo);
      Core.EventDispatcher.RemoveEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyRoleInitInfo);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResJumpToPos);
      Core.EventDispatcher.RemoveEventListener<Core.Network.MessagePackage>(msgId.ToString(), __JumpToPositionResponse);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyJumpToPos);
      Core.EventDispatcher.RemoveEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyPlayerJump2Pos);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyPlayerIntoView);
      Core.EventDispatcher.RemoveEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyPlayerEnterView);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyPlayerLeaveView);
      Core.EventDispatcher.RemoveEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyPlayerLeaveView);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyPlayerMoveAtPath);
      Core.EventDispatcher.RemoveEventListener<Core.Network.MessagePackage>(msgId.ToString(), __PlayerMoveToPath);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyPlayerStopMove);
      Core.EventDispatcher.RemoveEventListener<Core.Network.MessagePackage>(msgId.ToString(), __PlayerStopMoveResponse);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResMoveAtPath);
      Core.EventDispatcher.RemoveEventListener<Core.Network.MessagePackage>(msgId.ToString(), __MyselfMoveToPathResponse);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResStopMove);
      Core.EventDispatcher.RemoveEventListener<Core.Network.MessagePackage>(msgId.ToString(), __MyselfStopResponse);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyChangeBody);
      Core.EventDispatcher.RemoveEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyChangeBodyResponse);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyRemoveChangeBody);
      Core.EventDispatcher.RemoveEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyRemoveChangeBodyResponse);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyChangeCloth);
      Core.EventDispatcher.RemoveEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyChangeCloth);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyMountUp);
      Core.EventDispatcher.RemoveEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyMountUp);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyMountDown);
      Core.EventDispatcher.RemoveEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyMountDown);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResMountUp);
      Core.EventDispatcher.RemoveEventListener<Core.Network.MessagePackage>(msgId.ToString(), __DriveVehicleRespone);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResMountDown);
      Core.EventDispatcher.RemoveEventListener<Core.Network.MessagePackage>(msgId.ToString(), __CancleDriveVehicleRespone);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResBuyMount);
      Core.EventDispatcher.RemoveEventListener<Core.Network.MessagePackage>(msgId.ToString(), __RentVehicleRespone);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyMountTimeout);
      Core.EventDispatcher.RemoveEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyRentVehicleOver);

      Core.EventDispatcher.RemoveEventListener("NetWorkEventType.ReConnectGameServerSuccess", OnReConnectGameServerSuccess);

      // 空中漫步
      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResUpBalloon);
      Core.EventDispatcher.RemoveEventListener<Core.Network.MessagePackage>(msgId.ToString(), __RideBalloonRespone);


      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResDownBalloon);
      Core.EventDispatcher.RemoveEventListener<Core.Network.MessagePackage>(msgId.ToString(), __FinishBalloonRespone);

      Core.EventDispatcher.RemoveEventListener("OceanEventsType.FinishSkyAround", __FinishSkyAround);

      // 载具部分
      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyMountInfo);
      Core.EventDispatcher.RemoveEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyMountInfo);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyChangeSex);
      Core.EventDispatcher.RemoveEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyChangeSex);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyChangeName);
      Core.EventDispatcher.RemoveEventListener<Core.Network.MessagePackage>(msgId.ToString(), __NotifyChangeName);

      msgId = Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResTvPicture);
      Core.EventDispatcher.RemoveEventListener<Core.Network.MessagePackage>(msgId.ToString(), __ResTvPictureResponse);
    }

    public override void OnUpdate(float deltaTime)
    {
      base.OnUpdate(deltaTime);
    }

    /// <summary>
    /// Returns null when the id is not in view, because TryGetValue leaves the out value at its
    /// default.
    /// </summary>
    public ViewAddPlayer GetPlayerById(ulong id)
    {
        ViewAddPlayer data = null;
        m_playerDic.TryGetValue(id, out data);
        return data;
    }

    /// <summary>
    /// The local PlayerJumpToTopic event fires first in both modes; only outside console game mode
    /// is a ReqJumpToPos also sent to the server.
    /// </summary>
    public void JumpToPositionRequest(UnityEngine.Vector3 pos, Quaternion dir)
    {
      if (AppConst.ConsoleGameMode)
      {
        Core.EventDispatcher.TriggerEvent<Vector3, Quaternion>("PlayerJumpToTopic", pos, dir);
        return;
      }
      Core.EventDispatcher.TriggerEvent<Vector3, Quaternion>("PlayerJumpToTopic", pos, dir);
      JumpToPos req = new JumpToPos();
      req.Pos = new COMMON.Vector3();
      req.Pos.X = pos.x;
      req.Pos.Y = pos.y;
      req.Pos.Z = pos.z;

      // Direction goes over the wire as Euler angles in degrees from Quaternion.eulerAngles, each
      // in 0–360. A 90-degree turn about Y becomes (0, 90, 0), and a -90-degree turn comes out as
      // (0, 270, 0).
      Vector3 rotation = dir.eulerAngles;
      req.Direction = new COMMON.Vector3();
      req.Direction.X = rotation.x;
      req.Direction.Y = rotation.y;
      req.Direction.Z = rotation.z;

      Core.Network.MessagePackage msg = GetMessagePackage((ushort)CLIENT.GAME_MSG_ID.ReqJumpToPos, req);

      Core.EventDispatcher.TriggerEvent<Core.Network.MessagePackage>("NetworkEventType.SendMessageToGameServereRequest", msg);
    }
    /// <summary>
    /// Sends a path of exactly one point, the target position; in console game mode nothing is
    /// sent.
    /// </summary>
    public void MoveToPathRequest(UnityEngine.Vector3 pos)
    {
        if (AppConst.ConsoleGameMode)
        {
          return;
        }
        COMMON.Vector3 pos1 = new COMMON.Vector3();
        pos1.X = pos.x;
        pos1.Y = pos.y;
        pos1.Z = pos.z;
        MovePath req = new MovePath();
        // Pos is a repeated field on the generated message, so the point is added to it rather
        // than assigned.
        req.Pos.Add(pos1);

        Core.Network.MessagePackage msg = GetMessagePackage((ushort)CLIENT.GAME_MSG_ID.ReqMoveAtPath, req);

        Core.EventDispatcher.TriggerEvent<Core.Network.MessagePackage>("NetworkEventType.SendMessageToGameServereRequest", msg);
    }

    /// <summary>
    /// Reports where the local player stopped and which way it faces, with the rotation converted
    /// the same way as in JumpToPositionRequest.
    /// </summary>
    public void MyselfStopMoveRequest(UnityEngine.Vector3 pos, Quaternion dir)
    {
        if (AppConst.ConsoleGameMode)
        {
          return;
        }
        ReqStopMove req = new ReqStopMove();
        req.Pos = new COMMON.Vector3();
        req.Pos.X = pos.x;
        req.Pos.Y = pos.y;
        req.Pos.Z = pos.z;

        Vector3 rotation = dir.eulerAngles;
        req.Direction = new COMMON.Vector3();
        req.Direction.X = rotation.x;
        req.Direction.Y = rotation.y;
        req.Direction.Z = rotation.z;

        Core.Network.MessagePackage msg = GetMessagePackage((ushort)CLIENT.GAME_MSG_ID.ReqStopMove, req);

        Core.EventDispatcher.TriggerEvent<Core.Network.MessagePackage>("NetworkEventType.SendMessageToGameServereRequest", msg);
    }

    /// <summary>
    /// Asks the server to change the local player's body to the given id, carried in the message's
    /// Fish field; other players' changes arrive through NotifyChangeBody.
    /// </summary>
    public void ChangeBodyReqest(int id)
    {
        if (AppConst.ConsoleGameMode)
        {
            return;
        }
        ReqChangeBody req = new ReqChangeBody();
        req.Fish = id;

        Core.Network.MessagePackage msg = GetMessagePackage((ushort)CLIENT.GAME_MSG_ID.ReqChangeBody, req);

        Core.EventDispatcher.TriggerEvent<Core.Network.MessagePackage>("NetworkEventType.SendMessageToGameServereRequest", msg);
    }

    public void RemoveChangeBodyRequest()
    {
        if (AppConst.ConsoleGameMode)
        {
            return;
        }
        // This request has no body, so null is passed to GetMessagePackage.
        Core.Network.MessagePackage msg = GetMessagePackage((ushort)CLIENT.GAME_MSG_ID.ReqRemoveChangeBody, null);

        Core.EventDispatcher.TriggerEvent<Core.Network.MessagePackage>("NetworkEventType.SendMessageToGameServereRequest", msg);
    }

    /// <summary>
    /// Precondition: bean must not be null, since its HireTime is read. The end time is HireTime
    /// plus the current time, so HireTime 600 at time 1000 gives 1600. IsRentVehicle is left
    /// unchanged here.
    /// </summary>
    public void SetRentVehicleInfo(VehicleBaseBean bean)
    {
      RentVehicleBean = bean;
      RentVehicleTime = 0;
      RentVehicleTime = bean.HireTime + Common.Utils.GetCurrentUnixTime();
    }

    /// <summary>
    /// First step of renting. The rent flag is set before the server answers, so that the success
    /// path in __RentVehicleRespone, which calls DriveVehicleRequest, goes on to mount-up instead
    /// of coming back here; a failed answer clears it again. In console game mode a reconnect is
    /// started instead and nothing is sent.
    /// </summary>
    public void RentVehicleRequest()
    {
      if (AppConst.ConsoleGameMode)
      {
        Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().
        ReconnectNetwork();
        return;
      }
      if (RentVehicleBean == null)
      {
        return;
      }
      IsRentVehicle = true;
      MountAction req = new MountAction();
      req.Pid = 0;
      req.Mountid = RentVehicleBean.ID;
      Debug.Log("req.Pid:" + req.Pid + "  req.Mountid:" + req.Mountid);
      // Picks ReqBuyMount, or ReqUpBalloon for the single mount id that IsHotAirBalloon also
      // checks. The answer to ReqUpBalloon goes to __RideBalloonRespone, not __RentVehicleRespone.
      ushort msgId = __ReqHotAirBalloonToRide();
      Core.Network.MessagePackage msg = GetMessagePackage(msgId, req);

      Core.EventDispatcher.TriggerEvent<Core.Network.MessagePackage>("NetworkEventType.SendMessageToGameServereRequest", msg);
    }
    /// <summary>
    /// Sends ReqUpBalloon with the same fixed mount id that __ReqHotAirBalloonToRide and
    /// IsHotAirBalloon check. It touches none of the rent fields, and the answer arrives at
    /// __RideBalloonRespone.
    /// </summary>
    public void RentHotAirBallonRequest()
    {
      if (AppConst.ConsoleGameMode)
      {
        Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().
        ReconnectNetwork();
        return;
      }
      MountAction req = new MountAction();
      req.Pid = 0;
      req.Mountid = 20000008;
      Debug.Log("req.Pid:" + req.Pid + "  req.Mountid:" + req.Mountid);
      ushort msgId = (ushort)CLIENT.GAME_MSG_ID.ReqUpBalloon;
      Core.Network.MessagePackage msg = GetMessagePackage(msgId, req);

      Core.EventDispatcher.TriggerEvent<Core.Network.MessagePackage>("NetworkEventType.SendMessageToGameServereRequest", msg);
    }
    /// <summary>
    /// Answer to ReqBuyMount. On EC_OK the mount-up request follows at once, so a successful rental
    /// ends with the player mounting; any other code undoes the rent flag set before the request
    /// and shows that code in the error dialog.
    /// </summary>
    public void __RentVehicleRespone(Core.Network.MessagePackage data)
    {
      COMMON.CommonResult rep = COMMON.CommonResult.Parser.ParseFrom(data.body);
      if (rep.Result == (int)CLIENT.GAME_ERR_CODE.EC_OK)
      {
        DriveVehicleRequest();
      }
      else
      {
        IsRentVehicle = false;
        Core.TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(rep.Result);
      }
    }
    /// <summary>
    /// True only for the five listed scene types; __NotifyRentVehicleOver defers the dismount while
    /// one of them is current.
    /// </summary>
    private bool IsInGameScene()
    {      
      bool IsIngame = false;
      GameSceneType curType = Core.TSingletonM<CustomScenesManager>.GetInstance().CurGameScene;
      if (curType == GameSceneType.Battle || curType == GameSceneType.Race
          || curType == GameSceneType.Race2 || curType == GameSceneType.DeepSeaBoss
          || curType == GameSceneType.OceanLandBoss)
      {
        IsIngame = true;
      }
      return IsIngame;
    }
    /// <summary>
    /// Handles the server's rental timeout and is also reached from __FinishBalloonRespone; it
    /// never reads its argument. The balloon branch and the rental branch are separate. For the
    /// balloon, the dismount plays only once the balloon move has finished. For a rental, nothing
    /// happens unless IsRentVehicle is set, and the dismount is deferred inside a game scene and in
    /// three of the player's motion states.
    /// </summary>
    public void __NotifyRentVehicleOver(Core.Network.MessagePackage data)
    {
      UnityEngine.Debug.Log("OceanProxy.NotifyRentVehicleOver");
      if (IsHotBallonVehicle)
      {
        MyselfEntity player = OceanWorldManager.GetInstance().MyselfEntity;
        // If the balloon move is still going, only the rental fields are reset; the balloon flag
        // and bean stay set.
        if (!player.m_HotAirMoveFinish)
        {
          ResetVehicleData();
          return;
        }
        // The balloon state is cleared before the animation starts, so IsHotAirBalloon already
        // returns false during the dismount.
        HotBallonVehicleBean = null;
        IsHotBallonVehicle = false;
        player.ChangeMotionState("TransitionForCancelDrive");
        Core.EventDispatcher.TriggerEvent<Entity.PlayerEntity>("PlayerChangeState", player);
        OceanCameraController oceanCtrl = OceanCameraController.GetInstance();
        if (oceanCtrl != null)
        {
          oceanCtrl.ChangeMotionState(CameraStates.DriveCancleTransition, player);
        }
        // FLOAT, AdjustPlayer and the PlayerRentVehicleOver event come only from the dismount
        // callback, not at the moment the timeout arrives.
        player.PlayerCancleDrive(delegate () {
          oceanCtrl.ChangeMotionState(CameraStates.WatchMyselfEntity, player);
          player.ChangeMotionState("FLOAT");
          player.AdjustPlayer();
          Core.EventDispatcher.TriggerEvent<Entity.PlayerEntity>("PlayerChangeState", player);
          Core.EventDispatcher.TriggerEvent("PlayerRentVehicleOver");
          });
      }
      else
      {
        if (!IsRentVehicle)
        {
          return;
        }
        // Inside a game scene only the flag is set; IsRentVehicle stays true, and the fields are
        // left for DelayedRentVehicleOver to reset.
        if (IsInGameScene())
        {
          IsDelayedStopDrive = true;
          return;
        }
        MyselfEntity player = OceanWorldManager.GetInstance().MyselfEntity;
        // A dismount is already playing, so only the data is cleared and no second animation is
        // started.
        if (player.CurrentMotionState == "TransitionForCancelDrive")
        {
          ResetVehicleData();
          return;
        }
        if (IsDriveVehicle)
        {
          OceanCameraController oceanCtrl = OceanCameraController.GetInstance();
          // In these two states the stop is only recorded for DelayedRentVehicleOver, and the
          // rental fields stay set meanwhile.
          if (player.CurrentMotionState == "SWIMINTOVIEW" || player.CurrentMotionState == "TransitionForDrive")
          {
            m_isDelayedStopDrive = true;
          }
          else if (player.CurrentMotionState == "Learning")
          {
            // In the Learning state the camera is also told to reset its rotation when the
            // deferred dismount finishes.
            m_isDelayedStopDrive = true;
            m_isWatchMyResetRotate = true;
          }
          else
          {
            UnityEngine.Debug.LogWarning("en.Transform.position：" + player.Transform.position);

            // The fields are cleared before the animation, so anything that reads IsRentVehicle
            // during the dismount already sees no rental.
            ResetVehicleData();
            player.ChangeMotionState("TransitionForCancelDrive");
            Core.EventDispatcher.TriggerEvent<Entity.PlayerEntity>("PlayerChangeState", player);
            if (oceanCtrl != null)
            {
              oceanCtrl.ChangeMotionState(CameraStates.DriveCancleTransition, player);
            }
            // The camera switch to watching the player happens only once the dismount finishes,
            // and only when a camera controller exists.
            player.PlayerCancleDrive(delegate () {
              if (oceanCtrl != null)
              {
                oceanCtrl.ChangeMotionState(CameraStates.WatchMyselfEntity, player);
              }
              player.ChangeMotionState("FLOAT");
              player.AdjustPlayer();
              Core.EventDispatcher.TriggerEvent<Entity.PlayerEntity>("PlayerChangeState", player);
              Core.EventDispatcher.TriggerEvent("PlayerRentVehicleOver");
              });
          }
        }
        else
        {
          // Rented but not mounted: there is nothing to animate, so only the data is reset and
          // PlayerChangeState is raised.
          ResetVehicleData();
          Core.EventDispatcher.TriggerEvent<Entity.PlayerEntity>("PlayerChangeState", player);
        }
      }
    }

    /// <summary>
    /// Clears the same four rental fields as ClearVechileData. It leaves the balloon fields,
    /// IsDelayedStopDrive and the rotate flag alone.
    /// </summary>
    private void ResetVehicleData()
    {
      UnityEngine.Debug.LogError("ResetVehicleData");
      IsDriveVehicle = false;
      IsRentVehicle = false;
      RentVehicleTime = 0;
      RentVehicleBean = null;
    }
    /// <summary>
    /// True only while on the balloon with a balloon bean that has the fixed mount id. Because of
    /// the &amp;&amp;, the bean is read only when IsHotBallonVehicle is true, and it must then be
    /// non-null.
    /// </summary>
    public bool IsHotAirBalloon()
    {
      bool IsAirBalloon = false;
      if (IsHotBallonVehicle && HotBallonVehicleBean.ID == 20000008)
      {
        IsAirBalloon = true;
      }
      return IsAirBalloon;
    }
    /// <summary>
    /// Sends ReqMountUp for the rented mount, and does nothing without RentVehicleBean. If no
    /// rental is recorded yet, it calls RentVehicleRequest instead; that request's success response
    /// calls back here with the flag set, so one call can lead to a rent followed by a mount.
    /// </summary>
    public void DriveVehicleRequest()
    {
      if (AppConst.ConsoleGameMode)
      {
        Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().
        ReconnectNetwork();
        return;
      }
      if (RentVehicleBean == null)
      {
        return;
      }
      if (!IsRentVehicle)
      {
        UnityEngine.Debug.Log("IsRentVehicle:" + IsRentVehicle);
        RentVehicleRequest();
        return;
      }
      MountAction req = new MountAction();
      req.Pid = 0;
      req.Mountid = RentVehicleBean.ID;

      Core.Network.MessagePackage msg = GetMessagePackage((ushort)CLIENT.GAME_MSG_ID.ReqMountUp, req);

      Core.EventDispatcher.TriggerEvent<Core.Network.MessagePackage>("NetworkEventType.SendMessageToGameServereRequest", msg);
    }
    /// <summary>
    /// Requires RentVehicleBean to be non-null; RentVehicleRequest checks this before calling.
    /// </summary>
    private ushort __ReqHotAirBalloonToRide()
    {
      ushort msgId = (ushort)CLIENT.GAME_MSG_ID.ReqBuyMount;
      if (RentVehicleBean.ID == 20000008)
      {
        msgId = (ushort)CLIENT.GAME_MSG_ID.ReqUpBalloon;
      }
      return msgId;
    }
    /// <summary>
    /// Answer to ReqMountUp. On success it marks the player as driving and starts the mount
    /// transition. On failure IsRentVehicle stays set, so a later DriveVehicleRequest retries the
    /// mount without renting again.
    /// </summary>
    private void __DriveVehicleRespone(Core.Network.MessagePackage data)
    {
      COMMON.CommonResult rep = COMMON.CommonResult.Parser.ParseFrom(data.body);
      UnityEngine.Debug.LogError("rep.Result:" + rep.Result);
      if (rep.Result == (int)CLIENT.GAME_ERR_CODE.EC_OK)
      {
        IsDriveVehicle = true;
        MyselfEntity player = OceanWorldManager.GetInstance().MyselfEntity;
        player.ChangeMotionState("TransitionForDrive");
      }
      else
      {
        UnityEngine.Debug.LogWarning("OceanProxy.DriveVehicleRespone.Result = " + rep.Result);
        Core.TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(rep.Result);
      }
    }
    /// <summary>
    /// Answer to ReqUpBalloon. On success the nav agent is switched off before the mount
    /// transition; on failure the balloon bean and flag are cleared and the error is shown.
    /// </summary>
    private void __RideBalloonRespone(Core.Network.MessagePackage data)
    {
      UnityEngine.Debug.LogWarning("__RideBalloonRespone");
      COMMON.CommonResult rep = COMMON.CommonResult.Parser.ParseFrom(data.body);
      if (rep.Result == (int)CLIENT.GAME_ERR_CODE.EC_OK)
      {
        IsHotBallonVehicle = true;
        MyselfEntity player = OceanWorldManager.GetInstance().MyselfEntity;
        if (player.NavAgent.enabled)
        {
          player.NavAgent.enabled = false;
        }
        player.ChangeMotionState("TransitionForDrive");
      }
      else
      {
        HotBallonVehicleBean = null;
        IsHotBallonVehicle = false;
        Core.TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(rep.Result);
      }
    }
    /// <summary>
    /// Reached from the FinishSkyAround event and from OnReConnectGameServerSuccess.
    /// </summary>
    private void __FinishSkyAround()
    {
      __FinishAirBalloonRequest();
    }
    /// <summary>
    /// Plays the full dismount locally without any server request. It clears the drive and rent
    /// flags but not the rented bean or the end time.
    /// </summary>
    private void __TestCancleSky()
    {
      IsDriveVehicle = false;
      IsRentVehicle = false;
      MyselfEntity player = OceanWorldManager.GetInstance().MyselfEntity;
      player.ChangeMotionState("TransitionForCancelDrive");
      Core.EventDispatcher.TriggerEvent<Entity.PlayerEntity>("PlayerChangeState", player);
      OceanCameraController oceanCtrl = OceanCameraController.GetInstance();
      if (oceanCtrl != null)
      {
        oceanCtrl.ChangeMotionState(CameraStates.DriveCancleTransition, player);
      }
      player.PlayerCancleDrive(delegate () {
        oceanCtrl.ChangeMotionState(CameraStates.WatchMyselfEntity, player);
        player.ChangeMotionState("FLOAT");
        player.AdjustPlayer();
        Core.EventDispatcher.TriggerEvent<Entity.PlayerEntity>("PlayerChangeState", player);
      });
    }

    /// <summary>
    /// Sends ReqMountDown for the rented mount, and does nothing without RentVehicleBean. Unlike
    /// the other requests, it has no console-mode branch.
    /// </summary>
    public void CancleDriveVehicleRequest()
    {
      if (RentVehicleBean == null)
      {
        return;
      }
      MountAction req = new MountAction();
      req.Pid = 0;
      req.Mountid = RentVehicleBean.ID;

      Core.Network.MessagePackage msg = GetMessagePackage((ushort)CLIENT.GAME_MSG_ID.ReqMountDown, req);

      Core.EventDispatcher.TriggerEvent<Core.Network.MessagePackage>("NetworkEventType.SendMessageToGameServereRequest", msg);
    }

    /// <summary>
    /// Replaces the local rental with the server's mount info. Everything is cleared first, so a
    /// null result, a mount id of zero or less, or a timeout under 10 all leave no rental. With
    /// Mountid 5 and Timeout 300 at time 1000, the bean for id 5 is loaded and the end time becomes
    /// 1300, while IsDriveVehicle stays false.
    /// </summary>
    private void __NotifyMountInfo(Core.Network.MessagePackage data)
    {
      UnityEngine.Debug.LogWarning("__NotifyMountInfo");
      ROLE.MountInfo mountInfo = ROLE.MountInfo.Parser.ParseFrom(data.body);
      ClearVechileData();
      if (mountInfo == null)
      {
        return;
      }
      UnityEngine.Debug.LogWarning("Mountid:" + mountInfo.Mountid + " Timeout:" + mountInfo.Timeout);
      if (mountInfo.Mountid <= 0)
      {
        return;
      }
      if (mountInfo.Timeout >= 10)
      {
        IsRentVehicle = true;
        IsDriveVehicle = false;
        RentVehicleBean = ExcelParser.DataMgrBase<VehicleBaseMgr>.instance.GetDataById(mountInfo.Mountid);
        RentVehicleTime = mountInfo.Timeout + Common.Utils.GetCurrentUnixTime();
      }
    }

    /// <summary>
    /// Sends ReqDownBalloon carrying the player's HotAirPostion, and is skipped when no balloon
    /// bean is held. The answer comes to __FinishBalloonRespone.
    /// </summary>
    private void __FinishAirBalloonRequest()
    {
      if (HotBallonVehicleBean == null)
      {
        return;
      }
      UnityEngine.Vector3 pos = OceanWorldManager.GetInstance().MyselfEntity.HotAirPostion;
      ReqStopMove req = new ReqStopMove();
      req.Pos = new COMMON.Vector3();
      req.Pos.X = pos.x;
      req.Pos.Y = pos.y;
      req.Pos.Z = pos.z;
      req.Direction = new COMMON.Vector3();
      req.Direction.X = pos.x;
      req.Direction.Y = pos.y;
      req.Direction.Z = pos.z;
      Core.Network.MessagePackage msg = GetMessagePackage((ushort)CLIENT.GAME_MSG_ID.ReqDownBalloon, req);

      Core.EventDispatcher.TriggerEvent<Core.Network.MessagePackage>("NetworkEventType.SendMessageToGameServereRequest", msg);
    }

    /// <summary>
    /// On EC_OK it reuses the timeout handler to play the balloon dismount, passing along the same
    /// package, which that handler ignores. It then resets the player's distanceTravelled.
    /// </summary>
    private void __FinishBalloonRespone(Core.Network.MessagePackage data)
    {
      UnityEngine.Debug.Log("__FinishBalloonRespone");
      COMMON.CommonResult rep = COMMON.CommonResult.Parser.ParseFrom(data.body);
      if (rep.Result == (int)CLIENT.GAME_ERR_CODE.EC_OK)
      {
        __NotifyRentVehicleOver(data);
        MyselfEntity player = OceanWorldManager.GetInstance().MyselfEntity;
        player.distanceTravelled = 0;
      }
      else
      {
        UnityEngine.Debug.LogWarning("OceanProxy.__RideBalloonRespone.Result = " + rep.Result);
        Core.TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(rep.Result);
      }
    }

    /// <summary>
    /// Answer to ReqMountDown. Only IsDriveVehicle is cleared, so the rental bean and end time
    /// remain and DriveVehicleRequest can mount again without renting. The same dismount sequence
    /// as on timeout then plays, minus the PlayerRentVehicleOver event.
    /// </summary>
    public void __CancleDriveVehicleRespone(Core.Network.MessagePackage data)
    {
      COMMON.CommonResult rep = COMMON.CommonResult.Parser.ParseFrom(data.body);
      if (rep.Result == (int)CLIENT.GAME_ERR_CODE.EC_OK)
      {
        IsDriveVehicle = false;
        MyselfEntity player = OceanWorldManager.GetInstance().MyselfEntity;
        player.ChangeMotionState("TransitionForCancelDrive");
        Core.EventDispatcher.TriggerEvent<Entity.PlayerEntity>("PlayerChangeState", player);
        OceanCameraController oceanCtrl = OceanCameraController.GetInstance();
        if (oceanCtrl != null)
        {
          oceanCtrl.ChangeMotionState(CameraStates.DriveCancleTransition, player);
        }
        player.PlayerCancleDrive(delegate () {
          oceanCtrl.ChangeMotionState(CameraStates.WatchMyselfEntity, player);
          player.ChangeMotionState("FLOAT");
          player.AdjustPlayer();
          Core.EventDispatcher.TriggerEvent<Entity.PlayerEntity>("PlayerChangeState", player);
          });
      }
      else
      {
        Core.TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(rep.Result);
      }
    }

    /// <summary>
    /// Performs a dismount recorded earlier by __NotifyRentVehicleOver, and does nothing unless
    /// IsDelayedStopDrive is set. The rental data is reset at once and the animation plays. When it
    /// finishes, the camera gets the stored rotate flag, a localized voice line and a notice are
    /// shown, and the rotate flag is cleared.
    /// </summary>
    public void DelayedRentVehicleOver()
    {
      UnityEngine.Debug.Log("OceanProxy.DelayedRentVehicleOver");
      if (!m_isDelayedStopDrive)
      {
        return;
      }
      ResetVehicleData();
      MyselfEntity player = OceanWorldManager.GetInstance().MyselfEntity;
      OceanCameraController oceanCtrl = OceanCameraController.GetInstance();
      player.ChangeMotionState("TransitionForCancelDrive");
      Core.EventDispatcher.TriggerEvent<Entity.PlayerEntity>("PlayerChangeState", player);
      if (oceanCtrl != null)
      {
        oceanCtrl.ChangeMotionState(CameraStates.DriveCancleTransition, player);
      }
      player.PlayerCancleDrive(delegate () {
        oceanCtrl.ChangeMotionState(CameraStates.WatchMyselfEntity, player, m_isWatchMyResetRotate);
        player.ChangeMotionState("FLOAT");
        player.AdjustPlayer();
        Core.EventDispatcher.TriggerEvent<Entity.PlayerEntity>("PlayerChangeState", player);
        Core.EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound",
            Core.TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(292000),
            Core.TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(292000));

        Core.TSingleton<DialogSystem>.GetInstance().ShowNoticePanel(Core.TSingleton<LocalizationConfig>.GetInstance().GetStringByName((int)ErrorNumDefine.ErrorCode.LIMMIT_AVATAR_AND_FISHSIZE));
        m_isWatchMyResetRotate = false;
      });
      // The flag is cleared right after the animation starts, not in the callback, so a second
      // call during the dismount returns at the first check.
      m_isDelayedStopDrive = false;
    }

    /// <summary>
    /// Forgets every player in view; no leave events are raised.
    /// </summary>
    public void ClearOceanData()
    {
      m_playerDic.Clear();
    }

    /// <summary>
    /// Same effect on the four rental fields as ResetVehicleData, but it writes the fields directly
    /// and logs nothing. The server-state handlers call it before applying what they received.
    /// </summary>
    public void ClearVechileData()
    {
      m_isRentVehicle = false;
      m_isDriveVehicle = false;
      m_rentVehicleTime = 0;
      m_vehicleBean = null;
    }

    /// <summary>
    /// First message about the role. After the statistics calls it rebuilds the rental state the
    /// same way as __NotifyMountInfo, then requests the TV picture status.
    /// </summary>
    private void __NotifyRoleInitInfo(Core.Network.MessagePackage data)
    {
      UnityEngine.Debug.Log("__NotifyRoleInitInfo");
      DataStatisticsManager.SetPointData("NotifyRoleInitInfo", PointDataType.Guide, InterfaceType.PayInterface);
      YouMengManager.SetGuideData("NotifyRoleInitInfo");
      ROLE.RoleInitInfo roleInitInfo = ROLE.RoleInitInfo.Parser.ParseFrom(data.body);
      ClearVechileData();
      // With no mount, no rental is restored; the reward time and the TV picture request still
      // run.
      ROLE.MountInfo mountInfo = roleInitInfo.Mount ?? new ROLE.MountInfo();
      UnityEngine.Debug.Log("OceanProxy.NotifyRoleInitInfo.MountInfo.ID : " + mountInfo.Mountid + " Time: " + mountInfo.Timeout);
      // A timeout under 10 leaves the cleared state. For example, 9 means no rental, while 10 at
      // time 1000 sets an end time of 1010.
      if (mountInfo.Timeout >= 10)
      {
        IsRentVehicle = true;
        IsDriveVehicle = false;
        RentVehicleBean = ExcelParser.DataMgrBase<VehicleBaseMgr>.instance.GetDataById(mountInfo.Mountid);
        RentVehicleTime = mountInfo.Timeout + Common.Utils.GetCurrentUnixTime();
      }
      if (roleInitInfo.GuoqingRewardtime > 0)
      {
        GuoqingRewardtime = roleInitInfo.GuoqingRewardtime;
      }
      __ReqTvPicture();
    }

    /// <summary>
    /// Sent with no body; the answer goes to __ResTvPictureResponse.
    /// </summary>
    private void __ReqTvPicture()
    {
      Core.Network.MessagePackage msg = GetMessagePackage((ushort)CLIENT.GAME_MSG_ID.ReqTvPicture, null);
      Core.EventDispatcher.TriggerEvent<Core.Network.MessagePackage>("NetworkEventType.SendMessageToGameServereRequest", msg);
    }

    /// <summary>
    /// EC_OK hides the QR code; any other result code shows it.
    /// </summary>
    private void __ResTvPictureResponse(Core.Network.MessagePackage mp)
    {
      COMMON.CommonResult rep = COMMON.CommonResult.Parser.ParseFrom(mp.body);
      if (rep.Result == (int)CLIENT.GAME_ERR_CODE.EC_OK)
      {
        Core.TSingletonM<TvInputManager>.GetInstance()._IsShowQrCode = false;
      }
      else
      {
        Core.TSingletonM<TvInputManager>.GetInstance()._IsShowQrCode = true;
      }
      UnityEngine.Debug.LogWarning("****** ShowQrCode = " + Core.TSingletonM<TvInputManager>.GetInstance()._IsShowQrCode);
    }

    private void __JumpToPositionResponse(Core.Network.MessagePackage mp)
    {
      JumpToPos rep = JumpToPos.Parser.ParseFrom(mp.body);
      Vector3 pos = new Vector3(rep.Pos.X, rep.Pos.Y, rep.Pos.Z);
      Quaternion dir = Quaternion.Euler(rep.Direction.X, rep.Direction.Y, rep.Direction.Z);
    }

    private void __MyselfMoveToPathResponse(Core.Network.MessagePackage mp)
    {
      COMMON.CommonResult rep = COMMON.CommonResult.Parser.ParseFrom(mp.body);
    }


    private void __MyselfStopResponse(Core.Network.MessagePackage mp)
    {
    }

    /// <summary>
    /// Only the last point of the path is stored and passed on; a path of three points moves the
    /// player toward Pos[2]. Unknown ids and empty paths are dropped.
    /// </summary>
    private void __PlayerMoveToPath(Core.Network.MessagePackage mp)
    {
      NotifyMovePath rep = NotifyMovePath.Parser.ParseFrom(mp.body);
      ViewAddPlayer playerData = null;
      if (!m_playerDic.TryGetValue(rep.Pid, out playerData))
      {
        return;
      }
      if (rep.Pos.Count <= 0)
      {
        return;
      }
      playerData.Pos = rep.Pos[rep.Pos.Count - 1];
      UnityEngine.Vector3 tmpoint = UnityEngine.Vector3.one;
      tmpoint.x = playerData.Pos.X;
      tmpoint.y = playerData.Pos.Y;
      tmpoint.z = playerData.Pos.Z;
      Core.EventDispatcher.TriggerEvent<ulong, UnityEngine.Vector3>("OtherPlayerNeedMove", playerData.Pid, tmpoint);
    }



    /// <summary>
    /// Stores the stop position on the record, then raises the stop with the position and the Euler
    /// direction the server sent. Unknown ids are dropped.
    /// </summary>
    private void __PlayerStopMoveResponse(Core.Network.MessagePackage mp)
    {
      NotifyStopMove rep = NotifyStopMove.Parser.ParseFrom(mp.body);
      ViewAddPlayer playerData = null;
      if (!m_playerDic.TryGetValue(rep.Pid, out playerData))
      {
        return;
      }
      playerData.Pos = rep.Pos;
      UnityEngine.Vector3 pos = UnityEngine.Vector3.zero;
      pos.x = rep.Pos.X;
      pos.y = rep.Pos.Y;
      pos.z = rep.Pos.Z;
      UnityEngine.Vector3 rot = UnityEngine.Vector3.zero;
      rot.x = rep.Direction.X;
      rot.y = rep.Direction.Y;
      rot.z = rep.Direction.Z;
      Core.EventDispatcher.TriggerEvent<ulong, UnityEngine.Vector3, UnityEngine.Vector3>("OtherPlayerNeedStop", playerData.Pid, pos, rot);
    }

    /// <summary>
    /// For another player in view, raises OtherPlayerJump2Pos with the position and Euler
    /// direction, without updating the stored record. The local player's own notice is only logged,
    /// and unknown ids are dropped.
    /// </summary>
    private void __NotifyPlayerJump2Pos(Core.Network.MessagePackage mp)
    {
      NotifyStartMove rep = NotifyStartMove.Parser.ParseFrom(mp.body);
      proxy.RoleDataProxy roleProxy = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<proxy.RoleDataProxy>();
      ulong pid = roleProxy.CurRoleData().roleId;
      if (pid != rep.Pid)
      {
         ViewAddPlayer playerData = null;
         if (!m_playerDic.TryGetValue(rep.Pid, out playerData))
         {
             UnityEngine.Debug.Log("m_playerDic中未找到该玩家!" + rep.Pid);
             return;
         }
         Vector3 pos = Vector3.zero;
         pos.x = rep.Pos.X;
         pos.y = rep.Pos.Y;
         pos.z = rep.Pos.Z;
        Vector3 dir = Vector3.zero;
        dir.x = rep.Direction.X;
        dir.y = rep.Direction.Y;
        dir.z = rep.Direction.Z;
        Core.EventDispatcher.TriggerEvent<ulong, Vector3, Vector3>("OtherPlayerJump2Pos", rep.Pid, pos, dir);
         UnityEngine.Debug.Log("其他玩家跳转到课题!" + rep.Pid + "-" + pos + "- Dir" + dir);
      }
      else
      {
        UnityEngine.Debug.Log("__NotifyPlayerJump2Pos 当前玩家跳转到课题!" + rep.Pid);
      }
    }


    /// <summary>
    /// Skips the local player, adds or overwrites each record, and raises a single
    /// OtherPlayerEnterView only if at least one id was taken. An id already present is overwritten
    /// and reported again. An id repeated within one message appears twice in the list, and the
    /// later record is kept.
    /// </summary>
    private void __NotifyPlayerEnterView(Core.Network.MessagePackage mp)
    {
      var datas = new List<ulong>();
      ViewPlayer rep = ViewPlayer.Parser.ParseFrom(mp.body);
      proxy.RoleDataProxy roleProxy = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<proxy.RoleDataProxy>();
      ulong pid = roleProxy.CurRoleData().roleId;
      for (int i = 0; i < rep.Player.Count; i++)
      {
        ViewAddPlayer player = rep.Player[i];
        if (pid == player.Pid)
        {
          continue;
        }
        if (!m_playerDic.ContainsKey(player.Pid))
        {
            m_playerDic.Add(player.Pid, player);
        }
        else
        {
            m_playerDic[player.Pid] = player;
        }
        datas.Add(player.Pid);
      }
      UnityEngine.Debug.Log("其他玩家进入视野数量：" + datas.Count);
      if (datas.Count > 0)
      {
        Core.EventDispatcher.TriggerEvent<List<ulong>>("OtherPlayerEnterView", datas);
      }
    }


    /// <summary>
    /// Only ids actually present are removed and reported, so unknown ids and the local id never
    /// reach OtherPlayerLeaveView. The event fires only for a non-empty list.
    /// </summary>
    private void __NotifyPlayerLeaveView(Core.Network.MessagePackage mp)
    {
      var datas = new List<ulong>();
      SceneObject rep = SceneObject.Parser.ParseFrom(mp.body);
      proxy.RoleDataProxy roleProxy = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<proxy.RoleDataProxy>();
      ulong pid = roleProxy.CurRoleData().roleId;
      for (int i = 0; i < rep.Oid.Count; i++)
      {
        ulong oid = rep.Oid[i];
        if (oid == pid)
        {
          continue;
        }
        ViewAddPlayer player = null;
        if (m_playerDic.TryGetValue(oid, out player))
        {
          m_playerDic.Remove(oid);
          datas.Add(oid);
        }
      }
      UnityEngine.Debug.Log("其他玩家移除视野数量：" + datas.Count);
      if (datas.Count > 0)
      {
        Core.EventDispatcher.TriggerEvent<List<ulong>>("OtherPlayerLeaveView", datas);
      }
    }

    /// <summary>
    /// The record's Fish is updated before the self check. OtherPlayerChangeToFish is raised only
    /// for other players, and an id not in view is logged and dropped.
    /// </summary>
    private void __NotifyChangeBodyResponse(Core.Network.MessagePackage mp)
    {
      ChangeBody rep = ChangeBody.Parser.ParseFrom(mp.body);
      proxy.RoleDataProxy roleProxy = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<proxy.RoleDataProxy>();
      ulong pid = roleProxy.CurRoleData().roleId;
      ViewAddPlayer player = null;
      if (m_playerDic.TryGetValue(rep.Pid, out player))
      {
        player.Fish = rep.Fish;
      }
      else
      {
        Core.LoggerHelper.Error("变身返回玩家不存在:" + rep.Pid, true);
        return;
      }
      if (rep.Pid == pid)
      {
        UnityEngine.Debug.LogError("玩家自己变身：" + rep.Pid);
        return;
      }
      Core.EventDispatcher.TriggerEvent<ulong>("OtherPlayerChangeToFish", rep.Pid);
      UnityEngine.Debug.LogError("其他玩家变身：" + rep.Pid);
    }

    /// <summary>
    /// Same order as __NotifyChangeBodyResponse: Fish is updated from the message first, and
    /// OtherPlayerChangeToOrign is raised only for other players.
    /// </summary>
    private void __NotifyRemoveChangeBodyResponse(Core.Network.MessagePackage mp)
    {
      ChangeBody rep = ChangeBody.Parser.ParseFrom(mp.body);
      proxy.RoleDataProxy roleProxy = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<proxy.RoleDataProxy>();
      ulong pid = roleProxy.CurRoleData().roleId;
      ViewAddPlayer player = null;
      if (m_playerDic.TryGetValue(rep.Pid, out player))
      {
        player.Fish = rep.Fish;
      }
      else
      {
        Core.LoggerHelper.Error("取消变身返回玩家不存在:" + rep.Pid, true);
        return;
      }
      UnityEngine.Debug.LogError("取消变身:" + rep.Pid);
      if (rep.Pid == pid)
      {
        return;
      }
      Core.EventDispatcher.TriggerEvent<ulong>("OtherPlayerChangeToOrign", rep.Pid);
    }

    /// <summary>
    /// Replaces the player's whole Surface with the received one before raising
    /// OtherPlayerChangeCloth; ids not in view are logged and dropped.
    /// </summary>
    private void __NotifyChangeCloth(Core.Network.MessagePackage data)
    {
      COMMON.Surface rep = COMMON.Surface.Parser.ParseFrom(data.body);
      ViewAddPlayer player = GetPlayerById(rep.RoleId);
      if (player != null)
      {
        player.Surface = rep;
      }
      else
      {
        Core.LoggerHelper.Error("换装玩家不存在:" + rep.RoleId, true);
        return;
      }
      Core.EventDispatcher.TriggerEvent<ulong>("OtherPlayerChangeCloth", rep.RoleId);
    }

    /// <summary>
    /// Replaces the player's Mount with a new one that carries only the mount id. Listeners get the
    /// full MountUp message, and a notice about the local player only updates the record.
    /// </summary>
    private void __NotifyMountUp(Core.Network.MessagePackage data)
    {
      MountUp rep = MountUp.Parser.ParseFrom(data.body);
      UnityEngine.Debug.Log("服务器通知乘坐载具：Pid：" + rep.Pid + "  mountid : " + rep.Mountid + "  otherID : " + rep.PidOther);
      proxy.RoleDataProxy roleProxy = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<proxy.RoleDataProxy>();
      ulong pid = roleProxy.CurRoleData().roleId;
      ViewAddPlayer player = null;
      if (m_playerDic.TryGetValue(rep.Pid, out player))
      {
        UnityEngine.Debug.LogError("mountUp.Pid:" + rep.Pid);
        Mount mount = new Mount();
        mount.Mountid = rep.Mountid;
        player.Mount = mount;
      }
      else
      {
        UnityEngine.Debug.LogError("返回载具玩家不存在:" + rep.Pid);
        return;
      }
      if (rep.Pid == pid)
      {
        return;
      }
      Core.EventDispatcher.TriggerEvent<MountUp>("OtherPlayerChangeToDriveUp", rep);
    }

    /// <summary>
    /// Writes the id into the player's existing Mount, so the record must already hold a Mount
    /// object, such as the one __NotifyMountUp gives it. The event carries the MountAction and
    /// fires only for other players.
    /// </summary>
    private void __NotifyMountDown(Core.Network.MessagePackage data)
    {
      MountAction mount = MountAction.Parser.ParseFrom(data.body);
      proxy.RoleDataProxy roleProxy = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<proxy.RoleDataProxy>();
      ulong pid = roleProxy.CurRoleData().roleId;
      ViewAddPlayer player = null;
      if (m_playerDic.TryGetValue(mount.Pid, out player))
      {
        player.Mount.Mountid = mount.Mountid;
      }
      else
      {
        UnityEngine.Debug.LogError("返回载具玩家不存在:" + mount.Pid);
        return;
      }
      if (mount.Pid == pid)
      {
        return;
      }
      Core.EventDispatcher.TriggerEvent<MountAction>("OtherPlayerChangeToDriveDown", mount);
      UnityEngine.Debug.Log("服务器通知取消乘坐载具：Pid：" + mount.Pid + "  mountid : " + mount.Mountid);
    }

    /// <summary>
    /// After a reconnect, the descend request is sent again if the balloon move has finished and
    /// the balloon flag is still set.
    /// </summary>
    private void OnReConnectGameServerSuccess()
    {
      MyselfEntity player = OceanWorldManager.GetInstance().MyselfEntity;
      if (player != null)
      {
        if (player.m_HotAirMoveFinish)
        {
          if (IsHotBallonVehicle)
          {
            __FinishSkyAround();
          }
        }
      }
    }


    /// <summary>
    /// The parsed surface is forwarded unchanged; no player record is updated here.
    /// </summary>
    private void __NotifyChangeSex(Core.Network.MessagePackage data)
    {
      COMMON.Surface sur = COMMON.Surface.Parser.ParseFrom(data.body);
      Core.EventDispatcher.TriggerEvent<COMMON.Surface>("OceanEventsType.OtherPlayerChangeSex", sur);
    }

    /// <summary>
    /// The parsed name change is forwarded unchanged, like the sex change above.
    /// </summary>
    private void __NotifyChangeName(Core.Network.MessagePackage data)
    {
      ROLE.NotifyChangeName sur = ROLE.NotifyChangeName.Parser.ParseFrom(data.body);
      Core.EventDispatcher.TriggerEvent<ROLE.NotifyChangeName>("OceanEventsType.OtherPlayerChangeName", sur);
    }
  }
}
