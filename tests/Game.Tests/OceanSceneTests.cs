using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Account;
using CLIENT;
using Core;
using Core.Network;
using Google.Protobuf;
using proxy;
using Scene;
using ServerStandIn;
using UnityEngine;
using Xunit;
using static Game.Tests.GameWork;

namespace Game.Tests
{
    /// <summary>
    /// The ocean scene between players: the game's own client (logged in as a guest through
    /// LoginProxy, its proxies fed by the game server stand-in hosted here) and a second player on
    /// a plain connection of its own.
    /// </summary>
    public class OceanSceneTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per test instance; the "N" format gives 32 hex digits with no hyphens, so
        /// the name is path-safe.
        /// </summary>
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "ocean-" + Guid.NewGuid().ToString("N"));
        readonly StandInServer m_server;
        /// <summary>
        /// Every socket Peer opens is kept here so Dispose can close it.
        /// </summary>
        readonly List<Socket> m_peers = new List<Socket>();
        /// <summary>
        /// Captured before the constructor overwrites this static, so Dispose can restore it for
        /// later tests.
        /// </summary>
        readonly string m_streaming = Application.streamingAssetsPath;

        public OceanSceneTests()
        {
            Directory.CreateDirectory(m_dir);
            Application.persistentDataPath = m_dir;
            // A tab-separated table with a header row and two data rows, Id 5 and Id 6; it is
            // loaded from the folder path with a trailing slash.
            File.WriteAllText(Path.Combine(m_dir, "ParentCenter.txt"), "Id\tType\tTimes\tCount\n5\t1\t1200\t0\n6\t2\t600\t0\n");
            ParentCenterMgr.instance.LoadDataFile(m_dir + "/", (name, ok) => { });
            string root = AppContext.BaseDirectory;
            // Walks up from the test output folder until one holds Game.csproj; the loop relies on
            // that project file lying somewhere above the output folder.
            while (!File.Exists(Path.Combine(root, "Game.csproj")))
            {
                root = Path.GetDirectoryName(root);
            }
            Application.streamingAssetsPath = Path.Combine(root, "StreamingAssets");
            // The trial figures after a role login read the global config (kept loaded, as LoginTests does).
            GlobalconfigMgr.instance.LoadDataFile(Path.Combine(root, "StreamingAssets", "OceanGame", "CopyFiles", "DataConfig") + "/", null);
            // Port 0 lets the OS choose free ports, so the real ones are read back from the server
            // after Start, as with Route.Port below.
            m_server = new StandInServer(new StandInOptions { HttpPort = 0, RoutePort = 0, CommonPort = 0, GamePort = 0, WwwRoot = m_dir });
            m_server.Start();
            AppConst.RouteServerIP = "127.0.0.1";
            AppConst.RouteServerPort = m_server.Route.Port;
            AppConst.ConsoleGameMode = false;
            LoginProxy.IsServerDown = false;
            // The scene's Main, kept inactive so that it does not start the game.
            if (TSingletonM<Main>.m_instance == null)
            {
                GameObject go = new GameObject("Main");
                go.SetActive(false);
                // Main is created only when none exists, so later test instances reuse the first
                // one.
                TSingletonM<Main>.m_instance = go.AddComponent<Main>();
            }
            // Proxies must be up before the login calls below, which go through them.
            TSingleton<ProxyManager>.GetInstance().InitProxy();

            bool inGame = false;
            Action<MessagePackage> onInit = p => inGame = true;
            // Network listeners are keyed by the message id as a decimal string, so the enum is
            // cast to ushort before ToString.
            string initId = ((ushort)GAME_MSG_ID.NotifyRoleInitInfo).ToString();
            EventDispatcher.AddEventListener(initId, onInit);
            Proxy<LoginProxy>().IsGuest(true);
            Proxy<LoginProxy>().LoginRequest(Proxy<RoleDataProxy>().AccountType);
            // The listener flips inGame when the first NotifyRoleInitInfo arrives; Pump's result
            // tells whether that happened.
            Assert.True(Pump(() => inGame), "the guest never reached the game server");
            // Removed so this one-off listener does not fire in later tests.
            EventDispatcher.RemoveEventListener(initId, onInit);
            // The trial check the role login sets off (500 ms later) runs while the proxies are up.
            DateTime settled = DateTime.UtcNow.AddSeconds(1);
            // The condition is only a wall-clock deadline one second ahead, so Pump's result is
            // ignored.
            Pump(() => DateTime.UtcNow > settled);
        }

        public void Dispose()
        {
            // Peers close first, then the proxies and loaded tables are released, the static path
            // restored, the server stopped and the folder deleted with its contents.
            foreach (Socket peer in m_peers)
            {
                peer.Close();
            }
            TSingleton<ProxyManager>.GetInstance().OnDestory();
            ParentCenterMgr.instance.Release();
            VehicleBaseMgr.instance.Release();
            Application.streamingAssetsPath = m_streaming;
            m_server.Stop();
            Directory.Delete(m_dir, true);
        }

        StandInRole GameRole()
        {
            // The guest's role is looked up by temp account type and the client's TempAccount;
            // only the first role is taken.
            return m_server.World.FindAccount((int)ACCOUNT_TYPE.Temp, Proxy<RoleDataProxy>().TempAccount).Roles[0];
        }

        /// <summary>
        /// The scene has loaded in the game's client, as the scene manager tells the proxies.
        /// </summary>
        static void GameLoadsTheScene()
        {
            // The event carries no payload; the proxies react to it as the scene manager's
            // loading-finished signal.
            EventDispatcher.TriggerEvent(GameSceneEventsType.NotifyServerLoadingSceneFinish);
        }

        /// <summary>
        /// A second player with a role of its own, logged in to the game server.
        /// </summary>
        Socket Peer(string name, out StandInRole role)
        {
            // Account type 1 with a fixed password; CreateRole returning 0 is asserted as success.
            StandInAccount account = m_server.World.AddAccount(1, name, "pw");
            Assert.Equal(0, m_server.World.CreateRole(account, new COMMON.Surface { Name = name, Job = 1 }, out role));
            Socket peer = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            peer.Connect("127.0.0.1", m_server.Game.Port);
            // With a 5 s receive timeout a missing reply throws SocketException instead of hanging
            // the test.
            peer.ReceiveTimeout = 5000;
            m_peers.Add(peer);
            // The session opened for the role is what the game server accepts in ReqLoginScene;
            // the reply is awaited, skipping other frames.
            Send(peer, GAME_MSG_ID.ReqLoginSceneServer, new ReqLoginScene { Session = m_server.World.OpenSession(role) });
            Read(peer, GAME_MSG_ID.ResLoginSceneServer);
            return peer;
        }

        static void Send(Socket peer, GAME_MSG_ID id, IMessage body)
        {
            // A null body becomes an empty byte array, so frames without a message still encode.
            peer.Send(new MessagePackage { command = (ushort)id, body = body == null ? new byte[0] : body.ToByteArray() }.OnEncode());
        }

        static void ReadExactly(Socket peer, byte[] buffer)
        {
            // Receive may return fewer bytes than asked, so it loops until the buffer is full; a
            // return of 0 means the other end closed.
            for (int n = 0; n < buffer.Length;)
            {
                int r = peer.Receive(buffer, n, buffer.Length - n, SocketFlags.None);
                Assert.True(r > 0, "the server closed the connection");
                n += r;
            }
        }

        /// <summary>
        /// The body of the next frame with this command; frames of other commands are skipped.
        /// </summary>
        static byte[] Read(Socket peer, GAME_MSG_ID id)
        {
            while (true)
            {
                byte[] head = new byte[4];
                ReadExactly(peer, head);
                // The first two header bytes are the body length, big-endian: a header of 00 05 01
                // 02 gives a 5-byte body with command 0x0102, that is 258.
                byte[] body = new byte[(head[0] << 8) | head[1]];
                ReadExactly(peer, body);
                // Frames with other commands are dropped; the loop ends only on a match or when a
                // receive timeout throws.
                if (((head[2] << 8) | head[3]) == (int)id)
                {
                    return body;
                }
            }
        }

        [Fact]
        public void PlayersInOneSceneSeeEachOtherComeMoveStopAndLeave()
        {
            StandInRole peerRole;
            Socket peer = Peer("diver", out peerRole);
            peerRole.Pos = new COMMON.Vector3 { X = 3, Z = 7 };
            Send(peer, GAME_MSG_ID.ReqSceneLoadingFinish, null);
            // The peer is alone in the scene at this point, so its view list is empty.
            Assert.Empty(ViewPlayer.Parser.ParseFrom(Read(peer, GAME_MSG_ID.NotifyPlayerIntoView)).Player);

            List<ulong> entered = null;
            Action<List<ulong>> onEnter = ids => entered = ids;
            Vector3 target = Vector3.zero;
            Action<ulong, Vector3> onMove = (id, pos) => target = pos;
            List<ulong> left = null;
            Action<List<ulong>> onLeave = ids => left = ids;
            EventDispatcher.AddEventListener("OtherPlayerEnterView", onEnter);
            EventDispatcher.AddEventListener("OtherPlayerNeedMove", onMove);
            EventDispatcher.AddEventListener("OtherPlayerLeaveView", onLeave);
            try
            {
                // The client's loading finish makes the server tell the game about the peer and
                // the peer about the game's role.
                GameLoadsTheScene();
                Assert.True(Pump(() => entered != null), "the game never saw the player already there");
                ulong peerId = peerRole.Surface.RoleId;
                Assert.Equal(new[] { peerId }, entered);
                ViewAddPlayer seen = Proxy<OceanProxy>().GetPlayerById(peerId);
                Assert.Equal("diver", seen.Surface.Name);
                Assert.Equal(7, seen.Pos.Z);
                ViewPlayer newcomer = ViewPlayer.Parser.ParseFrom(Read(peer, GAME_MSG_ID.NotifyPlayerIntoView));
                Assert.Equal(GameRole().Surface.RoleId, Assert.Single(newcomer.Player).Pid);

                MovePath path = new MovePath();
                path.Pos.Add(new COMMON.Vector3 { X = 3, Z = 9 });
                Send(peer, GAME_MSG_ID.ReqMoveAtPath, path);
                // The relayed target is the path point with Y left unset, so it arrives as (3, 0,
                // 9).
                Assert.True(Pump(() => target == new Vector3(3, 0, 9)), "the move was not relayed");

                // The game's own stop reaches the other player with its place.
                Proxy<OceanProxy>().MyselfStopMoveRequest(new Vector3(1, 2, 3), Quaternion.identity);
                NotifyStopMove stop = NotifyStopMove.Parser.ParseFrom(Read(peer, GAME_MSG_ID.NotifyPlayerStopMove));
                Assert.Equal(GameRole().Surface.RoleId, stop.Pid);
                // Z 3 is the third component of the position the game sent, (1, 2, 3).
                Assert.Equal(3, stop.Pos.Z);

                // Closing the peer socket is what the server treats as leaving, so the game drops
                // the player from its view.
                peer.Close();
                Assert.True(Pump(() => left != null), "the leaving was not seen");
                Assert.Equal(new[] { peerId }, left);
                Assert.Null(Proxy<OceanProxy>().GetPlayerById(peerId));
            }
            finally
            {
                // Done in finally so a failed assertion does not leave listeners on the shared
                // dispatcher.
                EventDispatcher.RemoveEventListener("OtherPlayerEnterView", onEnter);
                EventDispatcher.RemoveEventListener("OtherPlayerNeedMove", onMove);
                EventDispatcher.RemoveEventListener("OtherPlayerLeaveView", onLeave);
            }
        }

        /// <summary>
        /// The swim into view carries the player on from its place; when it ends, the others
        /// see the player where it came to.
        /// </summary>
        [Fact]
        public void OthersSeeThePlayerWhereItsSwimIntoViewEnded()
        {
            StandInRole peerRole;
            Socket peer = Peer("watcher", out peerRole);
            Send(peer, GAME_MSG_ID.ReqSceneLoadingFinish, null);
            GameLoadsTheScene();
            Read(peer, GAME_MSG_ID.NotifyPlayerIntoView);
            // A bare entity with a new transform stands in for the player, placed at Z 14.
            MyselfEntity me = new MyselfEntity { Transform = new GameObject("me").transform };
            me.Transform.position = new Vector3(0, 0, 14);

            // Leaving the swim-into-view state sends the stop; the peer sees it at the transform's
            // Z, 14.
            new StateSwimIntoView().Exit(me);
            Assert.Equal(14, NotifyStopMove.Parser.ParseFrom(Read(peer, GAME_MSG_ID.NotifyPlayerStopMove)).Pos.Z);
        }

        /// <summary>
        /// The profile's practice count is the words the role's topics unlocked, each once.
        /// </summary>
        [Fact]
        public void ProfileCountsEachUnlockedWordOnce()
        {
            // Four word ids across two calls, with 10202 sent twice, so three distinct words are
            // expected.
            Proxy<PracticeMainProxy>().SendWordComplete(10201, 10202);
            Proxy<PracticeMainProxy>().SendWordComplete(10202, 10301);
            Proxy<CommonProxy>().OnReqGetStudyReport();
            // Waits until the study report has set a non-zero word count before checking its
            // value.
            Assert.True(Pump(() => Proxy<RoleDataProxy>().CurRoleData().words != 0), "no study report");
            Assert.Equal(3u, Proxy<RoleDataProxy>().CurRoleData().words);
        }

        [Fact]
        public void ChatGoesToEveryoneInTheSceneTheSpeakerIncluded()
        {
            StandInRole nearRole, farRole;
            Socket near = Peer("near", out nearRole);
            Socket far = Peer("far", out farRole);
            // Moved to another scene before it finishes loading, so the chat must not reach it.
            farRole.Scene = 10002;
            Send(near, GAME_MSG_ID.ReqSceneLoadingFinish, null);
            Send(far, GAME_MSG_ID.ReqSceneLoadingFinish, null);
            // Waiting for this frame ensures the far peer's scene entry was processed before the
            // chat is sent.
            Read(far, GAME_MSG_ID.NotifyAddGarbage);
            bool heard = false;
            // The speaker's own copy is recognised by its content "2".
            Action<MessagePackage> onChat = p => heard = RELATION.ChatInfo.Parser.ParseFrom(p.body).Content == "2";
            string chatId = ((ushort)GAME_MSG_ID.NotifyChat).ToString();
            EventDispatcher.AddEventListener(chatId, onChat);
            try
            {
                GameLoadsTheScene();
                Read(near, GAME_MSG_ID.NotifyPlayerIntoView);
                Proxy<ChatProxy>().SetChat("2", 2);

                RELATION.ChatInfo chat = RELATION.ChatInfo.Parser.ParseFrom(Read(near, GAME_MSG_ID.NotifyChat));
                Assert.Equal(GameRole().Surface.RoleId, chat.Speaker.RoleId);
                Assert.Equal("2", chat.Content);
                Assert.True(Pump(() => heard), "the speaker did not hear itself");
                // A short timeout makes the absence of a chat frame throw SocketException within
                // half a second; frames of other commands are skipped meanwhile.
                far.ReceiveTimeout = 500;
                Assert.Throws<SocketException>(() => Read(far, GAME_MSG_ID.NotifyChat));
            }
            finally
            {
                EventDispatcher.RemoveEventListener(chatId, onChat);
            }
        }

        [Fact]
        public void AMountIsRentedForItsStarsAndOthersSeeItRidden()
        {
            StandInRole peerRole;
            Socket peer = Peer("rider", out peerRole);
            Send(peer, GAME_MSG_ID.ReqSceneLoadingFinish, null);
            MountUp seen = null;
            Action<MountUp> onRide = m => seen = m;
            EventDispatcher.AddEventListener("OtherPlayerChangeToDriveUp", onRide);
            try
            {
                GameLoadsTheScene();
                Assert.True(Pump(() => Proxy<OceanProxy>().GetPlayerById(peerRole.Surface.RoleId) != null));

                // The submarine costs 5 stars (VehicleBase); the rider has 4.
                peerRole.Star = 4;
                Send(peer, GAME_MSG_ID.ReqBuyMount, new MountAction { Mountid = 1 });
                // With 4 of the 5 stars the purchase fails with ErrNotEnough.
                Assert.Equal(GameServer.ErrNotEnough, COMMON.CommonResult.Parser.ParseFrom(Read(peer, GAME_MSG_ID.ResBuyMount)).Result);
                Send(peer, GAME_MSG_ID.ReqMountUp, new MountAction { Mountid = 1 });
                // Mounting an unbought mount gives a non-zero result.
                Assert.NotEqual(0, COMMON.CommonResult.Parser.ParseFrom(Read(peer, GAME_MSG_ID.ResMountUp)).Result);

                peerRole.Star = 7;
                Send(peer, GAME_MSG_ID.ReqBuyMount, new MountAction { Mountid = 1 });
                // 7 stars less the cost of 5 leaves 2, pushed as NotifyRaceStar before the
                // purchase reply.
                Assert.Equal(2ul, ROLE.RaceStar.Parser.ParseFrom(Read(peer, GAME_MSG_ID.NotifyRaceStar)).Star);
                Assert.Equal(0, COMMON.CommonResult.Parser.ParseFrom(Read(peer, GAME_MSG_ID.ResBuyMount)).Result);
                Send(peer, GAME_MSG_ID.ReqMountUp, new MountAction { Mountid = 1 });
                Assert.Equal(0, COMMON.CommonResult.Parser.ParseFrom(Read(peer, GAME_MSG_ID.ResMountUp)).Result);
                Assert.True(Pump(() => seen != null), "the ride was not seen");
                Assert.Equal(1, seen.Mountid);
                Assert.Equal(1, Proxy<OceanProxy>().GetPlayerById(peerRole.Surface.RoleId).Mount.Mountid);
                // The rental runs about 60 s from now; the range 58 to 60 allows for time passing
                // during the test.
                Assert.InRange(peerRole.MountEnd - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), 58, 60);
            }
            finally
            {
                EventDispatcher.RemoveEventListener("OtherPlayerChangeToDriveUp", onRide);
            }
        }

        [Fact]
        public void ClothesSavedByAnotherPlayerReachTheGameWithTheirLook()
        {
            StandInRole peerRole;
            Socket peer = Peer("dresser", out peerRole);
            Send(peer, GAME_MSG_ID.ReqSceneLoadingFinish, null);
            ulong changed = 0;
            Action<ulong> onChange = id => changed = id;
            EventDispatcher.AddEventListener("OtherPlayerChangeCloth", onChange);
            try
            {
                GameLoadsTheScene();
                Assert.True(Pump(() => Proxy<OceanProxy>().GetPlayerById(peerRole.Surface.RoleId) != null));

                // A copy is changed so the stored surface stays as it was until the server applies
                // the save.
                COMMON.Surface look = peerRole.Surface.Clone();
                look.Hair = 11010002;
                Send(peer, GAME_MSG_ID.ReqSaveWardrobe, new WARDROBE.ReqSaveWardrobe { RoleInfo = look });
                // Waits until the change event names the peer's role, then checks the game's view
                // of it has the new hair.
                Assert.True(Pump(() => changed == peerRole.Surface.RoleId), "the change of clothes was not seen");
                Assert.Equal(11010002, Proxy<OceanProxy>().GetPlayerById(peerRole.Surface.RoleId).Surface.Hair);
            }
            finally
            {
                EventDispatcher.RemoveEventListener("OtherPlayerChangeCloth", onChange);
            }
        }

        /// <summary>
        /// The guide's swim to the litter follows the swim to the topic: it starts once, after
        /// the topic step is done.
        /// </summary>
        [Fact]
        public void TheLitterGuideStepStartsOnceTheTopicStepIsDone()
        {
            GuideContentProxy guide = Proxy<GuideContentProxy>();
            // Before the topic step the litter step is not due.
            Assert.False(guide.IsNeedEnterGuideFlow(GuideEventType.GUIDE_GARBAGE_CLOSETO));
            guide.ChangeGuideEventState(GuideEventType.GUIDE_TOPIC_CLOSETO);
            Assert.True(guide.IsNeedEnterGuideFlow(GuideEventType.GUIDE_GARBAGE_CLOSETO));
            // Asking again returns false, showing the step starts only once.
            Assert.False(guide.IsNeedEnterGuideFlow(GuideEventType.GUIDE_GARBAGE_CLOSETO));
        }

        [Fact]
        public void PickedUpGarbageIsCountedAndSortingItEarnsItsStars()
        {
            GarbageProxy garbage = Proxy<GarbageProxy>();
            garbage.AddGarbageRequest(new List<int> { 3, 5 });
            Assert.True(Pump(() => garbage.garbageList.Count == 2), "no reply to the pick-up");
            Assert.Equal(new uint[] { 3, 5 }, GameRole().Garbage);

            // Entering the scene again gives back what the role holds.
            garbage.ClearGarbageData();
            // With the client list cleared, loading the scene again must resend the held garbage.
            GameLoadsTheScene();
            Assert.True(Pump(() => garbage.garbageList.Count == 2), "the held garbage was not sent on entering");

            bool cleared = false;
            Action onClear = () => cleared = true;
            EventDispatcher.AddEventListener(GarbageEventsType.ClearGarbage, onClear);
            try
            {
                garbage.ClearGarbageRequest();
                Assert.True(Pump(() => cleared && Proxy<RoleDataProxy>().CurRoleData().star == 5), "sorting earned no stars");
            }
            finally
            {
                EventDispatcher.RemoveEventListener(GarbageEventsType.ClearGarbage, onClear);
            }
            // Both the client list and the server-side role are emptied by the sort.
            Assert.Empty(garbage.garbageList);
            Assert.Empty(GameRole().Garbage);
            Assert.Equal(5, GameRole().Star);
        }
    }
}
