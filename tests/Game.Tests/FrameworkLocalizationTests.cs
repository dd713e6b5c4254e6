/*
 * Tests the game's localization. The constructor writes small tab-separated message and voice
 * tables, one pair per language, into a fresh temp folder and loads them into the data managers.
 * Each test picks a language by setting AppSettings and re-running LocalizationConfig.Init, then
 * reads texts and voices back through the config and the Parse helpers. These singletons last for
 * the whole process, so Dispose puts the language back to CN and re-initialises before deleting
 * the folder. A second class checks that TSingletonM returns a component already in the scene, or
 * makes one and keeps it.
 */
using System;
using System.IO;
using Core;
using ExcelParser;
using Common.SecurityUtil.Pool;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LocalizationTests : IDisposable
    {
        /// <summary>
        /// It ends with a separator because the file paths below are built by plain concatenation.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "loc-" + Guid.NewGuid().ToString("N")) + "/";

        public LocalizationTests()
        {
            Directory.CreateDirectory(m_dir);
            File.WriteAllText(m_dir + "Msg_zh_CN.txt", "ID\tMsg\n110004\t设置\n230001\t等级{0}\n");
            File.WriteAllText(m_dir + "Msg_en.txt", "ID\tMsg\n110004\tSettings\n230001\tLevel {0}\n");
            // The rows whose IDs start with 1601 are written out of ID order (160102 before
            // 160101), so the group test can tell ID order from file order. 160201 is the CN
            // table's only row of group 1602.
            File.WriteAllText(m_dir + "CommonVoice_zh_CN.txt", "ID\tAbName\tVoice\n260200\tvoice_cn\twelcome_cn\n160102\tvoice_cn\tdad_b\n160101\tvoice_cn\tdad_a\n160201\tvoice_cn\tmom_a\n");
            File.WriteAllText(m_dir + "CommonVoice_EN.txt", "ID\tAbName\tVoice\n260200\tvoice_en\twelcome_en\n160101\tvoice_en\tdad_en\n");
            DataMgrBase<Msg_zh_CNMgr>.instance.LoadDataFile(m_dir, null);
            DataMgrBase<Msg_enMgr>.instance.LoadDataFile(m_dir, null);
            DataMgrBase<CommonVoice_zh_CNMgr>.instance.LoadDataFile(m_dir, null);
            DataMgrBase<CommonVoice_ENMgr>.instance.LoadDataFile(m_dir, null);
        }

        public void Dispose()
        {
            // The language is set before Init, as in UseLanguage, so the process-wide config goes
            // back to the CN tables for whatever test runs next.
            TSingleton<AppSettings>.GetInstance().language = LanguageDefine.CN;
            TSingleton<LocalizationConfig>.GetInstance().Init();
            Directory.Delete(m_dir, true);
        }

        private static LocalizationConfig UseLanguage(LanguageDefine language)
        {
            TSingleton<AppSettings>.GetInstance().language = language;
            var config = TSingleton<LocalizationConfig>.GetInstance();
            config.Init();
            return config;
        }

        [Fact]
        public void TextsFollowTheLanguageOfTheSettings()
        {
            var config = UseLanguage(LanguageDefine.EN);
            Assert.Equal(LanguageDefine.EN, config.GetCurLanguage());
            Assert.Equal("Settings", config.GetStringByName(110004));
            Assert.Equal("Settings", MsgParse.GetMsg(110004));
            config = UseLanguage(LanguageDefine.CN);
            Assert.Equal("设置", config.GetStringByName(110004));
            // An ID found in neither table gives an empty string, not null.
            Assert.Equal(string.Empty, config.GetStringByName(999999));
        }

        [Fact]
        public void VoicesFollowTheLanguageUnlessAskedForTheShippedOne()
        {
            var config = UseLanguage(LanguageDefine.EN);
            // The config appends .ogg to the voice name, while CommonVoiceParse.GetVoiceByID below
            // gives the bare name. Passing false reads the CN row even with EN chosen.
            Assert.Equal("welcome_en.ogg", config.GetVoiceNameWithLanguage(260200));
            Assert.Equal("voice_en", config.GetVoiceAssetBundelWithLanguage(260200));
            Assert.Equal("welcome_cn.ogg", config.GetVoiceNameWithLanguage(260200, false));
            Assert.Equal("voice_cn", config.GetVoiceAssetBundelWithLanguage(260200, false));
            Assert.Equal("welcome_en", CommonVoiceParse.GetVoiceByID(260200));
            config = UseLanguage(LanguageDefine.CN);
            Assert.Equal("welcome_cn.ogg", config.GetVoiceNameWithLanguage(260200));
            Assert.Equal("voice_cn", CommonVoiceParse.GetVoiceAbNameByID(260200));
        }

        [Fact]
        public void VoiceGroupListsTheRowsOfTheGroupInIdOrder()
        {
            UseLanguage(LanguageDefine.CN);
            Assert.Equal(new[] { "dad_a", "dad_b" }, CommonVoiceParse.GetVoiceList(1601));
            UseLanguage(LanguageDefine.EN);
            Assert.Equal(new[] { "dad_en" }, CommonVoiceParse.GetVoiceList(1601));
            // Group 1602 has a row only in the CN table, so with EN chosen its list is empty.
            Assert.Empty(CommonVoiceParse.GetVoiceList(1602));
        }
    }

    public class TSingletonMTests
    {
        [Fact]
        public void GetInstanceGivesTheComponentAlreadyInTheScene()
        {
            // It is cleared first so that an instance left by an earlier test cannot answer
            // GetInstance.
            TSingletonM<GameObjPool>.m_instance = null;
            var scenePool = new GameObject("ScenePool").AddComponent<GameObjPool>();
            Assert.Same(scenePool, TSingletonM<GameObjPool>.GetInstance());
            Assert.Same(scenePool, GameObjPool.GetInstance());
            UnityEngine.Object.DestroyImmediate(scenePool.gameObject);
        }

        [Fact]
        public void GetInstanceMakesOneObjectWhenTheSceneHasNone()
        {
            TSingletonM<GameObjPool>.m_instance = null;
            var made = TSingletonM<GameObjPool>.GetInstance();
            Assert.NotNull(made);
            // The made instance sits on a new GameObject named after the type, and the next call
            // must return that same one rather than make another.
            Assert.Equal("GameObjPool", made.gameObject.name);
            Assert.Same(made, TSingletonM<GameObjPool>.GetInstance());
            UnityEngine.Object.DestroyImmediate(made.gameObject);
        }
    }
}
