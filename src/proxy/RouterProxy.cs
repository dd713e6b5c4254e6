/*
 * Finds the common server's address and hands off the connection to NetworkProxy. The address
 * comes either from a TCP request to the route server or from an event that supplies an IP and
 * port directly. Either way, the address is stored in CommonServerIp and CommonServerPort,
 * ConsoleGameMode is cleared, a waiting panel opens, and ConnectCommonServerRequest is raised. The
 * callback carried by that event closes the panel and fires ConnectCommonServerSuccess. OnUpdate
 * drains the route link each frame, and the link is closed once the address reply has been parsed.
 */
using Core;
using Core.Network;
using UI;
using System;
using UnityEngine;

/// <summary>
/// Event name strings shared with other proxies through EventDispatcher.
/// </summary>
public class RouteEventType {
    public const string GetCommonServerRequest = "RouteEventType.GetCommonServerRequest";                      //请求公共服务器消息
    public const string GetCommonServerResponse = "RouteEventType.GetCommonServerResponse";              //公共服服务器ID消息返回
}

namespace proxy
{
    public class RouteProxy : ProxyBase
    {
        private string m_commonServerIp = string.Empty;                             //公共服IP

        private int m_commonServerPort;                                             //公共服端口

        private TCPClientWorker m_tcpWorker;                                        //TCP网络访问

        private UDPClientWorker m_udpWorker;                                        //UDP网络访问

        private uint m_connectTimer;                                                //链接定时器

        private int m_connectCurCount;                                              //链接的当前次数

        private const int connectMaxCount = 5;                                      //链接的最大次数

        private const int connectInterval = 2000;                                   //链接的间隔时间

        public RouteProxy() : base()
        {
            
        }

        #region  变量
        /// <summary>
        /// NetworkProxy reads this and CommonServerPort when it opens the common link. Both stay
        /// empty or zero until one of the response handlers runs.
        /// </summary>
        public string CommonServerIp
        {
            get
            {
                return m_commonServerIp;
            }
        }
        public int CommonServerPort
        {
            get
            {
                return m_commonServerPort;
            }
        }
        #endregion

        /// <summary>
        /// 添加消息通知
        /// </summary>
        public override void AddNotify()
        {
            EventDispatcher.AddEventListener(RouteEventType.GetCommonServerRequest, __OnCommonServerRequest);

            // Two overloads share the name __OnCommonServerResponse. This one takes an IP and port
            // directly from the event, and the MessagePackage one parses the route server's reply.
            EventDispatcher.AddEventListener<string, int>(RouteEventType.GetCommonServerResponse, __OnCommonServerResponse);

            //角色登录 返回IP和端口
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.COMMON_MSG_ID.ResGaemIpPort).ToString(), __OnCommonServerResponse);
        }

        /// <summary>
        /// 移除消息通知
        /// </summary>
        public override void RemoveNotify()
        {
            EventDispatcher.RemoveEventListener(RouteEventType.GetCommonServerRequest, __OnCommonServerRequest);

            EventDispatcher.RemoveEventListener<string, int>(RouteEventType.GetCommonServerResponse, __OnCommonServerResponse);

            //角色登录 返回IP和端口
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.COMMON_MSG_ID.ResGaemIpPort).ToString(), __OnCommonServerResponse);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="deltaTime"></param>
        public override void OnUpdate(float deltaTime)
        {
            // Checks the route link, then dispatches every buffered message. The loop breaks if a
            // handler nulled the worker, as the MessagePackage response handler does.
            if (m_tcpWorker != null)
            {
                m_tcpWorker.CheckConnected();

                byte[] value = m_tcpWorker.Recv();

                while (value != null)
                {
                    MessagePackage mp = MessagePackage.OnDecode(value);

                    if (mp != null)
                    {
                        EventDispatcher.TriggerEvent(mp.command.ToString(), mp);
                    }

                    if (m_tcpWorker == null)
                    {
                        break;
                    }

                    value = m_tcpWorker.Recv();
                }

            }
        }

        /// <summary>
        /// 销毁
        /// </summary>
        public override void Destory()
        {
            base.Destory();
            if (m_tcpWorker != null)
            {
                m_tcpWorker.Close();
                m_tcpWorker = null;
            }
            if (m_udpWorker != null)
            {
                m_udpWorker.Close();

                m_udpWorker = null;
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public void Release()
        {
            // Closes the waiting panel and cancels any pending connect timer, leaving the handle
            // at 0.
            WaitingPanel.Close(false);
            if (m_connectTimer > 0)
            {
                Core.TimerHeap.DelTimer(m_connectTimer);
                m_connectTimer = 0;
            }
        }
        /// <summary>
        /// 请求已连通的公共服IP和端口
        /// </summary>
        private void __OnCommonServerRequest()
        {
            Debug.Log("__OnCommonServerRequest");

            // The steps run in order: clear the panel and timer, close any old route link, stop
            // NetworkProxy's heartbeats, then open a fresh route connection.
            Release();

            if (m_tcpWorker != null)
            {
                m_tcpWorker.Close();
                m_tcpWorker = null;
            }

            NetworkProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<NetworkProxy>();
            if (proxy != null)
            {
                proxy.RemoveAllHeartBeat();
            }

            DataStatisticsManager.SetPointData("LoginRouteServer", PointDataType.Guide, InterfaceType.PayInterface);
            YouMengManager.SetGuideData("LoginRouteServer");

            m_tcpWorker = new TCPClientWorker(TcpNetworkType.RouteNetwork);

            Debug.Log("TCP请求公共服务器地址");

            // On connect, fires UIMsgResetSelectRole and then sends an empty ReqGaemIpPort. The
            // null check covers the worker being dropped before the callback runs.
            Action success = delegate ()
            {
                Debug.Log("OnCommonServerRequest --> " + (m_tcpWorker != null ? (object)m_tcpWorker.Connected() : "null"));
                EventDispatcher.TriggerEvent("UIMsgResetSelectRole");

                MessagePackage mp = GetMessagePackage(Convert.ToUInt16(CLIENT.COMMON_MSG_ID.ReqGaemIpPort), null);

                if (m_tcpWorker == null)
                {
                    Debug.LogError("请求网关服务器连接不存在");
                    return;
                }
                m_tcpWorker.Send(mp.OnEncode());
            };

            // On connect failure, an error dialog is shown for code 10003. "100004" repeats the
            // whole request, and "100002" sets ConsoleGameMode to true and logs in the app again.
            Action error = delegate ()
            {

                Debug.Log("TCP请求公共服务器地址失败");
                DialogSystem dialogSystem = TSingleton<DialogSystem>.GetInstance();

                DialogAction errorAction = new DialogAction();
                errorAction.Add("100004", delegate ()
                {
                    __OnCommonServerRequest();
                });
                errorAction.Add("100002", delegate ()
                {
                    AppConst.ConsoleGameMode = true;
                    LoginProxy loginProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>();
                    loginProxy.ReloginApp();
                });

                dialogSystem.ShowErrorDialogPanel(10003, errorAction);
            };

            m_tcpWorker.Connect(AppConst.RouteServerIP, AppConst.RouteServerPort, success, error);
        }
        private void __OnCommonServerResponse(string ServerIp, int port)
        {
            WaitingPanel.Close(false);
            m_commonServerIp = ServerIp;        //公共服ID赋值
            m_commonServerPort = port;          //公共服端口

            if (m_udpWorker != null)
            {
                m_udpWorker.Close();
            }
            if (m_connectTimer > 0)
            {
                Core.TimerHeap.DelTimer(m_connectTimer);
                m_connectTimer = 0;
            }

            // Clearing ConsoleGameMode is required, because NetworkProxy ignores connect requests
            // while it is true.
            AppConst.ConsoleGameMode = false;

            Debug.Log("OnCommonServerResponse.ServerIp:" + ServerIp + "  port :" + port);

            Action callback = delegate ()
            {
                UI.WaitingPanel.Close(false);
                EventDispatcher.TriggerEvent(NetworkEventType.ConnectCommonServerSuccess);
            };

            // The panel opens before the connect request, and the callback closes it once the
            // common link reports success.
            UI.WaitingPanel.Open(10, true);

            //连接公共服
            EventDispatcher.TriggerEvent(NetworkEventType.ConnectCommonServerRequest, callback);
        }

        private void __OnCommonServerResponse(MessagePackage data)
        {
            WaitingPanel.Close(false);

            ROUTER.ResGetIp message = ROUTER.ResGetIp.Parser.ParseFrom(data.body);
            m_commonServerIp = message.Ip;        //公共服ID赋值
            m_commonServerPort = (int)message.Port;          //公共服端口

            // The route link is dropped as soon as the address is read. OnUpdate's loop sees the
            // null field and stops.
            m_tcpWorker.Close();
            m_tcpWorker = null;
            // As in the other overload, connect requests are re-enabled before the common server
            // connection is requested.
            AppConst.ConsoleGameMode = false;

            Debug.Log("OnCommonServerResponse.ServerIp:" + m_commonServerIp + "  port :" + m_commonServerPort);

            Action callback = delegate ()
            {
                UI.WaitingPanel.Close(false);
                Debug.Log("ConnectCommonServerSuccess.ConnectCommonServerSuccess.ConnectCommonServerSuccess");
                EventDispatcher.TriggerEvent(NetworkEventType.ConnectCommonServerSuccess);
            };

            UI.WaitingPanel.Open(10, true);

            //连接公共服
            EventDispatcher.TriggerEvent(NetworkEventType.ConnectCommonServerRequest, callback);
        }
    }
}
