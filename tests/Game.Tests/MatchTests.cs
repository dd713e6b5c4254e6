using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using System.Threading;
using System.Threading.Tasks;
using Core;
using OceanPlayer;
using ServerStandIn;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The game started the way the Player starts it (StartJobTests' way: the built-in
    /// StreamingAssets, whose addresses reach the stand-in as the http proxy), logged in as a
    /// guest and swimming in the first ocean, against the server stand-in hosted here. It runs in
    /// a load context of its own (OceanGame), as in a process of its own.
    /// </summary>
    public sealed class OceanWorld : IDisposable
    {
        readonly IWebProxy m_formerProxy = HttpClient.DefaultProxy;
        readonly IWebProxy m_formerWebProxy = WebRequest.DefaultWebProxy;
        public readonly string Dir;
        public readonly StandInServer Server;
        public readonly Player Player;

        const string Privacy = "UICanvas(Clone)/Root/PopupRoot/PrivacyPolicyPanel(Clone)/Bg/RightBtn";

        public OceanWorld(string dir)
        {
            Dir = dir;
            string root = Player.FindRepoRoot();
            Server = new StandInServer(new StandInOptions
            {
                HttpPort = 0, RoutePort = 0, CommonPort = 0, GamePort = 0,
                WwwRoot = Path.Combine(root, "stubs", "Server", "www"),
                StatePath = Path.Combine(Dir, "world.json"),
            });
            Server.Start();
            HttpClient.DefaultProxy = WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Server.Http.Port);
            Player = new Player(Path.Combine(root, "StreamingAssets"), Path.Combine(Dir, "persistent"), TextWriter.Null);
            Player.BuildFirstScene();
            Assert.True(RunUntil(() => Find(Privacy) != null, 180), "no privacy notice");
            Player.Click(Privacy);
            Assert.True(RunUntil(() => TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<proxy.GameProxy>().IsFinishSave, 120), "no role logged in");
            Player.RunFor(3);
            Player.Click("UICanvas(Clone)/Root/NormalRoot/MainPagePanel(Clone)/Left/3DGame");
            Assert.True(RunUntil(() => Find("UICanvas(Clone)/Root/NormalRoot/OceanPanel(Clone)") != null && InOcean(), 60), "no ocean\n" + Player.Tree());
        }

        /// <summary>The player is swimming in an ocean scene.</summary>
        public static bool InOcean()
        {
            MyselfEntity me = OceanWorldManager.GetInstance().MyselfEntity;
            return me != null && me.CharacterCtrl != null && Find("UICanvas(Clone)/Root/LoadingRoot/LoadingPanel(Clone)") == null;
        }

        /// <summary>
        /// The active object at the path, without making blank objects for a path that is not
        /// there (GameObject.Find would).
        /// </summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            foreach (GameObject root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
            {
                if (root.name != parts[0] || !root.activeInHierarchy) continue;
                Transform at = root.transform;
                for (int i = 1; i < parts.Length && at != null; i++)
                {
                    Transform next = null;
                    for (int c = 0; c < at.childCount && next == null; c++)
                    {
                        if (at.GetChild(c).name == parts[i] && at.GetChild(c).gameObject.activeInHierarchy) next = at.GetChild(c);
                    }
                    at = next;
                }
                if (at != null) return at.gameObject;
            }
            return null;
        }

        /// <summary>Runs the game's frames until done or the time is up.</summary>
        public bool RunUntil(Func<bool> done, int seconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.Elapsed.TotalSeconds < seconds)
            {
                if (done()) return true;
                Player.RunFor(0.1f);
            }
            return done();
        }

        public void Dispose()
        {
            // The proxies are the process's (the game's downloads read WebRequest's): the tests after these go direct again.
            HttpClient.DefaultProxy = m_formerProxy;
            WebRequest.DefaultWebProxy = m_formerWebProxy;
            PlayerLoop.Quit();
            PlayerLoop.Reset();
            Server.Stop();
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// A load context of the game's own assemblies (and of these tests, which drive it): their
    /// statics start afresh, as in a new process, and what the game leaves there stays there.
    /// xunit and the framework are shared.
    /// </summary>
    public sealed class OceanGame : IDisposable
    {
        readonly Type m_type;
        readonly object m_run;

        public OceanGame()
        {
            string dir = Path.Combine(Path.GetTempPath(), "matches-" + Guid.NewGuid().ToString("N"));
            GameContext context = new GameContext();
            // The game's AppConst keeps the paths it first sees (FreshStart has it take them as
            // these tests load): the Player's, set there before anything runs, as in its process.
            Type application = context.LoadFromAssemblyName(typeof(Application).Assembly.GetName()).GetType(typeof(Application).FullName);
            application.GetProperty(nameof(Application.streamingAssetsPath)).SetValue(null, Path.Combine(Player.FindRepoRoot(), "StreamingAssets"));
            application.GetProperty(nameof(Application.persistentDataPath)).SetValue(null, Path.Combine(dir, "persistent"));
            Assembly tests = context.LoadFromAssemblyPath(typeof(OceanGame).Assembly.Location);
            m_type = tests.GetType(typeof(MatchRun).FullName);
            m_run = Call(() => Activator.CreateInstance(m_type, dir));
        }

        /// <summary>Runs one of MatchRun's scenarios in the context.</summary>
        public void Play(string scenario)
        {
            try
            {
                Call(() => m_type.GetMethod(scenario).Invoke(m_run, null));
            }
            finally
            {
                Call(() => m_type.GetMethod(nameof(MatchRun.NoExceptionLogged)).Invoke(m_run, null));
            }
        }

        public void Dispose()
        {
            Call(() => m_type.GetMethod("Dispose").Invoke(m_run, null));
        }

        static object Call(Func<object> call)
        {
            try
            {
                return call();
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        sealed class GameContext : AssemblyLoadContext
        {
            protected override Assembly Load(AssemblyName name)
            {
                string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
                bool shared = name.Name.StartsWith("xunit") || name.Name.StartsWith("Microsoft.") || name.Name.StartsWith("System.") || name.Name == "testhost";
                return shared || !File.Exists(path) ? null : LoadFromAssemblyPath(path);
            }
        }
    }

    /// <summary>
    /// Another player of the match, on a connection of its own to the stand-in, speaking the
    /// game's protocol: logs in its role, then takes its part message by message.
    /// </summary>
    sealed class OtherPlayer : IDisposable
    {
        readonly FrameConnection m_common;
        FrameConnection m_game;
        readonly BlockingCollection<KeyValuePair<ushort, byte[]>> m_fromCommon = new BlockingCollection<KeyValuePair<ushort, byte[]>>();
        readonly BlockingCollection<KeyValuePair<ushort, byte[]>> m_fromGame = new BlockingCollection<KeyValuePair<ushort, byte[]>>();
        public readonly StandInRole Role;

        public OtherPlayer(StandInServer server, string name, int stars)
        {
            StandInAccount account = server.World.AddAccount((int)Account.ACCOUNT_TYPE.Phone, name, "reef");
            COMMON.Surface surface = new COMMON.Surface { Name = name, Job = 1 };
            server.World.CreateRole(account, surface, out Role);
            Role.Star = stars;
            m_common = Connect(server.Common.Port, m_fromCommon);
            m_common.Send((ushort)CLIENT.COMMON_MSG_ID.ReqLoginAccount, new Account.ReqLoginAccount { Type = (int)Account.ACCOUNT_TYPE.Phone, Account = name, Token = "reef" });
            Common(CLIENT.COMMON_MSG_ID.ResLoginAccount);
            m_common.Send((ushort)CLIENT.COMMON_MSG_ID.ReqLoginRole, new ROLE.ReqLoginRole { RoleId = Role.Surface.RoleId });
            Account.SceneAddress address = Account.SceneAddress.Parser.ParseFrom(Common(CLIENT.COMMON_MSG_ID.NotifySceneServerAddr));
            m_game = Connect((int)address.Port, m_fromGame);
            m_game.Send((ushort)CLIENT.GAME_MSG_ID.ReqLoginSceneServer, new Account.ReqLoginScene { Session = address.Session });
            Game(CLIENT.GAME_MSG_ID.ResLoginSceneServer);
        }

        static FrameConnection Connect(int port, BlockingCollection<KeyValuePair<ushort, byte[]>> into)
        {
            FrameConnection connection = new FrameConnection(new TcpClient("127.0.0.1", port));
            Thread reader = new Thread(() =>
            {
                while (connection.Read(out ushort command, out byte[] body))
                {
                    into.Add(new KeyValuePair<ushort, byte[]>(command, body));
                }
            }) { IsBackground = true };
            reader.Start();
            return connection;
        }

        static byte[] Next(BlockingCollection<KeyValuePair<ushort, byte[]>> from, ushort command)
        {
            while (from.TryTake(out var message, 60000))
            {
                if (message.Key == command) return message.Value;
            }
            throw new TimeoutException("no " + command);
        }

        public byte[] Common(CLIENT.COMMON_MSG_ID id) => Next(m_fromCommon, (ushort)id);
        public byte[] Game(CLIENT.GAME_MSG_ID id) => Next(m_fromGame, (ushort)id);
        public void SendCommon(CLIENT.COMMON_MSG_ID id, Google.Protobuf.IMessage message) => m_common.Send((ushort)id, message);
        public void SendGame(CLIENT.GAME_MSG_ID id, Google.Protobuf.IMessage message) => m_game.Send((ushort)id, message);

        public void Dispose()
        {
            m_common.Close();
            m_game?.Close();
        }
    }

    /// <summary>
    /// The matches behind the race door, each from the door's hit through the match to the ocean
    /// again, in the game that OceanGame runs in its own context.
    /// </summary>
    public class MatchTests : IClassFixture<OceanGame>
    {
        readonly OceanGame m_game;

        public MatchTests(OceanGame game)
        {
            m_game = game;
        }

        [Fact]
        public void TwoRacersFromTheDoorFinishInTheOrderOfTheirAnswersAndGetTheirStars() => m_game.Play(nameof(MatchRun.TwoRacersFromTheDoorFinishInTheOrderOfTheirAnswersAndGetTheirStars));

        [Fact]
        public void WithoutTheStarsToPayTheJoinShowsTheServersErrorAndTheDoorCanBeLeft() => m_game.Play(nameof(MatchRun.WithoutTheStarsToPayTheJoinShowsTheServersErrorAndTheDoorCanBeLeft));

        [Fact]
        public void DeepSeaBossFromTheDoorCountsAWrongAndARightAnswerInItsResult() => m_game.Play(nameof(MatchRun.DeepSeaBossFromTheDoorCountsAWrongAndARightAnswerInItsResult));

        [Fact]
        public void OceanLandBattleFromTheDoorCountsAWrongAndARightAnswerInItsSettlement() => m_game.Play(nameof(MatchRun.OceanLandBattleFromTheDoorCountsAWrongAndARightAnswerInItsSettlement));
    }

    /// <summary>
    /// The scenarios of MatchTests, run in OceanGame's context against the game there.
    /// </summary>
    public sealed class MatchRun : IDisposable
    {
        const string Normal = "UICanvas(Clone)/Root/NormalRoot/";
        const string Guide = "UICanvas(Clone)/Root/GuideRoot/";
        readonly OceanWorld m_game;
        readonly ConcurrentQueue<string> m_exceptions = new ConcurrentQueue<string>();

        public MatchRun(string dir)
        {
            Application.logMessageReceivedThreaded += (message, stack, type) => { if (type == LogType.Exception) m_exceptions.Enqueue(message); };
            m_game = new OceanWorld(dir);
        }

        /// <summary>The game logged no exception on the scenario's way (nor since the last scenario).</summary>
        public void NoExceptionLogged()
        {
            List<string> logged = new List<string>();
            while (m_exceptions.TryDequeue(out string message)) logged.Add(message);
            Assert.True(logged.Count == 0, "the game logged:\n" + string.Join("\n", logged));
        }

        public void Dispose()
        {
            m_game.Dispose();
        }

        static T Proxy<T>() where T : proxy.ProxyBase => TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<T>();

        /// <summary>The game's own role, as the server stand-in keeps it.</summary>
        StandInRole MyRole()
        {
            ulong id = Proxy<proxy.RoleDataProxy>().GetCurRoleDataID();
            StandInAccount account = m_game.Server.World.FindAccount((int)Account.ACCOUNT_TYPE.Temp, Proxy<proxy.RoleDataProxy>().TempAccount);
            return account.Roles.Find(r => r.Surface.RoleId == id);
        }

        void Run(Func<bool> done, int seconds, string what)
        {
            Assert.True(m_game.RunUntil(done, seconds), what + "\n" + m_game.Player.Tree());
        }

        void Click(string path)
        {
            Assert.True(m_game.Player.Click(path), "nothing to click at " + path);
        }

        /// <summary>
        /// The player swims into the race door. The door is scene content, which is not written:
        /// the test gives the scene's door its collider on the OceanRace layer.
        /// </summary>
        void HitTheDoor()
        {
            MyselfEntity me = OceanWorldManager.GetInstance().MyselfEntity;
            GameObject door = OceanWorldManager.GetInstance().RaceDoor;
            door.layer = Common.Utils.GetLayerByName(LayerEnum.OceanRace);
            BoxCollider box = door.GetComponent<BoxCollider>() ?? door.AddComponent<BoxCollider>();
            box.size = UnityEngine.Vector3.one * 2;
            UnityEngine.Vector3 way = new UnityEngine.Vector3(0, 0, 3);
            door.transform.position = me.CharacterCtrl.transform.position + way;
            me.CharacterCtrl.Move(way);
        }

        /// <summary>
        /// Through the door to the join panel; the first time the race's content downloads first,
        /// and the door is swum into again.
        /// </summary>
        void EnterTheDoor()
        {
            HitTheDoor();
            Run(() => OceanWorld.Find(Normal + "JoinRacePanel(Clone)") != null || OceanWorld.Find(Guide + "DownLoadPanel(Clone)") != null, 10, "the door opened nothing");
            if (OceanWorld.Find(Guide + "DownLoadPanel(Clone)") != null)
            {
                Run(() => OceanWorld.Find(Guide + "DownLoadPanel(Clone)") == null, 60, "the race did not download");
                m_game.Player.RunFor(3.5f);
                HitTheDoor();
            }
            Run(() => OceanWorld.Find(Normal + "JoinRacePanel(Clone)/Map/start_btn") != null, 10, "no join panel");
        }

        /// <summary>
        /// To another ocean the way the map panel goes there; its content downloads the first
        /// time.
        /// </summary>
        void GoTo(GameSceneType scene)
        {
            if (CustomScenesManager.GetInstance().CurGameScene != scene)
            {
                // A moment in the ocean first, as a player has before the map: the ocean panel's
                // labels load in the frames after it shows, and gone before they register, they
                // stay registered for the next ocean's panel.
                m_game.Player.RunFor(1);
                EventDispatcher.TriggerEvent("DestoryUIPanel", PanelType.OceanPanel);
                Proxy<proxy.GameProxy>().OnRequestLoginGameScene((int)scene, 0);
            }
            Run(() => CustomScenesManager.GetInstance().CurGameScene == scene && OceanWorld.Find(Normal + "OceanPanel(Clone)") != null && OceanWorld.InOcean(), 90, "not in " + scene);
        }

        /// <summary>A swipe on the race panel's drag area, one lane to the right or left.</summary>
        void Swipe(bool right)
        {
            GameObject mask = OceanWorld.Find(Normal + "RacePanel(Clone)/Mask");
            PointerEventData data = new PointerEventData(EventSystem.current) { position = new UnityEngine.Vector2(500, 300) };
            ExecuteEvents.Execute(mask, data, ExecuteEvents.beginDragHandler);
            data.position = new UnityEngine.Vector2(right ? 700 : 300, 300);
            ExecuteEvents.Execute(mask, data, ExecuteEvents.dragHandler);
            ExecuteEvents.Execute(mask, data, ExecuteEvents.endDragHandler);
            m_game.Player.RunFor(0.5f);
        }

        public void TwoRacersFromTheDoorFinishInTheOrderOfTheirAnswersAndGetTheirStars()
        {
            GoTo(GameSceneType.Ocean001);
            StandInRole me = MyRole();
            me.Star = 3;
            using OtherPlayer other = new OtherPlayer(m_game.Server, "Reef Runner", 3);
            other.SendCommon(CLIENT.COMMON_MSG_ID.ReqJoinMatch, new QUESTION.ReqJoinMatch { Id = 2 });
            QUESTION.ResJoinMatch joined = QUESTION.ResJoinMatch.Parser.ParseFrom(other.Common(CLIENT.COMMON_MSG_ID.ResJoinMatch));
            Assert.Equal(0, joined.Ret);

            EnterTheDoor();
            Click(Normal + "JoinRacePanel(Clone)/Map/start_btn");
            Run(() => Proxy<proxy.JoinMatchProxy>().GetMatchPlayerList().Count == 2, 10, "not matched with the other racer");
            Assert.Equal(2, me.Star);

            // The other racer: into the scene, a start, and each question in a lane that is not its own.
            Task otherRace = Task.Run(() =>
            {
                other.Game(CLIENT.GAME_MSG_ID.NotifyEnterScene);
                other.SendGame(CLIENT.GAME_MSG_ID.ReqSceneLoadingFinish, null);
                RACE.RaceInfo info = RACE.RaceInfo.Parser.ParseFrom(other.Game(CLIENT.GAME_MSG_ID.NotifyRaceInitInfo));
                other.Game(CLIENT.GAME_MSG_ID.NotifyRaceCd);
                other.SendGame(CLIENT.GAME_MSG_ID.ReqRaceChoseSpeed, new RACE.ChoseGap { Range = 4 });
                other.SendGame(CLIENT.GAME_MSG_ID.ReqRaceChangeRoad, new RACE.ChangeRoad { Road = (GameServer.RightLane(info.Path[0], 0, 0) + 1) % 4 });
                for (int passed = 1; passed < info.Path.Count * GameServer.QuestionsPerRound;)
                {
                    RACE.NotifyRaceCollide collide = RACE.NotifyRaceCollide.Parser.ParseFrom(other.Game(CLIENT.GAME_MSG_ID.NotifyRaceCollide));
                    if (collide.Pid != 0) continue;
                    RACE.RacePath path = info.Path[passed / GameServer.QuestionsPerRound];
                    other.SendGame(CLIENT.GAME_MSG_ID.ReqRaceChangeRoad, new RACE.ChangeRoad { Road = (GameServer.RightLane(path, passed % GameServer.QuestionsPerRound, 0) + 1) % 4 });
                    passed++;
                }
                other.Game(CLIENT.GAME_MSG_ID.NotifyRaceSettle);
                other.SendGame(CLIENT.GAME_MSG_ID.ReqExitFb, null);
            });

            // The player: a start as soon as the button shows; at each question's front the panel shows the
            // player's creature and the four lanes' pictures, then the player takes a lane: a wrong one at the
            // first question (the red glow), its creature's at the others (the green glow). Past the end of
            // the first round the label reads 2/2, at the end of the second the finish shows.
            Run(() => OceanWorld.Find(Normal + "RacePanel(Clone)/Start/race_chongci") != null, 60, "no race start");
            Click(Normal + "RacePanel(Clone)/Start/race_chongci");
            int mine = 0, shown = 0;
            Action<Core.Network.MessagePackage> onCollide = mp =>
            {
                if (RACE.NotifyRaceCollide.Parser.ParseFrom(mp.body).Pid == RaceMgr.GetInstance().mainRoleIndex) mine++;
            };
            Action<int> onShow = show => shown += show == 0 ? 1 : 0;
            EventDispatcher.AddEventListener(((ushort)CLIENT.GAME_MSG_ID.NotifyRaceCollide).ToString(), onCollide);
            EventDispatcher.AddEventListener("ShowQuestion", onShow);
            try
            {
                Run(() => Proxy<proxy.RaceProxy>().raceInfo.Step == (int)RACE.RACE_STATE.Run, 10, "the race did not start");
                RACE.RaceInfo info = RaceMgr.GetInstance().raceInfo;
                int role = RaceMgr.GetInstance().mainRoleIndex;
                Transform panel = OceanWorld.Find(Normal + "RacePanel(Clone)/Normal").transform;
                for (int q = 0; q < info.Path.Count * GameServer.QuestionsPerRound; q++)
                {
                    Run(() => shown > q, 30, "question " + q + " was not shown");
                    int fish = RaceMgr.GetInstance().GetAnswerId(q / GameServer.QuestionsPerRound, q % GameServer.QuestionsPerRound, role);
                    Assert.Equal(ExcelParser.DataMgrBase<OceanCreatureDes_enMgr>.instance.GetDataById(fish).Name + "\n" + ExcelParser.DataMgrBase<OceanCreatureDes_zh_CNMgr>.instance.GetDataById(fish).Name, panel.Find("fishNamebg/fishName").GetComponent<Text>().text);
                    for (int i = 0; i < 4; i++) Assert.Same(RaceMgr.GetInstance().GetCurrentBubbleList()[i].spriteRenderer.sprite, panel.Find("tips").GetChild(i + 4).GetComponent<Image>().sprite);
                    Assert.Equal(q < GameServer.QuestionsPerRound ? "1/2" : "2/2", panel.Find("rankLabel/text").GetComponent<Text>().text);
                    int lane = GameServer.RightLane(info.Path[q / GameServer.QuestionsPerRound], q % GameServer.QuestionsPerRound, role);
                    int at = RaceMgr.GetInstance().GetPlayerController().mainRole.playerPos;
                    if (q == 0) lane = at != lane ? at : at ^ 1; // a wrong lane: the one it is in, or a neighbour
                    Stopwatch watch = Stopwatch.StartNew();
                    while (mine <= q)
                    {
                        Assert.True(watch.Elapsed.TotalSeconds < 20, "the player did not pass question " + q);
                        at = RaceMgr.GetInstance().GetPlayerController().mainRole.playerPos;
                        if (at != lane) Swipe(lane > at);
                        else m_game.Player.RunFor(0.1f);
                    }
                    Assert.True(panel.Find(q == 0 ? "fishNamebg/race_redglow" : "fishNamebg/race_greenglow").gameObject.activeInHierarchy, "no glow after question " + q);
                }
                Run(() => OceanWorld.Find(Normal + "RacePanel(Clone)/race_finish") != null, 30, "no finish");
            }
            finally
            {
                EventDispatcher.RemoveEventListener(((ushort)CLIENT.GAME_MSG_ID.NotifyRaceCollide).ToString(), onCollide);
                EventDispatcher.RemoveEventListener("ShowQuestion", onShow);
            }
            Run(() => otherRace.IsCompleted, 60, "the other racer did not finish");
            otherRace.Wait();

            // The result: the player ahead of the other racer, each with its stars.
            Run(() => OceanWorld.Find(Normal + "RacePanel(Clone)/Result/Award") != null, 30, "no result");
            RACE.RaceSettle settle = Proxy<proxy.RaceProxy>().raceSettle;
            List<int> order = new List<int>();
            foreach (RACE.RaceSettleData data in settle.Data) order.Add(data.Pid);
            int myPlace = order.IndexOf(RaceMgr.GetInstance().mainRoleIndex), otherPlace = order.IndexOf(0);
            Assert.True(myPlace < otherPlace, "the player finished behind the other racer");
            string award = Normal + "RacePanel(Clone)/Result/Award/No";
            Assert.Equal(me.Surface.Name, GameObject.Find(award + (myPlace + 1)).transform.GetChild(0).GetComponent<Text>().text);
            Assert.Equal("Reef Runner", GameObject.Find(award + (otherPlace + 1)).transform.GetChild(0).GetComponent<Text>().text);
            Assert.Equal(2 + 4 - myPlace, me.Star);
            Assert.Equal(2 + 4 - otherPlace, other.Role.Star);
            Assert.Equal(1, me.Races);
            Assert.Equal(me.Star, Proxy<proxy.RoleDataProxy>().CurRoleData().star);

            // Back: the score board, then the ocean.
            Click(Normal + "RacePanel(Clone)/Result/back_btn");
            Run(() => OceanWorld.Find(Normal + "RacePanel(Clone)/Result/Score") != null, 5, "no score board");
            Click(Normal + "RacePanel(Clone)/Result/back_btn");
            Run(() => OceanWorld.Find(Normal + "OceanPanel(Clone)") != null && CustomScenesManager.GetInstance().CurGameScene == GameSceneType.Ocean001, 60, "not back in the ocean");
        }

        public void WithoutTheStarsToPayTheJoinShowsTheServersErrorAndTheDoorCanBeLeft()
        {
            StandInRole me = MyRole();
            me.Star = 0;
            EnterTheDoor();
            Click(Normal + "JoinRacePanel(Clone)/Map/start_btn");
            string notice = ErrorMsgParse.GetContent(CommonServer.ErrNoStars);
            Run(() => Array.Exists(new[] { "PopupRoot", "TopRoot", "NormalRoot" }, root => OceanWorld.Find("UICanvas(Clone)/Root/" + root + "/NoticePanel(Clone)/Content/Text")?.GetComponent<Text>().text == notice), 10, "no notice of the missing stars");
            Assert.False(JoinRacePanel.isSend);
            Assert.Null(me.Match);
            Assert.Equal(0, me.Star);
            Assert.NotNull(OceanWorld.Find(Normal + "JoinRacePanel(Clone)/Map/start_btn"));

            Click(Normal + "JoinRacePanel(Clone)/Map/back_btn");
            Run(() => OceanWorld.Find(Normal + "OceanPanel(Clone)") != null && OceanWorld.Find(Normal + "JoinRacePanel(Clone)") == null, 10, "not back in the ocean");
        }

        /// <summary>The creature of a question's card (DeepseaQuestions Creature1..4).</summary>
        static int Creature(int question, int card)
        {
            ExcelParser.DeepseaQuestionsBean bean = DeepseaQuestionsMgr.instance.GetDataById(question);
            return (int)bean.GetType().GetProperty("Creature" + (card + 1)).GetValue(bean, null);
        }

        public void DeepSeaBossFromTheDoorCountsAWrongAndARightAnswerInItsResult()
        {
            GoTo(GameSceneType.Ocean003);
            MyRole().Star = 1;
            EnterTheDoor();
            Click(Normal + "JoinRacePanel(Clone)/Map/start_btn");
            Run(() => CustomScenesManager.GetInstance().CurGameScene == GameSceneType.DeepSeaBoss && OceanWorld.Find(Normal + "DeepSeaBossPanel(Clone)") != null, 60, "no boss");
            Assert.Equal(0, MyRole().Star);

            // The first question answered wrong, the second right, the rest left to the time.
            string panel = Normal + "DeepSeaBossPanel(Clone)/";
            proxy.DeepSeaBossProxy boss = Proxy<proxy.DeepSeaBossProxy>();
            Run(() => boss.gameStatus == 0 || boss.gameStatus == 1, 30, "the fight did not begin");
            int seat = boss.questionInfo.Player.IndexOf(boss.questionInfo.Player.First(p => p.Player.RoleId == MyRole().Surface.RoleId));
            int shown = 0;
            bool ended = false;
            Action onQuestion = () => shown++;
            Action onEnd = () => ended = true;
            EventDispatcher.AddEventListener(proxy.DeepSeaBossEventsType.ShowBossQuestion, onQuestion);
            EventDispatcher.AddEventListener(proxy.DeepSeaBossEventsType.GameEnd, onEnd);
            try
            {
                for (int asked = 1; asked <= 2; asked++)
                {
                    int n = asked;
                    Run(() => shown == n && OceanWorld.Find(panel + "Normal/qipao/Card1/Creature") != null, 60, "no question " + asked);
                    int card = Enumerable.Range(0, 4).First(c => (Creature(boss.question.Question, c) == boss.question.Answer) == (n == 2));
                    Click(panel + "Normal/qipao/Card" + (card + 1));
                    Run(() => boss.answerList[seat] != null, 10, "the answer was not taken");
                    Assert.Equal(n == 2, boss.answerList[seat].Right);
                }
                Run(() => ended, 90, "no result");
            }
            finally
            {
                EventDispatcher.RemoveEventListener(proxy.DeepSeaBossEventsType.ShowBossQuestion, onQuestion);
                EventDispatcher.RemoveEventListener(proxy.DeepSeaBossEventsType.GameEnd, onEnd);
            }
            Run(() => OceanWorld.Find(panel + "Result/back_btn") != null, 10, "no way back");
            QUESTION.SettleData mine = boss.settle.Data.First(d => d.Id == seat);
            // A question left to the time counts as a wrong answer too.
            Assert.Equal(1, mine.Right);
            Assert.Equal(shown - 1, mine.Wrong);
            Text points = GameObject.Find(panel + "Result/Score/Content/Row" + (seat + 1) + "/right_mask/move/up").GetComponent<Text>();
            Text wrong = GameObject.Find(panel + "Result/Score/Content/Row" + (seat + 1) + "/wrong_mask/move/up").GetComponent<Text>();
            Run(() => points.text == mine.Score.ToString() && wrong.text == mine.Wrong.ToString(), 20, "the result does not show the player's points and wrong answers");

            Click(panel + "Result/back_btn");
            Run(() => CustomScenesManager.GetInstance().CurGameScene == GameSceneType.Ocean003 && OceanWorld.Find(Normal + "OceanPanel(Clone)") != null && OceanWorld.InOcean(), 60, "not back in the ocean");
        }

        public void OceanLandBattleFromTheDoorCountsAWrongAndARightAnswerInItsSettlement()
        {
            GoTo(GameSceneType.Ocean004);
            MyRole().Star = 1;
            EnterTheDoor();
            Click(Normal + "JoinRacePanel(Clone)/Map/start_btn");
            string battle = Normal + "OceanLandBattlePanel(Clone)/";
            Run(() => CustomScenesManager.GetInstance().CurGameScene == GameSceneType.OceanLandBoss && OceanWorld.Find(battle + "CirclePanel") != null, 60, "no battle");
            Assert.NotNull(OceanLand.OceanLandBehaviour.SceneObjMgr);
            // The boss's death effect plays from its prefab.
            EventDispatcher.TriggerEvent(TriggerMsg.CreatBossDieParticleGo);
            Assert.NotNull(OceanWorld.Find("hd_boss_die(Clone)"));

            // The first question answered wrong, the second right, each by its bubble (named after
            // its creature) and shown in its effect; the rest left to the time.
            proxy.OceanLandProxy land = Proxy<proxy.OceanLandProxy>();
            string settlement = "UICanvas(Clone)/Root/TopRoot/OceanLandSettlementPanel(Clone)/";
            int shown = 0;
            Action onQuestion = () => shown++;
            EventDispatcher.AddEventListener(TriggerMsg.InitCircleItem, onQuestion);
            try
            {
                for (int asked = 1; asked <= 2; asked++)
                {
                    int n = asked;
                    bool right = n == 2;
                    Transform bubbles = GameObject.Find(battle + "CirclePanel").transform;
                    Run(() => shown == n && Enumerable.Range(0, 4).All(i => bubbles.GetChild(i).GetComponent<Button>().interactable), 60, "no question " + asked);
                    string bubble = Enumerable.Range(0, 4).Select(i => bubbles.GetChild(i).name).First(name => (name == land.GetCurAnswer().ToString()) == right);
                    Click(battle + "CirclePanel/" + bubble);
                    Run(() => OceanWorld.Find(battle + (right ? "RightEffect" : "WrongEffect")) != null, 10, "no effect of answer " + asked);
                }
                Run(() => OceanWorld.Find(settlement + "BackBtn") != null, 90, "no settlement");
            }
            finally
            {
                EventDispatcher.RemoveEventListener(TriggerMsg.InitCircleItem, onQuestion);
            }
            Assert.Null(OceanWorld.Find(Normal + "OceanLandBattlePanel(Clone)"));
            // A question left to the time counts as a wrong answer too.
            QUESTION.SettleData mine = land.GetSettlementData().Data.First(d => { land.GetQuestionPlayer(d.Id + 1, out bool isMine); return isMine; });
            Assert.Equal(1, mine.Right);
            Assert.Equal(shown - 1, mine.Wrong);
            string card = settlement + "Content/Card" + (mine.Id + 1) + "/";
            Assert.Equal(MyRole().Surface.Name, GameObject.Find(card + "NameTex").GetComponent<Text>().text);
            Text points = GameObject.Find(card + "right_mask/move/up").GetComponent<Text>();
            Text wrong = GameObject.Find(card + "wrong_mask/move/up").GetComponent<Text>();
            Run(() => points.text == mine.Score.ToString() && wrong.text == mine.Wrong.ToString(), 20, "the card does not show the player's points and wrong answers");

            Click(settlement + "BackBtn");
            Run(() => CustomScenesManager.GetInstance().CurGameScene == GameSceneType.Ocean004 && OceanWorld.Find(Normal + "OceanPanel(Clone)") != null && OceanWorld.InOcean(), 60, "not back in the ocean");
        }
    }
}
