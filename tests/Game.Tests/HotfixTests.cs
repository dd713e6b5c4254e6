/*
 * Each test writes Lua into the hotfix folder, runs the manager's check, and reads back through
 * luaEnv.DoString what the scripts left in Lua globals. The cases are a RoleData made and called
 * through its generated wrapper, SoundManager.Init replaced with xlua.hotfix, and a runtime error
 * surfacing as a LuaException.
 */
using System;
using System.IO;
using UnityEngine;
using XLua;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// HotfixManager runs every *.lua of the hotfix folder under persistentDataPath at start-up.
    /// Each test gets its own persistent folder and its own HotfixManager (and so its own LuaEnv).
    /// </summary>
    public class HotfixTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "hotfix-" + Guid.NewGuid().ToString("N"));
        readonly HotfixManager manager;

        public HotfixTests()
        {
            // This is set before the manager is made. HotfixDir is built from the same root, so
            // Script writes where the manager looks.
            Application.persistentDataPath = root;
            manager = new HotfixManager();
            Directory.CreateDirectory(HotfixDir);
        }

        string HotfixDir => Path.Combine(root, "AssetBundles/Assets/ResNew/Maps/Tropic01/Res/Copy/Hotfix");

        void Script(string name, string code)
        {
            File.WriteAllText(Path.Combine(HotfixDir, name + ".lua"), code);
        }

        bool CheckHotfix()
        {
            bool done = false;
            // done is read as soon as CheckHotfix returns, so this reports success only when the
            // callback has already run with ok true.
            manager.CheckHotfix(ok => done = ok);
            return done;
        }

        public void Dispose()
        {
            manager.luaEnv.Dispose();
            Directory.Delete(root, true);
        }

        [Fact]
        public void StartUpScriptCallsCSharpThroughGeneratedWrapper()
        {
            Script("role", @"
local role = CS.RoleData.New()
role.roleId = 4242
role.name = 'from lua'
hotfix_role, hotfix_id, hotfix_boy = role, role:GetRoleId(), role:IsBoy()
-- RoleDataWrap gives RoleData no Lua constructor; reflection would have made one.
hotfix_wrapped = not pcall(CS.RoleData)
");

            Assert.True(CheckHotfix());

            object[] result = manager.luaEnv.DoString("return hotfix_role, hotfix_id, hotfix_boy, hotfix_wrapped");
            var role = Assert.IsType<RoleData>(result[0]);
            Assert.Equal(4242UL, role.roleId);
            Assert.Equal("from lua", role.name);
            // The script never sets level, so this value comes from RoleData.New.
            Assert.Equal(1u, role.level);
            // A Lua integer comes back from DoString as a long, so the ulong roleId is compared
            // here as 4242L.
            Assert.Equal(4242L, result[1]);
            Assert.Equal(role.IsBoy(), result[2]);
            Assert.Equal(true, result[3]);
        }

        [Fact]
        public void ScriptReplacesSoundManagerMethod()
        {
            Script("sound", @"
xlua.hotfix(CS.SoundManager, 'Init', function(self)
    hotfix_self = self
    self.m_musicVolue = 0.25
end)
");
            var go = new GameObject("SoundManager");
            var sound = go.AddComponent<SoundManager>();
            try
            {
                Assert.True(CheckHotfix());

                sound.Init();

                object[] result = manager.luaEnv.DoString("return hotfix_self, hotfix_self.m_musicVolue");
                Assert.Same(sound, result[0]);
                // Lua numbers come back as double, hence 0.25 as a double rather than a float.
                Assert.Equal(0.25, result[1]);
                // Neither the default music source nor a MusicSource child exists, which shows the
                // replacement ran instead of the C# body of Init.
                Assert.Null(sound.m_defaultMusicSource);
                Assert.Null(go.transform.Find("MusicSource"));
            }
            finally
            {
                // Passing nil removes the replacement, so later calls to SoundManager.Init run its
                // C# body again. Being in finally, this runs even when an assert fails.
                manager.luaEnv.DoString("xlua.hotfix(CS.SoundManager, 'Init', nil)");
                UnityEngine.Object.DestroyImmediate(go);
            }
        }

        [Fact]
        public void ScriptErrorThrowsLuaExceptionWithLuaMessage()
        {
            Script("broken", "local ocean = nil\nreturn ocean.fish\n");

            var e = Assert.Throws<LuaException>(() => CheckHotfix());

            // The chunk is named after the file without its .lua extension, and the error is
            // reported on the script's second line.
            Assert.Equal("broken:2: attempt to index a nil value (local 'ocean')", e.Message);
        }
    }
}
