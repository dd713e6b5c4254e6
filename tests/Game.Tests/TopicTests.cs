using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Account;
using Core;
using proxy;
using ServerStandIn;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A topic's lessons the way the game runs them: a guest role logged in to the server
    /// stand-in, the topic entered through PracticeMainProxy (as the topic list does past the
    /// purchase check), its panels opened by the game's UIManager from blank bundles.
    /// </summary>
    public class TopicTests : IDisposable
    {
        static readonly string DataConfig = Path.Combine(FindRepo(), "StreamingAssets/OceanGame/CopyFiles/DataConfig") + "/";
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "topics-" + Guid.NewGuid().ToString("N")) + "/";
        readonly StandInServer m_server;
        readonly List<IDataMgrBase> m_tables = new List<IDataMgrBase>
        {
            TopicMgr.instance, TopiceName_zh_CNMgr.instance, TopiceName_enMgr.instance, EnglishtopicMgr.instance,
            AudioFilesMgr.instance, Questions_cnMgr.instance, Reward_NewMgr.instance, ParentCenterMgr.instance, ChannelResMgr.instance,
        };

        public TopicTests()
        {
            PlayerLoop.Reset();
            Directory.CreateDirectory(m_dir);
            _ = AppConst.streamingAssetsPath;
            Application.streamingAssetsPath = Path.Combine(FindRepo(), "StreamingAssets");
            Application.persistentDataPath = m_dir;
            ResourceLoader.ResourceManagerNew.GetInstance().CreateAgent();
            foreach (var table in m_tables)
                table.LoadDataFile(DataConfig, null);

            m_server = new StandInServer(new StandInOptions { HttpPort = 0, RoutePort = 0, CommonPort = 0, GamePort = 0, WwwRoot = m_dir });
            m_server.Start();
            AppConst.RouteServerIP = "127.0.0.1";
            AppConst.RouteServerPort = m_server.Route.Port;
            AppConst.videoURL = "http://127.0.0.1:" + m_server.Http.Port + "/video/sdk/playe.php?vid=";
            // The scene's Main without its start-up: it runs the frame work, the coroutines and the
            // pause messages.
            TSingletonM<Main>.m_instance = new GameObject("Main").AddComponent<Main>();
            TSingletonM<Main>.m_instance.StopAllCoroutines();
            TSingletonM<Main>.m_instance.CurGameState = GameState.Login;
            TSingletonM<CustomScenesManager>.GetInstance().CurGameScene = GameSceneType.Main;
            TSingleton<ProxyManager>.GetInstance().InitProxy();
            BuildUI();

            Proxy<LoginProxy>().IsGuest(true);
            Proxy<LoginProxy>().LoginRequest(ACCOUNT_TYPE.NoUse);
            // In the game once the scene server has the role: it tells the role's purchases.
            RunUntil(() => Proxy<PurchaseProxy>().CurVipType != VipType.NothingType);
        }

        public void Dispose()
        {
            PlayerLoop.Reset();
            DataSetMgr.Release();
            m_server.Stop();
            Directory.Delete(m_dir, true);
        }

        static T Proxy<T>() where T : ProxyBase => TSingleton<ProxyManager>.GetInstance().GetProxyByType<T>();

        static string FindRepo()
        {
            var dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Game.csproj")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        static void RunUntil(Func<bool> done, int seconds = 20)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(seconds), "timed out");
                PlayerLoop.RunFrame();
                Thread.Sleep(10);
            }
        }

        /// <summary>The UI the way Main builds it: the canvas with its UIManager, which opens the panels the game asks for.</summary>
        static void BuildUI()
        {
            ResourceLoader.ResourceManagerNew.GetInstance().LoadGameObjectAsync("UICanvas.prefab", "maps_tropic01_ui_uicanvas", go => go.AddComponent<UIManager>());
            new GameObject().AddComponent<SdkChanelUnityManager>();
            RunUntil(() => TSingletonM<UIManager>.m_instance != null);
        }

        /// <summary>The shown panel of that name under a layer (looked up without making it, as Find would on a blank canvas).</summary>
        static GameObject Panel(Transform root, string name)
        {
            for (int i = 0; i < root.childCount; i++)
                if (root.GetChild(i).name == name + "(Clone)" && root.GetChild(i).gameObject.activeInHierarchy)
                    return root.GetChild(i).gameObject;
            return null;
        }

        /// <summary>
        /// Topic 101 entered from the topic list: the video plays on the device's player and,
        /// once it has run its length, the game is back, the loading panel goes, step 0 reaches
        /// the server and the quiz comes next.
        /// </summary>
        [Fact]
        public void TopicVideoEndsByItselfAndItsStepIsSent()
        {
            Proxy<PracticeMainProxy>().EnterPractice(101);
            RunUntil(() => Panel(TSingletonM<UIManager>.m_instance.NormalRoot, "TopicMainPanel") != null);
            GameObject topic = Panel(TSingletonM<UIManager>.m_instance.NormalRoot, "TopicMainPanel");

            RunUntil(() => Panel(TSingletonM<UIManager>.m_instance.TopRoot, "QuestionPartPanel") != null);
            RunUntil(() => Proxy<PracticeMainProxy>().GetPracticeData(101).isFinishVideo);
            Assert.False(topic.transform.Find("LoadingPanel").gameObject.activeSelf);
        }

        /// <summary>
        /// The topic's quiz with one wrong answer: the server settles the quiz (game 0) with 2
        /// stars, where a quiz without a miss gives 3.
        /// </summary>
        [Fact]
        public void QuizWithOneWrongAnswerSettlesFewerStars()
        {
            Proxy<PracticeMainProxy>().EnterPractice(101);
            RunUntil(() => Panel(TSingletonM<UIManager>.m_instance.TopRoot, "QuestionPartPanel") != null);
            GameObject quiz = Panel(TSingletonM<UIManager>.m_instance.TopRoot, "QuestionPartPanel");
            Questions_cnBean question = Questions_cnMgr.instance.GetDataById(101);

            Answer(quiz, question.Q1_PlanB);
            Answer(quiz, question.Q1_PlanA);
            RunUntil(() => quiz.transform.Find("QuestionContainer/QuestionText").GetComponent<Text>().text == question.Question2);
            Answer(quiz, question.Q2_PlanA);

            StandInRole role = m_server.World.FindAccount((int)ACCOUNT_TYPE.Temp, Proxy<RoleDataProxy>().TempAccount).Roles[0];
            RunUntil(() => role.TopicStars.ContainsKey("101/0"));
            Assert.Equal(2u, role.TopicStars["101/0"]);
            Assert.Equal(2, role.Star);
        }

        /// <summary>Presses the answer showing that text, once the buttons take a press again.</summary>
        static void Answer(GameObject quiz, string text)
        {
            Transform answer = null;
            RunUntil(() =>
            {
                foreach (string side in new[] { "LeftContainer", "RightContainer" })
                {
                    Transform container = quiz.transform.Find("AnswerContainer/" + side);
                    if (container.Find("AnswerText").GetComponent<Text>().text.EndsWith(text) && container.Find("ChooseBtn").GetComponent<Button>().enabled)
                        answer = container.Find("ChooseBtn");
                }
                return answer != null;
            });
            ExecuteEvents.Execute(answer.gameObject, new PointerEventData(null), ExecuteEvents.pointerClickHandler);
        }
    }
}
