/*
 * Asks a route server for a server address over UDP. The constructor starts a background thread
 * that polls the socket. Send fires an empty datagram at AppConst.RouteServerIP and
 * RouteServerPort, and the thread stores the first non-empty reply as a parsed ResGetIp. The
 * caller then polls GetValue, which raises the response event once a reply is held, and calls
 * Close to stop the thread and drop the socket. m_serverIpAndPort and m_receiveSwitch are the
 * state shared between the caller and the receive thread.
 */
using ROUTER;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace Core.Network
{
    public class UDPClientWorker
    {
        private IPEndPoint m_remoteIp;
        private UdpClient udpClient;
        private ResGetIp m_serverIpAndPort;
        private Thread m_receiveThread;
        /// <summary>
        /// Loop flag for the receive thread, cleared by Close or right after the first reply is
        /// stored, so at most one reply is ever taken.
        /// </summary>
        private bool m_receiveSwitch;

        public UDPClientWorker()
        {
            m_receiveSwitch = true;
            udpClient = new UdpClient();
            // The thread is already polling before Send is called, and Start with no argument
            // hands null to the unused msg parameter.
            m_receiveThread = new Thread(__ReceiveMessage);
            m_receiveThread.Start();
            m_receiveSwitch = true;
            m_serverIpAndPort = null;
        }

        public void Send()
        {
            if (udpClient == null)
            {
                udpClient = new UdpClient();
            }
            byte[] msg = new byte[0];
            try
            {
                udpClient.Send(msg, 0, AppConst.RouteServerIP, AppConst.RouteServerPort);
            }
            catch (Exception ex)
            {
                LoggerHelper.Error("route server error:" + ex, true);
                // When sending fails, the route proxy is released and an error dialog is shown.
                // One button re-raises the request event to try again, and the other switches
                // AppConst.ConsoleGameMode on.
                var routeProxy = TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<proxy.RouteProxy>();
                routeProxy.Release();
                var action = new DialogAction();
                System.Action btnAction = () =>
                {
                    EventDispatcher.TriggerEvent("RouteEventType.GetCommonServerRequest");
                };

                System.Action btnAction1 = () =>
                {
                    AppConst.ConsoleGameMode = true;
                };
                action.Add("100004", btnAction);
                action.Add("100002", btnAction1);
                DialogSystem.GetInstance().ShowErrorDialogPanel(10003, action, null, null);
            }
        }

        public bool GetValue()
        {
            if (m_serverIpAndPort != null)
            {
                // This fires on every call while a reply is held, not only the first.
                EventDispatcher.TriggerEvent<string, int>("RouteEventType.GetCommonServerResponse", m_serverIpAndPort.Ip, (int)m_serverIpAndPort.Port);

                return true;
            }
            return false;
        }

        public void Close()
        {
            m_receiveSwitch = false;
            if (udpClient != null)
            {
                udpClient.Close();
                udpClient = null;
            }
        }

        private void __ReceiveMessage(object msg)
        {
            while (m_receiveSwitch)
            {
                try
                {

                    if (udpClient.Available > 0)
                    {
                        byte[] recvMsg = udpClient.Receive(ref m_remoteIp);
                        if (recvMsg != null && recvMsg.Length > 0)
                        {
                            // The first four bytes of the datagram are skipped and the rest is
                            // parsed as ResGetIp. A datagram shorter than four bytes makes the
                            // array size negative and throws; the catch logs it and polling
                            // carries on.
                            ushort protoId = 4;
                            byte[] payload = new byte[recvMsg.Length - protoId];
                            Buffer.BlockCopy(recvMsg, protoId, payload, 0, payload.Length);
                            var serverWrap = ResGetIp.Parser.ParseFrom(payload);
                            m_serverIpAndPort = serverWrap;
                            m_receiveSwitch = false;
                        }
                        Thread.Sleep(10);
                    }
                    else
                    {
                        Thread.Sleep(10);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                }
            }
        }
    }
}
