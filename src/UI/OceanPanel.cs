/*
 * Declares the state of the OceanPanel UI class: references to buttons, images, texts, transforms,
 * tween components and canvases, plus flags, indices, timer ids and lists grouped for tasks, the
 * move joystick and button, TV-style selection and a guide overlay. Its constructor fills in only
 * settings inherited from UIBase: the asset bundle and prefab the panel is built from, and its
 * layer and show type. Most fields start at their language defaults. The few with initializers set
 * non-default starting values such as true flags, a 1.5 drag delay value and empty lists.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UI
{
    public partial class OceanPanel : UIBase
    {
        private Button m_homeBtn;
        private Button m_friendsBtn;
        private Button m_settingBtn;
        private Button m_vipBtn;
        private Button m_quitBtn;
        private Button m_clothBtn;
        private Button m_mapBtn;
        private Button m_relieveAc;
        private Button m_relieveTrans;
        private Button m_FoodBtn;
        private Button m_RaceBtn;
        private Button m_MallBtn;
        private Button m_rubbishCollect;
        private Button m_knowledgeSystemBtn;
        private Button m_mainPageBtn;
        private Image m_mpSliderImg;
        private RectTransform m_mpSliderImgRt;
        private Transform m_mpHandleEff;
        private Text m_starNum;
        private LocalizedText m_userLever;
        private Image m_forbiddengImg;
        private Transform m_fishInfoCanvas;
        private Transform m_layerInfoCanvas;
        private Transform m_plantInfoCanvas;
        private Transform m_inputTouchUI;

        private Image m_rubbish01;
        private Image m_rubbish02;
        private Transform m_rubbishMask;
        private DOTweenPath m_rubbishTween02;
        private DOTweenAnimation m_rubbishBtnTween;
        private DOTweenAnimation m_rubbishBtnTween2;
        private GameObject m_rubbishBtnEffect;
        private Button m_rubbishBtn;
        private Button m_downLoadMap;

        private Canvas m_uiCanvas;
        private Transform m_home_Right;
        private Transform m_home_Left;
        private Transform m_home_top;
        private Transform confirmView;
        private Transform m_leftBottom;
        private Button confirmBtn;
        private Button cancelBtn;
        private Button m_knowledgeBtn;

        private Button m_stopDeviceBtn;
        private Button m_deviceBtn;
        private Button m_chatBtn;

        private Text m_deviceTimeText;
        private Text m_stopDeviceTimeText;

        // 任务
        private Transform m_taskRoot;
        private Transform m_taskNormal;
        private Transform m_taskAvailable;
        private Button m_taskNoteBtn;
        private Button m_taskListHideBtn;
        private Button m_taskGoBtn;
        private LocalizedText m_taskGoText;
        private Text m_taskDescText;
        private GameObject m_taskRwdImg;
        private Slider m_taskSlider;
        /// <summary>
        /// The list is created with the object, so it is empty rather than null from construction
        /// on. The same holds for every list field given an initializer below.
        /// </summary>
        private List<Transform> m_shellList = new List<Transform>();
        /// <summary>
        /// Task reward request state starts cleared, with no request flagged and a count of 0.
        /// </summary>
        private bool reqTaskRwd = false;
        private int taskRwdNum = 0;
        private InputController m_inputController;

        private Canvas m_etcRootCanvas;
        private ETCJoystick m_moveJoystick = null;
        private ETCButton m_moveBtn = null;
        private bool hasClick = false;
        private RectTransform m_moveBtnRt;
        private RectTransform m_moveDragAreaRt;
        private List<GameObject> m_mpStartGo = new List<GameObject>();
        private AudioSource m_audioSource;
        private DOTweenAnimation m_giftBtnTween;
        private bool m_bNeedGuide;
        /// <summary>
        /// These two guide flags start true while m_bNeedGuide starts false. Keep that mix in mind
        /// when changing the panel's initial guide state.
        /// </summary>
        private bool m_bFinishGuideFlow = true;
        private bool m_bContinueGuide = true;
        private float m_guideDelay = 0f;
        private float m_guideDuration = 0;

        /// <summary>
        /// Two fixed strings, each equal to its own field name without the m_ prefix. They are
        /// ordinary fields, not constants.
        /// </summary>
        private string m_recoverMpTween = "recoverMpTween";
        private string m_reduceMpTween = "reduceMpTween";

        private Button m_ActivityPackageBtn;

        private RectTransform m_uiRectTransform;

        /// <summary>
        /// Both vectors start at Vector3.zero, so any read before a real value is stored gives the
        /// origin.
        /// </summary>
        private Vector3 m_moveBtnClickOffset = Vector3.zero;
        private Vector3 m_moveBtnOriLocalPos = Vector3.zero;

        /// <summary>
        /// Holds 1.5, while dragging starts disallowed and the drag timer id starts at 0.
        /// </summary>
        private float m_canDragMoveBtnTime = 1.5f;
        private bool m_canDragMoveBtn = false;
        private uint m_dragMoveBtnTimerId = 0;

        private Image m_StopDeviceImg;
        private Image m_DeviceImg;
        private string m_StopIconName = "jiashi";
        private string m_DeviceIconName = "tingche";

        private GameObject m_TipsPanel;
        private Button m_TipCancelBtn;
        private Button m_TipConfirmBtn;
        private Button m_NewExclusiveBtn;
        private Button m_HideBtn;
        private Transform m_HideBtnImage;
        private bool isHide = false;
        private RectTransform m_HideImage;
        private Transform m_HideBtns;
        private bool playHide = false;

        //电视功能
        private List<GameObject> m_tvButtonSelectList = new List<GameObject>();
        private List<UnityEngine.Events.UnityAction> m_tvButtonActionList = new List<UnityEngine.Events.UnityAction>();
        private Vector2 m_tvInputVct;
        private List<GameObject> m_tvSwordSelectList = new List<GameObject>();
        private List<GameObject> m_tvConfirmSelectList = new List<GameObject>();
        private int m_iSelectConfirmIdx;
        private List<GameObject> m_tvTaskSelectList = new List<GameObject>();
        private int m_iSelectTaskIdx;
        //电视Up引导
        private GameObject m_goTvMoveTip;
        private GameObject m_goTvGuidePanel;
        private GameObject m_goTvGuideBgk;
        private GameObject m_goTvGuideBgkMid;
        private GameObject m_goTvGuideBgkDec;
        private GameObject m_goTvGuideBgr;
        private GameObject m_goTvGuideBgl;
        private LocalizedText m_tvGuideText;
        private Image m_imgGuideLeft;
        private Image m_imgGuideRight;
        private Image m_imgGuideUp;
        private Image m_imgGuideDown;
        /// <summary>
        /// Both TV guide timer ids start at 0, the same starting value as m_dragMoveBtnTimerId.
        /// </summary>
        private uint m_guideTimerId = 0;
        private uint m_loopTimerId = 0;
        private bool m_bIsControlUI = false;
        private bool m_bCanDealUpEvent = false;
        private bool bIsLongPress = false;


        private bool m_bRentVehicle;
        private bool m_bDriving;
        /// <summary>
        /// m_bInit is the only flag in this group that starts true. The others start false, and the
        /// indices and ids start at 0.
        /// </summary>
        private bool m_bInit = true;
        private bool m_bIsGuiding = false;
        private int m_iSelectUIidx = 0;
        private int m_iGuideTm = 0;
        private int m_guideId = 0;
        
        private float m_fQuitDelay;

        /// <summary>
        /// Assigns only members inherited from UIBase, so every instance carries its layer, show
        /// type, bundle and prefab names from construction. HideNeedDestory is set explicitly here
        /// rather than left to whatever UIBase starts it as.
        /// </summary>
        public OceanPanel()
        {
            LayerType = UILayerType.Normal;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_oceanpanel";
            AssetName = "OceanPanel.prefab";
            HideNeedDestory = false;
        }
    }
}
