using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Common.SecurityUtil.Pool;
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
    /// The trial, real-money purchases and the wardrobe through the game's proxies and panels, a
    /// guest's never-paid role logged in to the server stand-in started in-process.
    /// </summary>
    public class ShopTests : IDisposable
    {
        /// <summary>
        /// The trailing slash matters: table loaders take a directory prefix that each table's file
        /// name is appended to.
        /// </summary>
        static readonly string DataConfig = Path.Combine(FindRepo(), "StreamingAssets/OceanGame/CopyFiles/DataConfig") + "/";
        readonly string m_dir;
        readonly StandInServer m_server;
        readonly List<KeyValuePair<PanelType, UIData>> m_shown = new List<KeyValuePair<PanelType, UIData>>();
        readonly Action<PanelType, UIData> m_onShow;
        static readonly IDataMgrBase[] Tables = { ParentCenterMgr.instance, Trail_NewMgr.instance, TopicMgr.instance, WareMgr.instance, Ware_androidMgr.instance,
            ErrorCode_zh_CNMgr.instance, Msg_zh_CNMgr.instance, shopMgr.instance, ClothesMgr.instance, AudioFilesMgr.instance };

        public ShopTests()
        {
            // Each test instance gets its own fresh directory. Because persistentDataPath points
            // here, the first login always makes a new guest that has never paid.
            m_dir = Path.Combine(Path.GetTempPath(), "shop-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(m_dir);
            Application.persistentDataPath = m_dir;
            // The trial lasts 1 s for a new account here (13001), 900 s for an older one (13002).
            File.WriteAllText(m_dir + "Globalconfig.txt", "ID\tValue1\n13001\t1\n13002\t900\n");
            // Globalconfig is loaded from the test directory, not DataConfig, so the trial lengths
            // written above are the ones the game sees.
            GlobalconfigMgr.instance.LoadDataFile(m_dir, null);
            foreach (IDataMgrBase table in Tables)
            {
                table.LoadDataFile(DataConfig, null);
            }

            // Port 0 lets the system pick free ports. The route port chosen is read back just
            // below.
            m_server = new StandInServer(new StandInOptions { HttpPort = 0, RoutePort = 0, CommonPort = 0, GamePort = 0, WwwRoot = m_dir });
            m_server.Start();
            AppConst.RouteServerIP = "127.0.0.1";
            AppConst.RouteServerPort = m_server.Route.Port;
            AppConst.ConsoleGameMode = false;
            // Main is created once per process and shared by later tests. It stays inactive, so
            // AddComponent runs none of its Awake or Start.
            if (TSingletonM<Main>.m_instance == null)
            {
                GameObject go = new GameObject("Main");
                go.SetActive(false);
                TSingletonM<Main>.m_instance = go.AddComponent<Main>();
            }
            TSingletonM<Main>.m_instance.CurGameState = GameState.Login;
            // The handler is kept in a field so that Dispose removes this same delegate. A fresh
            // lambda there would not match it.
            m_onShow = (type, data) => m_shown.Add(new KeyValuePair<PanelType, UIData>(type, data));
            EventDispatcher.AddEventListener<PanelType, UIData>(UIEventsType.ShowUIPanel, m_onShow);
            // The proxies start only after the server address and the panel listener are in place.
            TSingleton<ProxyManager>.GetInstance().InitProxy();

            Login();
            // Every test starts from a role that has never paid.
            Assert.Equal(VipType.Normal, Proxy<PurchaseProxy>().CurVipType);
        }

        /// <summary>
        /// The guest's login (a new guest first, the saved one after), up to the recharge state.
        /// </summary>
        void Login()
        {
            Proxy<LoginProxy>().IsGuest(true);
            Proxy<LoginProxy>().LoginRequest(Proxy<RoleDataProxy>().AccountType);
            // CurVipType stays NothingType until the login reply sets it, so any other value means
            // the role is logged in.
            Assert.True(Pump(() => Proxy<PurchaseProxy>().CurVipType != VipType.NothingType), "the guest's role did not log in");
        }

        public void Dispose()
        {
            // The proxies go first and the panel listener after them. The server is stopped before
            // the directory it serves from is deleted.
            TSingleton<ProxyManager>.GetInstance().OnDestory();
            EventDispatcher.RemoveEventListener<PanelType, UIData>(UIEventsType.ShowUIPanel, m_onShow);
            GlobalconfigMgr.instance.Release();
            foreach (IDataMgrBase table in Tables)
            {
                // Release is looked up on each table's own type. A table without a public Release
                // makes Invoke throw here.
                table.GetType().GetMethod("Release").Invoke(table, null);
            }
            PlayerLoop.Reset();
            m_server.Stop();
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// Runs the game's frames, timers and proxies until done or the time is up.
        /// </summary>
        static bool Pump(Func<bool> done, int seconds = 10)
        {
            // Returns false on timeout and leaves the assert to the caller. Pump(() => false, n)
            // just runs n seconds of frames.
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            while (DateTime.UtcNow < end)
            {
                PlayerLoop.RunFrame();
                TimerHeap.Tick();
                // The proxies advance a fixed 0.02 s per round, whatever time really passed.
                TSingleton<ProxyManager>.GetInstance().OnUpdate(0.02f);
                if (done())
                {
                    return true;
                }
                // The short sleep gives the in-process server's threads time to answer.
                Thread.Sleep(10);
            }
            return false;
        }

        bool Shown(PanelType type)
        {
            return m_shown.Exists(pair => pair.Key == type);
        }

        /// <summary>
        /// The panel the way UIManager opens it: its prefab from a blank bundle, Init, Show.
        /// </summary>
        GameObject Open(UIBase panel, UIData data)
        {
            // The empty bundle file lives in the test directory, so Dispose removes it.
            string bundlePath = m_dir + panel.AssetBundleName;
            File.WriteAllText(bundlePath, string.Empty);
            AssetBundle bundle = AssetBundle.LoadFromFile(bundlePath);
            GameObject go = UnityEngine.Object.Instantiate(bundle.LoadAsset<GameObject>(panel.AssetName));
            // Unload(false) frees the bundle but keeps the instantiated panel.
            bundle.Unload(false);
            panel.Init(go);
            panel.AddNotify();
            panel.Show(data, null);
            return go;
        }

        static void Click(GameObject root, string path)
        {
            // Find returns null for a wrong path, so a mistyped path fails here with a
            // NullReferenceException.
            ExecuteEvents.Execute(root.transform.Find(path).gameObject, new PointerEventData(null), ExecuteEvents.pointerClickHandler);
        }

        [Fact]
        public void NeverPaidRoleHasTheTrialUntilItsTimeIsUsed()
        {
            PurchaseProxy purchase = Proxy<PurchaseProxy>();
            // With the 1 s trial from Globalconfig, the trial both starts and ends within the
            // pump's time.
            Assert.True(Pump(() => purchase.isInTrail), "the never-paid role got no trial");
            Assert.True(purchase.IsUnlockTopic(101));
            Assert.True(Pump(() => Shown(PanelType.TrailNoticePanel)), "the trial's end showed no notice");

            // The next start, the trial's second used up: its topic stays locked.
            TSingleton<ProxyManager>.GetInstance().InitProxy();
            Login();
            // Once the role has at least 1 s of online time, the 1 s trial is used up.
            Assert.True(Pump(() => Proxy<PurchaseProxy>().accountTime >= 1), "the next start got no online time");
            // One more second of frames lets any late trial start show before it is checked.
            Pump(() => false, 1);
            Assert.False(Proxy<PurchaseProxy>().isInTrail);
            Assert.False(Proxy<PurchaseProxy>().IsUnlockTopic(101));
        }

        [Fact]
        public void UnpaidPurchaseSaysSoAndUnlocksNothing()
        {
            PurchasePanel panel = new PurchasePanel();
            // The 6 is the ware checked with HaveBuyGoods below.
            GameObject go = Open(panel, new UIData { data = new object[] { PanelToPurchase.Shop, 6 } });
            try
            {
                Click(go, "Wares/Ware0/BuyBtn");
                Assert.True(Pump(() => Shown(PanelType.DialogPanel)), "the unpaid purchase said nothing");
            }
            finally
            {
                // RemoveNotify sits in finally so a failed assert does not leave the panel
                // subscribed for later tests.
                panel.RemoveNotify();
            }

            // Find takes the first dialog shown. The wardrobe test uses FindLast, because dialogs
            // can pile up there.
            UIData dialog = m_shown.Find(pair => pair.Key == PanelType.DialogPanel).Value;
            Assert.Equal(ErrorMsgParse.GetContent(10007), dialog.data[1]);
            Assert.Equal(VipType.Normal, Proxy<PurchaseProxy>().CurVipType);
            Assert.False(Proxy<PurchaseProxy>().HaveBuyGoods(6));
            // A refused purchase leaves the panel open.
            Assert.True(go.activeSelf);
        }

        [Fact]
        public void WardrobeSellsForStarsAndRefusesWithTooFew()
        {
            // The role has 25 stars from its games; the next start reads them from the server.
            StandInRole role = m_server.World.FindAccount((int)Account.ACCOUNT_TYPE.Temp, Proxy<RoleDataProxy>().TempAccount).Roles[0];
            // Stars are set on the server's copy of the role. The client reads them only at login,
            // hence the new start below.
            role.Star = 25;
            TSingleton<ProxyManager>.GetInstance().InitProxy();
            Login();
            Assert.True(Pump(() => Proxy<ClothesProxy>().RoleClothesDic.Count > 0), "the wardrobe did not load");

            // No 3D ocean here: the panel opens over the main scene, where it leaves the ocean camera alone.
            CustomScenesManager scenes = TSingletonM<CustomScenesManager>.GetInstance();
            // The scene is a process-wide singleton, so it is restored in finally.
            GameSceneType scene = scenes.CurGameScene;
            scenes.CurGameScene = GameSceneType.Main;
            Application.streamingAssetsPath = Path.Combine(FindRepo(), "StreamingAssets");
            TSingletonM<GameObjPool>.GetInstance().Init(); // as Main does at start
            TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance().CreateAgent();
            ClothesPanel panel = new ClothesPanel();
            GameObject go = Open(panel, new UIData());
            try
            {
                Text stars = go.transform.Find("centerNode/leftPart/shell/Text").GetComponent<Text>();
                Assert.Equal("25", stars.text);

                // Hair for 10 stars: bought, worn, 15 left.
                ClothesItem hair = Item(go, 11010002);
                hair.GetComponent<Button>().onClick.Invoke();
                go.transform.Find("buyView/confirmBtn").GetComponent<Button>().onClick.Invoke();
                Assert.True(Pump(() => hair.select.activeSelf), "the hair was not bought");
                Assert.Equal("15", stars.text);
                Assert.False(hair.cost.activeSelf);
                Assert.Equal(15, role.Star);
                Assert.Contains(11010002, role.Goods);

                // A face for 20 stars: too few.
                go.transform.Find("centerNode/rightPart/suits/suit (1)").GetComponent<Button>().onClick.Invoke();
                ClothesItem face = Item(go, 11020002);
                face.GetComponent<Button>().onClick.Invoke();
                go.transform.Find("buyView/confirmBtn").GetComponent<Button>().onClick.Invoke();
                // There is no success state to wait for, so the pump just runs a fixed second.
                Pump(() => false, 1);
                UIData dialog = m_shown.FindLast(pair => pair.Key == PanelType.DialogPanel).Value;
                Assert.Equal(ErrorMsgParse.GetContent(10007), dialog.data[1]);
                Assert.True(face.cost.activeSelf);
                // Still 15: a refused purchase spends nothing.
                Assert.Equal(15, role.Star);
                Assert.DoesNotContain(11020002, role.Goods);
            }
            finally
            {
                panel.RemoveNotify();
                scenes.CurGameScene = scene;
            }
        }

        /// <summary>
        /// Includes inactive children and skips items without data. Returns null when no item has
        /// the id.
        /// </summary>
        static ClothesItem Item(GameObject panel, int shopId)
        {
            foreach (ClothesItem item in panel.GetComponentsInChildren<ClothesItem>(true))
            {
                if (item.data != null && item.data.ShopId == shopId)
                {
                    return item;
                }
            }
            return null;
        }
    }
}
