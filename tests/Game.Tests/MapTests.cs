/*
 * Builds the UI canvas and MapPanel from their prefabs in blank bundles and checks that each
 * region button of the map's navigation list marks only its own region. The constructor gives each
 * test a fresh temp directory as persistentDataPath, loads the topic table and starts the proxies
 * and the resource agent. The test runs frames until the map's pictures are in, then clicks the
 * buttons and checks every button's Check mark after each click. Dispose undoes the setup and
 * resets PlayerLoop.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Core;
using proxy;
using ResourceLoader;
using UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.GameWork;

namespace Game.Tests
{
    /// <summary>
    /// The map's region buttons: MapPanel built from its layout under the UI canvas, whose scale
    /// turns the path distances the buttons set into the map's own units, which choose the region.
    /// </summary>
    public class MapTests : IDisposable
    {
        static readonly string Repo = FindRepo();
        /// <summary>
        /// Ends with a slash because file paths are built from it by plain concatenation.
        /// </summary>
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "map-" + Guid.NewGuid().ToString("N")) + "/";

        public MapTests()
        {
            // PlayerLoop is reset here and again in Dispose, so frames queued outside this test do
            // not run during it.
            PlayerLoop.Reset();
            Directory.CreateDirectory(m_dir);
            Application.persistentDataPath = m_dir;
            Application.streamingAssetsPath = Path.Combine(Repo, "StreamingAssets");
            TopicMgr.instance.LoadDataFile(Path.Combine(Repo, "StreamingAssets/OceanGame/CopyFiles/DataConfig") + "/", null);
            TSingleton<ProxyManager>.GetInstance().InitProxy();
            TSingleton<ResourceManagerNew>.GetInstance().CreateAgent(); // as Main does at start
        }

        public void Dispose()
        {
            TSingleton<ProxyManager>.GetInstance().OnDestory();
            TopicMgr.instance.Release();
            PlayerLoop.Reset();
            Directory.Delete(m_dir, true);
        }

        GameObject Load(string bundleName, string assetName, Transform parent)
        {
            // An empty file is enough for LoadFromFile here; the prefab is then asked of the
            // bundle by asset name.
            File.WriteAllText(m_dir + bundleName, string.Empty);
            AssetBundle bundle = AssetBundle.LoadFromFile(m_dir + bundleName);
            GameObject go = UnityEngine.Object.Instantiate(bundle.LoadAsset<GameObject>(assetName), parent);
            bundle.Unload(false);
            return go;
        }

        [Fact]
        public void EachRegionButtonPutsTheMapInItsRegion()
        {
            GameObject canvas = Load("maps_tropic01_ui_uicanvas", "UICanvas.prefab", null);
            var panel = new MapPanel();
            GameObject go = Load(panel.AssetBundleName, panel.AssetName, canvas.transform.Find("Root/NormalRoot"));
            panel.Init(go);
            var watch = Stopwatch.StartNew();
            // The buttons move the map once its pictures are in (the last one goes to MapItem_17).
            while (go.transform.Find("Maps/MapItem_17").GetComponent<Image>().sprite == null)
            {
                // The wait fails after 10 seconds; each pass runs one frame and sleeps 10 ms so
                // the loads can finish.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(10), "the map pictures did not load");
                PlayerLoop.RunFrame();
                Thread.Sleep(10);
            }

            Transform content = go.transform.Find("NavigationPanel/Viewport/Content");
            string[] buttons = { "Item", "Item1", "Item2", "Item3", "Item4" };
            // The buttons' array index equals the region, and region 0 comes last, so its button
            // is pressed only after the map has left where it started.
            foreach (int region in new[] { 1, 2, 3, 4, 0 })
            {
                content.Find(buttons[region]).GetComponent<Button>().onClick.Invoke();
                for (int i = 0; i < buttons.Length; i++)
                    Assert.True(content.Find(buttons[i] + "/Check").gameObject.activeSelf == (i == region), "after " + buttons[region] + ", the check of " + buttons[i]);
            }
        }
    }
}
