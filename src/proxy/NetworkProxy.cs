/*
 * Keeps the client's two TCP links, one to the common server and one to the game server, each with
 * its own heartbeat, plus a separate reconnect heartbeat. A ConnectCommonServerRequest event opens
 * the common link at the address held by RouteProxy. Once connected, the proxy asks for the
 * heartbeat config, and the reply sets the static TCPClientWorker settings and starts the common
 * heartbeat. The common server then pushes a scene address, and the proxy stores it, opens the
 * game link, starts the game heartbeat and sends a login request. OnUpdate polls both links every
 * frame and dispatches each decoded message under its command id. The reconnect path rebuilds the
 * common link first and then the game link.
 */
using System;

using UnityEngine;
using Core;
using Core.Network;
using UI;

namespace proxy
{
    /// <summary>
    /// 网络层交互代理
    /// 游戏服连接指令名称需为实际连接服务器Ip地址 端口
    /// </summary>
    public class NetworkProxy : ProxyBase
    {
        /// <summary>
        /// Sent as Session in the scene login request and in both reconnect requests. It is
        /// overwritten whenever the common server pushes or returns a scene address.
        /// </summary>
        private string m_gameSession = string.Empty;                          //游戏会话

        /// <summary>
        /// Sent as ConnId in the scene login, common reconnect and game reconnect messages.
        /// </summary>
        private ulong m_gameServerId;                                  //游戏服ID

        /// <summary>
        /// Together with m_gameServerPort, this is the endpoint that __OnConnectGameServer and
        /// OnReconnectGameServerRequest pass to a fresh game TCPClientWorker.
        /// </summary>
        private string m_gameServerIp = string.Empty;                         //游戏服IP

        private int m_gameServerPort;

        /// <summary>
        /// Created lazily by __OnConnectCommonServer and reused on later connect requests. While it
        /// is null, sends to the common server are logged and dropped, and its receive loop is
        /// skipped.
        /// </summary>
        private TCPClientWorker m_commonNet;                                  //公共服网络连接

        /// <summary>
        /// Created only after the heartbeat config reply arrives. Any decoded common message resets
        /// its counter, not just heartbeat replies.
        /// </summary>
        private NetworkHeart m_commonNetworkHeart;                       //公共服网络连接心跳

        private TCPClientWorker m_gameNet;                                    //游戏服网络访问

        /// <summary>
        /// Created in the success callback of a game connect or game reconnect. Any decoded game
        /// message resets its counter.
        /// </summary>
        private NetworkHeart m_gameNetworkHeartBeat;                     //游戏服连接心跳
        
        /// <summary>
        /// Started without a send callback. It is released when the common reconnect response
        /// arrives or when the RemoveReconnectHeartBeat event fires.
        /// </summary>
        private NetworkHeart m_reconnectHeartBeat;                       //重连心跳

        private int m_curReconnectCount;                                      //重连次数

        private uint m_reconnectTimer;                                        //重连倒计时

        private const int MaxReconnectCount = 5;                              //最高重连次数

        private const int m_slowReconnectInterval = 8000;                     //慢重连间隔

        private const int m_fastReconnectInterval = 4000;                     //快重连间隔

        public NetworkProxy()
            : base()
        {
            
        }

        #region 变量
        public ulong GameServerId
        {
            set
            {
                // Logs the old id and the new id before overwriting, so every change of game
                // server shows in the log.
                Debug.Log("修改游戏服地址-->" + m_gameServerId + ", new " + value);
                m_gameServerId = value;
            }
            get
            {
                return m_gameServerId;
            }
        }

        public string GameSession
        {
            set
            {
                m_gameSession = value;
            }
            get
            {
                return m_gameSession;
            }
        }

        public string GameServerIp
        {
            set
            {
                m_gameServerIp = value;
            }
            get
            {
                return m_gameServerIp;
            }
        }

        public int GameServerPort
        {
            set
            {
                m_gameServerPort = value;
            }
            get
            {
                return m_gameServerPort;
            }
        }
        #endregion
        /// <summary>
        /// 添加消息通知
        /// </summary>
        public override void AddNotify()
        {
            // This callback-carrying event is the entry point for connecting to the common server.
            // Its Action runs once the TCP connect succeeds. Each listener added here has a
            // matching removal in RemoveNotify with the same type arguments and handler.
            EventDispatcher.AddEventListener<Action>(NetworkEventType.ConnectCommonServerRequest, __OnConnectCommonServer);

            EventDispatcher.AddEventListener(NetworkEventType.ConnectGameServerRequest, __OnConnectGameServer);

            EventDispatcher.AddEventListener(NetworkEventType.RemoveGameNetHeartBeat, RemoveGameNetHeartBeat);

            EventDispatcher.AddEventListener<MessagePackage>(NetworkEventType.SendMessageToCommonServerRequest, __SendDataToCommonServer);

            EventDispatcher.AddEventListener<MessagePackage>(NetworkEventType.SendMessageToGameServereRequest, __SendDataToGameServer);

            EventDispatcher.AddEventListener(NetworkEventType.RemoveReconnectHeartBeat, __RemoveReconnectHeartBeat);

            //消息通知
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.COMMON_MSG_ID.NotifySceneServerAddr).ToString(), __OnReceiveGameServerAddress);
            // The receive loops dispatch each message under mp.command.ToString(), so these
            // listeners key on the message enum cast to ushort and then to a decimal string. For
            // example, an id of 12 listens on "12".
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.COMMON_MSG_ID.ResCommonHeartBeat).ToString(), __OnReceiveCommonServerHeartBeat);                //接收公共服心跳包
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResGameHeartBeat).ToString(), __OnReceiveGameServerHeartBeat);                   //接收游戏服心跳包
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.COMMON_MSG_ID.ResReconnectCommon).ToString(), OnReconnectCommonServerResponse);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResReconnectGame).ToString(), OnReconnectGameServerResponse);

            // The heartbeat config reply is what starts the common heartbeat. Without this
            // listener, the common link would never get one.
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.COMMON_MSG_ID.ResClientHeartConfig).ToString(), NotifyClientHeartConfig);

        }


        /// <summary>
        /// 移除消息通知
        /// </summary>
        public override void RemoveNotify()
        {
            // Mirrors AddNotify one for one, so that after removal no network or message event
            // reaches this proxy.
            EventDispatcher.RemoveEventListener<Action>(NetworkEventType.ConnectCommonServerRequest, __OnConnectCommonServer);

            EventDispatcher.RemoveEventListener(NetworkEventType.ConnectGameServerRequest, __OnConnectGameServer);

            EventDispatcher.RemoveEventListener(NetworkEventType.RemoveGameNetHeartBeat, RemoveGameNetHeartBeat);

            EventDispatcher.RemoveEventListener<MessagePackage>(NetworkEventType.SendMessageToCommonServerRequest, __SendDataToCommonServer);

            EventDispatcher.RemoveEventListener<MessagePackage>(NetworkEventType.SendMessageToGameServereRequest, __SendDataToGameServer);

            EventDispatcher.RemoveEventListener(NetworkEventType.RemoveReconnectHeartBeat, __RemoveReconnectHeartBeat);

            //消息通知
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.COMMON_MSG_ID.NotifySceneServerAddr).ToString(), __OnReceiveGameServerAddress);

            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.COMMON_MSG_ID.ResCommonHeartBeat).ToString(), __OnReceiveCommonServerHeartBeat);                //接收公共服心跳包

            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResGameHeartBeat).ToString(), __OnReceiveGameServerHeartBeat);                   //接收游戏服心跳包

            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.COMMON_MSG_ID.ResReconnectCommon).ToString(), OnReconnectCommonServerResponse);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResReconnectGame).ToString(), OnReconnectGameServerResponse);

            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.COMMON_MSG_ID.ResClientHeartConfig).ToString(), NotifyClientHeartConfig);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="deltaTime"></param>
        public override void OnUpdate(float deltaTime)
        {
            //对公共服的连接进行维护
            if (m_commonNet != null)
            {
                // Connection checks run before the receive queues are drained, once per frame for
                // each link that exists.
                m_commonNet.CheckConnected();
            }

            //对游戏服的连接进行维护
            if (m_gameNet != null)
            {
                // Both receive helpers run after these checks and return at once when their link
                // is null.
                m_gameNet.CheckConnected();
            }

            // 接受公共服数据
            __ReceiveCommonData();

            //接受游戏服数据
            __ReceiveGameData();
        }

        /// <summary>
        /// 销毁
        /// </summary>
        public override void Destory()
        {
            // Base teardown runs first, then Disconnect closes both links and releases all three
            // heartbeats.
            base.Destory();

            Disconnect();
        }

        /// <summary>
        /// 断开连接
        /// </summary>
        public void Disconnect()
        {
            // The common link is closed first, then every heartbeat is released, then the game
            // link is closed. Both fields are nulled, so the next frame's receive loops do
            // nothing.
            if (m_commonNet != null)
            {
                m_commonNet.Close();

                m_commonNet = null;
            }

            RemoveAllHeartBeat();

            if (m_gameNet != null)
            {
                m_gameNet.Close();

                m_gameNet = null;
            }

        }

        /// <summary>
        /// Releases and nulls each heartbeat that exists. RouteProxy also calls this before
        /// requesting a new common server address.
        /// </summary>
        public void RemoveAllHeartBeat()
        {
            if (m_commonNetworkHeart != null)
            {
                m_commonNetworkHeart.Release();
                m_commonNetworkHeart = null;
            }

            if (m_gameNetworkHeartBeat != null)
            {
                m_gameNetworkHeartBeat.Release();
                m_gameNetworkHeartBeat = null;
            }

            if (m_reconnectHeartBeat != null)
            {
                m_reconnectHeartBeat.Release();
                m_reconnectHeartBeat = null;
            }
        }

        /// <summary>
        /// Besides releasing the game heartbeat, this also closes and drops the game link. The
        /// common link and its heartbeat are left untouched.
        /// </summary>
        public void RemoveGameNetHeartBeat()
        {
            if (m_gameNetworkHeartBeat != null)
            {
                m_gameNetworkHeartBeat.Release();
                m_gameNetworkHeartBeat = null;
            }

            if (m_gameNet != null)
            {
                m_gameNet.Close();

                m_gameNet = null;
            }
        }

        /// <summary>
        /// 通信层休眠后恢复时，重新连接
        /// </summary>
        /// <param name="needToSleep"></param>
        public void ResetNetwork(bool needToSleep)
        {
            // Passes the sleep flag to whichever workers currently exist. A link that has not been
            // created yet is not affected.
            if (m_commonNet != null)
            {
                m_commonNet.SetSleep(needToSleep);
            }

            if (m_gameNet != null)
            {
                m_gameNet.SetSleep(needToSleep);
            }
        }
        /// <summary>
        /// 请求连接公共服
        /// </summary>
        private void __OnConnectCommonServer(Action conectCallback)
        {
            // While ConsoleGameMode is true, connect requests do nothing and the caller's callback
            // never runs. RouteProxy sets the flag back to false once it has a common server
            // address.
            if (AppConst.ConsoleGameMode)
            {
                return;
            }

            // On a first call, a new common worker is made. On a later call, the existing worker
            // is kept, but every heartbeat is released and the game link is dropped. In both cases
            // Connect is called below.
            if (m_commonNet == null)
            {
                // Records a statistics point before the first common connection is built.
                DataStatisticsManager.SetPointData("LoginCommonServer", PointDataType.Guide, InterfaceType.PayInterface);
                YouMengManager.SetGuideData("LoginCommonServer");

                m_commonNet = new TCPClientWorker(TcpNetworkType.CommonNetwork);

                Debug.Log("重新建立公共服连接");
            }
            else
            {
                //之前要连其他服，断开连接，重新连公共服

                Debug.Log("停止所有心跳，断开socket");
                RemoveAllHeartBeat();

                //断开连接
                if (m_gameNet != null)
                {
                    Debug.Log("关闭游戏服连接");
                    m_gameNet.Close();
                    m_gameNet = null;
                }
            }

            //TCP 连接公共服成功
            Action success = delegate()
            {
                // Runs the caller's callback first, such as the reconnect message or RouteProxy's
                // panel close. It then requests the heartbeat config with an empty body, and the
                // reply reaches NotifyClientHeartConfig.
                Debug.Log("OnConnectCommonServer --> " + m_commonNet.Connected());

                if (conectCallback != null)
                    conectCallback();

                DataStatisticsManager.SetPointData("RequestClientHeartConfig", PointDataType.Guide, InterfaceType.PayInterface);

                YouMengManager.SetGuideData("RequestClientHeartConfig");

                // The request goes through the send event, so it passes through
                // __SendDataToCommonServer and its null check.
                MessagePackage mp = GetMessagePackage(Convert.ToUInt16(CLIENT.COMMON_MSG_ID.ReqClientHeartConfig), null);

                EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToCommonServerRequest, mp);
            };

            // The address is whatever RouteProxy last received. Until a response arrives, it is an
            // empty string and port 0.
            RouteProxy routeProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RouteProxy>();
            m_commonNet.Connect(routeProxy.CommonServerIp, routeProxy.CommonServerPort, success);
        }

        private void __OnConnectGameServer()
        {
            if (AppConst.ConsoleGameMode)
            {
                return;
            }

            // The old game heartbeat and link are released before a new worker is made, so at most
            // one game link and one game heartbeat stay referenced.
            if (m_gameNetworkHeartBeat != null)
            {
                m_gameNetworkHeartBeat.Release();
                m_gameNetworkHeartBeat = null;
            }

            if (m_gameNet != null)
            {
                Debug.Log("关闭游戏服连接");
                m_gameNet.Close();
                m_gameNet = null;
            }

            //TCP 请求连接游戏服成功
            Action success = delegate()
            {
                //创建游戏服心跳包
                __CreatGameServerHeartBeat();

                //发送登录消息
                DataStatisticsManager.SetPointData("ReqLoginSceneServer", PointDataType.Guide, InterfaceType.PayInterface);
                YouMengManager.SetGuideData("ReqLoginSceneServer");

                // The login carries the ConnId and Session taken from the scene address, along
                // with channel, app version and device id.
                Account.ReqLoginScene msg = new Account.ReqLoginScene();
                msg.ConnId = GameServerId;
                msg.Session = GameSession;
                msg.Channel = AppConst.GetCurChannel();
                msg.AppVer = AppConst.GetAppVersion();
                msg.DeviceId = Common.Utils.GetDeviceUniqueIdentifier();
                // Sent through the event instead of directly through m_gameNet, so a missing link
                // is logged rather than throwing.
                Core.Network.MessagePackage mpReq = GetMessagePackage((ushort)CLIENT.GAME_MSG_ID.ReqLoginSceneServer, msg);

                EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToGameServereRequest, mpReq);
            };

            DataStatisticsManager.SetPointData("LoginGameServer", PointDataType.Guide, InterfaceType.PayInterface);

            YouMengManager.SetGuideData("LoginGameServer");

            // Each game connect uses a new worker aimed at the address stored by the last scene
            // address message.
            m_gameNet = new TCPClientWorker(TcpNetworkType.GameNetwork);
            m_gameNet.Connect(GameServerIp, GameServerPort, success);
        }

        /// <summary>
        /// 重新连接服务器
        /// </summary>
        public void OnReconnectCommonServerRequest()
        {
            // The game and common heartbeats are stopped so they cannot tick while the links are
            // rebuilt. The reconnect heartbeat is handled by __CreateReconnectHeartBeat below.
            if (m_gameNetworkHeartBeat != null)
            {
                m_gameNetworkHeartBeat.Release();
                m_gameNetworkHeartBeat = null;
            }

            if (m_commonNetworkHeart != null)
            {
                m_commonNetworkHeart.Release();
                m_commonNetworkHeart = null;
            }

            // Runs after the common link reconnects and sends the saved ConnId, Session and player
            // id. The reply is handled by OnReconnectCommonServerResponse.
            Action successCb = delegate ()
            {
                RoleDataProxy roleData = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
                ROLE.ReqReconnectCommon message = new ROLE.ReqReconnectCommon();
                message.ConnId = GameServerId;
                message.Session = GameSession;
                message.AccountId = roleData.PlayerID;

                MessagePackage msg = GetMessagePackage((ushort)CLIENT.COMMON_MSG_ID.ReqReconnectCommon, message);
                EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToCommonServerRequest, msg);
            };

            // The reconnect heartbeat is created before the common connect is started.
            __CreateReconnectHeartBeat();
            __OnConnectCommonServer(successCb);
        }

        public void OnReconnectGameServerRequest()
        {
            // The game heartbeat starts only if the new worker reports connected. The reconnect
            // request is sent either way and reaches OnReconnectGameServerResponse.
            Action successCb = delegate ()
            {
                if (m_gameNet.Connected())
                {
                    __CreatGameServerHeartBeat();
                }

                ROLE.ReqReconnectGame message = new ROLE.ReqReconnectGame();
                message.ConnId = GameServerId;
                message.Session = GameSession;

                MessagePackage msg = GetMessagePackage((ushort)CLIENT.GAME_MSG_ID.ReqReconnectGame, message);
                EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToGameServereRequest, msg);
            };

            Debug.Log("重新创建游戏服连接");
            Debug.LogError("GameNetwork");
            // Any previous m_gameNet still held is closed before the reference is replaced.
            // Callers coming from the common reconnect path have already closed it through
            // __OnConnectCommonServer.
            if (m_gameNet != null)
            {
                m_gameNet.Close();
                m_gameNet = null;
            }

            // The game reconnect always targets the address most recently stored, normally the one
            // just returned by the common reconnect response.
            m_gameNet = new TCPClientWorker(TcpNetworkType.GameNetwork);
            m_gameNet.Connect(GameServerIp, GameServerPort, successCb);
        }

        /// <summary>
        /// 重连公共服响应
        /// </summary>
        private void OnReconnectCommonServerResponse(MessagePackage mp)
        {
            // The reconnect heartbeat is stopped as soon as any common reconnect reply arrives,
            // whether it succeeded or failed.
            if (m_reconnectHeartBeat != null)
            {
                m_reconnectHeartBeat.Release();
                m_reconnectHeartBeat = null;
            }

            ROLE.ResReconnect message = ROLE.ResReconnect.Parser.ParseFrom(mp.body);

            int resultCode = message.Ret;;
            // A Ret of 0 means success. The returned scene address replaces the stored game server
            // id, session, IP and port, and the game link is then rebuilt with them.
            if (resultCode == 0)
            {
                Account.SceneAddress address = message.Game;

                Debug.Log("重连公共服务器成功 ConnId + " + address.ConnId + "  Session:" + address.Session + "  Ip:" + address.Ip + "  Port:" + address.Port);

                GameServerId = address.ConnId;
                GameSession = address.Session;
                GameServerIp = address.Ip;
                // The port arrives as an unsigned field and is cast to int to match
                // GameServerPort.
                GameServerPort = (int)address.Port;

                OnReconnectGameServerRequest();


            }
            else
            {

                Debug.LogError("重连公共服失败:" + resultCode);

                // On failure, an error dialog shows the Ret code with one callback registered
                // under "100001". That callback makes LoginProxy log in the app again.
                DialogAction errorAction = new DialogAction();

                errorAction.Add("100001", delegate ()
                {

                    LoginProxy loginProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>();

                    loginProxy.ReloginApp();

                });

                DialogSystem dialogSystem = TSingleton<DialogSystem>.GetInstance();
                dialogSystem.ShowErrorDialogPanel(message.Ret, errorAction);
            }
        }

        /// <summary>
        /// 重连游戏服响应
        /// </summary>
        private void OnReconnectGameServerResponse(MessagePackage mp)
        {
            // The waiting panel is closed before parsing, so it closes for both success and
            // failure.
            WaitingPanel.Close(false);

            COMMON.CommonResult message = COMMON.CommonResult.Parser.ParseFrom(mp.body);

            int resultCode = message.Result;

            if (resultCode == 0)
            {
                Debug.Log("重连游戏服成功");

                //在登录界面 刷新
                if (TSingletonM<Main>.GetInstance().CurGameState == GameState.Login)
                {
                    Debug.Log("当前在登录场景");

                    EventDispatcher.TriggerEvent(UIEventsType.ClearUIPanel);

                    UIData data = new UIData();

                    data.data = new object[1];

                    data.data[0] = false;

                    EventDispatcher.TriggerEvent<PanelType, UIData>(UIEventsType.ShowUIPanel, PanelType.MainPagePanel, data);
                }

                // Fired on every successful game reconnect, after any login-state UI refresh and
                // before the ocean or race handling.
                EventDispatcher.TriggerEvent(NetworkEventType.ReConnectGameServerSuccess);

                // Ocean state clears ocean data and race state asks for race info again. Other
                // states get no extra step.
                if (TSingletonM<Main>.GetInstance().CurGameState == GameState.OceanGame)
                {
                    OceanProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>();
                    proxy.ClearOceanData();
                }
                else if (TSingletonM<Main>.GetInstance().CurGameState == GameState.Race)
                {
                    RaceProxy raceProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RaceProxy>();
                    raceProxy.ReqGetRaceInfo();
                }

            }
            else
            {
                Debug.LogError("重连游戏服务器失败" + resultCode);
                // On failure, "100004" retries only the game reconnect and keeps the common link.
                // "100002" sets ConsoleGameMode to true and logs in the app again.
                DialogAction errorAction = new DialogAction();
                errorAction.Add("100004", delegate ()
                {
                    OnReconnectGameServerRequest();
                });

                errorAction.Add("100002", delegate ()
                {
                    AppConst.ConsoleGameMode = true;
                    LoginProxy loginProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>();
                    loginProxy.ReloginApp();
                });
                DialogSystem dialogSystem = TSingleton<DialogSystem>.GetInstance();
                dialogSystem.ShowErrorDialogPanel(resultCode, errorAction);
            }
        }
        /// <summary>
        /// 获得游戏服务器地址
        /// </summary>
        private void __OnReceiveGameServerAddress(MessagePackage mp)
        {
            DataStatisticsManager.SetPointData("SceneAddress", PointDataType.Guide, InterfaceType.PayInterface);
            DataStatisticsManager.SetPointData("ReceiveGameServerAddress", PointDataType.Guide, InterfaceType.PayInterface);
            YouMengManager.SetGuideData("ReceiveGameServerAddress");

            // The pushed address overwrites the stored id, session, IP and port.
            // __OnConnectGameServer then closes any existing game link before opening a new one.
            Account.SceneAddress message = Account.SceneAddress.Parser.ParseFrom(mp.body);

            GameServerId = message.ConnId;
            GameSession = message.Session;
            GameServerIp = message.Ip;
            GameServerPort = (int)message.Port;

            Debug.Log("服务器返回游戏服地址：" + GameServerIp + ":" + GameServerPort);

            //请求连接游戏服务器
            __OnConnectGameServer();
        }

        private void __OnReceiveCommonServerHeartBeat(MessagePackage mp)
        {
            // If the heartbeat has not been created yet, the reply is ignored.
            if (m_commonNetworkHeart != null)
            {
                m_commonNetworkHeart.ResetCount();
            }
        }

        private void __OnReceiveGameServerHeartBeat(MessagePackage mp)
        {
            if (m_gameNetworkHeartBeat != null)
            {
                m_gameNetworkHeartBeat.ResetCount();
            }
        }

        /// <summary>
        /// 发送数据到公共服
        /// </summary>
        /// <param name="mp"></param>
        private void __SendDataToCommonServer(MessagePackage mp)
        {
            // Nothing is queued: while the link is null, the message is logged with its command
            // and discarded.
            if (m_commonNet == null)
            {
                Debug.LogError("公共服连接不存在" + mp.command);
                return;
            }
            // OnEncode turns the package into the bytes written to the socket.
            m_commonNet.Send(mp.OnEncode());
        }

        /// <summary>
        /// 发送数据到游戏服
        /// </summary>
        /// <param name="mp"></param>
        private void __SendDataToGameServer(MessagePackage mp)
        {
            if (m_gameNet == null)
            {
                Debug.LogError("游戏服连接不存在" + mp.command);
                return;
            }
            m_gameNet.Send(mp.OnEncode());
        }

        /// <summary>
        /// 接收公共服数据
        /// </summary>
        private void __ReceiveCommonData()
        {
            if (m_commonNet == null)
            {
                return;
            }

            // Recv returns null once no buffered message is left, so one call drains everything
            // received so far. Each decoded message is dispatched synchronously under its command
            // id.
            byte[] value = m_commonNet.Recv();
            while (value != null)
            {
                MessagePackage mp = MessagePackage.OnDecode(value);

                // Bytes that fail to decode are skipped and do not reset the heartbeat.
                if (mp != null)
                {
                    EventDispatcher.TriggerEvent(mp.command.ToString(), mp);

                    if (m_commonNetworkHeart != null)
                    {
                        m_commonNetworkHeart.ResetCount();
                    }
                }

                // A handler may call Disconnect and null the field during dispatch, so the loop
                // stops instead of calling Recv on null.
                if (m_commonNet == null)
                {
                    break;
                }
                value = m_commonNet.Recv();
            }
        }

        /// <summary>
        /// 接收游戏服数据
        /// </summary>
        private void __ReceiveGameData()
        {
            if (m_gameNet == null)
            {
                return;
            }

            // Same draining as the common loop. A handler such as __OnConnectGameServer may
            // replace m_gameNet, and the loop then continues reading from the new worker.
            byte[] value = m_gameNet.Recv();
            while (value != null)
            {
                MessagePackage mp = MessagePackage.OnDecode(value);

                if (mp != null)
                {
                    EventDispatcher.TriggerEvent(mp.command.ToString(), mp);

                    //接到消息，重置等待下一次心跳
                    if (m_gameNetworkHeartBeat != null)
                    {
                        m_gameNetworkHeartBeat.ResetCount();
                    }
                }
                // RemoveGameNetHeartBeat or Disconnect, reached from a handler, can null the link
                // mid-loop. This check ends the loop when that happens.
                if (m_gameNet == null)
                {
                    break;
                }
                value = m_gameNet.Recv();
                
            }
        }

        /// <summary>
        /// 重连心跳
        /// </summary>
        private void __CreateReconnectHeartBeat()
        {
            // Any previous reconnect heartbeat is released before the field is reassigned.
            if (m_reconnectHeartBeat != null)
            {
                m_reconnectHeartBeat.Release();
            }

            m_reconnectHeartBeat = new NetworkHeart("重连");
            m_reconnectHeartBeat.StartHeart(null);
        }

        /// <summary>
        /// 请求连接公共服的时候通知BIN层，需要把心跳时间改一下
        /// </summary>
        /// <param name="data"></param>
        private void NotifyClientHeartConfig(MessagePackage data)
        {
            DataStatisticsManager.SetPointData("ResponseClientHeartConfig", PointDataType.Guide, InterfaceType.PayInterface);
            YouMengManager.SetGuideData("ResponseClientHeartConfig");
            COMMON.ResClientHeartConfig rsp = COMMON.ResClientHeartConfig.Parser.ParseFrom(data.body);

            // These settings are static, so they apply to every TCPClientWorker, not only the
            // common link. An Open of 0 disables the heartbeat and any other value enables it.
            TCPClientWorker.isOpenHeartBeat = rsp.Open == 0 ? false : true;
            // A zero Frequency or Timeout keeps the previous static value. For example, Frequency
            // 0 with Timeout 3 changes only MaxMissConnectCount.
            if (rsp.Frequency != 0)
            {
                TCPClientWorker.HeartInterval = rsp.Frequency;
            }

            
            if (rsp.Timeout != 0)
            {
                TCPClientWorker.MaxMissConnectCount = rsp.Timeout;
            }

            // The common heartbeat is created only here, after the server's config has been
            // applied.
            __CreateCommonServerHeartBeat();
        }

        private void __RemoveReconnectHeartBeat()
        {
          

            if (m_reconnectHeartBeat != null)
            {
                m_reconnectHeartBeat.Release();
                m_reconnectHeartBeat = null;
            }
        }

        /// <summary>
        /// 创建公共服心跳包
        /// </summary>
        private void __CreateCommonServerHeartBeat()
        {
            // The previous heartbeat is released first, so a repeated config reply does not leave
            // two heartbeats sending.
            if (m_commonNetworkHeart != null)
            {
                m_commonNetworkHeart.Release();
            }

            m_commonNetworkHeart = new NetworkHeart("公共服");
            // Each tick the heartbeat invokes this callback, which sends an empty
            // ReqCommonHeartBeat through the common send event.
            m_commonNetworkHeart.StartHeart(delegate ()
            {
                MessagePackage mp = GetMessagePackage((ushort)CLIENT.COMMON_MSG_ID.ReqCommonHeartBeat, null);
                EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToCommonServerRequest, mp);
            });
        }
        /// <summary>
        /// 创建游戏服心跳包
        /// </summary>
        private void __CreatGameServerHeartBeat()
        {
            if (m_gameNetworkHeartBeat != null)
            {
                m_gameNetworkHeartBeat.Release();
            }

            m_gameNetworkHeartBeat = new NetworkHeart("游戏服");
            // Each tick sends an empty ReqGameHeartBeat through the game send event. If the link
            // is gone, that send is only logged.
            m_gameNetworkHeartBeat.StartHeart(delegate ()
            {
                MessagePackage mp = GetMessagePackage((ushort)CLIENT.GAME_MSG_ID.ReqGameHeartBeat, null);
                EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToGameServereRequest, mp);
            });
        }
    }
}
