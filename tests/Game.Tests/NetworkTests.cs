/*
 * Runs the game's TCP client against loopback listeners that play the route, common and game
 * servers, and checks the frames it sends and reads. Helpers open listeners on free ports, read
 * frames as [u16 BE length][u16 BE command][body], and poll a step action so the game keeps
 * running on this thread while a test waits; every wait fails after its timeout. The proxy tests
 * build on each other: StartProxies sets up the proxies and returns the step, ConnectCommonServer
 * walks the route request up to the heartbeat config, and each test goes on from that socket.
 * Dispose closes what the tests registered and restores the heartbeat statics they overwrite.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Core;
using Core.Network;
using Google.Protobuf;
using proxy;
using UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class NetworkTests : IDisposable
    {
        /// <summary>
        /// Listeners, accepted sockets and worker closers to shut at teardown, disposed in the
        /// order they were added.
        /// </summary>
        private readonly List<IDisposable> m_disposables = new List<IDisposable>();
        /// <summary>
        /// Actions of each DialogPanel shown while the proxies run; a test that expects a healthy
        /// connection asserts this list stays empty.
        /// </summary>
        private readonly List<DialogAction> m_dialogs = new List<DialogAction>();
        /// <summary>
        /// Set only by StartProxies, so Dispose deletes a folder only in tests that started the
        /// proxies.
        /// </summary>
        private string m_dataDir;
        /// <summary>
        /// Snapshot of the static heartbeat settings, taken when the test instance is built,
        /// because the config reply in ConnectCommonServer overwrites them (MaxMissConnectCount
        /// becomes 5).
        /// </summary>
        private readonly int m_heartInterval = TCPClientWorker.HeartInterval;
        private readonly int m_maxMissConnectCount = TCPClientWorker.MaxMissConnectCount;

        public void Dispose()
        {
            // Tears down the proxy singleton first, then the listeners, sockets and worker closers
            // registered during the test.
            TSingleton<ProxyManager>.GetInstance().OnDestory();
            EventDispatcher.RemoveEventListener<PanelType, UIData>(UIEventsType.ShowUIPanel, OnShowPanel);
            foreach (var d in m_disposables) d.Dispose();
            // Puts the statics back so the next test starts from the worker's own settings, not
            // this test's 100 or 200.
            TCPClientWorker.HeartInterval = m_heartInterval;
            TCPClientWorker.MaxMissConnectCount = m_maxMissConnectCount;
            if (m_dataDir != null) Directory.Delete(m_dataDir, true);
        }

        /// <summary>
        /// Port 0 lets the OS choose a free loopback port, which PortOf reads back; a Disposer
        /// stops the listener at teardown.
        /// </summary>
        private TcpListener Listen()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            m_disposables.Add(new Disposer(listener.Stop));
            return listener;
        }

        private static int PortOf(TcpListener listener)
        {
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        /// <summary>
        /// Builds the bytes a server would send; a null body becomes an empty one, so the frame is
        /// only the four header bytes.
        /// </summary>
        private static byte[] Frame(ushort command, IMessage body)
        {
            var mp = new MessagePackage { command = command, body = body == null ? new byte[0] : body.ToByteArray() };
            return mp.OnEncode();
        }

        /// <summary>
        /// Loops because Receive can return fewer bytes than asked for; a 0 return means the game
        /// closed and fails the test, and the 5 s timeout throws rather than hanging.
        /// </summary>
        private static void ReadExactly(Socket s, byte[] buffer)
        {
            s.ReceiveTimeout = 5000;
            int n = 0;
            while (n < buffer.Length)
            {
                int r = s.Receive(buffer, n, buffer.Length - n, SocketFlags.None);
                Assert.True(r > 0, "peer closed");
                n += r;
            }
        }

        // Reads one frame sent by the game: [u16 BE body length][u16 BE command][body].
        private static MessagePackage ReadFrame(Socket s)
        {
            var header = new byte[4];
            ReadExactly(s, header);
            // Big-endian length: a header starting {0, 3} gives a 3-byte body.
            var body = new byte[(header[0] << 8) | header[1]];
            ReadExactly(s, body);
            return new MessagePackage { command = (ushort)((header[2] << 8) | header[3]), body = body };
        }

        /// <summary>
        /// Checks done before each step, so a condition that already holds returns at once; the
        /// step advances the game's timers and sockets between the 5 ms sleeps.
        /// </summary>
        private static void Pump(Func<bool> done, Action step, int timeoutMs = 5000)
        {
            var until = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (!done())
            {
                Assert.True(DateTime.UtcNow < until, "timed out");
                step();
                Thread.Sleep(5);
            }
        }

        // Drives the game until the peer has received a frame with this command; other frames are skipped.
        private static MessagePackage ReadUntil(Socket peer, ushort command, Action step)
        {
            while (true)
            {
                // Waits for at least a header's four bytes before ReadFrame, whose blocking body
                // read then relies on the 5 s receive timeout.
                Pump(() => peer.Available >= 4, step);
                var frame = ReadFrame(peer);
                if (frame.command == command) return frame;
            }
        }

        // True once the game has closed its end (an orderly close or a reset).
        private static bool PeerClosed(Socket peer)
        {
            // Drains whatever is still in flight; Receive returning 0 is an orderly close. A
            // receive timeout raises a SocketException with a different code, so a connection that
            // is still open yields false.
            peer.ReceiveTimeout = 5000;
            var rest = new byte[256];
            try
            {
                while (peer.Receive(rest) > 0) { }
                return true;
            }
            catch (SocketException e)
            {
                return e.SocketErrorCode == SocketError.ConnectionReset;
            }
        }

        private static Socket Accept(TcpListener listener, Action step)
        {
            // AcceptSocket would block the thread that runs the game, so the step is pumped until
            // a connection is pending.
            Pump(() => listener.Pending(), step);
            return listener.AcceptSocket();
        }

        [Fact]
        public void EncodedPackageIsLengthCommandBodyInNetworkOrder()
        {
            // 3052 is 0x0BEC, so the frame is length 0x0003, command 0x0B 0xEC, then the three
            // body bytes.
            var mp = new MessagePackage { command = 3052, body = new byte[] { 1, 2, 3 } };
            Assert.Equal(new byte[] { 0, 3, 0x0B, 0xEC, 1, 2, 3 }, mp.OnEncode());

            // OnDecode takes the bytes after the length field, command first.
            var decoded = MessagePackage.OnDecode(new byte[] { 0x0B, 0xEC, 1, 2, 3 });
            Assert.Equal(3052, decoded.command);
            Assert.Equal(new byte[] { 1, 2, 3 }, decoded.body);
        }

        [Fact]
        public void WorkerSendsFramesAndSplitsJoinedAndSplitReads()
        {
            var listener = Listen();
            var worker = new TCPClientWorker(TcpNetworkType.CommonNetwork);
            // Registered for teardown so a failing assert still closes the worker.
            m_disposables.Add(new Disposer(worker.Close));
            bool connected = false;
            worker.Connect("127.0.0.1", PortOf(listener), () => connected = true);
            // The connect completes only as CheckConnected is polled, so it is the step both while
            // accepting and until the callback sets connected.
            var peer = Accept(listener, worker.CheckConnected);
            m_disposables.Add(peer);
            Pump(() => connected, worker.CheckConnected);
            Assert.True(worker.Connected());

            var sent = new COMMON.CommonResult { Result = 7 };
            worker.Send(Frame(3050, sent));
            var got = ReadFrame(peer);
            Assert.Equal(3050, got.command);
            Assert.Equal(7, COMMON.CommonResult.Parser.ParseFrom(got.body).Result);

            // Two frames joined in one write, then a frame split inside its header and its body.
            var a = Frame(3053, null);
            var b = Frame(3242, new COMMON.ResClientHeartConfig { Open = 1, Frequency = 1500, Timeout = 4 });
            var c = Frame(99, new ROUTER.ResGetIp { Ip = "127.0.0.1", Port = 4321 });
            var joined = new byte[a.Length + b.Length];
            a.CopyTo(joined, 0);
            b.CopyTo(joined, a.Length);
            peer.Send(joined);
            // The first 1-byte piece stops inside the length field and the next 4 bytes end one
            // byte into the body; the 50 ms pauses make separate reads likely, so the worker has
            // to keep partial frames between reads.
            peer.Send(c, 0, 1, SocketFlags.None);
            Thread.Sleep(50);
            peer.Send(c, 1, 4, SocketFlags.None);
            Thread.Sleep(50);
            peer.Send(c, 5, c.Length - 5, SocketFlags.None);

            var received = new List<MessagePackage>();
            // Each Recv call hands back one frame's command-and-body bytes, the form OnDecode
            // takes; null ends this step's drain and Pump tries again.
            Pump(() => received.Count == 3, () =>
            {
                byte[] data;
                while ((data = worker.Recv()) != null) received.Add(MessagePackage.OnDecode(data));
            });
            // Frames must come out in send order, and the null-body frame must still arrive, with
            // an empty body.
            Assert.Equal(new ushort[] { 3053, 3242, 99 }, received.ConvertAll(p => p.command).ToArray());
            Assert.Empty(received[0].body);
            Assert.Equal(1500, COMMON.ResClientHeartConfig.Parser.ParseFrom(received[1].body).Frequency);
            var ip = ROUTER.ResGetIp.Parser.ParseFrom(received[2].body);
            Assert.Equal("127.0.0.1", ip.Ip);
            Assert.Equal(4321u, ip.Port);
        }

        [Fact]
        public void FailedConnectCallsErrorCallback()
        {
            var listener = Listen();
            int port = PortOf(listener);
            // Stopping the listener frees the port, so the connect is refused and only the error
            // callback should run.
            listener.Stop();
            var worker = new TCPClientWorker(TcpNetworkType.RouteNetwork);
            bool failed = false, connected = false;
            worker.Connect("127.0.0.1", port, () => connected = true, () => failed = true);
            // The failure is reported while CheckConnected is polled, so it is pumped until the
            // error callback fires.
            Pump(() => failed, worker.CheckConnected);
            Assert.False(connected);
            Assert.False(worker.Connected());
        }

        // Runs the route request through RouteProxy and NetworkProxy up to the common server's
        // heartbeat config; returns the common server's end of the connection.
        private Socket ConnectCommonServer(Action step, ProxyManager proxies, int heartInterval)
        {
            var route = Listen();
            var common = Listen();
            // Set before the event fires so the request connects to this test's route listener.
            AppConst.RouteServerIP = "127.0.0.1";
            AppConst.RouteServerPort = PortOf(route);

            // Starts the chain: the game connects to the route listener and asks with
            // ReqGaemIpPort and an empty body.
            EventDispatcher.TriggerEvent(RouteEventType.GetCommonServerRequest);
            var routePeer = Accept(route, step);
            m_disposables.Add(routePeer);
            var request = ReadUntil(routePeer, (ushort)CLIENT.COMMON_MSG_ID.ReqGaemIpPort, step);
            Assert.Empty(request.body);

            routePeer.Send(Frame((ushort)CLIENT.COMMON_MSG_ID.ResGaemIpPort,
                new ROUTER.ResGetIp { Ip = "127.0.0.1", Port = (uint)PortOf(common) }));

            // RouteProxy's handler takes the address from the reply and has NetworkProxy connect there.
            var commonPeer = Accept(common, step);
            m_disposables.Add(commonPeer);
            var routeProxy = proxies.GetProxyByType<RouteProxy>();
            // RouteProxy keeps the address from the reply.
            Assert.Equal("127.0.0.1", routeProxy.CommonServerIp);
            Assert.Equal(PortOf(common), routeProxy.CommonServerPort);
            // Connecting to the common server makes the game ask for the heartbeat config.
            ReadUntil(commonPeer, (ushort)CLIENT.COMMON_MSG_ID.ReqClientHeartConfig, step);

            commonPeer.Send(Frame((ushort)CLIENT.COMMON_MSG_ID.ResClientHeartConfig,
                new COMMON.ResClientHeartConfig { Open = 1, Frequency = heartInterval, Timeout = 5 }));
            // Frequency and Timeout land in TCPClientWorker's statics (Timeout 5 becomes
            // MaxMissConnectCount 5). heartInterval must differ from the current value, or this
            // wait ends at once before the reply is handled.
            Pump(() => TCPClientWorker.HeartInterval == heartInterval, step);
            Assert.True(TCPClientWorker.isOpenHeartBeat);
            Assert.Equal(5, TCPClientWorker.MaxMissConnectCount);
            return commonPeer;
        }

        private ProxyManager StartProxies(out Action step)
        {
            // A fresh folder per test, used as persistentDataPath and deleted in Dispose.
            m_dataDir = Path.Combine(Path.GetTempPath(), "network-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_dataDir);
            Application.persistentDataPath = m_dataDir;
            AppConst.ConsoleGameMode = false;
            // The scene's Main, kept inactive so that it does not start the game.
            if (TSingletonM<Main>.m_instance == null)
            {
                var go = new GameObject("Main");
                go.SetActive(false);
                TSingletonM<Main>.m_instance = go.AddComponent<Main>();
            }
            EventDispatcher.AddEventListener<PanelType, UIData>(UIEventsType.ShowUIPanel, OnShowPanel);
            var proxies = TSingleton<ProxyManager>.GetInstance();
            proxies.InitProxy();
            // One game frame: due timers fire, then the proxies update with a 0.02 s delta.
            step = () => { TimerHeap.Tick(); proxies.OnUpdate(0.02f); };
            return proxies;
        }

        private void OnShowPanel(PanelType type, UIData data)
        {
            // Slot 2 of a dialog's UIData holds its DialogAction; other panels are ignored.
            if (type == PanelType.DialogPanel) m_dialogs.Add((DialogAction)data.data[2]);
        }

        [Fact]
        public void RouteReplyReachesRouteProxyAndHeartbeatRuns()
        {
            Action step;
            var proxies = StartProxies(out step);
            var commonPeer = ConnectCommonServer(step, proxies, 200);

            // The common heartbeat starts once the config has arrived, and each reply keeps it alive.
            for (int i = 0; i < 8; i++)
            {
                // Each round waits for a fresh beat before replying, so the loop covers eight
                // beats, each answered.
                ReadUntil(commonPeer, (ushort)CLIENT.COMMON_MSG_ID.ReqCommonHeartBeat, step);
                commonPeer.Send(Frame((ushort)CLIENT.COMMON_MSG_ID.ResCommonHeartBeat, null));
            }
            Assert.Empty(m_dialogs);
        }

        [Fact]
        public void SceneAddressLeadsToGameLoginAndGameHeartbeat()
        {
            Action step;
            var proxies = StartProxies(out step);
            var commonPeer = ConnectCommonServer(step, proxies, 200);
            var game = Listen();

            // ConnId 42 and session s-42 must come back unchanged in the login request to the game
            // server.
            commonPeer.Send(Frame((ushort)CLIENT.COMMON_MSG_ID.NotifySceneServerAddr, new Account.SceneAddress
            {
                ConnId = 42, Session = "s-42", Ip = "127.0.0.1", Port = (uint)PortOf(game)
            }));
            var gamePeer = Accept(game, step);
            m_disposables.Add(gamePeer);
            var login = ReadUntil(gamePeer, (ushort)CLIENT.GAME_MSG_ID.ReqLoginSceneServer, step);
            var req = Account.ReqLoginScene.Parser.ParseFrom(login.body);
            Assert.Equal(42ul, req.ConnId);
            Assert.Equal("s-42", req.Session);

            // The game heartbeat must start after the login request, with no login reply sent from
            // this side.
            ReadUntil(gamePeer, (ushort)CLIENT.GAME_MSG_ID.ReqGameHeartBeat, step);
        }

        [Fact]
        public void SilentServerEndsInReconnectDialog()
        {
            Action step;
            var proxies = StartProxies(out step);
            var commonPeer = ConnectCommonServer(step, proxies, 100);
            // Waits for the first beat, which is never answered, so the misses start counting.
            ReadUntil(commonPeer, (ushort)CLIENT.COMMON_MSG_ID.ReqCommonHeartBeat, step);

            // No replies: after MaxMissConnectCount beats NetworkHeart closes the connection and
            // offers reconnect (100004) or back to login (100002).
            Pump(() => m_dialogs.Count > 0, step);
            Assert.Equal(new[] { "100004", "100002" }, m_dialogs[0].ButtonIds);
            // Each read in PeerClosed waits up to 5 s, so this also requires the game to have
            // closed its end by then.
            Assert.True(PeerClosed(commonPeer));
        }

        /// <summary>
        /// Wraps a teardown action such as listener.Stop or worker.Close so it fits in
        /// m_disposables.
        /// </summary>
        private class Disposer : IDisposable
        {
            private readonly Action m_action;
            public Disposer(Action action) { m_action = action; }
            public void Dispose() { m_action(); }
        }
    }
}
