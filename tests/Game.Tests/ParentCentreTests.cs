/*
 * Opens the parent centre panels over the game's real proxies and data tables and checks the rest
 * countdown, the voice toggle, the TV remote and the parent gate. Each test gets its own temp
 * folder as persistentDataPath, loads the ParentCenter and AudioFiles tables and initialises the
 * proxies; Dispose undoes all of it. Most tests open a panel through Open from an empty bundle
 * file, while the remote test has a real UIManager load the UI canvas from StreamingAssets and
 * open the panel through the ShowUIPanel event. Waiting runs PlayerLoop frames in Frames or
 * GameWork's Pump.
 */
using System;
using System.IO;
using Core;
using proxy;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.GameWork;

namespace Game.Tests
{
    /// <summary>
    /// The rest countdown and the parent centre's rest, sound setting and remote, the panels opened
    /// from blank bundles over the game's proxies.
    /// </summary>
    public class ParentCentreTests : IDisposable
    {
        static readonly string DataConfig = Path.Combine(FindRepo(), "StreamingAssets/OceanGame/CopyFiles/DataConfig") + "/";
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "parent-" + Guid.NewGuid().ToString("N")) + "/";

        public ParentCentreTests()
        {
            Directory.CreateDirectory(m_dir);
            // Points persistentDataPath at the per-test folder, deleted in Dispose.
            Application.persistentDataPath = m_dir;
            ParentCenterMgr.instance.LoadDataFile(DataConfig, null);
            AudioFilesMgr.instance.LoadDataFile(DataConfig, null);
            TSingleton<ProxyManager>.GetInstance().InitProxy();
        }

        public void Dispose()
        {
            TSingleton<ProxyManager>.GetInstance().OnDestory();
            ParentCenterMgr.instance.Release();
            AudioFilesMgr.instance.Release();
            PlayerLoop.Reset();
            Directory.Delete(m_dir, true);
        }

        GameObject Open(UIBase panel, UIData data)
        {
            string bundlePath = m_dir + panel.AssetBundleName;
            File.WriteAllText(bundlePath, string.Empty);
            AssetBundle bundle = AssetBundle.LoadFromFile(bundlePath);
            GameObject go = UnityEngine.Object.Instantiate(bundle.LoadAsset<GameObject>(panel.AssetName));
            bundle.Unload(false);
            panel.Init(go);
            panel.Show(data, null);
            return go;
        }

        [Fact]
        public void RestCountdownShowsWhatRemainsOfTheRest()
        {
            ParentCenterProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<ParentCenterProxy>();
            // Times is in seconds, as the ±1 s range below shows against GetCurrentUnixTime.
            float rest = ParentCenterMgr.instance.GetDataById(proxy.m_restTimeResID).Times;
            // Rest began 100 s ago, so the panel should show rest - 100, give or take a second for
            // the clock moving during the test.
            proxy.m_beginRestTime = proxy.GetCurrentUnixTime() - 100;

            AntiAddictionPanel panel = new AntiAddictionPanel();
            GameObject go = Open(panel, new UIData());
            // One direct update fills TimeText.
            panel.OnUpdate(0);

            // The text must parse as a TimeSpan; with a 600 s rest, TotalSeconds would land
            // between 499 and 501.
            TimeSpan remains = TimeSpan.Parse(go.transform.Find("TimeText").GetComponent<Text>().text);
            Assert.InRange(remains.TotalSeconds, rest - 101, rest - 99);
        }

        [Fact]
        public void TurningTheVoiceOffMutesSpeechWithTheOtherSounds()
        {
            ParentCenterPanel panel = new ParentCenterPanel();
            // Slot 0 is the panel the centre was opened from, as an int PanelType.
            GameObject go = Open(panel, new UIData { data = new object[] { (int)PanelType.MainPagePanel } });
            Toggle voice = go.transform.Find("Settings/Voice").GetComponent<Toggle>();
            // SoundManager is created after the panel opens, and its sources are read directly
            // after Init.
            GameObject soundGo = new GameObject("SoundManager");
            SoundManager sound = soundGo.AddComponent<SoundManager>();
            try
            {
                sound.Init();
                // Voice off mutes both the effect and the speech source; voice on unmutes speech.
                voice.isOn = false;
                Assert.True(sound.m_defaultEffectSource.mute);
                Assert.True(sound.m_defaultSpeakSource.mute);
                voice.isOn = true;
                Assert.False(sound.m_defaultSpeakSource.mute);
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(soundGo);
            }
        }

        /// <summary>
        /// A shorter rest chosen while the rest runs ends it at the new length (here 2 s on, not
        /// the old row's 10 minutes), and the parent centre then closes to the game, not to the
        /// rest screen it came from.
        /// </summary>
        [Fact]
        public void ShorterRestChosenDuringTheRestEndsItAtTheNewLength()
        {
            ParentCenterProxy proxy = Proxy<ParentCenterProxy>();
            // Rest row 8, begun 298 s ago with its timer running, so the old row's 10 minutes are
            // far from over.
            proxy.m_restTimeResID = 8;
            proxy.m_beginRestTime = proxy.GetCurrentUnixTime() - 298;
            proxy.OpenRestTimer();
            GameObject go = Open(new ParentCenterPanel(), new UIData { data = new object[] { (int)PanelType.AntiAddictionPanel } });
            // Rest toggles are named by row id (the remote test's Rest/7 is row 7). Row 6 ends 2 s
            // on, i.e. 300 s against the 298 elapsed, so the rest must end within Pump's limit.
            go.transform.Find("Addiction/Rest/6").GetComponent<Toggle>().isOn = true;
            Assert.True(Pump(() => !proxy.GetRestState(), 5));

            PanelType hidden = PanelType.None;
            Action<PanelType> onHide = panel => hidden = panel;
            // Attached only around the click, so only the close button's hide is recorded.
            EventDispatcher.AddEventListener("HideUIPanel", onHide);
            ExecuteEvents.Execute(go.transform.Find("BtnClose").gameObject, new PointerEventData(null), ExecuteEvents.pointerClickHandler);
            EventDispatcher.RemoveEventListener("HideUIPanel", onHide);
            Assert.Equal(PanelType.ParentCenterPanel, hidden);
        }

        /// <summary>
        /// The remote in the parent centre that the game's UIManager opened: down and right to the
        /// second rest time and OK chooses it; down to the music, OK turns it over; down to the
        /// volume, right turns it up; only the focused item shows its Select mark.
        /// </summary>
        [Fact]
        public void RemoteMovesThroughTheRowsAndPressesWithOk()
        {
            // The canvas is loaded from the repo's StreamingAssets, so the path is set before the
            // loader agent is created.
            Application.streamingAssetsPath = Path.Combine(FindRepo(), "StreamingAssets");
            ResourceLoader.ResourceManagerNew.GetInstance().CreateAgent();
            // UIManager is added to the canvas in the load callback; Frames then runs up to 500
            // frames while the async load finishes.
            ResourceLoader.ResourceManagerNew.GetInstance().LoadGameObjectAsync("UICanvas.prefab", "maps_tropic01_ui_uicanvas", go => go.AddComponent<UIManager>());
            Assert.True(Frames(() => TSingletonM<UIManager>.m_instance != null));
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ParentCenterPanel, new UIData { data = new object[] { (int)PanelType.MainPagePanel } });
            Assert.True(Frames(() => GameObject.Find("ParentCenterPanel(Clone)") != null));
            Transform panel = GameObject.Find("ParentCenterPanel(Clone)").transform;
            AppSettings settings = TSingleton<AppSettings>.GetInstance();
            // Taken before the keys, to compare after them.
            MusicBgEnum music = settings.musicBgEnum;
            float volume = settings.tvVolume;

            // Key codes in the summary's order: down, right, OK, down, OK, down, right.
            foreach (int key in new[] { 20, 22, 66, 20, 66, 20, 22 })
            {
                EventDispatcher.TriggerEvent<int>("TvInputKeyUp", key);
            }
            // OK on the second rest time sets row 7.
            Assert.Equal(7, Proxy<ParentCenterProxy>().m_restTimeResID);
            Assert.NotEqual(music, settings.musicBgEnum);
            // One right press adds 0.1 to the volume, capped at 1, so 0.95 would become 1.
            Assert.Equal(Math.Min(volume + 0.1f, 1f), settings.tvVolume, 3);
            Assert.True(panel.Find("Settings/Volume/Select").gameObject.activeSelf);
            // Focus has moved on, so the rest row's mark is off.
            Assert.False(panel.Find("Addiction/Rest/7/Select").gameObject.activeSelf);
        }

        /// <summary>
        /// The shop's parent gate asks up to 9 X 9: wrong digits bring new questions until one has a
        /// two-digit answer, whose two digits open the shop.
        /// </summary>
        [Fact]
        public void ParentGateTakesATwoDigitAnswer()
        {
            bool opened = false;
            UnityEngine.Events.UnityAction open = () => opened = true;
            GameObject go = Open(new ParentCheckPanel(), new UIData { data = new object[] { (int)PanelType.ShopPanel, open, true } });
            Text question = go.transform.Find("Question/question").GetComponent<Text>();
            int answer = 0;
            // At most 200 questions; the loop stops at the first with a two-digit answer.
            for (int i = 0; i < 200 && answer < 10; i++)
            {
                // For text shaped as "a X b =" the split gives the two factors in n[0] and n[1];
                // int.Parse accepts spaces around them.
                string[] n = question.text.Split('X', '=');
                answer = int.Parse(n[0]) * int.Parse(n[1]);
                if (answer < 10)
                {
                    // Child i of nums is the button for digit i, as the final presses assume; a
                    // one-digit answer gets a wrong digit (answer + 1, or 8 for 9) to bring a new
                    // question.
                    go.transform.Find("Question/nums").GetChild(answer == 9 ? 8 : answer + 1).GetComponent<Button>().onClick.Invoke();
                }
            }
            Assert.True(answer >= 10, "no question with a two-digit answer");
            // Tens then units: 6 X 7 = 42 presses child 4 then child 2.
            go.transform.Find("Question/nums").GetChild(answer / 10).GetComponent<Button>().onClick.Invoke();
            go.transform.Find("Question/nums").GetChild(answer % 10).GetComponent<Button>().onClick.Invoke();
            Assert.True(Pump(() => opened, 2), "the right answer did not open the shop");
        }

        /// <summary>
        /// Runs up to 500 frames and returns the final check, so callers assert true.
        /// </summary>
        static bool Frames(Func<bool> done)
        {
            for (int i = 0; i < 500 && !done(); i++)
            {
                PlayerLoop.RunFrame();
            }
            return done();
        }
    }
}
