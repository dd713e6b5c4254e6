/*
 * Manages one socket connection at a time. Connect closes any previous link and starts a
 * background thread, which connects with a timeout and then reads framed packets into a queue. The
 * main thread calls CheckConnected to fire the success or error callback once and to log a lost
 * connection, and calls Recv to take packets. The threads share state through the link's state
 * field, which moves by compare-and-swap, and through its volatile connected flag. Each Connect
 * builds a new Link, so a thread left over from an old attempt writes only to its own discarded
 * link.
 */
using System;
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace Core.Network
{
    /// <summary>
    /// TCP网络连接
    /// 连接和接收在后台线程进行，连接回调和收到的数据包在主线程取出（CheckConnected、Recv）
    /// 收到的数据 [u16 包体长度][u16 协议号][包体]，Recv 返回 [u16 协议号][包体]
    /// </summary>
    public class TCPClientWorker
    {
        private const int ConnectTimeout = 5000;                  //连接超时 毫秒
        private const int HeaderLength = 4;                       //包头长度

        /// <summary>
        /// Connecting moves to ConnectOk or ConnectFail on the receive thread. ConnectOk becomes
        /// Connected and ConnectFail becomes Closed in CheckConnected, and Close sets Closed from
        /// any state.
        /// </summary>
        private const int StateConnecting = 1;
        private const int StateConnectOk = 2;                     //已连接，回调未通知
        private const int StateConnectFail = 3;                   //连接失败，回调未通知
        private const int StateConnected = 4;
        private const int StateClosed = 5;

        /// <summary>
        /// These three pass straight through to NetworkHeart's static settings, so every worker
        /// shares the same values.
        /// </summary>
        public static bool isOpenHeartBeat
        {
            get { return NetworkHeart.isOpenHeartBeat; }
            set { NetworkHeart.isOpenHeartBeat = value; }
        }

        public static int HeartInterval
        {
            get { return NetworkHeart.HeartInterval; }
            set { NetworkHeart.HeartInterval = value; }
        }

        public static int MaxMissConnectCount
        {
            get { return NetworkHeart.MaxMissConnectCount; }
            set { NetworkHeart.MaxMissConnectCount = value; }
        }

        private TcpNetworkType m_networkType;
        private Link m_link;
        private Action m_connectSuccess;
        private Action m_connectError;
        /// <summary>
        /// While true, Recv hands out nothing, but the receive thread keeps queuing packets.
        /// </summary>
        private volatile bool m_sleep;
        /// <summary>
        /// Makes sure a lost connection is logged only once per Connect; Connect resets it.
        /// </summary>
        private bool m_lostReported;

        /// <summary>
        /// 一次连接：socket、连接状态和收到的数据包，只由它自己的接收线程写入
        /// </summary>
        private class Link
        {
            public Socket socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
            public int state = StateConnecting;
            /// <summary>
            /// The receive thread sets this true after connecting. It turns false when reading
            /// ends, when a send fails or on Close.
            /// </summary>
            public volatile bool connected;
            /// <summary>
            /// Keeps Send calls from different threads from mixing their bytes on the socket.
            /// </summary>
            public readonly object sendLock = new object();
            public readonly ConcurrentQueue<byte[]> receiveQueue = new ConcurrentQueue<byte[]>();
        }

        public TCPClientWorker(TcpNetworkType networkType)
        {
            m_networkType = networkType;
        }

        public void Connect(string ip, int port, Action success, Action error = null)
        {
            // Closing first retires the old link. If that link's thread is still connecting, it
            // fails or finds the state no longer Connecting, and reports nothing.
            Close();
            m_connectSuccess = success;
            m_connectError = error;
            m_lostReported = false;
            Link link = new Link();
            link.socket.NoDelay = true;
            m_link = link;

            // The lambda captures this link rather than m_link, so a later Connect cannot redirect
            // this thread.
            Thread thread = new Thread(() => __Run(link, ip, port));
            // A background thread does not keep the process alive when the app quits.
            thread.IsBackground = true;
            thread.Name = "TCPClientWorker." + m_networkType;
            thread.Start();
        }

        public bool Connected()
        {
            return m_link != null && m_link.connected;
        }

        /// <summary>
        /// 主线程调用：通知连接结果，报告断线
        /// </summary>
        public void CheckConnected()
        {
            Link link = m_link;
            if (link == null)
            {
                return;
            }

            // The swap from ConnectOk to Connected succeeds only once, so the success callback
            // fires once per connection even when this runs every frame.
            if (Interlocked.CompareExchange(ref link.state, StateConnected, StateConnectOk) == StateConnectOk)
            {
                Debug.Log(m_networkType + " 连接成功");
                if (m_connectSuccess != null)
                {
                    m_connectSuccess();
                }
            }
            else if (Interlocked.CompareExchange(ref link.state, StateClosed, StateConnectFail) == StateConnectFail)
            {
                // The swap to Closed also makes this branch run once per failed attempt.
                Debug.LogError(m_networkType + " 连接失败");
                if (m_connectError != null)
                {
                    m_connectError();
                }
            }
            else if (link.state == StateConnected && !link.connected && !m_lostReported)
            {
                // The link reached Connected but the flag dropped, because the reader stopped or a
                // send failed. The loss is only logged; no callback runs and the link remains
                // until Close or Connect.
                m_lostReported = true;
                Debug.LogError(m_networkType + " 连接断开");
            }
        }

        public void Send(byte[] data)
        {
            Link link = m_link;
            if (link == null || !link.connected)
            {
                Debug.LogError(m_networkType + " 未连接，发送失败");
                return;
            }

            try
            {
                lock (link.sendLock)
                {
                    // The data is written exactly as passed, with no framing added, and the lock
                    // keeps concurrent callers' bytes apart.
                    link.socket.Send(data);
                }
            }
            catch (Exception e)
            {
                // A failed send marks the link lost, and CheckConnected then logs it once.
                link.connected = false;
                Debug.LogError(m_networkType + " 发送失败 " + e.Message);
            }
        }

        /// <summary>
        /// 取出一个收到的数据包 [u16 协议号][包体]，没有则返回 null
        /// </summary>
        public byte[] Recv()
        {
            Link link = m_link;
            byte[] data;
            // Sleep leaves packets in the queue rather than dropping them, and they come out after
            // SetSleep(false).
            if (link == null || m_sleep || !link.receiveQueue.TryDequeue(out data))
            {
                return null;
            }
            return data;
        }

        public void SetSleep(bool sleep)
        {
            m_sleep = sleep;
        }

        public void Close()
        {
            Link link = m_link;
            // m_link is cleared first, so calls made on the main thread see no link. The
            // background thread still holds its own reference.
            m_link = null;
            if (link != null)
            {
                // With the state set to Closed, the receive thread's later compare-and-swap fails
                // and it reports nothing. Closing the socket makes a blocked Receive throw, and
                // __Run catches that.
                link.state = StateClosed;
                link.connected = false;
                link.socket.Close();
            }
        }

        private void __Run(Link link, string ip, int port)
        {
            try
            {
                // Wait returns false after ConnectTimeout, and a refused connection throws from
                // Wait, so both cases end in the catch below.
                if (!link.socket.ConnectAsync(ip, port).Wait(ConnectTimeout))
                {
                    throw new TimeoutException();
                }
            }
            catch (Exception)
            {
                link.socket.Close();
                // Failure is recorded only if the link is still Connecting. After Close the state
                // stays Closed and no error callback fires.
                Interlocked.CompareExchange(ref link.state, StateConnectFail, StateConnecting);
                return;
            }

            // The flag is set before the swap, so by the time CheckConnected sees ConnectOk and
            // fires the success callback, Send already works.
            link.connected = true;
            // If the swap fails, Close has already run, so this thread closes the socket and
            // stops.
            if (Interlocked.CompareExchange(ref link.state, StateConnectOk, StateConnecting) != StateConnecting)
            {
                link.connected = false;
                link.socket.Close();
                return;
            }

            try
            {
                byte[] header = new byte[HeaderLength];
                // Each header is two body-length bytes followed by two protocol-id bytes. For
                // example, the header 00 03 00 65 leads to reading 3 more bytes, and the packet
                // queued is 00 65 followed by those 3 bytes.
                while (__ReadFull(link.socket, header, 0, HeaderLength))
                {
                    // The length is big-endian, so bytes 01 02 give 258, and a body holds at most
                    // 65535 bytes.
                    int bodyLength = (header[0] << 8) | header[1];
                    // The queued packet starts with the two protocol-id bytes, which is the
                    // [protocol][body] layout that Recv returns.
                    byte[] data = new byte[2 + bodyLength];
                    data[0] = header[2];
                    data[1] = header[3];
                    // A zero length reads nothing and queues just the two id bytes. A short read
                    // means the peer closed mid-packet, and the partial packet is dropped.
                    if (!__ReadFull(link.socket, data, 2, bodyLength))
                    {
                        break;
                    }
                    link.receiveQueue.Enqueue(data);
                }
            }
            catch (Exception)
            {
            }
            // Every way out of the read loop ends here: end of stream, a read error, or Close.
            link.connected = false;
        }

        private static bool __ReadFull(Socket socket, byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                // Receive can return fewer bytes than requested, so the loop continues until count
                // is met. A return of 0 means the peer closed the connection.
                int read = socket.Receive(buffer, offset, count, SocketFlags.None);
                if (read <= 0)
                {
                    return false;
                }
                offset += read;
                count -= read;
            }
            return true;
        }
    }
}
