using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using Account;
using CLIENT;
using Google.Protobuf;
using ROLE;
using ServerStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The server stand-in on its own: HTTP through the proxy form and the route/common/game
    /// protocol with the game's message classes.
    /// </summary>
    public class ServerStandInTests : IDisposable
    {
        readonly string m_dir;
        readonly StandInServer m_server;

        public ServerStandInTests()
        {
            m_dir = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_dir);
            m_server = new StandInServer(new StandInOptions { HttpPort = 0, RoutePort = 0, CommonPort = 0, GamePort = 0, WwwRoot = m_dir });
            m_server.Start();
        }

        public void Dispose()
        {
            m_server.Stop();
            Directory.Delete(m_dir, true);
        }

        JsonNode PostVersion()
        {
            using (HttpClient client = new HttpClient(new HttpClientHandler { Proxy = new WebProxy("http://127.0.0.1:" + m_server.Http.Port), UseProxy = true }))
            {
                StringContent body = new StringContent("{\"channel_id\":1,\"version\":\"1.0.0\",\"device\":\"d\",\"pkg_name\":\"p\"}", Encoding.UTF8, "application/json");
                HttpResponseMessage res = client.PostAsync("http://version.example:9501/ClientVersion/get", body).Result;
                return JsonNode.Parse(res.Content.ReadAsStringAsync().Result);
            }
        }

        [Fact]
        public void VersionReplyThroughTheProxyPointsAtTheStandIn()
        {
            JsonNode reply = PostVersion();
            Assert.Equal(200, (int)reply["code"]);
            Assert.Equal(0, (int)reply["result"]["remaining_open_time"]);
            JsonNode version = reply["result"]["version"];
            JsonNode login = JsonNode.Parse((string)version["login_url"]);
            Assert.Equal("127.0.0.1", (string)login["ip"]);
            Assert.Equal(m_server.Route.Port, (int)login["port"]);
            Assert.Equal("http://127.0.0.1:" + m_server.Http.Port + "/notice", (string)version["notice_url"]);
            Assert.Equal("http://127.0.0.1:" + m_server.Http.Port + "/", (string)version["bundle_url"]);

            m_server.World.SetServerDown(60);
            Assert.InRange((int)PostVersion()["result"]["remaining_open_time"], 1, 60);
        }

        [Fact]
        public void FolderIsServedAsZipAndStatisticsAreAcknowledged()
        {
            Directory.CreateDirectory(Path.Combine(m_dir, "Base", "Data"));
            File.WriteAllText(Path.Combine(m_dir, "Base", "Data", "a.txt"), "shell");
            using (HttpClient client = new HttpClient())
            {
                string root = "http://127.0.0.1:" + m_server.Http.Port;
                byte[] zip = client.GetByteArrayAsync(root + "/Base.zip").Result;
                using (ZipArchive archive = new ZipArchive(new MemoryStream(zip)))
                {
                    Assert.Equal("shell", new StreamReader(archive.GetEntry("Data/a.txt").Open()).ReadToEnd());
                }
                Assert.Equal("shell", client.GetStringAsync(root + "/Base/Data/a.txt").Result);
                Assert.Equal(HttpStatusCode.NotFound, client.GetAsync(root + "/Missing.zip").Result.StatusCode);

                MemoryStream gz = new MemoryStream();
                using (GZipStream gzip = new GZipStream(gz, CompressionMode.Compress, true))
                {
                    byte[] json = Encoding.UTF8.GetBytes("[{\"uuid\":\"u1\",\"label\":\"StartGame\"},{\"uuid\":\"u2\"}]");
                    gzip.Write(json, 0, json.Length);
                }
                HttpResponseMessage res = client.PostAsync(root + "/log/ActivatedEvent", new ByteArrayContent(gz.ToArray())).Result;
                JsonNode reply = JsonNode.Parse(res.Content.ReadAsStringAsync().Result);
                Assert.Equal(200, (int)reply["code"]);
                Assert.Equal(2, reply["result"].AsArray().Count);
                Assert.Equal(new[] { "u1", "u2" }, m_server.Http.Statistics);
            }
        }

        static FrameConnection Connect(int port)
        {
            TcpClient client = new TcpClient();
            client.ReceiveTimeout = 5000;
            client.Connect("127.0.0.1", port);
            return new FrameConnection(client);
        }

        static T Expect<T>(FrameConnection connection, ushort command, MessageParser<T> parser) where T : IMessage<T>
        {
            while (true)
            {
                Assert.True(connection.Read(out ushort got, out byte[] body), "no reply " + command);
                if (got == command)
                {
                    return parser.ParseFrom(body);
                }
            }
        }

        [Fact]
        public void GuestGetsARoleAndEntersTheGameServerWithItsTicket()
        {
            FrameConnection route = Connect(m_server.Route.Port);
            route.Send(1, null);
            ROUTER.ResGetIp address = Expect(route, (ushort)COMMON_MSG_ID.ResGaemIpPort, ROUTER.ResGetIp.Parser);
            Assert.Equal((uint)m_server.Common.Port, address.Port);

            FrameConnection common = Connect((int)address.Port);
            common.Send((ushort)COMMON_MSG_ID.ReqCreateTempAccount, new ReqCreateTempAccount());
            ResCreateTempAccount guest = Expect(common, (ushort)COMMON_MSG_ID.ResCreateTempAccount, ResCreateTempAccount.Parser);
            common.Send((ushort)COMMON_MSG_ID.ReqLoginAccount, new ReqLoginAccount { Type = (int)ACCOUNT_TYPE.Temp, Account = guest.Account, Token = "forged" });
            Assert.Equal((int)LOGIN_ACCOUNT_RESULT_TYPE.ErrToken, Expect(common, (ushort)COMMON_MSG_ID.ResLoginAccount, ResLoginAccount.Parser).Result);
            common.Send((ushort)COMMON_MSG_ID.ReqLoginAccount, new ReqLoginAccount { Type = (int)ACCOUNT_TYPE.Temp, Account = guest.Account, Token = guest.Token });
            Assert.Equal(0, Expect(common, (ushort)COMMON_MSG_ID.ResLoginAccount, ResLoginAccount.Parser).Result);

            common.Send((ushort)COMMON_MSG_ID.ReqRoleList, new ReqRoleList());
            Assert.Empty(Expect(common, (ushort)COMMON_MSG_ID.ResRoleList, RoleList.Parser).RoleList_);
            common.Send((ushort)COMMON_MSG_ID.ReqRandomName, new ReqRandomName { PlatId = 0, Sex = 1 });
            string name = Expect(common, (ushort)COMMON_MSG_ID.ResRandomName, ResRandomName.Parser).Name;
            ReqCreateRole create = new ReqCreateRole { Surface = new COMMON.Surface { Name = name, Job = 1 } };
            common.Send((ushort)COMMON_MSG_ID.ReqCreateRole, create);
            ResCreateRole created = Expect(common, (ushort)COMMON_MSG_ID.ResCreateRole, ResCreateRole.Parser);
            Assert.Equal(0, created.Ret);
            common.Send((ushort)COMMON_MSG_ID.ReqCreateRole, create);
            Assert.Equal((int)CREATE_ROLE_RESULT_TYPE.Name, Expect(common, (ushort)COMMON_MSG_ID.ResCreateRole, ResCreateRole.Parser).Ret);

            common.Send((ushort)COMMON_MSG_ID.ReqLoginRole, new ReqLoginRole { RoleId = created.Role.RoleId });
            Assert.Equal(name, Expect(common, (ushort)COMMON_MSG_ID.ResLoginRole, ResLoginRole.Parser).Role.Surface.Name);
            SceneAddress scene = Expect(common, (ushort)COMMON_MSG_ID.NotifySceneServerAddr, SceneAddress.Parser);
            Assert.Equal((uint)m_server.Game.Port, scene.Port);

            FrameConnection game = Connect((int)scene.Port);
            game.Send((ushort)GAME_MSG_ID.ReqLoginSceneServer, new ReqLoginScene { ConnId = scene.ConnId, Session = "not-a-ticket" });
            Assert.Equal(CommonServer.ErrNoRole, Expect(game, (ushort)COMMON_MSG_ID.NotifyErrorCode, COMMON.ErrorCode.Parser).Code);
            game.Send((ushort)GAME_MSG_ID.ReqLoginSceneServer, new ReqLoginScene { ConnId = scene.ConnId, Session = scene.Session });
            Expect(game, (ushort)GAME_MSG_ID.ResLoginSceneServer, COMMON.CommonResult.Parser);
            Assert.Empty(Expect(game, (ushort)GAME_MSG_ID.NotifyRechargeId, RechargeInfo.Parser).Id);
            game.Send((ushort)GAME_MSG_ID.ReqEnterScene, new Scene.ReqEnterScene { SceneId = 10002 });
            Assert.Equal(10002, Expect(game, (ushort)GAME_MSG_ID.NotifyEnterScene, Scene.ChangeScene.Parser).SceneId);
        }

        [Fact]
        public void RegisteredAccountNeedsItsPasswordAndASecondLoginKicksTheFirst()
        {
            FrameConnection first = Connect(m_server.Common.Port);
            first.Send((ushort)COMMON_MSG_ID.ReqCreatePhone, new ReqAccountCode { Account = "13800000009", Password = "tide" });
            Assert.Equal(0, Expect(first, (ushort)COMMON_MSG_ID.ResCreatePhone, ResAccountCode.Parser).Result);
            first.Send((ushort)COMMON_MSG_ID.ReqCreatePhone, new ReqAccountCode { Account = "13800000009", Password = "other" });
            Assert.Equal(CommonServer.ErrAccountExists, Expect(first, (ushort)COMMON_MSG_ID.ResCreatePhone, ResAccountCode.Parser).Result);

            ReqLoginAccount login = new ReqLoginAccount { Type = (int)ACCOUNT_TYPE.Phone, Account = "13800000009", Token = "wrong" };
            first.Send((ushort)COMMON_MSG_ID.ReqLoginAccount, login);
            Assert.Equal((int)LOGIN_ACCOUNT_RESULT_TYPE.Password, Expect(first, (ushort)COMMON_MSG_ID.ResLoginAccount, ResLoginAccount.Parser).Result);
            login.Token = "tide";
            first.Send((ushort)COMMON_MSG_ID.ReqLoginAccount, login);
            ResLoginAccount ok = Expect(first, (ushort)COMMON_MSG_ID.ResLoginAccount, ResLoginAccount.Parser);
            Assert.Equal(0, ok.Result);

            FrameConnection second = Connect(m_server.Common.Port);
            second.Send((ushort)COMMON_MSG_ID.ReqLoginAccount, login);
            Assert.Equal(ok.AccountId, Expect(second, (ushort)COMMON_MSG_ID.ResLoginAccount, ResLoginAccount.Parser).AccountId);
            Assert.Equal(CommonServer.KickLoginElsewhere, Expect(first, (ushort)COMMON_MSG_ID.NotifyKickUser, KickReason.Parser).Reason);
        }
    }
}
