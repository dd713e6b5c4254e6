using UnityEngine;
using UnityEngine.UI;
using Slider = UnityEngine.UI.Slider;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.Networking;
using UnityEngine.Video;
using ExcelParser;
using Core;
using Common;
using ResourceLoader;
using proxy;
using DG.Tweening;

namespace UI
{
    /// <summary>
    /// A UIBase panel whose state outlives a single show: m_bIsQuit decides whether Show rebuilds
    /// items and resets focus, and only Init and the back button leaving the panel set it to true.
    /// </summary>
    public class ClassPanel : UIBase
    {
        // 1:interesting 2:ocean001 3:ocean002 4:ocean003: 5:ocean004:  6:ocean005

        #region  Event
        public const string MsgOpenKnowledgePanel = "KnowledgeMainPanel.MsgOpenKnowledgePanel";
        public const string MsgPlayUnLockEffect = "KnowledgeMainPanel.MsgPlayUnLockEffect";
        public const string MsgOpenVideoPanel = "KnowledgeMainPanel.MsgOpenVideoPanel";
        #endregion
        #region enum

        public enum VideoType
        {
            Video001 = 0,
            Video002 = 1,
            Video003 = 2,
            Video004 = 3,
            Video005 = 4
        }

        /// <summary>
        /// Content is the item strip and Info is the detail panel of one knowledge entry;
        /// OnClickBackBtn and OnChangeTabs check it to decide whether the detail panel must be
        /// closed first.
        /// </summary>
        public enum PanelState
        {
            Content = 0,
            Info,
        }

        /// <summary>
        /// Narration states for the info panel. PlayTitleSound enters TitlePlay, OnUpdate moves to
        /// ContentPlay once the title clip's length has elapsed, and to Finish once the content
        /// clip's length has. The pause button maps each Play state to its Pause twin, and only the
        /// two Play states advance m_timer.
        /// </summary>
        public enum SoundState
        {
            None = 0,
            TitlePlay,
            TitlePause,
            ContentPlay,
            ContentPause,
            Finish
        }

        public enum ClassType
        {
            Video = 0,
            Knowledge = 1
        }
        #endregion

        #region UI

        public Transform m_contentPanel;
        public Transform m_infoPanel;
        public Transform m_titlePanel;
        public Transform v_contentPanel;
        public Transform v_titlePanel;
        public Button m_backBtn;
        public Transform m_infoMaskRoot;
        public GameObject m_infoEffectGo;
        public Text m_infoTitleText;
        public Text m_infoContentText;
        public ScrollRect m_titleScrollRect;
        public Button m_infoPlayBtn;
        public Button m_infoPauseBtn;
        public Button m_infoReplayBtn;
        public Button m_infoLanguageBtn;
        public Button m_collectBtn;
        public LocalizedText m_infoLanguageText;
        public Transform m_standEffect;
        public Transform m_speakEffect;
        public bool m_bInitData;
        /// <summary>
        /// Both flags are set by the async clip loads that read clip lengths. Until the flag for
        /// the current phase is true, OnUpdate does not advance that phase and the pause button
        /// ignores presses.
        /// </summary>
        public bool m_bInitTitleSuc;
        public bool m_bInitContentSuc;
        public SoundState m_soundState = SoundState.None;
        /// <summary>
        /// Seconds spent in the current Play phase. It is compared with m_titleClipLength or
        /// m_contentClipLength, and each of those holds the clip length plus 0.05 s.
        /// </summary>
        public float m_timer = 0;
        public float m_titleClipLength;
        public float m_contentClipLength;
        /// <summary>
        /// Scrolled container of the knowledge strip. The title buttons, _AdjustItemContentPos and
        /// OnDragCallback all set or read its localPosition.x, which ties scroll position to the
        /// selected tab.
        /// </summary>
        public Transform m_dataItemContent;
        public Transform m_dataItemMode;
        private Transform v_dataItemContent;
        private Transform v_dataItemMode;

        #endregion
        #region data
        public int m_curKnowledgeType = 0;//当前是什么科普
        public int v_curKnowledgeType = 0;//当前是什么科普
        public LanguageDefine m_curSoundLang;
        public ClassGridLayoutGroup m_infinity;
        public InfinityGridLayoutGroup v_infinity;
        /// <summary>
        /// Last tab picked by a title button: 1-based for knowledge (1 to 6) and 0-based for video
        /// (0 to 3), matching what OnChangeTabs and OnVideoChangeTabs expect.
        /// </summary>
        int m_selectType = 0;
        int v_selectType = 0;
        #endregion

        public PanelState m_curPanelState = PanelState.Content;

        public Button m_topBtn;
        public Button v_topBtn;
        public Button m_topBtnEn;
        public Button v_topBtnEn;
        public TitleBtnClass m_interestingTitle = new TitleBtnClass();
        public TitleBtnClass m_ocean001Title = new TitleBtnClass();
        public TitleBtnClass m_ocean002Title = new TitleBtnClass();
        public TitleBtnClass m_ocean003Title = new TitleBtnClass();
        public TitleBtnClass m_ocean004Title = new TitleBtnClass();
        public TitleBtnClass m_ocean005Title = new TitleBtnClass();
        /// <summary>
        /// Holds the same six tab objects in strip order, so OnChangeTabs can show the check mark
        /// at index type - 1 and hide the rest.
        /// </summary>
        public TitleBtnClass[] m_titleTabs = new TitleBtnClass[6];
        /// <summary>
        /// Row ID of the entry shown in the info panel. Replay, the language switch and content
        /// narration all look this ID up again in the CN or EN knowledge table.
        /// </summary>
        public int m_curKnowledgeId = 1;
        /// <summary>
        /// Row IDs in the sorted order of m_curShowBean or m_curShowBeanEn, whichever belongs to
        /// the current language. RefeshData reads the bean list and this list with the same index
        /// j, so the two must stay parallel.
        /// </summary>
        public List<int> m_curShowDataID = new List<int>();
        public List<int> v_curShowDataID = new List<int>();

        public TitleBtnClass v_ocean001Title = new TitleBtnClass();
        public TitleBtnClass v_ocean002Title = new TitleBtnClass();
        public TitleBtnClass v_ocean003Title = new TitleBtnClass();
        public TitleBtnClass v_ocean004Title = new TitleBtnClass();
        public TitleBtnClass v_ocean005Title = new TitleBtnClass();
        /// <summary>
        /// Five video tab objects, indexed 0-based by OnVideoChangeTabs when it moves the check
        /// mark.
        /// </summary>
        public TitleBtnClass[] v_titleTabs = new TitleBtnClass[5];

        private RawImage MovieRawIma;

        private RectTransform MovieRawImaRect;

        /// <summary>
        /// Size of the movie RawImage captured once in Init, before any scaling. FullScreen divides
        /// by its width to get ScaleRate, so it must stay the unscaled size.
        /// </summary>
        private Vector2 MovieSourceSize;

        private VideoPlayer VideoPlayer;

        private GameObject VideoPanel;

        private AudioSource AudioSource;

        private RectTransform m_MovieBgRect;

        private Button RePlayBtn;

        private Button MovieBtn;

        private GameObject m_LoadingEffect;

        private GameObject MovieMask;

        private GameObject m_TopicTitle;

        private Image m_TitleImg;

        private LocalizedText m_TitleText;

        private ScrollRect m_scrollRect;

        private ScrollRect v_scrollRect;

        private Transform MovieTools;

        private Button MovieBackBtn;

        /// <summary>
        /// Receives the playing video's length once OnUpdate can read it; OnEndDrag multiplies that
        /// length by the slider value to get the seek time.
        /// </summary>
        private VideoInfoItem.VideoInfoWarp VideoInfo = new VideoInfoItem.VideoInfoWarp();

        private Slider RateSlider;

        private EventTriggerListener DragLisener;

        private GameObject SliderHandleGo;

        private Text CurrentMinutesTex;

        private Text CurrentSecondsTex;

        private Text TotalMinutesTex;

        private Text TotalSecondsTex;

        private Button PlayBtn;

        private Button PauseBtn;

        /// <summary>
        /// Width of the slider fill rect, read in Init. SetSliderRate divides the dragged width by
        /// it to get a slider value between 0 and 1.
        /// </summary>
        private float FillWidth;

        private RectTransform FillRect;

        /// <summary>
        /// Coroutine that is restarted on the Main singleton after a failed URL request or a
        /// VideoPlayer error, and stopped when the movie is closed.
        /// </summary>
        private IEnumerator m_LoadVideoEnumerator;

        /// <summary>
        /// Scale factor from the last FullScreen call, which __ChangeMoveBgScale reuses for the
        /// background rect.
        /// </summary>
        private float ScaleRate;

        /// <summary>
        /// Set when playback comes within 0.5 s of the end, after a drag to 0.99 or more, or when
        /// the movie is closed. While it is set, the drag handlers return at once and
        /// SetCurrentTime pins the slider to 1.
        /// </summary>
        private bool VideoFinish;

        /// <summary>
        /// After a drag seek, m_onEndDrag goes false and OnUpdate skips its texture, slider and
        /// label refresh for ten playing updates, counted by filmIndex, so the dragged slider value
        /// is not overwritten at once.
        /// </summary>
        private bool m_onEndDrag = true;

        private int filmIndex = 0;

        /// <summary>
        /// Makes OnUpdate store the video length only the first time a positive length appears.
        /// </summary>
        private bool m_isSetVideoLength = false;

        /// <summary>
        /// Shared 0.5 s debounce. OnOpenKnowledgePanel and OnOpenVideoPanel ignore any request that
        /// arrives within duration seconds of the last accepted request of either kind.
        /// </summary>
        private readonly float duration = 0.5f;
        private float clickTime = 0;

        /// <summary>
        /// Hidden templates: m_videoItem is cloned for every video row, and m_knowItem for every
        /// knowledge row after the first of its type.
        /// </summary>
        private GameObject m_videoItem;

        private GameObject m_knowItem;

        /// <summary>
        /// Item transforms appended type by type, so the items of one tab sit next to each other.
        /// RefreshSelectList and the TV handler find a tab's items by summing the counts of earlier
        /// tabs.
        /// </summary>
        private List<Transform> m_itemList = new List<Transform>();

        private List<Transform> v_itemList = new List<Transform>();

        /// <summary>
        /// Item components kept in the same order as m_itemList and v_itemList. They are filled
        /// only while empty, so later RefeshData calls just refresh purchase, completion and
        /// download state.
        /// </summary>
        private List<KnowledgeInfoItem> m_knowledgeInfoList = new List<KnowledgeInfoItem>();

        private List<VideoInfoItem> m_videoInfoList = new List<VideoInfoItem>();

        private List<Knowledge_CNBean> m_curShowBean = new List<Knowledge_CNBean>();

        private List<Knowledge_ENBean> m_curShowBeanEn = new List<Knowledge_ENBean>();

        public List<TopicBean> v_curShowBean = new List<TopicBean>();

        /// <summary>
        /// Item count per knowledge type, keys 1 to 6, rebuilt by RefreshDataSort. The ++ on a key
        /// outside 1..6 throws, because only those keys are reset there.
        /// </summary>
        private Dictionary<int, int> m_klgItemsNumDic = new Dictionary<int, int>();

        /// <summary>
        /// Strip x offset where each knowledge tab's section starts, keyed by the 1-based tab. Show
        /// fills it, and _AdjustItemContentPos subtracts per-column steps from it.
        /// </summary>
        private Dictionary<int, float> m_klgMapStartXDic = new Dictionary<int, float>();

        /// <summary>
        /// Item count per video group, keys 1 to 4, incremented by TopicBean.AssetModule in
        /// RefreshDataSort.
        /// </summary>
        private Dictionary<int, int> m_videoItemsNumDic = new Dictionary<int, int>();

        private Dictionary<int, float> m_videoMapStartXDic = new Dictionary<int, float>();

        /// <summary>
        /// Widgets of the download progress overlay: root is the overlay, updateImg a fill image,
        /// updateText the percentage label, and mask a cover over the knowledge strip during a
        /// topics download.
        /// </summary>
        public class UIMapState
        {
            public GameObject root = null;
            public GameObject needDownState = null;
            public GameObject updateState = null;
            public GameObject mask = null;
            public Text updateText = null;
            public Image updateImg = null;
            public Button downBtn = null;

            public RectTransform rect;
        }
        public UIMapState m_mapStateObj = null;

        /// <summary>
        /// Guards set when a map or topics download starts and cleared in its finish callback.
        /// OnOpenKnowledgePanel will not start another download while either is set, and
        /// isDownloadKnowledge also decides whether OnKnowledgeTopClick shows the overlay.
        /// </summary>
        private bool isDownloadMap = false;
        private bool isDownloadKnowledge = false;
        /// <summary>
        /// Unknown while idle. While it names a map, UpdateMapsData starts nothing new, and
        /// ShowDownloadImg uses it to pick the strip region where the overlay appears.
        /// </summary>
        private ResourceLoader.MapType m_curDownLoadype = ResourceLoader.MapType.Unknown;//当前正在下载的类型

        /// <summary>
        /// Pairs a tab button with its check-mark child. OnChangeTabs and OnVideoChangeTabs show
        /// the check mark for the selected tab only.
        /// </summary>
        public class TitleBtnClass
        {
            public Button button;
            public Transform checkImg;
        }

        private LanguageDefine m_LanguageDefine;
        /// <summary>
        /// Only configuration is set here; widgets are looked up later in Init, once the prefab
        /// instance is passed in.
        /// </summary>
        public ClassPanel()
        {
            LayerType = UILayerType.Top;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_classpanel";
            AssetName = "ClassPanel.prefab";
            HideNeedDestory = false;
        }

        #region New TV Control
        /// <summary>
        /// Mode values read from the first element of the UI data in Show. Every branch tests
        /// against KnowledgeUIType, so any other value is handled as video.
        /// </summary>
        private const int KnowledgeUIType = 2;
        private const int VideoUIType = 9;

        /// <summary>
        /// Key codes that arrive with the TvInputKeyDown and TvInputKeyUp events; the values match
        /// the Android KeyEvent codes for D-pad centre, Enter, Back and the four directions.
        /// </summary>
        private const int TvKeyCenter = 23;
        private const int TvKeyEnter = 66;
        private const int TvKeyBack = 4;
        private const int TvKeyUp = 19;
        private const int TvKeyDown = 20;
        private const int TvKeyLeft = 21;
        private const int TvKeyRight = 22;

        /// <summary>
        /// Current mode, 2 for knowledge or 9 for video. It selects the item lists, count
        /// dictionaries and strip containers in every TV and refresh method.
        /// </summary>
        private int m_iUIType = KnowledgeUIType;
        /// <summary>
        /// Parallel lists built by RefreshTvSelectList: each tab's highlight object and the click
        /// handler that switches to that tab, both indexed by m_iSelectTabidx.
        /// </summary>
        private List<GameObject> m_tvTabSelectList = new List<GameObject>();
        private List<UnityEngine.Events.UnityAction> m_tvTabActionList = new List<UnityEngine.Events.UnityAction>();
        /// <summary>
        /// Highlight objects of the current tab's items only. RefreshSelectList rebuilds this list
        /// whenever the tab changes, so m_iSelectUIidx is always a slot inside one tab.
        /// </summary>
        private List<GameObject> m_tvButtonSelectList = new List<GameObject>();
        /// <summary>
        /// Info panel highlights in the order replay (0), play/pause (1) and language (2), which is
        /// the meaning of m_iSelectInfoidx.
        /// </summary>
        private List<GameObject> m_tvInfoSelectList = new List<GameObject>();
        /// <summary>
        /// True while TV focus is on the tab row, false while it is on the items.
        /// </summary>
        private bool m_bOprTop = true;
        /// <summary>
        /// 0-based tab under TV focus; adding 1 gives the key into the count and start-offset
        /// dictionaries.
        /// </summary>
        private int m_iSelectTabidx = 0;
        private int m_iSelectUIidx = 0;
        private int m_iSelectInfoidx = 0;
        /// <summary>
        /// A key-up is handled only after some key-down has been seen while this panel was on top.
        /// The back button clears it when leaving, so after reopening, a key-up needs its own
        /// key-down first.
        /// </summary>
        private bool m_bCanDealUpEvent = false;
        /// <summary>
        /// Set when TV Enter opens an entry from the strip. While it is true, Enter on the strip
        /// does nothing until back or a missing topics module clears it.
        /// </summary>
        private bool m_bIsPlaying;
        #endregion

        /// <summary>
        /// Looks up every widget by hierarchy path, wires the click and drag handlers and fills the
        /// tab arrays; a missing path throws here. It ends with m_bIsQuit true, so the first Show
        /// builds the items.
        /// </summary>
        public override void Init(GameObject go)
        {
            base.Init(go);

            DataStatisticsManager.SetPointData("EnterEncyclopedia", PointDataType.Guide, InterfaceType.PayInterface);
            DataStatisticsManager.SetPointData("sw_index2_enter_encyclopaedia_class_freq", PointDataType.PV, InterfaceType.ActiveInterFace);
            DataStatisticsManager.SetPointData("sw_index2_enter_encyclopaedia_class_nop", PointDataType.UV, InterfaceType.ActiveInterFace);
            m_contentPanel = Transform.Find("ContentPanel");
            m_scrollRect = m_contentPanel.GetComponent<ScrollRect>();
            m_infoPanel = Transform.Find("InfoPanel");
            m_titlePanel = Transform.Find("TitlePanel");
            m_backBtn = Transform.Find("BackBtn").GetComponent<Button>();
            m_interestingTitle.button = Transform.Find("TitlePanel/Viewport/Content/InterestingTitle").GetComponent<Button>();
            m_interestingTitle.checkImg = Transform.Find("TitlePanel/Viewport/Content/InterestingTitle/Check");
            m_ocean001Title.button = Transform.Find("TitlePanel/Viewport/Content/Ocean001Title").GetComponent<Button>();
            m_ocean001Title.checkImg = Transform.Find("TitlePanel/Viewport/Content/Ocean001Title/Check");
            m_ocean002Title.button = Transform.Find("TitlePanel/Viewport/Content/Ocean002Title").GetComponent<Button>();
            m_ocean002Title.checkImg = Transform.Find("TitlePanel/Viewport/Content/Ocean002Title/Check");
            m_ocean003Title.button = Transform.Find("TitlePanel/Viewport/Content/Ocean003Title").GetComponent<Button>();
            m_ocean003Title.checkImg = Transform.Find("TitlePanel/Viewport/Content/Ocean003Title/Check");
            m_ocean004Title.button = Transform.Find("TitlePanel/Viewport/Content/Ocean004Title").GetComponent<Button>();
            m_ocean004Title.checkImg = Transform.Find("TitlePanel/Viewport/Content/Ocean004Title/Check");
            m_ocean005Title.button = Transform.Find("TitlePanel/Viewport/Content/Ocean005Title").GetComponent<Button>();
            m_ocean005Title.checkImg = Transform.Find("TitlePanel/Viewport/Content/Ocean005Title/Check");

            v_contentPanel = Transform.Find("VideoPanel");
            v_scrollRect = v_contentPanel.GetComponent<ScrollRect>();
            v_titlePanel = Transform.Find("VideoTitle");
            v_ocean001Title.button = Transform.Find("VideoTitle/Viewport/Content/Ocean001Title").GetComponent<Button>();
            v_ocean001Title.checkImg = Transform.Find("VideoTitle/Viewport/Content/Ocean001Title/Check");
            v_ocean002Title.button = Transform.Find("VideoTitle/Viewport/Content/Ocean002Title").GetComponent<Button>();
            v_ocean002Title.checkImg = Transform.Find("VideoTitle/Viewport/Content/Ocean002Title/Check");
            v_ocean003Title.button= Transform.Find("VideoTitle/Viewport/Content/Ocean003Title").GetComponent<Button>();
            v_ocean003Title.checkImg = Transform.Find("VideoTitle/Viewport/Content/Ocean003Title/Check");
            v_ocean004Title.button= Transform.Find("VideoTitle/Viewport/Content/Ocean004Title").GetComponent<Button>();
            v_ocean004Title.checkImg= Transform.Find("VideoTitle/Viewport/Content/Ocean004Title/Check");
            v_ocean005Title.button= Transform.Find("VideoTitle/Viewport/Content/Ocean005Title").GetComponent<Button>();
            v_ocean005Title.checkImg = Transform.Find("VideoTitle/Viewport/Content/Ocean005Title/Check");

            m_infoMaskRoot = Transform.Find("InfoPanel/panel/Mask");
            m_infoTitleText = Transform.Find("InfoPanel/panel/TitleText").GetComponent<Text>();
            m_infoContentText = Transform.Find("InfoPanel/panel/ContentText").GetComponent<Text>();
            m_titleScrollRect = Transform.Find("TitlePanel").GetComponent<ScrollRect>();
            m_infoPlayBtn = Transform.Find("InfoPanel/panel/PlayBtn").GetComponent<Button>();
            m_infoPauseBtn = Transform.Find("InfoPanel/panel/PauseBtn").GetComponent<Button>();
            m_infoReplayBtn = Transform.Find("InfoPanel/panel/ReplayBtn").GetComponent<Button>();
            m_infoLanguageBtn = Transform.Find("InfoPanel/panel/LanguageBtn").GetComponent<Button>();
            m_collectBtn = Transform.Find("InfoPanel/panel/CollectBtn").GetComponent<Button>();
            m_infoLanguageText = Transform.Find("InfoPanel/panel/LanguageBtn/Text").GetComponent<LocalizedText>();
            m_dataItemContent = Transform.Find("ContentPanel/Viewport/Content");
            m_dataItemMode = Transform.Find("ContentPanel/Viewport/Content/Item1");
            v_dataItemContent = Transform.Find("VideoPanel/Viewport/Content");
            v_dataItemMode = Transform.Find("VideoPanel/Viewport/Content/Item");

            m_standEffect = Transform.Find("InfoPanel/panel/EffectStand");
            m_speakEffect = Transform.Find("InfoPanel/panel/EffectSpeak");
            // The order of these three adds defines the meaning of m_iSelectInfoidx: 0 replay, 1
            // play/pause, 2 language.
            m_tvInfoSelectList.Add(Transform.Find ("InfoPanel/panel/ReplayBtn/Select").gameObject);
            m_tvInfoSelectList.Add(Transform.Find("InfoPanel/panel/Select").gameObject);
            m_tvInfoSelectList.Add(Transform.Find("InfoPanel/panel/LanguageBtn/Select").gameObject);

            m_topBtn = Transform.Find("BtnCn/di/knowledgeBtn").GetComponent<Button>();
            v_topBtn = Transform.Find("BtnCn/di/videoBtn").GetComponent<Button>();
            m_topBtnEn = Transform.Find("BtnEn/di/knowledgeBtn").GetComponent<Button>();
            v_topBtnEn = Transform.Find("BtnEn/di/videoBtn").GetComponent<Button>();

            MovieRawImaRect = ExtenComponent.FindComponent<RectTransform>(Transform, "MovieTexture");
            MovieSourceSize = MovieRawImaRect.sizeDelta;
            MovieRawIma = ExtenComponent.FindComponent<RawImage>(Transform, "MovieTexture");
            AudioSource = ExtenComponent.FindComponent<AudioSource>(Transform, "VideoPlayer");
            VideoPlayer = Transform.Find("VideoPlayPanel/VideoPlayer").GetComponent<VideoPlayer>();
            VideoPanel = Transform.Find("VideoPlayPanel").gameObject;
            RePlayBtn = ExtenComponent.FindComponent<Button>(Transform, "RePlayBtn");
            MovieBtn = ExtenComponent.FindComponent<Button>(Transform, "MovieBtn");
            m_LoadingEffect = Transform.Find("VideoPlayPanel/MovieTexture/LoadingEffect").gameObject;
            MovieMask = ExtenComponent.FindGo(Transform, "MovieMask");
            m_TopicTitle = Transform.Find("TopicTitle").gameObject;
            m_TitleImg = m_TopicTitle.transform.Find("TopicBg").GetComponent<Image>();
            m_TitleText = m_TopicTitle.transform.Find("TitleText").GetComponent<LocalizedText>();
            MovieTools = Transform.Find("VideoPlayPanel/MovieTools");
            MovieBackBtn = MovieTools.Find("Back").GetComponent<Button>();
            RateSlider = ExtenComponent.FindComponent<Slider>(Transform, "RateSlider");
            SliderHandleGo = ExtenComponent.FindGo(Transform, "Handle");
            GameObject currentGo = ExtenComponent.FindGo(Transform, "CurrentTimePanel");
            CurrentMinutesTex = ExtenComponent.FindComponent<Text>(currentGo, "MinutesTex");
            CurrentSecondsTex = ExtenComponent.FindComponent<Text>(currentGo, "SecondsTex");
            GameObject TotalGo = ExtenComponent.FindGo(Transform, "TotalTimePanel");
            TotalMinutesTex = ExtenComponent.FindComponent<Text>(TotalGo, "MinutesTex");
            TotalSecondsTex = ExtenComponent.FindComponent<Text>(TotalGo, "SecondsTex");
            FillRect = ExtenComponent.FindComponent<RectTransform>(Transform, "Fill");
            FillWidth = FillRect.rect.width;
            PlayBtn = ExtenComponent.FindComponent<Button>(Transform, "VideoPlayBtn");
            PauseBtn = ExtenComponent.FindComponent<Button>(Transform, "VideoPauseBtn");

            m_videoItem = Transform.Find("videoItem").gameObject;
            m_knowItem = Transform.Find("knowItem").gameObject;

            m_mapStateObj = new UIMapState();
            m_mapStateObj.root = Transform.Find("MapState").gameObject;
            m_mapStateObj.rect = Transform.Find("MapState").GetComponent<RectTransform>();
            m_mapStateObj.updateState = Transform.Find("MapState/UpdateState").gameObject;
            m_mapStateObj.mask = Transform.Find("ContentPanel/mask").gameObject;
            m_mapStateObj.updateText = Transform.Find("MapState/UpdateState/Text").GetComponent<Text>();
            m_mapStateObj.updateImg = Transform.Find("MapState/UpdateState/Slider").GetComponent<Image>();
            // Dragging the slider handle pauses, scrubs and seeks the video through OnBeginDrag,
            // OnDrag and OnEndDrag.
            DragLisener = EventTriggerListener.Get(SliderHandleGo);
            DragLisener.onBeginDrag += OnBeginDrag;
            DragLisener.onDrag += OnDrag;
            DragLisener.onEndDrag += OnEndDrag;
            // Starting the debounce clock here means an open request that comes within 0.5 s of
            // Init is ignored.
            clickTime = Time.time;

            // Array order must match the strip and the TV tab lists: index 0 is the first tab on
            // screen.
            m_titleTabs[0] = m_interestingTitle;
            m_titleTabs[1] = m_ocean001Title;
            m_titleTabs[2] = m_ocean002Title;
            m_titleTabs[3] = m_ocean003Title;
            m_titleTabs[4] = m_ocean004Title;
            m_titleTabs[5] = m_ocean005Title;

            v_titleTabs[0] = v_ocean001Title;
            v_titleTabs[1] = v_ocean002Title;
            v_titleTabs[2] = v_ocean003Title;
            v_titleTabs[3] = v_ocean004Title;
            v_titleTabs[4] = v_ocean005Title;

            m_interestingTitle.button.onClick.AddListener(OnClickInterestingTitle);
            m_ocean001Title.button.onClick.AddListener(OnClickOcean001);
            m_ocean002Title.button.onClick.AddListener(OnClickOcean002);
            m_ocean003Title.button.onClick.AddListener(OnClickOcean003);
            m_ocean004Title.button.onClick.AddListener(OnClickOcean004);
            m_ocean005Title.button.onClick.AddListener(OnClickOcean005);
            v_ocean001Title.button.onClick.AddListener(OnClickVideo001);
            v_ocean002Title.button.onClick.AddListener(OnClickVideo002);
            v_ocean003Title.button.onClick.AddListener(OnClickVideo003);
            v_ocean004Title.button.onClick.AddListener(OnClickVideo004);
            v_ocean005Title.button.onClick.AddListener(OnClickVideo005);
            m_backBtn.onClick.AddListener(OnClickBackBtn);
            m_infoPlayBtn.onClick.AddListener(OnClickInfoPlayBtn);
            m_infoPauseBtn.onClick.AddListener(OnClickInfoPauseBtn);
            m_infoReplayBtn.onClick.AddListener(OnClickInfoReplayBtn);
            m_infoLanguageBtn.onClick.AddListener(OnClickInfoLanguageBtn);
            m_collectBtn.onClick.AddListener(OnClickCollectBtn);
            m_topBtn.onClick.AddListener(OnKnowledgeTopClick);
            m_topBtnEn.onClick.AddListener(OnKnowledgeTopClick);
            v_topBtn.onClick.AddListener(OnVideoTopClick);
            v_topBtnEn.onClick.AddListener(OnVideoTopClick);
            RePlayBtn.onClick.AddListener(RePlayBtnClick);
            MovieBackBtn.onClick.AddListener(MovieBtnClick);
            MovieBtn.onClick.AddListener(MovieBgClick);
            // Lambdas drop the click arguments; the play and pause buttons of the movie tools call
            // the same methods the drag handlers use.
            PlayBtn.onClick.AddListener(() => { PlayVideo(); });
            PauseBtn.onClick.AddListener(() => { PauseVideo(); });


            // Marks the panel as fresh, so the coming Show runs RefeshData and resets focus.
            m_bIsQuit = true;
        }

        /// <summary>
        /// Switches to the video strip and hides the knowledge strip, the info panel and the
        /// download overlay, then plays UI voice row 460019 from the common voice table.
        /// </summary>
        private void OnVideoTopClick()
        {
            v_contentPanel.gameObject.SetActive(true);
            v_titlePanel.gameObject.SetActive(true);
            m_contentPanel.gameObject.SetActive(false);
            m_titlePanel.gameObject.SetActive(false);
            m_infoPanel.gameObject.SetActive(false);
            m_mapStateObj.root.SetActive(false);
            CommonVoice_zh_CNBean bean = CommonVoice_zh_CNMgr.instance.GetDataById(460019);
            EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", Utils.GetAssetName(bean.Voice, AssetSuffixEnum.ogg), bean.AbName);
        }

        /// <summary>
        /// Mirror of OnVideoTopClick with voice row 460020. The overlay stays visible only while a
        /// topics download runs, so switching back during a download shows it again.
        /// </summary>
        private void OnKnowledgeTopClick()
        {
            v_contentPanel.gameObject.SetActive(false);
            v_titlePanel.gameObject.SetActive(false);
            m_contentPanel.gameObject.SetActive(true);
            m_titlePanel.gameObject.SetActive(true);
            m_infoPanel.gameObject.SetActive(false);
            m_mapStateObj.root.SetActive(isDownloadKnowledge);
            CommonVoice_zh_CNBean bean = CommonVoice_zh_CNMgr.instance.GetDataById(460020);
            EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", Utils.GetAssetName(bean.Voice, AssetSuffixEnum.ogg), bean.AbName);
        }

        /// <summary>
        /// Each show resets the panel state to Content, reads the language and the start-offset
        /// tables, and takes the mode from the UI data. Items and focus are rebuilt only when
        /// m_bIsQuit is set; other shows leave items, tab and focus as they were.
        /// </summary>
        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            m_curPanelState = PanelState.Content;
            m_LanguageDefine = TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage();
            // Only a non-CN language changes the button sets, showing BtnEn in place of BtnCn.
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage()!= LanguageDefine.CN)
            {
                Transform.Find("BtnEn").gameObject.SetActive(true);
                Transform.Find("BtnCn").gameObject.SetActive(false);
            }

            // Start x of each tab's section, keyed 1-based: six knowledge tabs and four video
            // tabs. _AdjustItemContentPos steps back from these per column.
            m_klgMapStartXDic[1] = 0;
            m_klgMapStartXDic[2] = -6897;
            m_klgMapStartXDic[3] = -9536;
            m_klgMapStartXDic[4] = -12193;
            m_klgMapStartXDic[5] = -15434;
            m_klgMapStartXDic[6] = -17487;

            m_videoMapStartXDic[1] = 0;
            m_videoMapStartXDic[2] = -4139;
            m_videoMapStartXDic[3] = -8962;
            m_videoMapStartXDic[4] = -13103;
            // data.data[0] is unboxed with an int cast, so it must hold a boxed int. When
            // data.data is null, the previous mode is kept.
            if (data.data != null)
            {
                m_iUIType = (int)data.data[0];
            }
            // Scrolls the knowledge title bar back to its start on every show.
            m_titleScrollRect.normalizedPosition = Vector2.zero;
            if (m_bIsQuit)
            {
                // 初始化选择效果
                RefeshData();
                // After RefeshData, focus is moved onto the first item of the first tab rather
                // than the tab row: tab highlights off, item list of tab 1, slot 0 highlighted.
                m_bOprTop = false;
                m_iSelectTabidx = 0;
                _SetTabSelect(-1);
                m_iSelectUIidx = 0;
                RefreshSelectList(1);
                _SetButtonSelect(0);

                // 复原海星条的位置
                v_dataItemContent.localPosition = new Vector2(0f,-64f);
            }
            // Cleared so that later shows, until the next back, skip the rebuild.
            m_bIsQuit = false;
        }

        public override void Destroy()
        {
           
           base.Destroy();
        }

        /// <summary>
        /// Listeners added here must match RemoveNotify one for one, with the same generic argument
        /// types, so that removal finds them.
        /// </summary>
        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener<int>(MsgOpenKnowledgePanel, OnOpenKnowledgePanel);
            EventDispatcher.AddEventListener<VideoInfoItem.VideoInfoWarp>(MsgOpenVideoPanel, OnOpenVideoPanel);
            EventDispatcher.AddEventListener("PurchaseCompelete", OnPurchaseCompelete);
            EventDispatcher.AddEventListener<int>("TvInputKeyDown", TvInputKeyDown);
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<int>(MsgOpenKnowledgePanel, OnOpenKnowledgePanel);
            EventDispatcher.RemoveEventListener<VideoInfoItem.VideoInfoWarp>(MsgOpenVideoPanel, OnOpenVideoPanel);
            EventDispatcher.RemoveEventListener("PurchaseCompelete", OnPurchaseCompelete);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyDown", TvInputKeyDown);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        /// <summary>
        /// Starts true and is set true again by the back button; Show rebuilds only while it is
        /// true, and OnVideoChangeTabs stays silent while it is true.
        /// </summary>
        private bool m_bIsQuit = true;
        /// <summary>
        /// Only arms key-up handling for this panel; all navigation happens on key-up.
        /// </summary>
        private void TvInputKeyDown(int keyCode)
        {
            if(TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.ClassPanel)
            {
                return;
            }
            m_bCanDealUpEvent = true;
        }

        /// <summary>
        /// Central TV remote dispatcher. For knowledge, navigation treats slot 0 as a tall single
        /// cell followed by two-cell columns (1,2), (3,4)… with odd slots on top. For video it uses
        /// columns (0,1), (2,3)… with even slots on top. Left and right move a column (±2), up and
        /// down move within a column, and stepping past either end of a tab switches to the
        /// neighbouring tab, keeping the row where possible.
        /// </summary>
        private void TvInputKeyUp(int keyCode)
        {
            if(TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.ClassPanel)
            {
                return;
            }
            if(m_bCanDealUpEvent == false)
            {
                return;
            }
            if (keyCode == TvKeyCenter || keyCode == TvKeyEnter)
            {
                // Enter does nothing while the download overlay is visible; the direction keys
                // below check the same.
                if(m_mapStateObj.root.activeSelf)
                {
                    return;
                }
                if (m_iUIType == KnowledgeUIType)
                {
                    // With an entry open, Enter acts on the focused info control instead of the
                    // strip; on play/pause it presses whichever of the two buttons is visible.
                    if (m_infoPanel.gameObject.activeSelf)
                    {
                        if (m_iSelectInfoidx == 0)
                        {
                            OnClickInfoReplayBtn();
                        }
                        else if (m_iSelectInfoidx == 1)
                        {
                            if (m_infoPlayBtn.gameObject.activeSelf)
                            {
                                OnClickInfoPlayBtn();
                            }
                            else if (m_infoPauseBtn.gameObject.activeSelf)
                            {
                                OnClickInfoPauseBtn();
                            }
                        }
                        else
                        {
                            OnClickInfoLanguageBtn();
                        }
                    }
                    else if(m_bIsPlaying)
                    {
                        // Enter on the strip is locked while m_bIsPlaying is set.
                        return;
                    }
                    else if (m_contentPanel.gameObject.activeSelf)
                    {
                        // The index into m_knowledgeInfoList is the sum of item counts of earlier
                        // tabs plus the slot. For example, counts 4 and 7 for tabs 1 and 2, with
                        // tab index 2 and slot 3, give 4 + 7 + 3 = 14.
                        int idx = 0;
                        for (int i = 1; i < m_iSelectTabidx+1; i++)
                        {
                            idx += m_klgItemsNumDic[i];
                        }
                        idx += m_iSelectUIidx;
                        // m_bIsPlaying takes the item's IfKlgInfoItemUnLock result before the item
                        // is clicked. Focus in the info panel then starts on play/pause.
                        m_bIsPlaying =  m_knowledgeInfoList[idx].IfKlgInfoItemUnLock();
                        m_knowledgeInfoList[idx].OnClickItemButton();
                        m_iSelectInfoidx = 1;
                        _SetInfoSelect(m_iSelectInfoidx);
                    }
                }
                else
                {
                    if (v_contentPanel.gameObject.activeSelf)
                    {
                        // Same offset sum for video, using m_videoItemsNumDic and m_videoInfoList.
                        int idx = 0;
                        for (int i = 1; i < m_iSelectTabidx+1; i++)
                        {
                            idx += m_videoItemsNumDic[i];
                        }
                        idx += m_iSelectUIidx;
                        m_videoInfoList[idx].OnClickItemButton();
                    }
                }
            }
            else if (keyCode == TvKeyBack)
            {
                // Back behaves exactly like the on-screen back button, including the two-level
                // return.
                OnClickBackBtn();
            }
            else if(keyCode == TvKeyLeft)
            {
                if(m_mapStateObj.root.activeSelf)
                {
                    return;
                }
                // In the info panel, left moves between the three controls and stops at replay.
                if (m_infoPanel.gameObject.activeSelf)
                {
                    if (m_iSelectInfoidx > 0)
                    {
                        m_iSelectInfoidx -= 1;
                    }
                    _SetInfoSelect(m_iSelectInfoidx);
                }
                else if (m_bOprTop)
                {
                    // On the tab row, left switches the tab at once: it runs the tab's handler,
                    // which also scrolls the strip, then rebuilds the item list and clears item
                    // highlights. Slot 0 is kept for when focus goes down.
                    if (m_iSelectTabidx > 0)
                    {
                        m_iSelectTabidx -= 1;
                        _SetTabSelect(m_iSelectTabidx);
                        m_tvTabActionList[m_iSelectTabidx]();
                        RefreshSelectList(m_iSelectTabidx+1);
                        m_iSelectUIidx = 0;
                        _SetButtonSelect(-1);
                    }
                }
                else
                {
                    if (m_iUIType == KnowledgeUIType)
                    {
                        // Moving left from slot 1 or 2 clamps to slot 0; from 3 it goes to 1 and
                        // from 4 to 2.
                        if(m_contentPanel.gameObject.activeSelf && m_iSelectUIidx >= 1)
                        {
                            m_iSelectUIidx -= 2;
                            if(m_iSelectUIidx < 0)
                            {
                                m_iSelectUIidx = 0;
                            }
                            _SetButtonSelect(m_iSelectUIidx);
                            _AdjustItemContentPos();
                        }
                        else if (m_iSelectTabidx > 0)
                        {
                            // Past the first column, focus moves to the previous tab. The tab
                            // handler resets the slot, which is then set to the top cell of that
                            // tab's last column.
                            m_iSelectTabidx -= 1;
                            _SetButtonSelect(-1);
                            m_tvTabActionList[m_iSelectTabidx]();
                            if (m_contentPanel.gameObject.activeSelf)
                            {
                                // Count 5 gives slots 0,(1,2),(3,4), so the top of the last column
                                // is 3 = count - 2; count 4 gives 0,(1,2),(3), so it is 3 = count
                                // - 1.
                                m_iSelectUIidx = (m_tvButtonSelectList.Count % 2 == 0) ? (m_tvButtonSelectList.Count - 1) : (m_tvButtonSelectList.Count - 2);
                            }
                            _SetButtonSelect(m_iSelectUIidx);
                            _AdjustItemContentPos();
                        }
                    }
                    else
                    {
                        
                        // Video slots 0 and 1 form the first column, so only slots above 1 step
                        // back a column.
                        if (v_contentPanel.gameObject.activeSelf && m_iSelectUIidx >1)
                        {
                            m_iSelectUIidx -= 2;
                            if (m_iSelectUIidx < 0)
                            {
                                m_iSelectUIidx = 0;
                            }
                            _SetButtonSelect(m_iSelectUIidx);
                            _AdjustItemContentPos();
                        }
                        else if (m_iSelectTabidx > 0)
                        {
                            m_iSelectTabidx -= 1;
                            _SetButtonSelect(-1);
                            // The row is saved before the tab handler resets m_iSelectUIidx; here
                            // it can only be 0 (top) or 1 (bottom).
                            int beforeUISelect = m_iSelectUIidx;
                            m_tvTabActionList[m_iSelectTabidx]();
                            if (v_contentPanel.gameObject.activeSelf)
                            {
                                // The top row lands on the last column's top cell and the bottom
                                // row on the last bottom cell. Count 6 gives 4 or 5; count 5 gives
                                // 4 or 3, because the last column then holds only slot 4.
                                if(beforeUISelect == 0)
                                {
                                    m_iSelectUIidx = (m_tvButtonSelectList.Count % 2 == 0) ? (m_tvButtonSelectList.Count - 2) : (m_tvButtonSelectList.Count - 1);
                                }
                                else
                                {
                                    m_iSelectUIidx = (m_tvButtonSelectList.Count % 2 == 0) ? (m_tvButtonSelectList.Count - 1) : (m_tvButtonSelectList.Count - 2);
                                }
                            }
                            _SetButtonSelect(m_iSelectUIidx);
                            _AdjustItemContentPos();
                        }
                    }
                }
            }
            else if(keyCode == TvKeyRight)
            {
                if(m_mapStateObj.root.activeSelf)
                {
                    return;
                }
                if (m_infoPanel.gameObject.activeSelf)
                {
                    // In the info panel, right stops at the language control (index 2).
                    if (m_iSelectInfoidx < m_tvInfoSelectList.Count - 1)
                    {
                        m_iSelectInfoidx += 1;
                    }
                    _SetInfoSelect(m_iSelectInfoidx);
                }
                else if (m_bOprTop)
                {
                    // Same immediate tab switch as left on the tab row, limited to the last tab in
                    // m_tvTabSelectList.
                    if (m_iSelectTabidx < m_tvTabSelectList.Count-1)
                    {
                        m_iSelectTabidx += 1;
                        _SetTabSelect(m_iSelectTabidx);
                        m_tvTabActionList[m_iSelectTabidx]();
                        RefreshSelectList(m_iSelectTabidx+1);
                        m_iSelectUIidx = 0;
                        _SetButtonSelect(-1);
                    }
                }
                else
                {
                    if (m_iUIType == KnowledgeUIType)
                    {
                        // Right moves a column while a slot exists two ahead; from slot 0 it goes
                        // to 1, the top of the first pair. With count 5, slot 1 goes to 3, slot 2
                        // goes to 4, and slots 3 and 4 pass to the next tab.
                        if (m_iSelectUIidx < m_tvButtonSelectList.Count - 2)
                        {
                            if(m_iSelectUIidx == 0 && m_contentPanel.gameObject.activeSelf)
                            {
                                m_iSelectUIidx = 1;
                            }
                            else
                            {
                                m_iSelectUIidx += 2;
                            }
                            _SetButtonSelect(m_iSelectUIidx);
                            _AdjustItemContentPos();
                        }
                        else if (m_iSelectTabidx < m_tvTabSelectList.Count - 1)
                        {
                            // Crossing into the next tab always lands on slot 0. The strip is not
                            // re-aimed here because the tab handler has already moved it to the
                            // tab's start.
                            m_iSelectTabidx += 1;
                            m_iSelectUIidx = 0;
                            _SetButtonSelect(-1);
                            m_tvTabActionList[m_iSelectTabidx]();
                            _SetButtonSelect(m_iSelectUIidx);
                        }
                    }
                    else
                    {
                        if (m_iSelectUIidx < m_tvButtonSelectList.Count - 2)
                        {
                            m_iSelectUIidx += 2;
                            _SetButtonSelect(m_iSelectUIidx);
                            _AdjustItemContentPos();
                        }
                        else if (m_iSelectTabidx < m_tvTabSelectList.Count - 1)
                        {
                            m_iSelectTabidx += 1;
                            // beforeUIIsOne is true when focus was in the bottom row of the last
                            // column that has a bottom cell: slot count - 1 for an even count,
                            // count - 2 for an odd count. The next tab then starts at slot 1,
                            // keeping the bottom row.
                            bool beforeUIIsOne = (m_tvButtonSelectList.Count % 2 == 0 && m_iSelectUIidx == m_tvButtonSelectList.Count - 1) || (m_tvButtonSelectList.Count % 2 == 1 && m_iSelectUIidx == m_tvButtonSelectList.Count - 2);
                            m_iSelectUIidx = 0;
                            _SetButtonSelect(-1);
                            m_tvTabActionList[m_iSelectTabidx]();
                            if (v_contentPanel.gameObject.activeSelf && beforeUIIsOne == true)
                            {
                                m_iSelectUIidx = 1;
                            }
                            _SetButtonSelect(m_iSelectUIidx);
                        }
                    }
                }
            }
            else if(keyCode == TvKeyUp)
            {
                if(m_mapStateObj.root.activeSelf)
                {
                    return;
                }
                // Up does nothing on the tab row. Both view checks run in turn, but only the
                // active view's branch changes state.
                if(!m_bOprTop)
                {
                    if (v_contentPanel.gameObject.activeSelf)
                    {
                        // Odd video slots are bottom cells and move to the cell above; even slots
                        // leave the strip for the tab row.
                        if (m_iSelectUIidx % 2 == 1)
                        {
                            m_iSelectUIidx -= 1;
                            _SetButtonSelect(m_iSelectUIidx);
                        }
                        else
                        {
                            m_bOprTop = true;
                            _SetTabSelect(m_iSelectTabidx);
                            _SetButtonSelect(-1);
                        }
                    }


                    if (m_contentPanel.gameObject.activeSelf)
                    {
                        // Even knowledge slots above 0 are bottom cells and move up one. Slot 0
                        // and odd slots go to the tab row, which keeps m_iSelectTabidx.
                        if (m_iSelectUIidx > 0 && (m_iSelectUIidx % 2) == 0)
                        {
                            m_iSelectUIidx -= 1;
                            _SetButtonSelect(m_iSelectUIidx);
                        }
                        else
                        {
                            m_bOprTop = true;
                            _SetTabSelect(m_iSelectTabidx);
                            _SetButtonSelect(-1);
                        }
                    }
                }
            }
            else if(keyCode == TvKeyDown)
            {
                if(m_mapStateObj.root.activeSelf)
                {
                    return;
                }
                if (m_bOprTop)
                {
                    // Leaves the tab row and highlights the remembered slot again.
                    m_bOprTop = false;
                    _SetTabSelect(-1);
                    _SetButtonSelect(m_iSelectUIidx);
                }
                else
                {
                    // Video down steps to the next slot, stopping at the last one.
                    if (v_contentPanel.gameObject.activeSelf && m_iSelectUIidx < m_tvButtonSelectList.Count - 1)
                    {
                        m_iSelectUIidx += 1;
                    }

                    if (m_contentPanel.gameObject.activeSelf)
                    {
                        // Knowledge down moves from a top (odd) cell to the bottom cell of its
                        // pair, if that cell exists.
                        if (m_iSelectUIidx % 2 == 1 && m_iSelectUIidx < m_tvButtonSelectList.Count - 1)
                        {
                            m_iSelectUIidx += 1;
                        }
                    }
                    _SetButtonSelect(m_iSelectUIidx);
                }
            }
        }

        /// <summary>
        /// Scrolls the strip so the focused cell is in view. Knowledge slots 0 to 2 show the tab's
        /// start; later slots shift 610 per column. Video slots use column slot / 2, leave the
        /// first two columns at the start and shift 650 per further column. The last tab of each
        /// mode pins its final column to a fixed x.
        /// </summary>
        private void _AdjustItemContentPos()
        {
            if(m_iUIType == KnowledgeUIType)
            {
                float startPos = m_klgMapStartXDic[m_iSelectTabidx+1];
                if(m_iSelectUIidx <= 2)
                {
                    m_dataItemContent.localPosition = new Vector2(startPos, 0f);
                }
                else
                {
                    // For example, slot 5 gives column (5 + 1) / 2 - 1 = 2, so a tab starting at
                    // -6897 scrolls to -6897 - 1220 = -8117. Slot 4 uses integer division and
                    // gives column 1.
                    int idx = (m_iSelectUIidx + 1) / 2 - 1;
                    if(m_iSelectTabidx == 5 && m_iSelectUIidx >= m_tvButtonSelectList.Count - 2)
                    {
                        m_dataItemContent.localPosition = new Vector2(-17615, 0f);
                    }
                    else
                    {
                        m_dataItemContent.localPosition = new Vector2(startPos - 610 * idx, 0f);
                    }
                }
            }
            else
            {
                // For example, slot 6 gives column 3, so the strip moves to start - 650 * 2 =
                // start - 1300.
                int idx = m_iSelectUIidx / 2;
                float startPos = m_videoMapStartXDic[m_iSelectTabidx+1];
                if(idx <= 1)
                {
                    v_dataItemContent.localPosition = new Vector2(startPos, -64f);
                }
                else
                {
                    if (m_iSelectTabidx == 3 && m_iSelectUIidx >= m_tvButtonSelectList.Count -2)
                    {
                        v_dataItemContent.localPosition = new Vector2(-15350f, -64f);
                    }
                    else
                    {
                        v_dataItemContent.localPosition = new Vector2(startPos - 650 * (idx - 1), -64f);
                    }
                }
            }
        }

        /// <summary>
        /// Runs three independent jobs each update: the narration phase timer, the video player UI
        /// refresh and the throttled download progress display. The early return after a seek,
        /// inside the video block, also skips the download refresh for those updates.
        /// </summary>
        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);
            // The timer advances only in a Play state and only once that phase's clip length is
            // known, so a pause freezes it where it is.
            if (m_soundState == SoundState.TitlePlay)
            {
                if (m_bInitTitleSuc == false)
                {
                    return;
                }
                m_timer += deltaTime;
                // Title finished: the timer resets and the content clip starts. For example, a 3.2
                // s title clip gives m_titleClipLength 3.25, so the switch happens on the first
                // update at or after 3.25 s.
                if (m_timer >= m_titleClipLength)
                {
                    m_timer = 0.0f;
                    m_titleClipLength = 0.0f;
                    m_soundState = SoundState.ContentPlay;
                    PlayContentSound();
                }
            }
            else if (m_soundState == SoundState.ContentPlay)
            {
                if (m_bInitContentSuc == false)
                {
                    return;
                }
                m_timer += deltaTime;
                if (m_timer >= m_contentClipLength)
                {
                    // Content finished: the state becomes Finish first, so OnClickInfoPauseBtn
                    // only swaps to the play icon and the stand effect, though it still plays the
                    // click sound.
                    m_timer = 0.0f;
                    m_soundState = SoundState.Finish;
                    OnClickInfoPauseBtn();
                }
            }

            if (VideoPlayer.isPlaying)
            {
                // Treats anything within 0.5 s of the end as finished: pauses once and leaves
                // replay as the only visible control.
                double m_dist = VideoPlayer.time - VideoPlayer.length;
                if (Mathf.Abs((float)m_dist) < 0.5f && VideoFinish == false)
                {
                    VideoFinish = true;
                    VideoPlayer.Pause();
                    RePlayBtn.gameObject.SetActive(true);
                    PlayBtn.gameObject.SetActive(false);
                    PauseBtn.gameObject.SetActive(false);
                }
                // Length is positive only after the player has prepared. The first positive value
                // is stored for seeking and hides the loading effect.
                if (m_isSetVideoLength == false && VideoPlayer.length > 0)
                {
                    m_isSetVideoLength = true;
                    VideoInfo.VideoLenght = VideoPlayer.length;
                    m_LoadingEffect.SetActive(false);
                }
                // Also hides the loading effect when PlayVideo showed it again after the length
                // was already stored, as on replay.
                if(m_LoadingEffect.activeSelf && VideoPlayer.length > 0)
                {
                    VideoInfo.VideoLenght = VideoPlayer.length;
                    m_LoadingEffect.SetActive(false);
                }
                if (m_onEndDrag == false)
                {
                    // Ten playing updates are skipped after a seek, then normal refresh resumes.
                    filmIndex++;
                    if (filmIndex == 10)
                    {
                        filmIndex = 0;
                        m_onEndDrag = true;
                    }
                    return;
                }
                // Copies the current frame texture to the RawImage and refreshes the slider and
                // both time labels.
                MovieRawIma.texture = VideoPlayer.texture;
                SetPlayedSlider();
                SetCurrentTime();
                SetTotalsTime();
            }
            // Download progress is refreshed at most every half second. It uses its own timer,
            // separate from the narration timer above.
            if(m_downProcess == 0)
            {
                return;
            }
            m_downTimer += deltaTime;
            if(m_downTimer <= 0.5f)
            {
                return;
            }
            m_downTimer = 0f;
            // For example, 57 fills the bar to 0.57 and shows "57%"; a value over 100 fills the
            // bar fully but still shows the raw number.
            if(m_downProcess > 0)
            {
                float num = m_downProcess / 100.0f;
                if(num >= 1)
                {
                    num = 1;
                }
                m_mapStateObj.updateImg.fillAmount = Mathf.Clamp(num,0,1);
                m_mapStateObj.updateText.text = m_downProcess + "%";
            }
        }

        private void OnPurchaseCompelete()
        {
            
        }

        
        /// <summary>
        /// Puts a download icon on every built knowledge item while the topics module for Tropic01
        /// is not Finish. It only sets icons; the download's finish callback is what clears them.
        /// </summary>
        private void CheckKnowledgeDownload()
        {
            string moduleName = ModuleType.Topics.ToString().ToLower();
            string mapName = MapType.Tropic01.ToString().ToLower();
            
            if (TSingleton<ProxyManager>.GetInstance().GetProxyByType<AssetModuleProxy>().GetAssetModuleStatus(moduleName, mapName) != AssetModuleStatus.Finish)
            {
                foreach (KnowledgeInfoItem item in m_knowledgeInfoList)
                {
                    item.SetDownloadIcon(true);
                }
            }
        }
        /// <summary>
        /// Recomputes order and per-tab counts from the tables on every call. It then either
        /// refreshes the current mode's existing items or, when none exist, creates them. Both
        /// branches switch the visible view to the current mode, and RefreshTvSelectList then puts
        /// TV focus back on tab 1.
        /// </summary>
        private void RefeshData()
        {
            // 刷新排序
            RefreshDataSort();

            // Each mode builds its items once, the first time RefeshData runs in that mode; later
            // calls only refresh purchase, completion and download icons.
            if ((m_iUIType == KnowledgeUIType && m_knowledgeInfoList.Count > 0) || (m_iUIType == VideoUIType && m_videoInfoList.Count > 0))
            {
                // 刷新购买状态
                CheckKnowledgeDownload();
                if (m_iUIType == KnowledgeUIType)
                {
                    foreach (KnowledgeInfoItem item in m_knowledgeInfoList)
                    {
                        item.UpdatePurchaseInfo();
                        item.UpdateCompleteInfo();
                    }
                    OnKnowledgeTopClick();
                }
                else
                {
                    foreach (VideoInfoItem item in m_videoInfoList)
                    {
                        item.UpdatePurchaseInfo();
                    }
                    OnVideoTopClick();
                }
            }
            else
            {
                if (m_iUIType == KnowledgeUIType)
                {
                    m_itemList.Clear();
                    // Knowledge types 1 to 6 map to containers parent1…parent6 and bg1…bg6. The
                    // outer loop over types keeps m_itemList grouped by tab in tab order, and rows
                    // of one type follow the sorted bean order.
                    for (int i = 0; i < 6; i++)
                    {
                        Transform parent = m_dataItemContent.Find("parent" + (i + 1));
                        Transform parentBg = m_dataItemContent.Find("bg" + (i + 1));
                        bool bigFlagItem = true;
                        for (int j = 0; j < m_curShowDataID.Count; j++)
                        {
                            // Chooses the CN or EN bean list by m_LanguageDefine, which Show
                            // reads. RefreshDataSort builds m_curShowDataID from the list of the
                            // same language, so index j matches.
                            if (i == (m_LanguageDefine == LanguageDefine.CN ? m_curShowBean[j].Type : m_curShowBeanEn[j].Type) - 1)
                            {
                                GameObject go;
                                // The first row of each type reuses the prebuilt big cell under
                                // bgN; every later row of that type is a clone of m_knowItem under
                                // parentN.
                                if (bigFlagItem)
                                {
                                    bigFlagItem = false;
                                    go = parentBg.Find("big").gameObject;
                                }
                                else
                                {
                                    go = UnityEngine.Object.Instantiate(m_knowItem);
                                    go.SetActive(true);
                                    go.transform.SetParent(parent);
                                    go.transform.localScale = Vector3.one;
                                }
                                m_itemList.Add(go.transform);
                                KnowledgeInfoItem KnowledgeInfoItem = go.AddComponent<KnowledgeInfoItem>();
                                m_knowledgeInfoList.Add(KnowledgeInfoItem);
                                KnowledgeInfoItem.OnShow(m_curShowDataID[j], true);
                            }
                        }
                    }
                    CheckKnowledgeDownload();
                    OnKnowledgeTopClick();
                }
                else
                {
                    v_itemList.Clear();
                    // Each child of the video content is one group. A row goes under child Map %
                    // 10000 - 1, so Map 20003 lands under child 2, and every row gets a fresh
                    // clone of m_videoItem.
                    for (int i = 0; i < v_dataItemContent.childCount; i++)
                    {
                        Transform parent = v_dataItemContent.GetChild(i);
                        for (int j = 0; j < v_curShowBean.Count; j++)
                        {
                            if (i == v_curShowBean[j].Map % 10000 - 1)
                            {
                                GameObject go = UnityEngine.Object.Instantiate(m_videoItem);
                                go.SetActive(true);
                                go.transform.SetParent(parent);
                                go.transform.localScale = Vector3.one;
                                v_itemList.Add(go.transform);
                                VideoInfoItem VideoInfoItem = go.AddComponent<VideoInfoItem>();
                                m_videoInfoList.Add(VideoInfoItem);
                                VideoInfoItem.OnShow(v_curShowBean[j].ID);
                            }
                        }
                    }
                    OnVideoTopClick();
                }
            }
            // Rebuilt after every refresh because the tab lists differ between modes.
            RefreshTvSelectList();
        }

        #region New TV Control
        /// <summary>
        /// Knowledge mode gets six tabs and video mode four, and action i is the click handler of
        /// tab i. It ends with tab 0 current, no tab or item highlighted, and the item list of tab
        /// 1 loaded.
        /// </summary>
        private void RefreshTvSelectList()
        {
            m_tvTabSelectList.Clear();
            m_tvTabActionList.Clear();
            m_tvButtonSelectList.Clear();

            if (m_iUIType == KnowledgeUIType)
            {
                m_tvTabSelectList.Add(Transform.Find("TitlePanel/Viewport/Content/InterestingTitle/Select").gameObject);
                m_tvTabSelectList.Add(Transform.Find("TitlePanel/Viewport/Content/Ocean001Title/Select").gameObject);
                m_tvTabSelectList.Add(Transform.Find("TitlePanel/Viewport/Content/Ocean002Title/Select").gameObject);
                m_tvTabSelectList.Add(Transform.Find("TitlePanel/Viewport/Content/Ocean003Title/Select").gameObject);
                m_tvTabSelectList.Add(Transform.Find("TitlePanel/Viewport/Content/Ocean004Title/Select").gameObject);
                m_tvTabSelectList.Add(Transform.Find("TitlePanel/Viewport/Content/Ocean005Title/Select").gameObject);

                m_tvTabActionList.Add(OnClickInterestingTitle);
                m_tvTabActionList.Add(OnClickOcean001);
                m_tvTabActionList.Add(OnClickOcean002);
                m_tvTabActionList.Add(OnClickOcean003);
                m_tvTabActionList.Add(OnClickOcean004);
                m_tvTabActionList.Add(OnClickOcean005);
            }
            else
            {
                m_tvTabSelectList.Add(Transform.Find("VideoTitle/Viewport/Content/Ocean001Title/Select").gameObject);
                m_tvTabSelectList.Add(Transform.Find("VideoTitle/Viewport/Content/Ocean002Title/Select").gameObject);
                m_tvTabSelectList.Add(Transform.Find("VideoTitle/Viewport/Content/Ocean003Title/Select").gameObject);
                m_tvTabSelectList.Add(Transform.Find("VideoTitle/Viewport/Content/Ocean004Title/Select").gameObject);

                m_tvTabActionList.Add(OnClickVideo001);
                m_tvTabActionList.Add(OnClickVideo002);
                m_tvTabActionList.Add(OnClickVideo003);
                m_tvTabActionList.Add(OnClickVideo004);
            }
            m_iSelectTabidx = 0;
            _SetTabSelect(-1);
            _SetButtonSelect(-1);
            RefreshSelectList(1);
            m_iSelectUIidx = 0;
        }

        /// <summary>
        /// Shows only the highlight at idx; -1 or any index outside the list hides them all.
        /// _SetTabSelect and _SetInfoSelect follow the same rule.
        /// </summary>
        private void _SetButtonSelect(int idx)
        {
            for (int i = 0; i < m_tvButtonSelectList.Count; i++)
            {
                m_tvButtonSelectList[i].SetActive(i == idx);
            }
        }

        /// <summary>
        /// Called with -1 whenever focus leaves the tab row.
        /// </summary>
        private void _SetTabSelect(int idx)
        {
            for (int i = 0; i < m_tvTabSelectList.Count; i++)
            {
                m_tvTabSelectList[i].SetActive(i == idx);
            }
        }

        /// <summary>
        /// Index follows the add order in Init: 0 replay, 1 play/pause, 2 language.
        /// </summary>
        private void _SetInfoSelect(int idx)
        {
            for (int i = 0; i < m_tvInfoSelectList.Count; i++)
            {
                m_tvInfoSelectList[i].SetActive(i == idx);
            }
        }

        /// <summary>
        /// m is the 1-based tab. It collects the Select children of that tab's items from the
        /// shared item list, starting after the items of tabs 1 to m - 1. For example, counts 5, 8
        /// and 6 with m = 3 take items 13 to 18. A tab with no count entry throws.
        /// </summary>
        private void RefreshSelectList(int m)
        {
            m_tvButtonSelectList.Clear();
            int idx = 0;
            if (m_iUIType == KnowledgeUIType)
            {
                for (int i = 1; i < m; i++)
                {
                    idx += m_klgItemsNumDic[i];
                }
                int num = m_klgItemsNumDic[m];
                for (int i = 0; i < num; i++)
                {
                    m_tvButtonSelectList.Add(m_itemList[idx+i].transform.Find("Select").gameObject);
                }
            }
            else
            {
                for (int i = 1; i < m; i++)
                {
                    idx += m_videoItemsNumDic[i];
                }
                int num = m_videoItemsNumDic[m];
                for (int i = 0; i < num; i++)
                {
                    m_tvButtonSelectList.Add(v_itemList[idx + i].transform.Find("Select").gameObject);
                }
            }
        }
        #endregion

        /// <summary>
        /// Resets the counts, reads every row of the knowledge and topic tables for the current
        /// language, sorts them and records IDs and per-tab counts. The count dictionaries must be
        /// reset before the ++ loops, which need the keys to exist.
        /// </summary>
        private void RefreshDataSort()
        {
            m_klgItemsNumDic[1] = m_klgItemsNumDic[2] = m_klgItemsNumDic[3] = m_klgItemsNumDic[4] = m_klgItemsNumDic[5] = m_klgItemsNumDic[6] = 0;
            m_videoItemsNumDic[1] = m_videoItemsNumDic[2] = m_videoItemsNumDic[3] = m_videoItemsNumDic[4] = 0;
            
            m_curShowDataID.Clear();
            v_curShowDataID.Clear();
            v_curShowBean.Clear();
            m_curShowBean.Clear();
            m_curShowBeanEn.Clear();
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                Dictionary<object, IDataBean> m_kntwlistDataMap = Knowledge_CNMgr.instance.idDataDic;
                foreach (KeyValuePair<object, IDataBean> kv in m_kntwlistDataMap)
                {
                    Knowledge_CNBean infoBean = (Knowledge_CNBean)kv.Value;
                    m_curShowBean.Add(infoBean);
                }

                //排序根据类型
                for (int i = 0; i < m_curShowBean.Count - 1; i++)
                {
                    // Bubble sort by Type that swaps only on strictly greater, so rows of equal
                    // Type keep their dictionary enumeration order.
                    for (int j = 0; j < m_curShowBean.Count - i - 1; j++)
                    {
                        if (m_curShowBean[j].Type > m_curShowBean[j + 1].Type)
                        {
                            Knowledge_CNBean bean = m_curShowBean[j];
                            m_curShowBean[j] = m_curShowBean[j + 1];
                            m_curShowBean[j + 1] = bean;
                        }
                    }
                }

                for (int i = 0; i < m_curShowBean.Count; i++)
                {
                    m_curShowDataID.Add(m_curShowBean[i].ID);
                    m_klgItemsNumDic[m_curShowBean[i].Type]++;
                }


                Dictionary<object, IDataBean> m_topicDataMap = TopicMgr.instance.idDataDic;
                foreach (KeyValuePair<object, IDataBean> kv in m_topicDataMap)
                {
                    TopicBean infoBean = (TopicBean)kv.Value;
                    v_curShowBean.Add(infoBean);
                }

                //排序根据类型
                for (int i = 0; i < v_curShowBean.Count - 1; i++)
                {
                    // Each adjacent pair is tested twice in a row: first swapped when
                    // KnowledgeSort is larger, then, as the pair now stands, swapped again when ID
                    // / 100 is larger (315 / 100 gives 3). A pair can therefore be swapped and
                    // swapped back within one step.
                    for (int j = 0; j < v_curShowBean.Count - i - 1; j++)
                    {
                        if (v_curShowBean[j].KnowledgeSort > v_curShowBean[j + 1].KnowledgeSort)
                        {
                            TopicBean bean = v_curShowBean[j];
                            v_curShowBean[j] = v_curShowBean[j + 1];
                            v_curShowBean[j + 1] = bean;
                        }
                        if (v_curShowBean[j].ID / 100 > v_curShowBean[j + 1].ID / 100)
                        {
                            TopicBean bean = v_curShowBean[j];
                            v_curShowBean[j] = v_curShowBean[j + 1];
                            v_curShowBean[j + 1] = bean;
                        }
                        
                    }

                }

                for (int i = 0; i < v_curShowBean.Count; i++)
                {
                    v_curShowDataID.Add(v_curShowBean[i].ID);
                    // Video counts are keyed by AssetModule, so every topic's AssetModule must be
                    // 1 to 4.
                    m_videoItemsNumDic[v_curShowBean[i].AssetModule]++;
                }
            }
            else
            {
                // The EN branch reads the EN knowledge table; its IDs are the ones
                // OnOpenKnowledgePanel later looks up in Knowledge_ENMgr.
                Dictionary<object, IDataBean> m_kntwlistDataMap = Knowledge_ENMgr.instance.idDataDic;
                foreach (KeyValuePair<object, IDataBean> kv in m_kntwlistDataMap)

                {
                    Knowledge_ENBean infoBean = (Knowledge_ENBean)kv.Value;
                    m_curShowBeanEn.Add(infoBean);
                }

                // EN topics follow the TopiceName_en table's own order with no sort. Each ID is
                // looked up in TopicMgr for the bean whose AssetModule gives its group.
                Dictionary<object, IDataBean> m_topiceNameDataMap = TopiceName_enMgr.instance.idDataDic;
                foreach (KeyValuePair<object, IDataBean> kv in m_topiceNameDataMap)

                {
                    TopiceName_enBean classBean = (TopiceName_enBean)kv.Value;
                    TopicBean topicBean = TopicMgr.instance.GetDataById(classBean.ID);
                    v_curShowDataID.Add(classBean.ID);
                    v_curShowBean.Add(topicBean);
                    m_videoItemsNumDic[topicBean.AssetModule]++;
                }
                //排序根据类型
                for (int i = 0; i < m_curShowBeanEn.Count - 1; i++)
                {
                    // Same strict bubble sort by Type as the CN branch.
                    for (int j = 0; j < m_curShowBeanEn.Count - i - 1; j++)
                    {
                        if (m_curShowBeanEn[j].Type > m_curShowBeanEn[j + 1].Type)
                        {
                            Knowledge_ENBean bean = m_curShowBeanEn[j];
                            m_curShowBeanEn[j] = m_curShowBeanEn[j + 1];
                            m_curShowBeanEn[j + 1] = bean;
                        }
                    }

                }

                // IDs and counts are recorded only after sorting, so m_curShowDataID lines up with
                // m_curShowBeanEn.
                for (int i = 0; i < m_curShowBeanEn.Count; i++)
                {
                    m_curShowDataID.Add(m_curShowBeanEn[i].ID);
                    m_klgItemsNumDic[m_curShowBeanEn[i].Type]++;
                }

            }
        }

        /// <summary>
        /// Rebinds a reused video cell to the row ID at index in v_curShowDataID. The index must
        /// lie within that list, and trans must carry a VideoInfoItem.
        /// </summary>
        public void UpdateVideoChildrenCallbackDelegate(int index, Transform trans)
        {
            trans.GetComponent<VideoInfoItem>().OnShow(v_curShowDataID[index]);
        }

        /// <summary>
        /// 科普
        /// </summary>
        private int m_index = 1;
        /// <summary>
        /// Maps the strip's x to a 1-based tab through fixed bands and selects that tab. For
        /// example, x = -8000 lies in (-10318, -7677] and selects tab 3. An x of exactly -15597
        /// matches no band and keeps the previous m_index. OnChangeTabs returns early when the tab
        /// is unchanged, so repeated drag calls are cheap.
        /// </summary>
        public void OnDragCallback(Vector2 v)
        {
            if(m_dataItemContent.localPosition.x>-5036)
            {
                m_index = 1;
               
            }
            else if (m_dataItemContent.localPosition.x <= -5036 && m_dataItemContent.localPosition.x > -7677)
            {
                m_index = 2;
            }
            else if (m_dataItemContent.localPosition.x <= -7677 && m_dataItemContent.localPosition.x > -10318)
            {
                m_index = 3;
            }
            else if (m_dataItemContent.localPosition.x <= -10318 && m_dataItemContent.localPosition.x > -13553)
            {
                m_index = 4;
            }
            else if (m_dataItemContent.localPosition.x <= -13553 && m_dataItemContent.localPosition.x > -15597)
            {
                m_index = 5;
            }          
            else if (m_dataItemContent.localPosition.x < -15597)
            {
                m_index = 6;
            }

            OnChangeTabs(m_index);
        }

        /// <summary>
        /// 视频
        /// </summary>
        private int v_index = 1;
        /// <summary>
        /// Same banding for the video strip with four tabs, passed on 0-based: x = -5000 gives
        /// v_index 2 and tab 1. It then updates download overlay visibility for the new scroll
        /// position.
        /// </summary>
        public void OnVideoDragCallback(Vector2 v)
        {
            if (v_dataItemContent.localPosition.x > -2267)
            {
                v_index = 1;
            }
            else if (v_dataItemContent.localPosition.x <= -2267 && v_dataItemContent.localPosition.x > -7024)
            {
                v_index = 2;
            }
            else if (v_dataItemContent.localPosition.x <= -7024 && v_dataItemContent.localPosition.x > -11133)
            {
                v_index = 3;
            }
            else if (v_dataItemContent.localPosition.x < -11133)
            {
                v_index = 4;
            }

            // Video tabs are 0-based, hence v_index - 1.
            OnVideoChangeTabs(v_index - 1);
            ShowDownloadImg();
        }

        /// <summary>
        /// Handles MsgOpenKnowledgePanel with a knowledge row ID. Until the topics module for
        /// Tropic01 is Finish, every accepted request tries to start that download instead of
        /// opening the entry; afterwards it fills the info panel and starts narration.
        /// </summary>
        public void OnOpenKnowledgePanel(int id)
        {
            // An accepted request restarts the debounce clock; one within 0.5 s of it is dropped.
            if (Time.time - clickTime > duration)
            {
                clickTime = Time.time;
            }
            else
            {
                return;
            }
            string moduleName = ModuleType.Topics.ToString().ToLower();
            string mapName = MapType.Tropic01.ToString().ToLower();

            if (TSingleton<ProxyManager>.GetInstance().GetProxyByType<AssetModuleProxy>().GetAssetModuleStatus(moduleName, mapName) != AssetModuleStatus.Finish)
            {
                // Clears the TV Enter lock and speaks voice row 295000 even when no download can
                // start.
                m_bIsPlaying = false;
                EventDispatcher.TriggerEvent("SettingEvent.PlaySpeakSound",
                    TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(295000),
                    TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(295000));


                AssetModuleProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<AssetModuleProxy>();
                // Parsed as (manager exists && task running) || unzipping.
                if (proxy.GetDownloadManager() != null && proxy.GetDownloadManager().IsTaskRunning() || proxy.BUnZiping)
                {
                    Debug.Log("当前有任务在下载中");
                    return;
                }
                // On console builds the request ends with a network reconnect and no download.
                if (AppConst.ConsoleGameMode)
                {
                    //主机
                    TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
                    return;
                }
                // Only one topics or map download at a time from this panel.
                if (isDownloadMap || isDownloadKnowledge)
                {
                    return;
                }

                // The progress callback only stores the percentage; OnUpdate pushes it to the
                // overlay at most every half second.
                Action<int, long, long> action = (arg1, arg2, arg3) =>
                {
                    m_downProcess = arg1;
                };

                // The finish callback runs the same clean-up whatever its flag: progress zeroed,
                // overlay and mask hidden, guard cleared and download icons removed.
                Action<bool> finish = (isFinish) =>
               {
                   m_downProcess = 0;
                   m_mapStateObj.root.SetActive(false);
                   m_mapStateObj.mask.SetActive(false);
                   isDownloadKnowledge = false;
                   foreach (KnowledgeInfoItem item in m_knowledgeInfoList)
                   {
                       item.SetDownloadIcon(false);
                   }
               };
                m_mapStateObj.updateImg.fillAmount = 0;
                m_mapStateObj.updateText.text = 0 + "%";

                m_mapStateObj.mask.SetActive(true);
                m_mapStateObj.root.SetActive(true);
                isDownloadKnowledge = true;
                

                proxy.DownloadAssetModule(moduleName, mapName, action, finish);
            }
            else
            {
                // Resetting the state to None and calling PlayTitleSound below starts narration
                // from the title every time an entry opens.
                m_curKnowledgeId = id;
                m_timer = 0f;
                m_soundState = SoundState.None;
                m_curPanelState = PanelState.Info;
                m_contentPanel.gameObject.SetActive(false);
                m_infoPanel.gameObject.SetActive(true);
                KnowledgeProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<KnowledgeProxy>();

                // The collect button is hidden each time an entry opens.
                m_collectBtn.gameObject.SetActive(false);

                // The language button's label names the language it switches to, opposite to the
                // narration language chosen here.
                if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
                {
                    m_infoLanguageText.text = "English";
                    Knowledge_CNBean infoBean = Knowledge_CNMgr.instance.GetDataById(m_curKnowledgeId);
                    m_infoTitleText.text = infoBean.ListTitle;
                    m_infoContentText.text = infoBean.Content;
                    m_curSoundLang = LanguageDefine.CN;
                    InitInfoIcon(infoBean.Picture1,infoBean.Picture1ABname);
                    PlayTitleSound(infoBean.TitleAudio, infoBean.TitleABname);
                }
                else
                {
                    // In non-CN languages the language button is hidden.
                    m_infoLanguageBtn.gameObject.SetActive(false);
                    m_infoLanguageText.text = "中文";
                    Knowledge_ENBean infoBean = Knowledge_ENMgr.instance.GetDataById(m_curKnowledgeId);
                    m_infoTitleText.text = infoBean.ListTitle;
                    m_infoContentText.text = infoBean.Content;
                    m_curSoundLang = LanguageDefine.EN;
                    InitInfoIcon(infoBean.Picture1, infoBean.Picture1ABname);
                    PlayTitleSound(infoBean.TitleAudio, infoBean.TitleABname);
                }
            }
        }

        /// <summary>
        /// Replaces the entry's picture: destroys the previous instance at once, then loads the
        /// prefab asynchronously. The callback parents it under the info mask, keeping local
        /// values, and sets unit scale and zero position before __SetInfoScale. A null prefab only
        /// logs an error.
        /// </summary>
        public void InitInfoIcon(string iconName,string abName)
        {
            if (m_infoEffectGo != null)
            {
                UnityEngine.Object.DestroyImmediate(m_infoEffectGo);
            }
            // Table picture names are turned into prefab asset names before loading.
            iconName = Utils.GetAssetName(iconName, AssetSuffixEnum.prefab);
            TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<GameObject>(
                iconName,abName, (GameObject prefab) =>
                {
                    if (prefab == null)
                    {
                        Debug.LogError("KnowledgeItem.InitIcon.prefab == null");
                        return;
                    }
                    m_infoEffectGo = UnityEngine.Object.Instantiate(prefab);
                    m_infoEffectGo.transform.SetParent(m_infoMaskRoot, false);
                    m_infoEffectGo.SetActive(true);
                    m_infoEffectGo.transform.localScale = Vector3.one;
                    m_infoEffectGo.transform.localEulerAngles = Vector3.one;
                    m_infoEffectGo.transform.localPosition = Vector3.zero;
                    __SetInfoScale(m_infoEffectGo.transform);
                });
        }

        /// <summary>
        /// Shrinks the picture by canvas width over screen width, but only when that ratio is below
        /// 1. A 1920-wide canvas on a 2560-pixel screen gives 0.75, while a 1280-pixel screen
        /// leaves the scale at 1.
        /// </summary>
        private void __SetInfoScale(Transform tran)
        {
            RectTransform canvasTrans = Core.TSingletonM<UIManager>.GetInstance().Canvas.GetComponent<RectTransform>();
            float scaleX = canvasTrans.sizeDelta.x;

            float screenScaleX = Screen.width;

            float minScale = scaleX / screenScaleX;
            if (minScale < 1)
            {
                tran.localScale = Vector3.one * minScale;
            }
        }

        /// <summary>
        /// Starts narration: the speak event plays the clip, and a second async load of the same
        /// clip only reads its length for OnUpdate. Until that load returns, the timer stays
        /// frozen, pause is ignored and the stand effect shows; afterwards the speak effect shows.
        /// </summary>
        public void PlayTitleSound(string titleAudio,string titleAB)
        {
            m_timer = 0f;
            m_bInitTitleSuc = false;
            m_bInitContentSuc = false;
            m_soundState = SoundState.TitlePlay;
            m_infoPlayBtn.gameObject.SetActive(false);
            m_infoPauseBtn.gameObject.SetActive(true);
            m_standEffect.gameObject.SetActive(true);
            m_speakEffect.gameObject.SetActive(false);
            // Playback goes through the shared speak channel, so pause, continue and stop are sent
            // as SettingEvent messages rather than to a local AudioSource.
            EventDispatcher.TriggerEvent("SettingEvent.PlaySpeakSound", Utils.GetAssetName(titleAudio, AssetSuffixEnum.ogg), titleAB);
            ResourceManagerNew manager = TSingleton<ResourceManagerNew>.GetInstance();
            manager.LoadAssetAsync<AudioClip>(Utils.GetAssetName(titleAudio, AssetSuffixEnum.ogg), titleAB, (AudioClip clip) =>
            {
                // 0.05 s is added to the clip length before OnUpdate compares the timer with it.
                m_titleClipLength = clip.length + 0.05f;
                m_bInitTitleSuc = true;
                m_standEffect.gameObject.SetActive(false);
                m_speakEffect.gameObject.SetActive(true);
            });
        }

        /// <summary>
        /// Switches the knowledge tab, 1-based. A repeated type returns before doing anything.
        /// Otherwise it plays the click sound and the tab voice, drops narration state, closes an
        /// open info panel, moves the check mark and rebuilds the TV item list with no item
        /// highlighted.
        /// </summary>
        private void OnChangeTabs(int type)
        {
            if (m_curKnowledgeType == type)
            {
                return;
            }
            AudioFilesBean submit = AudioFilesMgr.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", Utils.GetAssetName(submit.AudioName, AssetSuffixEnum.ogg), submit.AbName);

            // Voice row is 300000 + type * 1000, so type 3 gives 303000.
            int tipTextId = 300000 + type * 1000;
            EventDispatcher.TriggerEvent("SettingEvent.PlaySpeakSound",
                TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(tipTextId),
                TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(tipTextId));
            m_soundState = SoundState.None;
            // Leaving the info panel this way does not send a stop to the speak channel; it only
            // resets m_soundState.
            if (m_curPanelState == PanelState.Info)
            {
                m_contentPanel.gameObject.SetActive(true);
                m_infoPanel.gameObject.SetActive(false);
            }
            int idx = type - 1;
            for (int i = 0; i < m_titleTabs.Length; ++i)
            {
                if (i == idx)
                {
                    m_titleTabs[i].checkImg.gameObject.SetActive(true);
                }
                else
                {
                    m_titleTabs[i].checkImg.gameObject.SetActive(false);
                }
            }
            m_curPanelState = PanelState.Content;
            m_curKnowledgeType = type;
            RefreshSelectList(type);
            m_iSelectUIidx = 0;
            _SetButtonSelect(-1);
        }

        /// <summary>
        /// Maps a tab type to a text row: 0 and 1 share 290026, 2 to 5 give 290027 to 290030, and
        /// anything else falls back to 290026.
        /// </summary>
        private int __GetVideoTextName(int type)
        {
            int textId = 290026;
            switch (type)
            {
                case 0:
                    {
                        textId = 290026;
                        break;
                    }
                case 1:
                    {
                        textId = 290026;
                        break;
                    }
                case 2:
                    {
                        textId = 290027;
                        break;
                    }
                case 3:
                    {
                        textId = 290028;
                        break;
                    }
                case 4:
                    {
                        textId = 290029;
                        break;
                    }
                case 5:
                    {
                        textId = 290030;
                        break;
                    }

                default:
                    break;
            }
            return textId;
        }

        /// <summary>
        /// Maps a tab type to a text row: 0 and 1 share 280001, 2 to 6 give 280002 to 280006, and
        /// anything else falls back to 280001.
        /// </summary>
        private int __GetKnowledgeTextName(int type)
        {
            int textId = 280001;
            switch (type)
            {
                case 0:
                    {
                        textId = 280001;
                        break;
                    }
                case 1:
                    {
                        textId = 280001;
                        break;
                    }
                case 2:
                    {
                        textId = 280002;
                        break;
                    }
                case 3:
                    {
                        textId = 280003;
                        break;
                    }
                case 4:
                    {
                        textId = 280004;
                        break;
                    }
                case 5:
                    {
                        textId = 280005;
                        break;
                    }
                case 6:
                    {
                        textId = 280006;
                        break;
                    }

                default:
                    break;
            }
            return textId;
        }

        /// <summary>
        /// Switches the video tab, 0-based. Unlike the knowledge version, it touches neither
        /// narration nor the info panel.
        /// </summary>
        private void OnVideoChangeTabs(int type)
        {
            if (v_curKnowledgeType == type)
            {
                return;
            }
            // Sounds play only when m_bIsQuit is false, so the reset made by the back button stays
            // silent. Voice row is 410001 + type, so tab 2 gives 410003.
            if (!m_bIsQuit)
            {
                AudioFilesBean submit = AudioFilesMgr.instance.GetDataById(130001);
                EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", Utils.GetAssetName(submit.AudioName, AssetSuffixEnum.ogg), submit.AbName);
                int voiceId = 410001 + type;
                EventDispatcher.TriggerEvent("SettingEvent.PlaySpeakSound",
                    TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(voiceId),
                    TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(voiceId));
            }
            // Iterates all five title tabs, so a type from 0 to 4 shows exactly one check mark and
            // a type outside that range shows none.
            for (int i = 0; i < v_titleTabs.Length; ++i)
            {
                if (i == type)
                {
                    v_titleTabs[i].checkImg.gameObject.SetActive(true);
                }
                else
                {
                    v_titleTabs[i].checkImg.gameObject.SetActive(false);
                }
            }
            v_curKnowledgeType = type;
            RefreshSelectList(type+1);
            m_iSelectUIidx = 0;
            _SetButtonSelect(-1);
        }

        /// <summary>
        /// Title tab handlers jump the strip to their section and then select the tab. They are
        /// also the TV tab actions, so TV tab changes move the strip the same way.
        /// </summary>
        private void OnClickInterestingTitle()
        {
            m_dataItemContent.localPosition = Vector2.zero;
            m_selectType = 1;
            OnChangeTabs(m_selectType);
        }

        private void OnClickOcean001()
        {
            m_dataItemContent.localPosition = new Vector2(-6897, 0f);
            m_selectType = 2;
            OnChangeTabs(m_selectType);
        }

        private void OnClickOcean002()
        {
            m_dataItemContent.localPosition = new Vector2(-9565, 0f);
            m_selectType = 3;
            OnChangeTabs(m_selectType);
        }

        private void OnClickOcean003()
        {
            m_dataItemContent.localPosition = new Vector2(-12207, 0f);
            m_selectType = 4;
            OnChangeTabs(m_selectType);
        }
        private void OnClickOcean004()
        {
            m_dataItemContent.localPosition = new Vector2(-15451, 0f);
            m_selectType = 5;
            OnChangeTabs(m_selectType);
        }
        private void OnClickOcean005()
        {
            m_dataItemContent.localPosition = new Vector2(-17501, 0f);
            m_selectType = 6;
            OnChangeTabs(m_selectType);
        }
        /// <summary>
        /// Video tab handlers keep y at -64, the same row offset Show restores and
        /// _AdjustItemContentPos uses.
        /// </summary>
        private void OnClickVideo001()
        {
            v_dataItemContent.localPosition = new Vector2(0, -64f);
            v_selectType = 0;
            OnVideoChangeTabs(v_selectType);
        }

        private void OnClickVideo002()
        {
            v_dataItemContent.localPosition = new Vector2(-4139, -64f);
            
            v_selectType = 1;
            OnVideoChangeTabs(v_selectType);
        }
        private void OnClickVideo003()
        {
            v_dataItemContent.localPosition = new Vector2(-8962, -64f);
            v_selectType = 2;
            OnVideoChangeTabs(v_selectType);
        }
        private void OnClickVideo004()
        {
            v_dataItemContent.localPosition = new Vector2(-13103, -64f);
            v_selectType = 3;
            OnVideoChangeTabs(v_selectType);
        }

        private void OnClickVideo005()
        {

        }

        /// <summary>
        /// Back works on two levels. From an open entry it returns to the strip and stops
        /// narration. From the strip it resets both views to their first tab, marks the panel for a
        /// rebuild on the next show and asks for the main page while hiding this panel.
        /// </summary>
        private void OnClickBackBtn()
        {
            AudioFilesBean submit = AudioFilesMgr.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", Utils.GetAssetName(submit.AudioName, AssetSuffixEnum.ogg), submit.AbName);
            // The first level also releases the TV Enter lock, so the strip accepts Enter again.
            if (m_curPanelState == PanelState.Info)
            {
                m_curPanelState = PanelState.Content;
                m_contentPanel.gameObject.SetActive(true);
                m_infoPanel.gameObject.SetActive(false);
                EventDispatcher.TriggerEvent("SettingEvent.StopSpeakSound");
                m_soundState = SoundState.None;
                m_bIsPlaying = false;
                return;
            }
            // Set before the tab resets so OnVideoChangeTabs stays silent and the next Show
            // rebuilds.
            m_bIsQuit = true;
            OnClickVideo001();
            OnClickInterestingTitle();
            m_bCanDealUpEvent = false;
            m_bIsPlaying = false;
            UIData data = new UIData();
            data.needHidePanelList.Add(PanelType.ClassPanel);
            EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.MainPagePanel, data);
        }

        /// <summary>
        /// Resumes the paused phase and the speech. After Finish it replays from the title; in None
        /// or a Play state it only plays the click sound.
        /// </summary>
        private void OnClickInfoPlayBtn()
        {
            AudioFilesBean submit = AudioFilesMgr.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", Utils.GetAssetName(submit.AudioName, AssetSuffixEnum.ogg), submit.AbName);
            if (m_soundState == SoundState.TitlePause)
            {
                m_soundState = SoundState.TitlePlay;
            }
            else if (m_soundState == SoundState.ContentPause)
            {
                m_soundState = SoundState.ContentPlay;
            }
            else if (m_soundState == SoundState.Finish)
            {
                OnClickInfoReplayBtn();
                return;
            }
            else
            {
                return;
            }
            m_infoPlayBtn.gameObject.SetActive(false);
            m_infoPauseBtn.gameObject.SetActive(true);
            m_standEffect.gameObject.SetActive(false);
            m_speakEffect.gameObject.SetActive(true);
            EventDispatcher.TriggerEvent("SettingEvent.ContinueSpeakSound");
        }

        /// <summary>
        /// Pauses only once the current phase's clip length is known. In Finish it just resets the
        /// icons, which is how OnUpdate marks the end of narration.
        /// </summary>
        private void OnClickInfoPauseBtn()
        {
            AudioFilesBean submit = AudioFilesMgr.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", Utils.GetAssetName(submit.AudioName, AssetSuffixEnum.ogg), submit.AbName);
            if (m_soundState == SoundState.TitlePlay)
            {
                if (m_bInitTitleSuc == false)
                {
                    return;
                }
                m_soundState = SoundState.TitlePause;
            }
            else if (m_soundState == SoundState.ContentPlay)
            {
                if (m_bInitContentSuc == false)
                {
                    return;
                }
                m_soundState = SoundState.ContentPause;
            }
            else if (m_soundState == SoundState.Finish)
            {
                m_infoPlayBtn.gameObject.SetActive(true);
                m_infoPauseBtn.gameObject.SetActive(false);
                m_standEffect.gameObject.SetActive(true);
                m_speakEffect.gameObject.SetActive(false);
                return;
            }
            else
            {
                return;
            }
            m_infoPlayBtn.gameObject.SetActive(true);
            m_infoPauseBtn.gameObject.SetActive(false);
            m_standEffect.gameObject.SetActive(true);
            m_speakEffect.gameObject.SetActive(false);
            EventDispatcher.TriggerEvent("SettingEvent.PauseSpeakSound");
        }

        /// <summary>
        /// Restarts from the title in the narration language currently shown.
        /// </summary>
        private void OnClickInfoReplayBtn()
        {
            AudioFilesBean submit = AudioFilesMgr.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", Utils.GetAssetName(submit.AudioName, AssetSuffixEnum.ogg), submit.AbName);
            // Ignored until the title clip of the current run has loaded its length.
            if (m_bInitTitleSuc == false)
            {
                return;
            }
            if (m_curSoundLang == LanguageDefine.CN)
            {
                Knowledge_CNBean infoBean = Knowledge_CNMgr.instance.GetDataById(m_curKnowledgeId);
                PlayTitleSound(infoBean.TitleAudio, infoBean.TitleABname);
            }
            else
            {
                Knowledge_ENBean infoBean = Knowledge_ENMgr.instance.GetDataById(m_curKnowledgeId);
                PlayTitleSound(infoBean.TitleAudio, infoBean.TitleABname);
            }
        }

        /// <summary>
        /// Toggles narration and text between CN and EN for the same row ID and restarts from the
        /// title. The row ID must exist in both tables.
        /// </summary>
        private void OnClickInfoLanguageBtn()
        {
            AudioFilesBean submit = AudioFilesMgr.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", Utils.GetAssetName(submit.AudioName, AssetSuffixEnum.ogg), submit.AbName);

            if (m_curSoundLang == LanguageDefine.CN)
            {
                m_curSoundLang = LanguageDefine.EN;
                m_infoLanguageText.text = "中文";
                Knowledge_ENBean infoBean = Knowledge_ENMgr.instance.GetDataById(m_curKnowledgeId);
                m_infoTitleText.text = infoBean.ListTitle;
                m_infoContentText.text = infoBean.Content;
                PlayTitleSound(infoBean.TitleAudio, infoBean.TitleABname);

            }
            else
            {
                m_curSoundLang = LanguageDefine.CN;
                m_infoLanguageText.text = "English";
                Knowledge_CNBean infoBean = Knowledge_CNMgr.instance.GetDataById(m_curKnowledgeId);
                m_infoTitleText.text = infoBean.ListTitle;
                m_infoContentText.text = infoBean.Content;
                PlayTitleSound(infoBean.TitleAudio, infoBean.TitleABname);
            }
        }

        /// <summary>
        /// Second narration phase, called from OnUpdate after it has set ContentPlay and reset the
        /// timer. It follows the same pattern as PlayTitleSound, and m_bInitContentSuc is already
        /// false from that call.
        /// </summary>
        private void PlayContentSound()
        {
            // Keeps Finish if the state already holds it.
            if (m_soundState != SoundState.Finish)
            {
                m_soundState = SoundState.ContentPlay;
            }
            if (m_curSoundLang == LanguageDefine.CN)
            {
                Knowledge_CNBean infoBean = Knowledge_CNMgr.instance.GetDataById(m_curKnowledgeId);
                EventDispatcher.TriggerEvent("SettingEvent.PlaySpeakSound", Utils.GetAssetName(infoBean.ContentAudio, AssetSuffixEnum.ogg), infoBean.ContentABname);
                ResourceManagerNew manager = TSingleton<ResourceManagerNew>.GetInstance();
                manager.LoadAssetAsync<AudioClip>(Utils.GetAssetName(infoBean.ContentAudio, AssetSuffixEnum.ogg), infoBean.ContentABname,
                    (AudioClip clip) =>
                    {
                        m_contentClipLength = clip.length + 0.05f;
                        m_bInitContentSuc = true;
                    });
            }
            else
            {
                Knowledge_ENBean infoBean = Knowledge_ENMgr.instance.GetDataById(m_curKnowledgeId);
                EventDispatcher.TriggerEvent("SettingEvent.PlaySpeakSound", Utils.GetAssetName(infoBean.ContentAudio, AssetSuffixEnum.ogg), infoBean.ContentABname);
                ResourceManagerNew manager = TSingleton<ResourceManagerNew>.GetInstance();
                manager.LoadAssetAsync<AudioClip>(Utils.GetAssetName(infoBean.ContentAudio, AssetSuffixEnum.ogg), infoBean.ContentABname,
                    (AudioClip clip) =>
                    {
                        m_contentClipLength = clip.length + 0.05f;
                        m_bInitContentSuc = true;
                    });
            }
        }

        /// <summary>
        /// Handles MsgOpenVideoPanel. A map that is not fully downloaded starts its download
        /// instead; otherwise the practice proxy enters the video's practice with IsEnterFromMain
        /// set.
        /// </summary>
        private void OnOpenVideoPanel(VideoInfoItem.VideoInfoWarp obj)
        {
            if (Time.time - clickTime > duration)
            {
                clickTime = Time.time;
            }
            else
            {
                return;
            }
            // The map comes from CurrentVideoId / 100; for example, 315 gives 3, which
            // GetMapTypeById turns into DeepOcean01.
            int mapID = obj.CurrentVideoId / 100;
            MapType mapType = GetMapTypeById(mapID);
            if (GetAssetModuleStatusByMapID(mapType) != AssetModuleStatus.Finish)
            {
                UpdateMapsData(mapID);
                return;
            }
            PracticeMainProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>();
            proxy.IsEnterFromMain = true;
            proxy.EnterPractice(obj.CurrentVideoId);
           
        }
        // 开启协程
        IEnumerator LoadVideo(VideoInfoItem.VideoInfoWarp VideoInfo)
        {
            // Resolves and prepares the stream; an empty video ID string ends the coroutine at
            // once.
            if (string.IsNullOrEmpty(VideoInfo.VideoIdStr))
            {
                yield break;
            }
            // With CN language, the playable URL is fetched as plain text from AppConst.videoURL
            // plus the video ID string. Other languages use VideoUrl as it was passed in.
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                string getUrl = string.Format("{0}{1}", AppConst.videoURL, VideoInfo.VideoIdStr);
                Debug.Log("LoadVideo.getUrl:" + getUrl);
                UnityWebRequest www = UnityWebRequest.Get(getUrl);
                yield return www.SendWebRequest();
                // A failed request logs the error, waits 1 s and starts m_LoadVideoEnumerator
                // again.
                if (www.error != null)
                {
                    Debug.LogError("Video url error = " + www.error);
                    yield return new WaitForSeconds(1);
                    TSingletonM<Main>.GetInstance().StartCoroutine(m_LoadVideoEnumerator);
                    yield break;
                }
                VideoInfo.VideoUrl = www.downloadHandler.text;

            }

            // Audio is routed to the panel's AudioSource on track 0. Prepare runs asynchronously,
            // and the title sequence from __SetTopicTitle ends by calling PlayVideo.
            VideoPlayer.source = VideoSource.Url;
            VideoPlayer.url = VideoInfo.VideoUrl;
            VideoPlayer.isLooping = false;
            VideoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;
            VideoPlayer.SetTargetAudioSource(0, AudioSource);
            VideoPlayer.errorReceived += __VideoPlayerError;
            VideoPlayer.Prepare();
            __SetTopicTitle(VideoInfo);
        }

        /// <summary>
        /// Logs the error with the URL and starts the load coroutine again.
        /// </summary>
        void __VideoPlayerError(VideoPlayer source, string message)
        {
            Debug.LogWarning("__VideoPlayerError:" + message+ "  url:"+ VideoPlayer.url);
            TSingletonM<Main>.GetInstance().StartCoroutine(m_LoadVideoEnumerator);
        }

        /// <summary>
        /// Shows the player and the loading effect, which stays until OnUpdate sees a length, then
        /// scales to full screen and plays. It also switches to the pause button with background
        /// music stopped.
        /// </summary>
        private void PlayVideo()
        {
            VideoPanel.SetActive(true);
            RePlayBtn.gameObject.SetActive(false);
            m_LoadingEffect.SetActive(true);
            FullScreen();
            VideoPlayer.Play();
            VideoFinish = false;
            SetVideoBtnState(true);
        }

        /// <summary>
        /// Fits the movie to the canvas width, capped at a 16:9 width. For example, a 2400×1080
        /// canvas exceeds 16:9, so the width becomes 1080 * 16 / 9 = 1920; a 1280-wide source then
        /// gets ScaleRate 1.5.
        /// </summary>
        private void FullScreen()
        {
            RectTransform canvasTrans = Core.TSingletonM<UIManager>.GetInstance().Canvas.GetComponent<RectTransform>();
            float ScaleX = canvasTrans.sizeDelta.x;
            float ScaleY = canvasTrans.sizeDelta.y;

            if (ScaleX / ScaleY > 16f / 9f)
            {
                ScaleX = ScaleY * 16f / 9f;
            }
            ScaleRate = ScaleX / MovieSourceSize.x;
            MovieRawImaRect.localScale = Vector3.one * ScaleRate;
            MovieRawImaRect.anchoredPosition = Vector2.zero;
            MovieMask.SetActive(true);
        }

        /// <summary>
        /// Applies the ScaleRate from the last FullScreen to the background rect, offset 73 units
        /// up, so it must run after FullScreen.
        /// </summary>
        private void __ChangeMoveBgScale()
        {
            m_MovieBgRect.localScale = Vector3.one * ScaleRate;
            m_MovieBgRect.anchoredPosition = new Vector2(0, 73);
        }

        /// <summary>
        /// VideoPlayer.Stop resets playback time to the start, so PlayVideo plays from the
        /// beginning.
        /// </summary>
        private void RePlayBtnClick()
        {
            RePlayBtn.gameObject.SetActive(false);
            VideoPlayer.Stop();
            VideoFinish = false;
            PlayVideo();
        }

        /// <summary>
        /// Closes the player. VideoFinish is set first so the drag handlers do nothing, then
        /// playback and the load coroutine are stopped and the main page music resumes.
        /// </summary>
        private void MovieBtnClick()
        {
            VideoFinish = true;
            VideoPlayer.Stop();
            VideoPanel.SetActive(false);
            MovieMask.SetActive(false);
            MovieTools.gameObject.SetActive(false);
            TSingletonM<Main>.GetInstance().StopCoroutine(m_LoadVideoEnumerator);
            OceanWorldManager.GetInstance().PlayMainPageBgm();
        }

        /// <summary>
        /// Shows the title overlay with the text at zero scale so __PlayTitleAudio can grow it, and
        /// stops background music.
        /// </summary>
        private void __SetTopicTitle(VideoInfoItem.VideoInfoWarp VideoInfo)
        {
            m_TopicTitle.SetActive(true);
            m_TitleText.gameObject.SetActive(true);
            var videoName = VideoInfo.TitleStr;
            m_TitleText.SetLocalizationName(videoName);
            m_TitleText.transform.localScale = Vector3.zero;
            __PlayTitleAudio(VideoInfo);
            EventDispatcher.TriggerEvent("SettingEvent.StopMusic");
        }

        /// <summary>
        /// Plays the EN title voice, then waits on a timer rounded up to whole seconds. In CN it
        /// plays the zh_CN title voice and fades over that clip's length; otherwise it fades over
        /// the EN length. The end of the fade hides the title and starts playback.
        /// </summary>
        private void __PlayTitleAudio(VideoInfoItem.VideoInfoWarp VideoInfo)
        {
            var videoId = VideoInfo.CurrentVideoId;
            TopiceName_enBean bean_en = TopiceName_enMgr.instance.GetDataById(videoId);
            var length = 3f;
            string tipsVoiceName = Utils.GetAssetName(bean_en.Voice, AssetSuffixEnum.ogg);
            TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<AudioClip>(Utils.GetAssetName(bean_en.Voice, AssetSuffixEnum.ogg), bean_en.VoiceAbname, (AudioClip clip_en) =>
            {
                length = clip_en.length + 0.05f;
                m_TitleText.transform.DOScale(1.0f, 1.0f).SetEase(Ease.Linear);
                EventDispatcher.TriggerEvent("SettingEvent.PlaySpeakSound", tipsVoiceName, bean_en.VoiceAbname);
                // For example, a 2.35 s EN clip gives length 2.4 and a 3000 ms timer.
                Core.TimerHeap.AddTimer((uint)(Mathf.CeilToInt(length) * 1000), 0, () =>
                {
                    if (m_LanguageDefine == LanguageDefine.CN)
                    {
                        // Stops the chain if the panel was hidden while the timer ran; only the CN
                        // branch makes this check.
                        if (!GetActiveSelf())
                        {
                            return;
                        }
                        TopiceName_zh_CNBean bean_cn = TopiceName_zh_CNMgr.instance.GetDataById(videoId);
                        TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<AudioClip>(Utils.GetAssetName(bean_cn.Voice, AssetSuffixEnum.ogg), bean_cn.VoiceAbname, (AudioClip clip_cn) =>
                        {
                            length = clip_cn.length + 0.05f;
                            EventDispatcher.TriggerEvent("SettingEvent.PlaySpeakSound", Utils.GetAssetName(bean_cn.Voice, AssetSuffixEnum.ogg), bean_cn.VoiceAbname);
                            m_TitleImg.DOFade(0.0f, length).SetEase(Ease.Linear).OnComplete(() =>
                            {
                                m_TitleText.gameObject.SetActive(false);
                                m_TopicTitle.SetActive(false);
                                // Restores full alpha instantly so the next title starts opaque.
                                m_TitleImg.DOFade(1.0f, 0.0f);
                                PlayVideo();
                            });
                        });
                    }
                    else
                    {
                        m_TitleImg.DOFade(0.0f, length).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            m_TitleText.gameObject.SetActive(false);
                            m_TopicTitle.SetActive(false);
                            m_TitleImg.DOFade(1.0f, 0.0f);
                            PlayVideo();
                        });
                    }
                });

            });
        }

        /// <summary>
        /// Pointer position and fill width at drag start; SetSliderRate measures every drag
        /// position against them.
        /// </summary>
        private Vector2 startPos;

        private float startWidth;

        /// <summary>
        /// Pauses and records the pointer start and the fill width that the current slider value
        /// stands for.
        /// </summary>
        private void OnBeginDrag(PointerEventData eventData)
        {
            if (VideoFinish)
            {
                return;
            }
            PauseVideo();
            startPos = eventData.position;
            startWidth = RateSlider.value * FillWidth;
        }

        private void OnDrag(PointerEventData eventData)
        {
            if (VideoFinish)
            {
                return;
            }
            SetSliderRate(eventData);
        }

        /// <summary>
        /// Seeks to length × slider value; 0.4 of a 150 s video seeks to 60 s. A value of 0.99 or
        /// more counts as the end and leaves the video paused with only replay shown; otherwise
        /// playback resumes through PlayVideo.
        /// </summary>
        private void OnEndDrag(PointerEventData eventData)
        {
            if (VideoFinish)
            {
                return;
            }
            SetSliderRate(eventData);
            VideoPlayer.time = VideoInfo.VideoLenght * RateSlider.value;
            m_onEndDrag = false;
            if (RateSlider.value >= 0.99f)
            {
                VideoFinish = true;
                m_onEndDrag = true;
                VideoPlayer.Pause();
                RePlayBtn.gameObject.SetActive(true);
                PlayBtn.gameObject.SetActive(false);
                PauseBtn.gameObject.SetActive(false);
                return;
            }
            PlayVideo();
        }

        /// <summary>
        /// Shows the play button and lets background music continue; VideoPlayer.time is kept.
        /// </summary>
        private void PauseVideo()
        {
            RePlayBtn.gameObject.SetActive(false);
            SetVideoBtnState(false);
            VideoPlayer.Pause();
        }

        /// <summary>
        /// For example, FillWidth 800 and start value 0.25 give startWidth 200; a 100-pixel drag to
        /// the right gives 300 and a value of 0.375. The width is clamped to 0..FillWidth.
        /// </summary>
        private void SetSliderRate(PointerEventData eventData)
        {
            var deltaPos = eventData.position.x - startPos.x;
            var curWidth = startWidth + deltaPos;
            if (curWidth < 0.0f)
            {
                curWidth = 0.0f;
            }
            else if (curWidth > FillWidth)
            {
                curWidth = FillWidth;
            }
            RateSlider.value = curWidth / FillWidth;
            SetCurrentTime();
        }

        /// <summary>
        /// The label time comes from slider position × length, not from VideoPlayer.time, so a drag
        /// previews the target time. For example, 0.5 of 250.8 s is 125.4 s, shown as 02 and 05.
        /// Nothing happens until the length is known.
        /// </summary>
        private void SetCurrentTime()
        {
            if (VideoPlayer.length == 0)
            {
                return;
            }
            if (VideoFinish)
            {
                RateSlider.value = 1;
            }
            double currentTime = VideoPlayer.length * RateSlider.value;
            string currentMinutes = Mathf.Floor((float)currentTime / 60).ToString("00");
            string currentSeconds = Math.Round(currentTime % 60).ToString("00");
            CurrentMinutesTex.text = currentMinutes;
            CurrentSecondsTex.text = currentSeconds;
        }

        private void MovieBgClick()
        {
            MovieTools.gameObject.SetActive(!MovieTools.gameObject.activeSelf);
        }

        /// <summary>
        /// Played fraction is frame / frameCount, so frame 450 of 1800 gives 0.25. The -1 sentinel
        /// for an unknown frame count leaves the slider unchanged, and Lerp clamps to 0..1.
        /// </summary>
        private void SetPlayedSlider()
        {
            float played = CalculatePlayedFraction();
            if (played == -1)
            {
                return;
            }
            RateSlider.value = Mathf.Lerp(0.0f, 1.0f, played);
        }

        private float CalculatePlayedFraction()
        {
            if (VideoPlayer.frameCount == 0)
            {
                return -1;
            }
            return (float)VideoPlayer.frame / VideoPlayer.frameCount;
        }

        /// <summary>
        /// For example, 150.4 s shows 02 minutes and Math.Round(30.4) = 30 seconds; nothing happens
        /// until the length is known.
        /// </summary>
        private void SetTotalsTime()
        {
            if (VideoPlayer.length == 0)
            {
                return;
            }
            string totalMinutes = Mathf.Floor((float)VideoPlayer.length / 60).ToString("00");
            string totalSeconds = Math.Round(VideoPlayer.length % 60).ToString("00");
            TotalMinutesTex.text = totalMinutes;
            TotalSecondsTex.text = totalSeconds;
        }

        /// <summary>
        /// true means playing: the pause button shows and background music stops. false shows the
        /// play button and resumes music.
        /// </summary>
        private void SetVideoBtnState(bool state)
        {
            PlayBtn.gameObject.SetActive(!state);
            PauseBtn.gameObject.SetActive(state);
            SetTopicMusicState(state);
        }

        private void SetTopicMusicState(bool state)
        {
            string musicState = "SettingEvent.StopMusic";
            if (!state)
            {
                musicState = "SettingEvent.ContinueMusic";
            }
            EventDispatcher.TriggerEvent(musicState);
        }

        /// <summary>
        /// Last reported percentage, where 0 means no download is showing progress. The map and
        /// topics download callbacks both write it.
        /// </summary>
        private int m_downProcess = 0;

        /// <summary>
        /// Seconds since the last overlay refresh in OnUpdate.
        /// </summary>
        private float m_downTimer = 0f;

        /// <summary>
        /// Starts a maps-module download for one map. m_mask must already point at that map's mask,
        /// which UpdateMapsData sets just before this call.
        /// </summary>
        private void OnClickDownLoadBtn(MapType map)
        {
            EventDispatcher.TriggerEvent("SettingEvent.PlaySpeakSound",
               TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(295000),
               TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(295000));

            AssetModuleProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<AssetModuleProxy>();
            // Nothing starts while another task runs or unzips, or when the map is already Finish
            // or DownLoading; voice row 295000 still plays.
            if (proxy.GetDownloadManager() != null && proxy.GetDownloadManager().IsTaskRunning() || proxy.BUnZiping)
            {
                Debug.Log("当前有任务在下载中");
                return;
            }
            AssetModuleStatus state = GetAssetModuleStatusByMapID(map);
            //没有下载，或没有下载完
            if (state == AssetModuleStatus.Finish || state == AssetModuleStatus.DownLoading)
            {
                return;
            }

            // Recorded before the download starts so UpdateMapsData and ShowDownloadImg see it at
            // once.
            m_curDownLoadype = map;

            Action<int, long, long> action = (arg1, arg2, arg3) =>
            {
                m_downProcess = arg1;
            };

            // Only the download still recorded in m_curDownLoadype hides the overlay and mask,
            // clears the record and fires OnDownloadFinish. Progress and the map guard are reset
            // either way.
            Action<bool> finish = (isFinish) =>
            {
                if(m_curDownLoadype == map)
                {
                    m_mapStateObj.root.SetActive(false);
                    m_mask.SetActive(false);
                    m_curDownLoadype = ResourceLoader.MapType.Unknown;
                    EventDispatcher.TriggerEvent("OnDownloadFinish");
                }
                m_downProcess = 0;
                isDownloadMap = false;

            };
            m_mapStateObj.updateImg.fillAmount = 0;
            m_mapStateObj.updateText.text = 0 + "%";
            isDownloadMap = true;
            m_mask.SetActive(true);

            string moduleName = ModuleType.Maps.ToString().ToLower();
            string mapName = map.ToString().ToLower();

            proxy.DownloadAssetModule(moduleName, mapName, action, finish);
        }

        //Local defines
        AssetModuleStatus GetAssetModuleStatusByMapID(MapType mapType)
        {
            // Tropic01 is reported as Finish without asking the proxy; other maps query the maps
            // module by their lower-cased enum name.
            if (mapType == MapType.Tropic01)
            {
                return AssetModuleStatus.Finish;
            }
            string moduleName = ModuleType.Maps.ToString().ToLower();
            string mapName = mapType.ToString().ToLower();
            AssetModuleStatus state = TSingleton<ProxyManager>.GetInstance().GetProxyByType<AssetModuleProxy>().GetAssetModuleStatus(moduleName, mapName);
            return state;
        }

        /// <summary>
        /// IDs 1 to 5 map to the five map types; any other ID gives Unknown.
        /// </summary>
        private MapType GetMapTypeById(int id)
        {
            MapType Map = MapType.Unknown;
            if (id == 1)
            {
                Map = MapType.Tropic01;
            }
            else if (id == 2)
            {
                Map = MapType.Tropic02;
            }
            else if (id == 3)
            {
                Map = MapType.DeepOcean01;
            }
            else if (id == 4)
            {
                Map = MapType.Island01;
            }
            else if (id == 5)
            {
                Map = MapType.FrigidZone01;
            }
            return Map;
        }
        /// <summary>
        /// Values 1 to 6 match the 1-based knowledge tab types that OnChangeTabs and m_selectType
        /// use.
        /// </summary>
        public enum KnowledgeType
        {
            None = 0,
            Interesting = 1,
            Ocean001 = 2,
            Ocean002 = 3,
            Ocean003 = 4,
            Ocean004 = 5,
            Ocean005 = 6,
        }

        /// <summary>
        /// Mask of the map being downloaded, set by UpdateMapsData and hidden by that download's
        /// finish callback.
        /// </summary>
        GameObject m_mask;
        /// <summary>
        /// Only one map download at a time: a recorded m_curDownLoadype blocks the call. The mask
        /// is found at titles/mask + map under the video content, so map 3 gives titles/mask3.
        /// </summary>
        private void UpdateMapsData(int map)
        {
            if(m_curDownLoadype != MapType.Unknown)
            {
                return;
            }
            m_mask = v_dataItemContent.Find("titles/mask" + map).gameObject;
            OnClickDownLoadBtn(GetMapTypeById(map));
            ShowDownloadImg();
        }

        private bool m_show = false;
        /// <summary>
        /// Shows the overlay only while the video strip is scrolled into the section of the map
        /// being downloaded; for example, x = -5000 during a Tropic02 download shows it. Nothing
        /// changes while no map download is recorded.
        /// </summary>
        private void ShowDownloadImg()
        {
            if(m_curDownLoadype != MapType.Unknown)
            {
                m_show = false;
                if(v_dataItemContent.localPosition.x <= -4100 && v_dataItemContent.localPosition.x > -7057 && m_curDownLoadype == MapType.Tropic02)
                {
                    m_show = true;
                }
                else if (v_dataItemContent.localPosition.x <= -8947 && v_dataItemContent.localPosition.x > -11216 && m_curDownLoadype == MapType.DeepOcean01)
                {
                    m_show = true;
                }
                else if (v_dataItemContent.localPosition.x < -13096 && m_curDownLoadype == MapType.Island01)
                {
                    m_show = true;
                }
                // SetActive runs only when the wanted state differs from the current one.
                if(m_mapStateObj.root.activeSelf != m_show)
                {
                    m_mapStateObj.root.SetActive(m_show);
                }
             
            }
        }

        /// <summary>
        /// Leaves for the main page, hiding this panel, and through the show callback fires
        /// LoginEventType.CollectToScene.
        /// </summary>
        private void OnClickCollectBtn()
        {
            UIData c = new UIData();
            c.needHidePanelList.Add(PanelType.ClassPanel);
            c.callback = () =>
            {
                EventDispatcher.TriggerEvent("LoginEventType.CollectToScene");
            };
            EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.MainPagePanel, c);
        }
    }
}
