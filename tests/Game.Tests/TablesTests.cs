using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Game.Tests
{
    public class TablesTests : IDisposable
    {
        readonly string m_dir;

        public TablesTests()
        {
            m_dir = Path.Combine(Path.GetTempPath(), "tables-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            // The managers are singletons, so they are released for the next test to start empty.
            LevelExpMgr.instance.Release();
            HandbookGlobalMgr.instance.Release();
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// Collects each callback's table name and adds its ok flag to the caller's list. Loads
        /// into the same list accumulate in order.
        /// </summary>
        List<string> Load<T>(ExcelParser.DataMgrBase<T> mgr, string prePath, List<bool> results) where T : ExcelParser.DataMgrBase<T>, new()
        {
            var names = new List<string>();
            mgr.LoadDataFile(prePath, (name, ok) => { names.Add(name); results.Add(ok); });
            return names;
        }

        [Fact]
        public void RowFillsItsBeanUnderATypedKey()
        {
            File.WriteAllText(m_dir + "LevelExp.txt", "ID\tExp\r\n1\t100\r\n2\t250\r\n");
            var results = new List<bool>();
            var names = Load(LevelExpMgr.instance, "file://" + m_dir, results);

            Assert.Equal(new[] { "LevelExp.txt" }, names);
            Assert.Equal(new[] { true }, results);
            Assert.Equal(2, LevelExpMgr.instance.idDataDic.Count);
            Assert.True(LevelExpMgr.instance.idDataDic.ContainsKey(2));
            // Keys are stored as int, yet GetDataById also finds a row by uint.
            Assert.IsType<int>(new List<object>(LevelExpMgr.instance.idDataDic.Keys)[0]);
            Assert.Equal(250u, LevelExpMgr.instance.GetDataById(2).Exp);
            Assert.Equal(2, LevelExpMgr.instance.GetDataById(2).ID);
            Assert.Equal(100u, LevelExpMgr.instance.GetDataById(1u).Exp);
        }

        [Fact]
        public void AbsentIdGivesNull()
        {
            File.WriteAllText(m_dir + "HandbookGlobal.txt", "ID\tTargetValue\n1001\t2.5\n");
            Load(HandbookGlobalMgr.instance, m_dir, new List<bool>());

            Assert.Equal(2.5f, HandbookGlobalMgr.instance.GetDataById(1001).TargetValue);
            Assert.Null(HandbookGlobalMgr.instance.GetDataById(1002));
            // Both an absent id and a null id give null rather than throwing.
            Assert.Null(HandbookGlobalMgr.instance.GetDataById(null));
        }

        [Fact]
        public void MissingFileStillCallsBackWithAnEmptyTable()
        {
            File.WriteAllText(m_dir + "LevelExp.txt", "ID\tExp\n1\t100\n");
            // One row is loaded first, so the empty table afterwards shows that the failed load
            // cleared it.
            Load(LevelExpMgr.instance, m_dir, new List<bool>());
            Assert.Single(LevelExpMgr.instance.idDataDic);

            var results = new List<bool>();
            var names = Load(LevelExpMgr.instance, m_dir + "missing/", results);

            Assert.Equal(new[] { "LevelExp.txt" }, names);
            Assert.Equal(new[] { false }, results);
            Assert.Empty(LevelExpMgr.instance.idDataDic);
            Assert.Null(LevelExpMgr.instance.GetDataById(1));
        }

        [Fact]
        public void SecondLoadCallsBackAgainAndRereads()
        {
            File.WriteAllText(m_dir + "LevelExp.txt", "ID\tExp\n1\t100\n");
            var results = new List<bool>();
            Load(LevelExpMgr.instance, m_dir, results);
            // Rewritten between loads: the second load rereads the file, replacing row 1 with 120
            // and adding row 3.
            File.WriteAllText(m_dir + "LevelExp.txt", "ID\tExp\n1\t120\n3\t400\n");
            Load(LevelExpMgr.instance, m_dir, results);

            Assert.Equal(new[] { true, true }, results);
            Assert.Equal(120u, LevelExpMgr.instance.GetDataById(1).Exp);
            Assert.Equal(400u, LevelExpMgr.instance.GetDataById(3).Exp);
        }

        /// <summary>
        /// The shipped word filter, as the game loads it (here its copy under persistentDataPath):
        /// a name holding a listed word in any case is flagged, which the rename refuses, and
        /// shown masked; a clean name passes.
        /// </summary>
        [Fact]
        public void ShippedWordFilterFlagsAndMasksAListedWordInAnyCase()
        {
            string dir = ExcelConfig.GetPath(false).Substring("file://".Length);
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(GameWork.FindRepo(), "StreamingAssets/OceanGame/CopyFiles/DataConfig/wordfilter.txt"), dir + "wordfilter.txt", true);
            try
            {
                FilterHelper filter = Core.TSingleton<FilterHelper>.GetInstance();
                filter.Init();
                // The mask is one star per character of the listed word: 5 for IDIOT, 2 for the
                // two Chinese characters.
                Assert.Equal("Big*****Fish", filter.Filter("BigIDIOTFish", out bool flagged));
                Assert.True(flagged);
                Assert.Equal("小**鱼", filter.Filter("小笨蛋鱼", out flagged));
                Assert.True(flagged);
                Assert.Equal("SunnyWhale", filter.Filter("SunnyWhale", out flagged));
                Assert.False(flagged);
            }
            finally
            {
                File.Delete(dir + "wordfilter.txt");
            }
        }
    }
}
