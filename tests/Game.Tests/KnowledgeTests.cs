using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Core;
using proxy;
using OceanPlayer;
using ServerStandIn;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.GameWork;

namespace Game.Tests
{
    /// <summary>
    /// Knowledge bottles, daily tasks and practice step saves through KnowledgeProxy, TaskProxy and
    /// PracticeMainProxy, logged in as a guest against the server stand-in started in-process.
    /// </summary>
    public class KnowledgeTests : IDisposable
    {
        /// <summary>
        /// Shared by every test in the class; it ends in a slash, the same form LessonTests hands
        /// to DataSetMgr.prePath.
        /// </summary>
        static readonly string DataConfig = Path.Combine(Player.FindRepoRoot(), "StreamingAssets/OceanGame/CopyFiles/DataConfig") + "/";
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder and no role
        /// file is seen by a later test.
        /// </summary>
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "knowledge-" + Guid.NewGuid().ToString("N"));
        readonly StandInServer m_server;
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the path before the
        /// constructor changes it; Dispose puts it back.
        /// </summary>
        readonly string m_streamingAssets = Application.streamingAssetsPath;
        readonly List<PanelType> m_shown = new List<PanelType>();
        /// <summary>
        /// Kept as a field so Dispose removes this very delegate; a second, equal lambda would not
        /// match the registered listener.
        /// </summary>
        readonly Action<PanelType, UIData> m_onShow;

        public KnowledgeTests()
        {
            Directory.CreateDirectory(m_dir);
            // The guest's saved files land here, which is what lets a second LogIn pick up the
            // same account.
            Application.persistentDataPath = m_dir;
            Application.streamingAssetsPath = Path.Combine(Player.FindRepoRoot(), "StreamingAssets");
            Knowledge_CNMgr.instance.LoadDataFile(DataConfig, null);
            ParentCenterMgr.instance.LoadDataFile(DataConfig, null);
            GlobalconfigMgr.instance.LoadDataFile(DataConfig, null);
            TopicRewardMgr.instance.LoadDataFile(DataConfig, null);
            // Port 0 lets the server take free ports; the route port it got is read back from
            // m_server.Route.Port below.
            m_server = new StandInServer(new StandInOptions { HttpPort = 0, RoutePort = 0, CommonPort = 0, GamePort = 0, WwwRoot = m_dir });
            m_server.Start();
            AppConst.RouteServerIP = "127.0.0.1";
            AppConst.RouteServerPort = m_server.Route.Port;
            // False makes the game talk to the server; one test sets it to true around a single
            // step to finish it offline.
            AppConst.ConsoleGameMode = false;
            // Main is made once per process and then reused; it is made inactive before
            // AddComponent, so its own start-up does not run.
            if (TSingletonM<Main>.m_instance == null)
            {
                GameObject go = new GameObject("Main");
                go.SetActive(false);
                TSingletonM<Main>.m_instance = go.AddComponent<Main>();
            }
            // Set on every construction, since an earlier test may have moved the game to another
            // state.
            TSingletonM<Main>.m_instance.CurGameState = GameState.Login;
            m_onShow = (type, data) => m_shown.Add(type);
            EventDispatcher.AddEventListener<PanelType, UIData>(UIEventsType.ShowUIPanel, m_onShow);
        }

        public void Dispose()
        {
            TSingleton<ProxyManager>.GetInstance().OnDestory();
            EventDispatcher.RemoveEventListener<PanelType, UIData>(UIEventsType.ShowUIPanel, m_onShow);
            Knowledge_CNMgr.instance.Release();
            ParentCenterMgr.instance.Release();
            GlobalconfigMgr.instance.Release();
            TopicRewardMgr.instance.Release();
            // TaskMgr is not loaded by the constructor but gets filled during the task test, so it
            // is released as well.
            TaskMgr.instance.Release();
            Application.streamingAssetsPath = m_streamingAssets;
            m_server.Stop();
            // Deleted only after the server stops, because the server's WwwRoot is this same
            // folder.
            Directory.Delete(m_dir, true);
        }

        /// <summary>Starts the game's proxies from the saved file and logs the guest into the game server.</summary>
        StandInRole LogIn()
        {
            // Calling this again within a test rebuilds the proxies, which read the role back from
            // the temp folder.
            TSingleton<ProxyManager>.GetInstance().InitProxy();
            Proxy<LoginProxy>().IsGuest(true);
            Proxy<LoginProxy>().LoginRequest(Proxy<RoleDataProxy>().AccountType);
            Assert.True(Pump(() => Proxy<GameProxy>().IsFinishSave), "the game server login did not finish");
            // The server-side role of the guest account, used by the tests to check what the
            // server actually stored.
            return m_server.World.FindAccount((int)Account.ACCOUNT_TYPE.Temp, Proxy<RoleDataProxy>().TempAccount).Roles[0];
        }

        [Fact]
        public void ReadBottleGivesItsStarsOnceAndIsCompleteAtTheNextLogin()
        {
            StandInRole role = LogIn();
            RoleData data = Proxy<RoleDataProxy>().CurRoleData();
            KnowledgeProxy knowledge = Proxy<KnowledgeProxy>();
            var rewards = new List<int>();
            Action<int, int, int> onReward = (type, id, star) => rewards.Add(type);
            EventDispatcher.AddEventListener(KnowledgeProxy.MsgRewardStarTweenOver, onReward);
            try
            {
                // Bottle 1 is saved for the first time: the reward panel must open and the
                // client's stars rise by GameServer.BottleStars.
                knowledge.OnSaveBottleRequest(1);
                Assert.True(Pump(() => m_shown.Contains(PanelType.RewardPanel) && data.star == GameServer.BottleStars));
                Assert.Equal(GameServer.BottleStars, knowledge.GetRewardStarTweenData.endNum);

                // The same card again: no stars, the card closes straight away.
                knowledge.OnSaveBottleRequest(1);
                // The second save of the same bottle raises the star-tween event at once, with
                // AwardNone as its type.
                Assert.True(Pump(() => rewards.Count == 1));
                Assert.Equal(GameServer.AwardNone, rewards[0]);
            }
            finally
            {
                EventDispatcher.RemoveEventListener(KnowledgeProxy.MsgRewardStarTweenOver, onReward);
            }
            // The server's record: the bottle is listed once and the stars were given once, not
            // twice.
            Assert.Equal(new List<int> { 1 }, role.Bottles);
            Assert.Equal(GameServer.BottleStars, role.Star);
            Assert.Equal(2, role.BottleProgress[1]);

            // A fresh session: the knowledge list and the completed state now come from the
            // server's answer, not from this process.
            LogIn();
            Assert.Equal(new List<int> { 1 }, Proxy<RoleDataProxy>().CurRoleData().knowledgeList);
            Assert.True(Proxy<KnowledgeProxy>().IsKnowledgeComplete(1));
            Assert.Equal(1, Proxy<KnowledgeProxy>().MaxDailyTime);
        }

        /// <summary>
        /// The book finds a paper's region from the first papers of the four regions, so each
        /// region needs topics and words; a word card gets its click when it is first shown.
        /// </summary>
        [Fact]
        public void KnowledgeBookOpensOnEachRegionsPageAndALockedWordTellsSo()
        {
            // These tables are needed only by the book, so this test loads them itself and
            // releases them in finally.
            IDataMgrBase[] tables = { TopicMgr.instance, WordMgr.instance, MapMgr.instance, TopiceName_zh_CNMgr.instance, AudioFilesMgr.instance, Msg_zh_CNMgr.instance, OceanCreatureMgr.instance };
            foreach (IDataMgrBase table in tables)
            {
                table.LoadDataFile(DataConfig, null);
            }
            GameObject go = null;
            try
            {
                LogIn();
                // The load agent, as Main makes it at its start.
                TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance().CreateAgent();

                var panel = new KnowledgeSystemPanel();
                // The bundle file is left empty; the panel's layout comes from LoadAsset by the
                // panel's AssetName.
                File.WriteAllText(Path.Combine(m_dir, panel.AssetBundleName), string.Empty);
                AssetBundle bundle = AssetBundle.LoadFromFile(Path.Combine(m_dir, panel.AssetBundleName));
                go = UnityEngine.Object.Instantiate(bundle.LoadAsset<GameObject>(panel.AssetName));
                bundle.Unload(false);
                panel.Init(go);
                panel.Show(new UIData(), null);

                // Map ids run 10001 to 10004 for regions 0 to 3, so clicking region 2's button
                // must show the title of map 10003.
                for (int region = 0; region < 4; region++)
                {
                    ExecuteEvents.Execute(go.transform.Find("Rect/content/mapbtns").GetChild(region).gameObject, new PointerEventData(null), ExecuteEvents.pointerClickHandler);
                    Assert.Equal(LocalizationConfig.GetInstance().GetStringByName(MapMgr.instance.GetDataById(10001 + region).MsgID), go.transform.Find("Rect/content/title").GetComponent<Text>().text);
                }
                // The second button of Rect/btns switches the book to its word view.
                ExecuteEvents.Execute(go.transform.Find("Rect/btns").GetChild(1).gameObject, new PointerEventData(null), ExecuteEvents.pointerClickHandler);
                // A word whose topic's word game is not done yet is locked: it tells so.
                Transform locked = go.transform.Find("Rect/word/words/content").GetChild(0).Find("Page1").GetChild(0).Find("words").GetChild(0);
                // Cleared so the assert below sees only the panels opened by the locked word's
                // click.
                m_shown.Clear();
                ExecuteEvents.Execute(locked.gameObject, new PointerEventData(null), ExecuteEvents.pointerClickHandler);
                Assert.Equal(new[] { PanelType.NoticePanel }, m_shown);
                // The second region tab: its third page's first word is table word 20101, and the
                // title is map 10002's name.
                ExecuteEvents.Execute(go.transform.Find("Rect/word/wordbtns").GetChild(1).gameObject, new PointerEventData(null), ExecuteEvents.pointerClickHandler);
                Transform word = go.transform.Find("Rect/word/words/content").GetChild(0).Find("Page3").GetChild(0).Find("words").GetChild(0);
                Assert.Equal(WordMgr.instance.GetDataById(20101).WordText, word.GetChild(1).GetComponent<Text>().text);
                Assert.Equal(LocalizationConfig.GetInstance().GetStringByName(MapMgr.instance.GetDataById(10002).MsgID), go.transform.Find("Rect/word/title").GetComponent<Text>().text);
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(go);
                TopicMgr.instance.Release();
                WordMgr.instance.Release();
                MapMgr.instance.Release();
                TopiceName_zh_CNMgr.instance.Release();
                AudioFilesMgr.instance.Release();
                Msg_zh_CNMgr.instance.Release();
                OceanCreatureMgr.instance.Release();
            }
        }

        /// <summary>A saved guide step leaves nothing to sync and comes back from the server at the next login.</summary>
        [Fact]
        public void GuideStepIsKeptForTheNextLogin()
        {
            StandInRole role = LogIn();
            RoleData data = Proxy<RoleDataProxy>().CurRoleData();
            Proxy<GuideContentProxy>().NewGuideStepRequest((int)GuideEventType.GUIDE_MOVE_FORWARD);
            // The client's list of unsynced guide steps empties once the server has answered the
            // step.
            Assert.True(Pump(() => data.guideStepList.Count == 0), "the step was not answered");
            Assert.Contains((int)GuideEventType.GUIDE_MOVE_FORWARD, role.GuideSteps);

            LogIn();
            data = Proxy<RoleDataProxy>().CurRoleData();
            // After the new login the step is marked Over from the server's list, with nothing
            // left to resend.
            Assert.True(Pump(() => data.guideEventDic.TryGetValue(GuideEventType.GUIDE_MOVE_FORWARD, out GuideEventState state) && state == GuideEventState.Over));
            Assert.Empty(data.guideStepList);
        }

        /// <summary>Finishes the first handbook step of topic 101, as a task item opens it.</summary>
        static void FinishHandbookStep()
        {
            Proxy<PracticeMainProxy>().CurID = 101;
            Proxy<PracticeMainProxy>().SetPracticeState(PracticeStep.Handbook_1);
            Proxy<PracticeMainProxy>().FinishPracticGetAward(10f);
        }

        /// <summary>The saves PracticeMainProxy keeps until the server answers them.</summary>
        static IDictionary UnansweredSaves()
        {
            // Read by reflection, so renaming m_messageBuffer breaks these tests only when they
            // run, not when they build.
            return (IDictionary)typeof(PracticeMainProxy).GetField("m_messageBuffer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Proxy<PracticeMainProxy>());
        }

        [Fact]
        public void PracticeStepIsSavedAndItsAnswerLeavesNoneWaiting()
        {
            StandInRole role = LogIn();
            FinishHandbookStep();
            Assert.True(Pump(() => UnansweredSaves().Count == 0), "the save was not answered");
            // Server keys are "topic/step", so "101/1" is topic 101's step 1, the handbook step
            // just finished.
            Assert.Equal(3u, role.TopicSteps["101/1"]);
        }

        /// <summary>A step finished offline is kept in the role's file and saved at the next login.</summary>
        [Fact]
        public void PracticeStepFinishedOfflineIsSavedAtTheNextLogin()
        {
            LogIn();
            // Offline only around the finish, so the step stays in topicList; reset before the
            // next LogIn so that login reaches the server.
            AppConst.ConsoleGameMode = true;
            FinishHandbookStep();
            AppConst.ConsoleGameMode = false;
            Assert.Single(Proxy<RoleDataProxy>().CurRoleData().topicList);

            StandInRole role = LogIn();
            // The second login sends the kept step and clears the client's list once the server
            // has it.
            Assert.Empty(Proxy<RoleDataProxy>().CurRoleData().topicList);
            Assert.Equal(3u, role.TopicSteps["101/1"]);
        }

        [Fact]
        public void PracticeStepFinishedWithoutTheGameConnectionIsSavedAfterTheReconnect()
        {
            StandInRole role = LogIn();
            // With the game heartbeat removed, the step is finished while the game link counts as
            // down; the save waits in the buffer until the reconnect sends it again.
            Proxy<NetworkProxy>().RemoveGameNetHeartBeat();
            FinishHandbookStep();
            Proxy<NetworkProxy>().OnReconnectGameServerRequest();
            Assert.True(Pump(() => UnansweredSaves().Count == 0), "the save was not sent again");
            Assert.Equal(3u, role.TopicSteps["101/1"]);
        }

        [Fact]
        public void FinishedTaskRewardRaisesTheStarsOnce()
        {
            StandInRole role = LogIn();
            RoleData data = Proxy<RoleDataProxy>().CurRoleData();
            TaskProxy tasks = Proxy<TaskProxy>();
            int rewarded = 0;
            Action<int> onReward = id => rewarded = id;
            EventDispatcher.AddEventListener(TaskEventType.TaskReward, onReward);
            try
            {
                Proxy<GameProxy>().OnRequestLoginGameScene(10001);
                // The count must also be above zero, since both sides are zero before the task
                // table has been filled.
                Assert.True(Pump(() => tasks.GetTaskGroupNum() == TaskMgr.instance.idDataDic.Count && tasks.GetTaskGroupNum() > 0));
                Assert.Equal(TaskState.Underway, tasks.TaskStateDic1[2]);

                // Not done yet: no reward.
                tasks.ReqGetEveryDayReward(2);
                Proxy<KnowledgeProxy>().OnSaveBottleRequest(1);
                Assert.True(Pump(() => tasks.TaskStateDic1[2] == TaskState.Complete));
                Assert.Equal(0, rewarded);
                Assert.Equal(GameServer.BottleStars, data.star);

                tasks.ReqGetEveryDayReward(2);
                Assert.True(Pump(() => rewarded == 2));
                Assert.Equal(TaskState.ReceivedAward, tasks.TaskStateDic1[2]);
                // Both rewards add up, e.g. the bottle's BottleStars plus task 2's RewardNum from
                // the table.
                Assert.Equal(GameServer.BottleStars + TaskMgr.instance.GetDataById(2).RewardNum, data.star);

                rewarded = 0;
                tasks.ReqGetEveryDayReward(2);
                // A predicate that is never true pumps for the full second, giving a third reward
                // the time to arrive if the server were to give one.
                Pump(() => false, 1);
                Assert.Equal(0, rewarded);
            }
            finally
            {
                EventDispatcher.RemoveEventListener(TaskEventType.TaskReward, onReward);
            }
            // The server's role must hold the same total and mark task 2 as rewarded.
            Assert.Equal(GameServer.BottleStars + TaskMgr.instance.GetDataById(2).RewardNum, role.Star);
            Assert.Equal(GameServer.TaskRewarded, role.Tasks.Find(t => t.TaskId == 2).State);
        }
    }
}
