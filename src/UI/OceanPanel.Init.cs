/*
 * Init looks up the panel's nodes by fixed child paths and caches them in fields. It then attaches
 * handlers to the buttons, the joystick and the event triggers, and sets the starting visibility
 * from the platform, the language, the server check and debug mode. _UpdateButtonSelectList reads
 * many of those cached fields. It rebuilds two lists that stay index-aligned: one holds "Select"
 * highlight objects and the other holds the click actions that go with them. Entries are chosen
 * from which buttons are currently active and from the rent and driving flags, and the method then
 * passes the init flag to __UpdateControlUI. Init has to run before any call to
 * _UpdateButtonSelectList.
 */
using Core;
using proxy;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
    public partial class OceanPanel : UIBase
    {
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init(GameObject go)
        {
            // Base setup runs first, before any child lookups or listener wiring below.
            base.Init(go);

            // 玩家
            var player = OceanWorldManager.GetInstance().MyselfEntity;

            // The canvas RectTransform is kept here, and the canvas itself is stored again later
            // in m_uiCanvas.
            m_uiRectTransform = Core.TSingletonM<UIManager>.GetInstance().Canvas.GetComponent<RectTransform>();

            // 根节点
            m_home_Right = Transform.Find("HomeUI/Home_Right");
            // Every lookup in this method uses a hard-coded child path. If a node is renamed or
            // moved in the prefab, Transform.Find returns null and the chained GetComponent or
            // Find throws, which stops Init partway through.
            m_home_Left = Transform.Find("HomeUI/Home_Left");
            m_home_top = Transform.Find("HomeUI/Home_top");
            m_forbiddengImg = Transform.Find("ForbiddengClikcMask").GetComponent<Image>();

            // Button按钮
            m_homeBtn = m_home_Right.Find("HomeBg/HomeBtn").GetComponent<Button>();
            m_settingBtn = m_home_Right.Find("SettingBg/SettingBtn").GetComponent<Button>();
            m_vipBtn = m_home_Right.Find("VipBtn").GetComponent<Button>();
            m_quitBtn = m_home_Right.Find("QuitBtn").GetComponent<Button>();
            m_relieveAc = m_home_Right.Find("RelieveAc").GetComponent<Button>();
            m_relieveTrans = m_home_Right.Find("RelieveTrans").GetComponent<Button>();       // 解除变身按钮
            m_mpSliderImg = m_home_top.Find("MPBg/Slider").GetComponent<Image>();            // MP星星
            m_mpSliderImgRt = m_mpSliderImg.GetComponent<RectTransform>();                   // MP星星RT
            m_mpHandleEff = m_home_top.Find("MPBg/Handle/bainshen_jindutiao_02");            // MP星星手柄
            m_clothBtn = m_home_Left.Find("leftBottom/btns/ClothesBtn").GetComponent<Button>();   // 衣服按钮
            m_mapBtn = m_home_Right.Find("MapBtn").GetComponent<Button>();       // 地图按钮
            m_RaceBtn = m_home_Left.Find("leftBottom/btns/RaceBtn").GetComponent<Button>();     // 比赛按钮
            m_MallBtn = m_home_Right.Find("MallBtn").GetComponent<Button>();   // 商店按钮
            m_chatBtn = m_home_Left.Find("leftBottom/btns/ChatBtn").GetComponent<Button>();    // 聊天按钮
            m_knowledgeBtn = m_home_Left.Find("leftBottom/btns/KnowledgeBtn").GetComponent<Button>();    // 知识卡片按钮
            m_stopDeviceBtn = m_home_Right.Find("StopDeviceBtn").GetComponent<Button>(); // 停止飞行按钮
            m_deviceBtn = m_home_Right.Find("DeviceBtn").GetComponent<Button>(); // 设备按钮
            m_deviceTimeText = m_home_Right.Find("DeviceBtn/DeviceTime/TimeText").GetComponent<Text>(); // 读秒剩余时间
            m_stopDeviceTimeText = m_home_Right.Find("StopDeviceBtn/DeviceTime/TimeText").GetComponent<Text>(); // 停止读秒剩余时间
            m_leftBottom = m_home_Left.Find("leftBottom");
            // These three canvases are found through go.transform, while most other lookups go
            // through Transform.
            m_fishInfoCanvas = go.transform.Find("FishInfoCanvas");
            m_layerInfoCanvas = go.transform.Find("PlayerInfoCanvas");
            m_plantInfoCanvas = go.transform.Find("PlantInfoCanvas");

            // 操控UI
            m_inputTouchUI = Transform.Find("InputTouchUI");
            m_etcRootCanvas = m_inputTouchUI.Find("Root").GetComponent<Canvas>();
            m_moveJoystick = m_inputTouchUI.Find("Root/Joystick").GetComponent<ETCJoystick>();
            m_moveBtn = m_inputTouchUI.Find("Root/MoveBtn").GetComponent<ETCButton>();
            m_moveBtnRt = m_moveBtn.GetComponent<RectTransform>();
            m_moveDragAreaRt = m_inputTouchUI.Find("Root/DragArea").GetComponent<RectTransform>();
            m_mainPageBtn = m_home_Left.Find("MainPage").GetComponent<Button>();
            m_StopDeviceImg = m_stopDeviceBtn.transform.Find("Image").GetComponent<Image>();
            m_DeviceImg = m_deviceBtn.transform.Find("Image").GetComponent<Image>();

            // 提示框
            m_TipsPanel = Transform.Find("TipsPanel").gameObject;
            // The tips dialog starts hidden, and its two buttons are found after it has been
            // deactivated.
            m_TipsPanel.SetActive(false);
            m_TipCancelBtn = m_TipsPanel.transform.Find("cancelBtn").GetComponent<Button>();
            m_TipConfirmBtn = m_TipsPanel.transform.Find("confirmBtn").GetComponent<Button>();

            // 新手专属优惠礼包
            m_NewExclusiveBtn = m_home_Right.transform.Find("BenefitsBtn").GetComponent<Button>();

            // Only the Windows editor takes the first joystick setup. Every other platform,
            // including the macOS editor and Windows player builds, takes the second.
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                InitJoystic(true, false);
            }
            else
            {
                InitJoystic(false, true);
            }

            // 礼包活动按钮
            m_ActivityPackageBtn = m_home_Right.Find("ActivityPackageBtn").GetComponent<Button>(); //日月星神殿活动按钮

            m_downLoadMap = Transform.Find("downloadMap").GetComponent<Button>();

            // 小游戏
            m_rubbish01 = Transform.Find("Garbage/Rubbish01").GetComponent<Image>();
            m_rubbish02 = Transform.Find("Garbage/Rubbish02").GetComponent<Image>();
            m_rubbishBtnEffect = m_home_Left.Find("leftBottom/btns/lajitong_ui").gameObject;
            m_rubbishMask = Transform.Find("Garbage");

            // The first rubbish image doubles as a button, and the second carries a DOTween path
            // for its motion.
            m_rubbishBtn = m_rubbish01.GetComponent<Button>();
            m_rubbishTween02 = m_rubbish02.GetComponent<DG.Tweening.DOTweenPath>();
            m_rubbishCollect = m_home_Left.Find("leftBottom/btns/garbage/GarbageBtn").GetComponent<Button>();
            // GetComponents returns the components in their order on the parent object. That
            // parent needs at least two DOTweenAnimation components, or the tweens[1] access
            // throws.
            DG.Tweening.DOTweenAnimation[] tweens = m_rubbishCollect.transform.parent.GetComponents<DG.Tweening.DOTweenAnimation>();
            m_rubbishBtnTween = tweens[0];
            m_rubbishBtnTween2 = tweens[1];
            confirmView = Transform.Find("GarbageConfirmView");
            confirmBtn = confirmView.Find("confirmBtn").GetComponent<Button>();
            cancelBtn = confirmView.Find("cancelBtn").GetComponent<Button>();

            // These listeners belong to the garbage confirm view, not to the tips dialog, whose
            // buttons are wired further down.
            confirmBtn.onClick.AddListener(OnClickConfirm);
            cancelBtn.onClick.AddListener(OnClickCancel);
            m_uiCanvas = Core.TSingletonM<UIManager>.GetInstance().Canvas;
            m_audioSource = Core.TSingletonM<SoundManager>.GetInstance().m_defaultSpeakSource;

            m_knowledgeSystemBtn = m_home_Left.Find("leftBottom/btns/knowledgeSystemBtn").GetComponent<Button>();

            // 任务
            m_taskRoot = Transform.Find("HomeUI/Home_Left/Task");
            m_taskNormal = Transform.Find("HomeUI/Home_Left/Task/taskNormal");
            m_taskAvailable = Transform.Find("HomeUI/Home_Left/Task/taskAvailable");
            m_taskNoteBtn = m_taskNormal.GetComponent<Button>();
            m_taskListHideBtn = m_taskAvailable.Find("hideBtn").GetComponent<Button>();
            m_taskGoBtn = m_taskAvailable.Find("goBtn").GetComponent<Button>();
            m_taskGoText = m_taskAvailable.Find("goBtn/Text").GetComponent<LocalizedText>();
            m_taskDescText = m_taskAvailable.Find("descText").GetComponent<UnityEngine.UI.Text>();
            m_taskSlider = m_taskAvailable.Find("Slider").GetComponent<UnityEngine.UI.Slider>();
            m_taskRwdImg = m_taskAvailable.Find("starRwdImg").gameObject;

            m_HideBtn = m_home_Left.Find("HideBtn").GetComponent<Button>();
            // isHide starts true, so _UpdateButtonSelectList leaves out the chat, clothes and race
            // entries until the value becomes false.
            isHide = true;
            playHide = false;
            m_HideImage = m_home_Left.Find("HideBg").GetComponent<RectTransform>();
            m_HideBtns = m_home_Left.Find("leftBottom/btns");
            m_HideBtnImage = m_HideBtn.transform.GetChild(0);

            // 每个星星的星星特效
            for (int i = 0; i < 4; ++i)
            {
                var go1 = m_home_top.Find("MPBg/StarPar/Star_" + i).gameObject;
                go1.SetActive(false);
                m_mpStartGo.Add(go1);
            }

            // 用户总星星数
            m_starNum = m_home_Left.Find("Star/startNum").GetComponent<Text>();

            // 用户等级
            m_userLever = m_home_Left.Find("leftBottom/btns/Own/Leven/num").GetComponent<LocalizedText>();

            // 初始化TipsUI
            TSingleton<OceanTipsManager>.GetInstance().InitPool(Transform.Find("FishInfoCanvas"));

            // An existing InputController on the panel object is reused; one is added only when
            // none is present. It is then given the touch UI root.
            m_inputController = go.GetComponent<InputController>();
            if (m_inputController == null)
                m_inputController = go.AddComponent<InputController>();
            m_inputController.Init(m_inputTouchUI);

            m_homeBtn.onClick.AddListener(__OnGoBackToMain);
            m_relieveAc.onClick.AddListener(__OnCancelAccompany);
            m_relieveTrans.onClick.AddListener(__OnCancelTransform);
            m_stopDeviceBtn.onClick.AddListener(__OnClickStopDriveBtn);
            m_knowledgeBtn.onClick.AddListener(__OnClickKnowledgeBtn);
            m_deviceBtn.onClick.AddListener(__OnClickDriveBtn);
            m_settingBtn.onClick.AddListener(__OnClickSettingBtn);
            m_vipBtn.onClick.AddListener(__OnClickPurchase);
            m_quitBtn.onClick.AddListener(__OnClickQuitBtn);
            m_home_Left.Find("leftBottom/btns/Own").GetComponent<Button>().onClick.AddListener(__OnClickPlayerIconButton);
            m_clothBtn.onClick.AddListener(__OnClickClothesBtn);
            m_mapBtn.onClick.AddListener(__OnClickMapBtn);
            m_RaceBtn.onClick.AddListener(__OnClickRaceBtn);
            m_MallBtn.onClick.AddListener(__OnClickMallBtn);
            m_downLoadMap.onClick.AddListener(__OnClickDownloadMap);

            m_rubbishCollect.onClick.AddListener(__OnClickRubbishCollect);
            m_chatBtn.onClick.AddListener(__OnClickChatBtn);
            m_knowledgeSystemBtn.onClick.AddListener(__OnClickKnowledgeSystemBtn);
            m_taskNoteBtn.onClick.AddListener(__OnClickTaskNoteBtn);
            m_taskListHideBtn.onClick.AddListener(__OnClickTaskListHideBtn);
            m_taskGoBtn.onClick.AddListener(__OnClickTaskGoBtn);
            m_ActivityPackageBtn.onClick.AddListener(OnClickActivityPackageBtn);

            m_TipCancelBtn.onClick.AddListener(__OnClickCancelBtn);
            m_TipConfirmBtn.onClick.AddListener(__OnClickConfirmBtn);
            m_NewExclusiveBtn.onClick.AddListener(__OnClickNewExclusiveBtn);
            m_HideBtn.onClick.AddListener(__OnClickHideBtn);

            // This uses assignment rather than +=, so it replaces any onClick handler already on
            // the description text's listener.
            EventTriggerListener.Get(m_taskDescText.gameObject).onClick = __OnClickTaskDescText;

            // 移动摇杆
            m_moveJoystick.onMove.AddListener(__OnRotation);
            m_moveJoystick.onMoveEnd.AddListener(__OnStopRotation);
            // The ETC button gets its own down, pressed and up listeners here. The lines below
            // also attach EventTriggerListener callbacks to the same object, so both sets receive
            // the pointer events.
            m_moveBtn.onDown.AddListener(__OnClickDown);
            m_moveBtn.onPressedValue.AddListener(__OnMove);
            m_moveBtn.onUp.AddListener(__OnCancelMove);
            m_mainPageBtn.onClick.AddListener(__OnClickMainPage);

            // Each Get call is given the same object, and each callback is assigned rather than
            // added, so a later assignment would replace the handler set here.
            EventTriggerListener.Get(m_moveBtn.gameObject).onUp = (eventData) => { OnUpMoveBtn(eventData); };
            EventTriggerListener.Get(m_moveBtn.gameObject).onDown = (eventData) => { OnDownMoveBtn(eventData); };
            EventTriggerListener.Get(m_moveBtn.gameObject).onDrag = (eventData) => { OnDragMoveBtn(eventData); };
            EventTriggerListener.Get(m_moveBtn.gameObject).onEndDrag = (eventData) => { OnEndDragMoveBtn(eventData); };
            EventTriggerListener.Get(m_moveBtn.gameObject).onBeginDrag = (eventData) => { OnBeginDragMoveBtn(eventData); };

            // 任务小贝壳
            var shellNode = m_taskAvailable.Find("Slider/shellNode");

            ProxyManager protocolMgr = TSingleton<ProxyManager>.GetInstance();
            TaskProxy taskProxy = protocolMgr.GetProxyByType<TaskProxy>();

            // One shell is wired for each task group, from shell_0 up to shell_(n-1), where n
            // comes from the task proxy. If the proxy reports more groups than there are shell
            // nodes, Find returns null and the next lookup throws.
            for (int i = 0; i < taskProxy.GetTaskGroupNum(); ++i)
            {
                // i is copied so that each closure captures its own value. With three groups, the
                // shells call __OnClickTaskRewardBtn with 0, 1 and 2. Capturing i directly would
                // give every closure the loop variable's final value.
                var index = i;
                var shell = shellNode.Find("shell_" + i);
                var btn = shell.Find("shell_complete").GetComponent<Button>();
                btn.onClick.AddListener(() => { __OnClickTaskRewardBtn(index); });
                // If m_shellList was empty beforehand, its indices match the shell numbers.
                m_shellList.Add(shell);
            }

            RoleData roleData = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData();

            this.GiftDataUpdate();

            // 根据语言配置，显示一些功能
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                // The quit button is shown only when the language is CN and this server check
                // passes. In that case the settings button moves 140 units left and the VIP button
                // is hidden, which also drops the VIP entry from the TV button list later.
                if (ServerConst.IsServerPrineLin())
                {
                    m_settingBtn.transform.localPosition = new Vector3(m_settingBtn.transform.localPosition.x - 140f, m_settingBtn.transform.localPosition.y, 0);
                    m_quitBtn.gameObject.SetActive(true);
                    m_vipBtn.gameObject.SetActive(false);
                }
                else
                {
                    m_quitBtn.gameObject.SetActive(false);
                }

            }
            else
            {
                m_quitBtn.gameObject.SetActive(false);
            }

            if (AppConst.DebugMode)
            {
                // In debug mode the GM panel is requested through the event dispatcher with an
                // empty UIData.
                EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.GMPanel, new UIData());
            }

            // The touch controls are hidden only after the joystick setup and InputController.Init
            // have run on them.
            m_inputTouchUI.gameObject.SetActive(false);

            // tv
            m_goTvMoveTip = m_home_Right.Find("ImgTvMoveTip").gameObject;
            m_goTvGuidePanel = Transform.Find("TVGuidePanel").gameObject;
            m_goTvGuideBgk = m_goTvGuidePanel.transform.Find("bgk").gameObject;
            m_goTvGuideBgkMid = m_goTvGuidePanel.transform.Find("bgk/ImgTvMoveTip/middle").gameObject;
            m_goTvGuideBgkDec = m_goTvGuidePanel.transform.Find("bgk/ImgTvMoveTip/Dec").gameObject;
            m_goTvGuideBgr = m_goTvGuidePanel.transform.Find("bgr").gameObject;
            m_goTvGuideBgl = m_goTvGuidePanel.transform.Find("bgl").gameObject;

            m_tvGuideText = m_goTvGuidePanel.transform.Find("bgk/Text").GetComponent<LocalizedText>();
            m_imgGuideLeft = m_goTvGuidePanel.transform.Find("bgk/ImgTvMoveTip/Dec/left").GetComponent<Image>();
            m_imgGuideRight = m_goTvGuidePanel.transform.Find("bgk/ImgTvMoveTip/Dec/right").GetComponent<Image>();
            m_imgGuideUp = m_goTvGuidePanel.transform.Find("bgk/ImgTvMoveTip/Dec/up").GetComponent<Image>();
            m_imgGuideDown = m_goTvGuidePanel.transform.Find("bgk/ImgTvMoveTip/Dec/down").GetComponent<Image>();

            // The sword highlights go in the order middle, up, down, left, right, which gives
            // indices 0 to 4.
            m_tvSwordSelectList.Add(m_goTvMoveTip.transform.Find("middle").gameObject);
            m_tvSwordSelectList.Add(m_goTvMoveTip.transform.Find("up").gameObject);
            m_tvSwordSelectList.Add(m_goTvMoveTip.transform.Find("down").gameObject);
            m_tvSwordSelectList.Add(m_goTvMoveTip.transform.Find("left").gameObject);
            m_tvSwordSelectList.Add(m_goTvMoveTip.transform.Find("right").gameObject);

            // Index 0 is the cancel highlight and index 1 is the confirm highlight. The two lines
            // below select index 0 and store the same value in m_iSelectConfirmIdx, so the two
            // start out matching.
            m_tvConfirmSelectList.Add(confirmView.Find("cancelBtn/Select").gameObject);
            m_tvConfirmSelectList.Add(confirmView.Find("confirmBtn/Select").gameObject);
            _SetUIConfirmSelect(0);
            m_iSelectConfirmIdx = 0;
            m_goTvMoveTip.SetActive(true);
            // -1 is passed, which falls outside the 0 to 4 range of the sword list built above.
            _SetUISwordSelect(-1);
            SetActivityBtn();
        }

        /// <summary>
        /// This method rebuilds the TV button lists from scratch. The two flags are stored in
        /// fields first, then both lists are cleared, and every highlight object is added together
        /// with its action so that index n in one list matches index n in the other. Each entry
        /// depends on the current activeSelf state of its button, so the result changes whenever
        /// buttons are shown or hidden. For example, suppose leftBottom is active, the vehicle is
        /// rented but not being driven, isHide is true, VIP is hidden, and the main page and
        /// settings buttons are active. The result is nine entries: main page, settings, task,
        /// device, hide, garbage, knowledge, knowledge system and map.
        /// </summary>
        private void _UpdateButtonSelectList(bool isRentVehicle, bool isDriving, bool isInit = false)
        {
            m_bRentVehicle = isRentVehicle;
            m_bDriving = isDriving;
            m_tvButtonSelectList.Clear();
            m_tvButtonActionList.Clear();

            if (m_mainPageBtn.gameObject.activeSelf)
            {
                m_tvButtonSelectList.Add(m_home_Left.Find("MainPage/Select").gameObject);
                m_tvButtonActionList.Add(__OnClickMainPage);
            }

            if (m_vipBtn.gameObject.activeSelf)
            {
                m_tvButtonSelectList.Add(m_home_Right.Find("VipBtn/Select").gameObject);
                m_tvButtonActionList.Add(__OnClickPurchase);
            }

            if (m_settingBtn.gameObject.activeSelf)
            {
                m_tvButtonSelectList.Add(m_home_Right.Find("SettingBg/Select").gameObject);
                m_tvButtonActionList.Add(__OnClickSettingBtn);
            }

            // The task entry is always added, whatever its button's state. It maps to
            // __OpenLockedFunPanel, not to the __OnClickTaskNoteBtn handler wired in Init.
            m_tvButtonSelectList.Add(m_home_Left.Find("Task/taskNormal/Select").gameObject);
            m_tvButtonActionList.Add(__OpenLockedFunPanel);

            if (m_leftBottom.gameObject.activeSelf)
            {
                // Three cases decide the vehicle entries. Rented but not driving adds the device
                // entry here and the map entry below. Rented and driving adds only the stop entry.
                // Not rented adds only the map entry.
                if (isRentVehicle && !isDriving)
                {
                    //现租了车
                    m_tvButtonSelectList.Add(m_home_Right.Find("DeviceBtn/Select").gameObject);
                    m_tvButtonActionList.Add(__OnClickDriveBtn);
                }

                // The hide toggle is always listed while leftBottom is active. The three buttons
                // it reveals are listed only when isHide is false.
                m_tvButtonSelectList.Add(m_home_Left.Find("HideBtn/Select").gameObject);
                m_tvButtonActionList.Add(__OnClickHideBtn);

                if (!isHide)
                {
                    m_tvButtonSelectList.Add(m_home_Left.Find("leftBottom/btns/ChatBtn/Select").gameObject);
                    m_tvButtonActionList.Add(__OnClickChatBtn);

                    m_tvButtonSelectList.Add(m_home_Left.Find("leftBottom/btns/ClothesBtn/Select").gameObject);
                    m_tvButtonActionList.Add(__OnClickClothesBtn);

                    m_tvButtonSelectList.Add(m_home_Left.Find("leftBottom/btns/RaceBtn/Select").gameObject);
                    m_tvButtonActionList.Add(__OnClickRaceBtn);
                }

                m_tvButtonSelectList.Add(m_home_Left.Find("leftBottom/btns/garbage/Select").gameObject);
                m_tvButtonActionList.Add(__OnClickRubbishCollect);

                m_tvButtonSelectList.Add(m_home_Left.Find("leftBottom/btns/KnowledgeBtn/Select").gameObject);
                m_tvButtonActionList.Add(__OnClickKnowledgeBtn);

                m_tvButtonSelectList.Add(m_home_Left.Find("leftBottom/btns/knowledgeSystemBtn/Select").gameObject);
                m_tvButtonActionList.Add(__OnClickKnowledgeSystemBtn);

                if (isRentVehicle && isDriving)
                {
                    //增加停止开机
                    m_tvButtonSelectList.Add(m_home_Right.Find("StopDeviceBtn/Select").gameObject);
                    m_tvButtonActionList.Add(__OnClickStopDriveBtn);
                }

                if (!isRentVehicle || !isDriving)
                {
                    m_tvButtonSelectList.Add(m_home_Right.Find("MapBtn/Select").gameObject);
                    m_tvButtonActionList.Add(__OnClickMapBtn);
                }
            }
            else if (m_relieveTrans.gameObject.activeSelf)
            {
                m_tvButtonSelectList.Add(m_home_Right.Find("RelieveTrans/Select").gameObject);
                m_tvButtonActionList.Add(__OnCancelTransform);
            }

            // The UI refresh runs after both lists are complete, so it sees the rebuilt entries,
            // and it receives the isInit flag unchanged.
            __UpdateControlUI(isInit);
        }
    }
}
