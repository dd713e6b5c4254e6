/*
 * Shows download progress for one resource module chosen by the data passed to Show, and on
 * success closes itself and sends the player onward. Show reads the module type, name and optional
 * topic or map details, and starts the download and looping sounds. It then either takes over the
 * callbacks of a task already running in AssetModuleProxy or starts a new download, with Racing02
 * first pulling Racing01 through DownLoadGame01. Download callbacks only write m_downProcess,
 * which OnUpdate turns into the bar fill about every half second. Hide restores the current
 * scene's background music and stops the effect sound.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Common;
using Core;
using DG.Tweening;
using proxy;

namespace UI
{
    public class DownLoadPanel : UIBase
    {
        public Image m_proImage;                          //进度
        public GameObject m_dowmEffect;                         //下载特效

        private ResourceLoader.ModuleType m_modelType;        //模块类型
        private string m_name;                                  //类型名称
        private string m_type;
        private int m_topicID;                                //主题ID
        private int m_mapID;                                  //地图ID
        private string m_mapDoorName;                                  //门的名字

        private float m_timer;
        private int m_downProcess;                                  //完成下载进度
        
        private AssetModuleStatus m_state;

        /// <summary>
        /// Sets the layer, show style and the bundle and prefab names for this panel.
        /// </summary>
        public DownLoadPanel()
        {
            LayerType = UILayerType.Guide;       
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_downloadpanel";  
            AssetName = "DownLoadPanel.prefab";   
            HideNeedDestory = true;
        }

        /// <summary>
        /// Caches the progress image and effect object by child name; a missing "Progress" child
        /// makes GetComponent run on null and throw.
        /// </summary>
        public override void Init(GameObject go)
        {
            base.Init(go);
            m_proImage = Transform.Find("Progress").GetComponent<Image>();
            m_dowmEffect = Transform.Find("jiazai").gameObject;

            SetChildClick("CloseBtn", OnClickCloseBtn);
        }

        /// <summary>
        /// Stops the looping effect sound started in Show, so it does not outlive the panel when it
        /// is destroyed without Hide.
        /// </summary>
        public override void Destroy()
        {
            EventDispatcher.TriggerEvent("SettingEvent.StopEffectSound");
            base.Destroy();
        }

        /// <summary>
        /// Each listener added here must be removed with the same handler in RemoveNotify, or the
        /// dispatcher keeps calling a dead panel.
        /// </summary>
        public override void AddNotify()
        {
            base.AddNotify();

            EventDispatcher.AddEventListener<PanelType>("BroadcastCurTopUIPanel", OnBroadcastCurTopUIPanel);
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();

            EventDispatcher.RemoveEventListener<PanelType>("BroadcastCurTopUIPanel", OnBroadcastCurTopUIPanel);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        /// <summary>
        /// Reacts only when the UI manager names this panel as the TV top panel; key code 4 closes
        /// it.
        /// </summary>
        private void TvInputKeyUp(int keyCode)
        {
            if (UIManager.GetInstance().TvNeedTopPanel != PanelType.DownLoadPanel)
            {
                return;
            }

            if (keyCode == 4)
            {
                ClosePanel();
            }
        }

        /// <summary>
        ///     界面显示
        /// </summary>
        /// <param name="data"></param>
        /// <param name="showCallback"></param>
        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);

            // In the Main scene the close button is hidden, leaving download completion or key
            // code 4 as the ways to close.
            if (CustomScenesManager.GetInstance().CurGameScene == GameSceneType.Main)
            {
                Transform.Find("CloseBtn").gameObject.SetActive(false);
            }

            // Layout of data.data: [0] module type, [1] name, [2] topic id for Topics or map id
            // for Maps, [3] optional door name for Maps. For example, {Maps, name, 5, door} sets
            // m_mapID to 5 and m_mapDoorName to door. The casts throw if an element has another
            // type.
            if (data != null && data.data != null && data.data.Length > 1)
            {
                m_modelType = (ResourceLoader.ModuleType)data.data[0];
                // The lowercased enum name is the module type key for the proxy, the same form
                // DownLoadRes passes to DownloadAssetModule.
                m_type = m_modelType.ToString().ToLower();
                m_name = (string)data.data[1];

                if (m_modelType == ResourceLoader.ModuleType.Topics && data.data.Length > 2)
                {                    
                    if (data.data[2] != null)
                    {
                        m_topicID = (int)data.data[2];          //主题id
                    }
                }
                else if (m_modelType == ResourceLoader.ModuleType.Maps && data.data.Length > 2)
                {
                    if (data.data[2] != null)
                    {
                        m_mapID = (int)data.data[2];            //地图id
                    }
                    if (data.data.Length >= 4 && data.data[3] != null)
                    {
                        m_mapDoorName = (string)data.data[3];            //门的名字
                    }
                }
            }

            // If the data was missing or too short and the fields are still empty, no sound plays
            // and nothing downloads.
            if(string.IsNullOrEmpty(m_type) || string.IsNullOrEmpty(m_name))
            {
                return;
            }

            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", LocalizationConfig.GetInstance().GetVoiceNameWithLanguage(295000),LocalizationConfig.GetInstance().GetVoiceAssetBundelWithLanguage(295000));
            
            EventDispatcher.TriggerEvent("SettingEvent.StopMusic");
            EventDispatcher.TriggerEvent<string, string, bool>("SettingEvent.PlayEffectSoundLoop", Utils.GetAssetName(ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130003).AudioName, AssetSuffixEnum.ogg), ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130003).AbName, true);

            // Empties the bar before any progress arrives, since OnUpdate only writes it once
            // progress is positive.
            m_proImage.fillAmount = 0f;

            //防止重复下载资源包
            AssetModuleProxy proxy = ProxyManager.GetInstance().GetProxyByType<AssetModuleProxy>();
            m_state = proxy.GetAssetModuleStatus(m_type, m_name);
            // While any download or unzip is running, no second task is started. Instead the
            // running task's progress and finish callbacks are replaced with ones that drive this
            // panel.
            if (proxy.GetDownloadManager().IsTaskRunning() || proxy.BUnZiping)
            {
                Debug.Log("当前有任务在下载中");
                //给进度条加监听
                Action<int, long, long> downloadProcessCb = (arg1, arg2, arg3) =>
                {
                    // The GameObject check keeps callbacks from writing state once the panel has
                    // been destroyed.
                    if (GameObject != null)
                    {
                        m_downProcess = arg1;
                    }
                };

                //加完成监听
                Action<bool> downloadFinishCb = (isFinish) =>
                {
                    if (GameObject != null && isFinish)
                    {
                        m_downProcess = 0;

                        ClosePanel();

                        // The map panel is refreshed only when the proxy's current download type
                        // contains the lowercased "maps".
                        if (proxy.CurDownloadType.Contains(ResourceLoader.ModuleType.Maps.ToString().ToLower()))
                        {
                            EventDispatcher.TriggerEvent("MapPanel.InitMapPanelData");
                        }
                    }
                };

                //替换之前的进度和完成监听回调
                proxy.SetDownloadProcessCallback(downloadProcessCb);
                proxy.SetDownloadFinishCallback(downloadFinishCb);

            }
            else
            {
                // A module already at Finish needs no download, so the panel just closes.
                if (m_state != AssetModuleStatus.Finish)
                {
                    if(m_modelType == ResourceLoader.ModuleType.Games)
                    {
                        // Racing02 needs Racing01. If Racing01 is already Finish, Racing02
                        // downloads directly; otherwise DownLoadGame01 chains both downloads.
                        if (m_name == ResourceLoader.GameType.Racing02.ToString().ToLower()){
                            //方块射击游戏需要先下载跑酷
                            if (proxy.GetAssetModuleStatus(m_type, ResourceLoader.GameType.Racing01.ToString().ToLower()) == AssetModuleStatus.Finish)
                            {
                                DownLoadRes(m_modelType, m_name);
                            }
                            else
                            {
                                DownLoadGame01();
                            }
                        }
                        else
                        {
                            DownLoadRes(m_modelType, m_name);
                        }
                    }
                    else
                    {
                        DownLoadRes(m_modelType, m_name);
                    }
                }
                else
                {
                    ClosePanel();
                }
            }
        }

        public override void Hide()
        {
            base.Hide();
            // Looks up the MapMgr row by the current scene cast to int to find the background
            // music asset and its bundle.
            string musicAssetName = Utils.GetAssetName(ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById((int)CustomScenesManager.GetInstance().CurGameScene).BackGroudMusic, AssetSuffixEnum.ogg);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayMusic", musicAssetName, ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById((int)CustomScenesManager.GetInstance().CurGameScene).BGMAbname);
            
            EventDispatcher.TriggerEvent("SettingEvent.StopEffectSound");
        }

        /// <summary>
        /// Throttles bar updates: deltaTime accumulates and the bar updates only once the total
        /// passes 0.5 s, then resets to 0 and drops any overshoot. For example, frames of 0.2 s
        /// give 0.2, 0.4, 0.6, so the third frame updates. m_downProcess is a percent, so 45 fills
        /// 0.45; at 0 the fill is left as it is.
        /// </summary>
        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);

            m_timer += deltaTime;
            if (m_timer <= 0.5f)
            {
                return;
            }
            m_timer = 0f;

            if (m_downProcess > 0)
            {
                float fill = m_downProcess / 100f;
                if (fill >= 1)
                {
                    fill = 1;
                }
                m_proImage.fillAmount = Mathf.Clamp(fill, 0f, 1f);
            }
        }

        /// <summary>
        /// 游戏需要先下载第一个独立游戏
        /// </summary>
        private void DownLoadGame01()
        {
            //给进度条加监听
            Action<int, long, long> downloadProcessCb1 = (arg1, arg2, arg3) =>
            {
                // Racing01 progress is halved so it fills only the first half of the bar, for
                // example 100 becomes 50.
                if (GameObject != null)
                {
                    m_downProcess = arg1 / 2;
                }
            };

            //加完成监听
            Action<bool> downloadFinishCb1 = (isFinish) =>
            {
                // A failed Racing01 download ends the chain; Racing02 is never requested.
                if (!isFinish)
                {
                    return;
                }

                if (GameObject != null && isFinish)
                {
                    m_proImage.fillAmount = 1f;
                    m_downProcess = 0;

                    if (ProxyManager.GetInstance().GetProxyByType<ParentCenterProxy>().GetRestState())
                    {
                        return;
                    }
                }

                // This runs only once Racing01 finished, even after the panel is gone. Only
                // the rest state stops the Racing02 download.
                DownLoadRes(m_modelType, m_name);
            };

            // Same lowercased enum names that Show uses to check Racing01's status.
            string downloadType = ResourceLoader.ModuleType.Games.ToString().ToLower();
            string downloadName= ResourceLoader.GameType.Racing01.ToString().ToLower();

            ProxyManager.GetInstance().GetProxyByType<AssetModuleProxy>().DownloadAssetModule(downloadType, downloadName, downloadProcessCb1, downloadFinishCb1);
        }

        /// <summary>
        /// 下载资源
        /// </summary>
        /// <param name="type"></param>
        /// <param name="name"></param>
        private void DownLoadRes(ResourceLoader.ModuleType type, string name)
        {
            //给进度条加监听
            Action<int, long, long> downloadProcessCb = (arg1, arg2, arg3) =>
            {
                // Progress here is passed through as the raw percent.
                if (GameObject != null)
                {
                    m_downProcess = arg1;
                }
            };

            //加完成监听
            Action<bool> downloadFinishCb = (isFinish) =>
            {
                // Failures do nothing: with the panel alive this returns, and otherwise both later
                // blocks need isFinish.
                if (GameObject != null && !isFinish)
                {
                    return;
                }

                //解压地图模型完成，初始化门的位置
                if (type == ResourceLoader.ModuleType.Maps && isFinish)
                {
                    EventDispatcher.TriggerEvent("MapPanel.InitMapPanelData");
                }

                if (GameObject != null && isFinish)
                {
                    m_proImage.fillAmount = 1f;
                    m_downProcess = 0;

                    // The panel closes before any routing; in the rest state nothing further
                    // happens.
                    ClosePanel();

                    if (ProxyManager.GetInstance().GetProxyByType<ParentCenterProxy>().GetRestState())
                    {
                        //处于防沉迷状态，关闭界面退出
                        return;
                    }

                    // For games, the race jump happens only when OceanPanel is the top panel.
                    if (type == ResourceLoader.ModuleType.Games)
                    {
                        if (UIManager.GetInstance().CurTopPanel == PanelType.OceanPanel)
                        {
                            MyselfEntity m = OceanWorldManager.GetInstance().MyselfEntity;
                            m.Jump2Race(true);
                        }
                        
                    }
                    else if (type == ResourceLoader.ModuleType.Topics && m_topicID > 0)
                    {                                        
                        if (!ProxyManager.GetInstance().GetProxyByType<PurchaseProxy>().IsUnlockTopic(m_topicID))
                        {
                            UnityEngine.Events.UnityAction openShopCb = () =>
                            {
                                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ShopPanel, new UIData());
                            };

                            UIData data = new UIData();
                            data.data = new object[2] { 82, openShopCb };
                            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ParentCheckPanel, data);
                        }
                        else
                        {
                            ProxyManager.GetInstance().GetProxyByType<PracticeMainProxy>().EnterPractice(m_topicID);
                        }
                    }
                    else if (type == ResourceLoader.ModuleType.Topics && m_topicID == 0)
                    {
                        Debug.LogError("UIManager.GetInstance().CurTopPanel =" + UIManager.GetInstance().CurTopPanel);
                        if (UIManager.GetInstance().CurTopPanel == PanelType.KnowledgeLoadPanel)
                        {
                            EventDispatcher.TriggerEvent("KnowledgeProxy.KnowledgeFinishDownload");
                        }
                        else
                        {
                            EventDispatcher.TriggerEvent("MainPagePanel.MsgInitClassPanelData");
                            EventDispatcher.TriggerEvent("KnowledgeProxy.MsgKlgDownloadOpen");
                        }
                    }
                    else if (type == ResourceLoader.ModuleType.Maps)
                    {
                        // OceanPanel is destroyed before the scene changes. Without a door name
                        // the ocean scene loads by m_mapID cast to GameSceneType; with one, the
                        // game proxy requests login at that door.
                        EventDispatcher.TriggerEvent<PanelType>("DestoryUIPanel", PanelType.OceanPanel);
                        
                        if (m_mapDoorName == null)
                        {
                            CustomScenesManager.GetInstance().LoadOceanScene((GameSceneType)m_mapID, 0, 0);
                        }
                        else
                        {
                            //如果是从点击试玩去的话，按照传过来的door name 跳转到指定门
                            ProxyManager.GetInstance().GetProxyByType<GameProxy>().OnRequestLoginGameSceneByMapDoor(m_mapDoorName, m_mapID);
                        }
                    }
                }
            };

            ProxyManager.GetInstance().GetProxyByType<AssetModuleProxy>().DownloadAssetModule(type.ToString().ToLower(), name, downloadProcessCb, downloadFinishCb);
        }


        /// <summary>
        /// 关闭按钮
        /// </summary>
        private void OnClickCloseBtn()
        {
            // Hides this panel first, then checks the top panel. If KnowledgeLoadPanel is on top,
            // OceanPanel is shown with KnowledgeLoadPanel in its hide list.
            EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.DownLoadPanel);                   

            if (UIManager.GetInstance().CurTopPanel == PanelType.KnowledgeLoadPanel)
            {
                UIData data = new UIData();
                data.needHidePanelList.Add(PanelType.KnowledgeLoadPanel);
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.OceanPanel, data);       //返回大厅                
            }
        }

        /// <summary>
        ///     关闭界面
        /// </summary>
        private void ClosePanel()
        {
            EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.DownLoadPanel);
        }

        /// <summary>
        /// 层级管理器 告诉当前top界面是什么 用来播放特效
        /// </summary>
        private void OnBroadcastCurTopUIPanel(PanelType panel)
        {
            // The effect object is active only while this panel is the broadcast top panel.
            if (panel == PanelType.DownLoadPanel)
            {
                m_dowmEffect.SetActive(true);
            }
            else
            {
                m_dowmEffect.SetActive(false);
            }
        }
    }
}
