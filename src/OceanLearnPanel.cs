/*
 * Runs the close-up view shown when the player looks at a creature or a rentable vehicle in the
 * ocean world. Show reads the watched entity from the UI data and sets the target type and ID.
 * From those it fills the name, cost and hire-time texts, chooses which buttons are visible,
 * places guide hints and starts a narration loop built from chained timers. The buttons, and TV
 * remote keys routed through the same handlers, lead to one of four actions: leave the view, open
 * the handbook, transform into the creature after level and MP checks, or rent the vehicle after a
 * star check and a star-flight tween. Narration timer IDs are collected so that Hide, Destroy,
 * going back, transforming and renting can cancel the pending steps.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.UI;
using Core;
using Common;
using DG.Tweening;
using Entity;
using ExcelParser;
using ResourceLoader;
using UI;
using proxy;

public class OceanLearnPanel : UIBase
{
    private GameObject m_gobackGo;
    private Button m_gobackBtn;

    private Button m_learnBtn;
    private Button m_transformBtn;
    private Button m_recordBackBtn;
    private Button m_deviceBtn;
    private GameObject m_recordBackGo;
    private GameObject m_topFishNode;
    private Text m_fishNameText;
    private Text m_deviceTimeText;
    private Text m_deviceCostText;
    private Transform m_tipsPanel;
    private Button m_tipCancelBtn;
    private Button m_tipConfirmBtn;
    private Text m_startText;
    private Transform m_effectStar;

    /// <summary>
    /// Set to true when a rent tween starts and back to false in the tween's completion callback.
    /// Both rent paths return early while it is set, so a second click during the one-second flight
    /// sends no second request.
    /// </summary>
    private bool m_bDriveLoading = false;
    private Text m_recordFishNameText;
    private GameObject m_stateRoot;
    private GameObject m_stateMiddle;
    private GameObject m_stateBottom;
    private GameObject m_stateTop;
    private GameObject m_descNode;
    private LocalizedText m_enDescText;
    private LocalizedText m_chDescText;
    private EntityParent m_fishEn;
    /// <summary>
    /// Set in InitData from the entity's runtime type: a VehicleEntity gives Vehicle, and any other
    /// entity gives Creature. It decides arrow-key camera control, the button layout, the
    /// description text and which narration chain plays.
    /// </summary>
    private WatchTargetType m_watchTargetType;
    private int m_id;
    private FishPlayMode m_playMode;
    private string m_name = string.Empty;
    /// <summary>
    /// Captured once in Init from the prefab layout, before ActiveBtn moves anything. When the
    /// transform section is hidden, ActiveBtn moves the handbook button onto m_statePoint so it
    /// fills the gap. When the section is shown, the button goes back to m_handbookPoint.
    /// </summary>
    private Vector3 m_statePoint;
    private Vector3 m_handbookPoint;


    private Transform m_handbookTrans;

    private AudioSource m_audioSource;
    private HandbookProxy m_handbookProxy;

    /// <summary>
    /// Each narration step timer and each repeat timer is added here. KillDescriTimer deletes every
    /// ID in the list, which stops both the pending clip steps and the loop.
    /// </summary>
    private List<uint> m_audioTimerId = new List<uint>();

    private float startTime;



    private int m_playFollowVoiceTimeLimit = 5000;
    /// <summary>
    /// Milliseconds (15 s) after StartMicroRecord at which the transform starts on its own, even
    /// when no voice has been detected.
    /// </summary>
    private int m_autoTransTimeLimit = 15000;
    private uint m_followReadTimer;
    private uint m_autoTransTimer;
    /// <summary>
    /// Reassigned at each step of the name playback in StartMicroRecord and PlayCreatureNameVoice.
    /// Deleting it therefore cancels whichever step is currently pending.
    /// </summary>
    private uint m_creatureNameTimer;


    /// <summary>
    /// 是否防沉迷
    /// </summary>
    private UI.AntiPanelState m_AntiOpen = UI.AntiPanelState.Close;



    /// <summary>
    /// The bundle and prefab named here must contain every child path that Init looks up. Because
    /// Show resets the per-visit state (anti-addiction flag, tips panel, TV selection) each time,
    /// the same instance can be shown repeatedly.
    /// </summary>
    public OceanLearnPanel() : base()
    {
        this.LayerType = UILayerType.Normal;
        this.PanelShowType = UIShowType.Normal;
        this.AssetBundleName = "maps_tropic01_ui_oceanlearnpanel";
        this.AssetName = "OceanLearnPanel.prefab";
        this.HideNeedDestory = false;
    }

    /// <summary>
    /// Resolves every child node by a fixed path. If a node is renamed in the prefab,
    /// Transform.Find returns null and the following .gameObject or GetComponent call throws, so
    /// these paths must track the prefab hierarchy.
    /// </summary>
    public override void Init(GameObject go)
    {
        base.Init(go);

        m_stateRoot = Transform.Find("State_Bottom/StateBg").gameObject;
        m_stateMiddle = Transform.Find("State_Middle").gameObject;
        m_stateBottom = Transform.Find("State_Bottom").gameObject;
        m_stateTop = Transform.Find("State_top").gameObject;

        m_topFishNode = m_stateTop.transform.Find("FishNameBg").gameObject;
        m_gobackGo = m_stateTop.transform.Find("BackBg").gameObject;
        m_gobackBtn = Transform.Find("State_top/BackBg/BackBtn").GetComponent<Button>();

        m_recordBackGo = m_stateMiddle.transform.Find("BackBg").gameObject;
        m_recordBackBtn = m_stateMiddle.transform.Find("BackBg/BackBtn").GetComponent<Button>();

        m_learnBtn = Transform.Find("State_Bottom/HandBookBg/HandBookBtn").GetComponent<Button>();
        m_transformBtn = m_stateRoot.transform.Find("TransformBtn").GetComponent<Button>();
        m_fishNameText = Transform.Find("State_top/FishNameBg/FishName").GetComponent<Text>();
        m_recordFishNameText = m_stateMiddle.transform.Find("RecordBg/FishName").GetComponent<Text>();
        m_deviceBtn = Transform.Find("State_Bottom/DeviceBg").GetComponent<Button>();
        m_deviceTimeText = Transform.Find("State_Bottom/DeviceBg/BG/TimeText").GetComponent<Text>();
        m_deviceCostText = Transform.Find("State_Bottom/DeviceBg/CostText").GetComponent<Text>();

        m_tipsPanel = Transform.Find("TipsPanel");
        m_tipCancelBtn = Transform.Find("TipsPanel/cancelBtn").GetComponent<Button>();
        m_tipConfirmBtn = Transform.Find("TipsPanel/confirmBtn").GetComponent<Button>();
        m_startText = Transform.Find("State_Bottom/DeviceBg/StartBg/Text").GetComponent<Text>();
        m_effectStar = Transform.Find("State_Bottom/DeviceBg/effectStar");

        m_gobackBtn.onClick.AddListener(__OnGoback);
        m_recordBackBtn.onClick.AddListener(__OnHideRecordUI);

        m_learnBtn.onClick.AddListener(__OnLearn);
        m_transformBtn.onClick.AddListener(__OnTransform);
        m_deviceBtn.onClick.AddListener(__OnClickDeviceBtn);
        m_tipCancelBtn.onClick.AddListener(__OnClickCancelBtn);
        m_tipConfirmBtn.onClick.AddListener(__OnClickConfirmBtn);

        m_descNode = m_stateBottom.transform.Find("desc").gameObject;
        m_enDescText = m_stateBottom.transform.Find("desc/enText").GetComponent<LocalizedText>();
        m_chDescText = m_stateBottom.transform.Find("desc/chText").GetComponent<LocalizedText>();

        // The shared default speak source from SoundManager. All narration and name voices play
        // through it, so starting a new clip replaces whatever clip it was playing.
        m_audioSource = TSingletonM<SoundManager>.GetInstance().m_defaultSpeakSource;

        m_handbookTrans = Transform.Find("State_Bottom/HandBookBg");
        // Both positions are read here, before ActiveBtn has moved the handbook button, so they
        // hold the prefab's original layout.
        m_handbookPoint = m_handbookTrans.position;
        m_statePoint = m_stateRoot.transform.position;
        m_handbookProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<HandbookProxy>();

        // The order of these entries is significant: index 0 is the cancel highlight and index 1
        // is the confirm highlight. TvInputKeyUp relies on this when it maps m_iSelectUIidx to a
        // button.
        m_tvButtonSelectList.Add(Transform.Find("TipsPanel/cancelBtn/Select").gameObject);
        m_tvButtonSelectList.Add(Transform.Find("TipsPanel/confirmBtn/Select").gameObject);

    }

    /// <summary>
    /// Each listener added here has a matching removal in RemoveNotify that uses the same method
    /// group. Adding a listener without its removal would leave the handler active after the panel
    /// goes away.
    /// </summary>
    public override void AddNotify()
    {
        base.AddNotify();
        EventDispatcher.AddEventListener("GuideContentProxy.MsgGuideStep", OnHandleGuideEvent);
        EventDispatcher.AddEventListener<GuideEventType>("GuideContentProxy.MsgFinishGuideStep", OnHandleFinishGuideFlow);
        EventDispatcher.AddEventListener<AntiPanelState>("AntiAddictionEventType.StateForAntiAddiction", __AntiAddictionState);

        EventDispatcher.AddEventListener<int>("TvInputKeyDown", TvInputKeyDown);
        EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
    }

    public override void RemoveNotify()
    {
        base.RemoveNotify();
        EventDispatcher.RemoveEventListener("GuideContentProxy.MsgGuideStep", OnHandleGuideEvent);
        EventDispatcher.RemoveEventListener<GuideEventType>("GuideContentProxy.MsgFinishGuideStep",
            OnHandleFinishGuideFlow);
        EventDispatcher.RemoveEventListener<AntiPanelState>("AntiAddictionEventType.StateForAntiAddiction", __AntiAddictionState);

        EventDispatcher.RemoveEventListener<int>("TvInputKeyDown", TvInputKeyDown);
        EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
    }

    /// <summary>
    /// Holds the direction of the last arrow key pressed. OnUpdate reuses it for the long press,
    /// and TvInputKeyUp reuses it for the release.
    /// </summary>
    Vector2 m_tvInputVct = new Vector2();
    bool bIsLongPress = false;
    /// <summary>
    /// While an arrow key is held, pushes the stored direction to the ocean camera every frame as a
    /// long press. TvInputKeyDown sets the flag, and any key release clears it.
    /// </summary>
    public override void OnUpdate(float deltaTime)
    {
        if (bIsLongPress == true)
        {
            OceanCameraController.GetInstance().TransformInputTv(TvEventType.KeyLongPress, m_tvInputVct);
        }
    }

    /// <summary>
    /// Acts only when this panel is the TV's top panel, and only for arrow keys while watching a
    /// creature. Up and down give a vertical step of 5, left and right a horizontal step of 8, so
    /// Left yields (-8, 0). The key-down is sent to the camera once here, and OnUpdate repeats it.
    /// </summary>
    void TvInputKeyDown(int keyCode)
    {
        if (UIManager.GetInstance().TvNeedTopPanel != PanelType.OceanLearnPanel)
            return;

        if (keyCode >= 19 && keyCode <= 22 && m_watchTargetType == WatchTargetType.Creature)
        {
            if (keyCode == 19)//Up
            {
                m_tvInputVct.Set(0, 5);
            } else if (keyCode == 20)//Down
            {
                m_tvInputVct.Set(0, -5);
            } else if (keyCode == 21)//Left
            {
                m_tvInputVct.Set(-8, 0);
            } else if (keyCode == 22)//Right
            {
                m_tvInputVct.Set(8, 0);
            }

            bIsLongPress = true;
            OceanCameraController.GetInstance().TransformInputTv(TvEventType.KeyDown, m_tvInputVct);
        } 
    }

    void TvInputKeyUp(int keyCode)
    {
        // Cleared before the top-panel check, so that a key released after another panel has taken
        // focus still ends the long press.
        bIsLongPress = false;

        if (UIManager.GetInstance().TvNeedTopPanel != PanelType.OceanLearnPanel)
            return;
        if (keyCode == 23 || keyCode == 66)//Enter#确认
        {
            // When the confirm dialog is open, Enter presses whichever dialog button is
            // highlighted. Otherwise it transforms, but only when the transform section is
            // visible, so a hidden button can't be triggered from the remote. For a vehicle it
            // acts as the rent button.
            if (m_tipsPanel.gameObject.activeSelf == true)
            {
                if (m_iSelectUIidx == 0)
                {
                    __OnClickCancelBtn();
                } else {
                    __OnClickConfirmBtn();
                }
            }
            else
            {
                if (m_watchTargetType == WatchTargetType.Creature)
                {
                    if (m_stateRoot.activeSelf == true)
                    {
                        __OnTransform();
                    }
                } else if (m_watchTargetType == WatchTargetType.Vehicle)
                {
                    __OnClickDeviceBtn();
                }
            }
        } else if (keyCode == 4)//Esc#返回
        {
            // Back closes the dialog first. It leaves the view only when no dialog is open.
            if (m_tipsPanel.gameObject.activeSelf == true)
            {
                __OnClickCancelBtn();
            }
            else
            {
                __OnGoback();
            }
        } else if (keyCode == 19)//Up
        {
            // Ends the camera input with a key-up event that carries the last stored direction.
            if (m_watchTargetType == WatchTargetType.Creature)
            {
                OceanCameraController.GetInstance().TransformInputTv(TvEventType.KeyUp, m_tvInputVct);
            }  
        } else if (keyCode == 20)//Down
        {
            if (m_watchTargetType == WatchTargetType.Creature)
            {
                OceanCameraController.GetInstance().TransformInputTv(TvEventType.KeyUp, m_tvInputVct);
            }  
        }
        else if (keyCode == 21)//Left
        {
            // Left and Right move the dialog highlight when the dialog is open: left selects
            // cancel (0) and right selects confirm (1). Otherwise they end the camera input like
            // the other arrows.
            if (m_tipsPanel.gameObject.activeSelf == true)
            {
                m_iSelectUIidx = 0;
                _SetUIButtonSelect(m_iSelectUIidx);
            } else {
                if (m_watchTargetType == WatchTargetType.Creature)
                {
                    OceanCameraController.GetInstance().TransformInputTv(TvEventType.KeyUp, m_tvInputVct);
                }
            }
        } else if (keyCode == 22)//Right
        {
            if (m_tipsPanel.gameObject.activeSelf == true)
            {
                m_iSelectUIidx = 1;
                _SetUIButtonSelect(m_iSelectUIidx);
            } else {
                if (m_watchTargetType == WatchTargetType.Creature)
                {
                    OceanCameraController.GetInstance().TransformInputTv(TvEventType.KeyUp, m_tvInputVct);
                }
            }
        }
    }

    private List<GameObject> m_tvButtonSelectList = new List<GameObject>();
    private int m_iSelectUIidx = 0;
    /// <summary>
    /// Turns on only the highlight at idx and turns off the other. An idx outside 0..1 hides both
    /// highlights.
    /// </summary>
    private void _SetUIButtonSelect(int idx)
    {
        for (int i = 0; i < m_tvButtonSelectList.Count; i++)
        {
            m_tvButtonSelectList[i].SetActive(i == idx);
        }
    }

    public override void Show(UIData data, Action showCallback)
    {
        // InitData must run before RefreshUI, ActiveBtn, OnHandleGuideEvent and PlayDistribuAudio,
        // because all four read m_watchTargetType, m_id or m_fishEn. The anti-addiction flag is
        // reset first so that the narration is allowed to start.
        base.Show(data, showCallback);

        m_AntiOpen = AntiPanelState.Close;

        OceanWorldManager.GetInstance().ShowOceanCamera(true);
        InitData(data);
        RefreshUI();
        ActiveBtn();
        m_tipsPanel.gameObject.SetActive(false);
        OnHandleGuideEvent();
        PlayDistribuAudio();
        startTime = Time.realtimeSinceStartup;

        // Shows the player's current star count on the rent button.
        m_startText.text = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData().star
            .ToString();


        var taskProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<TaskProxy>();
        // Reports a visit to the task proxy on every show, including repeat visits to the same
        // target.
        taskProxy.ReqVisitBiology();


        // Each visit starts with the cancel button highlighted.
        m_iSelectUIidx = 0;
        _SetUIButtonSelect(m_iSelectUIidx);
    }

    private void InitData(UIData data)
    {
        // data.data[0] must be an EntityParent, otherwise the cast throws. Vehicles take their ID
        // from vehicleBeanConfig and creatures from config. Either ID becomes m_id, which every
        // later name, description and voice lookup uses.
        m_fishEn = (EntityParent) data.data[0];

        if (m_fishEn is VehicleEntity)
        {
            m_watchTargetType = WatchTargetType.Vehicle;
            var vehicleEn = (VehicleEntity) m_fishEn;
            m_id = vehicleEn.vehicleBeanConfig.ID;
            var vehicleName = VehicleParse.GetName(m_id);
            m_name = vehicleName;
        }
        else
        {
            m_watchTargetType = WatchTargetType.Creature;
            m_id = m_fishEn.config.ID;
            var rlt = CreatureParse.GetName(m_id);
            m_name = rlt;

            m_playMode = FishPlayMode.Transform; //取消sos功能
        }
    }

    private void RefreshUI()
    {
        SetText(m_fishNameText, m_name);
        SetText(m_recordFishNameText, m_name);

        if (m_watchTargetType == WatchTargetType.Vehicle)
        {
            var bean = ((VehicleEntity) m_fishEn).vehicleBeanConfig;
            // The cost is shown as a deduction, so a StarCost of 30 displays "-30".
            m_deviceCostText.text = "-" + bean.StarCost;
            // HireTime is read as seconds. For example, 3725 gives a TimeSpan of 1 h 2 min 5 s,
            // shown as "01:02:05".
            var ts = new TimeSpan(0, 0, bean.HireTime);
            m_deviceTimeText.text = $"{ts.Hours:00}:{ts.Minutes:00}:{ts.Seconds:00}";
            // The time box is hidden when hours, minutes and seconds all come out zero, as with a
            // HireTime of 0.
            m_deviceTimeText.transform.parent.gameObject.SetActive(!(ts.Hours == 0 && ts.Minutes == 0 && ts.Seconds == 0));
        }

        RefreshDesc();
    }

    private void RefreshDesc()
    {
        // Vehicles hide the description here. Their text is filled later by RefreshVehicleDesc
        // while the narration runs.
        if (m_watchTargetType == WatchTargetType.Vehicle)
        {
            m_descNode.SetActive(false);

            return;
        }

        m_descNode.SetActive(true);
        // In Chinese the node shows the Chinese line above the English one. In any other language
        // the Chinese text object is turned off and only the English line remains.
        if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
        {
            var briefDesc = CreatureParse.GetBriefDescription(m_id, true);

            m_chDescText.SetLocalizationName(briefDesc);
        }
        else
        {
            m_chDescText.gameObject.SetActive(false);
        }

        var enFishDesc = CreatureParse.GetBriefDescription(m_id, false);

        m_enDescText.SetLocalizationName(enFishDesc);


    }

    // type == 1 时播放Knowledge
    // type == 2 时播放KnowledgeTwo
    private void RefreshVehicleDesc(int type)
    {
        // Turns the description node back on after RefreshDesc hid it for the vehicle. Any type
        // other than 2 shows the Knowledge1 texts. The narration calls this with 1 at its start
        // and with 2 before the later clips.
        m_descNode.SetActive(true);
        if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
        {
            var briefDesc = "";
            briefDesc = Vehicle_zh_CNMgr.instance.GetDataById(m_id).Knowledge1;
            if (type == 2)
            {
                briefDesc = Vehicle_zh_CNMgr.instance.GetDataById(m_id).Knowledge2;
            }
            
            m_chDescText.SetLocalizationName(briefDesc);
        }
        else
        {
            m_chDescText.gameObject.SetActive(false);
        }

        var enFishDesc = "";
        enFishDesc = Vehicle_enMgr.instance.GetDataById(m_id).Knowledge1;
        if (type == 2)
        {
            enFishDesc = Vehicle_enMgr.instance.GetDataById(m_id).Knowledge2;
        }
        
        m_enDescText.SetLocalizationName(enFishDesc);
    }

    private void ActiveBtn()
    {
        // Drive state overrides the target type: while driving, only the handbook button stays
        // visible, moved to the state-root spot.
        if (OceanWorldManager.GetInstance().MyselfEntity.IsDriveState)
        {
            m_deviceBtn.gameObject.SetActive(false);
            m_stateRoot.SetActive(false);
            m_handbookTrans.position = m_statePoint;
            m_transformBtn.gameObject.SetActive(false);
            return;
        }

        if (m_watchTargetType == WatchTargetType.Creature) //不是载具
        {

            // Only creatures with PlayMode 1 offer the transform section. It appears once the
            // GUIDE_TOPIC_CLOSETO guide flow is finished, and the handbook button is put back in
            // its own place.
            if (m_fishEn.config.PlayMode == 1)
            {
                var guideProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<GuideContentProxy>();
                var skipGuide = guideProxy.IsFinishGuideFlow(GuideEventType.GUIDE_TOPIC_CLOSETO);
                m_stateRoot.SetActive(skipGuide);
                m_transformBtn.gameObject.SetActive(skipGuide);
                m_deviceBtn.gameObject.SetActive(false);
                m_handbookTrans.position = m_handbookPoint;
                m_stateRoot.transform.position = m_statePoint;
                
                //自身是鱼，碰到鱼时隐藏变身按钮
                MyselfEntity myEn  = OceanWorldManager.GetInstance().MyselfEntity;
                // When the player is already a fish, the transform section is hidden again after
                // the guide check above.
                if (myEn.IsFish)
                {
                    m_stateRoot.SetActive(false);
                }
            }
            else
            {
                m_deviceBtn.gameObject.SetActive(false);
                m_stateRoot.SetActive(false);
                m_handbookTrans.position = m_statePoint;
                m_transformBtn.gameObject.SetActive(false);
            }
        }
        else if (m_watchTargetType == WatchTargetType.Vehicle) //是载具
        {
            m_deviceBtn.gameObject.SetActive(true);
            m_stateRoot.SetActive(false);
            m_handbookTrans.position = m_statePoint;
            m_transformBtn.gameObject.SetActive(false);
        }
        else
        {
            m_deviceBtn.gameObject.SetActive(false);
            m_stateRoot.SetActive(false);
            m_handbookTrans.position = m_statePoint;
            m_transformBtn.gameObject.SetActive(false);
        }
    }


    public override void Destroy()
    {
        // Stops the voice, restores music and UI sound to the user's settings, and cancels pending
        // narration timers before the base teardown.
        if (m_audioSource != null)
        {
            m_audioSource.Stop();
        }



        RecoverSound();
        this.KillDescriTimer();
        base.Destroy();
    }

    public override void Hide()
    {
        // Does the same cleanup as Destroy when the panel is only hidden.
        m_audioSource.Stop();
        RecoverSound();
        KillDescriTimer();
        base.Hide();
    }

    private void PlayDistribuAudio()
    {
        // Nothing starts while anti-addiction is open. __AntiAddictionState calls this again when
        // it closes.
        if (m_AntiOpen == AntiPanelState.Open)
            return;

        if (m_watchTargetType == WatchTargetType.Creature)
        {
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                // Each __OnLoadSoundCallBack waits for the length of the previous clip, then loads
                // and plays its own clip and passes that clip's length to the next step. The first
                // step waits 0. In Chinese, the chain is: name voice with false, name voice with
                // true, brief description with false, brief description with true, then
                // PlayDistribuAgain.
                __OnLoadSoundCallBack(0, CreatureParse.GetNameVoice(m_id, false), CreatureParse.GetNameVoiceAB(m_id, false),
                    m_audioSource, (clipLength) =>
                    {
                        __OnLoadSoundCallBack(clipLength, CreatureParse.GetNameVoice(m_id, true),
                            CreatureParse.GetNameVoiceAB(m_id, true), m_audioSource, (clipLength2) =>
                            {
                                __OnLoadSoundCallBack(clipLength2, CreatureParse.GetBriefDescriptionVoice(m_id, false),
                                    CreatureParse.GetBriefDescriptionVoiceAB(m_id, false), m_audioSource, (clipLength3) =>
                                    {
                                        __OnLoadSoundCallBack(clipLength3,
                                            CreatureParse.GetBriefDescriptionVoice(m_id, true),
                                            CreatureParse.GetBriefDescriptionVoiceAB(m_id, true), m_audioSource,
                                            PlayDistribuAgain);
                                    });
                            });
                    });
            }
            else
            {
                // In other languages the chain is only two clips: the name, then the brief
                // description.
                __OnLoadSoundCallBack(0, CreatureParse.GetNameVoice(m_id), CreatureParse.GetNameVoiceAB(m_id), m_audioSource,
                    (clipLength) =>
                    {
                        __OnLoadSoundCallBack(clipLength, CreatureParse.GetBriefDescriptionVoice(m_id),
                            CreatureParse.GetBriefDescriptionVoiceAB(m_id), m_audioSource, PlayDistribuAgain);
                    });
            }
        }
        else
        {
            Debug.LogError("播放载具知识音频");
            // The vehicle description starts with Knowledge1. In the Chinese chain it switches to
            // Knowledge2 just before the sixth and last clip. In the other-language chain it
            // switches right after the name clip.
            this.RefreshVehicleDesc(1);
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                __OnLoadSoundCallBack(0, VehicleParse.GetNameVoice(m_id, false), VehicleParse.GetNameVoiceAB(m_id, false),
                    m_audioSource, (clipLength) =>
                    {
                        __OnLoadSoundCallBack(clipLength, VehicleParse.GetNameVoice(m_id, true),
                            VehicleParse.GetNameVoiceAB(m_id, true), m_audioSource, (clipLength2) =>
                            {
                                __OnLoadSoundCallBack(clipLength2,
                                    VehicleParse.GetBriefDescriptionVoice(m_id, false, false),
                                    VehicleParse.GetBriefDescriptionVoiceAB(m_id, false, false), m_audioSource,
                                    (clipLength3) =>
                                    {
                                        __OnLoadSoundCallBack(clipLength3,
                                            VehicleParse.GetBriefDescriptionVoice(m_id, true, false),
                                            VehicleParse.GetBriefDescriptionVoiceAB(m_id, true, false),
                                            m_audioSource, (clipLength4) =>
                                            {
                                                __OnLoadSoundCallBack(clipLength4,
                                                    VehicleParse.GetBriefDescriptionVoice(m_id, false, true),
                                                    VehicleParse.GetBriefDescriptionVoiceAB(m_id, false, true), m_audioSource,
                                                    (clipLength5) =>
                                                    {
                                                        this.RefreshVehicleDesc(2);
                                                        __OnLoadSoundCallBack(clipLength5,
                                                            VehicleParse.GetBriefDescriptionVoice(m_id, true, true),
                                                            VehicleParse.GetBriefDescriptionVoiceAB(m_id, true, true),
                                                            m_audioSource, PlayDistribuAgain);
                                                    });
                                            });
                                    });
                            });
                    });
            }
            else
            {
                __OnLoadSoundCallBack(0, VehicleParse.GetNameVoice(m_id), VehicleParse.GetNameVoiceAB(m_id),
                    m_audioSource, (clipLength) =>
                    {
                        this.RefreshVehicleDesc(2);
                        __OnLoadSoundCallBack(clipLength, VehicleParse.GetBriefDescriptionVoice(m_id, false),
                            VehicleParse.GetBriefDescriptionVoiceAB(m_id, false), m_audioSource, PlayDistribuAgain);
                    });
            }
        }
    }


    void PlayDistribuAgain(float len)
    {
        // Waits for the last clip's length plus 10 s before restarting the whole chain. For
        // example, a 4.2 s final clip gives (uint)(4200 + 10000) = 14200 ms, so the narration
        // loops with a 10 s gap. The ID is recorded so that KillDescriTimer also stops the loop.
        uint delay = (uint) (len * 1000 + 10000);

        uint timerID = TimerHeap.AddTimer(delay, 0, () => { PlayDistribuAudio(); });
        m_audioTimerId.Add(timerID);
    }

    public void PlaySound(string audioName, string abName)
    {
        // Fire-and-forget playback through the settings event. It appends ".ogg" directly to the
        // name and returns no clip length.
        EventDispatcher.TriggerEvent<string, string, AudioSource>(
            "SettingEvent.PlayLogicSound", audioName + ".ogg", abName,
            m_audioSource);
    }

    public void PlaySoundCb(string audioName, string abName, AudioSource audioSource, Action<float> cb)
    {
        // Returns without calling cb while anti-addiction is open, which ends any chain at this
        // step.
        if (m_AntiOpen == AntiPanelState.Open)
            return;

        var name = Utils.GetAssetName(audioName, AssetSuffixEnum.ogg);

        var rlm = TSingleton<ResourceManagerNew>.GetInstance();
        // On success, plays the clip once at full volume and passes its length in seconds to cb. A
        // missing clip is logged and reported as 5 seconds, so the chain still moves on after a 5
        // s gap.
        rlm.LoadAssetAsync<AudioClip>(name, abName, (clip) =>
        {
            if (clip != null)
            {
                audioSource.clip = clip;
                audioSource.volume = 1;
                audioSource.loop = false;
                audioSource.Play();

                if (cb != null)
                {
                    cb(clip.length);
                }
            }
            else
            {
                Debug.LogError("没有语音文件!" + name);

                if (cb != null)
                {
                    cb(5);
                }
            }
        });
    }

    private void __OnLoadSoundCallBack(float clipLength, string audioName, string abName, AudioSource audioSource,
        Action<float> nextLoadCb)
    {
        // clipLength is the previous clip's length, so this step starts when that clip ends. For
        // example, 2.5 s becomes a 2500 ms timer, and the first step's 0 fires on the timer's next
        // check.
        var clipLengthMs = (uint) (clipLength * 1000);

        var timerId = TimerHeap.AddTimer(clipLengthMs, 0, () =>
        {
            PlaySoundCb(audioName, abName, audioSource, nextLoadCb);
        });
        m_audioTimerId.Add(timerId);
    }

    /// <summary>
    /// Deletes the timers but leaves the audio source alone. A clip that is already playing keeps
    /// going unless the caller stops the source, as Hide and Destroy do.
    /// </summary>
    private void KillDescriTimer()
    {
        for (int i = 0; i < m_audioTimerId.Count; i++)
        {
            TimerHeap.DelTimer(m_audioTimerId[i]);
        }
    }



    private void __OnGoback()
    {
        PlayBtnAudio();
        this.KillDescriTimer();

        var myselfEn = OceanWorldManager.GetInstance().MyselfEntity;
        // Returns the camera and the player either to driving or to the floating self-view,
        // depending on whether the player is driving.
        if (myselfEn.IsDriveState)
        {
            OceanCameraController.GetInstance()
                .ChangeMotionState(CameraStates.Drive, myselfEn, false);

            myselfEn.ChangeMotionState("Drive");
        }
        else
        {
            myselfEn.AdjustPlayer();
            OceanCameraController.GetInstance()
                .ChangeMotionState(CameraStates.WatchMyselfEntity, myselfEn, true);
            OceanWorldManager.GetInstance().MyselfEntity.ChangeMotionState("FLOAT");
        }

        // The view report uses m_fishEn.config.ID and is sent for vehicles as well as creatures.
        // The two events afterwards re-enable clicks and tell listeners which entity the player
        // stopped looking at.
        TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>()
            .SendViewCreature((uint) m_fishEn.config.ID);
        EventDispatcher.TriggerEvent("ForbiddengClick", false);
        EventDispatcher.TriggerEvent("PlayerExitLookFish", m_fishEn);
    }

    private void __OnHideRecordUI()
    {
        // Leaves the voice-record layout: restores sound to the user's settings, cancels the
        // record-flow timers, stops the microphone and any UI sound.
        RecoverSound();
        ShowOrHideRecord(false);
        TimerHeap.DelTimer(m_followReadTimer);
        TimerHeap.DelTimer(m_autoTransTimer);
        TimerHeap.DelTimer(m_creatureNameTimer);
        TSingletonM<MicrophoneRecordManager>.GetInstance().StopRecord();
        EventDispatcher.TriggerEvent("SettingEvent.StopUISound");
    }

    private void __OnLearn()
    {
        PlayBtnAudio();
        // The handbook reads the entity through this static field. The data passes the creature ID
        // and true, and asks for this panel to be hidden while the puzzle panel is open.
        HandbookPanelBase.m_fishEn = m_fishEn;
        var para = new UIData();
        para.data = new object[]
        {
            m_fishEn.config.ID, true
        };
        para.needHidePanelList.Add(PanelType.OceanLearnPanel);
        EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.HandbookPuzzlePanel, para);
    }

    private void __OnClickDeviceBtn()
    {
        // In console game mode, the rent button reconnects the network instead of renting.
        if (AppConst.ConsoleGameMode == true)
        {
            var loginProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>();
            loginProxy.ReconnectNetwork();

            return;
        }

        if (m_bDriveLoading)
            return;

        var bean = ((VehicleEntity) m_fishEn).vehicleBeanConfig;

        var proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>();

        Debug.LogWarning(" 不同的类型区域这里需要处理下");

        // Applies while some vehicle is already rented, except for ID 20000008. That same ID picks
        // the hot-air-balloon request in the tween's completion callback. Clicking the rented
        // vehicle again shows a notice. Clicking a different one opens the tips dialog, whose
        // confirm button continues in __OnClickConfirmBtn.
        if (proxy.IsRentVehicle && bean.ID != 20000008)
        {
            Debug.LogWarning("proxy.RentVehicleBean.ID:" + proxy.RentVehicleBean.ID + "  bean.ID:" + bean.ID);
            this.KillDescriTimer();
            if (proxy.RentVehicleBean.ID == bean.ID)
            {
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound",
                    TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(291000),
                    TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(291000));
                TSingleton<DialogSystem>.GetInstance()
                    .ShowNoticePanel(TSingleton<LocalizationConfig>.GetInstance().GetStringByName(200009));
            }
            else
            {
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound",
                    TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(293000),
                    TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(293000));
                m_tipsPanel.gameObject.SetActive(true);
            }
            return;
        }
        else if (proxy.IsHotBallonVehicle)
        {
            //热气球不处理
            return;
        }
        else
        {
            
            // The star check runs before any animation, so a player without enough stars gets the
            // error notice and voice and no request is sent.
            if (!TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().IsStarEnough(bean.StarCost))
            {
                TSingleton<DialogSystem>.GetInstance().ShowErrorNoticePanel(10007);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound",
                    TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(261100),
                    CommonVoiceParse.GetVoiceAbNameByID(261100));
                return;
            }

            this.m_bDriveLoading = true;
            WaitingPanel.Open(5, false, 1.5f);
            m_effectStar.gameObject.SetActive(true);
            m_effectStar.transform.position = Transform.Find("State_Bottom/DeviceBg/StartBg/Image").position;
            this.m_deviceBtn.interactable = false;
            // The star effect flies from the star label image to the device image over 1 s with
            // OutQuad easing. Only when the flight completes does the callback close the waiting
            // panel, send the rent request and clear m_bDriveLoading.
            var tween = m_effectStar.DOMove(Transform.Find("State_Bottom/DeviceBg/Image").position, 1f)
                .SetEase(Ease.OutQuad);
            tween.onComplete = () =>
            {
                WaitingPanel.Close();
                m_effectStar.gameObject.SetActive(false);
                if (bean.ID == 20000008)
                {
                    proxy.RentHotAirBallonRequest();
                    proxy.HotBallonVehicleBean = ((VehicleEntity) m_fishEn).vehicleBeanConfig;
                }
                else
                {
                    proxy.SetRentVehicleInfo(((VehicleEntity) m_fishEn).vehicleBeanConfig);
                    proxy.RentVehicleRequest();
                }


                m_bDriveLoading = false;
            };
        }

        // Reached only after a rent tween has started. It re-enables the button 2000 ms later, one
        // second after the tween ends. This timer ID is not recorded, so KillDescriTimer does not
        // cancel it.
        TimerHeap.AddTimer(2000, 0, () => { m_deviceBtn.interactable = true; });
    }

    private void __OnClickCancelBtn()
    {
        m_tipsPanel.gameObject.SetActive(false);
    }

    private void __OnClickConfirmBtn()
    {
        // Used when switching from a rented vehicle to another one. The dialog closes first, then
        // the same star check, star flight and request as in __OnClickDeviceBtn run, without
        // changing the button's interactable state.
        m_tipsPanel.gameObject.SetActive(false);
        var bean = ((VehicleEntity) m_fishEn).vehicleBeanConfig;
        var proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>();
       

        if (!TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().IsStarEnough(bean.StarCost))
        {
            TSingleton<DialogSystem>.GetInstance().ShowErrorNoticePanel(10007);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound",
                TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(261100),
                CommonVoiceParse.GetVoiceAbNameByID(261100));
            return;
        }
        
        if (m_bDriveLoading)
            return;

        this.m_bDriveLoading = true;
        WaitingPanel.Open(5, false, 1.5f);
        m_effectStar.gameObject.SetActive(true);
        m_effectStar.transform.position = Transform.Find("State_Bottom/DeviceBg/StartBg/Image").position;
        var tween = m_effectStar.DOMove(Transform.Find("State_Bottom/DeviceBg/Image").position, 1f)
            .SetEase(Ease.OutQuad);
        tween.onComplete = () =>
        {
            WaitingPanel.Close();
            m_effectStar.gameObject.SetActive(false);
            if (bean.ID == 20000008)
            {
                proxy.RentHotAirBallonRequest();
                proxy.HotBallonVehicleBean = ((VehicleEntity)m_fishEn).vehicleBeanConfig;
            }
            else
            {
                proxy.SetRentVehicleInfo(((VehicleEntity)m_fishEn).vehicleBeanConfig);
                proxy.RentVehicleRequest();
            }

            m_bDriveLoading = false;
        };
    }

    private void __OnTransform()
    {
        // Marks the transform guide step as done and cancels the narration timers before any
        // check, so both happen even when the transform is refused.
        this.OnHandleGuideEventOver();
        this.KillDescriTimer();

        var roleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
        var roleData = roleDataProxy.CurRoleData();
        var openLevel = OceanCreatureMgr.instance.GetDataById(m_id).NeedOceanLevel;
        Debug.Log("当前人物等级:" + roleData.level + " -- 变身需要等级:" + openLevel);
        // The player's level must reach the creature's NeedOceanLevel. For example, a level 3
        // player facing a creature that needs level 5 gets a notice and a voice, and nothing
        // transforms. If the message table has no text, a built-in fallback message is used.
        if (roleData.level < openLevel)
        {
            var msg = MsgParse.GetMsg(200001);
            if (string.IsNullOrEmpty(msg))
            {
                msg = "当前人物等级:" + roleData.level + " -- 变身需要等级:" + openLevel;
            }

            TSingleton<DialogSystem>.GetInstance().ShowNoticePanel(msg);
            var audioFileName = CommonVoiceParse.GetVoiceByID(200201);
            var audioFileAb = CommonVoiceParse.GetVoiceAbNameByID(200201);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Utils.GetAssetName(audioFileName, AssetSuffixEnum.ogg),
                audioFileAb);

            return;
        }

        MyselfEntity roleEn = OceanWorldManager.GetInstance().MyselfEntity;

        // A second requirement after the level check is enough MP. The fallback text is used when
        // the message table has none.
        if (!roleEn.IsMpEnoughTransform())
        {
            var msg = MsgParse.GetMsg(200003);
            if (string.IsNullOrEmpty(msg))
            {
                msg = "custom-> 玩家魔力值不够,无法变身";
            }

            TSingleton<DialogSystem>.GetInstance().ShowNoticePanel(msg);
            return;
        }

        // m_fishEn must be a FishEntity here, otherwise the cast throws. Both the button and the
        // Enter key reach this path only for creatures.
        roleEn.ChangeMotionState("TransitionForTransform", (FishEntity) m_fishEn);
    }

    private void __CheckUserMicroPermission()
    {
        // A user who has already chosen and refused permission gets a notice. A user who has never
        // chosen is asked through the manager, with the two callbacks below handling agree and
        // refuse.
        bool chooseed = TSingletonM<MicrophoneRecordManager>.GetInstance().HasChooseMicroPermission();
        bool hasPermission = TSingletonM<MicrophoneRecordManager>.GetInstance().HasMicroPermission();

        if (chooseed)
        {
            if (hasPermission)
            {
                StartMicroRecord();
            }
            else
            {
                string msgContent = string.Empty;
                msgContent = MsgParse.GetMsg(200004);
                TSingleton<DialogSystem>.GetInstance().ShowNoticePanel(msgContent);
            }
        }
        else
        {
            Debug.Log("hasMicroPermission:" + hasPermission);

            if (hasPermission)
            {
                StartMicroRecord();
            }
            else
            {
                TSingletonM<MicrophoneRecordManager>.GetInstance().ReqMicroPermission(__OnMicroPermissonAgree,
                    __OnMicroPermissonDefuse);
            }
        }
    }

    private void __OnMicroPermissonDefuse()
    {
        // Returns to the normal layout and explains, with a built-in fallback text, that the
        // feature needs the microphone.
        ShowOrHideRecord(false);

        string msgContent = string.Empty;
        msgContent = MsgParse.GetMsg(200006);
        if (string.IsNullOrEmpty(msgContent))
        {
            msgContent = "无麦克风权限，无法使用该功能";
        }

        TSingleton<DialogSystem>.GetInstance().ShowNoticePanel(msgContent);
    }

    private void __OnMicroPermissonAgree()
    {
        StartMicroRecord();
    }

    private void StartMicroRecord()
    {
        // Switches to the record layout and mutes music and UI sound, then starts two independent
        // paths: the spoken prompt, followed by the name voices and listening, and a 15 s
        // automatic transform.
        ShowOrHideRecord(true);

        //静音
        MuteSound();

        var creatureNameVoiceName = CommonVoiceParse.GetVoiceByID(200101);
        var creatureNameVoiceAb = CommonVoiceParse.GetVoiceAbNameByID(200101);

        EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound",
            Utils.GetAssetName(creatureNameVoiceName, AssetSuffixEnum.ogg), creatureNameVoiceAb);

        // The same prompt also goes through PlaySoundCb on the panel's source, whose callback
        // supplies the clip length. After that length the creature's name voices play, and
        // OnAudioEnd starts listening.
        PlaySoundCb(creatureNameVoiceName, creatureNameVoiceAb, m_audioSource, (clipLength) =>
        {
            var secMs = clipLength * 1000;
            m_creatureNameTimer = TimerHeap.AddTimer((uint) secMs, 0, () =>
            {
                PlayCreatureNameVoice(() => { OnAudioEnd(); });
            });
        });

        // Counts from the start of the record flow, whatever stage has been reached. If a voice is
        // detected first, OnAudioEnd's callback deletes this timer before it fires.
        m_autoTransTimer = TimerHeap.AddTimer((uint) m_autoTransTimeLimit, 0, () =>
        {
            RecoverSound();
            ShowOrHideRecord(false);
            TimerHeap.DelTimer(m_followReadTimer);
            TimerHeap.DelTimer(m_creatureNameTimer);
            MyselfEntity roleEn = OceanWorldManager.GetInstance().MyselfEntity;
            roleEn.ChangeMotionState("TransitionForTransform", (FishEntity) m_fishEn);
            TSingletonM<MicrophoneRecordManager>.GetInstance().StopRecord();
            EventDispatcher.TriggerEvent("SettingEvent.StopUISound");
        });
    }

    private void PlayCreatureNameVoice(Action cb)
    {
        // In Chinese, two name clips play, each waiting for its own length, and cb fires after the
        // second one ends. Other languages play one clip and then cb.
        if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
        {
            var voiceName = CreatureParse.GetNameVoice(m_id, false);
            var voiceAb = CreatureParse.GetNameVoiceAB(m_id, false);
            PlaySoundCb(voiceName, voiceAb, m_audioSource, (len) =>
            {
                var secMs = len * 1000;
                m_creatureNameTimer = TimerHeap.AddTimer((uint) secMs, 0, () =>
                {
                    var voiceEnName = CreatureParse.GetNameVoice(m_id, true);
                    var voiceEnAb = CreatureParse.GetNameVoiceAB(m_id, true);
                    PlaySoundCb(voiceEnName, voiceEnAb, m_audioSource, (clipLen) =>
                    {
                        var secMs1 = clipLen * 1000;
                        m_creatureNameTimer = TimerHeap.AddTimer((uint) secMs1, 0, () => { if (cb != null) cb(); });
                    });
                });
            });
        }
        else
        {
            var voiceName = CreatureParse.GetNameVoice(m_id);
            var voiceAb = CreatureParse.GetNameVoiceAB(m_id);
            PlaySoundCb(voiceName, voiceAb, m_audioSource, (len) =>
            {
                var secMs = len * 1000;
                m_creatureNameTimer = TimerHeap.AddTimer((uint) secMs, 0, () => { if (cb != null) cb(); });
            });
        }
    }

    private void MuteSound()
    {
        EventDispatcher.TriggerEvent<bool>("SettingEvent.OpenMusic", false);
        EventDispatcher.TriggerEvent<bool>("SettingEvent.OpenUISoundMsg", false);
    }

    private void RecoverSound()
    {
        // Restores music and UI sound to the values in the user's settings rather than to the
        // state before muting, so the result always matches the settings.
        var musicOpen = TSingleton<AppSettings>.GetInstance().musicBgEnum == MusicBgEnum.ON;
        var uiSoundOpen = TSingleton<AppSettings>.GetInstance().voicePromptEnum == VoicePromptEnum.ON;

        EventDispatcher.TriggerEvent<bool>("SettingEvent.OpenMusic", musicOpen);
        EventDispatcher.TriggerEvent<bool>("SettingEvent.OpenUISoundMsg", uiSoundOpen);
    }

    private void OnAudioEnd()
    {
        // Stops any earlier recording before starting a new one. The callback runs when sound is
        // detected: it restores the sound, cancels the record timers and starts the transform.
        TSingletonM<MicrophoneRecordManager>.GetInstance().StopRecord();
        TSingletonM<MicrophoneRecordManager>.GetInstance().StartRecord(() =>
        {
            Debug.Log("检测到声音：----》开始变身");
            RecoverSound();
            ShowOrHideRecord(false);
            TimerHeap.DelTimer(m_followReadTimer);
            TimerHeap.DelTimer(m_autoTransTimer);
            TimerHeap.DelTimer(m_creatureNameTimer);
            MyselfEntity roleEn = OceanWorldManager.GetInstance().MyselfEntity;
            roleEn.ChangeMotionState("TransitionForTransform", (FishEntity) m_fishEn);
        }
        );
        
    }

    uint StartRecordTimer(float len)
    {
        var clipLengthMs = (uint)(len * 1000);

        var timerId = TimerHeap.AddTimer(clipLengthMs, 0, () =>
        {
            OnAudioEnd();
        });
        return timerId;
    }

    private void ShowOrHideRecord(bool isShow)
    {
        // The two layouts are mutually exclusive: the record layout shows the middle section with
        // its own back button, and the normal layout shows the bottom section with the main back
        // button.
        if (isShow == true)
        {
            m_stateMiddle.SetActive(true);
            m_stateBottom.SetActive(false);
            m_gobackGo.SetActive(false);
            m_recordBackGo.SetActive(true);
        }
        else
        {
            m_stateMiddle.SetActive(false);
            m_stateBottom.SetActive(true);
            m_gobackGo.SetActive(true);
            m_recordBackGo.SetActive(false);
        }
    }

    public void PlayBtnAudio()
    {
        // Looks up the click sound by a fixed row ID and plays it through the UI sound event.
        var skipAudioClipData = AudioFilesMgr.instance.GetDataById(130001);
        var audioName = Utils.GetAssetName(skipAudioClipData.AudioName, AssetSuffixEnum.ogg);
        var abName = skipAudioClipData.AbName;
        EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", audioName, abName);
    }



    void OnHandleGuideEvent()
    {
        // Vehicles and players who have finished the whole guide get no hints. The slider hint
        // takes priority, and the transform finger appears only for PlayMode 1 creatures.
        if (m_watchTargetType == WatchTargetType.Vehicle)
        {
            return;
        }

        var guideProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<GuideContentProxy>();
        if (guideProxy.IsFinishGuide())
        {
            return;
        }

        if (guideProxy.IsNeedEnterGuideFlow(GuideEventType.GUIDE_OCEAN_LEARNSLIDER))
        {
            TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<GameObject>(
                Utils.GetAssetName("GuideMoveRotate", AssetSuffixEnum.prefab),
                "maps_tropic01_ui_guidemoverotate", prefab =>
                {
                    if (prefab == null)
                    {
                        return;
                    }

                    var go = GameObject.Instantiate(prefab);
                    // Hint objects are named after their guide step so that
                    // OnHandleFinishGuideFlow can find them by name.
                    go.name = GuideEventType.GUIDE_OCEAN_LEARNSLIDER.ToString();
                    go.transform.SetParent(this.Transform, false);
                }
            );
        }
        else if (m_fishEn.config.PlayMode == 1 &&
                 guideProxy.IsNeedEnterGuideFlow(GuideEventType.GUIDE_OCEAN_LEARNVIEW_TRANSFORM))
        {
            TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<GameObject>(
                Utils.GetAssetName("finger_click",
                    AssetSuffixEnum.prefab),
                "maps_tropic01_effect_finger_click", prefab =>
                {
                    if (prefab == null)
                    {
                        Debug.LogError("OceanLearnPanel.InitGuideEffect.prefab == null");
                        return;
                    }

                    // The panel may have been hidden or torn down while the prefab loaded. In that
                    // case no finger is spawned.
                    if (Transform == null || !this.GetActiveSelf())
                        return;

                    var go = GameObject.Instantiate(prefab);
                    go.name = GuideEventType.GUIDE_OCEAN_LEARNVIEW_TRANSFORM.ToString();
                    go.transform.SetParent(this.m_transformBtn.transform, false);
                    go.transform.localPosition = Vector3.zero;
                }
            );
        }
    }

    void OnHandleGuideEventOver()
    {
        var guideProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<GuideContentProxy>();
        if (guideProxy.IsFinishGuide())
        {
            return;
        }

        // When the proxy's IsSaveFinishGuideFlow check passes for the transform step, broadcasts
        // the finish event. Through the listener added in AddNotify, that event also reaches this
        // panel's OnHandleFinishGuideFlow.
        if (guideProxy.IsSaveFinishGuideFlow(GuideEventType.GUIDE_OCEAN_LEARNVIEW_TRANSFORM))
        {
            EventDispatcher.TriggerEvent<GuideEventType>("GuideContentProxy.MsgFinishGuideStep",
                GuideEventType.GUIDE_OCEAN_LEARNVIEW_TRANSFORM);
        }
    }

    public void OnHandleFinishGuideFlow(GuideEventType id)
    {
        // The slider hint is hidden on any finish event, and the transform finger only for the
        // transform step. Both are deactivated rather than destroyed.
        Transform firstTrigger = Transform.Find(GuideEventType.GUIDE_OCEAN_LEARNSLIDER.ToString());
        if (firstTrigger != null)
        {
            firstTrigger.gameObject.SetActive(false);
        }

        if (id == GuideEventType.GUIDE_OCEAN_LEARNVIEW_TRANSFORM)
        {
            Transform secondTrigger = m_transformBtn.transform.Find(GuideEventType.GUIDE_OCEAN_LEARNVIEW_TRANSFORM
                .ToString());
            if (secondTrigger != null)
            {
                secondTrigger.gameObject.SetActive(false);
            }
        }
    }

    void __AntiAddictionState(AntiPanelState state)
    {
        // Ignored while the panel is inactive, so m_AntiOpen only tracks changes that happen
        // during a visit.
        if (this.GetActiveSelf() == false)
            return;

        m_AntiOpen = state;

        if (state == AntiPanelState.Open)
        {
            // Stops the speaking voice. Because m_AntiOpen is now Open, the next pending narration
            // step ends the chain inside PlaySoundCb.
            EventDispatcher.TriggerEvent("SettingEvent.StopSpeakSound");
        }
        else if (state == AntiPanelState.Close)
        {
            // When anti-addiction closes, the narration restarts from the first clip.
            PlayDistribuAudio();
        }
    }
}
