using System;
using System.IO;
using Core;
using proxy;
using UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.GameWork;

namespace Game.Tests
{
    /// <summary>
    /// The rest countdown and the parent centre's sound setting, the panels opened from blank
    /// bundles over the game's proxies.
    /// </summary>
    public class ParentCentreTests : IDisposable
    {
        static readonly string DataConfig = Path.Combine(FindRepo(), "StreamingAssets/OceanGame/CopyFiles/DataConfig") + "/";
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "parent-" + Guid.NewGuid().ToString("N")) + "/";

        public ParentCentreTests()
        {
            Directory.CreateDirectory(m_dir);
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
            float rest = ParentCenterMgr.instance.GetDataById(proxy.m_restTimeResID).Times;
            proxy.m_beginRestTime = proxy.GetCurrentUnixTime() - 100;

            AntiAddictionPanel panel = new AntiAddictionPanel();
            GameObject go = Open(panel, new UIData());
            panel.OnUpdate(0);

            TimeSpan remains = TimeSpan.Parse(go.transform.Find("TimeText").GetComponent<Text>().text);
            Assert.InRange(remains.TotalSeconds, rest - 101, rest - 99);
        }

        [Fact]
        public void TurningTheVoiceOffMutesSpeechWithTheOtherSounds()
        {
            ParentCenterPanel panel = new ParentCenterPanel();
            GameObject go = Open(panel, new UIData { data = new object[] { (int)PanelType.MainPagePanel } });
            Toggle voice = go.transform.Find("Settings/Voice").GetComponent<Toggle>();
            GameObject soundGo = new GameObject("SoundManager");
            SoundManager sound = soundGo.AddComponent<SoundManager>();
            try
            {
                sound.Init();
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
    }
}
