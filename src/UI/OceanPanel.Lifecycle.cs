/*
 * Runs the ocean screen's lifecycle. AddNotify and RemoveNotify subscribe and unsubscribe the
 * panel's handlers on the global EventDispatcher. Show resets and refreshes the panel each time it
 * opens, and OnUpdate ticks tips, the rental UI, both guide flows and long-press turning every
 * frame. Hide and Destroy stop the player and close the TV guide. Show reads state from proxies
 * fetched through ProxyManager and writes flags back into them; OceanProxy.IsCanTrigger in
 * particular is set by Show, by its first-open guide branch and by Hide. Other panels are opened
 * only indirectly, by firing "ShowUIPanel" with a PanelType and UIData.
 */
namespace UI
{
    using System;
    using Core;
    using Core.Network;
    using Entity;
    using proxy;
    using UnityEngine;
    using UnityEngine.UI;
    using System.Collections;
    using CLIENT;
    using DG.Tweening;
    using UnityEngine.EventSystems;

    public partial class OceanPanel : UIBase
    {
        /// <summary>
        /// Registers every handler this panel reacts to. Each registration needs a matching
        /// RemoveEventListener in RemoveNotify with the same key, generic argument and delegate, or
        /// the dispatcher keeps calling into a hidden or destroyed panel.
        /// </summary>
        public override void AddNotify()
        {
            EventDispatcher.AddEventListener<PlayerEntity>("PlayerChangeState", __ChangePlayerState);
            EventDispatcher.AddEventListener("CancleTransform", __OnCancelTransform);
            // The race-start key is the numeric message id converted to ushort and then to its
            // decimal string, so RemoveNotify must build the key the same way for removal to find
            // it.
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyRaceStar).ToString(), OnNotifyRaceStar);
            EventDispatcher.AddEventListener("RoleSurfaceUpdate", OnRoleSurfaceChanged);
            EventDispatcher.AddEventListener("RecoverPlayerMp", StartRecoveMp);
            EventDispatcher.AddEventListener("ReducePlayerMp", StartReduceMp);
            EventDispatcher.AddEventListener<bool>("ForbiddengClick", ForbiddengClick);
            EventDispatcher.AddEventListener("GuideContentProxy.MsgGuideStep", OnHandleGuideEvent);
            EventDispatcher.AddEventListener<GuideEventType>("GuideContentProxy.MsgFinishGuideStep", OnHandleFinishGuideFlow);
            EventDispatcher.AddEventListener<PanelType>("BroadcastCurTopUIPanel", OnBroadcastCurTopUIPanel);
            EventDispatcher.AddEventListener<GarbageItem>("CollectGarbage", OnCollectGarbage);
            EventDispatcher.AddEventListener("ClearGarbage", ClearGarbage);
            EventDispatcher.AddEventListener("PlayerRentVehicleOver", OnPlayerRentVehicleOver);
            EventDispatcher.AddEventListener("GiftInvalid", GiftInvalid);
            EventDispatcher.AddEventListener("GiftDataUpdate", GiftDataUpdate);
            EventDispatcher.AddEventListener<int>("TaskReward", TaskReward);
            EventDispatcher.AddEventListener<int>("TaskOneUpdate", TaskOneUpdate);
            EventDispatcher.AddEventListener("TaskAllUpdate", TaskAllUpdate);
            EventDispatcher.AddEventListener("FinishLoadFish", FinishLoadFish);
            EventDispatcher.AddEventListener("OceanEventsType.StartSkyAround", OnStartSkyAround);
            EventDispatcher.AddEventListener("OceanEventsType.FinishSkyAround", OnFinishSkyAround);
            EventDispatcher.AddEventListener("PurchaseCompelete", SetActivityBtn);
            EventDispatcher.AddEventListener<bool>("PlayerIsNew", OnPlayerIsNew);
            EventDispatcher.AddEventListener<int>("TvInputKeyDown", TvInputKeyDown);
            EventDispatcher.AddEventListener<int>("TvInputKeyLongPress", TvInputKeyLongPress);
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
            EventDispatcher.AddEventListener("KnowledgeProxy.MsgKlgDownloadOpen", KnowledgeFinishDownloadOpenUI);
        }

        /// <summary>
        /// Undoes AddNotify listener for listener. The order differs, but removal matches on each
        /// key, type and delegate, not on order.
        /// </summary>
        public override void RemoveNotify()
        {
            EventDispatcher.RemoveEventListener<PlayerEntity>("PlayerChangeState", __ChangePlayerState);
            EventDispatcher.RemoveEventListener("CancleTransform", __OnCancelTransform);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyRaceStar).ToString(), OnNotifyRaceStar);
            EventDispatcher.RemoveEventListener("RoleSurfaceUpdate", OnRoleSurfaceChanged);
            EventDispatcher.RemoveEventListener("RecoverPlayerMp", StartRecoveMp);
            EventDispatcher.RemoveEventListener("ReducePlayerMp", StartReduceMp);
            EventDispatcher.RemoveEventListener<bool>("ForbiddengClick", ForbiddengClick);
            EventDispatcher.RemoveEventListener("FinishLoadFish", FinishLoadFish);
            EventDispatcher.RemoveEventListener("GuideContentProxy.MsgGuideStep", OnHandleGuideEvent);
            EventDispatcher.RemoveEventListener<GuideEventType>("GuideContentProxy.MsgFinishGuideStep", OnHandleFinishGuideFlow);
            EventDispatcher.RemoveEventListener<PanelType>("BroadcastCurTopUIPanel", OnBroadcastCurTopUIPanel);
            EventDispatcher.RemoveEventListener<GarbageItem>("CollectGarbage", OnCollectGarbage);
            EventDispatcher.RemoveEventListener("ClearGarbage", ClearGarbage);
            EventDispatcher.RemoveEventListener("PlayerRentVehicleOver", OnPlayerRentVehicleOver);
            EventDispatcher.RemoveEventListener("GiftInvalid", GiftInvalid);
            EventDispatcher.RemoveEventListener("GiftDataUpdate", GiftDataUpdate);
            EventDispatcher.RemoveEventListener<int>("TaskReward", TaskReward);
            EventDispatcher.RemoveEventListener<int>("TaskOneUpdate", TaskOneUpdate);
            EventDispatcher.RemoveEventListener("TaskAllUpdate", TaskAllUpdate);
            EventDispatcher.RemoveEventListener("OceanEventsType.StartSkyAround", OnStartSkyAround);
            EventDispatcher.RemoveEventListener("OceanEventsType.FinishSkyAround", OnFinishSkyAround);
            EventDispatcher.RemoveEventListener("PurchaseCompelete", SetActivityBtn);
            EventDispatcher.RemoveEventListener<bool>("PlayerIsNew", OnPlayerIsNew);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyDown", TvInputKeyDown);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyLongPress", TvInputKeyLongPress);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
            EventDispatcher.RemoveEventListener("KnowledgeProxy.MsgKlgDownloadOpen", KnowledgeFinishDownloadOpenUI);
        }

        /// <summary>
        /// Opens the knowledge main panel when the download-finished event arrives, but only if
        /// UIManager reports that the TV top panel it needs is this ocean panel; any other value
        /// returns without opening anything.
        /// </summary>
        private void KnowledgeFinishDownloadOpenUI()
        {
            if(TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.OceanPanel)
            {
                return;
            }
            EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel", PanelType.KnowledgeMainPanel, new UIData());
        }

        /// <summary>
        /// Runs on every open. The base call comes first, then widgets, camera, proxies and guide
        /// state are refreshed in order.
        /// </summary>
        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            this.m_knowledgeBtn.transform.localScale = Vector3.one;

            //需要长按规定时间后，才能拖拽头像按钮
            m_canDragMoveBtnTime = ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.GetDataById(72001).Value1;
            m_forbiddengImg.gameObject.SetActive(false);
            OceanWorldManager.GetInstance().ShowOceanCamera(true);
            // Slides the left and right groups in from 500 units off their sides; see
            // EnterAnimation.
            EnterAnimation();
            // Applies the local player's current state at once instead of waiting for the next
            // PlayerChangeState event.
            __ChangePlayerState(OceanWorldManager.GetInstance().MyselfEntity);
            __VehicleIconState();
            LoggerHelper.Info("OceanPanel:" + DateTime.Now);
            InitMpValue();
            RoleDataProxy roleProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
            // Star count and level are read from the current role data on each open, so values
            // changed while the panel was hidden show up here.
            m_starNum.text = roleProxy.CurRoleData().star.ToString();
            m_userLever.SetLocalizationName(230001, roleProxy.CurRoleData().level.ToString());
            ParentCenterProxy parentCenterProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<ParentCenterProxy>();
            // Set on every open before the rest check. If the rest state is already active, the
            // rest timer is started again.
            parentCenterProxy.CanOpenAntiPanel = true;
            if (parentCenterProxy.GetRestState())//如果进入防沉迷，启动计时
            {
                Debug.Log("已经进入防沉迷状态，开启计时");
                parentCenterProxy.OpenRestTimer(true);
            }
            GarbageProxy garbageProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<GarbageProxy>();
            // When the stored garbage count is at or above the threshold from global config, the
            // garbage button's attention tween and effect are switched on. RubbishFly applies the
            // same test after each collection.
            if (garbageProxy.garbageList.Count >= ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.GetDataById(40009).Value1)
            {
                this.m_rubbishBtnTween2.DOPlay();
                this.m_rubbishBtnEffect.SetActive(true);
            }

            // Evaluates the current guide step immediately, through the same handler that the
            // guide-step event calls.
            OnHandleGuideEvent();
            GuideContentProxy guideProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<GuideContentProxy>();
            m_bContinueGuide = true;

            OceanProxy oceanProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>();
            oceanProxy.IsCanTrigger = true;   // 每次打开海洋界面展示tips
            // Read before the first-open branch below clears IsFirstOpenOceanPanel, so this value
            // describes the state at the start of this call.
            bool isFirstOpenOceanPanel = oceanProxy.IsFirstOpenOceanPanel;
            //每日活动入口
            string preKey = roleProxy.PlayerID + "_Activity";
            // The last-seen day is stored per player id as a yyyyMMdd integer, so a later day
            // always compares as larger. A missing key reads as 0, which makes the first open for
            // a player count as a new day.
            int preDay = PlayerPrefs.GetInt(preKey);
            DateTime currTime = DateTime.Now;
            int currDay = int.Parse(currTime.ToString("yyyyMMdd"));
            bool needDailyRedPoint = false;
            Debug.Log("preKey:"+ preKey);
            Debug.Log("currTime:" + currDay + " preDay:" + preDay);
            // A new day stores today's value. Any other case, including a stored day ahead of the
            // clock, marks the activity as already opened.
            if (currDay > preDay)
            {
                needDailyRedPoint = true;
                PlayerPrefs.SetInt(preKey, currDay);
            }
            else
            {
                ActivityProxy activityProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<ActivityProxy>();
                activityProxy.IsFirstOpenActivity = false;
                needDailyRedPoint = false;
            }

            // First-open handling runs only while the proxy flag is set, and console game mode
            // skips it entirely.
            if(isFirstOpenOceanPanel && !AppConst.ConsoleGameMode)
            {
                // 新手阶段
                int guideId = TSingleton<AppSettings>.GetInstance().GetTvGuideId();
                // A stored TV guide id below 4 resumes the guide at the following step; for
                // example, id 2 schedules step 3. Tip triggering is turned off before the delayed
                // start.
                if(guideId < 4)     // 第一阶段新手引导
                {
                    m_bIsGuiding = true;
                    TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>().IsCanTrigger = false;
                    TSingletonM<Main>.GetInstance().StartCoroutine(_DelayShowTvGuide(guideId + 1));
                }
                else
                {
                    // Otherwise the operation description panel is scheduled when no day was saved
                    // (-1) or when the saved day-of-year differs from today's. Tips are disabled
                    // before it is scheduled.
                    int nTodayOfYear = TSingleton<AppSettings>.GetInstance().GetTvFirstLogin();
                    if(nTodayOfYear == -1 || nTodayOfYear != Common.Utils.GetTodayOfYear())
                    {
                        oceanProxy.IsCanTrigger = false;
                        TSingletonM<Main>.GetInstance().StartCoroutine(DelayShowOperationDescPanel());
                    }
                }

                //请求礼包数据
                TSingleton<ProxyManager>.GetInstance().GetProxyByType<ActivityProxy>().ReqGetVipActivity(true);
                // Clearing the flag stops this branch from running again on later opens until the
                // proxy sets it back.
                oceanProxy.IsFirstOpenOceanPanel = false;
                TSingleton<AppSettings>.GetInstance().SaveTodayFirstLogin();
            }


            // Replaces the button title sprites only for English; see InitLanguageSprite.
            InitLanguageSprite();

            // WatchCreature is called only when the world manager holds a nonzero creature id.
            if (OceanWorldManager.GetInstance().creatureId != 0)
            {
                WatchCreature();
            }

            // 任务开启
            ShowTaskProgressDesc(false);
            // TaskGuide shows its hint at most once, because it sets a proxy flag after showing
            // it.
            TaskGuide();

            // The button selection list depends on which of the two device buttons is active.
            // m_bInit is passed first and then set false, so every later Show passes false.
            bool isShowDevRun = m_deviceBtn.gameObject.activeSelf;
            bool isShowManuRun = m_stopDeviceBtn.gameObject.activeSelf;
            _UpdateButtonSelectList(isShowDevRun || isShowManuRun, isShowManuRun, m_bInit);
            _SetUISwordSelect(-1);
            m_bInit = false;
        }

        /// <summary>
        /// Started on the Main singleton's coroutine runner. It waits 0.5 s, then fires ShowUIPanel
        /// for the operation description panel.
        /// </summary>
        private IEnumerator DelayShowOperationDescPanel()
        {
            yield return new WaitForSeconds(0.5f);
            EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel", PanelType.OperationDescPanel, new UIData());
        }

        /// <summary>
        /// 任务引导
        /// </summary>
        private void TaskGuide()
        {
            TaskProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<TaskProxy>();
            RoleDataProxy proxy1 = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
            GuideContentProxy proxy2 = TSingleton<ProxyManager>.GetInstance().GetProxyByType<GuideContentProxy>();
            // The hint appears only when tasks remain, the hint has not yet been shown and the
            // learn-view guide step is finished.
            if (!proxy.IsAllComplete() && !proxy.showTaskGuide && proxy2.IsFinishGuideFlow(GuideEventType.GUIDE_OCEAN_LEARNVIEW))
            {
                GameObject figer = m_taskAvailable.Find("finger_click").gameObject;
                Core.EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", LocalizationConfig.GetInstance().GetVoiceNameWithLanguage(323000), LocalizationConfig.GetInstance().GetVoiceAssetBundelWithLanguage(323000));
                figer.SetActive(true);
                // TimerHeap takes milliseconds, so the finger hides after 5 seconds. The lambda
                // holds the found object directly, so later lookups are not repeated.
                TimerHeap.AddTimer(5000, 0, () => { figer.SetActive(false); });
                proxy.showTaskGuide = true;
            }
        }
       
        /// <summary>
        /// Swaps the title images of the left and right buttons to English sprites only when the
        /// current language is EN. Other languages keep the sprites already on the prefab. Every
        /// swap loads from the same asset bundle.
        /// </summary>
        private void InitLanguageSprite()
        {
            if(LocalizationConfig.GetInstance().GetCurLanguage() == LanguageDefine.EN)
            {
                SetSprite("HomeUI/Home_Left/leftBottom/btns/KnowledgeBtn/titleImg", "plp_en","maps_tropic01_icon_com");
                SetSprite("HomeUI/Home_Left/leftBottom/btns/garbage/GarbageBtn/titleImg", "ljfl_en","maps_tropic01_icon_com");
                SetSprite("HomeUI/Home_Left/leftBottom/btns/RaceBtn/titleImg", "js_en","maps_tropic01_icon_com");
                SetSprite("HomeUI/Home_Left/leftBottom/btns/ClothesBtn/titleImg", "zb_en","maps_tropic01_icon_com");
                SetSprite("HomeUI/Home_Left/leftBottom/btns/ChatBtn/titleImg", "lt_en","maps_tropic01_icon_com");
                SetSprite("HomeUI/Home_Left/leftBottom/btns/knowledgeSystemBtn/titleImg", "kczx_en","maps_tropic01_icon_com");

                //右侧

                SetSprite("HomeUI/Home_Right/ActivityPackageBtn/titleImg", "fl_en","maps_tropic01_icon_com");
                SetSprite("HomeUI/Home_Right/BenefitsBtn/titleImg", "xrzx_en","maps_tropic01_icon_com");
                SetSprite("HomeUI/Home_Right/VipBtn/titleImg", "sc_en","maps_tropic01_icon_com");
                SetSprite("HomeUI/Home_Right/SettingBg/SettingBtn/titleImg", "jzzx_en","maps_tropic01_icon_com");
            }
        }

        /// <summary>
        /// needVisible sets full or zero alpha on both the joystick base and its thumb and keeps
        /// their sprites. dynamic switches between a static joystick and a dynamic one that starts
        /// hidden, uses the whole UI canvas as its user-defined area, and may sit over touch pads.
        /// </summary>
        private void InitJoystic(bool needVisible, bool dynamic)
        {
            Color clearColor = new Color(1, 1, 1, 0);
            Color nomalColor = new Color(1, 1, 1, 1);
            Image img = m_moveJoystick.GetComponent<Image>();
            Image imgCur = m_moveJoystick.thumb.GetComponent<Image>();
            if (needVisible)
            {
                ETCInput.SetControlSprite(m_moveJoystick.name, img.sprite, nomalColor);
                ETCInput.SetJoystickThumbSprite(m_moveJoystick.name, imgCur.sprite, nomalColor);
            }
            else
            {
                ETCInput.SetControlSprite(m_moveJoystick.name, img.sprite, clearColor);
                ETCInput.SetJoystickThumbSprite(m_moveJoystick.name, imgCur.sprite, clearColor);
            }
           
            if (dynamic)
            {
                ETCInput.SetControlVisible(m_moveJoystick.name, false);

                m_moveJoystick.joystickType = ETCJoystick.JoystickType.Dynamic;
                m_moveJoystick.joystickArea = ETCJoystick.JoystickArea.UserDefined;
                m_moveJoystick.userArea = Core.TSingletonM<UIManager>.GetInstance().Canvas.GetComponent<RectTransform>();
                m_moveJoystick.allowJoystickOverTouchPad = true;
            }
            else
            {
                m_moveJoystick.joystickType = ETCJoystick.JoystickType.Static;
            }
        }

        /// <summary>
        /// Finds the Image at the given path under the panel's transform. If its sprite already has
        /// the requested name, the method returns early and nothing is reloaded. The path must
        /// exist, because the result of Find is used without a check.
        /// </summary>
        private void SetSprite(string path, string spriteName,string abName)
        {
            {
var mgr = ResourceLoader.ResourceManagerNew.GetInstance();
                var img = Transform.Find(path).GetComponent<Image>();
                if (img.sprite.name == spriteName)
                {
                    return;
                }
                // The load is asynchronous, so the image keeps its old sprite until the callback
                // assigns the new one and resizes the image to its native size.
                mgr.LoadAssetAsync<Sprite>(Common.Utils.GetAssetName(spriteName, AssetSuffixEnum.png), abName, s=> {
                    img.sprite = s;
                    img.SetNativeSize();
                });
            }
        }

        private void EnterAnimation()
        {
            // From() makes each tween start at the offset and end at the current position. The
            // left group enters from 500 units left and the right group from 500 units right, both
            // over 0.5 s.
            m_home_Left.DOBlendableLocalMoveBy(new Vector3(-500, 0, 0), 0.5f).From();
            m_home_Right.DOBlendableLocalMoveBy(new Vector3(500, 0, 0), 0.5f).From();
        }

        /// <summary>
        /// Per-frame tick. It updates tips, the rental UI and both guide flows, counts the quit
        /// delay down, and keeps turning the player while a long press is held.
        /// </summary>
        public override void OnUpdate(float deltaTime)
        {
            TSingleton<OceanTipsManager>.GetInstance().Update();
            RefreshRentDriveUI();
            OnHandleGuideFlowUpdate(deltaTime);
            OnHandleTvGuideUpdate(deltaTime);

            // The delay only decreases while positive, so it can end slightly below zero. For
            // example, 0.1 minus a 0.16 frame leaves -0.06, which still fails the > 0 test.
            if (m_fQuitDelay > 0)
            {
                m_fQuitDelay -= deltaTime;
            }

            if (bIsLongPress)  //长按转向
            {
                // Each frame of a long press reapplies the last stored TV input vector as
                // rotation.
                __OnRotation( m_tvInputVct);
            }

        }

        public override void Hide()
        {
            // Stops the player and closes the TV guide before the base hide. Tip triggering is set
            // back to true because Show may have switched it off for a guide.
            this.StopMoveImmediately();
            _HideTvGuidePanel();
            m_bIsGuiding = false;    //新手引导tips标记关闭
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>().IsCanTrigger = true;
            base.Hide();
        }

        /// <summary>
        /// 停止自己的移动，如果正在移动，则放手柄
        /// </summary>
        public void StopMoveImmediately()
        {
            MyselfEntity PlayerM = OceanWorldManager.GetInstance().MyselfEntity;
            // A player in the Learning motion state is not stopped. The input controller is
            // detached from the player in either case, and this assumes MyselfEntity is not null.
            if(PlayerM.CurrentMotionState != "Learning")
            {
                PlayerM.StopMoveImmediately();
            }
            m_inputController.SetMyselfEn(null);
        }

        public override void Destroy()
        {
            // Drops the input controller, closes the TV guide and tears down OceanTipsManager
            // before the base destroy runs.
            if (m_inputController != null)
            {
                m_inputController = null;
            }
            _HideTvGuidePanel();
            m_bIsGuiding = false;      //新手引导tips标记关闭

            TSingleton<OceanTipsManager>.GetInstance().OnDestroy();
            base.Destroy();
        }

        private void PlayBtnAudio()
        {
            // The click sound's file and bundle names come from audio table row 130001, and
            // GetAssetName adds the ogg suffix to the file name.
            AudioFilesBean bean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            string audioName = Common.Utils.GetAssetName(bean.AudioName, AssetSuffixEnum.ogg);
            string abName = bean.AbName;
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", audioName, abName);
        }

        private void PlayTaskAudio()
        {
            TaskProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<TaskProxy>();
            // A task state of 1 skips playback. Otherwise the voice is chosen from the current
            // task's condition id.
            int state = proxy.GetCurTaskState();
            if (state == 1)
            {
                return;
            }
            int conditionId = proxy.GetCurTaskConditionId();
            int audioId = 0;
            // Maps condition ids 1 to 12 to voice ids; for example, condition 3 gives 312000. Any
            // other id leaves audioId at 0, and that value is still passed to CommonVoiceParse.
            switch (conditionId)
            {
                case 1:
                    audioId = 310000;
                    break;

                case 2:
                    audioId = 460021;
                    break;

                case 3:
                    audioId = 312000;
                    break;

                case 4:
                    audioId = 313000;
                    break;

                case 5:
                    audioId = 314000;
                    break;

                case 6:
                    audioId = 315000;
                    break;

                case 7:
                    audioId = 316000;
                    break;

                case 8:
                    audioId = 317000;
                    break;

                case 9:
                    audioId = 318000;
                    break;

                case 10:
                    audioId = 319000;
                    break;

                case 11:
                    audioId = 320000;
                    break;

                case 12:
                    audioId = 321000;
                    break;
            }

            string audioName = CommonVoiceParse.GetVoiceByID(audioId);
            string abName = CommonVoiceParse.GetVoiceAbNameByID(audioId);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Common.Utils.GetAssetName(audioName, AssetSuffixEnum.ogg), abName);
        }

        private void __OnClickRubbishCollect()
        {
            // Records the UV and PV analytics points, then plays the click sound and a speech line
            // before any branching.
            DataStatisticsManager.SetPointData("mian_wastesorting_uv", PointDataType.UV, InterfaceType.ActiveInterFace);
            DataStatisticsManager.SetPointData("main_wastesorting_pv", PointDataType.PV, InterfaceType.ActiveInterFace);
            this.PlayBtnAudio();
            PlayCommonSpeekAudio(420002);
            // In console game mode the button only asks LoginProxy to reconnect and returns
            // without opening a panel.
            if (AppConst.ConsoleGameMode)
            {
                TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
                return;
            }
            StopMoveImmediately();
            var pProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>();
            // Without a purchase, the parent check panel opens with the argument 82 and a callback
            // that opens the shop. The garbage collect panel opens only when a purchase exists.
            if (!pProxy.HavePurchase())
            {
                UnityEngine.Events.UnityAction ac = delegate
                                                  {
                                                      EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ShopPanel, new UIData());
                                                  };
                UIData ds = new UIData { data = new object[] { 82, ac }};
                EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel", PanelType.ParentCheckPanel, ds);
                return;
            }
            UIData data = new UIData();
            EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel", PanelType.GarbageCollectPanel, data);
        }

        private void RubbishFly()
        {
            // Plays the collect sound, hides the idle rubbish sprite and shows the flying one at
            // world point (0, 1.5, 0).
            AudioFilesBean fileBean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150019);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", fileBean.AudioName + ".ogg", fileBean.AbName);
            m_rubbish01.gameObject.SetActive(false);
            m_rubbish02.gameObject.SetActive(true);
            m_rubbish02.transform.position = new Vector3(0, 1.5f, 0);
            // Moves the flyer to the collect button along a CatmullRom path over 0.8 s with
            // OutQuad easing and path resolution 10.
            Tween tween = m_rubbish02.transform.DOPath(new Vector3[1] { m_rubbishCollect.transform.position }, 0.8f, PathType.CatmullRom, PathMode.Full3D, 10).SetEase(Ease.OutQuad);
            // On arrival the flyer and mask hide, and the count is checked against the same config
            // threshold that Show uses. At or above it, a voice plays and the attention tween and
            // effect start. Below it, the other button tween restarts.
            tween.onComplete = () =>
                               {
                                   m_rubbish02.gameObject.SetActive(false);
                                   m_rubbishMask.gameObject.SetActive(false);
                                   var garbageProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<GarbageProxy>();
                                   if (garbageProxy.garbageList.Count >= ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.GetDataById(40009).Value1)
                                   {
                                       string voicename = LocalizationConfig.GetInstance().GetVoiceNameWithLanguage(278000);
                                       string abname = LocalizationConfig.GetInstance().GetVoiceAssetBundelWithLanguage(278000);
                                       EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", voicename, abname);
                                       m_rubbishBtnTween2.DOPlay();
                                       m_rubbishBtnEffect.SetActive(true);
                                   }
                                   else
                                   {
                                       this.m_rubbishBtnTween.DORestart();
                                       // The handler is assigned after DORestart, and plain
                                       // assignment replaces any earlier handler instead of
                                       // stacking a new one. It pauses the tween at its end.
                                       this.m_rubbishBtnTween.tween.onComplete = () => { this.m_rubbishBtnTween.DOPause(); };
                                   }
                               };
        }

        /// <summary>
        /// 判断当前是否会打断正在进行的自动移动
        /// </summary>
        /// <returns></returns>
        private bool NeedInterruptAutoMove()
        {
            // Returns true only when the local player exists and is in one of five auto-move
            // states. A null player or any other state returns false.
            MyselfEntity PlayerM = OceanWorldManager.GetInstance().MyselfEntity;
            if (PlayerM != null)
            {
                string state = PlayerM.CurrentMotionState;
                return state == "AutoMoveToEntrance" ||
                    state == "AutoMoveToGarbage" ||
                    state == "AutoMoveToKnowledge" ||
                    state == "AutoMoveToVehicleTitle" ||
                    state == "AutoMoveToTargetPlayerEntity";
            }
            return false;
        }

        //移动按钮抬起
        private void OnUpMoveBtn(PointerEventData eventData)
        {
            // Releasing the button clears drag permission and cancels the pending hold timer, so
            // each drag needs a fresh long press.
            m_canDragMoveBtn = false;
            Core.TimerHeap.DelTimer(m_dragMoveBtnTimerId);
        }
        //移动按钮按下
        private void OnDownMoveBtn(PointerEventData eventData)
        {
            // The configured hold time is treated as seconds and converted to TimerHeap
            // milliseconds; for example, 0.5 becomes 500. The uint cast drops any fraction of a
            // millisecond.
            uint second = (uint)(m_canDragMoveBtnTime * 1000f);
            m_dragMoveBtnTimerId = Core.TimerHeap.AddTimer(second, 0, ()=>
            {
                Debug.Log("可以拖拽时间!");
                m_canDragMoveBtn = true;
            });
        }
        //开始拖拽
        private void OnBeginDragMoveBtn(PointerEventData eventData)
        {
            // Records the button's starting local position. It also records the offset from the
            // button to the press point in the UI rect's local space, and that offset keeps its
            // old value if the screen point cannot be converted.
            this.m_moveBtnOriLocalPos = this.m_moveBtn.transform.localPosition;

            Vector2 localPoint;
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_uiRectTransform,
                                                                        eventData.position,
                                                                        Core.TSingletonM<UIManager>.GetInstance().Canvas.worldCamera,
                                                                        out localPoint))
            {
                this.m_moveBtnClickOffset = (Vector3)localPoint - this.m_moveBtn.transform.localPosition;
            }
        }
        //结束拖拽
        private void OnEndDragMoveBtn(PointerEventData eventData)
        {
        }
    }
}
