using Common;
using Core;
using LitJson;
using proxy;
using purchase;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace UI
{
    public class LoginPanel : UIBase
    {
        public GameObject m_loginPanel;
        public Button m_beginBtn;//进入游戏
        public Button m_registeBtn;
        public Button m_quitBtn;
        public GameObject m_LoginEffect;
        public GameObject m_logoEn;
        public GameObject m_logoCn;
        public Text m_versionText;
        public Dropdown m_dropDown;
        List<ServerItem> serverList;
        Button m_QuickBtn;
        Button m_QuickPay;
        uint m_timerID = 0;
        uint m_timerLoginID = 0;
        uint m_BtnStateTimer = 0;

        RoleDataProxy mRoleDataProxy;

        public Button m_beginBtn1;//进入游戏
        public Button m_registeBtn1;

        IEnumerator connectWebItor;

        public LoginPanel()
        {
            LayerType = UILayerType.Normal;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_loginpanel";
            AssetName = "LoginPanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            DataStatisticsManager.SetPointData("FinishLoadWelcome", PointDataType.Guide, InterfaceType.PayInterface);
            YouMengManager.SetGuideData("FinishLoadWelcome");
            m_loginPanel = Transform.Find("LoginContent").gameObject;
            m_logoEn = m_loginPanel.transform.Find("login02/LogoEn").gameObject;
            m_logoCn = m_loginPanel.transform.Find("login02/LogoCn").gameObject;
            m_versionText = m_loginPanel.transform.Find("VersionText").GetComponent<Text>();
            m_LoginEffect = Transform.Find("LoginContent/BeginBtn/dianji").gameObject;
            m_beginBtn = Transform.Find("LoginContent/BeginBtn").GetComponent<Button>();
            m_quitBtn = Transform.Find("LoginContent/QuitBtn").GetComponent<Button>();
            m_registeBtn = Transform.Find("LoginContent/RegisteBtn").GetComponent<Button>();
            m_QuickBtn = Transform.Find("LoginContent/QuickLogin").GetComponent<Button>();
            m_QuickPay = Transform.Find("LoginContent/QuickPay").GetComponent<Button>();
            m_dropDown = Transform.Find("LoginContent/Dropdown").GetComponent<Dropdown>();
            m_beginBtn1 = Transform.Find("LoginContent/BeginBtn1").GetComponent<Button>();
            m_registeBtn1 = Transform.Find("LoginContent/RegisteBtn1").GetComponent<Button>();
            InitBtnState();
            m_LoginEffect.SetActive(false);

            m_beginBtn.onClick.AddListener(OnClickLogin);
            m_registeBtn.onClick.AddListener(OnClickRegister);
            m_beginBtn1.onClick.AddListener(()=> {
                DataStatisticsManager.SetPointData("QuickLogin", PointDataType.Guide, InterfaceType.PayInterface);
                OnClickLogin();
            });
            m_registeBtn1.onClick.AddListener(OnClickRegister);
            m_quitBtn.onClick.AddListener(OnClickQuitBtn);
            m_QuickBtn.onClick.AddListener(OnClickQuickBtn);
            m_QuickPay.onClick.AddListener(OnClickQuickPay);
            m_dropDown.onValueChanged.AddListener(OnDropDownChange);

        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<ParentCenterProxy>().InitAddictionEvent();
            string audio = Common.Utils.GetAssetName(ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById(20101).BackGroudMusic, AssetSuffixEnum.ogg);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayMusic", audio, "maps_tropic01_audio_topic_teach");
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                m_logoEn.SetActive(false);
                m_logoCn.SetActive(true);
                if (ServerConst.IsServerPrineLin())
                {
                    m_quitBtn.gameObject.SetActive(true);
                }
                else
                {
                    m_quitBtn.gameObject.SetActive(false);
                }
            }
            else
            {
                m_logoEn.SetActive(true);
                m_logoCn.SetActive(false);
                m_quitBtn.gameObject.SetActive(false);
            }
            m_versionText.text = AppConst.GetChannelAppVersion();

            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                if (!TSingleton<AppSettings>.GetInstance().GetAgreePrivacyPolicy())
                {
                    EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.PrivacyPolicyPanel, new UIData());
                }
            }
      
            //本地工具的标识
            if(AppConst.DebugMode== false) 
            {
                m_dropDown.gameObject.SetActive(false);
            }
            else
            {
                m_dropDown.gameObject.SetActive(true);
                 TSingletonM<Main>.GetInstance().StartCoroutine(ShowServerDropDown());
            }
            Debug.LogError("ConsoleGameMode =" + AppConst.ConsoleGameMode);
        }


        void ChangeBtnPos(bool state) 
        {
            {
                m_beginBtn1.gameObject.SetActive(false);
                m_registeBtn1.gameObject.SetActive(false);
                m_registeBtn.gameObject.SetActive(false);

                m_beginBtn1.gameObject.SetActive(state);
                m_registeBtn1.gameObject.SetActive(state);
                m_beginBtn.gameObject.SetActive(!state);
                if (state == true) 
                {
                    m_LoginEffect = Transform.Find("LoginContent/RegisteBtn1/dianji").gameObject;
                }
                   
            }
          
        }

        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);
            if (m_fQuitDelay > 0)
            {
                m_fQuitDelay -= deltaTime;
            }
        }

        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener("LoginEventType.CloseAccountPlane", RemoveLogin);
            EventDispatcher.AddEventListener("LoginEventType.SwitchToLogin", SwitchAccToLogin);
            EventDispatcher.AddEventListener("LoginEventType.RegisterBtnState", SetReqBtnState);
            EventDispatcher.AddEventListener("LoginEventType.BeginBtnState", SetReqBtnState);
            EventDispatcher.AddEventListener("LoginEventType.ChangeStartBtnState", ChangeRegisteBtnState);
            EventDispatcher.AddEventListener<AntiPanelState>("AntiAddictionEventType.StateForAntiAddiction", __AntiAddictionState);
            EventDispatcher.AddEventListener<int>("TvInputKeyDown", TvInputKeyDown);
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener("LoginEventType.LoginSuccessMsg", OnLoginSuccess);
            EventDispatcher.RemoveEventListener("LoginEventType.LoginFailMsg", OnLoginFailMsg);
            EventDispatcher.RemoveEventListener("LoginEventType.CloseAccountPlane", RemoveLogin);
            EventDispatcher.RemoveEventListener("LoginEventType.SwitchToLogin", SwitchAccToLogin);
            EventDispatcher.RemoveEventListener("LoginEventType.RegisterBtnState", SetReqBtnState);
            EventDispatcher.RemoveEventListener("LoginEventType.BeginBtnState", SetReqBtnState);
            EventDispatcher.RemoveEventListener("LoginEventType.ChangeStartBtnState", ChangeRegisteBtnState);
            EventDispatcher.RemoveEventListener<AntiPanelState>("AntiAddictionEventType.StateForAntiAddiction", __AntiAddictionState);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyDown", TvInputKeyDown);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        void TvInputKeyDown(int keyCode)
        {
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.LoginPanel)
                return;
            m_bCanDealUpEvent = true;
        }

        void TvInputKeyUp(int keyCode)
        {
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.LoginPanel)
            {
                if (m_bCanDealUpEvent)
                {
                    if (keyCode == 4 && m_fQuitDelay > 0)
                    {
                        if (ChannelConst.IsOpenChannel() && TSingletonM<SdkChanelUnityManager>.GetInstance().IsSDKInited() && ChannelConst.channelType == ChannelDefine.QuickSDK)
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

            if (!m_bCanDealUpEvent)
                return;
            if (keyCode == 23 || keyCode == 66)
            {
                if(Application.internetReachability == NetworkReachability.NotReachable)
                {
                    TSingleton<DialogSystem>.GetInstance().ShowNoticePanel(TSingleton<LocalizationConfig>.GetInstance().GetStringByName(140026));
                    return;
                }
                
                if(m_iSelectUIidx == 0 && m_tvButtonSelectList.Count > 1)
                {
                    if (!m_registeBtn.enabled)
                        return;
                    OnClickRegister();
                }
                else
                {
                    if (!m_beginBtn.enabled)
                        return;
                    OnClickLogin();
                }
            }
            else if (keyCode == 4)
            {
                if (m_fQuitDelay <= 0)
                {
                    m_fQuitDelay = 3;
                    TSingleton<DialogSystem>.GetInstance().ShowNoticePanel("再按一次退出海洋世界");
                }
            }
            else if(keyCode == 20 || keyCode == 21)
            {
                if (m_iSelectUIidx > 0) m_iSelectUIidx -= 1;
                _SetUIButtonSelect(m_iSelectUIidx);
            }
            else if (keyCode == 19 || keyCode == 22)
            {
                if (m_iSelectUIidx < m_tvButtonSelectList.Count - 1) m_iSelectUIidx += 1;
                _SetUIButtonSelect(m_iSelectUIidx);
            }
        }

        float m_fQuitDelay = 0;
        private bool m_bCanDealUpEvent = false;
        List<GameObject> m_tvButtonSelectList = new List<GameObject>();
        int m_iSelectUIidx = 0;
        void _SetUIButtonSelect(int idx)
        {
            for (int i = 0; i < m_tvButtonSelectList.Count; ++i)
                m_tvButtonSelectList[i].SetActive(i == idx);
        }

        public override void Destroy()
        {
            base.Destroy();
            TimerHeap.DelTimer(m_BtnStateTimer);

            m_bCanDealUpEvent = false;
        }

        public void RemoveLogin()
        {
            EventDispatcher.RemoveEventListener("LoginEventType.LoginSuccessMsg", OnLoginSuccess);
        }

        void OnLoginSuccess()
        {
            Debug.LogError("OnLoginSuccess");
            if (!GetActiveSelf()) return;
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().EnterGame();
        }

        void OnLoginFailMsg()
        {
            EventDispatcher.RemoveEventListener("LoginEventType.LoginSuccessMsg", OnLoginSuccess);
        }

        void InitBtnState()
        {
            mRoleDataProxy = null;
            mRoleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
            bool isShow = true;
            LoginProxy _loginProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>();
            if (_loginProxy.CheckAccType(mRoleDataProxy.AccountType))
            {
                isShow = false;
            }
            else if (mRoleDataProxy.BindingPhone || mRoleDataProxy.BindingWeChat || mRoleDataProxy.BindingFacebook || mRoleDataProxy.BindingEmail)
            {
                isShow = false;
            }
            m_beginBtn.transform.Find("Image").gameObject.SetActive(!isShow);
            m_beginBtn.transform.Find("QuickImg").gameObject.SetActive(isShow);
            m_registeBtn.gameObject.SetActive(isShow);
            ChangeBtnPos(isShow);

            if (isShow)
            {
                m_tvButtonSelectList.Add(Transform.Find("LoginContent/RegisteBtn1/Image/Select").gameObject);
                m_tvButtonSelectList.Add(Transform.Find("LoginContent/BeginBtn1/QuickImg/Select").gameObject);
            }
            else
            {
                m_tvButtonSelectList.Add(m_beginBtn.transform.Find("Image/Select").gameObject);
            }
            m_iSelectUIidx = 0;
            _SetUIButtonSelect(0);
        }

        void SwitchAccToLogin()
        {
            OnClickLogin();
        }

        #region 事件处理
        void OnClickLogin()
        {
            if (!m_beginBtn.enabled) return;

            Action act2 = () =>
            {
                LoginProxy _loginProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>();
                RoleDataProxy _roleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
                if (AppConst.ConsoleGameMode)
                {
                    DialogAction action = new DialogAction();
                    action.Add("100004", () =>
                    {
                        if (TSingletonM<Main>.GetInstance().CurGameState == GameState.Login)
                        {
                            EventDispatcher.TriggerEvent("RouteEventType.GetCommonServerRequest");
                        }
                        else
                        {
                            TSingleton<ProxyManager>.GetInstance().GetProxyByType<NetworkProxy>().OnReconnectCommonServerRequest();
                        }
                    });
                    action.Add("100002", () => { });
                    TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel((int)DialogMessageType.NET_TIME_OUT, action);
                    return;
                }

                if (_loginProxy.IsLoginedServer())
                {
                    UnityEngine.Debug.Log("is login Server->>enterGame");
                    _loginProxy.EnterGame();
                }
                else
                {
                    if (_roleDataProxy.AccountType == Account.ACCOUNT_TYPE.QuickSdk)
                    {
                        UnityEngine.Debug.Log("onclick Login quick ->>" + _roleDataProxy.AccountType + _roleDataProxy.QuickAccount);
                        if (TSingletonM<SdkChanelUnityManager>.GetInstance().IsSDKLogined())
                        {
                            UnityEngine.Debug.Log("is SDK Logined");
                            _loginProxy.LoginRequest(_roleDataProxy.AccountType, _roleDataProxy.QuickAccount, _roleDataProxy.QuickToken);
                        }
                        else
                        {
                            UnityEngine.Debug.Log("is SDK Not Logined");
                            TSingletonM<SdkChanelUnityManager>.GetInstance().SdkLogin();
                        }
                    }
                    else if (_loginProxy.IsChannelAccountType(_roleDataProxy.AccountType))
                    {
                        UnityEngine.Debug.Log("onclick Login channel ->>" + _roleDataProxy.AccountType + _roleDataProxy.ChannelAccount);
                        if (TSingletonM<SdkChanelUnityManager>.GetInstance().IsSDKLogined())
                        {
                            UnityEngine.Debug.Log("is SDK Logined");
                            _loginProxy.LoginRequest(_roleDataProxy.AccountType, _roleDataProxy.ChannelAccount, _roleDataProxy.ChannelToken);
                        }
                        else
                        {
                            UnityEngine.Debug.Log("is SDK Not Logined");
                            TSingletonM<SdkChanelUnityManager>.GetInstance().SdkLogin();
                        }
                    }
                    else if (_roleDataProxy.AccountType == Account.ACCOUNT_TYPE.NoUse)
                    {
                        _loginProxy.LoginRequest(Account.ACCOUNT_TYPE.NoUse);
                    }
                    else
                    {
                        _loginProxy.LoginRequest(_roleDataProxy.AccountType);
                    }
                }
            };


            WaitingPanel.Open(5);
            DataStatisticsManager.SetPointData("StartGame", PointDataType.Guide, InterfaceType.PayInterface);
            YouMengManager.SetGuideData("StartGame");
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150002).AudioName + ".ogg", ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150002).AbName);

            if (TSingletonM<Main>.GetInstance().CurGameState == GameState.Transition) { return; }
            m_beginBtn.enabled = false;
            SetBtnEnable();
            m_LoginEffect.SetActive(true);
            m_timerLoginID = TimerHeap.AddTimer(500, 0, () =>
            {
                if (m_timerLoginID != 0)
                {
                    TimerHeap.DelTimer(m_timerLoginID);
                    m_timerLoginID = 0;
                }
                m_LoginEffect.SetActive(false);
                CheckCanLogin(act2);
                m_beginBtn.enabled = true;
            });
        }

        void CheckCanLogin(Action action)
        {
            if (connectWebItor != null)
            {
                TSingletonM<Main>.GetInstance().StopCoroutine(connectWebItor);
            }
            connectWebItor = ConnectVerWebServer(action);
            TSingletonM<Main>.GetInstance().StartCoroutine(connectWebItor);
        }


        public IEnumerator ConnectVerWebServer(Action action)
        {
            WaitingPanel.Open(5, true, 0.5f);
            var json = new JsonData();
            json["channel_id"] = AppConst.GetChannelID();
            json["version"] = AppConst.GetAppVersion();
            json["device"] = Common.Utils.GetDeviceUniqueIdentifier();
            json["pkg_name"] = Application.identifier;
            string jsonString = json.ToJson();
            Debug.Log(jsonString);

            Debug.Log(AppConst.VersionServerUrl);
            byte[] byteArray = Encoding.UTF8.GetBytes(jsonString);
            UnityWebRequest www = new UnityWebRequest(AppConst.VersionServerUrl, "POST");
            www.uploadHandler = new UploadHandlerRaw(byteArray);
            www.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
            www.downloadHandler = new DownloadHandlerBuffer();
            www.timeout = 15;
            yield return www.SendWebRequest();
            DataStatisticsManager.SetPointData("FinishConnectWebServer", PointDataType.Guide, InterfaceType.PayInterface);
            YouMengManager.SetGuideData("FinishConnectWebServer");

            if (www.isHttpError || www.isNetworkError || www.downloadHandler.text.Contains("code") == false)
            {
                Debug.LogError("LoginProxy.GetVersionByHttp.www.errr = " + www.error);
                OnGetVersionByHttpError(action);
            }
            else
            {
                WaitingPanel.Close(false);
                var result = 0;
                JsonData json1 = null;
                try
                {
                    json1 = JsonMapper.ToObject(www.downloadHandler.text);
                    Debug.Log(json1.ToJson());
                    result = (int)json1["code"];
                }
                catch (Exception e)
                {
                    Debug.LogError("Get GetVersionByHttp Error->" + e);
                    OnGetVersionByHttpError(action);
                    yield break;
                }
                if (result == 200) //success
                {
                    try
                    {
                        JsonData res = json1["result"];
                        
                        JsonData vJD = res["version"];
                        string login_url = (string)vJD["login_url"];
                        JsonData LLA_url = JsonMapper.ToObject(login_url);
                        string ip = (string)LLA_url["ip"];
                        int port = (int)LLA_url["port"];
                        int sid = (int)LLA_url["sid"];
                        AppConst.RouteServerSid = sid;

                        AppConst.NoticeUrl = (string)vJD["notice_url"];
                        AppConst.DownLoadApkUrl = (string)vJD["down_load_url"];
                        AppConst.resourceServerURL = (string)vJD["bundle_url"];
                        int remainningOpenTime = (int)res["remaining_open_time"];
                        LoginProxy.WSStartTime = remainningOpenTime;
                        LoginProxy.IsServerDown = false;
                        Debug.Log("remainning_open_time:" + remainningOpenTime);
                        if (remainningOpenTime > 0)
                        {
                            //是维护的状态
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
                    UnityWebRequest wwwn = UnityWebRequest.Get(AppConst.NoticeUrl);
                    wwwn.timeout = 10;
                    yield return wwwn.SendWebRequest();
                    try
                    {
                        JsonData json2 = JsonMapper.ToObject(wwwn.downloadHandler.text);
                        Debug.Log(json2);
                        bool serverNotice = (int)json2["show_notice"] == 0 ? false : true;
                        string noticeContent = (string)json2["content"];
                        LoginProxy.NoticeContent = noticeContent;

                        if (LoginProxy.WSStartTime > 0)
                        {
                            UIData data = new UIData();
                            data.data = new object[] { noticeContent, null };
                            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.NoticeServerDownPanel, data);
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
                    catch (Exception e)
                    {
                        Debug.LogError("Get NoticeUrl Error->" + e);
                        OnGetVersionByHttpError(action);
                    }
                }
                else
                {
                    OnGetVersionByHttpError(action);
                    Debug.LogError("LoginProxy.GetVersionByHttp.result : " + result + " msg : " + json1["msg"]);
                }
            }
            yield break;
        }

        void OnGetVersionByHttpError(Action action)
        {
            DialogAction dialogAction = new DialogAction();
            Action act1 = () => {
                if (connectWebItor != null)
                {
                    TSingletonM<Main>.GetInstance().StopCoroutine(connectWebItor);
                }
                connectWebItor = ConnectVerWebServer(action);
                TSingletonM<Main>.GetInstance().StartCoroutine(connectWebItor);
            };

            dialogAction.Add("100004", act1);
            TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel((int)DialogMessageType.CONNECT_SERVER_FAILED, dialogAction);
        }

        void ShowChannelLoginBtn()
        {
            string rootPath = "LoginContent/channelBtns/";
            string btnName = string.Empty;
            int channelType = (int)ChannelConst.channelType;

            if (ChannelConst.channelType == ChannelDefine.QuickSDK)
                channelType = quicksdk.QuickSDK.getInstance().channelType();

            switch (channelType)
            {
                case (int)ChannelDefine.huawei:
                    btnName = "ChannelBtn_huawei";
                    break;
                case (int)ChannelDefine.oppo:
                    btnName = "ChannelBtn_oppo";
                    break;
                case (int)ChannelDefine.xiaomi:
                    btnName = "ChannelBtn_mi";
                    break;
                default:
                    break;
            }

            string btnPath = rootPath + btnName;
            GameObject obj = Transform.Find(btnPath).gameObject;
            obj.SetActive(true);

            Button btn = obj.transform.GetComponent<Button>();
            btn.onClick.AddListener(OnClickChannalBtn);
        }

        void OnClickChannalBtn()
        {
            WaitingPanel.Open(5, true, 0.5f);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150002).AudioName + ".ogg", ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150002).AbName);
            if (TSingletonM<Main>.GetInstance().CurGameState == GameState.Transition) { return; }

            Action action = () =>
            {
                LoginProxy _loginProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>();
                RoleDataProxy _roleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
                UnityEngine.Debug.Log("onclick Login channel ->>" + _roleDataProxy.AccountType + _roleDataProxy.ChannelAccount);

                if (TSingletonM<SdkChanelUnityManager>.GetInstance().IsSDKLogined())
                {
                    UnityEngine.Debug.Log("is SDK Logined");
                    _loginProxy.LoginRequest(_roleDataProxy.AccountType, _roleDataProxy.ChannelAccount, _roleDataProxy.ChannelToken);
                }
                else
                {
                    UnityEngine.Debug.Log("is SDK Not Logined");
                    TSingletonM<SdkChanelUnityManager>.GetInstance().SdkLogin();
                }

                EventDispatcher.AddEventListener("LoginEventType.LoginSuccessMsg", OnLoginSuccess);
                EventDispatcher.AddEventListener("LoginEventType.LoginFailMsg", OnLoginFailMsg);
            };

            CheckCanLogin(action);
        }

        void SetReqBtnState()
        {
            m_registeBtn.enabled = true;
            m_beginBtn.enabled = true;

            m_registeBtn1.enabled = true;
            m_beginBtn1.enabled = true;
        }


        void ChangeRegisteBtnState()
        {
            Debug.Log("ChangeRegisteBtnState");
            m_beginBtn1.enabled = true;
            m_beginBtn1.gameObject.SetActive(true);

        }
        void __AntiAddictionState(AntiPanelState state)
        {
            uint timerid = 0;
            timerid = TimerHeap.AddTimer(500, 0, () =>
            {
                var type = "SettingEvent.StopMusic";
                if (state != AntiPanelState.POPUP) type = "SettingEvent.ContinueMusic";
                EventDispatcher.TriggerEvent(type);
                TimerHeap.DelTimer(timerid);
            });
        }

        void OnClickRegister()
        {
            if (m_registeBtn.enabled == false)
                return;
            WaitingPanel.Open(5);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AudioName + ".ogg", ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AbName);
            m_registeBtn.enabled = false;

            m_registeBtn1.enabled = false;
            SetBtnEnable();
            UnityEngine.Debug.Log("OnClickRegister");
            m_LoginEffect.gameObject.SetActive(true);
            Debug.LogError("ConsoleGameMode =" + AppConst.ConsoleGameMode);
            CheckCanLogin(() =>
            {
                LoginProxy _loginProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>();
                if (AppConst.ConsoleGameMode)
                {
                    DialogAction action = new DialogAction();
                    action.Add("100004", () =>
                    {
                        if (TSingletonM<Main>.GetInstance().CurGameState == GameState.Login)
                        {
                            EventDispatcher.TriggerEvent("RouteEventType.GetCommonServerRequest");
                        }
                        else
                        {
                            TSingleton<ProxyManager>.GetInstance().GetProxyByType<NetworkProxy>().OnReconnectCommonServerRequest();
                        }
                    });
                    action.Add("100002", () => { });
                    TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel((int)DialogMessageType.NET_TIME_OUT, action);
                    return;
                }
                NewGuestLogin();
            });
        }

        void SetBtnEnable()
        {
            m_BtnStateTimer = TimerHeap.AddTimer(1000, 0, () =>
            {
                m_registeBtn.enabled = true;
                m_beginBtn.enabled = true;
                m_registeBtn1.enabled = true;
                m_beginBtn1.enabled = true;
                TimerHeap.DelTimer(m_BtnStateTimer);
            });
        }

        void NewGuestLogin()
        {
            LoginProxy _loginProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>();
            _loginProxy.IsGuest(true);
            _loginProxy.LoginRequest(mRoleDataProxy.AccountType);
        }

        void OnClickQuitBtn()
        {
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.CheckAgainPanel, new UIData());
        }

        void OnClickQuickBtn()
        {
            TSingletonM<SdkChanelUnityManager>.GetInstance().SdkLogin();
        }

        void OnClickQuickPay()
        {
            Debug.Log("OnClickQuickPa---->");
            TSingleton<PurchaseManager>.GetInstance().Pay(1);
        }

        IEnumerator ShowServerDropDown()
        {
            m_dropDown.ClearOptions();
            UnityWebRequest www = UnityWebRequest.Get("http://dev-servers.example:9990/dev-servers-list.json");
            yield return www.SendWebRequest();
            if (www.error != null)
            {
                UnityEngine.Debug.Log("SetConst failed" + www.error);
            }
            else
            {
                var jsonText = www.downloadHandler.text;
                UnityEngine.Debug.Log(jsonText);
                Response<ServerItem> response = JsonUtility.FromJson<Response<ServerItem>>(jsonText);
                serverList = response.servers;
                var optionList = new List<string>();
                optionList.Add("选择服务器");
                foreach (var item in response.servers)
                {
                    optionList.Add(item.ServerDesc);
                }

                m_dropDown.AddOptions(optionList);
            }
        }

        void OnDropDownChange(int index)
        {
            if (index == 0) return;
            var i = index - 1;
            if (serverList != null)
            {
                var info = serverList[i];
                AppConst.RouteServerIP = info.RouteServerIP;
                AppConst.RouteServerPort = info.RouteServerPort;
                UnityEngine.Debug.Log("选择服务器:ip:" + AppConst.RouteServerIP + "  port:" + AppConst.RouteServerPort);
            }
        }
        #endregion
    }
}
