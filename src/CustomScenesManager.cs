/*
 * Switches the game between scenes: back to the main scene, into the ocean, battle, race, deep-sea
 * and ocean-land boss scenes, and back to login. Most entry points build a UIData whose callback
 * looks up a MapBean row, records m_curGameScene and calls LoadScene, and then hand that UIData to
 * a ShowUIPanel event for LoadingPanel. LoadScene loads the scene's asset bundle through
 * ResourceManagerNew and then runs the LoadSceneAsync coroutine, which reports progress and
 * finally invokes a completion action. Those completion actions set Main's CurGameState, notify
 * the server or initialise the scene's manager. The shared state is m_curGameScene plus the game
 * state held by Main.
 */
using Core;
using proxy;
using ResourceLoader;
using System;
using System.Collections;
using UI;
using UnityEngine;
using UnityEngine.SceneManagement;

// 自定义场景管理器
public class CustomScenesManager : TSingletonM<CustomScenesManager>
{
	/// <summary>
	/// Scene the manager records as current. The scene loaders set it inside their LoadingPanel
	/// callbacks just before loading. LoadMainSceneFromLogin and ReLoadMainSceneFromLogin set it to
	/// Main directly without loading anything. IsOnLandScene reads it.
	/// </summary>
	private GameSceneType m_curGameScene;
	/// <summary>
	/// Holds Time.realtimeSinceStartup, captured once LoadOceanScene passes its download check.
	/// Within this class only LoadOceanScene writes it, and it starts at zero.
	/// </summary>
	public static float loadingTime = 0.0f;
	/// <summary>
	/// The setter writes the field directly, so callers can change the recorded scene without
	/// loading anything.
	/// </summary>
	public GameSceneType CurGameScene
	{
		get { return m_curGameScene; }
		set { m_curGameScene = value; }
	}
	private void Awake()
	{
		// Keeps the manager alive across LoadSceneMode.Single loads. The LoadSceneAsync coroutine
		// runs on this object, and Unity stops a destroyed object's coroutines, so without this
		// the completion callbacks would not run once the old scene unloads.
		GameObject.DontDestroyOnLoad(this);
	}

    /// <summary>
    /// Enters the main page from login without loading a scene: the state becomes Login and the
    /// scene type Main before the waiting panel's bundle is requested. The caller's callback
    /// travels inside the MainPagePanel UIData, so it is only reached if the prefab loads. On a
    /// null prefab the error is logged and nothing else happens.
    /// </summary>
    public void LoadMainSceneFromLogin(Action callback)
    {
        AppConst.ConsoleGameMode = false;
        TSingletonM<Main>.GetInstance().CurGameState = GameState.Login;
        m_curGameScene = GameSceneType.Main;
        var rm = TSingleton<ResourceManagerNew>.GetInstance();
        var abName = "maps_tropic01_ui_waitingpanel";
        rm.LoadGameObjectAsync("WaitingPanel.prefab", abName, (go) => {
            if (go == null)
            {
                Debug.LogError("加载界面失败-->WaitingPanel.prefab");
                return;
            }

            // Parents with worldPositionStays false, then resets scale, rotation and position so
            // the panel sits at the WaitingRoot origin. Zero offsetMin and offsetMax make the rect
            // match its anchors.
            go.transform.SetParent(TSingletonM<UIManager>.GetInstance().WaitingRoot, false);
            go.transform.localScale = Vector3.one;
            go.transform.rotation = Quaternion.Euler(Vector3.zero);
            go.transform.localPosition = Vector3.zero;
            RectTransform rectTransform = go.GetComponent<RectTransform>();
            rectTransform.offsetMin = Vector2.zero;
            rectTransform.offsetMax = Vector2.zero;

            go.AddComponent<WaitingPanel>();
            // The bundle is unloaded only after the instance exists and its component is added.
            // The data object true is what MainPagePanel receives here; ReLoadMainSceneFromLogin
            // passes its reconnet flag in the same slot.
            rm.UnloadAssetByAssetBundleName(abName);
            var showUbData = new UIData()
            {
                callback = callback,
                data = new object[] { true }
            };
            EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, PanelType.MainPagePanel, showUbData);
            OceanWorldManager.GetInstance().PlayMainPageBgm();
            DataStatisticsManager.SetPointData("StartLoadMain", PointDataType.Guide,InterfaceType.PayInterface);
		});
       
	}

    /// <summary>
    /// Makes the same state changes as LoadMainSceneFromLogin, but without the waiting panel.
    /// MainPagePanel is shown at once with reconnet as its data and UpdatePanel in its hide list.
    /// </summary>
    public void ReLoadMainSceneFromLogin(Action callback, bool reconnet=true)
	{
		Debug.LogError("ReLoadMainSceneFromLogin");
        AppConst.ConsoleGameMode = false;
        TSingletonM<Main>.GetInstance().CurGameState = GameState.Login;
		m_curGameScene = GameSceneType.Main;

        var showPanelUbData = new UIData()
		{
			callback = callback,
			data = new object[] { reconnet }
		};
        showPanelUbData.needHidePanelList.Add(PanelType.UpdatePanel);
        EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, PanelType.MainPagePanel, showPanelUbData);
        OceanWorldManager.GetInstance().PlayMainPageBgm();
    }
    // 从其他场景返回主场景
    public void LoadMainSceneFromOther(PanelType showPanelType)
    {
        Debug.LogError("LoadMainSceneFromOther");
        var ubMain = new UIData();
        ubMain.needHidePanelList.Add(PanelType.LoginPanel);
        ubMain.needHidePanelList.Add(PanelType.OceanPanel);
         ubMain.needHidePanelList.Add(PanelType.UpdatePanel);
		ubMain.needHidePanelList.Add(PanelType.CreateRolePanel);       
		ubMain.needHidePanelList.Add(PanelType.QuestionMatchPanel);
		ubMain.needHidePanelList.Add(PanelType.RegisterAccountPanel);
        ubMain.needHidePanelList.Add(PanelType.MainPagePanel);    
        ubMain.needHidePanelList.Add(PanelType.PopupPanel);
        ubMain.needHidePanelList.Add(PanelType.ParentCenterPanel);
        // Two paths, chosen by Main's state. In Login, which is the state the main scene runs in,
        // no scene is loaded: the state goes to Transition, the target panel is shown with the
        // hide list, and its callback notifies the server and restores Login.
        if (TSingletonM<Main>.GetInstance().CurGameState == GameState.Login)
        {
            TSingletonM<Main>.GetInstance().CurGameState = GameState.Transition;
            ubMain.callback = delegate()
            {
                EventDispatcher.TriggerEvent(GameSceneEventsType.NotifyServerLoadingSceneFinish);
                TSingletonM<Main>.GetInstance().CurGameState = GameState.Login;
            };
            EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, showPanelType, ubMain);
        }
        else
        {
            // Otherwise LoadingPanel is shown first. Its callback loads the scene of map row 20101
            // by starting LoadSceneAsync directly, skipping the bundle load that LoadScene would
            // do. onFinish then notifies the server and raises LoadingFinish.
            TSingletonM<Main>.GetInstance().CurGameState = GameState.Transition;
            var onFinish = new Action(() => {
                EventDispatcher.TriggerEvent(GameSceneEventsType.NotifyServerLoadingSceneFinish);
                EventDispatcher.TriggerEvent(EventsType.LoadingFinish, new Action(() =>
                {
                    // Inside LoadingFinish's action, a fresh UIData hides LoadingPanel while the
                    // requested panel is shown. The state then returns to Login, ending the
                    // Transition set above.
                    UIData ub2 = new UIData();
                    ub2.needHidePanelList.Add(PanelType.LoadingPanel);
                    EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, showPanelType, ub2);
                    TSingletonM<Main>.GetInstance().CurGameState = GameState.Login;

                }));
            });
            var toMainScne = new Action(() => {
                MapBean appdataProvDataByCfg = ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById(20101);
                m_curGameScene = GameSceneType.Main;
                base.StartCoroutine(this.LoadSceneAsync(appdataProvDataByCfg.Map, onFinish));
            });
            ubMain.callback = toMainScne;
            EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, PanelType.LoadingPanel, ubMain);
        }
    }

	//加载海洋世界
	public void LoadOceanScene(GameSceneType sceneType,int topicID=0,int fishId=0)
	{
        // The bundle name is derived from the scene type's numeric value. Ocean001 skips the
        // download check; every other type must have its Maps module status at Finish.
        string abName = Common.Utils.GetMapModuleNameById((int)sceneType);

        if (sceneType != GameSceneType.Ocean001) {
            ResourceLoader.ModuleType moduleType = ResourceLoader.ModuleType.Maps;
            var assetManager = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<AssetModuleProxy>();
            bool status = assetManager.GetAssetModuleStatus(moduleType.ToString().ToLower(),abName)== AssetModuleStatus.Finish;
            if (!status)
            {
                // When the module is not downloaded, DownLoadPanel receives the module type,
                // bundle name and scene id. The method then returns without recording loadingTime
                // or changing any state.
                var hintUpdata = new UIData();
                hintUpdata.data = new object[] { moduleType, abName, (int)sceneType };
                EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, PanelType.DownLoadPanel, hintUpdata);
                return;
            }
        }
        loadingTime = Time.realtimeSinceStartup;
        // Runs after the scene load: notifies the server, switches the state to OceanGame and
        // builds the ocean world from the scene id and topicID.
        var onFinish = new Action(() => {
            EventDispatcher.TriggerEvent(GameSceneEventsType.NotifyServerLoadingSceneFinish);
            TSingletonM<Main>.GetInstance().CurGameState = GameState.OceanGame;
            OceanWorldManager.GetInstance().InitOceanWorld((int)sceneType, topicID);
        });
        var toOutOcean3 = new Action(() => {
            MapBean mapData = ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById((int)sceneType);
            m_curGameScene = sceneType;
            Debug.LogError(mapData.Map + "|" + mapData.AbName);
            // Creature loading is stopped before the current scene is replaced.
            TSingleton<CreatureEntityManager>.GetInstance().StopLoadCreatureIEnumtor();
            
            LoadScene(mapData.Map, mapData.AbName, onFinish);
        });
        var ubMain = new UIData();
        ubMain.callback = toOutOcean3;
        // This hide list goes with the LoadingPanel request, whose callback toOutOcean3 performs
        // the actual load.
        ubMain.needHidePanelList.Add(PanelType.LoginPanel);
        ubMain.needHidePanelList.Add(PanelType.MainRoleInfoPanel);
        ubMain.needHidePanelList.Add(PanelType.MainMenuPanel);
        ubMain.needHidePanelList.Add(PanelType.CreateRolePanel);
        ubMain.needHidePanelList.Add(PanelType.QuestionMatchPanel);
        ubMain.needHidePanelList.Add(PanelType.MapPanel);
        ubMain.needHidePanelList.Add(PanelType.PracticeMainPanel);
        ubMain.needHidePanelList.Add(PanelType.PopupPanel);
        ubMain.needHidePanelList.Add(PanelType.MainPagePanel);
        EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, PanelType.LoadingPanel, ubMain);
    }
    //加载答题战斗场景
    public void LoadBattleScene()
	{
        // Battle setup waits for the scene: QuestionMatchMgr is initialised and the state set to
        // Battle only once LoadScene completes. The battle map is always row 20201.
        var onFinish = new Action(() => {
			QuestionMatchMgr.GetInstance().Init();
			TSingletonM<Main>.GetInstance().CurGameState = GameState.Battle;
		});
        var toBattle = new Action(() =>
        {
            MapBean mapData = ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById(20201);
            m_curGameScene = GameSceneType.Battle;
            LoadScene(mapData.Map, mapData.AbName, onFinish);
        });
        var ubMain = new UIData();
        ubMain.callback = toBattle;
        ubMain.needHidePanelList.Add(PanelType.MainMenuPanel);
        ubMain.needHidePanelList.Add(PanelType.JoinMatchPanel);
        // MainPanel is destroyed outright, not hidden, before the loading panel appears.
        EventDispatcher.TriggerEvent(UIEventsType.DestoryUIPanel, PanelType.MainPanel);
        EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, PanelType.LoadingPanel, ubMain);
    }
	//加载赛马场景
	public void LoadRaceScene(GameSceneType sceneType)
	{
        // Race completion initialises RaceMgr and sets the Race state, then schedules the server
        // notification through TimerHeap instead of sending it immediately.
        var raceCallback = new Action(() =>
        {
            RaceMgr.GetInstance().Init();
            TSingletonM<Main>.GetInstance().CurGameState = GameState.Race;
            //已经切换到赛马场景了，为避免客户端看不到场景，延后发送数据，让客户端做场景加载
            Core.TimerHeap.AddTimer(1000, 0, () =>
            {
                EventDispatcher.TriggerEvent(GameSceneEventsType.NotifyServerLoadingSceneFinish);
            });
        });

        var loadRaceScene = new Action(() =>
        {
            MapBean mapData = ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById((int)sceneType);
            m_curGameScene = sceneType;
            LoadScene(mapData.Map, mapData.AbName, raceCallback);
        });
        var ubMain = new UIData();
        ubMain.callback = loadRaceScene;
        // JoinRacePanel and OceanPanel are destroyed before the loading panel is shown.
        // LoadDeepSeaBossScene and LoadOceanLandBossScene repeat this same sequence.
        EventDispatcher.TriggerEvent(UIEventsType.DestoryUIPanel, PanelType.JoinRacePanel);
        EventDispatcher.TriggerEvent(UIEventsType.DestoryUIPanel, PanelType.OceanPanel);
        EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, PanelType.LoadingPanel, ubMain);
    }
	//加载深海挑战场景
	public void LoadDeepSeaBossScene(GameSceneType sceneType)
	{
		// Unlike the ocean and race loaders, this completion callback sends no
		// NotifyServerLoadingSceneFinish. It only initialises DeepSeaBossMgr and sets DeepSeaBoss.
		var raceCallback = new Action(() =>
		{
			DeepSeaBossMgr.GetInstance().Init();
			TSingletonM<Main>.GetInstance().CurGameState = GameState.DeepSeaBoss;
		});

        var loadRaceScene = new Action(() =>
        {
            MapBean mapData = ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById((int)sceneType);
            m_curGameScene = sceneType;
            LoadScene(mapData.Map, mapData.AbName, raceCallback);
        });
        var ubMain = new UIData();
        ubMain.callback = loadRaceScene;
        EventDispatcher.TriggerEvent(UIEventsType.DestoryUIPanel, PanelType.JoinRacePanel);
        EventDispatcher.TriggerEvent(UIEventsType.DestoryUIPanel, PanelType.OceanPanel);
        EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, PanelType.LoadingPanel, ubMain);

    }

    //加载海陆boss房场景
    public void LoadOceanLandBossScene(GameSceneType sceneType)
    {
        // Completion sets OceanLandBoss and raises TriggerMsg.LoadSceneFinished in place of the
        // server notification the other loaders send.
        var raceCallback = new Action(() => {
            TSingletonM<Main>.GetInstance().CurGameState = GameState.OceanLandBoss;
        //已经切换到海陆boss场景了，为避免客户端看不到场景，海陆邀请门已经销毁，因此为区别其他场景的加载方式，加加载完成通知，延后发送数据
           EventDispatcher.TriggerEvent(TriggerMsg.LoadSceneFinished);
        });

        var loadRaceScene = new Action(() =>
        {
            // Map row 20304 and GameSceneType.OceanLandBoss are fixed, so the sceneType argument
            // does not affect which scene loads.
            MapBean mapData = ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById(20304);
            m_curGameScene = GameSceneType.OceanLandBoss;
            LoadScene(mapData.Map, mapData.AbName, raceCallback);
        });
        var ubMain = new UIData();
        ubMain.callback = loadRaceScene;
        EventDispatcher.TriggerEvent(UIEventsType.DestoryUIPanel, PanelType.JoinRacePanel);
        EventDispatcher.TriggerEvent(UIEventsType.DestoryUIPanel, PanelType.OceanPanel);
        EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, PanelType.LoadingPanel, ubMain);

    }

    // 服务器通知退出房间
    public void GotoLoginPanelTV()
	{
        // Goes through GoBackLoginPanel with no callback.
        GoBackLoginPanel();
	}

    // 退出回到登录界面
    public void GoBackLoginPanel(Action callback = null)
    {
        // A ClearUIPanel event is raised first. When the state is already Login, no scene loads;
        // LoginPanel is shown with a callback that sets Login, resets the logged-in server and
        // then runs the caller's callback.
        EventDispatcher.TriggerEvent(UIEventsType.ClearUIPanel);
        if (TSingletonM<Main>.GetInstance().CurGameState == GameState.Login)
        {
            var showPanelUbData = new UIData()
            {
                callback = delegate ()
                {
                    TSingletonM<Main>.GetInstance().CurGameState = GameState.Login;
                    ProxyManager.GetInstance().GetProxyByType<LoginProxy>().ResetLoginedServer();
                    if (callback != null)
                        callback();
                }
            };         
            EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, PanelType.LoginPanel, showPanelUbData);
        }
        else
        {
            // From any other state, LoadingPanel's callback loads map row 20101 through LoadScene.
            // When that finishes, LoadingFinish's action hides LoadingPanel, shows LoginPanel,
            // sets Login, resets the server and runs the callback.
            var showPanelCB = new Action(delegate ()
            {
                EventDispatcher.TriggerEvent(EventsType.LoadingFinish, new Action(() =>
                {
                    UIData ubMain = new UIData();
                    ubMain.needHidePanelList.Add(PanelType.LoadingPanel);
                    EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, PanelType.LoginPanel, ubMain);
                    TSingletonM<Main>.GetInstance().CurGameState = GameState.Login;
                    ProxyManager.GetInstance().GetProxyByType<LoginProxy>().ResetLoginedServer();

                    if (callback != null)
                        callback();
                }));
            });
            var turnMainLoginCB = new Action(delegate ()
            {
                MapBean appdataProvDataByCfg = ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById(20101);
                LoadScene(appdataProvDataByCfg.Map, appdataProvDataByCfg.AbName, showPanelCB);
            });

            var ubMain = new UIData();
            ubMain.callback = turnMainLoginCB;
            EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, PanelType.LoadingPanel, ubMain);
        }
    }

    //跨域登录回到登录界面
    public void GoBackLoginSceneAndReLogin( Action action)
    {
        // Unlike GoBackLoginPanel, this always reloads the map 20101 scene, even in the Login
        // state, and never shows LoginPanel. After LoadingFinish it sets Login, resets the
        // logged-in server and leaves the rest to action.
        EventDispatcher.TriggerEvent(UIEventsType.ClearUIPanel);
        var showPanelCB = new Action(delegate ()
        {
            EventDispatcher.TriggerEvent(EventsType.LoadingFinish, new Action(() =>
            {
                TSingletonM<Main>.GetInstance().CurGameState = GameState.Login;
                ProxyManager.GetInstance().GetProxyByType<LoginProxy>().ResetLoginedServer();
                //直接执行交叉登录的回调
                if (action != null)
                    action();
              
            }));
        });
        var turnMainLoginCB = new Action(delegate ()
        {
            MapBean appdataProvDataByCfg = ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById(20101);
            LoadScene(appdataProvDataByCfg.Map, appdataProvDataByCfg.AbName, showPanelCB);
        });

        var ubMain = new UIData();
        ubMain.callback = turnMainLoginCB;
        EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, PanelType.LoadingPanel, ubMain);
    }

    public  bool IsOnLandScene()
    {
        // Only Ocean004 counts as a land scene; every other value, including Main, returns false.
        if (m_curGameScene == GameSceneType.Ocean004)
        {
            return true;
        }
        return false;
    }

    // 退出回到登录界面
    public void GoBackLoginSceneAndReCheckVersion(Action action)
    {
        // The state check is the reverse of GoBackLoginPanel's. Outside Login the main scene is
        // reloaded the same way, but action runs before LoadingPanel is hidden. In Login,
        // LoadingPanel is hidden and action runs at once, with no scene load.
        EventDispatcher.TriggerEvent(UIEventsType.ClearUIPanel);
        if (TSingletonM<Main>.GetInstance().CurGameState != GameState.Login)
        {
            var showPanelCB = new Action(delegate ()
            {
                EventDispatcher.TriggerEvent(EventsType.LoadingFinish, new Action(() =>
                {
                    TSingletonM<Main>.GetInstance().CurGameState = GameState.Login;
                    ProxyManager.GetInstance().GetProxyByType<LoginProxy>().ResetLoginedServer();
                    if (action != null)
                        action();
                    EventDispatcher.TriggerEvent(UIEventsType.HideUIPanel, PanelType.LoadingPanel);
                }));
            });
            var turnMainLoginCB = new Action(delegate ()
            {
                MapBean appdataProvDataByCfg = ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById(20101);
                LoadScene(appdataProvDataByCfg.Map, appdataProvDataByCfg.AbName, showPanelCB);
            });

            var ubMain = new UIData();
            ubMain.callback = turnMainLoginCB;
            EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, PanelType.LoadingPanel, ubMain);
        }
        else
        {
            EventDispatcher.TriggerEvent(UIEventsType.HideUIPanel, PanelType.LoadingPanel);
            if(action!=null)
                action();
        }
    }
    // 通用场景切换同步，一般是主场景使用
    public void LoadScene(string sceneName, string abName, Action callback)
    {
        var scene = SceneManager.GetActiveScene();
        Debug.Log(scene.name + "---curseceneName" + sceneName);
        var curScene = SceneManager.GetActiveScene();

        // Scenes are compared by name only. If the active scene already has this name, nothing is
        // loaded and callback runs synchronously. Otherwise ResourceManagerNew loads the scene
        // with its asset bundle in Single mode, and its completion starts the LoadSceneAsync
        // coroutine, which carries callback to the end.
        if (curScene.name != sceneName)
        {
            ResourceManagerNew resMgr = TSingleton<ResourceManagerNew>.GetInstance();
            var load = new Action<UnityEngine.Object>(delegate (UnityEngine.Object obj)
            {
                base.StartCoroutine(this.LoadSceneAsync(sceneName, callback));
            });
            resMgr.LoadSceneAsync(sceneName, LoadSceneMode.Single,  abName, load);
        }
        else if (callback != null)
        {
            callback();
        }
    }
    // 进度条
    public IEnumerator LoadSceneAsync(string sceneName, Action callback)
    {
        // The name is checked again, so when the scene is already active the callback runs on the
        // coroutine's first step. Each loop pass waits 0.2 seconds, reports 50 times the progress
        // as an integer, then yields one frame. For example, progress 0.6 reports 30, so reports
        // stay within 0 to 50.
        if (SceneManager.GetActiveScene().name != sceneName)
        {
            AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);
            while (!async.isDone)
            {
                yield return new WaitForSeconds(0.2f);
                float curProgress = 50 * async.progress;
                EventDispatcher.TriggerEvent(EventsType.LoadingProgress, (int)curProgress);
                yield return null;
            }
        }
        // The callback runs only after isDone, once the new scene has loaded.
        if (callback != null)
        {
            callback();
        }
    }
}
