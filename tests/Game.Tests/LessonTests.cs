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
using static Game.Tests.GameWork;

namespace Game.Tests
{
    /// <summary>
    /// Topic lessons, their games and handbook lessons the way the game runs them: the tables
    /// loaded as the game loads them, a guest role logged in to the server stand-in, the panels
    /// opened by the game's UIManager from blank bundles and their layouts. A topic is entered
    /// through PracticeMainProxy, as the topic list does past the purchase check.
    /// </summary>
    public class LessonTests : IDisposable
    {
        static readonly string DataConfig = Path.Combine(FindRepo(), "StreamingAssets/OceanGame/CopyFiles/DataConfig") + "/";
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "lessons-" + Guid.NewGuid().ToString("N")) + "/";
        readonly StandInServer m_server;

        public LessonTests()
        {
            PlayerLoop.Reset();
            Directory.CreateDirectory(m_dir);
            _ = AppConst.streamingAssetsPath;
            Application.streamingAssetsPath = Path.Combine(FindRepo(), "StreamingAssets");
            Application.persistentDataPath = m_dir;
            // A load agent on these folders, made as Main makes it at start (Reset, then CreateAgent).
            ResourceLoader.ResourceManagerNew.GetInstance().CreateAgent();
            ResourceLoader.ResourceManagerNew.GetInstance().Reset();
            ResourceLoader.ResourceManagerNew.GetInstance().CreateAgent();

            m_server = new StandInServer(new StandInOptions { HttpPort = 0, RoutePort = 0, CommonPort = 0, GamePort = 0, WwwRoot = m_dir });
            m_server.Start();
            AppConst.RouteServerIP = "127.0.0.1";
            AppConst.RouteServerPort = m_server.Route.Port;
            AppConst.videoURL = "http://127.0.0.1:" + m_server.Http.Port + "/video/sdk/playe.php?vid=";
            // The scene's Main without its start-up: it runs the frame work, the coroutines and the
            // pause messages.
            TSingletonM<Main>.m_instance = new GameObject("Main").AddComponent<Main>();
            TSingletonM<Main>.m_instance.StopAllCoroutines();
            bool loaded = false;
            DataSetMgr.prePath = DataConfig;
            DataSetMgr.InitDataTab(() => loaded = true);
            RunUntil(() => loaded);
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
            TSingleton<AppSettings>.GetInstance().language = LanguageDefine.CN;
            TSingleton<LocalizationConfig>.GetInstance().Init();
            DataSetMgr.Release();
            m_server.Stop();
            Directory.Delete(m_dir, true);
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

        static void RunFor(float seconds)
        {
            var watch = Stopwatch.StartNew();
            while (watch.Elapsed < TimeSpan.FromSeconds(seconds))
            {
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

        /// <summary>The shown panel of that name in any layer.</summary>
        static GameObject Shown(string name)
        {
            UIManager ui = TSingletonM<UIManager>.m_instance;
            foreach (Transform root in new[] { ui.NormalRoot, ui.TopRoot, ui.PopupRoot, ui.GuideRoot, ui.LoadingRoot })
                if (Panel(root, name) != null)
                    return Panel(root, name);
            return null;
        }

        /// <summary>A game of topic 101 opened the way the topic page opens it.</summary>
        GameObject OpenGame(PanelType panel, int gameId)
        {
            Proxy<PracticeMainProxy>().CurID = 101;
            Proxy<PracticeMainProxy>().SetGamePoint(gameId);
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", panel, new UIData { data = new object[] { 101, true } });
            RunUntil(() => Shown(panel.ToString()) != null);
            return Shown(panel.ToString());
        }

        /// <summary>What the Player prints for a command (nothing when it went well).</summary>
        string Player(string command)
        {
            var output = new StringWriter();
            new OceanPlayer.Player(Application.streamingAssetsPath, m_dir, output).Execute(command);
            return output.ToString();
        }

        static void Click(GameObject go)
        {
            ExecuteEvents.Execute(go, new PointerEventData(null), ExecuteEvents.pointerClickHandler);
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
            RunUntil(() => Shown("TopicMainPanel") != null);
            GameObject topic = Shown("TopicMainPanel");

            RunUntil(() => Shown("QuestionPartPanel") != null);
            RunUntil(() => Proxy<PracticeMainProxy>().GetPracticeData(101).isFinishVideo);
            Assert.False(topic.transform.Find("LoadingPanel").gameObject.activeSelf);

            // Leaving the app and coming back during the quiz does not count the quiz done.
            PlayerLoop.Pause(true);
            PlayerLoop.Pause(false);
            RunFor(1);
            Assert.False(Proxy<PracticeMainProxy>().GetPracticeData(101).isFinishQuestion);
        }

        /// <summary>
        /// The topic's practice page (where a handbook lesson goes back to): a tap on its video
        /// opens the topic's video.
        /// </summary>
        [Fact]
        public void PracticePageVideoTapOpensTheVideo()
        {
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.PracticeMainPanel, new UIData { data = new object[] { 101 } });
            RunUntil(() => Shown("PracticeMainPanel") != null);
            Assert.Equal("", Player("click PracticeMainPanel(Clone)/ScrollView/Viewport/Content/Task/MovieBg/Mask/Capture"));
            RunUntil(() => Shown("PracticeVideoPanel") != null);
        }

        /// <summary>
        /// The topic's video closed while its title still speaks: what the panel had pending (the
        /// video's download, the title's timer) ends without an error.
        /// </summary>
        [Fact]
        public void VideoClosedDuringItsTitleLogsNoError()
        {
            var logged = new List<string>();
            Application.LogCallback log = (message, stack, type) => { if (type == LogType.Exception) logged.Add(message + stack); };
            Application.logMessageReceivedThreaded += log;
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.PracticeVideoPanel, new UIData { data = new object[] { 101 } });
            RunUntil(() => Shown("PracticeVideoPanel") != null);
            // The close takes a second press within 2.5 s.
            RunUntil(() =>
            {
                if (Shown("PracticeVideoPanel") != null)
                    Player("click PracticeVideoPanel(Clone)/Video/Close");
                return Shown("PracticeVideoPanel") == null;
            });
            RunFor(8);
            Application.logMessageReceivedThreaded -= log;
            Assert.Equal("", string.Join("\n", logged));
        }

        /// <summary>
        /// A knowledge bottle opened once its topics are downloaded reads its card and is saved
        /// once.
        /// </summary>
        [Fact]
        public void BottleCardIsSavedOnceAfterItsNarration()
        {
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.KnowledgeLoadPanel, new UIData());
            RunUntil(() => Shown("DownLoadPanel") != null);
            EventDispatcher.TriggerEvent("KnowledgeProxy.KnowledgeFinishDownload");
            StandInRole role = m_server.World.FindAccount((int)ACCOUNT_TYPE.Temp, Proxy<RoleDataProxy>().TempAccount).Roles[0];
            RunUntil(() => role.Bottles.Contains(1));
            RunFor(3);
            Assert.Equal(new List<int> { 1 }, Proxy<RoleDataProxy>().CurRoleData().knowledgeList);
        }

        /// <summary>
        /// The topic list (the main page's encyclopedia button): each region's tab shows that
        /// region's topics in its column, and a topic of the first region opens its lesson.
        /// </summary>
        [Fact]
        public void TopicListShowsEachRegionsTopicsAndOneOpens()
        {
            // A new role's trial, which opens the first region's topics.
            RunUntil(() => Proxy<PurchaseProxy>().isInTrail);
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ClassPanel, new UIData { data = new object[] { 9 } });
            RunUntil(() => Shown("ClassPanel") != null);
            string list = "ClassPanel(Clone)/VideoPanel/Viewport/Content/";
            string[] columns = { "Item", "Item1", "Item2", "Item3" };
            for (int region = 1; region <= 4; region++)
            {
                Assert.Equal("", Player("click ClassPanel(Clone)/VideoTitle/Viewport/Content/Ocean00" + region + "Title"));
                var shown = new List<string>();
                foreach (Text name in OceanPlayer.Player.Find(list + columns[region - 1]).GetComponentsInChildren<Text>())
                    shown.Add(name.text);
                var topics = new List<string>();
                foreach (TopicBean topic in TopicMgr.instance.idDataDic.Values)
                    if (topic.Map == 10000 + region)
                        topics.Add(TopiceName_zh_CNMgr.instance.GetDataById(topic.ID).Name);
                Assert.Equal(topics, shown);
            }

            // The list takes no topic in its first half second.
            RunFor(0.5f);
            Assert.Equal("", Player("click " + list + "Item/videoItem(Clone)"));
            RunUntil(() => Shown("TopicMainPanel") != null);
        }

        /// <summary>
        /// The lists in English: each knowledge type's tab shows its cards of the English table and
        /// the remote's OK takes the first tab's first card; each region's column shows its topics
        /// by their English names.
        /// </summary>
        [Fact]
        public void ListsInEnglishShowTheEnglishCardsAndTopics()
        {
            TSingleton<AppSettings>.GetInstance().language = LanguageDefine.EN;
            TSingleton<LocalizationConfig>.GetInstance().Init();
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ClassPanel, new UIData { data = new object[] { 2 } });
            RunUntil(() => Shown("ClassPanel") != null);
            var shown = new List<string>();
            foreach (KnowledgeInfoItem card in Shown("ClassPanel").GetComponentsInChildren<KnowledgeInfoItem>())
                shown.Add(card.transform.parent.name[^1] + " " + card.m_titleText.text);
            var expected = new List<string>();
            foreach (Knowledge_ENBean card in Knowledge_ENMgr.instance.idDataDic.Values)
                expected.Add(card.Type + " " + card.KnowledgeTitle);
            shown.Sort();
            expected.Sort();
            Assert.Equal(expected, shown);
            // The remote goes to the top panel: the privacy prompt of the first start is agreed
            // first. Up to the tabs, right to the second and down: its first card alone is lit,
            // and OK takes it (once the list's first half second is over).
            RunUntil(() => Shown("PrivacyPolicyPanel") != null);
            Assert.Equal("", Player("click PrivacyPolicyPanel(Clone)/Bg/RightBtn"));
            foreach (int key in new[] { 19, 22, 20 })
            {
                EventDispatcher.TriggerEvent("TvInputKeyDown", key);
                EventDispatcher.TriggerEvent("TvInputKeyUp", key);
            }
            Transform cards = Shown("ClassPanel").transform.Find("ContentPanel/Viewport/Content");
            Assert.True(cards.Find("bg2/big/Select").gameObject.activeSelf);
            Assert.False(cards.Find("parent2/knowItem(Clone)/Select").gameObject.activeSelf);
            RunFor(0.5f);
            EventDispatcher.TriggerEvent("TvInputKeyDown", 66);
            EventDispatcher.TriggerEvent("TvInputKeyUp", 66);
            RunUntil(() => Shown("ParentCheckPanel") != null);

            Assert.Equal("", Player("click ClassPanel(Clone)/BackBtn"));
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ClassPanel, new UIData { data = new object[] { 9 } });
            RunUntil(() => Shown("ClassPanel") != null);
            shown.Clear();
            expected.Clear();
            foreach (VideoInfoItem topic in Shown("ClassPanel").GetComponentsInChildren<VideoInfoItem>())
                shown.Add(topic.transform.parent.GetSiblingIndex() + " " + topic.transform.Find("Text").GetComponent<Text>().text);
            foreach (TopicBean topic in TopicMgr.instance.idDataDic.Values)
                expected.Add(topic.Map % 10000 - 1 + " " + TopiceName_enMgr.instance.GetDataById(topic.ID).Name);
            Assert.Equal(expected, shown);
        }

        /// <summary>
        /// The topic's quiz with one wrong answer: the server settles the quiz (game 0) with 2
        /// stars, where a quiz without a miss gives 3.
        /// </summary>
        [Fact]
        public void QuizWithOneWrongAnswerSettlesFewerStars()
        {
            Proxy<PracticeMainProxy>().EnterPractice(101);
            RunUntil(() => Shown("QuestionPartPanel") != null);
            GameObject quiz = Shown("QuestionPartPanel");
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

        /// <summary>
        /// A creature's handbook lesson as OceanLearnPanel's Learn opens it: the puzzle put together
        /// by dragging each piece to the place it shows, the food lesson, then feeding, where a
        /// wrong food is given back and leaves the bar empty and the right one is eaten, and the
        /// lesson ends in its reward, settled with the server.
        /// </summary>
        [Fact]
        public void HandbookLessonRunsThroughPuzzleFoodAndEatToItsReward()
        {
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.HandbookPuzzlePanel, new UIData { data = new object[] { 1001, true } });
            RunUntil(() =>
            {
                string piece = OceanPlayer.Player.Find("HandbookPuzzlePanel(Clone)/puzzleBg/puzzle") != null ? "HandbookPuzzlePanel(Clone)/puzzleBg/puzzle" : "HandbookPuzzlePanel(Clone)/puzzle";
                for (int i = 1; i <= 6 && OceanPlayer.Player.Find(piece) != null && OceanPlayer.Player.Find("fish_obj/model_clownfish") != null; i++)
                    if (OceanPlayer.Player.Find("fish_obj/model_clownfish/piece" + i) == null)
                        Player("drag " + piece + " fish_obj/model_clownfish/piece" + i);
                return Shown("HandbookEatPanel") != null;
            }, 60);

            string slots = "HandbookEatPanel(Clone)/foodview/bottom/LayoutGroup/food_";
            Func<string, int> slotOf = name =>
            {
                for (int i = 0; i < 5; i++)
                    if (OceanPlayer.Player.Find(slots + i + "/Text")?.GetComponent<Text>().text == name)
                        return i;
                return -1;
            };
            string kelp = CreatureParse.GetName(2001), turtle = CreatureParse.GetName(1002);
            RunUntil(() => slotOf(kelp) >= 0 && slotOf(turtle) >= 0);
            Image bar = OceanPlayer.Player.Find("HandbookEatPanel(Clone)/foodview/Slider/Image").GetComponent<Image>();
            int wrong = slotOf(turtle);
            Vector3 home = OceanPlayer.Player.Find(slots + wrong).transform.localPosition;
            Assert.Equal("", Player("drag " + slots + wrong + " HandbookEatPanel(Clone)/modelRawImg"));
            RunUntil(() => OceanPlayer.Player.Find(slots + wrong).transform.localPosition == home);
            Assert.Equal(0f, bar.fillAmount);

            Assert.Equal("", Player("drag " + slots + slotOf(kelp) + " HandbookEatPanel(Clone)/modelRawImg"));
            RunUntil(() => Shown("RewardPanel") != null, 60);
            Assert.Equal(1f, bar.fillAmount);
            StandInRole role = m_server.World.FindAccount((int)ACCOUNT_TYPE.Temp, Proxy<RoleDataProxy>().TempAccount).Roles[0];
            RunUntil(() => role.Star == 3);
        }

        /// <summary>
        /// The plane game: a throw at another creature than the one named is a miss, which leaves
        /// it standing and the bar empty; a throw at the named one hits it.
        /// </summary>
        [Fact]
        public void PlaneThrowAtTheWrongCreatureIsAMiss()
        {
            OpenGame(PanelType.PlaneGamePanel, 8);
            string panel = "PlaneGamePanel(Clone)";
            RunUntil(() => OceanPlayer.Player.Find(panel + "/leftBottom/che/Text").GetComponent<Text>().text.Length > 0);
            string named = OceanPlayer.Player.Find(panel + "/leftBottom/che/Text").GetComponent<Text>().text.Split('\n')[1];
            int answer = -1;
            RunUntil(() =>
            {
                for (int i = 0; i < 3; i++)
                {
                    Sprite picture = OceanPlayer.Player.Find(panel + "/creatures/" + i + "/1").GetComponent<Image>().sprite;
                    foreach (OceanCreatureDes_zh_CNBean des in OceanCreatureDes_zh_CNMgr.instance.idDataDic.Values)
                        if (picture != null && des.Name == named && picture.name == CreatureParse.GetCard(des.ID))
                            answer = i;
                }
                return answer >= 0;
            });
            UnityEngine.UI.Slider slider = OceanPlayer.Player.Find(panel + "/Slider").GetComponent<UnityEngine.UI.Slider>();

            Assert.Equal("", Player("drag " + panel + "/dragBtn " + panel + "/creatures/" + (answer + 1) % 3));
            RunFor(2);
            Assert.NotNull(OceanPlayer.Player.Find(panel + "/creatures/" + (answer + 1) % 3));
            Assert.Equal(0f, slider.value);

            Assert.Equal("", Player("drag " + panel + "/dragBtn " + panel + "/creatures/" + answer));
            RunUntil(() => OceanPlayer.Player.Find(panel + "/creatures/" + answer) == null);
            RunUntil(() => slider.value > 0.3f);
        }

        /// <summary>
        /// Whack-a-mole: hitting a seal that holds up another word than the title's is wrong and
        /// leaves the bar where it was; hitting one with the title's word moves it on.
        /// </summary>
        [Fact]
        public void WhacAMoleSealWithAnotherWordIsNotCounted()
        {
            GameObject game = OpenGame(PanelType.WhacAMolePanel, 7);
            string word = WordMgr.instance.GetDataById(Word_WhacAMoleMgr.instance.GetDataById(101).QuestionWord1).WordText;
            Func<bool, GameObject> sealUp = right =>
            {
                foreach (Transform seal in game.GetComponentsInChildren<Transform>())
                    if (seal.name == "seal(Clone)" && Mathf.Abs(seal.localPosition.y) < 0.01f && (seal.Find("hands/Text").GetComponent<Text>().text == word) == right)
                        return seal.gameObject;
                return null;
            };
            UnityEngine.UI.Slider bar = OceanPlayer.Player.Find("WhacAMolePanel(Clone)/slider").GetComponent<UnityEngine.UI.Slider>();

            GameObject wrong = null, right = null;
            RunUntil(() => (wrong = sealUp(false)) != null, 30);
            Click(wrong);
            RunFor(1);
            Assert.Equal(0f, bar.value);

            // A seal at the top may be just leaving (its stay is over) and takes no tap then: the
            // tap goes to a seal of the asked word until one counts.
            RunUntil(() =>
            {
                if (bar.value == 0f && (right = sealUp(true)) != null)
                    Click(right);
                return bar.value > 0.2f;
            }, 30);
        }

        /// <summary>
        /// Connect the stars: a point taken out of its turn is not joined, so the picture is only
        /// finished once the points are taken in their order.
        /// </summary>
        [Fact]
        public void ConnectStarsPointOutOfTurnIsNotJoined()
        {
            GameObject game = OpenGame(PanelType.ConnectStarPanel, 4);
            Transform star = null;
            RunUntil(() => (star = FirstStar()) != null);
            RunFor(1);
            GameObject picture = star.Find("Source/Image").gameObject;
            foreach (int point in new[] { 1, 2, 4, 5 })
                Assert.Equal("", Player("click " + star.name + "/PointContainer/Number_" + point + "_" + point));
            RunFor(1);
            Assert.False(picture.activeSelf);

            foreach (int point in new[] { 3, 4, 5 })
                Assert.Equal("", Player("click " + star.name + "/PointContainer/Number_" + point + "_" + point));
            Assert.True(picture.activeSelf);
        }

        static Transform FirstStar()
        {
            GameObject stars = OceanPlayer.Player.Find("ConnectStarPanel(Clone)/Middle/ConnectCotainer");
            for (int i = 0; stars != null && i < stars.transform.childCount; i++)
                if (stars.transform.GetChild(i).name.StartsWith("Star_"))
                    return stars.transform.GetChild(i);
            return null;
        }

        /// <summary>
        /// The puzzle: a piece let go away from its place goes back to the list; let go at its
        /// place, it stays there.
        /// </summary>
        [Fact]
        public void PuzzlePieceLetGoAwayFromItsPlaceGoesBack()
        {
            GameObject game = OpenGame(PanelType.PuzzlePanel, 6);
            Transform card = null;
            RunUntil(() => (card = OceanPlayer.Player.Find("PuzzlePanel(Clone)/PuzzleAnimal/prefabNode")?.transform) != null && card.childCount > 0);
            string model = card.GetChild(0).name;
            Transform list = game.transform.Find("PuzzleFrame/Scroll View/Viewport/Content");
            string item = null;
            for (int i = 0; item == null; i++)
                if (list.GetChild(i).gameObject.activeSelf)
                    item = list.GetChild(i).name;
            string place = "prefabNode/" + model + "/piece" + item.Substring(item.LastIndexOf("piece") + 5);

            Assert.Equal("", Player("drag " + item + "/GameObject/Image PuzzlePanel(Clone)/backBtn"));
            RunFor(1);
            Assert.Same(list, OceanPlayer.Player.Find(item).transform.parent);
            Assert.Null(OceanPlayer.Player.Find(place));

            Assert.Equal("", Player("drag " + item + "/GameObject/Image " + place));
            RunFor(1);
            Assert.NotNull(OceanPlayer.Player.Find(place));
            Assert.Null(OceanPlayer.Player.Find(item));
        }

        /// <summary>
        /// Pair: two shells hiding different creatures close again and stay in play; two hiding
        /// the same creature are a match and stay open.
        /// </summary>
        [Fact]
        public void PairOfDifferentCreaturesClosesAgain()
        {
            GameObject game = OpenGame(PanelType.PairGamePanel, 5);
            string shells = "PairGamePanel(Clone)/shells/";
            Func<int, string> creature = i => game.transform.Find("shells/" + i + "/0/0").GetComponent<Image>().sprite?.name;
            RunUntil(() => creature(5) != null);
            int other = 1, same = 1;
            while (creature(other) == creature(0)) other++;
            while (creature(same) != creature(0)) same++;
            RunFor(1.5f);

            Assert.Equal("", Player("click " + shells + "0/1"));
            Assert.Equal("", Player("click " + shells + other + "/1"));
            RunFor(3);
            Assert.True(game.transform.Find("shells/0/1").gameObject.activeSelf);
            Assert.True(game.transform.Find("shells/" + other + "/1").gameObject.activeSelf);

            Assert.Equal("", Player("click " + shells + "0/1"));
            Assert.Equal("", Player("click " + shells + same + "/1"));
            RunFor(3);
            Assert.False(game.transform.Find("shells/0/1").gameObject.activeSelf);
            Assert.False(game.transform.Find("shells/" + same + "/1").gameObject.activeSelf);
        }

        /// <summary>
        /// Balloons: a shot at a balloon holding another word than the one asked leaves the bar
        /// where it was; a shot at one holding the asked word moves it on. Once the first word is
        /// done, the title comes again with the second word, the card shows it, and the second
        /// word's balloons take the game to its end.
        /// </summary>
        [Fact]
        public void BalloonWithAnotherWordIsNotCountedAndTheSecondWordHasItsTitle()
        {
            GameObject game = OpenGame(PanelType.BalloonPanel, 3);
            Word_balloonBean data = Word_balloonMgr.instance.GetDataById(101);
            int word = data.QuestionWord1;
            // As the topic page opens it: the asked word's title first.
            PracticeTitleAppearPanel.PlayTitleAppear(word);
            RunUntil(() => Shown("PracticeTitleAppearPanel") != null);
            BalloonItem right = null, wrong = null;
            RunUntil(() =>
            {
                foreach (BalloonItem balloon in game.GetComponentsInChildren<BalloonItem>())
                    if (balloon.FishID == word) right = balloon; else wrong = balloon;
                return right != null && wrong != null && Shown("PracticeTitleAppearPanel") == null;
            }, 30);
            RunFor(1);
            UnityEngine.UI.Slider bar = game.transform.Find("AttackProgressSlider").GetComponent<UnityEngine.UI.Slider>();

            Click(wrong.transform.Find("BalloonIcon").gameObject);
            RunFor(3);
            Assert.Equal(0f, bar.value);

            Click(right.transform.Find("BalloonIcon").gameObject);
            RunUntil(() => bar.value > 0f);

            // A shown balloon of that word is shot (the game takes no shot while it is paused).
            Action<int> shoot = id =>
            {
                foreach (BalloonItem balloon in game.GetComponentsInChildren<BalloonItem>())
                    if (balloon.FishID == id && balloon.transform.Find("BalloonIcon").gameObject.activeInHierarchy)
                    {
                        Click(balloon.transform.Find("BalloonIcon").gameObject);
                        return;
                    }
            };
            RunUntil(() => { shoot(word); return Shown("PracticeTitleAppearPanel") != null; }, 60);
            RunUntil(() => Shown("PracticeTitleAppearPanel") == null, 30);
            Assert.Equal(WordMgr.instance.GetDataById(data.QuestionWord2).WordText, game.transform.Find("QuestionContainer/QuestionWord").GetComponent<Text>().text);
            RunUntil(() => { shoot(data.QuestionWord2); return Shown("RewardPanel") != null; }, 60);
        }

        /// <summary>
        /// Food practice: a card with another word than the page's is wrong and the game stays on
        /// the page; the word's own card sends the ball on to the next page.
        /// </summary>
        [Fact]
        public void FoodPracticeWrongCardStaysOnThePage()
        {
            // The sound sources, as Main makes them at start: a card takes no press while a voice plays.
            TSingletonM<SoundManager>.GetInstance().Init();
            GameObject game = OpenGame(PanelType.FoodPracticePanel, 1);
            PracticeTitleAppearPanel.PlayTitleAppear(word_ballMgr.instance.GetDataById(101).WordAnswer1);
            RunUntil(() => Shown("PracticeTitleAppearPanel") != null);
            RunUntil(() => Shown("PracticeTitleAppearPanel") == null, 30);
            RunFor(3);
            PracticeItem page = null;
            foreach (PracticeItem item in game.GetComponentsInChildren<PracticeItem>())
                if (page == null && item.cards[item.answerNum].Find("mask").gameObject.activeSelf)
                    page = item;
            Text current = game.transform.Find("current").GetComponent<Text>();

            Click(page.cards[(page.answerNum + 1) % 3].gameObject);
            // The ball bounces back from the wrong card and rolls in again before the next press.
            RunFor(6);
            Assert.Equal("1", current.text);

            Click(page.cards[page.answerNum].gameObject);
            RunUntil(() => current.text == "2");
        }

        /// <summary>
        /// Picture and word (the train): a picture of another word put on the train is not
        /// counted and leaves the bar; the asked word's picture moves it on.
        /// </summary>
        [Fact]
        public void TrainPictureOfAnotherWordIsNotCounted()
        {
            GameObject game = OpenGame(PanelType.AppearancePracticePanel, 2);
            word_trainBean round = word_trainMgr.instance.GetDataById(101);
            PracticeTitleAppearPanel.PlayTitleAppear(round.Option1);
            RunUntil(() => Shown("PracticeTitleAppearPanel") != null);
            RunUntil(() => Shown("PracticeTitleAppearPanel") == null, 30);
            string picture = WordMgr.instance.GetDataById(round.Option1).WordPicture;
            Func<bool, string> card = right =>
            {
                for (int i = 0; i < 6; i++)
                {
                    Sprite shown = game.transform.Find("appearances/" + i + "/shelf/Icon").GetComponent<Image>().sprite;
                    if (shown != null && (shown.name == picture) == right)
                        return "AppearancePracticePanel(Clone)/appearances/" + i;
                }
                return null;
            };
            UnityEngine.UI.Slider bar = game.transform.Find("Slider").GetComponent<UnityEngine.UI.Slider>();
            string train = " AppearancePracticePanel(Clone)/appearancepractice_train0";

            Assert.Equal("", Player("drag " + card(false) + train));
            RunFor(2);
            Assert.Equal(0f, bar.value);

            Assert.Equal("", Player("drag " + card(true) + train));
            RunUntil(() => bar.value > 0.2f);
        }

        /// <summary>
        /// Garbage sorting with a full bag (Globalconfig 40009) picked up: a bottle dropped on
        /// another type's bin goes back to its place; dropped on its own bin it is sorted away;
        /// the bag's last one sorted ends the round with its reward, the server's stars and an
        /// empty bag.
        /// </summary>
        [Fact]
        public void GarbageOnAnotherTypesBinGoesBackAndAFullBagSortedEndsTheRound()
        {
            int bag = GlobalconfigMgr.instance.GetDataById(40009).Value1;
            Proxy<GarbageProxy>().AddGarbageRequest(new List<int>(new int[bag]).ConvertAll(i => 1));
            RunUntil(() => Proxy<GarbageProxy>().garbageList.Count == bag);
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.GarbageCollectPanel, new UIData());
            Func<GameObject> slotShown = () =>
            {
                Transform slots = OceanPlayer.Player.Find("GarbageCollectPanel(Clone)/GarbageRoot")?.transform;
                for (int i = 0; slots != null && i < slots.childCount; i++)
                    if (slots.GetChild(i).name.StartsWith("slot") && slots.GetChild(i).gameObject.activeSelf)
                        return slots.GetChild(i).gameObject;
                return null;
            };
            GameObject slot = null;
            RunUntil(() => (slot = slotShown()) != null);
            string bottle = "GarbageCollectPanel(Clone)/GarbageRoot/" + slot.name;

            Assert.Equal("", Player("drag " + bottle + " GarbageCollectPanel(Clone)/garbage2"));
            RunFor(1);
            Assert.True(slot.activeSelf);

            Assert.Equal("", Player("drag " + bottle + " GarbageCollectPanel(Clone)/garbage1"));
            RunUntil(() => !slot.activeSelf);

            StandInRole role = m_server.World.FindAccount((int)ACCOUNT_TYPE.Temp, Proxy<RoleDataProxy>().TempAccount).Roles[0];
            while ((slot = slotShown()) != null)
            {
                RunFor(0.3f);
                Assert.Equal("", Player("drag GarbageCollectPanel(Clone)/GarbageRoot/" + slot.name + " GarbageCollectPanel(Clone)/garbage1"));
            }
            int stars = GlobalconfigMgr.instance.GetDataById(103).Value1;
            RunUntil(() => Shown("RewardPanel") != null && role.Garbage.Count == 0 && role.Star == stars);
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
