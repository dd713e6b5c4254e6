/*
 * Runs the main menu panel. Init finds the prefab's buttons and wires them to handlers. Show runs
 * a version-server check that ends in a guest login. Each handler opens another panel through the
 * "ShowUIPanel" event. Most handlers share one click timestamp for debouncing, record analytics
 * points, and send the player to role creation when no role exists; they remember the click in
 * m_curType so ShowCurrentPanel can replay it when the login event fires. Two parallel lists let
 * remote-control key events move a highlight across the buttons and run the matching handler. An
 * exit-key countdown decides when the app quits or logs out, and debug builds can pick a route
 * server from a downloaded list.
 */
using Common;
using Core;
using ExcelParser;
using LitJson;
using proxy;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

namespace UI
{
    /// <summary>
    /// Overrides the UIBase hooks: Init binds the prefab, Show starts the login check, AddNotify
    /// and RemoveNotify pair the event subscriptions, and OnUpdate drives the exit countdown.
    /// </summary>
    public class MainPagePanel : UIBase
    {
        /// <summary>
        /// Minimum gap in Time.time units (seconds) between two accepted clicks; every debounced
        /// handler compares against the shared clickTime.
        /// </summary>
        float duration = 0.5f;
        UnityEngine.UI.Button m_settingBtn;
        UnityEngine.UI.Button m_vipBtn;
        UnityEngine.UI.Button m_ActivityPackageBtn;
        UnityEngine.UI.Button m_NewExclusiveBtn; //new exclusive
        UnityEngine.UI.Button m_OceanCreatrueBtn;
        UnityEngine.UI.Button m_AudioPictureBtn;
        UnityEngine.UI.Button m_MoreBtn;
        UnityEngine.UI.Button m_ClassBtn;
        UnityEngine.UI.Button m_EncyclopeBtn;
        UnityEngine.UI.Button m_3DGameBtn;
        public UnityEngine.UI.Text m_versionText;
        public UnityEngine.UI.Dropdown m_dropDown;
        /// <summary>
        /// Static, so it is shared by every instance; Init and the web-view close handlers reset it
        /// to false.
        /// </summary>
        public static bool isWebShow;
        /// <summary>
        /// The version-check coroutine currently running. CheckCanLogin and the retry action use it
        /// to stop the old run before starting a new one.
        /// </summary>
        IEnumerator connectWebItor;
        RoleDataProxy mRoleDataProxy;
        /// <summary>
        /// Servers from the debug list download, in dropdown order after the placeholder entry;
        /// null until that download succeeds.
        /// </summary>
        List<ServerItem> serverList;
        private Transform left;
        private Transform right;
        /// <summary>
        /// Which main-menu action was last requested, so ShowCurrentPanel can replay it after role
        /// creation or login.
        /// </summary>
        private enum ClickType
        {
            None,
            Scene,
            Class,
            OceanAnimal,
            Reading,
            Benefit,
            Activity,
            Vip,
            Setting,
            Encyclope,
        }
        /// <summary>
        /// Written by the handlers, usually before their role check, and reset to None by
        /// ShowCurrentPanel after the replay.
        /// </summary>
        private ClickType m_curType;

        /// <summary>
        /// Time.time of the last accepted click. Init also sets it, so clicks within duration of
        /// Init are ignored too.
        /// </summary>
        float clickTime;
        public const string MsgInitClassPanelData = "MainPagePanel.MsgInitClassPanelData";

        GameObject webPrefab;
        UniWebView webView;
        bool setCookies = false; //cookies is setted
        AudioSource m_audioSource;

        GameObject mask;

        /// <summary>
        /// Highlight objects for remote-control navigation; entry i pairs with
        /// m_tvButtonActionList[i]. The last four entries are fixed (3D game, encyclopedia, class,
        /// ocean creature) and the entries before them are the top-right buttons. That is why the
        /// code addresses the bottom row as Count-4 through Count-1.
        /// </summary>
        List<GameObject> m_tvButtonSelectList = new List<GameObject>();
        List<UnityAction> m_tvButtonActionList = new List<UnityAction>();
        /// <summary>
        /// Index of the highlighted button in both TV lists.
        /// </summary>
        int m_iSelectUIidx = 0;
        //退出倒计时
        float m_fQuitDelay = 0;
        /// <summary>
        /// Set true on the first key-down that arrives while this panel is the TV target. This
        /// class never clears it, so key-up events are ignored until such a key-down has arrived.
        /// </summary>
        bool m_bCanDealUpEvent = false;

        /// <summary>
        /// Extra highlight images under the Class button. They show when the encyclopedia entry
        /// (Count-3) or the class entry (Count-2) is selected.
        /// </summary>
        GameObject m_goEncyclopeImgChoose;
        GameObject m_goClassImgChoose;
        /// <summary>
        /// Sets the layer, show type and asset location for this panel; the child objects are
        /// looked up later in Init.
        /// </summary>
        public MainPagePanel()
        {
            LayerType = UILayerType.Normal;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_mainpagepanel";
            AssetName = "MainPagePanel.prefab";
            HideNeedDestory = false;
        }

        /// <summary>
        /// Expects the prefab hierarchy named in the Find paths below; if a path is missing, Find
        /// returns null and the following GetComponent or gameObject access throws.
        /// </summary>
        public override void Init(GameObject go)
        {
            base.Init(go);
            setCookies = false;
            isWebShow = false;

            // Records an analytics point that the main page finished loading, once per Init.
            DataStatisticsManager.SetPointData("FinishLoadMain", PointDataType.Guide, InterfaceType.PayInterface);
            //Start Btn
            m_NewExclusiveBtn = Transform.Find("Home_Right/BenefitsBtn").GetComponent<UnityEngine.UI.Button>();
            m_settingBtn = Transform.Find("Home_Right/SettingBg/SettingBtn").GetComponent<UnityEngine.UI.Button>();
            m_vipBtn = Transform.Find("Home_Right/VipBtn").GetComponent<UnityEngine.UI.Button>();
            m_ActivityPackageBtn = Transform.Find("Home_Right/ActivityPackageBtn").GetComponent<UnityEngine.UI.Button>();
            m_MoreBtn = Transform.Find("More").GetComponent<UnityEngine.UI.Button>();
            left = Transform.Find("Left");
            right = Transform.Find("Right");

            //Start Btn
            m_OceanCreatrueBtn = Transform.Find("Right/OceanCreature").GetComponent<UnityEngine.UI.Button>();
            m_AudioPictureBtn = Transform.Find("Right/Audio").GetComponent<UnityEngine.UI.Button>();
            m_ClassBtn = Transform.Find("Right/Class").GetComponent<UnityEngine.UI.Button>();
            m_3DGameBtn = Transform.Find("Left/3DGame").GetComponent<UnityEngine.UI.Button>();
            // The encyclopedia button sits inside the Class button's hierarchy, so it gets its own
            // listener, separate from m_ClassBtn.
            m_EncyclopeBtn = Transform.Find("Right/Class/Image").GetComponent<UnityEngine.UI.Button>();

            m_goEncyclopeImgChoose = Transform.Find("Right/Class/Image/ImgChs").gameObject;
            m_goClassImgChoose = Transform.Find("Right/Class/Image1/ImgChs").gameObject;
            // Builds the TV lists now. The method reads OceanProxy.IsNewPlayer itself, which
            // matches the visibility set on the benefits button below.
            _SetButtonSelectList();

            mask = Transform.Find("mask").gameObject;
            webPrefab = Transform.Find("UniWebView").gameObject;
            //Button event

            m_NewExclusiveBtn.onClick.AddListener(__OnClickNewExclusiveBtn);
            m_settingBtn.onClick.AddListener(__OnClickSettingBtn);
            m_vipBtn.onClick.AddListener(__OnClickPurchase);
            m_ActivityPackageBtn.onClick.AddListener(OnClickActivityPackageBtn);
            m_MoreBtn.onClick.AddListener(OnClickMoreBtn);

            //Start Btn
            m_OceanCreatrueBtn.onClick.AddListener(__OnClickOceanCreatrueBtn);
            m_AudioPictureBtn.onClick.AddListener(__OnClickAudioPictureBtn);
            m_ClassBtn.onClick.AddListener(__OnClickClassBtn);
            m_EncyclopeBtn.onClick.AddListener(__OnClickEncyclopeBtn);
            m_3DGameBtn.onClick.AddListener(__OnClick3DGameBtn);


            mRoleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();


            m_versionText = Transform.Find("VersionText").GetComponent<UnityEngine.UI.Text>();

            m_dropDown = Transform.Find("Dropdown").GetComponent<UnityEngine.UI.Dropdown>();
            m_dropDown.onValueChanged.AddListener(OnDropDownChange);

            // The benefits button shows only for new players; OnPlayerIsNew can later hide it and
            // rebuild the TV list.
            this.m_NewExclusiveBtn.gameObject.SetActive(TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>().IsNewPlayer);
            //show random topic
            UnityEngine.UI.Text m_txtClassText = this.m_ClassBtn.transform.Find("des").GetComponent<UnityEngine.UI.Text>();
            // Random.Range with int arguments excludes the maximum, so random is a valid position
            // in the dictionary's value order.
            int random = UnityEngine.Random.Range(0, TopiceName_enMgr.instance.idDataDic.Count);
            // id first counts positions and is then overwritten with the chosen bean's ID.
            // Example: with 5 topics and random = 2, the loop skips two beans and takes the third
            // bean's ID.
            int id = 0;
            m_audioSource = TSingletonM<SoundManager>.GetInstance().m_defaultMusicSource;
            foreach (TopiceName_enBean bean in TopiceName_enMgr.instance.idDataDic.Values)
            {
                if (id == random)
                {
                    id = bean.ID;
                    break;
                }
                id++;
            }
            // The ID was picked from the English table and is looked up in the Chinese table for
            // CN, so both tables must share the same IDs.
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                TopiceName_zh_CNBean cfgBean = TopiceName_zh_CNMgr.instance.GetDataById(id);
                // Config names store a literal backslash-n, which is turned into a real line break
                // for the label.
                m_txtClassText.text = cfgBean.Name.Replace("\\n", "\n");
            }
            else
            {
                TopiceName_enBean cfgBean = TopiceName_enMgr.instance.GetDataById(id);
                m_txtClassText.text = cfgBean.Name.Replace("\\n", "\n");
            }
            // Aspect-ratio check. Example: 1920x1080 gives about 1.778 and keeps the layout, while
            // 2048x1536 gives about 1.333 and shifts the left group 110 units to the right.
            float ratio = Screen.width / (float)Screen.height;
            if (ratio < 1.77f)
            {
                left.transform.localPosition += new Vector3(110, 0, 0);
            }
            clickTime = Time.time;
        }
        /// <summary>
        /// Used by the handlers in ConsoleGameMode instead of opening their panel. It shows error
        /// dialog 10003 with a reconnect entry keyed 100004 and an empty-action entry keyed 100002.
        /// Reconnect raises the common-server request event in the Login state and otherwise asks
        /// NetworkProxy to reconnect.
        /// </summary>
        private void NoConnetUndertake()
        {
            DialogAction dialogAction = new DialogAction();
            dialogAction.Add("100004", new System.Action(
                () =>
                {
                    if (TSingletonM<Main>.GetInstance().CurGameState == GameState.Login)
                    {
                        EventDispatcher.TriggerEvent("RouteEventType.GetCommonServerRequest");
                    }
                    else
                    {
                        TSingleton<ProxyManager>.GetInstance().GetProxyByType<NetworkProxy>().OnReconnectCommonServerRequest();
                    }
                }
            ));

            dialogAction.Add("100002", new System.Action(
                () =>
                {

                }
            ));

            TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(10003, dialogAction, null, null);
        }
        /// <summary>
        /// Opens the activity panel. In DebugMode it also shows the Reporter overlay if a Reporter
        /// object exists in the scene.
        /// </summary>
        void OnClickActivityPackageBtn()
        {
            // Shared debounce. Example: with clickTime = 10.0 and duration 0.5, a click at 10.3
            // returns here, while a click at 10.6 is accepted and moves clickTime to 10.6. Because
            // clickTime is shared, an accepted click on any button blocks every debounced button
            // for that window.
            if (Time.time - clickTime > duration)
            {
                clickTime = Time.time;
            }
            else
            {
                return;
            }
            PlayBtnAudio();
            if (AppConst.ConsoleGameMode)
            {
                NoConnetUndertake();
                return;
            }
            // Recorded before the role check, so if role creation is shown instead,
            // ShowCurrentPanel can reopen the activity panel afterwards.
            m_curType = ClickType.Activity;
            RoleDataProxy roleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
            if (!roleDataProxy.IsExistRole())
            {
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.CreateRolePanel, new UIData());
                return;
            }

            DataStatisticsManager.SetPointData("main_activity_uv", PointDataType.UV, InterfaceType.ActiveInterFace);
            DataStatisticsManager.SetPointData("main_activity_pv", PointDataType.PV, InterfaceType.ActiveInterFace);

            if (AppConst.ConsoleGameMode)
            {
                TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
                return;
            }
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ActivityPanel, new UIData()); //显示活动界面面板
            if (AppConst.DebugMode)
            {
                GameObject reportGo = GameObject.Find("Reporter");
                if (reportGo != null)
                {
                    Reporter reporter = reportGo.GetComponent<Reporter>();
                    reporter.doShow();
                }
            }
        }
        /// <summary>
        /// Opens the parent check panel with the payload {78, null, true} rather than a settings
        /// panel. No m_curType is recorded, so this click is not replayed after role creation.
        /// </summary>
        private void __OnClickSettingBtn()
        {
            if (Time.time - clickTime > duration)
            {
                clickTime = Time.time;
            }
            else
            {
                return;
            }
            PlayBtnAudio();
            if (AppConst.ConsoleGameMode)
            {
                NoConnetUndertake();
                return;
            }
            RoleDataProxy roleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
            if (!roleDataProxy.IsExistRole())
            {
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.CreateRolePanel, new UIData());
                return;
            }
            DataStatisticsManager.SetPointData("main_set_pv", PointDataType.PV, InterfaceType.ActiveInterFace);
            DataStatisticsManager.SetPointData("main_set_uv", PointDataType.UV, InterfaceType.ActiveInterFace);
            UIData uiData = new UIData();
            uiData.data = new System.Object[] { 78, null, true };
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ParentCheckPanel, uiData);
        }
        /// <summary>
        /// The incoming status is replaced with false, so each PlayerIsNew event clears
        /// OceanProxy.IsNewPlayer and hides the benefits button.
        /// </summary>
        private void OnPlayerIsNew(bool status)
        {
            status = false;
            bool oldStatus = this.m_NewExclusiveBtn.gameObject.activeSelf;
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>().IsNewPlayer = status;
            this.m_NewExclusiveBtn.gameObject.SetActive(status);
            // A rebuild changes the list length and resets the selection to the 3D game entry, so
            // it runs only when the button's visibility actually changed.
            if (oldStatus != status)
            {
                _SetButtonSelectList();
            }
        }
        /// <summary>
        /// The analytics here are recorded before the debounce, so rapid repeated clicks still
        /// count. An accepted click plays voice 460018 and opens the ocean animals panel with the
        /// main page in needHidePanelList.
        /// </summary>
        private void __OnClickOceanCreatrueBtn()
        {
            DataStatisticsManager.SetPointData("sw_index2_click_halobios_freq", PointDataType.PV, InterfaceType.ActiveInterFace);
            DataStatisticsManager.SetPointData("sw_index2_click_halobios_nop", PointDataType.UV, InterfaceType.ActiveInterFace);
            if (Time.time - clickTime > duration)
            {
                clickTime = Time.time;
            }
            else
            {
                return;
            }

            DataStatisticsManager.SetPointData("ClickMarineOrganism", PointDataType.Guide, InterfaceType.PayInterface);

            PlayBtnAudio();
            m_curType = ClickType.OceanAnimal;
            RoleDataProxy roleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
            if (!roleDataProxy.IsExistRole())
            {
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.CreateRolePanel, new UIData());
                return;
            }

            // Here the offline check comes after the role check, so a missing role takes
            // precedence over the offline dialog.
            if (AppConst.ConsoleGameMode)
            {
                NoConnetUndertake();
                return;
            }
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(460018), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(460018));


            UIData uiData = new UIData();
            uiData.needHidePanelList.Add(PanelType.MainPagePanel);
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.OceanAnimalsPanel, uiData);
        }


        /// <summary>
        /// Index 0 is the "choose server" placeholder, so real entries start at 1. Example: index 3
        /// selects serverList[2].
        /// </summary>
        void OnDropDownChange(int index)
        {
            if (index == 0)
            {
                return;
            }
            int chooseIndex = index - 1;
            if (serverList != null)
            {
                // Applies the chosen route server to AppConst and logs in again as a guest.
                // Nothing happens if the list has not downloaded yet.
                ServerItem item = serverList[chooseIndex];
                AppConst.RouteServerIP = item.RouteServerIP;
                AppConst.RouteServerPort = item.RouteServerPort;
                Debug.Log("选择服务器:ip:" + AppConst.RouteServerIP + "  port:" + AppConst.RouteServerPort);
                NewGuestLogin();
            }
        }
        /// <summary>
        /// Runs only when Show sees DebugMode. A failed request leaves the dropdown cleared with no
        /// options. On success the placeholder is added first, so option indexes are one ahead of
        /// serverList.
        /// </summary>
        IEnumerator ShowServerDropDown()
        {
            m_dropDown.ClearOptions();

            UnityWebRequest uwr = UnityWebRequest.Get("http://servers.example:9990/dev-servers-list.json");
            yield return uwr.SendWebRequest();

            if (uwr.error != null)
            {
                Debug.Log("SetConst failed" + uwr.error);
                yield break;
            }
            else
            {
                string downloadstr = uwr.downloadHandler.text;
                  Debug.Log(downloadstr);
                // JsonUtility fills the servers field of the Response wrapper from the top-level
                // JSON object.
                Response<ServerItem> response = JsonUtility.FromJson<Response<ServerItem>>(downloadstr);
                serverList = response.servers;

                List<string> serverDesList = new List<string>();
                serverDesList.Add("choose server");
                foreach (ServerItem item in response.servers)
                {
                    serverDesList.Add(item.ServerDesc);
                }
                m_dropDown.AddOptions(serverDesList);

            }
        }
        /// <summary>
        /// Web view load callback; the view is shown only after its page has finished loading.
        /// </summary>
        void PageFinished(UniWebView webView, int statusCode, string url)
        {
            webView.Show();
        }

        /// <summary>
        /// Web view message handler. It hides the web view object first. The oceanpurchase path
        /// then only opens the parent check with a shop callback and returns, leaving the mask,
        /// music and orientation as they were.
        /// </summary>
        void urlGoback(UniWebView webView, UniWebViewMessage message)
        {
            Debug.LogError("Scheme =" + message.Scheme);
            Debug.LogError("Path =" + message.Path);
            webView.gameObject.SetActive(false);
            DataStatisticsManager.SetPointData("sw_index2_picbooks_back_freq", PointDataType.PV, InterfaceType.ActiveInterFace);
            DataStatisticsManager.SetPointData("sw_index2_picbooks_back_nop", PointDataType.UV, InterfaceType.ActiveInterFace);
            if (message.Path == "oceanpurchase")
            {

                UnityAction action = () =>
                {
                    EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ShopPanel, new UIData()); //显示Shop界面面板
                };

                UIData uiData = new UIData();
                uiData.data = new System.Object[] { 82, action };
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ParentCheckPanel, uiData); //显示家长确认界面
                return;
            }

            // A normal exit restores landscape-only autorotation, clears isWebShow, destroys the
            // UniWebView passed in, resumes the default music source, hides the mask and brings
            // back the class button.
            Screen.orientation = ScreenOrientation.AutoRotation;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
            isWebShow = false;
            GameObject.Destroy(webView);
            m_audioSource.Play();
            mask.gameObject.SetActive(false);
            m_ClassBtn.gameObject.SetActive(true);
        }
        /// <summary>
        /// Unlike most handlers this has no debounce, click sound, role check or offline check; it
        /// opens PurchaseProxy's purchase URL through WebGLManager.
        /// </summary>
        private void __OnClickAudioPictureBtn()
        {
            PurchaseProxy  purchaseProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>();
            WebGLManager.Instance.OpenWindow(purchaseProxy.GetPurchaseWebUrl());
        }
        /// <summary>
        /// Close callback for the web view. It records the same analytics and restores the mask and
        /// class button like urlGoback, but leaves orientation and music alone.
        /// </summary>
        private bool WebClose(UniWebView webView)
        {
            DataStatisticsManager.SetPointData("sw_index2_picbooks_back_freq", PointDataType.PV, InterfaceType.ActiveInterFace);
            DataStatisticsManager.SetPointData("sw_index2_picbooks_back_nop", PointDataType.UV, InterfaceType.ActiveInterFace);
            isWebShow = false;
            mask.gameObject.SetActive(false);
            m_ClassBtn.gameObject.SetActive(true);
            return true;
        }
        private void __OnClickEncyclopeBtn()
        {
            ClickEncyclopeOrClass(ClickType.Encyclope);
        }
        private void __OnClickClassBtn()
        {
            ClickEncyclopeOrClass(ClickType.Class);

        }
        /// <summary>
        /// Shared path for the encyclopedia and class buttons. clickTp is both remembered for
        /// replay and passed as data[0] of the class panel request.
        /// </summary>
        private void ClickEncyclopeOrClass(ClickType clickTp)
        {
            DataStatisticsManager.SetPointData("sw_index2_click_encyclopaedia_class_freq", PointDataType.PV, InterfaceType.ActiveInterFace);
            DataStatisticsManager.SetPointData("sw_index2_click_encyclopaedia_class_nop", PointDataType.UV, InterfaceType.ActiveInterFace);

            if (Time.time - clickTime > duration)
            {
                clickTime = Time.time;
            }
            else
            {
                return;
            }
            PlayBtnAudio();
            DataStatisticsManager.SetPointData("ClickEncyclopedia", PointDataType.Guide, InterfaceType.PayInterface);
            if (AppConst.ConsoleGameMode)
            {
                NoConnetUndertake();
                return;
            }
            // Set only after the offline check, so in ConsoleGameMode the previous m_curType is
            // kept.
            m_curType = clickTp;
            RoleDataProxy roleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
            if (!roleDataProxy.IsExistRole())
            {
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.CreateRolePanel, new UIData());

                return;
            }
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(460016), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(460016));

            UIData classData = new UIData();
            classData.needHidePanelList.Add(PanelType.MainPagePanel);
            classData.data = new object[1];
            classData.data[0] = m_curType;
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ClassPanel, classData); //显示List界面面板
        }
        /// <summary>
        /// Sends the same class panel request as ClickEncyclopeOrClass with the remembered
        /// m_curType, but only while this panel is the TV target, and without debounce, sound or
        /// analytics.
        /// </summary>
        void ShowClassPanel()
        {
            if(TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.MainPagePanel)
            {
                return;
            }
            UIData classData = new UIData();
            classData.needHidePanelList.Add(PanelType.MainPagePanel);
            classData.data = new object[1];
            classData.data[0] = m_curType;
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ClassPanel, classData); //显示List界面面板
        }
        /// <summary>
        /// Enters the 3D scene through LoginProxy.EnterGameScene instead of opening a panel; the
        /// enter analytics are sent after that call returns.
        /// </summary>
        private void __OnClick3DGameBtn()
        {
            DataStatisticsManager.SetPointData("sw_index2_click_3d_explore_freq", PointDataType.PV, InterfaceType.ActiveInterFace);
            DataStatisticsManager.SetPointData("sw_index2_click_3d_explore_nop", PointDataType.UV, InterfaceType.ActiveInterFace);
            if (Time.time - clickTime > duration)
            {
                clickTime = Time.time;
            }
            else
            {
                return;
            }
            PlayBtnAudio();
            DataStatisticsManager.SetPointData("Click3DExplore", PointDataType.Guide, InterfaceType.PayInterface);
            if (AppConst.ConsoleGameMode)
            {
                NoConnetUndertake();
                return;
            }
            m_curType = ClickType.Scene;
            RoleDataProxy roleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
            if (!roleDataProxy.IsExistRole())
            {
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.CreateRolePanel, new UIData());
                return;
            }

            // Voice 460015 is requested before the scene switch starts.
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(460015), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(460015));
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().EnterGameScene();
            DataStatisticsManager.SetPointData("sw_index2_enter_3d_explore_freq", PointDataType.PV, InterfaceType.ActiveInterFace);
            DataStatisticsManager.SetPointData("sw_index2_enter_3d_explore_nop", PointDataType.UV, InterfaceType.ActiveInterFace);
        }
        /// <summary>
        /// The parent check gets the code 82, a callback that opens the shop, and true; the shop
        /// panel request lives only in that callback.
        /// </summary>
        private void __OnClickPurchase()
        {
            if (Time.time - clickTime > duration)
            {
                clickTime = Time.time;
            }
            else
            {
                return;
            }
            PlayBtnAudio();
            if (AppConst.ConsoleGameMode)
            {
                NoConnetUndertake();
                return;
            }
            m_curType = ClickType.Vip;
            RoleDataProxy roleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
            if (!roleDataProxy.IsExistRole())
            {
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.CreateRolePanel, new UIData());
                return;
            }
            DataStatisticsManager.SetPointData("main_pay_uv", PointDataType.UV, InterfaceType.ActiveInterFace);
            DataStatisticsManager.SetPointData("main_pay_pv", PointDataType.PV, InterfaceType.ActiveInterFace);
            UnityAction action = () =>
            {
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ShopPanel, new UIData()); //显示Shop界面面板
            };

            UIData uiData = new UIData();
            uiData.data = new System.Object[] { 82, action, true };
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ParentCheckPanel, uiData); //显示家长确认界面
        }
        /// <summary>
        /// Turns audio config 130001 into an ogg asset name and its bundle, then asks the sound
        /// system to play it through the SettingEvent.PlayUISound event.
        /// </summary>
        private void PlayBtnAudio()
        {
            AudioFilesBean audioFile = AudioFilesMgr.instance.GetDataById(130001);
            string voiceFile = Utils.GetAssetName(audioFile.AudioName, AssetSuffixEnum.ogg);
            string assetBundle = audioFile.AbName;
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", voiceFile, assetBundle);
        }
        public override void Destroy()
        {
            base.Destroy();
        }
        /// <summary>
        /// Opens the popup panel with ActivityProxy's popup 104 as its only data element.
        /// </summary>
        private void __OnClickNewExclusiveBtn()
        {
            if (Time.time - clickTime > duration)
            {
                clickTime = Time.time;
            }
            else
            {
                return;
            }
            PlayBtnAudio();

            if (AppConst.ConsoleGameMode)
            {
                NoConnetUndertake();
                return;
            }
            m_curType = ClickType.Benefit;
            RoleDataProxy roleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
            if (!roleDataProxy.IsExistRole())
            {
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.CreateRolePanel, new UIData());
                return;
            }
            UIData uiData = new UIData();
            uiData.data = new System.Object[] { TSingleton<ProxyManager>.GetInstance().GetProxyByType<ActivityProxy>().GetPopupByID(104) };
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.PopupPanel, uiData);
        }
        /// <summary>
        /// The subscriptions here must mirror RemoveNotify exactly. Method-group delegates compare
        /// equal by target and method, so removing with a new delegate for the same method works.
        /// </summary>
        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener<bool>("PlayerIsNew", OnPlayerIsNew);
            EventDispatcher.AddEventListener("LoginEventType.ShowMainPagePanel", ShowCurrentPanel);
            EventDispatcher.AddEventListener("LoginEventType.CollectToScene", CollectToScene);
            EventDispatcher.AddEventListener<int>("TvInputKeyDown", TvInputKeyDown);
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }
        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<bool>("PlayerIsNew", OnPlayerIsNew);
            EventDispatcher.RemoveEventListener("LoginEventType.ShowMainPagePanel", ShowCurrentPanel);
            EventDispatcher.RemoveEventListener("LoginEventType.CollectToScene", CollectToScene);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyDown", TvInputKeyDown);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        /// <summary>
        /// Rebuilds the parallel TV lists. Example: a new player gets 8 entries with the 3D game at
        /// index 4; otherwise there are 7 entries and it sits at index 3, which is why positions
        /// are computed from Count.
        /// </summary>
        private void _SetButtonSelectList()
        {
            m_tvButtonSelectList.Clear();
            m_tvButtonActionList.Clear();
            if (TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>().IsNewPlayer)
            {
                m_tvButtonSelectList.Add(Transform.Find("Home_Right/BenefitsBtn/Select").gameObject);
                m_tvButtonActionList.Add(__OnClickNewExclusiveBtn);
            }
            m_tvButtonSelectList.Add(Transform.Find("Home_Right/ActivityPackageBtn/Select").gameObject);
            m_tvButtonActionList.Add(OnClickActivityPackageBtn);

            m_tvButtonSelectList.Add(Transform.Find("Home_Right/VipBtn/Select").gameObject);
            m_tvButtonActionList.Add(__OnClickPurchase);

            m_tvButtonSelectList.Add(Transform.Find("Home_Right/SettingBg/Select").gameObject);
            m_tvButtonActionList.Add(__OnClickSettingBtn);

            m_tvButtonSelectList.Add(Transform.Find("Left/Select").gameObject);
            m_tvButtonActionList.Add(__OnClick3DGameBtn);

            m_tvButtonSelectList.Add(Transform.Find("Right/Class/Image/Select").gameObject);
            m_tvButtonActionList.Add(__OnClickEncyclopeBtn);

            m_tvButtonSelectList.Add(Transform.Find("Right/Class/Image1/Select").gameObject);
            m_tvButtonActionList.Add(__OnClickClassBtn);

            m_tvButtonSelectList.Add(Transform.Find("Right/OceanCreature/Select").gameObject);
            m_tvButtonActionList.Add(__OnClickOceanCreatrueBtn);

            // Count-4 is the 3D game entry, the default highlight after each rebuild.
            m_iSelectUIidx = m_tvButtonSelectList.Count - 4;
            _SetUIButtonSelect(m_iSelectUIidx);

        }

        /// <summary>
        /// Activates only the highlight at idx. The two extra images test m_iSelectUIidx rather
        /// than idx; every caller here passes m_iSelectUIidx.
        /// </summary>
        private void _SetUIButtonSelect(int idx)
        {
            for (int i = 0; i < m_tvButtonSelectList.Count; ++i)
            {
                m_tvButtonSelectList[i].SetActive(i == idx);
            }
            m_goEncyclopeImgChoose.SetActive(m_iSelectUIidx == m_tvButtonSelectList.Count - 3);
            m_goClassImgChoose.SetActive(m_iSelectUIidx == m_tvButtonSelectList.Count - 2);
        }

        /// <summary>
        /// Counts the exit window down by deltaTime each update.
        /// </summary>
        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);

            if (m_fQuitDelay > 0.0f)
            {
                m_fQuitDelay -= deltaTime;
            }
        }
        private void TvInputKeyDown(int keyCode)
        {
            if(TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.MainPagePanel)
            {
                return;
            }
            m_bCanDealUpEvent = true;
        }
        /// <summary>
        /// Handles remote-control key releases. While another panel is the TV target, it only acts
        /// on key 4: if the exit window is still open, it quits. If the channel is open, the SDK is
        /// initialized and the channel type is QuickSDK, it logs out through the SDK instead.
        /// </summary>
        private void TvInputKeyUp(int keyCode)
        {
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.MainPagePanel)
            {
                if(m_bCanDealUpEvent == false)
                {
                    return;
                }

                //退出游戏
                if (keyCode == 4)
                {
                    if (m_fQuitDelay > 0.0f)
                    {
                        if (ChannelConst.IsOpenChannel() == true && TSingletonM<SdkChanelUnityManager>.GetInstance().IsSDKInited() == true && ChannelConst.channelType == ChannelDefine.QuickSDK)
                        {
                            TSingletonM<SdkChanelUnityManager>.GetInstance().SdkLogout();
                        }
                        else
                        {
                            Application.Quit();
                        }
                    }
                }
                return;
            }
            if(m_bCanDealUpEvent == false)
            {
                return;
            }
            // Keys 23 and 66 run the handler paired with the highlighted entry, so that handler's
            // own debounce and checks still apply.
            if (keyCode == 23 || keyCode == 66)
            {
                m_tvButtonActionList[m_iSelectUIidx]();
            }
            else if (keyCode == 21)
            {
                // Key 21 moves toward lower indexes. From the ocean creature (Count-1) it goes to
                // the encyclopedia (Count-3), from the encyclopedia or class to the 3D game
                // (Count-4), and otherwise down by one, stopping at 0. Example with 7 entries: 6
                // goes to 4, 4 goes to 3, 3 goes to 2.
                if (m_iSelectUIidx == m_tvButtonSelectList.Count - 1)
                {
                    m_iSelectUIidx = m_tvButtonSelectList.Count - 3;
                }
                else if(m_iSelectUIidx >= m_tvButtonSelectList.Count - 3)
                {
                    m_iSelectUIidx = m_tvButtonSelectList.Count - 4;
                }
                else if (m_iSelectUIidx > 0)
                {
                    --m_iSelectUIidx;
                }
                _SetUIButtonSelect(m_iSelectUIidx);
            }
            else if (keyCode == 22)
            {
                // Key 22 moves toward higher indexes, through the top row and the 3D game up to
                // the encyclopedia. From the encyclopedia or class it jumps to the ocean creature,
                // where it stops. Example with 7 entries: 2 goes to 3, 3 goes to 4, 4 goes to 6.
                if(m_iSelectUIidx < m_tvButtonSelectList.Count - 3)
                {
                    ++m_iSelectUIidx;
                }
                else if(m_iSelectUIidx < m_tvButtonSelectList.Count - 1)
                {
                    m_iSelectUIidx = m_tvButtonSelectList.Count - 1;
                }
                _SetUIButtonSelect(m_iSelectUIidx);
            }
            else if (keyCode == 19)
            {
                // Key 19 moves any bottom entry to index 0, except class (Count-2), which moves to
                // the encyclopedia; top-row entries stay where they are.
                if(m_iSelectUIidx >= m_tvButtonSelectList.Count - 4)
                {
                    if (m_iSelectUIidx == m_tvButtonSelectList.Count - 2)
                    {
                        m_iSelectUIidx = m_tvButtonSelectList.Count - 3;
                    }
                    else
                    {
                        m_iSelectUIidx = 0;
                    }
                }
               
                _SetUIButtonSelect(m_iSelectUIidx);
            }
            else if(keyCode == 20)
            {
                // Key 20 drops any top-row entry to the 3D game and moves the encyclopedia to
                // class; other bottom entries stay where they are.
                if(m_iSelectUIidx < m_tvButtonSelectList.Count - 4)
                {
                    m_iSelectUIidx = m_tvButtonSelectList.Count - 4;
                }
                else
                {
                    if (m_iSelectUIidx == m_tvButtonSelectList.Count - 3)
                    {
                        m_iSelectUIidx = m_tvButtonSelectList.Count - 2;
                    }
                }
                _SetUIButtonSelect(m_iSelectUIidx);
            }
            //退出游戏
            else if (keyCode == 4)
            {
                // The first exit press while this panel is the target sets a 3.0 window and shows
                // a notice; this branch never quits by itself.
                if (m_fQuitDelay <= 0.0f)
                {
                    //重置退出倒计时
                    m_fQuitDelay = 3.0f;
                    //消息提示
                    TSingleton<DialogSystem>.GetInstance().ShowNoticePanel("再按一次退出海洋世界");
                }
            }
        }

        /// <summary>
        /// data must not be null, and when data.data is set its first element must be a bool, or
        /// the cast throws. A true value starts the version check, which ends in a guest login or,
        /// in ConsoleGameMode, in the offline dialog.
        /// </summary>
        public override void Show(UIData data, System.Action showCallback)
        {
            base.Show(data, showCallback);
            if (!AppConst.DebugMode)
            {
                m_dropDown.gameObject.SetActive(false);
            }
            else
            {
                m_dropDown.gameObject.SetActive(true);
                // The download coroutine runs on Main, not on this panel.
                TSingletonM<Main>.GetInstance().StartCoroutine(ShowServerDropDown());
            }
            bool needCheck = false;
            if (data.data != null)
            {
                needCheck = (bool)data.data[0];
            }
            if (needCheck)
            {
                CheckCanLogin(() =>
                {
                    LoginProxy loginProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>();
                    //test 测试离线模式
                    if (AppConst.ConsoleGameMode)
                    {
                        NoConnetUndertake();
                        return;
                    }
                    NewGuestLogin();
                });
            }

        

            m_versionText.text = AppConst.GetChannelAppVersion();
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                if (TSingleton<AppSettings>.GetInstance().GetAgreePrivacyPolicy() == false)
                {
                    EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.PrivacyPolicyPanel, new UIData());
                }
            }
            // The More button is hidden when this channel's Dinosaur_DownLoadURL is empty.
            ChannelResBean cfg = ChannelResMgr.instance.GetDataById(AppConst.GetChannelID());
            Debug.LogError("cfg.Dinosaur_DownLoadURL = " + cfg.Dinosaur_DownLoadURL);
            if (cfg.Dinosaur_DownLoadURL == string.Empty)
            {
                m_MoreBtn.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Marks the login as a guest login before sending the request with the account type held
        /// by RoleDataProxy.
        /// </summary>
        void NewGuestLogin()
        {
            LoginProxy loginProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>();
            loginProxy.IsGuest(true);
            loginProxy.LoginRequest(mRoleDataProxy.AccountType);
        }
        public override void Hide()
        {
            base.Hide();
        }

        /// <summary>
        /// Stops any version check still running, so only one run can finish and call its action.
        /// </summary>
        void CheckCanLogin(System.Action action)
        {
            if (connectWebItor != null)
            {
                TSingletonM<Main>.GetInstance().StopCoroutine(connectWebItor);
            }
            connectWebItor = ConnectVerWebServer(action);
            TSingletonM<Main>.GetInstance().StartCoroutine(connectWebItor);
        }
        /// <summary>
        /// Asks the version server whether login can go ahead. The requests are yielded outside the
        /// try blocks because C# does not allow yield return inside a try that has a catch clause.
        /// Every failure path shows the retry dialog through OnGetVersionByHttpError.
        /// </summary>
        public IEnumerator ConnectVerWebServer(System.Action action)//获取版本Web信息
        {
            WaitingPanel.Open(5.0f, true, 0.5f);
            LitJson.JsonData postJson = new JsonData();
            postJson["channel_id"] = AppConst.GetChannelID();
            postJson["version"] = AppConst.GetAppVersion();
            postJson["device"] = Utils.GetDeviceUniqueIdentifier();
            postJson["pkg_name"] = Application.identifier;
            string postData = postJson.ToJson();
            Debug.Log(postData);
            Debug.Log(AppConst.VersionServerUrl);
            byte[] bodyRaw = System.Text.Encoding.UTF8.GetBytes(postData);
            // Posts the JSON body as UTF-8 with a 15-second timeout.
            UnityWebRequest request = new UnityWebRequest(AppConst.VersionServerUrl, "POST");
            request.uploadHandler = new UploadHandlerRaw(bodyRaw);
            request.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
            request.downloadHandler = new DownloadHandlerBuffer();
            request.timeout = 15;
            yield return request.SendWebRequest();
            DataStatisticsManager.SetPointData("FinishConnectWebServer", PointDataType.Guide, InterfaceType.PayInterface);
            YouMengManager.SetGuideData("FinishConnectWebServer");
            // A reply counts only if it has no HTTP or network error and its text contains "code";
            // anything else goes to the retry dialog.
            if (request.isHttpError || request.isNetworkError || !request.downloadHandler.text.Contains("code"))
            {
                Debug.LogError("LoginProxy.GetVersionByHttp.www.errr = " + request.error);
                OnGetVersionByHttpError(action);
                yield break;
            }
            else
            {
                WaitingPanel.Close(false);
                int code = 0;
                JsonData jsonNode = null;
                try
                {
                    jsonNode = JsonMapper.ToObject(request.downloadHandler.text);
                    Debug.Log(jsonNode.ToJson());
                    code = (int)jsonNode["code"];
                }
                catch (Exception e)
                {
                    Debug.LogError("Get GetVersionByHttp Error->" + e);
                    OnGetVersionByHttpError(action);
                    yield break;
                }
                if (code == 200)
                {
                    try
                    {
                        JsonData jsonResult = jsonNode["result"];
                        JsonData notice = jsonResult["version"];
                        // login_url holds a JSON string of its own, which is parsed a second time
                        // for the ip, port and sid.
                        string wsUrl = (string)notice["login_url"];
                        JsonData ipInfo = JsonMapper.ToObject(wsUrl);
                        string ip = (string)ipInfo["ip"];
                        int port = (int)ipInfo["port"];
                        int serId = (int)ipInfo["sid"];
                        AppConst.RouteServerSid = serId;
                        AppConst.NoticeUrl = (string)notice["notice_url"];
                        AppConst.DownLoadApkUrl = (string)notice["down_load_url"];
                        AppConst.resourceServerURL = (string)notice["bundle_url"];
                        // A positive remaining_open_time marks the server as down, and zero or
                        // less clears the flag. Example: 600 sets IsServerDown to true and later
                        // leads to the server-down panel.
                        int remainningStartTime = (int)jsonResult["remaining_open_time"];
                        LoginProxy.WSStartTime = remainningStartTime;
                        LoginProxy.IsServerDown = false;
                        Debug.Log("remainning_open_time:" + remainningStartTime);
                        if (remainningStartTime > 0)
                        {
                            LoginProxy.IsServerDown = true;
                        }
                        else
                        {
                            LoginProxy.IsServerDown = false;
                        }
                        Debug.Log(AppConst.NoticeUrl);
                    }
                    catch (Exception e)
                    {
                        OnGetVersionByHttpError(action);
                        Debug.LogError("解析版本json错误-->" + e);
                        yield break;
                    }
                    // The notice is fetched even when the server is down, because its content is
                    // the text shown on the server-down panel.
                    UnityWebRequest getNotice = UnityWebRequest.Get(AppConst.NoticeUrl);
                    getNotice.timeout = 10;
                    yield return getNotice.SendWebRequest();
                    try
                    {
                        JsonData noticeNode = JsonMapper.ToObject(getNotice.downloadHandler.text);
                        Debug.Log(noticeNode);
                        int showNotice = (int)noticeNode["show_notice"];
                        string content = (string)noticeNode["content"];
                        LoginProxy.NoticeContent = content;
                        // Server down: the panel gets the notice text, a retry that restarts the
                        // whole check with a guest-login callback, and a quit action. The original
                        // action is not called on this path.
                        if (LoginProxy.WSStartTime > 0)
                        {
                            //server down
                            System.Action retryAction = new System.Action(() =>
                            {
                                CheckCanLogin(() =>
                                {
                                    LoginProxy loginProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>();
                                    //test 测试离线模式
                                    if (AppConst.ConsoleGameMode)
                                    {
                                        NoConnetUndertake();
                                        return;
                                    }
                                    NewGuestLogin();
                                });
                            });
                            System.Action sureAction = new System.Action(() =>
                            {
                                Application.Quit();
                            });
                            UIData serverDownDialogData = new UIData();
                            serverDownDialogData.data = new object[] { content, retryAction, sureAction };
                            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.NoticeServerDownPanel, serverDownDialogData);
                        }
                        else
                        {
                            // The caller's action runs only here, once the server is open and the
                            // notice has parsed; a null action is skipped.
                            if (action != null)
                            {
                                action();
                            }
                        }
                        Debug.Log("Succcess.GetVersionByHttp.ip : " + AppConst.RouteServerIP +
                   "  port : " + AppConst.RouteServerPort + " sid:" + AppConst.RouteServerSid);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("Get NoticeUrl Error->" + e);
                        OnGetVersionByHttpError(action);
                    }
                    getNotice.Dispose();
                }
                else
                {
                    // Any code other than 200 goes to the retry dialog and logs the server's msg.
                    OnGetVersionByHttpError(action);
                    Debug.LogError("LoginProxy.GetVersionByHttp.result : " + code + " msg : " + jsonNode["msg"]);
                    jsonNode = null;
                }
            }
        }

        /// <summary>
        /// Shows error dialog 10001. Its retry entry, keyed 100004, stops any run still active and
        /// restarts ConnectVerWebServer with the same action.
        /// </summary>
        private void OnGetVersionByHttpError(System.Action action)
        {
            DialogAction dialogAction = new DialogAction();
            System.Action retryAction = new System.Action(() =>
            {
                if (connectWebItor != null)
                {
                    TSingletonM<Main>.GetInstance().StopCoroutine(connectWebItor);
                }
                connectWebItor = ConnectVerWebServer(action);
                TSingletonM<Main>.GetInstance().StartCoroutine(connectWebItor);
            });
            dialogAction.Add("100004", retryAction);
            TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(10001, dialogAction, null, null);
        }
        /// <summary>
        /// Runs when login asks to show the main page again. When the timer fires, it replays the
        /// last recorded click through its handler, which repeats the debounce, role and offline
        /// checks. The reset to None comes after the switch because each handler writes m_curType
        /// again.
        /// </summary>
        private void ShowCurrentPanel()
        {
            Core.TimerHeap.AddTimer(500, 0, () =>
            {
                switch (m_curType)
                {
                    case ClickType.Activity:
                        OnClickActivityPackageBtn();
                        break;
                    case ClickType.Benefit:
                        __OnClickNewExclusiveBtn();
                        break;
                    case ClickType.Class:
                        __OnClickClassBtn();
                        break;
                    case ClickType.OceanAnimal:
                        __OnClickOceanCreatrueBtn();
                        break;
                    case ClickType.Reading:
                        __OnClickAudioPictureBtn();
                        break;
                    case ClickType.Scene:
                        __OnClick3DGameBtn();
                        break;
                    case ClickType.Setting:
                        __OnClickSettingBtn();
                        break;
                    case ClickType.Vip:
                        __OnClickPurchase();
                        break;
                    case ClickType.Encyclope:
                        __OnClickEncyclopeBtn();
                        break;
                }
                m_curType = ClickType.None;
            });
        }
        /// <summary>
        /// Enters the 3D scene after the same timer delay, going through the normal handler and its
        /// checks.
        /// </summary>
        private void CollectToScene()
        {
            Core.TimerHeap.AddTimer(500, 0, () =>
            {
                __OnClick3DGameBtn();
            });
        }
        /// <summary>
        /// Debounced and plays the click sound, but opens the more-apps panel without a role or
        /// offline check.
        /// </summary>
        void OnClickMoreBtn()
        {
            if (Time.time - clickTime > duration)
            {
                clickTime = Time.time;
            }
            else
            {
                return;
            }
            PlayBtnAudio();
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.MoreAppPanel, new UIData());
        }
    }
}
