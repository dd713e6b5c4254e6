using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using OceanPlayer;
using ServerStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The start, the way ./start.sh runs it: the Player as its own process, with typed commands,
    /// against the server stand-in that it reaches through http_proxy.
    /// </summary>
    public class StartJobTests : IDisposable
    {
        /// <summary>
        /// This directory is both the Player's persistent path and the world's state file. Starts
        /// within one test therefore see the guest saved by earlier ones.
        /// </summary>
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "startjob-" + Guid.NewGuid().ToString("N"));
        readonly string m_root = Player.FindRepoRoot();
        StandInServer m_server;

        /// <summary>
        /// Null ports means the system picks them. Passing the earlier ports brings the server back
        /// at the address a running Player already uses.
        /// </summary>
        void StartServer(StandInOptions ports = null)
        {
            m_server = new StandInServer(new StandInOptions
            {
                HttpPort = ports == null ? 0 : ports.HttpPort,
                RoutePort = ports == null ? 0 : ports.RoutePort,
                CommonPort = ports == null ? 0 : ports.CommonPort,
                GamePort = ports == null ? 0 : ports.GamePort,
                WwwRoot = Path.Combine(m_root, "stubs", "Server", "www"),
                StatePath = Path.Combine(m_dir, "world.json"),
            });
            m_server.Start();
        }

        public void Dispose()
        {
            // m_server is null when the test stopped the server itself.
            if (m_server != null) m_server.Stop();
            Directory.Delete(m_dir, true);
        }

        sealed class PlayerProcess
        {
            readonly Process m_process;
            readonly StringBuilder m_out = new StringBuilder();

            public PlayerProcess(string root, string persistent, int proxyPort)
            {
                var info = new ProcessStartInfo("dotnet")
                {
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                };
                info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
                info.ArgumentList.Add("--streaming-assets");
                info.ArgumentList.Add(Path.Combine(root, "StreamingAssets"));
                info.ArgumentList.Add("--persistent");
                info.ArgumentList.Add(persistent);
                info.Environment["http_proxy"] = "http://127.0.0.1:" + proxyPort;
                m_process = Process.Start(info);
                // Both streams share one buffer under a lock, since the handlers run on other
                // threads. A null Data at stream end appends an empty line.
                m_process.OutputDataReceived += (s, e) => { lock (m_out) m_out.AppendLine(e.Data); };
                m_process.ErrorDataReceived += (s, e) => { lock (m_out) m_out.AppendLine(e.Data); };
                m_process.BeginOutputReadLine();
                m_process.BeginErrorReadLine();
            }

            public string Output { get { lock (m_out) return m_out.ToString(); } }

            public void Type(string commands)
            {
                m_process.StandardInput.Write(commands);
                m_process.StandardInput.Flush();
            }

            /// <summary>Types `tree` every few seconds until the output holds the text.</summary>
            public bool WaitFor(string text, int seconds)
            {
                // Runs seconds/3 rounds; 120 gives 40 rounds, and below 3 nothing is tried. Output
                // holds everything since the start, so text printed in an earlier phase also
                // matches.
                for (int i = 0; i < seconds / 3; i++)
                {
                    Type("wait 3\ntree\n");
                    Thread.Sleep(3000);
                    if (Output.Contains(text)) return true;
                }
                return false;
            }

            public string Quit()
            {
                Type("quit\n");
                // Closing input after quit ends the Player's command reading. The exit wait is
                // capped at 60 s and its result is not checked.
                m_process.StandardInput.Close();
                m_process.WaitForExit(60000);
                return Output;
            }
        }

        static string RoleLogin(string output)
        {
            Match m = Regex.Match(output, @"角色登录成功 roleId:(\d+) name:(\S+)");
            Assert.True(m.Success, "no role logged in");
            // The whole matched line is returned, so roleId and name are compared together.
            return m.Value;
        }

        string StartAndLogIn(int port)
        {
            var player = new PlayerProcess(m_root, m_dir, port);
            Assert.True(player.WaitFor("角色登录成功", 120), "the start never logged in");
            Assert.True(player.WaitFor("MainPagePanel(Clone)", 30), "no main page");
            return player.Quit();
        }

        [Fact]
        public void FirstAndSecondStartReachTheMainPageWithTheSameRole()
        {
            StartServer();
            string out1 = StartAndLogIn(m_server.Http.Port);
            Assert.Contains("BaseDataState = 0", out1);
            Assert.Equal("2", File.ReadAllText(Path.Combine(m_dir, "maps_tropic01.dat")).Split(':')[1]);

            string out2 = StartAndLogIn(m_server.Http.Port);
            Assert.Equal(RoleLogin(out1), RoleLogin(out2));
            Assert.DoesNotContain("Exception", out1 + out2);

            // Back on the remote at the privacy notice is no consent.
            var player = new PlayerProcess(m_root, m_dir, m_server.Http.Port);
            Assert.True(player.WaitFor("PrivacyPolicyPanel(Clone)/Bg/RightBtn", 120), "no privacy notice");
            player.Type("send TvInputManager onKeyDown 4\nsend TvInputManager onKeyUp 4\nwait 2\nquit\n");
            try { player.Quit(); } catch (IOException) { } // already ended by the key
            // Consent would appear as AgreePrivacyPolicy in the saved prefs.
            Assert.DoesNotContain("AgreePrivacyPolicy", File.ReadAllText(Path.Combine(m_dir, "PlayerPrefs.json")));
        }

        [Fact]
        public void WithTheServerDownTheErrorDialogRetriesWhenPressed()
        {
            StartServer();
            int port = m_server.Http.Port;
            // The ports are kept before the stop so the restarted server answers at the same
            // addresses.
            var ports = new StandInOptions { HttpPort = port, RoutePort = m_server.Route.Port, CommonPort = m_server.Common.Port, GamePort = m_server.Game.Port };
            // The first start installs 1.0.0 and updates to 1.0.1; the second fetches the 1.0.1 base
            // data; from then on the base data is current (state 2) and the UI comes up first.
            StartAndLogIn(port);
            StartAndLogIn(port);
            m_server.Stop();
            // Nulled so Dispose does not stop it a second time.
            m_server = null;

            var down = new PlayerProcess(m_root, m_dir, port);
            const string button = "UICanvas(Clone)/Root/PopupRoot/DialogPanel(Clone)/Buttons/Button0";
            Assert.True(down.WaitFor(button, 90), "no error dialog");
            Assert.DoesNotContain("角色登录成功", down.Output);

            // The server is back before the click, so the retry can reach it.
            StartServer(ports);
            down.Type("click " + button + "\n");
            Assert.True(down.WaitFor("角色登录成功", 120), "the retry did not log in");
            down.Quit();
        }
    }
}
