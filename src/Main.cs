/*
 * Boots the game and then services it every frame. Awake first reads SERVER.txt from streaming
 * assets through SetConstItor, which fills AppConst. Only then do the deferred start-up steps run:
 * they initialize the managers, check the base data, query the version server for route and
 * resource URLs, load the UICanvas and open UpdatePanel. UpdatePanel's callback loads the config
 * tables, contacts the version server, runs VersionManagerNew.CheckVersion and then the hotfix
 * check, and finally builds the game UI and loads the main scene. All of this passes from step to
 * step through callbacks and coroutines on this object, sharing the AppConst statics and the
 * m_uiMgrTemp / m_bInitUISuc fields. Update ticks timers, proxies and pools, and handles the
 * Android back key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ResourceLoader;
using UI;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Networking;
using XLua;
using LitJson;
using proxy;
using Core;
using Common.SecurityUtil.Pool;

using Common;


public class Main : TSingletonM<Main>
{
    /// <summary>
    /// Event name that OnApplicationPause broadcasts together with the pause flag; listeners must
    /// subscribe with this exact string.
    /// </summary>
    public static string OnApplicationPauseMsg = "OnApplicationPauseMsg";
    private GameObject m_loadingPanel;
    /// <summary>
    /// Holds the update-phase UI root across the scene change; the callback in __InitGame destroys
    /// it once the main scene load reports back.
    /// </summary>
    private GameObject m_oldUIRoot;
    /// <summary>
    /// UIManager on the canvas loaded for the update phase; __InitUIForGame retires it and loads a
    /// fresh canvas for the game.
    /// </summary>
    private UIManager m_uiMgrTemp;
    private GameState m_curGameState;

    /// <summary>
    /// Bundle and asset names for the UICanvas prefab, used by both __InitUIForUpdate and
    /// __InitUIForGame; each load unloads this bundle as soon as the instance exists.
    /// </summary>
    string UICanvasAbName = "maps_tropic01_ui_uicanvas";
    string UICanvasAssetName = "UICanvas.prefab";

    public static int DeviceLevel;

    /// <summary>
    /// Gates the Android back key in Update: reset to false when Awake's deferred action starts,
    /// set to true once the update canvas has loaded.
    /// </summary>
    private bool m_bInitUISuc = false;
    /// <summary>
    /// Mirrors the last OnApplicationPause flag for IsApplicationPause.
    /// </summary>
    private bool m_applicationPause = false;

    public Main()
    {

    }

    public GameState CurGameState
    {
        get
        {
            return m_curGameState;
        }
        set
        {
            m_curGameState = value;
        }
    }

    /// <summary>
    /// Keeps the screen awake, configures crash reporting and records start-up points, then starts
    /// SetConstItor with tempAction. Initialization is deferred into that action because it needs
    /// the DebugMode and server URLs that SetConstItor assigns.
    /// </summary>
    private void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Runs before SERVER.txt is read, so this branch sees AppConst.DebugMode as it stood
        // before SetConstItor assigns it.
        if (!AppConst.DebugMode)
        {
            BuglyAgent.ConfigDebugMode(true);
            BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID_RELEASE");
        }
        else
        {
            BuglyAgent.ConfigDebugMode(false);
            BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID_DEBUG");
        }
        BuglyAgent.EnableExceptionHandler();
        BuglyAgent.ConfigAutoReportLogLevel(LogSeverity.LogException);

        // Each progress point is reported twice under the same key, once through
        // DataStatisticsManager and once through YouMengManager; these two calls run before either
        // manager's Init inside tempAction.
        DataStatisticsManager.SetPointData("StartApp", PointDataType.Guide);
        YouMengManager.SetGuideData("StartApp");
        // 统计启动app前门
        DataStatisticsManager.SetPointData("StartApp2.5", PointDataType.Guide);

        // Runs only after SetConstItor has parsed SERVER.txt, so the DebugMode checks inside see
        // the configured value.
        Action tempAction = delegate() 
        {
            // 去掉调试界面 debug 模式会自动加载这个 reporter
            if(!AppConst.DebugMode)
            {
                GameObject reporterObj = GameObject.Find("Reporter");
                if(null != reporterObj)
                {
                    GameObject.Destroy(reporterObj);
                }
            }
            // Adds the listener only when this object lacks one, so no duplicate AudioListener
            // component is created.
            if (gameObject.GetComponent<AudioListener>() == null)
            {
                gameObject.AddComponent<AudioListener>();
            }
            m_bInitUISuc = false;

            TSingleton<AppSettings>.GetInstance().Init();

            TSingletonM<TvInputManager>.GetInstance().Init();
            TSingletonM<SoundManager>.GetInstance().Init();
            TSingleton<YouMengManager>.GetInstance().Init();
            TSingletonM<DataStatisticsManager>.GetInstance().Init();
            TSingleton<LocalizationConfig>.GetInstance().Init();
            TSingletonM<GameObjPool>.GetInstance().Init();

            // Debug builds get an FPS counter. Release builds switch off the Unity logger, so the
            // Debug.Log calls after this point print nothing there.
            if (AppConst.DebugMode)
            {
                gameObject.AddComponent<FPSCounter>();
            }
            else
            {
                Debug.unityLogger.logEnabled = false;
            }

            // Requires the scene to already contain UICanvas/Root/NormalRoot. Its optional
            // DownloadBaseData child is the panel used while base data downloads.
            GameObject uiRoot = GameObject.Find("UICanvas/Root/NormalRoot");
            var actWeb = uiRoot.transform.Find("DownloadBaseData");
            if(actWeb != null)
            {
                m_goDownloadBaseData = actWeb.gameObject;
            }
            else
            {
                Debug.LogError("****** m_goDownloadBaseData = null");
            }

            // Runs once the streaming-asset patch data has loaded. Base data state 2 goes straight
            // to __CheckVersion. Any other state first queries the version server, then shows the
            // download panel, whose result comes back through DownloadBaseDataCallback.
            Action tempActWeb = () =>
            {
                Debug.LogError("****** before  GetBaseDataState");
                int baseDataState = TSingleton<VersionManagerNew>.GetInstance().GetBaseDataState();
                Debug.LogWarning("****** BaseDataState = " + baseDataState);
                if (baseDataState != 2)
                {
                    Action tempAction1 = delegate ()
                    {
                        if (m_goDownloadBaseData != null)
                        {
                            m_goDownloadBaseData.SetActive(true);
                        }
                        else
                        {
                            Debug.LogError("****** tempActWeb m_goDownloadBaseData = null");
                            // Without the download panel nothing can reach
                            // DownloadBaseDataCallback, so the flow moves straight on to the
                            // version check.
                            __CheckVersion();
                        }
                    };
                    Debug.LogError("****** before  GetVerWebServerInfo");
                    StartCoroutine(GetVerWebServerInfo(tempAction1));
                }
                else
                {
                    __CheckVersion();
                }
            };
            Debug.LogError("****** before  LoadStreamingAssetPathPatchData");
            TSingleton<VersionManagerNew>.GetInstance().LoadStreamingAssetPathPatchData(tempActWeb);

            // Keeps this component's GameObject alive across scene loads; because it sits inside
            // the deferred action, it takes effect only after SERVER.txt has been processed.
            DontDestroyOnLoad(this);
        };

        IEnumerator coroutine = SetConstItor(tempAction);
        StartCoroutine(coroutine);

        // Passing false re-enables collisions between the OceanGround and Fish layers; this runs
        // at once, without waiting for the config coroutine.
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("OceanGround"), LayerMask.NameToLayer("Fish"), false);
    }

    
    /// <summary>
    /// Receives the base-data download result. It marks the persistent asset path as new and hides
    /// the panel in both cases, but continues to __CheckVersion only when isOk is true.
    /// </summary>
    public void DownloadBaseDataCallback(bool isOk)
    {
        ResourceManagerNew.persistantAssetPathIsNew = true;

        m_goDownloadBaseData.SetActive(false);
        if(isOk)
        {
            __CheckVersion();
        }
    }

    /// <summary>
    /// Download panel found under NormalRoot in Awake; null when that child is missing, in which
    /// case tempAction1 skips the panel.
    /// </summary>
    GameObject m_goDownloadBaseData;

    /// <summary>
    /// POSTs channel id, app version, device id and package name as UTF-8 JSON to
    /// AppConst.VersionServerUrl. On code 200 it copies the route server ip/port/sid and the
    /// notice, APK and bundle URLs into AppConst, then invokes action. Other outcomes go to the
    /// retry/quit dialog.
    /// </summary>
    public IEnumerator GetVerWebServerInfo(Action action)
    {
        //加载动画、提示框 防止用户做其他操作
        WaitingPanel.Open(5f, true, 0.5f);

        JsonData jsonData = new JsonData();
        jsonData["channel_id"] = AppConst.GetChannelID();
        // The version sent comes from VersionManagerNew's latest patch data, whereas
        // ConnectVerWebServer derives it from the patch data passed to it.
        jsonData["version"] = AppConst.GetAppVersion(TSingleton<VersionManagerNew>.GetInstance().GetLatestPatchData());
        jsonData["device"] = Common.Utils.GetDeviceUniqueIdentifier();
        jsonData["pkg_name"] = Application.identifier;

        string jsonStr = jsonData.ToJson();
        Debug.Log(jsonStr);

        Debug.Log("VersionServerUrl = " + AppConst.VersionServerUrl);

        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(jsonStr);

        UnityWebRequest www = new UnityWebRequest(AppConst.VersionServerUrl, "POST");
        www.uploadHandler = new UploadHandlerRaw(bytes);
        www.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
        www.downloadHandler = new DownloadHandlerBuffer();
        // A request that exceeds 15 seconds ends as a network error and takes the dialog path
        // below.
        www.timeout = 15;
        yield return www.SendWebRequest();

        DataStatisticsManager.SetPointData("FinishConnectWebServer", PointDataType.Guide);
        YouMengManager.SetGuideData("FinishConnectWebServer");

        // A body that lacks the substring "code" is treated like a transport failure, before any
        // JSON parsing is attempted.
        if (www.isHttpError || www.isNetworkError || !www.downloadHandler.text.Contains("code"))
        {
            Debug.LogError("GetVerWebServerInfo www.errr = " + www.error);

            OnGetVerWebServerInfoHttpError(action);
        }
        else
        {
            // 返回动画、倒计时关闭
            WaitingPanel.Close(false);

            JsonData webPageInfo = JsonMapper.ToObject(www.downloadHandler.text);

            Debug.Log(webPageInfo.ToJson());

            int code = (int)webPageInfo["code"];
            if (code == 200)
            {
                JsonData jsonResult = webPageInfo["result"];
                JsonData verData = jsonResult["version"];

                // login_url carries a JSON document as a string, so it is parsed a second time to
                // reach ip, port and sid.
                string loginUrlData = (string)verData["login_url"];

                JsonData loginObj = JsonMapper.ToObject(loginUrlData);
                string ip = (string)loginObj["ip"];
                int port = (int)loginObj["port"];
                int sid = (int)loginObj["sid"];

                AppConst.RouteServerIP = ip;
                AppConst.RouteServerPort = port;
                AppConst.RouteServerSid = sid;

                AppConst.NoticeUrl = (string)verData["notice_url"];
                AppConst.DownLoadApkUrl = (string)verData["down_load_url"];

                AppConst.resourceServerURL = (string)verData["bundle_url"];

                if(action != null)
                {
                    action();
                }
                Debug.Log("Succcess GetVerWebServerInfo ip : " + AppConst.RouteServerIP + "  port : " + AppConst.RouteServerPort + " sid:" + AppConst.RouteServerSid);
            }
            else
            {
                Debug.LogError("GetVerWebServerInfo result : " + code + " msg : " + (string)webPageInfo["msg"]);

                OnGetVerWebServerInfoHttpError(action);
            }
        }
    }

    /// <summary>
    /// Shows error dialog 10001 with two handlers. The "100004" handler restarts
    /// GetVerWebServerInfo with the same action, so the user can retry any number of times. The
    /// "360014" handler quits the application.
    /// </summary>
    void OnGetVerWebServerInfoHttpError(Action action)
    {
        DialogAction dialogAction = new DialogAction();
        Action actionOK = delegate ()
        {
            StartCoroutine(GetVerWebServerInfo(action));
        };

        Action actionAccess = delegate ()
        {
            Application.Quit();
        };

        dialogAction.Add("100004", actionOK);
        dialogAction.Add("360014", actionAccess);

        TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(10001, dialogAction);
    }

    /// <summary>
    /// Waits 0.5 seconds of scaled game time before calling Bootstrap.reboot_app; it must be
    /// started as a coroutine to have any effect.
    /// </summary>
    public IEnumerator Restart()
    {
        Debug.LogError("准备重启");
        yield return new WaitForSeconds(0.5f);
        Bootstrap.reboot_app();
    }

    /// <summary>
    /// Reads SERVER.txt with UnityWebRequest, which can also read StreamingAssets on platforms
    /// where it is not a plain directory. It copies debug mode, server addresses, URLs, channel and
    /// server type into AppConst, ChannelConst and ServerConst, then invokes cb.
    /// </summary>
    public IEnumerator SetConstItor(Action cb)
    {
        string path = string.Empty;
        path += AppConst.streamingAssetsPath + "SERVER.txt";
        UnityWebRequest request = UnityWebRequest.Get(path);

        yield return request.SendWebRequest();
        if (request.error != null)
        {
            Debug.LogError("SetConst failed" + request.error);
            yield return null;
        }

        Debug.Log((request.downloadHandler.text));

        // JsonUtility maps JSON fields onto AppJsonCfgObj by name; fields absent from the file
        // keep their defaults.
        AppJsonCfgObj appJsonObj = JsonUtility.FromJson<AppJsonCfgObj>(request.downloadHandler.text);
        AppConst.DebugMode = appJsonObj.DebugModel;
        AppConst.RouteServerIP = appJsonObj.RouteServerIP;
        AppConst.RouteServerPort = appJsonObj.RouteServerPort;
        AppConst.videoURL = appJsonObj.videoURL;
        AppConst.HttpServerUrl = appJsonObj.HttpServerUrl;
        AppConst.resourceServerURL = appJsonObj.resourceServerURL;
        AppConst.VersionServerUrl = appJsonObj.VersionServerUrl;
        AppConst.LockedQrcodeUrl = appJsonObj.LockedQrcodeUrl;
        ChannelConst.channelType = appJsonObj.Channel;

        // 该渠道暂时关闭支付
        if (ChannelConst.channelType == ChannelDefine.PRINELIN)
        {
            Debug.LogError("当前渠道为Taoyun,关闭支付！");
            AppConst.IsOpenPurchase = false;
        }

        ServerConst.ServerType = appJsonObj.Server;

        // Runs after ServerType is assigned and overwrites the VersionServerUrl just read from the
        // file.
        RedirectVersionUrl();

        request.Dispose();
        // cb runs only after every constant is assigned and the request is disposed, which is what
        // Awake's deferred action relies on.
        if (cb != null)
        {
            cb();
        }
    }

    /// <summary>
    /// Picks the version endpoint from ServerConst.ServerType. The two test types and the TV type
    /// share one endpoint, overseas official has its own, and every other type falls to the last
    /// branch.
    /// </summary>
    private void RedirectVersionUrl()
    {
        if (ServerConst.ServerType == ServerDefine.SERVER_LOCAL_TEST || ServerConst.ServerType == ServerDefine.SERVER_OVERSEAS_TEST || ServerConst.ServerType == ServerDefine.SERVER_TV)
        {
            AppConst.VersionServerUrl = "http://203.0.113.17:9701/ClientVersion/get";
        }
        else if (ServerConst.ServerType == ServerDefine.SERVER_OVERSEAS_OFFICIAL)
        {
            AppConst.VersionServerUrl = "http://admin.overseas-version.example:9501/ClientVersion/get";
        }
        else
        {
            AppConst.VersionServerUrl = "http://officialadmin.version.example:9501/ClientVersion/get";
        }
        Debug.Log("RedirectVersionUrl:" + AppConst.VersionServerUrl + " serverTyp:" + ServerConst.ServerType);
    }

    public bool IsApplicationPause()
    {
        return m_applicationPause;
    }

    /// <summary>
    /// Points DataSetMgr at the table path that ExcelConfig chooses for isLaucher, loads the tables
    /// asynchronously, then initializes the proxies and calls callback. Proxies start only after
    /// the tables have loaded. Clearing callback means that even if InitDataTab fires its
    /// completion more than once, callback still runs only once.
    /// </summary>
    private void __LoadGameConfig(bool isLaucher, Action callback)
    {
        // 1.Data
        DataSetMgr.prePath = ExcelConfig.GetPath(isLaucher);
        // Real time since start-up, so the logged load duration ignores time scale.
        var sTime = Time.realtimeSinceStartup;
        DataSetMgr.InitDataTab(() =>
        {
            Debug.Log("加载表花费时间:" + (Time.realtimeSinceStartup - sTime));
            DataStatisticsManager.SetPointData("StartInitProxyManagerBeforUpdate", PointDataType.Guide);
            YouMengManager.SetGuideData("StartInitProxyManagerBeforUpdate");
            TSingleton<ProxyManager>.GetInstance().InitProxy();
            DataStatisticsManager.SetPointData("FinishInitProxyManagerBeforUpdate", PointDataType.Guide);
            YouMengManager.SetGuideData("FinishInitProxyManagerBeforUpdate");
            if (null != callback)
            {
                callback();
                callback = null;
            }
        });
    }

    /// <summary>
    /// Reports reachability synchronously: the callback gets false only for NotReachable and true
    /// for any other state; a null callback is skipped.
    /// </summary>
    private void __CheckNetwork(Action<bool> callback)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (callback != null)
            {
                callback(false);
            }
        }
        else
        {
            if (callback != null)
            {
                callback(true);
            }
        }
    }


    /// <summary>
    /// With no reachability it turns on AppConst.ConsoleGameMode, but the flow continues either
    /// way: patch data reloads, then __InitUIForUpdate runs. FilterHelper.Init is called as soon as
    /// LoadStreamingAssetPathPatchData returns, independent of tempAction.
    /// </summary>
    private void __CheckVersion()
    {
        __CheckNetwork((isConnect) =>
        {
            if(!isConnect)
            {
                AppConst.ConsoleGameMode = true;
                Debug.LogError("当前无法联网，开启单机模式");
            }
        });

        Action tempAction = delegate () {
            // 1. Update
            __InitUIForUpdate();
        };

        TSingleton<VersionManagerNew>.GetInstance().LoadStreamingAssetPathPatchData(tempAction);

        // 2.load filter data
        TSingleton<FilterHelper>.GetInstance().Init();
    }


    /// <summary>
    /// Handles the result of VersionManagerNew.CheckVersion. false broadcasts UpdateReboot with
    /// true and stops. true broadcasts it with false, reloads the tables, runs the hotfix check and
    /// passes its result to __InitGame.
    /// </summary>
    private void __CheckVersionFinish(bool finish)
    {
        if(!finish)
        {
            EventDispatcher.TriggerEvent<bool>("EventsType.UpdateReboot", true);
            return;
        }
        else
        {
            EventDispatcher.TriggerEvent<bool>("EventsType.UpdateReboot", false);
        }

        Debug.Log("版本更新完成");
        if (finish)
        {
            Debug.Log("版本完成");
            __LoadGameConfig(false, () =>
            {
                HotfixManager.GetInstance().CheckHotfix((done) =>
                {
                    __InitGame(done);
                });
            });
        }
        else
        {
            Debug.LogError("版本更新失败");
        }
    }

    private void __LoadedConfigDataFinish()
    {
    }

    /// <summary>
    /// Does nothing when the hotfix check reports not done. Otherwise it builds the game UI first
    /// and then loads the main scene; the callback that destroys the old update UI and caches the
    /// two models runs when that scene load calls back.
    /// </summary>
    private void __InitGame(bool isDone)
    {
        if(isDone)

        {
            Action callback = () =>
            {
                if(m_oldUIRoot != null) DestroyImmediate(m_oldUIRoot);
                GameObjPool.Cache("Boy_an", "maps_tropic01_model_boy_an", 3);
                GameObjPool.Cache("Girl_an", "maps_tropic01_model_girl_an", 3);
            };  

            // 退换场景之前初始化新ui
            StartCoroutine(__InitUIForGame(() =>
            {
                CustomScenesManager.GetInstance().LoadMainSceneFromLogin(callback);
            }));
        }
       
    }

    /// <summary>
    /// If an update-phase UIManager exists, its GameObject is kept in m_oldUIRoot and listeners
    /// receive the loading-destroy event. After one second the UIManager component itself is
    /// destroyed; the GameObject lives until the __InitGame callback. The method then resets the
    /// resource manager, creates its agent, starts preloading shared bundles and loads a new
    /// UICanvas.
    /// </summary>
    IEnumerator __InitUIForGame(Action calback)
    {
        if (m_uiMgrTemp != null)
        {
            m_oldUIRoot = m_uiMgrTemp.gameObject;
            EventDispatcher.TriggerEvent("EventsType.UpdateLoadingDestoryEvent");
            yield return new WaitForSeconds(1);

            GameObject.DestroyImmediate(m_uiMgrTemp);
            m_uiMgrTemp = null;
        }

        var resMgr = TSingleton<ResourceManagerNew>.GetInstance();
        resMgr.Reset();

        // create agent
        resMgr.CreateAgent();

        __PreloadAssetBundle();

        // init ui
        resMgr.LoadGameObjectAsync(UICanvasAssetName, UICanvasAbName, (go) =>
        {
            resMgr.UnloadAssetByAssetBundleName(UICanvasAbName, true); ;

            // Attaches a UIManager when the prefab has none, so m_uiMgrTemp is non-null after this
            // block.
            m_uiMgrTemp = go.GetComponent<UIManager>();
            if (m_uiMgrTemp == null)
            {
                m_uiMgrTemp = go.AddComponent<UIManager>();
            }

            // Two new GameObjects host the SDK managers; they are created each time this load
            // completes, before calback runs.
            GameObject obj = new GameObject();
            obj.AddComponent<SdkUnityManager>();

            GameObject objChannel = new GameObject();
            objChannel.AddComponent<SdkChanelUnityManager>();

            if (calback != null)
            {
                calback();
            }
        });
    }

    /// <summary>
    /// Performs the same version-server POST as GetVerWebServerInfo, but takes the version from
    /// patchDataInStreamAsset (null allowed) and wraps parsing in try/catch. On code 200 it also
    /// sets the log URL and the server-down state, then fetches the notice. Every failure path ends
    /// in OnGetVersionByHttpError.
    /// </summary>
    public IEnumerator ConnectVerWebServer(Action action, PatcherPackager.PatchData patchDataInStreamAsset = null)
    {
        Debug.LogError("ConnectVerWebServer");

        //加载动画、提示框 防止用户做其他操作
        WaitingPanel.Open(5f, true, 0.5f);

        JsonData jsonData = new JsonData();
        jsonData["channel_id"] = AppConst.GetChannelID();
        jsonData["version"] = AppConst.GetAppVersion(patchDataInStreamAsset);
        jsonData["device"] = Common.Utils.GetDeviceUniqueIdentifier();
        jsonData["pkg_name"] = Application.identifier;

        string jsonStr = jsonData.ToJson();
        Debug.Log(jsonStr);

        Debug.Log(AppConst.VersionServerUrl);

        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(jsonStr);

        UnityWebRequest www = new UnityWebRequest(AppConst.VersionServerUrl, "POST");
        www.uploadHandler = new UploadHandlerRaw(bytes);
        www.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
        www.downloadHandler = new DownloadHandlerBuffer();
        www.timeout = 15;
        yield return www.SendWebRequest();

        DataStatisticsManager.SetPointData("FinishConnectWebServer", PointDataType.Guide);
        YouMengManager.SetGuideData("FinishConnectWebServer");


        if (www.isHttpError || www.isNetworkError || !www.downloadHandler.text.Contains("code"))
        {
            Debug.LogError("LoginProxy.GetVersionByHttp.www.errr = " + www.error);
            OnGetVersionByHttpError(action);
            yield break;
        }
        // 返回动画、倒计时关闭
        WaitingPanel.Close(false);

        int code = 0;
        JsonData jsonResult = null;

        try
        {
            jsonResult = JsonMapper.ToObject(www.downloadHandler.text);
            Debug.Log(jsonResult.ToJson());

            code = (int)jsonResult["code"];
        }
        catch (Exception ex)
        {
            Debug.LogError("Get GetVersionByHttp Error->" + ex);
            OnGetVersionByHttpError(action);
            yield break;
        }


        if (code == 200)
        {
            try
            {
                JsonData jsonResult1 = jsonResult["result"];
                JsonData verData = jsonResult1["version"];

                string loginUrlData = (string)verData["login_url"];

                JsonData loginObj = JsonMapper.ToObject(loginUrlData);
                string ip = (string)loginObj["ip"];
                int port = (int)loginObj["port"];
                int sid = (int)loginObj["sid"];

                AppConst.RouteServerIP = ip;
                AppConst.RouteServerPort = port;
                AppConst.RouteServerSid = sid;

                AppConst.NoticeUrl = (string)verData["notice_url"];
                AppConst.DownLoadApkUrl = (string)verData["down_load_url"];

                AppConst.resourceServerURL = (string)verData["bundle_url"];

                TSingletonM<DataStatisticsManager>.GetInstance().SetLogurl((string)verData["log_url"]);

                // remaining_open_time decides the server-down flag: for example 120 stores
                // WSStartTime 120 and sets IsServerDown true, while 0 or a negative value leaves
                // it false.
                int waitItor = (int)jsonResult1["remaining_open_time"];

                LoginProxy.WSStartTime = waitItor;

                LoginProxy.IsServerDown = false;

                Debug.Log("remainning_open_time:" + waitItor);

                if (waitItor > 0)
                {
                    LoginProxy.IsServerDown = true;
                }
                else
                {
                    LoginProxy.IsServerDown = false;
                }

                Debug.Log(AppConst.NoticeUrl);
            }
            catch (Exception ex)
            {
                OnGetVersionByHttpError(action);
                Debug.LogError("解析版本json错误-->" + ex);
                yield break;
            }

            // The notice request uses a 10-second timeout; its transport result is not checked, so
            // only the parse below decides success.
            UnityWebRequest noticeWww = UnityWebRequest.Get(AppConst.NoticeUrl);
            noticeWww.timeout = 10;
            yield return noticeWww.SendWebRequest();

            try
            {
                JsonData NoticeJsonData = JsonMapper.ToObject(noticeWww.downloadHandler.text);
               
                Debug.Log(NoticeJsonData);
                int show_notice = (int)NoticeJsonData["show_notice"];
                string showContent = (string)NoticeJsonData["content"];
                LoginProxy.NoticeContent = showContent;
                // A show_notice value above 0 hands both the content and action to
                // NoticeServerDownPanel as data[0] and data[1] instead of running action;
                // otherwise action runs at once.
                if (show_notice>0)
                {
                    UIData uiData = new UIData();
                    uiData.data = new object[] { showContent, action };
                    EventDispatcher.TriggerEvent<UI.PanelType, UI.UIData>("ShowUIPanel", PanelType.NoticeServerDownPanel, uiData);
                }
                else
                {
                    if (action != null)
                    {
                        action();
                    }
                }

                Debug.Log("Succcess.GetVersionByHttp.ip : " + AppConst.RouteServerIP + "  port : " + AppConst.RouteServerPort + " sid:" + AppConst.RouteServerSid);
            }
            catch (Exception ex)
            {
                Debug.LogError("Get NoticeUrl Error->" + ex);
                OnGetVersionByHttpError(action);
            }
            noticeWww.Dispose();

        }
        else
        {
            // The dialog is shown first; the log line after it reads "msg" from the response that
            // reported the non-200 code.
            OnGetVersionByHttpError(action);

            Debug.LogError("LoginProxy.GetVersionByHttp.result : " + code + " msg : " + (string)jsonResult["msg"]);
            jsonResult = null;
        }
    }

    /// <summary>
    /// Its only handler restarts ConnectVerWebServer with the same action but no patch data, so the
    /// retried request derives its version from null; no quit handler is registered.
    /// </summary>
    void OnGetVersionByHttpError(Action action)
    {
        DialogAction dialogAction = new DialogAction();
        Action actionOK = delegate ()
        {
            StartCoroutine(ConnectVerWebServer(action));
        };
        dialogAction.Add("100004", actionOK);

        TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(10001, dialogAction);
    }
    /// <summary>
    /// Loads the UICanvas, makes sure it has a UIManager, enables the back key via m_bInitUISuc and
    /// opens UpdatePanel with callback. When the panel invokes that callback, the chain runs: load
    /// tables, then read streaming patch data, then ConnectVerWebServer, then CheckVersion, then
    /// __CheckVersionFinish. Tables load here and again after the version check.
    /// </summary>
    private void __InitUIForUpdate()
    {
        Debug.Log("初始化更新UI");

        DataStatisticsManager.SetPointData("CheckUpdate", PointDataType.Guide);
        YouMengManager.SetGuideData("CheckUpdate");

        var resMgr = TSingleton<ResourceManagerNew>.GetInstance();

        resMgr.LoadGameObjectAsync(UICanvasAssetName, UICanvasAbName, (go) => {
            resMgr.UnloadAssetByAssetBundleName(UICanvasAbName, true);

            m_uiMgrTemp = go.GetComponent<UIManager>();
            if (m_uiMgrTemp == null)
            {
                m_uiMgrTemp = go.AddComponent<UIManager>();
            }

            Action callback = delegate ()
            {
                DataStatisticsManager.SetPointData("StartLoadConfigBeforeUpdate", PointDataType.Guide);
                YouMengManager.SetGuideData("StartLoadConfigBeforeUpdate");
                __LoadGameConfig(false, () =>
                {
                    DataStatisticsManager.SetPointData("FinishLoadConfigBeforeUpdate", PointDataType.Guide);
                    YouMengManager.SetGuideData("FinishLoadConfigBeforeUpdate");

                    Action checkAction = delegate ()
                    {
                        TSingleton<VersionManagerNew>.GetInstance().CheckVersion(__CheckVersionFinish);
                    };


                    // The patch data read from streaming assets supplies the version that
                    // ConnectVerWebServer sends to the server.
                    Action<PatcherPackager.PatchData> tempAction = delegate (PatcherPackager.PatchData data) {
                        // 连接版本服务

                        PatcherPackager.PatchData tempData = data;
                        DataStatisticsManager.SetPointData("StartConnectWebServer", PointDataType.Guide);
                        YouMengManager.SetGuideData("StartConnectWebServer");
                        StartCoroutine(ConnectVerWebServer(checkAction, tempData));
                    };
                    StartCoroutine(AppConst.LoadStreamingAssetPathPatchData(tempAction));
                });
            };

            m_bInitUISuc = true;
            UIData uiData = new UIData();
            uiData.callback = callback;
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.UpdatePanel, uiData);
        });
    }

    /// <summary>
    /// After 10 seconds of scaled time, opens UpdatePanel with callback and asks for WelcomePanel
    /// to be hidden.
    /// </summary>
    IEnumerator __WaitSHowWelcomePanel(Action callback)
    {
        yield return new WaitForSeconds(10);

        UIData uiData = new UIData();
        uiData.callback = callback;
        uiData.needHidePanelList.Add(PanelType.WelcomePanel);
        EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.UpdatePanel, uiData);
    }

    /// <summary>
    /// Clears offline mode and reruns the update through UpdatePanel. Its callback contacts the
    /// version server without patch data, then runs CheckVersion. A false result broadcasts
    /// UpdateReboot true and stops. A true result reloads the tables, checks hotfixes and reloads
    /// the main scene only when the hotfix check finished.
    /// </summary>
    public void ReCheckVersion()
    {
        AppConst.ConsoleGameMode = false;

        Action action = delegate ()
        {
            Action tempAction = delegate ()
            {
                TSingleton<VersionManagerNew>.GetInstance().CheckVersion((reboot) =>
                {
                    if (!reboot)
                    {
                        EventDispatcher.TriggerEvent<bool>("EventsType.UpdateReboot", true);
                        return;
                    }
                    else
                    {
                        EventDispatcher.TriggerEvent<bool>("EventsType.UpdateReboot", false);
                    }

                    Debug.Log("版本更新完成");
                    if (reboot)
                    {
                        Debug.Log("版本完成");
                        __LoadGameConfig(false, () => {
                            HotfixManager.GetInstance().CheckHotfix((finish) =>
                            {
                                if (!finish)
                                {
                                    return;
                                }
                                Debug.Log("CheckHotfix完成,开始加载场景");
                                CustomScenesManager.GetInstance().ReLoadMainSceneFromLogin(null, true);
                            });
                        });
                    }
                    else
                    {
                        Debug.LogError("版本更新失败");
                    }
                });
            };
            StartCoroutine(ConnectVerWebServer(tempAction));
        };

        UIData uiData = new UIData();
        uiData.callback = action;
        EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.UpdatePanel, uiData);
    }


    /// <summary>
    /// Starts asynchronous loads of the shader and font bundles with a null asset name and no
    /// callback; nothing waits for them to finish.
    /// </summary>
    private void __PreloadAssetBundle()
    {
        // preload ab
        var resMgr = TSingleton<ResourceManagerNew>.GetInstance();

        // 全局使用的内容（提前加载上，避免进主界面卡顿）
        resMgr.LoadAssetAsync<UnityEngine.Object>(null, "ocean_shader", null);
        resMgr.LoadAssetAsync<UnityEngine.Object>(null, "ocean_font", null); 
    }

    /// <summary>
    /// Each frame it ticks TimerHeap, then proxies with deltaTime, then PoolManager. On Android,
    /// Escape is the back button: it is ignored until the update canvas has loaded. After that it
    /// asks the channel SDK to exit when the channel is open and the SDK is initialized. Otherwise
    /// it opens CheckAgainPanel unless MainPagePanel is showing a web page.
    /// </summary>
    private void Update()
    {
        TimerHeap.Tick();

        TSingleton<ProxyManager>.GetInstance().OnUpdate(Time.deltaTime);

        TSingleton<PoolManager>.GetInstance().Update();

        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (!m_bInitUISuc)
                {
                    return;
                }

                if (ChannelConst.IsOpenChannel() && SdkChanelUnityManager.GetInstance().IsSDKInited())
                {
                    Debug.LogError("sdk req sdkExit!");
                    SdkChanelUnityManager.GetInstance().SdkExit();
                }
                else
                {
                    // 网页直接关闭界面
                    if (UI.MainPagePanel.isWebShow)
                    {
                        return;
                    }

                    EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.CheckAgainPanel, new UIData());
                }
            }
        }
    }

    /// <summary>
    /// Destroys the loading panel only if one is set, then clears the reference so a second call
    /// does nothing.
    /// </summary>
    private void RemoveLoadingPanel()
    {
        if (m_loadingPanel != null)
        {
            GameObject.Destroy(m_loadingPanel);
            m_loadingPanel = null;
        }
    }

    /// <summary>
    /// Stops this object's coroutines first so no pending start-up step resumes after teardown
    /// begins. It then signs off the analytics profile and releases proxies, settings,
    /// localization, resources and the logger.
    /// </summary>
    private void OnDestroy()
    {
        StopAllCoroutines();
        Umeng.GA.ProfileSignOff();

        TSingleton<ProxyManager>.GetInstance().OnDestory();
        TSingleton<AppSettings>.GetInstance().UnInit();
        TSingleton<LocalizationConfig>.GetInstance().UnInit();
        TSingleton<ResourceManagerNew>.GetInstance().Reset();
        LoggerHelper.Release();
    }


    /// <summary>
    /// Stores the flag for IsApplicationPause, passes it to NetworkProxy.ResetNetwork when that
    /// proxy exists, then broadcasts OnApplicationPauseMsg with the same flag.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        m_applicationPause = pause;

        var netProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<NetworkProxy>();
        if (netProxy != null)
        {
            netProxy.ResetNetwork(pause);
        }


        EventDispatcher.TriggerEvent<bool>(OnApplicationPauseMsg,pause);
    }
}
