/*
 * Runs the game's login flow through its proxies against a StandInServer started in-process, then
 * checks the result on both the client's proxies and the server's World. Each test instance gets
 * its own temp directory, which serves as persistentDataPath, as the server's web root and as the
 * place for the blank bundles that Open loads. The constructor starts the server, points the route
 * address at it, gives Main the Login state, registers listeners that record each shown panel and
 * each login failure, and builds the proxies last so that their first panels are recorded. Tests
 * start a request, use Pump to wait on a condition, and then assert. Dispose undoes the setup in
 * reverse, including the static login flags a test may have changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Account;
using CLIENT;
using Core;
using Core.Network;
using Google.Protobuf;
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
    /// The login rules through LoginProxy and the rest of the game's proxies, against the
    /// server stand-in started in-process.
    /// </summary>
    public class LoginTests : IDisposable
    {
        /// <summary>
        /// Unique per instance through the GUID, so parallel test classes never share files;
        /// Dispose deletes it recursively.
        /// </summary>
        readonly string m_dir;
        readonly StandInServer m_server;
        /// <summary>
        /// m_shown and m_shownData grow together, so one index gives a panel type and the UIData it
        /// was shown with; tests look up the data of a panel by the index of its type.
        /// </summary>
        readonly List<PanelType> m_shown = new List<PanelType>();
        readonly List<UIData> m_shownData = new List<UIData>();
        /// <summary>
        /// The handlers are kept in fields because Dispose must remove the same delegate instances;
        /// a new lambda there would not match and the listener would stay registered.
        /// </summary>
        readonly Action<PanelType, UIData> m_onShow;
        /// <summary>
        /// Counts LoginFailMsg events, so the wrong-password test can wait for the value to rise
        /// above zero.
        /// </summary>
        int m_loginFailed;
        readonly Action m_onLoginFail;

        public LoginTests()
        {
            // The "N" format gives 32 hex digits without hyphens, which keeps the directory name a
            // single plain segment.
            m_dir = Path.Combine(Path.GetTempPath(), "login-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_dir);
            Application.persistentDataPath = m_dir;
            // The table is written before LoadDataFile reads it from the same directory, which is
            // passed with a trailing slash.
            File.WriteAllText(Path.Combine(m_dir, "ParentCenter.txt"), "Id\tType\tTimes\tCount\n5\t1\t1200\t0\n6\t2\t600\t0\n");
            // The load callback ignores its result.
            ParentCenterMgr.instance.LoadDataFile(m_dir + "/", (name, ok) => { });
            // The trial figures that follow a role login read the global config; a timer of the
            // last test may still read it, so it stays loaded.
            GlobalconfigMgr.instance.LoadDataFile(DataConfig, null);

            // Every listener asks for port 0, and the ports actually bound are read back from the
            // server after Start.
            m_server = new StandInServer(new StandInOptions { HttpPort = 0, RoutePort = 0, CommonPort = 0, GamePort = 0, WwwRoot = m_dir });
            m_server.Start();
            AppConst.RouteServerIP = "127.0.0.1";
            // The client reaches the other servers only through the route server, so only the
            // route address needs setting here.
            AppConst.RouteServerPort = m_server.Route.Port;
            AppConst.ConsoleGameMode = false;
            // IsServerDown is static and one test sets it, so each test starts from false.
            LoginProxy.IsServerDown = false;

            // The scene's Main, kept inactive so that it does not start the game.
            if (TSingletonM<Main>.m_instance == null)
            {
                // Kept across tests once made; a later test only resets its state.
                GameObject go = new GameObject("Main");
                go.SetActive(false);
                TSingletonM<Main>.m_instance = go.AddComponent<Main>();
            }
            TSingletonM<Main>.m_instance.CurGameState = GameState.Login;

            m_onShow = (type, data) => { m_shown.Add(type); m_shownData.Add(data); };
            // Registered before InitProxy, so panels shown while the proxies start are also
            // recorded.
            EventDispatcher.AddEventListener<PanelType, UIData>(UIEventsType.ShowUIPanel, m_onShow);
            m_onLoginFail = () => m_loginFailed++;
            EventDispatcher.AddEventListener("LoginEventType.LoginFailMsg", m_onLoginFail);
            TSingleton<ProxyManager>.GetInstance().InitProxy();
        }

        public void Dispose()
        {
            // Proxies go first so that nothing they trigger reaches a listener removed next; the
            // server stops before its web-root directory is deleted.
            TSingleton<ProxyManager>.GetInstance().OnDestory();
            EventDispatcher.RemoveEventListener<PanelType, UIData>(UIEventsType.ShowUIPanel, m_onShow);
            EventDispatcher.RemoveEventListener("LoginEventType.LoginFailMsg", m_onLoginFail);
            ParentCenterMgr.instance.Release();
            LoginProxy.IsServerDown = false;
            // WSStartTime is static and the server-down test sets it.
            LoginProxy.WSStartTime = 0;
            m_server.Stop();
            Directory.Delete(m_dir, true);
        }

        static bool RoleLogined()
        {
            // The condition most tests pump on: the login went through the account and role steps
            // and a role is logged in.
            return Proxy<LoginProxy>().CurLoginSucState == LoginProxy.LoginSucState.RoleLogined;
        }

        [Fact]
        public void GuestWithoutRoleGetsANewAccountAndARoleWithARandomName()
        {
            LoginProxy login = Proxy<LoginProxy>();
            RoleDataProxy roleData = Proxy<RoleDataProxy>();
            bool mainPage = false;
            Action onMainPage = () => mainPage = true;
            EventDispatcher.AddEventListener("LoginEventType.ShowMainPagePanel", onMainPage);
            try
            {
                // A fresh RoleDataProxy supplies the account type, and the assertions afterwards
                // expect it to have become Temp.
                login.IsGuest(true);
                login.LoginRequest(roleData.AccountType);
                // The listener is removed in finally, so a failed wait does not leave it to fire
                // in later tests.
                Assert.True(Pump(RoleLogined), "the guest login did not reach a logged-in role");
            }
            finally
            {
                EventDispatcher.RemoveEventListener("LoginEventType.ShowMainPagePanel", onMainPage);
            }

            Assert.Equal(ACCOUNT_TYPE.Temp, roleData.AccountType);
            // The server files the new account under the Temp type and the temp account name the
            // client saved.
            StandInAccount account = m_server.World.FindAccount((int)ACCOUNT_TYPE.Temp, roleData.TempAccount);
            Assert.NotNull(account);
            Assert.Equal(account.Id, roleData.PlayerID);
            // Assert.Single requires exactly one role, so a duplicate creation during login fails
            // here.
            StandInRole role = Assert.Single(account.Roles);
            // The server gives the role a name of its own, which the client must show unchanged.
            Assert.False(string.IsNullOrEmpty(role.Surface.Name));
            Assert.Equal(role.Surface.Name, roleData.CurRoleData().name);
            Assert.Equal(role.Surface.RoleId, roleData.GetCurRoleDataID());
            Assert.True(mainPage);
            Assert.Contains(PanelType.MainPagePanel, m_shown);
        }

        [Fact]
        public void SavedGuestLogsInAgainWithoutANewAccountOrRole()
        {
            LoginProxy login = Proxy<LoginProxy>();
            login.IsGuest(true);
            // The first guest login here passes NoUse, while the second passes whatever type the
            // reloaded proxy holds.
            login.LoginRequest(ACCOUNT_TYPE.NoUse);
            Assert.True(Pump(RoleLogined));
            string tempAccount = Proxy<RoleDataProxy>().TempAccount;
            string name = Proxy<RoleDataProxy>().CurRoleData().name;

            // A restart: the proxies are built again from the saved file.
            TSingleton<ProxyManager>.GetInstance().InitProxy();
            // Only the saved file can supply the same temp account to the rebuilt proxies.
            Assert.Equal(tempAccount, Proxy<RoleDataProxy>().TempAccount);
            Proxy<LoginProxy>().IsGuest(true);
            Proxy<LoginProxy>().LoginRequest(Proxy<RoleDataProxy>().AccountType);
            Assert.True(Pump(RoleLogined));

            Assert.Equal(tempAccount, Proxy<RoleDataProxy>().TempAccount);
            Assert.Equal(name, Proxy<RoleDataProxy>().CurRoleData().name);
            // Still one role: the second login reused the account and its role and made neither
            // anew.
            Assert.Single(m_server.World.FindAccount((int)ACCOUNT_TYPE.Temp, tempAccount).Roles);
        }

        [Fact]
        public void AccountLoginUsesTheAccountsExistingRole()
        {
            // The account and its role are placed in the server's World directly, before the
            // client does anything.
            StandInAccount account = m_server.World.AddAccount((int)ACCOUNT_TYPE.Phone, "13800000001", "sea-secret");
            COMMON.Surface surface = new COMMON.Surface();
            surface.Name = "Captain Kelp";
            surface.Job = 2;
            StandInRole role;
            // CreateRole returns 0 when it succeeds.
            Assert.Equal(0, m_server.World.CreateRole(account, surface, out role));

            Proxy<LoginProxy>().LoginRequest(ACCOUNT_TYPE.Phone, true, "13800000001", "sea-secret");
            Assert.True(Pump(RoleLogined));

            RoleDataProxy roleData = Proxy<RoleDataProxy>();
            Assert.Equal(ACCOUNT_TYPE.Phone, roleData.AccountType);
            Assert.Equal("13800000001", roleData.Phone);
            Assert.Equal(account.Id, roleData.PlayerID);
            Assert.Equal("Captain Kelp", roleData.CurRoleData().name);
            // The surface's Job field carries the sex: a Job of 2 reaches the client as
            // SexEnum.Girl.
            Assert.Equal(SexEnum.Girl, roleData.CurRoleData().sex);
            Assert.Single(account.Roles);
        }

        [Fact]
        public void AccountWithoutRoleCreatesTheRoleOfTheChosenAgeOnTheCreationPanelAndItLogsIn()
        {
            // These tables feed the creation panel; all of them are released in finally so later
            // tests start without them.
            CreateRoleMgr.instance.LoadDataFile(DataConfig, null);
            ClothesMgr.instance.LoadDataFile(DataConfig, null);
            CommonVoice_zh_CNMgr.instance.LoadDataFile(DataConfig, null);
            CommonVoice_ENMgr.instance.LoadDataFile(DataConfig, null);
            AudioFilesMgr.instance.LoadDataFile(DataConfig, null);
            Application.streamingAssetsPath = Path.Combine(FindRepo(), "StreamingAssets");
            var panel = new CreateRolePanelNew();
            try
            {
                m_server.World.AddAccount((int)ACCOUNT_TYPE.Email, "diver@example.org", "pw1");
                Proxy<LoginProxy>().LoginRequest(ACCOUNT_TYPE.Email, true, "diver@example.org", "pw1");
                // An account with no role leads the client to the creation panel rather than a
                // role login.
                Assert.True(Pump(() => m_shown.Contains(PanelType.CreateRolePanel)));
                Assert.False(Proxy<RoleDataProxy>().IsExistRole());

                TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance().CreateAgent(); // as Main does at start
                // The panel opens with the same UIData the client showed it with, found through
                // the parallel lists.
                GameObject go = Open(panel, m_shownData[m_shown.IndexOf(PanelType.CreateRolePanel)]);
                // The button names are the prefab's, spelling included.
                Click(go, "SelectSexPanel/GrilButton");
                Click(go, "SelectSexPanel/NextBtn");
                // The child taps one age, then another: only the last looks chosen, and is.
                Click(go, "SelectAgePanel/AgeToggleGroup/age3");
                Click(go, "SelectAgePanel/AgeToggleGroup/age9");
                // Child "2" of an age toggle is its chosen look, so only age9 may show it after
                // the second tap.
                Assert.False(go.transform.Find("SelectAgePanel/AgeToggleGroup/age3/2").gameObject.activeSelf);
                Assert.True(go.transform.Find("SelectAgePanel/AgeToggleGroup/age9/2").gameObject.activeSelf);
                // Confirming the age sends the creation, and the server's new role then logs in,
                // which the pump waits for.
                Click(go, "SelectAgePanel/NextBtn");
                Assert.True(Pump(RoleLogined));

                StandInRole role = Assert.Single(m_server.World.FindAccount((int)ACCOUNT_TYPE.Email, "diver@example.org").Roles);
                // The tapped age9 toggle gives Age 9, an unsigned value, on the server and then on
                // the client.
                Assert.Equal(9u, role.Surface.Age);
                // The chosen girl is stored as the Job value, matching how the existing role's Job
                // was read earlier.
                Assert.Equal((int)SexEnum.Girl, role.Surface.Job);
                Assert.Equal(role.Surface.Name, Proxy<RoleDataProxy>().CurRoleData().name);
                Assert.Equal(9u, Proxy<RoleDataProxy>().CurRoleData().age);
            }
            finally
            {
                panel.Destroy();
                CreateRoleMgr.instance.Release();
                ClothesMgr.instance.Release();
                CommonVoice_zh_CNMgr.instance.Release();
                CommonVoice_ENMgr.instance.Release();
                AudioFilesMgr.instance.Release();
                // The panel and the loaded tables may queue frame work, so PlayerLoop is reset
                // with the other cleanup.
                PlayerLoop.Reset();
            }
        }

        [Fact]
        public void RegisteredPhoneAccountLogsInAndGoesToRoleCreation()
        {
            // Registers the phone account and logs it in; with no role yet, the client goes on to
            // role creation.
            Proxy<LoginProxy>().CreatePhoneRequest("13900000002", "reef");
            Assert.True(Pump(() => m_shown.Contains(PanelType.CreateRolePanel)));

            StandInAccount account = m_server.World.FindAccount((int)ACCOUNT_TYPE.Phone, "13900000002");
            Assert.NotNull(account);
            // The server stores the password exactly as it was sent.
            Assert.Equal("reef", account.Password);
            Assert.True(Proxy<LoginProxy>().IsLoginedServer());
            Assert.Equal(ACCOUNT_TYPE.Phone, Proxy<RoleDataProxy>().AccountType);
            Assert.Equal(account.Id, Proxy<RoleDataProxy>().PlayerID);
        }

        [Fact]
        public void WrongPasswordShowsTheErrorDialogAndStaysLoggedOut()
        {
            m_server.World.AddAccount((int)ACCOUNT_TYPE.Phone, "13800000003", "right");
            Proxy<LoginProxy>().LoginRequest(ACCOUNT_TYPE.Phone, true, "13800000003", "wrong");
            // The failure event, not a timeout, ends the wait.
            Assert.True(Pump(() => m_loginFailed > 0));

            Assert.Contains(PanelType.DialogPanel, m_shown);
            Assert.False(Proxy<LoginProxy>().IsLoginedServer());
            // The server's Password result code is kept in LoginCode.
            Assert.Equal((int)LOGIN_ACCOUNT_RESULT_TYPE.Password, Proxy<LoginProxy>().LoginCode);
            // A failed login does not switch the saved account type to the one that was tried.
            Assert.NotEqual(ACCOUNT_TYPE.Phone, Proxy<RoleDataProxy>().AccountType);
        }

        /// <summary>
        /// Runs a coroutine of the game to its end, waiting on the web requests it yields.
        /// </summary>
        static void RunCoroutine(IEnumerator routine)
        {
            // The stack lets a yielded IEnumerator run to its end before its parent resumes, as
            // nested coroutines do. For example, an outer routine yields an inner one, the inner
            // one yields an AsyncOperation, and the loop sleeps until that is done. When the inner
            // routine ends it is popped, and the outer routine moves on.
            Stack<IEnumerator> stack = new Stack<IEnumerator>();
            stack.Push(routine);
            // One deadline covers the whole run, waits included; when it passes, the loop stops
            // and the method returns without throwing.
            DateTime end = DateTime.UtcNow.AddSeconds(20);
            while (stack.Count > 0 && DateTime.UtcNow < end)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                // Any other yielded value, such as null, only ends the step, and the next loop
                // pass advances the same routine.
                if (top.Current is IEnumerator inner)
                {
                    stack.Push(inner);
                }
                else if (top.Current is AsyncOperation operation)
                {
                    while (!operation.isDone && DateTime.UtcNow < end)
                    {
                        Thread.Sleep(5);
                    }
                }
            }
        }

        [Fact]
        public void ServerDownShowsTheNoticeAndNoLoginStarts()
        {
            // The server reports itself down with 120, and the client's WSStartTime is then
            // expected between 1 and 120.
            m_server.World.SetServerDown(120);
            m_server.World.Notice = "Back soon";
            AppConst.VersionServerUrl = m_server.VersionUrl;
            bool loginStarted = false;
            // The callback only records whether the version check went on to start a login.
            RunCoroutine(new LoginPanel().ConnectVerWebServer(() => loginStarted = true));

            Assert.True(LoginProxy.IsServerDown);
            Assert.InRange(LoginProxy.WSStartTime, 1, 120);
            int index = m_shown.IndexOf(PanelType.NoticeServerDownPanel);
            Assert.True(index >= 0);
            // The notice panel receives the server's notice text as the first item of its data.
            Assert.Equal("Back soon", m_shownData[index].data[0]);
            Assert.False(loginStarted);

            // A login asked for anyway only repeats the notice.
            m_shown.Clear();
            Proxy<LoginProxy>().IsGuest(true);
            Proxy<LoginProxy>().LoginRequest(ACCOUNT_TYPE.NoUse);
            // A condition that never holds makes Pump just let a short time pass; its result is
            // not checked.
            Pump(() => false, 1);
            // Exactly one panel, the notice again; no login panel and no error dialog.
            Assert.Equal(new[] { PanelType.NoticeServerDownPanel }, m_shown);
            Assert.False(Proxy<LoginProxy>().IsLoginedServer());
            // The guest login never reached the server, so no temp account was issued.
            Assert.Null(Proxy<RoleDataProxy>().TempAccount);
        }

        [Fact]
        public void OpenServerLetsTheVersionCheckStartTheLogin()
        {
            AppConst.VersionServerUrl = m_server.VersionUrl;
            bool loginStarted = false;
            RunCoroutine(new LoginPanel().ConnectVerWebServer(() => loginStarted = true));

            Assert.True(loginStarted);
            Assert.False(LoginProxy.IsServerDown);
            Assert.DoesNotContain(PanelType.NoticeServerDownPanel, m_shown);
            // The notice address comes from the version reply and points at the server's http
            // port.
            Assert.Equal("http://127.0.0.1:" + m_server.Http.Port + "/notice", AppConst.NoticeUrl);
        }

        /// <summary>
        /// Ends with a slash, like the directory given to ParentCenterMgr.
        /// </summary>
        static readonly string DataConfig = Path.Combine(FindRepo(), "StreamingAssets/OceanGame/CopyFiles/DataConfig") + "/";

        void GuestLogsIn()
        {
            Proxy<LoginProxy>().IsGuest(true);
            // Uses the account type the proxy holds, so after a restart the saved guest logs in
            // again instead of making a new one.
            Proxy<LoginProxy>().LoginRequest(Proxy<RoleDataProxy>().AccountType);
            Assert.True(Pump(RoleLogined));
        }

        /// <summary>
        /// Opens a panel the way UIManager does: its prefab from a blank bundle, Init, then Show.
        /// </summary>
        GameObject Open(UIBase panel, UIData data)
        {
            // A blank file under the bundle's name is written and loaded; the panel's prefab is
            // then asked of it by asset name.
            string bundlePath = Path.Combine(m_dir, panel.AssetBundleName);
            File.WriteAllText(bundlePath, string.Empty);
            AssetBundle bundle = AssetBundle.LoadFromFile(bundlePath);
            GameObject go = UnityEngine.Object.Instantiate(bundle.LoadAsset<GameObject>(panel.AssetName));
            // Unload(false) drops the bundle but leaves the instantiated object alive for the test
            // to use.
            bundle.Unload(false);
            panel.Init(go);
            panel.Show(data, null);
            return go;
        }

        static void Click(GameObject root, string path)
        {
            // Clicks go to the object at the path under the root, through the same event call that
            // a real pointer would reach.
            ExecuteEvents.Execute(root.transform.Find(path).gameObject, new PointerEventData(null), ExecuteEvents.pointerClickHandler);
        }

        [Fact]
        public void KickedDeviceReadsTheNoticeChoosesItsRoleAndTheKickScreenCloses()
        {
            // The error-code tables give the kick notice its text, and AudioFilesMgr backs the
            // panel's sounds.
            ErrorCode_zh_CNMgr.instance.LoadDataFile(DataConfig, null);
            ErrorCode_enMgr.instance.LoadDataFile(DataConfig, null);
            AudioFilesMgr.instance.LoadDataFile(DataConfig, null);
            Application.streamingAssetsPath = Path.Combine(FindRepo(), "StreamingAssets");
            int roleLogins = 0, roleLists = 0;
            Action<MessagePackage> onRoleLogin = mp => roleLogins++;
            Action onRoleList = () => roleLists++;
            try
            {
                GuestLogsIn();
                RoleDataProxy roleData = Proxy<RoleDataProxy>();
                ulong roleId = roleData.GetCurRoleDataID();

                // A second device logs in to the same account.
                using (TcpClient other = new TcpClient("127.0.0.1", m_server.Common.Port))
                {
                    ReqLoginAccount req = new ReqLoginAccount();
                    req.Type = (int)ACCOUNT_TYPE.Temp;
                    req.Account = roleData.TempAccount;
                    req.Token = roleData.TempToken;
                    // OnEncode turns the command and the serialized body into the frame the common
                    // server reads.
                    byte[] frame = new MessagePackage { command = (ushort)COMMON_MSG_ID.ReqLoginAccount, body = req.ToByteArray() }.OnEncode();
                    other.GetStream().Write(frame, 0, frame.Length);
                    // The wait stays inside the using block so the second connection is still open
                    // when the kick arrives.
                    Assert.True(Pump(() => m_shown.Contains(PanelType.KickUserPanel)));
                }
                // Registered only after the kick, so the counters see only the new login that
                // follows the notice.
                EventDispatcher.AddEventListener<MessagePackage>(((ushort)COMMON_MSG_ID.ResLoginRole).ToString(), onRoleLogin);
                EventDispatcher.AddEventListener("LoginEventType.LoginSuccessMsg", onRoleList);

                TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance().CreateAgent(); // as Main does at start
                // LastIndexOf picks the data of the latest KickUserPanel shown.
                GameObject go = Open(new KickUserPanel(), m_shownData[m_shown.LastIndexOf(PanelType.KickUserPanel)]);
                string notice = go.transform.Find("noticeView/content").GetComponent<Text>().text;
                // The notice must show the text of the KickLoginElsewhere code, not the raw "1".
                Assert.NotEqual("1", notice);
                Assert.Equal(ErrorMsgParse.GetContent(CommonServer.KickLoginElsewhere), notice);
                Assert.False(go.transform.Find("chooseRole").gameObject.activeSelf);

                // Leaving the notice logs the account in again and waits for the choice.
                m_shown.Clear();
                Click(go, "noticeView/confirm");
                // The role list must arrive, but no role may log in until a role is chosen; Pump
                // returning false within 1 proves that.
                Assert.True(Pump(() => roleLists > 0));
                Assert.False(Pump(() => roleLogins > 0, 1));
                Assert.False(go.transform.Find("noticeView").gameObject.activeSelf);
                Assert.True(go.transform.Find("chooseRole").gameObject.activeSelf);
                // A guest bound to nothing gets no slot to make a new role.
                Assert.False(go.transform.Find("chooseRole/roles/1").gameObject.activeSelf);

                Click(go, "chooseRole/roles/0");
                Click(go, "chooseRole/confirm");
                Assert.True(Pump(() => roleLogins > 0));
                // Choosing the first slot logs the same role in again.
                Assert.Equal(roleId, roleData.GetCurRoleDataID());
                int mainPage = m_shown.IndexOf(PanelType.MainPagePanel);
                Assert.True(mainPage >= 0);
                // The main page is shown with the kick panel in its list of panels to hide.
                Assert.Contains(PanelType.KickUserPanel, m_shownData[mainPage].needHidePanelList);
            }
            finally
            {
                EventDispatcher.RemoveEventListener<MessagePackage>(((ushort)COMMON_MSG_ID.ResLoginRole).ToString(), onRoleLogin);
                EventDispatcher.RemoveEventListener("LoginEventType.LoginSuccessMsg", onRoleList);
                ErrorCode_zh_CNMgr.instance.Release();
                ErrorCode_enMgr.instance.Release();
                AudioFilesMgr.instance.Release();
                PlayerLoop.Reset();
            }
        }

        /// <summary>
        /// The parent centre's role switch: another role's item, then OK, logs that role in, and
        /// the centre's tick moves to it at once.
        /// </summary>
        [Fact]
        public void ParentCentreRoleSwitchMovesTheTickToTheNewRole()
        {
            AudioFilesMgr.instance.LoadDataFile(DataConfig, null);
            Application.streamingAssetsPath = Path.Combine(FindRepo(), "StreamingAssets");
            StandInAccount account = m_server.World.AddAccount((int)ACCOUNT_TYPE.Phone, "13800000003", "tide");
            StandInRole first;
            // The first role made is Coral, and the login is expected to pick it.
            m_server.World.CreateRole(account, new COMMON.Surface { Name = "Coral" }, out first);
            m_server.World.CreateRole(account, new COMMON.Surface { Name = "Shell" }, out _);
            try
            {
                Proxy<LoginProxy>().LoginRequest(ACCOUNT_TYPE.Phone, true, "13800000003", "tide");
                Assert.True(Pump(RoleLogined));
                Assert.Equal(first.Surface.RoleId, Proxy<RoleDataProxy>().GetCurRoleDataID());
                TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance().CreateAgent(); // as Main does at start
                // The panel's data holds MainPagePanel's number.
                GameObject go = Open(new ParentCenterPanel(), new UIData { data = new object[] { (int)PanelType.MainPagePanel } });
                // Finds the item whose name text matches and returns its tick object.
                Func<string, GameObject> tick = name => Array.Find(go.GetComponentsInChildren<AccountCastingItem>(), item => item.m_nameText.text == name).m_tickObj;
                // One frame lets the panel fill its items before the ticks are read.
                PlayerLoop.RunFrame();
                Assert.True(tick("Coral").activeSelf);

                // The tick's parent holds the item's HeadBg, so the click selects the Shell item.
                Click(tick("Shell").transform.parent.gameObject, "HeadBg");
                Click(go, "Roles/ChangeSure/BtnOk");
                // The tick is checked after a single frame, before any pump, so it must move
                // without waiting for the server's reply; the pump below then waits for the login
                // itself.
                PlayerLoop.RunFrame();
                Assert.True(tick("Shell").activeSelf);
                Assert.False(tick("Coral").activeSelf);
                Assert.True(Pump(() => Proxy<RoleDataProxy>().CurRoleData().name == "Shell" && RoleLogined()));
            }
            finally
            {
                AudioFilesMgr.instance.Release();
                PlayerLoop.Reset();
            }
        }

        [Fact]
        public void AfterAReconnectTheAccountServiceStillKnowsTheAccount()
        {
            GuestLogsIn();
            NetworkProxy network = Proxy<NetworkProxy>();
            // A game session shows that the game connection is up, so there is something to
            // reconnect.
            Assert.True(Pump(() => !string.IsNullOrEmpty(network.GameSession)));

            // The connection drops; the game connects again and reconnects with its session.
            bool reconnected = false;
            // A Ret of 0 in the reconnect reply counts as success.
            Action<MessagePackage> onReconnect = mp => reconnected = ROLE.ResReconnect.Parser.ParseFrom(mp.body).Ret == 0;
            bool codeSent = false;
            Action onCode = () => codeSent = true;
            EventDispatcher.AddEventListener<MessagePackage>(((ushort)COMMON_MSG_ID.ResReconnectCommon).ToString(), onReconnect);
            EventDispatcher.AddEventListener("LoginEventType.LoginEventTypeSendCode", onCode);
            try
            {
                network.Disconnect();
                // Disconnect first, so the reconnect runs on a new connection carrying the old
                // session.
                network.OnReconnectCommonServerRequest();
                Assert.True(Pump(() => reconnected));

                // The logoff code request works only if the account service still ties the new
                // connection to the account; no dialog may show, and the server must hold a code.
                Proxy<LoginProxy>().GetCodeRequest_LogOff("13800000009");
                Assert.True(Pump(() => codeSent));
            }
            finally
            {
                EventDispatcher.RemoveEventListener<MessagePackage>(((ushort)COMMON_MSG_ID.ResReconnectCommon).ToString(), onReconnect);
                EventDispatcher.RemoveEventListener("LoginEventType.LoginEventTypeSendCode", onCode);
            }
            Assert.DoesNotContain(PanelType.DialogPanel, m_shown);
            Assert.NotNull(m_server.World.FindAccount((int)ACCOUNT_TYPE.Temp, Proxy<RoleDataProxy>().TempAccount).Code);
        }

        [Fact]
        public void ARenameAndTheOnlineDaysSurviveAServerRestart()
        {
            // With a state path set, the world is saved to that file.
            m_server.World.StatePath = Path.Combine(m_dir, "world.json");
            bool inScene = false;
            Action<MessagePackage> onScene = mp => inScene = true;
            // Waits for the scene login, because accountDay is checked only after it.
            EventDispatcher.AddEventListener<MessagePackage>(((ushort)GAME_MSG_ID.ResLoginSceneServer).ToString(), onScene);
            try
            {
                GuestLogsIn();
                Assert.True(Pump(() => inScene));
            }
            finally
            {
                EventDispatcher.RemoveEventListener<MessagePackage>(((ushort)GAME_MSG_ID.ResLoginSceneServer).ToString(), onScene);
            }
            Assert.Equal(1ul, Proxy<PurchaseProxy>().accountDay);
            Proxy<CommonProxy>().ChangeNameRequest("Nemo");
            Assert.True(Pump(() => Proxy<RoleDataProxy>().CurRoleData().name == "Nemo"));

            // A second server reads what the first one has written so far.
            lock (m_server.World) { } // the reply goes out before the request's save ends
            // The second server loads its World from the file the first one saved.
            StandInServer restarted = new StandInServer(new StandInOptions { HttpPort = 0, RoutePort = 0, CommonPort = 0, GamePort = 0, WwwRoot = m_dir, StatePath = m_server.World.StatePath });
            restarted.Start();
            try
            {
                // The client is moved to the new route port and rebuilt, and the guest logs in
                // with its saved temp account.
                AppConst.RouteServerPort = restarted.Route.Port;
                TSingleton<ProxyManager>.GetInstance().InitProxy();
                GuestLogsIn();
                Assert.Equal("Nemo", Proxy<RoleDataProxy>().CurRoleData().name);
                Assert.True(Pump(() => Proxy<PurchaseProxy>().accountDay == 1));
            }
            finally
            {
                // Only this server is stopped here; m_server is stopped in Dispose.
                restarted.Stop();
            }
        }
    }
}
