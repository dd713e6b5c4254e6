/*
 * Opens panel prefabs without UIManager and checks what each shows and does when its buttons are
 * clicked or its timers run. Open loads the prefab from a bundle file created empty in a per-test
 * folder, then calls Init and Show; RunUntil advances frames and timers until a condition holds or
 * 10 s pass. Listeners record every ShowUIPanel and HideUIPanel event, so a test can read the data
 * a panel was asked to show and see which panels closed. The message tables in both languages are
 * loaded for each test and released in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Core;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.GameWork;

namespace Game.Tests
{
    /// <summary>
    /// The dialog and the quit check, opened the way UIManager opens a panel: the panel's prefab
    /// from its bundle, Init, then Show with the data the game sent; buttons are pressed with a
    /// pointer click.
    /// </summary>
    public class PanelTests : IDisposable
    {
        /// <summary>
        /// Ends in a slash, the form every LoadDataFile call here receives.
        /// </summary>
        static readonly string DataConfig = Path.Combine(FindRepo(), "StreamingAssets/OceanGame/CopyFiles/DataConfig") + "/";
        /// <summary>
        /// Unique per test instance and ending in a slash, so Open can append a bundle name
        /// directly.
        /// </summary>
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "panels-" + Guid.NewGuid().ToString("N")) + "/";
        readonly List<KeyValuePair<PanelType, UIData>> m_shown = new List<KeyValuePair<PanelType, UIData>>();
        readonly List<PanelType> m_hidden = new List<PanelType>();

        public PanelTests()
        {
            Directory.CreateDirectory(m_dir);
            Msg_enMgr.instance.LoadDataFile(DataConfig, null);
            Msg_zh_CNMgr.instance.LoadDataFile(DataConfig, null);
            EventDispatcher.AddEventListener<PanelType, UIData>(UIEventsType.ShowUIPanel, OnShow);
            EventDispatcher.AddEventListener<PanelType>("HideUIPanel", OnHide);
        }

        public void Dispose()
        {
            EventDispatcher.RemoveEventListener<PanelType, UIData>(UIEventsType.ShowUIPanel, OnShow);
            EventDispatcher.RemoveEventListener<PanelType>("HideUIPanel", OnHide);
            Msg_enMgr.instance.Release();
            Msg_zh_CNMgr.instance.Release();
            // Resets PlayerLoop after tests that ran frames or asked to quit.
            PlayerLoop.Reset();
            Directory.Delete(m_dir, true);
        }

        void OnShow(PanelType type, UIData data) => m_shown.Add(new KeyValuePair<PanelType, UIData>(type, data));
        void OnHide(PanelType type) => m_hidden.Add(type);

        GameObject Open(UIBase panel, UIData data)
        {
            string bundlePath = m_dir + panel.AssetBundleName;
            // A file has to exist at the bundle path for LoadFromFile; its content is left empty.
            File.WriteAllText(bundlePath, string.Empty);
            AssetBundle bundle = AssetBundle.LoadFromFile(bundlePath);
            GameObject go = UnityEngine.Object.Instantiate(bundle.LoadAsset<GameObject>(panel.AssetName));
            // Unload(false) releases the bundle while keeping the instantiated copy.
            bundle.Unload(false);
            // Made inactive before Init; the dialog test then checks that opening it made the
            // panel active.
            go.SetActive(false);
            panel.Init(go);
            panel.Show(data, null);
            return go;
        }

        static void RunUntil(Func<bool> done)
        {
            // Each round runs one frame, ticks the timers and sleeps 10 ms, so time-based counts
            // and timers move on.
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(10), "timed out");
                PlayerLoop.RunFrame();
                TimerHeap.Tick();
                Thread.Sleep(10);
            }
        }

        static void Click(GameObject root, string path)
        {
            // transform.Find returns null for a wrong path, and the .gameObject access then
            // throws.
            ExecuteEvents.Execute(root.transform.Find(path).gameObject, new PointerEventData(null), ExecuteEvents.pointerClickHandler);
        }

        [Fact]
        public void ErrorDialogButtonRunsItsActionThenTheDialogCloses()
        {
            int retried = 0, cancelled = 0;
            var action = new DialogAction();
            action.Add("100004", () => retried++);
            action.Add("100002", () => cancelled++);
            // 10003 is looked up again below through ErrorMsgParse.GetContent for the expected
            // text.
            TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(10003, action);

            var shown = Assert.Single(m_shown);
            Assert.Equal(PanelType.DialogPanel, shown.Key);
            // Opens with exactly the UIData the dialog system sent through ShowUIPanel.
            GameObject go = Open(new DialogPanel(), shown.Value);

            Assert.True(go.activeSelf);
            Assert.Equal(ErrorMsgParse.GetContent(10003), go.transform.Find("Content/Text").GetComponent<Text>().text);
            string okLabel = LocalizationConfig.GetInstance().GetStringByName(100004);
            Assert.NotEmpty(okLabel);
            // The first action added (100004) labels Button0 and the second fills Button1; with
            // two actions Button2 stays hidden.
            Assert.Equal(okLabel, go.transform.Find("Buttons/Button0/Text").GetComponent<Text>().text);
            Assert.True(go.transform.Find("Buttons/Button1").gameObject.activeSelf);
            Assert.False(go.transform.Find("Buttons/Button2").gameObject.activeSelf);

            // A click on the hidden third button must not close the dialog.
            Click(go, "Buttons/Button2");
            Assert.Empty(m_hidden);

            // Button0 runs only its own action, once, and then the dialog asks to be hidden.
            Click(go, "Buttons/Button0");
            Assert.Equal(1, retried);
            Assert.Equal(0, cancelled);
            Assert.Equal(new[] { PanelType.DialogPanel }, m_hidden);
        }

        [Fact]
        public void ErrorDialogWithoutButtonsGetsAConfirmThatCloses()
        {
            TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(10003);
            // With no DialogAction the dialog falls back to one button labelled with string
            // 100001.
            GameObject go = Open(new DialogPanel(), Assert.Single(m_shown).Value);

            Assert.False(go.transform.Find("Buttons/Button1").gameObject.activeSelf);
            Assert.Equal(LocalizationConfig.GetInstance().GetStringByName(100001), go.transform.Find("Buttons/Button0/Text").GetComponent<Text>().text);
            Click(go, "Buttons/Button0");
            Assert.Equal(new[] { PanelType.DialogPanel }, m_hidden);
        }

        [Fact]
        public void QuitCheckQuitsOnlyOnConfirm()
        {
            int quits = 0;
            Action onQuit = () => quits++;
            Application.quitting += onQuit;
            try
            {
                GameObject go = Open(new CheckAgainPanel(), new UIData());
                Assert.Equal(LocalizationConfig.GetInstance().GetStringByName(100011), go.transform.Find("Content/Text").GetComponent<Text>().text);

                // Cancel only hides the panel.
                Click(go, "BtnCancel");
                Assert.Equal(0, quits);
                Assert.False(PlayerLoop.quitRequested);
                Assert.Equal(new[] { PanelType.CheckAgainPanel }, m_hidden);

                // Confirm both raises Application.quitting and sets PlayerLoop.quitRequested.
                Click(go, "BtnOk");
                Assert.Equal(1, quits);
                Assert.True(PlayerLoop.quitRequested);
            }
            finally
            {
                // Removed even when an assert fails, so later tests don't count quits.
                Application.quitting -= onQuit;
            }
        }

        [Fact]
        public void RewardCountsTheStarsUpThenClosesAndCallsBack()
        {
            bool calledBack = false;
            // From 5 to 9: the gain 9 - 5 shows as +4 at once, while the star total starts at 5
            // and counts up over frames.
            var stars = new RewardStarTweenData { startNum = 5, endNum = 9, endCallBack = () => calledBack = true };
            GameObject go = Open(new RewardPanel(), new UIData { data = new object[] { stars } });
            Assert.Equal("+4", go.transform.Find("Add/Text").GetComponent<Text>().text);
            Assert.Equal("5", go.transform.Find("Star/Text").GetComponent<Text>().text);

            // The callback marks the end of the count; by then the text reads the end value and
            // the panel has asked to be hidden.
            RunUntil(() => calledBack);
            Assert.Equal("9", go.transform.Find("Star/Text").GetComponent<Text>().text);
            Assert.Equal(new[] { PanelType.RewardPanel }, m_hidden);
        }

        [Fact]
        public void WhacAMoleShowsSixOfItsTwelveHolesEachWithASeal()
        {
            // Word tables loaded for this test only; finally releases them.
            WordMgr.instance.LoadDataFile(DataConfig, null);
            Word_WhacAMoleMgr.instance.LoadDataFile(DataConfig, null);
            var panel = new WhacAMolePanel();
            try
            {
                GameObject go = Open(panel, new UIData { data = new object[] { 101, false } });
                Transform holes = go.transform.Find("MidPanel/holes");
                Assert.Equal(12, holes.childCount);

                var shown = new List<Transform>();
                // The predicate rebuilds the list each round, so when it holds, shown is the first
                // frame's set of active holes.
                RunUntil(() => { shown.Clear(); foreach (Transform h in holes) if (h.gameObject.activeSelf) shown.Add(h); return shown.Count > 0; });
                Assert.Equal(6, shown.Count);
                foreach (var hole in shown)
                {
                    // Each hole's name must equal its sibling index, e.g. the fourth child is
                    // named 3.
                    Assert.Equal(hole.GetSiblingIndex().ToString(), hole.name);
                    Assert.True(hole.Find("node/seal(Clone)").gameObject.activeSelf);
                    Assert.NotNull(hole.Find("node/effect(Clone)"));
                }
            }
            finally
            {
                // Runs even after a failed assert, before the word tables are released.
                panel.Destroy();
                WordMgr.instance.Release();
                Word_WhacAMoleMgr.instance.Release();
            }
        }

        [Fact]
        public void TopicInterludeMovesTheTopicOnThenLifts()
        {
            int next = 0;
            Action onNext = () => next++;
            // Counts how often the panel moves the topic on; removed in finally.
            EventDispatcher.AddEventListener("TopicInterludeEventType.TopicInterludeToNext", onNext);
            try
            {
                Open(new TopicInterludePanel(), new UIData());
                // Passes only if the panel hides itself within RunUntil's 10 s, with exactly one
                // move-on fired by then.
                RunUntil(() => m_hidden.Contains(PanelType.TopicInterludePanel));
                Assert.Equal(1, next);
            }
            finally
            {
                EventDispatcher.RemoveEventListener("TopicInterludeEventType.TopicInterludeToNext", onNext);
            }
        }
    }
}
