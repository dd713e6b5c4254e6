/*
 * Runs the topic hub screen. It shows a topic's video, three game slots, a scene course, a word
 * card panel and a star count, and chains them into a fixed learning order. Show resets per-visit
 * state, binds the slot buttons from the PracticeMainProxy game list and may auto-start the video.
 * After a spoken title, the video is handed to an external SDK player. When a small game, the skip
 * button or the SDK player reports back, StartNextGameInOrder reads m_orderType to report the step
 * and open the next panel, either at once or behind an interlude panel whose event runs the parked
 * m_JumpToGame. Touch buttons and TV remote keys feed the same entry points, and the event
 * handlers only take effect between AddNotify and RemoveNotify.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ROLE;
using UnityEngine;
using UnityEngine.UI;
using Slider = UnityEngine.UI.Slider;
using Core;
using ExcelParser;
using Common;
using ResourceLoader;
using DG.Tweening;
using Object = UnityEngine.Object;
using proxy;
using UnityEngine.Video;
using UnityEngine.Networking;
using Random = UnityEngine.Random;
using UnityEngine.EventSystems;

namespace UI
{
    public class TopicMainPanel : UIBase
    {
        #region Propper

        /// <summary>
        /// Assigned in Show, not Init, so Hide, InitGameUI and the TV handlers need Show to have
        /// run first. Its GetGameData list is indexed up to position 2, so it must hold at least
        /// three entries.
        /// </summary>
        private PracticeMainProxy PracticeMainProxy;
        private ResourceManagerNew ResMgr;

        private Button BackBtn;
        private Image BgIma;
        private Image VideoBgIma;
        private VideoPlayer VideoPlayer;
        private AudioSource AudioSource;
        private GameObject MovieMask;
        private RawImage MovieRawIma;
        private RectTransform MovieRawImaRect;
        private RectTransform m_MovieBgRect;
        /// <summary>
        /// Init captures the windowed size and position of the movie background from the prefab, so
        /// ChangeScreen can tween back to them. m_MovieBgChangePos is the full-screen target, which
        /// ClearInit rebuilds with y fixed at 73.
        /// </summary>
        private Vector2 m_MovieBgSourceSize;
        private Vector2 MovieSourceSize;
        private Vector2 MovieSourcePos;
        private Vector2 m_MovieBgSourcePos;
        private Vector3 m_MovieBgChangePos;
        private Slider RateSlider;
        private RectTransform SliderRect;
        private Button MovieBtn;
        private Button PlayBtn, PauseBtn, RePlayBtn;
        private Text CurrentMinutesTex, CurrentSecondsTex, TotalMinutesTex, TotalSecondsTex;
        private GameObject LoadingPanel;
        private Button m_LoadingImg;
        private GameObject SliderHandleGo;
        private RectTransform FillRect;

        //游戏模块
        private GameObject GamePanel;
        private Transform VideoPanel;
        private GameObject m_TopicTitle;
        private Image m_TitleImg;
        private LocalizedText m_TitleText;
        private Image m_TvTitleImg;
        private LocalizedText m_TvTitleText;
        private GameObject m_Mask;
        private GameObject m_LoadingEffect;

        //游戏按钮数据
        private bool m_PointIsClick;
        /// <summary>
        /// True when the next small game should open at once instead of behind the interlude panel.
        /// StartNextGameInOrder sets it from the finish flag and EnterSmallGame consumes it.
        /// SendTopicStep reports progress only while it is true.
        /// </summary>
        private bool m_AutoEnter;
        private bool m_IsSetVideoLength;
        private bool m_IsBackForGame;
        /// <summary>
        /// One wrapper per GamePoint1..3 child. Index i pairs with GetGameData()[i], so slot i runs
        /// the i-th game of the topic.
        /// </summary>
        private List<GamePointWarp> GamePointList = new List<GamePointWarp>();
        private GameObject m_BgMask;

        private long m_Fram1, m_Fram2;
        private float m_Timer1 = 0.5f, m_Timer2 = 1;

        private Transform m_VideoPlayer;
        private bool m_IsClickPuase;
        /// <summary>
        /// Preview images whose child names are single-digit game ids. InitGameUI activates the one
        /// matching each slot's id, and Hide deactivates all of them.
        /// </summary>
        private List<GameObject> SmallGameImgList = new List<GameObject>();
        /// <summary>
        /// Highlight objects in TV focus order. TvInputKeyUp maps index 0 to the video, 1 to the
        /// scene course, 2 and 3 to the first two game slots, 4 to the word card and 5 to the third
        /// slot.
        /// </summary>
        private List<GameObject> m_tvButtonSelectList = new List<GameObject>();

        /// <summary>
        /// Latest anti-addiction panel state. The spoken-title sequence hands the video to the SDK
        /// player only while this is Close.
        /// </summary>
        private AntiPanelState m_AntiOpen = AntiPanelState.Close;

        private Button m_movieBtn;
        /// <summary>
        /// Set when the user opened the video, a game, the scene course or the word card from this
        /// screen rather than through the automatic chain. When that panel reports back,
        /// ShowNextPanel closes it and returns to the hub instead of opening the next step.
        /// ClearInit clears it on each Show.
        /// </summary>
        private bool m_IsClickOnMain;

        private readonly VideoInfoWarp VideoInfo = new VideoInfoWarp();
        /// <summary>
        /// Progress of the topic, read in Show. LearnEnd makes Show return before the video can
        /// auto-start.
        /// </summary>
        private PracticeItemState m_curTopicState = PracticeItemState.None;
        /// <summary>
        /// Full-screen scale factor computed in FullScreen. ChangeScreen and __ChangeMoveBgScale
        /// reuse it as their scale target.
        /// </summary>
        private float ScaleRate;
        //全屏，小屏幕
        private FullScreenState ScreenState = FullScreenState.Full;
        //转换中
        private bool IsChangeing = false;

        private bool m_inited;
        /// <summary>
        /// Marks the video as done. PlayVideo checks it to restart rather than resume, and
        /// SetRePlayBtnState uses it to choose between the paused layout and the finished layout.
        /// </summary>
        private bool VideoFinish;
        /// <summary>
        /// True from the moment the video is handed to the SDK player until the application
        /// resumes. OnApplicationPause only acts on a resume while it is set, so other pause and
        /// resume cycles are ignored.
        /// </summary>
        private bool m_SdkVideoOpen;
        /// <summary>
        /// Kind of step currently open. The Enter methods and the scene and card helpers set it,
        /// and ShowNextGame switches on it to decide what comes next.
        /// </summary>
        private TopicGameType m_orderType;
        /// <summary>
        /// Id of the latest horn timer, zero when none has been stored. StopHornSpeak uses the zero
        /// check to decide whether there is anything to cancel.
        /// </summary>
        private uint timer;

        //滑动条相关
        private EventTriggerListener DragLisener;
        private bool m_IsDrag, m_IsMove, m_IsJump;
        /// <summary>
        /// Pointer position and fill width captured at drag start. SetSliderRate measures every
        /// later drag event against these, not against the previous event.
        /// </summary>
        private Vector2 startPos;
        private float startWidth;
        /// <summary>
        /// Pending action that opens a small game. It is parked here while the interlude panel
        /// plays and run once by __JumpToGame.
        /// </summary>
        System.Action m_JumpToGame;
        System.Action m_JumpToTopic;
        private Transform MovieTools;
        private Button MovieToolsBackbtn;
        private float FillWidth;

        Color m_Color1 = new Color(67.0f / 255, 67.0f / 255, 67.0f / 255);
        Color m_Color2 = new Color(254.0f / 255.0f, 106.0f / 255.0f, 34.0f / 255.0f);

        private AutoFull m_AutoFull;
        /// <summary>
        /// Game id of the last clicked point. The opened panel's callback uses it to pick
        /// background music.
        /// </summary>
        private int m_CurrPointId = 0;

        LanguageDefine m_LanguageDefine;

        /// <summary>
        /// Coroutine of the latest LoadVideo run. Each retry replaces it, so BackBtnClick's
        /// StopCoroutine targets the attempt that is currently running.
        /// </summary>
        IEnumerator m_LoadVideoEnumerator;

        /// <summary>
        /// Set true when LoadVideo finishes and reset only in Init. On the same instance, later
        /// Shows therefore skip the automatic video start.
        /// </summary>
        bool isOpenVideo = false;

        Button m_skipBtn;
        GameObject m_finishIcon1;
        GameObject m_finishIcon2;
        GameObject m_finishIcon3;
        GameObject m_finishIcon4;
        GameObject m_finishIcon5;
        GameObject m_finishIcon6;
        Image m_videoImg;
        Image m_sceneImg;
        Text m_sceneTxt;
        LocalizedText m_topText;
        Text m_topStarNumText;
        Button m_hornBtn;
        GameObject m_hornGo;
        Button m_sceneBtn;
        /// <summary>
        /// TV focus index into m_tvButtonSelectList, kept in the range 0 to 5 by the arrow-key
        /// handling.
        /// </summary>
        private int m_iSelectUIidx = 0;

        /// <summary>
        /// Supplies the layer, show type and asset bundle used to load this panel's prefab. Fields
        /// keep their values between Show calls on one instance, so Show resets the per-visit ones
        /// through ClearInit.
        /// </summary>
        public TopicMainPanel()
        {
            LayerType = UILayerType.Normal;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_topicmainpanel";
            AssetName = "TopicMainPanel.prefab";
            HideNeedDestory = false;
        }

        /// <summary>
        /// Looks up every child by path once, captures the windowed layout for later tweens, wires
        /// all buttons and the slider drag events, and adapts scale to the screen aspect. The paths
        /// must match the prefab: a Transform.Find that returns null makes the following
        /// .gameObject or GetComponent call throw.
        /// </summary>
        public override void Init(GameObject go)
        {
            base.Init(go);
            ResMgr = TSingleton<ResourceManagerNew>.GetInstance();

            BackBtn = Transform.FindComponent<Button>("BackBtn");
            BgIma = Transform.FindComponent<Image>("Bg");
            
            AudioSource = Transform.FindComponent<AudioSource>("VideoPlayer");

            VideoBgIma = Transform.FindComponent<Image>("MovieBg");
            
            MovieMask = Transform.FindGo("MovieMask");
            MovieRawIma = Transform.FindComponent<RawImage>("MovieTexturePc");
            m_LoadingEffect = Transform.Find("VideoPanel/MovieTexture/LoadingEffect").gameObject;
            MovieRawImaRect = Transform.FindComponent<RectTransform>("MovieTexture");
            // Saved before any scaling, so ChangeScreen can tween the movie back to its windowed
            // size and position.
            MovieSourceSize = MovieRawImaRect.sizeDelta;
            MovieSourcePos = MovieRawImaRect.anchoredPosition;

            m_BgMask = Transform.Find("VideoPanel/BgMask").gameObject;

            m_MovieBgRect = Transform.FindComponent<RectTransform>("MovieBg");
            m_MovieBgSourcePos = m_MovieBgRect.anchoredPosition;
            m_MovieBgSourceSize = m_MovieBgRect.sizeDelta;

            RateSlider = Transform.FindComponent<Slider>("RateSlider");
            SliderRect = RateSlider.gameObject.GetComponent<RectTransform>();
            MovieBtn = Transform.FindComponent<Button>("MovieBtn");
            PlayBtn = Transform.FindComponent<Button>("VideoPlayBtn");
            PauseBtn = Transform.FindComponent<Button>("VideoPauseBtn");
            RePlayBtn = Transform.FindComponent<Button>("RePlayBtn");
            m_TopicTitle = Transform.Find("TopicTitle").gameObject;
            m_TitleImg = m_TopicTitle.transform.Find("TopicBg").GetComponent<Image>();
            m_TitleText = m_TopicTitle.transform.Find("TitleText").GetComponent<LocalizedText>();

            m_TvTitleImg = Transform.Find("VideoPanel/MovieTexture/TopicBg").GetComponent<Image>();
            m_TvTitleText = Transform.Find("VideoPanel/MovieTexture/TitleText").GetComponent<LocalizedText>();
            m_Mask = Transform.Find("Mask").gameObject;
            // Runs while VideoFinish is still false, so it takes the unfinished branch: it shows
            // the Play button and sends ContinueMusic.
            SetRePlayBtnState(false);
            GameObject go1 = Transform.FindGo("CurrentTimePanel");
            CurrentMinutesTex = go1.FindComponent<Text>("MinutesTex");
            CurrentSecondsTex = go1.FindComponent<Text>("SecondsTex");
            GameObject go2 = Transform.FindGo("TotalTimePanel");
            TotalMinutesTex = go2.FindComponent<Text>("MinutesTex");
            TotalSecondsTex = go2.FindComponent<Text>("SecondsTex");
            LoadingPanel = Transform.FindGo("LoadingPanel");
            m_LoadingImg = LoadingPanel.transform.Find("Image").GetComponent<Button>();
            m_movieBtn = Transform.Find("GamePanel/LeftPanel/VideoBtn").GetComponent<Button>();
            SliderHandleGo = Transform.FindGo("Handle");
            FillRect = Transform.FindComponent<RectTransform>("Fill");
            FillWidth = FillRect.rect.width;

            GamePanel = Transform.FindGo("GamePanel");
            VideoPanel = Transform.Find("VideoPanel");
            MovieTools = Transform.Find("VideoPanel/MovieTools");
            MovieToolsBackbtn = Transform.Find("VideoPanel/MovieTools/Back").GetComponent<Button>();
            // Exactly three slot wrappers are built. Hide and InitGameUI walk the game list by
            // this count.
            for (int i = 1; i <= 3; i++)
            {
                GamePointWarp gm = new GamePointWarp(GamePanel.FindGo(string.Format("GamePoint{0}", i)));
                GamePointList.Add(gm);
            }
            m_VideoPlayer = Transform.Find("VideoPanel/VideoPlayer");
            VideoPlayer = m_VideoPlayer.GetComponent<VideoPlayer>();
            // Drag events are taken from the slider handle, so seeking follows the handle through
            // SetSliderRate rather than the slider's own value changes.
            DragLisener = EventTriggerListener.Get(SliderHandleGo);
            DragLisener.onBeginDrag += OnBeginDrag;
            DragLisener.onDrag += OnDrag;
            DragLisener.onEndDrag += OnEndDrag;

            BackBtn.onClick.AddListener(BackBtnClick);
            MovieBtn.onClick.AddListener(MovieBtnClick);
            m_movieBtn.onClick.AddListener(VideoBtnClick);
            MovieToolsBackbtn.onClick.AddListener(MovieToolsBackBtnClick);
            PlayBtn.onClick.AddListener(delegate { m_IsClickPuase = false; PlayVideo(); });
            PauseBtn.onClick.AddListener(delegate { m_IsClickPuase = true; PauseVideo(); });
            RePlayBtn.onClick.AddListener(RePlayBtnClick);
            m_LoadingImg.onClick.AddListener(__OnClickLoadingImg);
            isOpenVideo = false;
            m_skipBtn = MovieTools.Find("SkipBtn").GetComponent<Button>();
            m_skipBtn.onClick.AddListener(OnClickSkipBtn);
            m_finishIcon1 = GamePanel.transform.Find("LeftPanel/VideoBtn/status").gameObject;
            m_finishIcon2 = GamePanel.transform.Find("LeftPanel/GamePoint1/status").gameObject;
            m_finishIcon3 = GamePanel.transform.Find("LeftPanel/GamePoint2/status").gameObject;
            m_finishIcon4 = GamePanel.transform.Find("RightPanel/SceneBtn/status").gameObject;
            m_finishIcon5 = GamePanel.transform.Find("RightPanel/danci/status").gameObject;
            m_finishIcon6 = GamePanel.transform.Find("RightPanel/GamePoint3/status").gameObject;
            m_videoImg = GamePanel.transform.Find("LeftPanel/VideoBtn/VideoImg").GetComponent<Image>();
            m_sceneImg = GamePanel.transform.Find("RightPanel/SceneBtn/SceneImg").GetComponent<Image>();
            m_sceneTxt = GamePanel.transform.Find("RightPanel/SceneBtn/Image/Title").GetComponent<Text>();
            m_topText = Transform.Find("Top/TopFrame/Text").GetComponent<LocalizedText>();
            m_topStarNumText = Transform.Find("Top/Star/StarCountTex").GetComponent<Text>();
            m_hornBtn = Transform.Find("Top/TopFrame/icon").GetComponent<Button>();
            m_hornGo = Transform.Find("Top/TopFrame/horn").gameObject;
            m_sceneBtn = GamePanel.transform.Find("RightPanel/SceneBtn").GetComponent<Button>();
            m_sceneBtn.onClick.AddListener(OnSceneBtnClick);
            m_cardBtn = GamePanel.transform.Find("RightPanel/danci").GetComponent<Button>();
            m_cardBtn.onClick.AddListener(OnUnlockWordBtnClick);
            m_hornBtn.onClick.AddListener(HornBtnClick);
            SmallGameImgList.Add(GamePanel.transform.Find("LeftPanel/GamePoint2/4").gameObject);
            SmallGameImgList.Add(GamePanel.transform.Find("LeftPanel/GamePoint2/5").gameObject);
            SmallGameImgList.Add(GamePanel.transform.Find("LeftPanel/GamePoint2/6").gameObject);
            SmallGameImgList.Add(GamePanel.transform.Find("LeftPanel/GamePoint2/8").gameObject);
            SmallGameImgList.Add(GamePanel.transform.Find("RightPanel/GamePoint3/1").gameObject);
            SmallGameImgList.Add(GamePanel.transform.Find("RightPanel/GamePoint3/3").gameObject);
            SmallGameImgList.Add(GamePanel.transform.Find("RightPanel/GamePoint3/2").gameObject);
            SmallGameImgList.Add(GamePanel.transform.Find("RightPanel/GamePoint3/7").gameObject);

            // The aspect ratio picks one of three layouts. Below 1.5 (4:3 is about 1.33), the top
            // bar, slider and game panel shrink to 0.75 and the top bar moves up by 138. From 1.5
            // to 1.6 (16:10 is exactly 1.6) they shrink to 0.9. Wider screens such as 16:9 (about
            // 1.78) keep the prefab scale. FullScreen later sets the game panel scale again from
            // the canvas width.
            float size = Screen.width / (float)Screen.height;
            Debug.LogError("size = " + size);
            if (size < 1.5f)
            {
                Transform topBar = Transform.Find("Top");
                topBar.localScale = new Vector3(0.75f, 0.75f, 0.75f);
                topBar.localPosition += new Vector3(0, 138, 0);

                RateSlider.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
                GamePanel.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);

                m_skipBtn.transform.position += Vector3.left * 5f;
                MovieToolsBackbtn.transform.position += Vector3.right * 4f;
                
                
            }
            else if (size >= 1.5f && size <= 1.6f)
            {
                RateSlider.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                GamePanel.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

                MovieToolsBackbtn.transform.position += Vector3.right * 2f;
                m_skipBtn.transform.position += Vector3.left * 2f;
                m_topStarNumText.transform.parent.position += Vector3.left * 2f;
            }


            m_tvButtonSelectList.Add(GamePanel.transform.Find("LeftPanel/bian1/Select").gameObject);
            m_tvButtonSelectList.Add(GamePanel.transform.Find("RightPanel/bian1/Select").gameObject);
            m_tvButtonSelectList.Add(GamePanel.transform.Find("LeftPanel/bian2/Select").gameObject);
            m_tvButtonSelectList.Add(GamePanel.transform.Find("LeftPanel/bian3/Select").gameObject);
            m_tvButtonSelectList.Add(GamePanel.transform.Find("RightPanel/bian2/Select").gameObject);
            m_tvButtonSelectList.Add(GamePanel.transform.Find("RightPanel/bian3/Select").gameObject);

            // Focus starts on index 0, the video button, and only that highlight is shown.
            m_iSelectUIidx = 0;
            _SetUIButtonSelect(m_iSelectUIidx);
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        /// <summary>
        /// Each registration here has a matching removal in RemoveNotify with the same event name,
        /// type arguments and handler. Removal only matches when all three agree.
        /// TopicNotficNextGame carries the panel that finished and whether it was completed.
        /// </summary>
        public override void AddNotify()
        {
            base.AddNotify();
            
            EventDispatcher.AddEventListener<PanelType,bool>("PracticeMainEventType.TopicNotficNextGame", StartNextGameInOrder);
            EventDispatcher.AddEventListener("TopicInterludeEventType.TopicInterludeToNext", __JumpToGame);
            EventDispatcher.AddEventListener("TopicInterludeEventType.TopicStarPullToNext", __JumpToTopic);
            EventDispatcher.AddEventListener<AntiPanelState>("AntiAddictionEventType.StateForAntiAddiction",__AntiAddictionState);
            EventDispatcher.AddEventListener<int>("TvInputKeyDown", TvInputKeyDown);
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);

            EventDispatcher.AddEventListener<bool>(Main.OnApplicationPauseMsg, OnApplicationPause);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            
            EventDispatcher.RemoveEventListener<PanelType,bool>("PracticeMainEventType.TopicNotficNextGame", StartNextGameInOrder);
            EventDispatcher.RemoveEventListener("TopicInterludeEventType.TopicInterludeToNext", __JumpToGame);
            EventDispatcher.RemoveEventListener("TopicInterludeEventType.TopicStarPullToNext", __JumpToTopic);
            EventDispatcher.RemoveEventListener<AntiPanelState>("AntiAddictionEventType.StateForAntiAddiction", __AntiAddictionState);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyDown", TvInputKeyDown);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);

            EventDispatcher.RemoveEventListener<bool>(Main.OnApplicationPauseMsg, OnApplicationPause);
        }

        /// <summary>
        /// Acts only on a resume after the SDK player was opened. It clears the flag, restores the
        /// full-screen state and shows the finished layout. If the SDK reports completion, it
        /// requests the watch-video task and continues the chain with the finish flag set.
        /// Otherwise it returns to the hub and sets m_bIsBiliBack, so the next TV back key-up is
        /// swallowed.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            if (!pauseStatus && m_SdkVideoOpen)
            {
                m_SdkVideoOpen = false;
                ScreenState = FullScreenState.Full;
                SetLoadingPanel(false);
                bool isComplete = TSingletonM<SdkChanelUnityManager>.GetInstance().SDKVideoIsComplete();
                m_bIsBiliBack = !isComplete;
                Debug.Log("OnApplicationPause video complete:"+isComplete+ " Finish:"+ VideoFinish+ " ScreenState:"+ ScreenState);
                VideoFinish = true;
                SetRePlayBtnState(true);
                if(isComplete)
                {
                    TaskProxy taskProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<TaskProxy>();
                    taskProxy.ReqWatchVideo();
                    // Passing true lets SendTopicStep report the step for the current m_orderType.
                    // For Video, ShowNextGame then clears m_AutoEnter and moves on to the first
                    // slot's game.
                    StartNextGameInOrder(PanelType.None,true);
                }else
                {
                    MovieToolsBackBtnClick();
                }
            }
        }

        /// <summary>
        /// TV counterpart of the slot listener bound in InitGameUI. It opens the game, marks the
        /// visit as started from the hub and plays the click sound.
        /// </summary>
        private void OnClickGames(int gameId)
        {
            GamePointClick(gameId);
            m_IsClickOnMain = true;
            AudioFilesBean bean = AudioFilesMgr.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", bean.AudioName + ".ogg", bean.AbName);
        }

        /// <summary>
        /// When true, the next back key-up is swallowed instead of leaving the panel.
        /// OnApplicationPause sets it after an incomplete SDK playback. A back key-down handled by
        /// TvInputKeyDown clears it, so only a key-up whose key-down this panel did not handle is
        /// swallowed.
        /// </summary>
        private bool m_bIsBiliBack = false;
        private void TvInputKeyDown(int keyCode)
        {
            // Key events are ignored unless the UI manager reports this panel as the TV target and
            // the spoken-title overlay is hidden.
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.TopicMainPanel)
                return;
            if (m_TopicTitle.activeSelf) return;
            if (keyCode == (int)TvKeyCode.keyBack)
            {
                m_bIsBiliBack = false;
            }
        }

        private void TvInputKeyUp(int keyCode)
        {
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.TopicMainPanel)
                return;
            if (m_TopicTitle.activeSelf) return;
            // Center and Enter both confirm. The focused index selects the action, and indices 2,
            // 3 and 5 open the games in positions 0, 1 and 2 of the game list.
            bool bClickOk = keyCode == (int)TvKeyCode.keyCenter || keyCode == (int)TvKeyCode.keyEnter;
            if (bClickOk)
            {
                List<GameWarp> list = PracticeMainProxy.GetGameData();

                if (m_iSelectUIidx == 0)
                {
                    m_orderType = TopicGameType.Video;
                    // If a URL was already fetched, the video goes straight to the SDK player and
                    // the spoken title is skipped. Otherwise StartPlayVideo runs the full
                    // load-and-title sequence.
                    if (this.VideoInfo.VideoUrl != null)
                    {
                        VideoFinish = false;
                        SetRePlayBtnState(false);
                        m_SdkVideoOpen = true;
                        TSingletonM<SdkChanelUnityManager>.GetInstance().SDKVideoPlay(this.VideoInfo.VideoUrl);
                    }
                    else
                    {
                        StartPlayVideo();
                    }
                }
                else if (m_iSelectUIidx == 1)
                {
                    OnSceneBtnClick();
                }
                else if (m_iSelectUIidx == 2)
                {
                    OnClickGames(list[0].GameId);
                }
                else if (m_iSelectUIidx == 3)
                {
                    OnClickGames(list[1].GameId);
                }
                else if (m_iSelectUIidx == 4)
                {
                    OnUnlockWordBtnClick();
                }
                else if (m_iSelectUIidx == 5)
                {
                    OnClickGames(list[2].GameId);
                }
            }
            else if (keyCode == (int)TvKeyCode.keyBack)
            {
                if(m_bIsBiliBack)
                {
                    m_bIsBiliBack = false;
                    return;
                }
                BackBtnClick();
            }
            else if (keyCode == (int)TvKeyCode.keyUp)
            {
                if (m_iSelectUIidx == 2 || m_iSelectUIidx == 3)
                {
                    m_iSelectUIidx = 0;
                }
                else if (m_iSelectUIidx == 4 || m_iSelectUIidx == 5)
                {
                    m_iSelectUIidx = 1;
                }
                _SetUIButtonSelect(m_iSelectUIidx);
            }
            else if (keyCode == (int)TvKeyCode.keyDown)
            {
                if (m_iSelectUIidx == 0)
                {
                    m_iSelectUIidx = 2;
                }
                else if (m_iSelectUIidx == 1)
                {
                    m_iSelectUIidx = 4;
                }
                _SetUIButtonSelect(m_iSelectUIidx);
            }
            else if (keyCode == (int)TvKeyCode.keyLeft)
            {
                if (m_iSelectUIidx > 0)
                {
                    m_iSelectUIidx--;
                }
                _SetUIButtonSelect(m_iSelectUIidx);
            }
            else if (keyCode == (int)TvKeyCode.keyRight)
            {
                if (m_iSelectUIidx < m_tvButtonSelectList.Count-1)
                {
                    m_iSelectUIidx++;
                }
                _SetUIButtonSelect(m_iSelectUIidx);
            }
        }

        /// <summary>
        /// Activates only the highlight at idx. An idx outside 0 to 5 hides all of them.
        /// </summary>
        private void _SetUIButtonSelect(int idx)
        {
            for (int i = 0; i < m_tvButtonSelectList.Count; i++)
            {
                m_tvButtonSelectList[i].SetActive(i == idx);
            }
        }

        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);
        }

        /// <summary>
        /// Reads data[0] as the topic id and, if present, data[1] as the AutoFull mode. ClearInit
        /// must reset the flags before the proxy and game UI are set up. The windowed video layout
        /// is applied before the optional auto start, and a topic in LearnEnd stays on the hub.
        /// </summary>
        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            ClearInit();
            if (data.data != null && data.data.Length > 0)
            {
                VideoInfo.CurrentVideoId = (int)data.data[0];
                Debug.Log("VideoInfo.CurrentVideoId:" + VideoInfo.CurrentVideoId);
                m_curTopicState = GetTopicState(VideoInfo.CurrentVideoId);
            }
            // The proxy field is assigned after GetTopicState, which fetches the proxy on its own,
            // because on the first Show this field is still null.
            PracticeMainProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>();
            m_LanguageDefine = TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage();
            InitGameUI();
            m_CurrPointId = 0;
            if (TSingletonM<CustomScenesManager>.GetInstance().CurGameScene != GameSceneType.Main)
            {
                OceanWorldManager.GetInstance().ShowOceanCamera(false);
            }
            EventDispatcher.TriggerEvent("SettingEvent.StopMusic");
            __PlayTopicBackgrounMusic();
            VideoNoneFull();
        	if (data.data != null && data.data.Length > 1)
                SetEnterState((AutoFull)data.data[1]);
            SetTopicFinishStatus();

            if(m_curTopicState== PracticeItemState.LearnEnd)
            {
                return;
            }
            // The auto start happens only until a URL fetch has completed on this instance; see
            // isOpenVideo.
            if (!isOpenVideo)
            {
                StartPlayVideo();
            }
        }

        /// <summary>
        /// Resets every per-visit flag and both pending jump actions. It also puts the player
        /// controls into the playing layout and hides the loading effect and the input mask.
        /// </summary>
        private void ClearInit()
        {
            m_JumpToGame = null;
            m_JumpToTopic = null;
            m_PointIsClick = false;
            m_IsSetVideoLength = false;
            m_IsDrag = false;
            m_IsMove = false;
            m_IsJump = false;
            m_AutoEnter = false;
            m_AntiOpen = AntiPanelState.Close;
            m_IsClickPuase = false;
            m_IsClickOnMain = false;
            IsChangeing = false;
            RePlayBtn.gameObject.SetActive(false);
            PlayBtn.gameObject.SetActive(false);
            PauseBtn.gameObject.SetActive(true);
            m_LoadingEffect.gameObject.SetActive(false);
            // y 73 matches the position __ChangeMoveBgScale uses for the full-screen background.
            // MovieSourcePos has its x forced to 0 and keeps the prefab's y.
            m_MovieBgChangePos = new Vector3(m_MovieBgSourcePos.x, 73, 0);
            MovieSourcePos = new Vector3(0, MovieSourcePos.y);
            __SetMaskState(false);
        }

        /// <summary>
        /// Pauses, stops any horn speech and removes the slot listeners InitGameUI added, then
        /// clears m_inited so the next Show rebinds them with that visit's game ids. Like
        /// InitGameUI, it reads list[i] for each of the three slots, so the game list must still
        /// hold three entries here.
        /// </summary>
        public override void Hide()
        {
            base.Hide();
            PauseVideo();
            StopHornSpeak();
            EventDispatcher.TriggerEvent<bool>("PlayerReadTopic", false);
            List<GameWarp> list = PracticeMainProxy.GetGameData();
            for (int i = 0; i < GamePointList.Count; i++)
            {
                GameWarp warp = list[i];
                GamePointWarp gp = GamePointList[i];
                int gameId = warp.GameId;
                gp.Btn.onClick.RemoveAllListeners();
            }
            m_inited = false;
            foreach (var item in SmallGameImgList)
            {
                item.SetActive(false);
            }
            MovieRawIma.texture = null;
        }

        /// <summary>
        /// Plays the hub's background track. If the audio table returns no row for this id, it
        /// returns without changing the music.
        /// </summary>
        private void __PlayTopicBackgrounMusic()
        {
            AudioFilesBean bean = AudioFilesMgr.instance.GetDataById(162006);
            if (bean == null) return;
            string audioName = bean.AudioName;
            string abName = bean.AbName;
            audioName = Utils.GetAssetName(audioName, AssetSuffixEnum.ogg);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayMusic", audioName, abName);
        }

        private void __CheckFrame()
        {
            m_Timer1 -= Time.deltaTime;
            if (m_Timer1 <= 0)
            {
                m_Fram1 = VideoPlayer.frame;
                m_Timer1 = 0.5f;
            }
            m_Timer2 -= Time.deltaTime;
            if (m_Timer2 <= 0)
            {
                m_Fram2 = VideoPlayer.frame;
                m_Timer2 = 1;
                if (m_Fram1 == m_Fram2)
                    __StopVideoToPlay();
            }
        }

        private void __StopVideoToPlay()
        {
            PauseVideo();
            float rate = CalculatePlayedFraction();
            rate = rate + 0.01f;
            RateSlider.value = rate;
            SetCurrentTime();
            PlayVideo();
        }

        private void RangeEnterGame()
        {
            EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.QuestionPartPanel);
            List<GameWarp> list = PracticeMainProxy.GetGameData();
            int ranInt = Random.Range(1, list.Count);
            int gameId = list[ranInt].GameId;
            m_PointIsClick = false;
            m_AutoEnter = true;
        }
       
        /// <summary>
        /// Records point 0 in the proxy, marks the step as Question and opens the question panel.
        /// ShowNextGame reads the Question type when that panel reports back.
        /// </summary>
        private void AnswerQuestionClick()
        {
            Debug.Log("进入问答游戏界面===========================");
            PracticeMainProxy.SetGamePoint(0);
            m_orderType = TopicGameType.Question;
            EnterSmallGame(PanelType.QuestionPartPanel,null);
        }

        /// <summary>
        /// Sets the practice step, opens the panel and plays a title overlay with the item's first
        /// answer word. The open action does not read m_orderType, so setting it after
        /// EnterSmallGame gives the same result as setting it before.
        /// </summary>
        private void EnterWordBallGame()
        {
            Debug.Log("EnterWordBallGame");
            PracticeMainProxy.SetPracticeState(PracticeStep.Food);
            EnterSmallGame(PanelType.FoodPracticePanel,null);
            m_orderType = TopicGameType.WordGame;
            // The row is chosen by PracticeMainProxy.CurID, the same id that EnterSmallGame passes
            // to the opened panel.
            word_ballBean foodselect = word_ballMgr.instance.GetDataById(PracticeMainProxy.CurID);
            PracticeTitleAppearPanel.PlayTitleAppear(foodselect.WordAnswer1);
        }

        private void EnterWordTrainGame()
        {
            Debug.Log("EnterWordTrainGame");
         
            PracticeMainProxy.SetPracticeState(PracticeStep.Appearance);
            EnterSmallGame(PanelType.AppearancePracticePanel,null);
            m_orderType = TopicGameType.WordGame;
            word_trainBean wordTrainBean = word_trainMgr.instance.GetDataById(PracticeMainProxy.CurID);
            PracticeTitleAppearPanel.PlayTitleAppear(wordTrainBean.Option1);
        }

        private void EnterWordBolloonGame()
        {
            EnterSmallGame(PanelType.BalloonPanel,null);
            m_orderType = TopicGameType.WordGame;
            Word_balloonBean QuBean = Word_balloonMgr.instance.GetDataById(PracticeMainProxy.CurID);
            PracticeTitleAppearPanel.PlayTitleAppear(QuBean.QuestionWord1);
        }

        /// <summary>
        /// Games 4, 5, 6 and 8 are animal games. After any of them, the automatic chain opens the
        /// scene course rather than another slot.
        /// </summary>
        private void EnterConnectStar()
        {
            m_orderType = TopicGameType.AnimalGame;
            EnterSmallGame(PanelType.ConnectStarPanel,null);
         
        }

        private void EnterPairGame()
        {
            Debug.Log("EnterPairGame");
            m_orderType = TopicGameType.AnimalGame;
            EnterSmallGame(PanelType.PairGamePanel, null);
        }

        private void EnterPuzzleGame()
        {
            Debug.Log("EnterPuzzleGame");
            m_orderType = TopicGameType.AnimalGame;
            EnterSmallGame(PanelType.PuzzlePanel, null);
        }

        /// <summary>
        /// Game 7 counts as a word game, so finishing it in the chain returns to the hub through
        /// CloseCurrentSmallGame.
        /// </summary>
        private void EnterWhacAMole()
        {
            Debug.Log("EnterWhacAMole");
            m_orderType = TopicGameType.WordGame;
            EnterSmallGame(PanelType.WhacAMolePanel, null);
        }

        private void EnterPlaneGame()
        {
            Debug.Log("EnterWhacAMole");
            m_orderType = TopicGameType.AnimalGame;
            EnterSmallGame(PanelType.PlaneGamePanel, null);
        }

        /// <summary>
        /// Builds the action that opens panelType with data {CurID, m_IsClickOnMain} and a
        /// callback. When m_AutoEnter is set, the action runs at once and the flag is consumed.
        /// Otherwise the action is parked in m_JumpToGame and the interlude panel is shown; that
        /// panel's TopicInterludeToNext event later runs the action through __JumpToGame.
        /// </summary>
        private void EnterSmallGame(PanelType panelType,Action action = null)
        {
            Action tempAction = () =>
            {
                // Callback handed to the opened panel. It stops the topic music, starts the game's
                // track, hides the hub and the video, and destroys the previous small-game panel
                // held in m_lastPanel. The old panel is therefore destroyed only when this
                // callback runs.
                Action noticle = () => {
                    int audioid = __GetGameBackgroundMusic(m_CurrPointId);
                    string audioName = AudioFilesMgr.instance.GetDataById(audioid).AudioName;
                    string abName = AudioFilesMgr.instance.GetDataById(audioid).AbName;
                    string assetName = Utils.GetAssetName(audioName, AssetSuffixEnum.ogg);
                    Debug.Log("audioId:" + audioid);
                    Debug.Log("audio:" + audioName);
                    SetTopicMusicState(true);
                    GamePanel.SetActive(false);
                    EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayMusic", assetName, abName);
                    if (m_lastPanel != PanelType.None)
                    {
                        Core.EventDispatcher.TriggerEvent<PanelType>("DestoryUIPanel", m_lastPanel);
                        m_lastPanel = PanelType.None;
                    }

                    if (VideoPanel.gameObject.activeSelf)
                    {
                        VideoPanel.gameObject.SetActive(false);
                    }
                };
                __SetLoadEffectState(false);
                // Setting VideoFinish here makes a later PlayVideo restart the video from the
                // beginning.
                VideoFinish =true;
                UIData data = new UIData();
                data.data = new object[]{ PracticeMainProxy.CurID, m_IsClickOnMain };
                data.callback = noticle;
                Core.EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", panelType, data);
            };
            if (m_AutoEnter)
            {
                tempAction();
                m_AutoEnter = false;
            }
            else
            {
                m_JumpToGame = tempAction;
                __JumpTopicAfterEffect(() =>
                {
                    tempAction();
                });
            }
        }

        /// <summary>
        /// Maps a game id to an audio row: 0 gives 162001, 1 to 3 give 162005, and 4 to 6 give
        /// 162004. Any other id, such as 7 or 8, keeps the initial 162001. For example, a click on
        /// game 2 stores m_CurrPointId 2, so its panel plays 162005.
        /// </summary>
        private int __GetGameBackgroundMusic(int gameid)
        {
            int audioId = 162001;
            switch (gameid)
            {
                case 0:
                    audioId = 162001;
                    break;
                case 1:
                case 2:
                case 3:
                    audioId = 162005;
                    break;
                case 4:
                case 5:
                case 6:
                    audioId = 162004;
                    break;
            }
            return audioId;
        }

        /// <summary>
        /// Runs once per Show, since Hide resets m_inited. It binds slot buttons to the
        /// game ids of the current Show, loads the topic art and sets the localized name.
        /// </summary>
        private void InitGameUI()
        {
            // This guard keeps repeated calls within one visit from adding a second listener to
            // each slot button.
            if (m_inited)
            {
                return;
            }
            m_inited = true;
            InitTopicBg();
            List<GameWarp> list = PracticeMainProxy.GetGameData();

            for (int i = 0; i < GamePointList.Count; i++)
            {
                GameWarp warp = list[i];
                GamePointWarp gp = GamePointList[i];
                int gameId = warp.GameId;
                // gameId is a fresh local in each iteration, so every lambda captures its own
                // slot's id rather than the last one.
                gp.Btn.onClick.AddListener(() =>
                {
                    GamePointClick(gameId);
                    m_IsClickOnMain = true;
                    AudioFilesBean bean = AudioFilesMgr.instance.GetDataById(130001);
                    EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", bean.AudioName + ".ogg", bean.AbName);
                });
                // Names are matched with Contains. With the single-digit child names, this finds
                // an image for ids 1 to 8, and id 0 matches none.
                foreach (var item in SmallGameImgList)
                {
                    if(item.name.Contains(gameId.ToString()))
                    {
                        item.SetActive(true);
                        break;
                    }
                }
            }
            TopicBean topicBean = TopicMgr.instance.GetDataById(VideoInfo.CurrentVideoId);
            InitVideoIcon(topicBean.VideoPicture, topicBean.PictureAbname);
            EnglishtopicMgr sceneMgr = EnglishtopicMgr.instance;
            // Scans the scene table by ids 1 to Count, relying on those ids being contiguous, and
            // takes the first row whose TopicID is the current topic. If nothing matches, the
            // scene image and text keep their previous values.
            for (int i = 0; i < sceneMgr.idDataDic.Count; i++)
            {
                EnglishtopicBean bean = sceneMgr.GetDataById(i + 1);
                if (bean.TopicID == VideoInfo.CurrentVideoId)
                {
                    InitSceneIcon(bean.EnPicture, bean.Picture_Abname);
                    m_sceneTxt.text = bean.EnText;
                    break;
                }
            }
            string topString = string.Empty;
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                topString = TopiceName_zh_CNMgr.instance.GetDataById(VideoInfo.CurrentVideoId).Name;
            }
            else
            {
                topString = TopiceName_enMgr.instance.GetDataById(VideoInfo.CurrentVideoId).Name;
            }
            m_topText.SetLocalizationName(topString);
        }

        /// <summary>
        /// Loads asynchronously and assigns the sprite only if it is non-null and its name equals
        /// the requested name without the png suffix. A null result is logged and ignored.
        /// </summary>
        public void InitVideoIcon(string iconName, string abName)
        {
            string m_iconName = iconName;
            iconName = Utils.GetAssetName(iconName, AssetSuffixEnum.png);
            TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<UnityEngine.Sprite>(iconName, abName, (Sprite prefab) =>
            {
                if (prefab == null)
                {
                    Debug.LogError("KnowledgeItem.InitIcon.prefab == null");
                    return;
                }

                if (!string.Equals(m_iconName, prefab.name))
                {
                    return;
                }
                m_videoImg.sprite = prefab;
            });
        }

        /// <summary>
        /// Same load-and-name check as InitVideoIcon, applied to the scene image.
        /// </summary>
        public void InitSceneIcon(string iconName, string abName)
        {
            string m_iconName = iconName;
            iconName = Utils.GetAssetName(iconName, AssetSuffixEnum.png);
            TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<UnityEngine.Sprite>(iconName, abName, (Sprite prefab) =>
            {
                if (prefab == null)
                {
                    Debug.LogError("KnowledgeItem.InitIcon.prefab == null");
                    return;
                }

                if (!string.Equals(m_iconName, prefab.name))
                {
                    return;
                }
                m_sceneImg.sprite = prefab;
            });

        }

        /// <summary>
        /// The proxy returns the image name and fills the bundle name through the out parameter.
        /// The loaded sprite is assigned as it arrives, including a null result.
        /// </summary>
        private void InitTopicBg()
        {
            string abName;
            string imgName = PracticeMainProxy.GetTopicBg(out abName);
            ResMgr.LoadAssetAsync<Sprite>(Utils.GetAssetName(imgName, AssetSuffixEnum.png), abName, (Sprite sprite) =>
            {
                BgIma.sprite = sprite;
            });
        }

        private void SetEnterState(AutoFull state)
        {
            m_AutoFull = state;
        }

        /// <summary>
        /// Shows the input mask, stops horn speech and stores the id locally and in the proxy
        /// before dispatching on it. Ids 0 to 8 each open one game. Any other id leaves the mask
        /// shown and opens no panel.
        /// </summary>
        private void GamePointClick(int gameId)
        {
            __SetMaskState(true);
            StopHornSpeak();
            m_PointIsClick = true;
            Debug.Log(string.Format("GameId:{0}", gameId));
            m_CurrPointId = gameId;
            PracticeMainProxy.SetGamePoint(m_CurrPointId);
            switch (gameId)
            {
                case 0:
                    AnswerQuestionClick();
                    break;
                case 1:
                    EnterWordBallGame();
                    break;
                case 2:
                    EnterWordTrainGame();
                    break;
                case 3:
                    EnterWordBolloonGame();
                    break;
                case 4:
                    EnterConnectStar();
                    break;
                case 5:
                    EnterPairGame();
                    break;
                case 6:
                    EnterPuzzleGame();
                    break;
                case 7:
                    EnterWhacAMole();
                    break;
                case 8:
                    EnterPlaneGame();
                    break;
            }
        }

        /// <summary>
        /// Fills the video info, switches to the full-screen layout and starts the spoken title,
        /// which later hands playback to the SDK player. Meanwhile LoadVideo fetches the URL on
        /// Main's coroutine runner. InitVideoInfo must come first because both the title and
        /// LoadVideo read the fields it fills.
        /// </summary>
        private void StartPlayVideo()
        {
            InitVideoInfo();
            FullScreen();
            __SetTopicTitle();
            m_BgMask.SetActive(false);
            GamePanel.SetActive(false);
            SetMaskState(true);
            MovieTools.gameObject.SetActive(false);
            VideoPanel.gameObject.SetActive(true);
            PauseVideo();
            // LoadVideo receives whether AutoFull is None. The enumerator is stored so
            // BackBtnClick can stop it.
            m_LoadVideoEnumerator = LoadVideo(m_AutoFull == AutoFull.None);
            TSingletonM<Main>.GetInstance().StartCoroutine(m_LoadVideoEnumerator);
        }

        /// <summary>
        /// Fits a 16:9 area into the canvas by clamping wider canvases to 16:9 by height. For a
        /// 2400x1080 canvas, 2.22 exceeds 1.78, so the width becomes 1080*16/9 = 1920 and the game
        /// panel scale is 1920/1920 = 1. For 1920x1440, the width stays 1920. ScaleRate is this
        /// width over the movie's windowed width, so the movie fills the area.
        /// </summary>
        private void FullScreen()
        {
            RectTransform screenRect = Core.TSingletonM<UI.UIManager>.GetInstance().Canvas.GetComponent<RectTransform>();
            float width = screenRect.sizeDelta.x;
            float height = screenRect.sizeDelta.y;
            if (width / height > 1.77777777f)
            {
                width = height * 16 / 9;
            }
            ScaleRate = width / MovieSourceSize.x;
            MovieRawImaRect.localScale = Vector3.one * ScaleRate;
            MovieRawImaRect.anchoredPosition = Vector2.zero;
            GamePanel.transform.localScale = Vector3.one * (width / 1920);
            __SetMovieBgState(false);
            __ChangeMoveBgScale();
            MovieMask.SetActive(true);
            SetSliderState(false);
        }

        private void __SetMovieBgState(bool state)
        {
            VideoBgIma.gameObject.SetActive(state);
        }

        /// <summary>
        /// y 73 here and 146.5 in __RecoveryMoveBgScale are the full-screen and restored background
        /// positions. ClearInit's m_MovieBgChangePos uses the same 73.
        /// </summary>
        private void __ChangeMoveBgScale()
        {
            m_MovieBgRect.localScale = Vector3.one * ScaleRate;
            m_MovieBgRect.anchoredPosition = new Vector2(0, 73);
        }

        private void __RecoveryMoveBgScale()
        {
            m_MovieBgRect.localScale = Vector3.one;
            m_MovieBgRect.anchoredPosition = new Vector2(0, 146.5f);
        }

        private void SetMaskState(bool state)
        {
            Debug.Log("SetMaskState:" + state);
            MovieMask.SetActive(state);
        }

        /// <summary>
        /// Restarts a finished video through __PlayVideoAgain, or switches the controls to the
        /// playing layout. Both paths change only buttons and music; playback itself is started by
        /// SDKVideoPlay.
        /// </summary>
        private void PlayVideo()
        {
            if (VideoFinish)
            {
                __PlayVideoAgain();
            }
            else
            {
                SetVideoBtnState(true);
            }
        }

        private void PauseVideo()
        {
            SetVideoBtnState(false);
        }

        /// <summary>
        /// state true means playing: Pause is shown, Play is hidden and background music stops.
        /// false is the reverse and resumes the music.
        /// </summary>
        private void SetVideoBtnState(bool state)
        {
            PlayBtn.gameObject.SetActive(!state);
            PauseBtn.gameObject.SetActive(state);
            SetTopicMusicState(state);
        }

        /// <summary>
        /// true sends StopMusic and false sends ContinueMusic, so callers pass whether the video is
        /// playing, not whether music should play.
        /// </summary>
        private void SetTopicMusicState(bool state)
        {
            string stopMusic = "SettingEvent.StopMusic";
            if (!state)
                stopMusic = "SettingEvent.ContinueMusic";
            EventDispatcher.TriggerEvent(stopMusic);
        }

        /// <summary>
        /// Shows the title overlay with the text scaled to zero. The scale-in to 1 starts only
        /// after the English voice clip has loaded in __PlayTitleAudio.
        /// </summary>
        private void __SetTopicTitle()
        {
            m_TopicTitle.SetActive(true);
            m_TitleText.gameObject.SetActive(true);
            string title = VideoInfo.TitleStr;
            m_TitleText.SetLocalizationName(title);
            m_TitleText.transform.localScale = Vector3.zero;
            __PlayTitleAudio();
        }

        /// <summary>
        /// Chains the spoken title: it loads and plays the English voice, then waits for the clip's
        /// length rounded up to whole seconds. For CN only, it then plays the Chinese voice while
        /// the title image fades over that clip's length. When the fade ends and no anti-addiction
        /// panel is open, it shows the TV title and the loading panel and hands VideoInfo.VideoUrl
        /// to the SDK player.
        /// </summary>
        private void __PlayTitleAudio()
        {
            int videoId = VideoInfo.CurrentVideoId;
            TopiceName_enBean bean_en = TopiceName_enMgr.instance.GetDataById(videoId);
            MovieRawIma.texture = null;
            float length = 3;
            ResMgr.LoadAssetAsync<AudioClip>(Utils.GetAssetName(bean_en.Voice, AssetSuffixEnum.ogg), bean_en.VoiceAbname, (AudioClip clip_en) =>
            {
                length = clip_en.length + 0.05f;
                m_TitleText.transform.DOScale(1, 1f).SetEase(Ease.Linear);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Utils.GetAssetName(bean_en.Voice, AssetSuffixEnum.ogg), bean_en.VoiceAbname);
                // The delay is in milliseconds. A 2.3 s clip gives length 2.35, CeilToInt makes
                // that 3, and the wait is 3000 ms. This timer's id is not stored, so StopHornSpeak
                // does not cancel it.
                TimerHeap.AddTimer((uint)Mathf.CeilToInt(length) * 1000, 0, () =>
                {
                    if (m_LanguageDefine == LanguageDefine.CN)
                    {
                        // Ends the chain if the panel was hidden during the wait.
                        if (GetActiveSelf() == false)
                            return;
                        TopiceName_zh_CNBean bean_cn = TopiceName_zh_CNMgr.instance.GetDataById(videoId);
                        ResMgr.LoadAssetAsync<AudioClip>(Utils.GetAssetName(bean_cn.Voice, AssetSuffixEnum.ogg), bean_cn.VoiceAbname, (AudioClip clip_cn) =>
                        {
                            length = clip_cn.length + 0.05f;
                            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Utils.GetAssetName(bean_cn.Voice, AssetSuffixEnum.ogg), bean_cn.VoiceAbname);
                            m_TitleImg.DOFade(0, length).SetEase(Ease.Linear).OnComplete(() =>
                            {
                                m_TitleText.gameObject.SetActive(false);
                                m_TopicTitle.SetActive(false);
                                m_TitleImg.DOFade(1, 0);
                                if (m_AntiOpen == AntiPanelState.Close)
                                {
                                    m_TvTitleImg.gameObject.SetActive(true);
                                    m_TvTitleText.gameObject.SetActive(true);
                                    m_TvTitleText.SetLocalizationName(VideoInfo.TitleStr);
                                    SetLoadingPanel(true);
                                    m_SdkVideoOpen = true;
                                    // The URL passed here is whatever LoadVideo has stored by the
                                    // time the fade completes.
                                    TSingletonM<SdkChanelUnityManager>.GetInstance().SDKVideoPlay(VideoInfo.VideoUrl);
                                }
                            });
                        });
                    }
                });
            });
        }

        /// <summary>
        /// An unfinished video just gets the paused layout. A finished one shows Play, hides the
        /// movie tools and resumes music. If it ended in full screen with AutoFull.Auto and isUp
        /// false, it also leaves the video, opens the question game and resets AutoFull to None, so
        /// this happens at most once per Show.
        /// </summary>
        private void SetRePlayBtnState(bool isUp = false)
        {
            if (!VideoFinish)
            {
                SetVideoBtnState(false);
                return;
            }
            PlayBtn.gameObject.SetActive(true);
            PauseBtn.gameObject.SetActive(false);
            MovieTools.gameObject.SetActive(false);
            EventDispatcher.TriggerEvent("SettingEvent.ContinueMusic");
            if (ScreenState == FullScreenState.Full && m_AutoFull == AutoFull.Auto && !isUp)
            {
                VideoPanel.gameObject.SetActive(false);
                MovieMask.SetActive(false);
                __RecoveryMoveBgScale();
                AnswerQuestionClick();
                SetEnterState(AutoFull.None);
            }
        }

        /// <summary>
        /// Fills the video key and the title from the current language's name table, keyed by the
        /// topic row's ID. LoadVideo needs the key, and the title overlay needs the title.
        /// </summary>
        private void InitVideoInfo()
        {
            TopicBean bean = TopicMgr.instance.GetDataById(VideoInfo.CurrentVideoId);
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                TopiceName_zh_CNBean cn_bean = TopiceName_zh_CNMgr.instance.GetDataById(bean.ID);
                VideoInfo.VideoIdStr = cn_bean.VideoStype;
                VideoInfo.TitleStr = cn_bean.Name;
            }
            else
            {
                TopiceName_enBean cn_bean = TopiceName_enMgr.instance.GetDataById(bean.ID);
                VideoInfo.VideoIdStr = cn_bean.VideoStype;
                VideoInfo.TitleStr = cn_bean.Name;
            }
        }

        private void SetLoadingPanel(bool state)
        {
            LoadingPanel.SetActive(state);
        }

        /// <summary>
        /// With no video key, it ends without setting isOpenVideo. For CN, it requests
        /// AppConst.videoURL followed by the key and stores the response text as
        /// VideoInfo.VideoUrl. On error, it waits one second and starts a fresh LoadVideo, retrying
        /// without limit until a request succeeds or BackBtnClick stops it. Other languages skip
        /// the request and only set isOpenVideo.
        /// </summary>
        private IEnumerator LoadVideo(bool gameQuite)
        {
            if (string.IsNullOrEmpty(VideoInfo.VideoIdStr))
            {
                yield break;
            }
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                string getUrl = string.Format("{0}{1}", AppConst.videoURL, VideoInfo.VideoIdStr);
                Debug.Log("LoadVideo.getUrl:" + getUrl);
                UnityWebRequest www = UnityWebRequest.Get(getUrl);
                yield return www.SendWebRequest();
                if (www.error!=null)
                {
                    Debug.LogError("Video url error = " + www.error);
                    yield return new WaitForSeconds(1);
                    // The retry replaces m_LoadVideoEnumerator before starting, so a later
                    // StopCoroutine reaches the running attempt.
                    m_LoadVideoEnumerator = LoadVideo(gameQuite);
                    TSingletonM<Main>.GetInstance().StartCoroutine(m_LoadVideoEnumerator);
                    yield break;
                }
                VideoInfo.VideoUrl = www.downloadHandler.text;
            }
            isOpenVideo = true;
        }

        private void __VideoPlayerError(VideoPlayer source, string message)
        {
            TSingletonM<Main>.GetInstance().StartCoroutine(m_LoadVideoEnumerator);
        }

        private void __SetLastFramInVideo()
        {
            RateSlider.value = 0.99f;
            double time = VideoInfo.VideoLenght * RateSlider.value;
            VideoPlayer.time = time;
            SetCurrentTime();
            SetTotalsTime();
            PauseVideo();
            VideoFinish = true;
            SetRePlayBtnState(false);
        }

        /// <summary>
        /// Toggles between full screen and the windowed layout with 0.8 s linear tweens of the
        /// movie and its background. IsChangeing and the input mask block clicks until the movie
        /// tween completes. ScreenState flips only in that completion callback, so code that reads
        /// it mid-tween still sees the old state.
        /// </summary>
        private void ChangeScreen()
        {
            Debug.Log("ChangeScreen");
            if (IsChangeing)
            {
                return;
            }
            __SetMaskState(true);
            IsChangeing = true;
            float time = 0.8f;
            if (ScreenState == FullScreenState.Full)
            {
                // Going windowed: the background appears and both rects return to the sizes and
                // positions captured in Init.
                MovieMask.SetActive(false);
                __SetMovieBgState(true);
                m_MovieBgRect.DOLocalMove(m_MovieBgSourcePos, time, false).SetEase(Ease.Linear);
                m_MovieBgRect.DOScale(1, time).SetEase(Ease.Linear).OnComplete(()=>
                {

                });
                MovieRawImaRect.DOLocalMove(MovieSourcePos, time, false).SetEase(Ease.Linear);
                MovieRawImaRect.DOScale(1, time).SetEase(Ease.Linear).OnComplete(() =>
                {
                    IsChangeing = false;
                    ScreenState = FullScreenState.None;
                    SetSliderState(true);
                    __SetMaskState(false);
                });
            }
            else
            {
                // Going full screen: both rects grow to ScaleRate, moving to m_MovieBgChangePos
                // and to zero, and the background hides when its tween ends.
                SetSliderState(false);
                m_MovieBgRect.DOLocalMove(m_MovieBgChangePos, time, false).SetEase(Ease.Linear);
                m_MovieBgRect.DOScale(ScaleRate, time).SetEase(Ease.Linear).OnComplete(() =>
                {
                    __SetMovieBgState(false);
                });
                MovieRawImaRect.DOLocalMove(Vector3.zero, time, false).SetEase(Ease.Linear);
                MovieRawImaRect.DOScale(ScaleRate, time).SetEase(Ease.Linear).OnComplete(() =>
                {
                    MovieMask.SetActive(true);
                    IsChangeing = false;
                    ScreenState = FullScreenState.Full;
                    MovieMask.GetComponent<Image>().color = new Color(0, 0, 0, 256);
                    __SetMaskState(false);
                });
            }
        }

        /// <summary>
        /// Puts the movie into the windowed layout instantly, without tweens. Show calls it so the
        /// hub opens windowed before any auto start switches to full screen.
        /// </summary>
        private void VideoNoneFull()
        {
            __SetMovieBgState(true);
            m_BgMask.SetActive(true);
            MovieRawImaRect.anchoredPosition = MovieSourcePos;
            MovieRawImaRect.transform.localScale = Vector3.one;
            ScreenState = FullScreenState.None;
            SetSliderState(true);
        }

        private void SetSliderState(bool state)
        {
        }

        private void SetPlayedSlider()
        {
            var rate = CalculatePlayedFraction();
            RateSlider.value = Mathf.Lerp(0, 1, rate);
        }

        private float CalculatePlayedFraction()
        {
            return 0;
        }

        private void SetCurrentTime()
        {
        }

        private void SetTotalsTime()
        {
        }

        /// <summary>
        /// Pauses and records where the drag began and the fill width for the current value. For
        /// example, value 0.25 with FillWidth 400 stores 100.
        /// </summary>
        private void OnBeginDrag(PointerEventData eventData)
        {
            PauseVideo();
            startPos = eventData.position;
            startWidth = RateSlider.value * FillWidth;
        }

        private void OnDrag(PointerEventData eventData)
        {
            SetSliderRate(eventData);
        }

        /// <summary>
        /// Applies the final drag position and seeks the player to the slider value times
        /// VideoLenght. Playback resumes unless the handle ended at 0.99 or beyond, where it stays
        /// paused.
        /// </summary>
        private void OnEndDrag(PointerEventData eventData)
        {
            SetSliderRate(eventData);
            VideoPlayer.time = VideoInfo.VideoLenght * RateSlider.value;
            if (RateSlider.value >= 0.99f)
            {
                return;
            }
            PlayVideo();
        }

        /// <summary>
        /// Converts horizontal drag distance into a slider value: start width plus delta, clamped
        /// to 0..FillWidth, then divided by FillWidth. With FillWidth 400 and start width 100, a
        /// +50 drag gives 150/400 = 0.375, and a -200 drag clamps to 0.
        /// </summary>
        private void SetSliderRate(PointerEventData eventData)
        {
            float deltaX = eventData.position.x - startPos.x;
            float widthFloat = startWidth + deltaX;
            if (widthFloat < 0)
            {
                widthFloat = 0;
            }
            else if (widthFloat > FillWidth)
            {
                widthFloat = FillWidth;
            }
            RateSlider.value = widthFloat / FillWidth;
            SetCurrentTime();
        }

        /// <summary>
        /// Leaves the topic. It plays the click sound, restores the current map's background music,
        /// stops the URL coroutine, unloads unused assets and forces a collection. It then shows
        /// the Ocean panel outside the Main scene, or the Class and MainPage panels inside it, and
        /// requests that this panel be destroyed. The scene's MapMgr row must exist, because both
        /// music lines read it.
        /// </summary>
        private void BackBtnClick()
        {
            AudioFilesBean bean = AudioFilesMgr.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Utils.GetAssetName(bean.AudioName, AssetSuffixEnum.ogg), bean.AbName);
            string audioName = Utils.GetAssetName(MapMgr.instance.GetDataById((int)TSingletonM<CustomScenesManager>.GetInstance().CurGameScene).BackGroudMusic, AssetSuffixEnum.ogg);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayMusic", audioName, MapMgr.instance.GetDataById((int)TSingletonM<CustomScenesManager>.GetInstance().CurGameScene).BGMAbname);
            m_IsBackForGame = false;
            if (m_LoadVideoEnumerator!=null)
            {
                TSingletonM<Main>.GetInstance().StopCoroutine(m_LoadVideoEnumerator);
            }
            Core.EventDispatcher.TriggerEvent("SettingEvent.ContinueMusic");

            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            UIData data = new UIData();
            if (TSingletonM<CustomScenesManager>.GetInstance().CurGameScene != GameSceneType.Main)
            {
                Core.EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.OceanPanel, data);
            }
            else
            {
                Core.EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ClassPanel, data);
                Core.EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.MainPagePanel, data);
            }
            Core.EventDispatcher.TriggerEvent<PanelType>("DestoryUIPanel", PanelType.TopicMainPanel);
        }

        private void BackBtnClick(Action action)
        {
            AudioFilesBean bean = AudioFilesMgr.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Utils.GetAssetName(bean.AudioName, AssetSuffixEnum.ogg), bean.AbName);
            string audioName = Utils.GetAssetName(MapMgr.instance.GetDataById((int)TSingletonM<CustomScenesManager>.GetInstance().CurGameScene).BackGroudMusic, AssetSuffixEnum.ogg);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayMusic", audioName, MapMgr.instance.GetDataById((int)TSingletonM<CustomScenesManager>.GetInstance().CurGameScene).BGMAbname);
            Core.EventDispatcher.TriggerEvent("SettingEvent.ContinueMusic");
            UIData data = new UIData();
            data.callback = action;
            Core.EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.OceanPanel, data);
            Core.EventDispatcher.TriggerEvent<PanelType>("DestoryUIPanel", PanelType.TopicMainPanel);
        }

        /// <summary>
        /// Tapping the movie toggles the overlay that holds the back and skip controls.
        /// </summary>
        private void MovieBtnClick()
        {
            MovieTools.gameObject.SetActive(!MovieTools.gameObject.activeSelf);
        }

        /// <summary>
        /// Manual play from the hub marks the step as Video and the visit as started from the hub.
        /// When the video reports back, ShowNextPanel then returns to the hub instead of continuing
        /// the chain. The skip button is hidden on this path.
        /// </summary>
        private void VideoBtnClick()
        {
            AudioFilesBean bean = AudioFilesMgr.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", bean.AudioName + ".ogg", bean.AbName);
            StartPlayVideo();
            VideoPanel.gameObject.SetActive(true);
            m_orderType = TopicGameType.Video;
            m_IsClickOnMain = true;
            m_skipBtn.gameObject.SetActive(false);
            StopHornSpeak();
        }

        private void __JumpTopicAfterEffect(Action action)
        {
            Core.EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.TopicInterludePanel, new UIData());
        }

        /// <summary>
        /// A replay from windowed mode first starts the tween to full screen, then clears the
        /// finished flag and switches to the playing layout.
        /// </summary>
        private void RePlayBtnClick()
        {
            if (ScreenState == FullScreenState.None)
            {
                ChangeScreen();
            }
            __PlayVideoAgain();
        }

        private void __PlayVideoAgain()
        {
            VideoFinish = false;
            SetRePlayBtnState(false);
            PlayVideo();
        }

        /// <summary>
        /// Dismisses the loading panel, shows the loading effect while m_IsSetVideoLength is false,
        /// and toggles the screen mode.
        /// </summary>
        private void __OnClickLoadingImg()
        {
            LoadingPanel.SetActive(false);
            __SetLoadEffectState(!m_IsSetVideoLength);
            ChangeScreen();
        }

        private void __SetLoadEffectState(bool state)
        {
            m_LoadingEffect.gameObject.SetActive(state);
        }

        /// <summary>
        /// Runs the parked open action once and clears it, so repeated interlude events open
        /// nothing more. While m_IsJump is set, nothing runs.
        /// </summary>
        private void __JumpToGame()
        {
            if (m_IsJump) return;
            if (m_JumpToGame != null)
            {
                m_JumpToGame();
                m_JumpToGame = null;
            }
        }

        /// <summary>
        /// Same one-shot pattern for m_JumpToTopic, triggered by the TopicStarPullToNext event.
        /// </summary>
        private void __JumpToTopic()
        {
            if (m_JumpToTopic != null)
            {
                m_JumpToTopic();
                m_JumpToTopic = null;
            }
        }

        /// <summary>
        /// Any anti-addiction state change switches the controls to the paused layout and is
        /// remembered for the check before the SDK hand-off.
        /// </summary>
        private void __AntiAddictionState(AntiPanelState state)
        {
            m_AntiOpen = state;
            SetVideoBtnState(false);
        }

        private void __SetMaskState(bool state)
        {
            m_Mask.SetActive(state);
        }
        /// <summary>
        /// Small-game panel that just reported back. It is destroyed when the next panel's callback
        /// runs, or when CloseCurrentSmallGame returns to the hub, and is then reset to None.
        /// </summary>
        PanelType m_lastPanel;

        /// <summary>
        /// Entry point when a small game, the skip button or the SDK resume reports back. isFinish
        /// becomes m_AutoEnter, which both allows step reporting and lets the next game skip the
        /// interlude.
        /// </summary>
        private void StartNextGameInOrder(PanelType lastPanel, bool isFinish)
        {
            m_AutoEnter = isFinish;
            m_lastPanel = lastPanel;
            ShowNextGame();
        }

        /// <summary>
        /// Chooses the next step from the type of the step just finished. Video goes to slot 0's
        /// game, Question to slot 1's, AnimalGame to the scene course, Scene to the word card and
        /// Card to slot 2's game; WordGame returns to the hub. For game ids 0, 5, 2 the order is
        /// video, question, pair game, scene course, word card, word train, then the hub. Video,
        /// Scene and Card clear m_AutoEnter, so their next panel opens behind the interlude.
        /// </summary>
        void ShowNextGame()
        {
            List<GameWarp> list = PracticeMainProxy.GetGameData();
            switch (m_orderType)
            {
                case TopicGameType.Video:
                    SendTopicStep(TOPIC_STEP.Video);
                    m_AutoEnter = false;
                    int gameid = list[0].GameId;
                    ShowNextPanel(gameid);
                    break;
                case TopicGameType.Question:
                    SendTopicStep(TOPIC_STEP.Answer);
                    gameid = list[1].GameId;
                    ShowNextPanel(gameid);
                    break;
                case TopicGameType.AnimalGame:
                    SendTopicStep(TOPIC_STEP.Creature);
                    ShowNextPanel(0);
                    break;
                case TopicGameType.Scene:
                    SendTopicStep(TOPIC_STEP.Scene);
                    m_AutoEnter = false;
                    ShowNextPanel(0);
                    break;
                case TopicGameType.Card:
                    SendTopicStep(TOPIC_STEP.Card);
                    m_AutoEnter = false;
                    gameid = list[2].GameId;
                    ShowNextPanel(gameid);
                    break;
                case TopicGameType.WordGame:
                    SendTopicStep(TOPIC_STEP.Word);
                    CloseCurrentSmallGame();
                    break;
            }
            // This refresh runs after the next panel is requested and reactivates GamePanel. The
            // new panel's callback hides it again when it runs.
            SetTopicFinishStatus();
        }

        /// <summary>
        /// Returns to the hub: it hides the mask, shows the game panel and resumes the hub track.
        /// After the video, it hides the video panel and plays the interlude. After the scene
        /// course, it plays the interlude and destroys m_lastPanel. After anything else, it only
        /// destroys m_lastPanel.
        /// </summary>
        void CloseCurrentSmallGame()
        {
            m_Mask.SetActive(false);
            GamePanel.SetActive(true);
            m_AutoEnter = false;
            if (m_orderType == TopicGameType.Video)
            {
                if (VideoPanel.gameObject.activeSelf) { VideoPanel.gameObject.SetActive(false); }
                PracticeInterludePanel.PlayInterlude(null,false);
            }
            else if (m_orderType == TopicGameType.Scene)
            {
                PracticeInterludePanel.PlayInterlude(null,false);
                Core.EventDispatcher.TriggerEvent<PanelType>("DestoryUIPanel", m_lastPanel);
            }
            else
            {
                Core.EventDispatcher.TriggerEvent<PanelType>("DestoryUIPanel", m_lastPanel);
            }
            m_lastPanel = PanelType.None;
            __PlayTopicBackgrounMusic();
        }

        /// <summary>
        /// A visit started from the hub always ends back at the hub. Otherwise AnimalGame and Scene
        /// have fixed successors, and other types open the given game id; the default of 0 is the
        /// question game.
        /// </summary>
        void ShowNextPanel(int gameid = 0)
        {
            if (m_IsClickOnMain)
            {
                CloseCurrentSmallGame();
            }
            else if (m_orderType == TopicGameType.AnimalGame)
            {
                ShowSceneCoursesPanel();
            }
            else if (m_orderType == TopicGameType.Scene)
            {
                ShowUnlockWordPanel();
            }
            else
            {
                GamePointClick(gameid);
            }
        }

        /// <summary>
        /// Reports only while m_AutoEnter is true. The Word step also sends two word ids built from
        /// the topic id: topic 7 gives 701 and 702.
        /// </summary>
        void SendTopicStep(TOPIC_STEP step)
        {
            if (m_AutoEnter)
            {
                PracticeMainProxy.SendCompleteTopicStep((uint)VideoInfo.CurrentVideoId, (uint)step,0);
                if (step == TOPIC_STEP.Word)
                {
                    PracticeMainProxy.SendWordComplete(100 * VideoInfo.CurrentVideoId + 1, 100 * VideoInfo.CurrentVideoId + 2);
                }
            }
        }

        /// <summary>
        /// Leaves the video overlay for the hub without recording progress. OnApplicationPause also
        /// uses it when the SDK reports an incomplete playback.
        /// </summary>
        private void MovieToolsBackBtnClick()
        {
            VideoPanel.gameObject.SetActive(false);
            MovieMask.SetActive(false);
            GamePanel.SetActive(true);
            __PlayTopicBackgrounMusic();
        }

        PracticeItemState GetTopicState(int topicId)
        {
            PracticeItemState viewType = PracticeItemState.None;
            PracticeMainProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>();
            viewType = proxy.GetPracticeItemState(topicId);
            return viewType;
        }

        /// <summary>
        /// Skipping marks the video finished locally but passes isFinish false. No step is
        /// reported, and the next game opens behind the interlude.
        /// </summary>
        private void OnClickSkipBtn()
        {
            VideoFinish = true;
            SetRePlayBtnState(false);
            GamePanel.SetActive(true);
            StartNextGameInOrder(PanelType.None, false);
        }
        

        /// <summary>
        /// Mirrors the six finish flags onto the status icons. Stars count three each for the
        /// question, word and animal flags; the video and handbook flags add none. With question
        /// and word done the count is 6, and the maximum is 9.
        /// </summary>
        void SetTopicFinishStatus()
        {
            PracticeData bean = PracticeMainProxy.GetPracticeData(VideoInfo.CurrentVideoId);
            m_finishIcon1.SetActive(bean.isFinishVideo);
            m_finishIcon2.SetActive(bean.isFinishQuestion);
            m_finishIcon3.SetActive(bean.isFinishAnimal);
            m_finishIcon4.SetActive(bean.isFinishHandbook1);
            m_finishIcon5.SetActive(bean.isFinishHandbook2);
            m_finishIcon6.SetActive(bean.isFinishWord);
            int num = 0;
            if(bean.isFinishQuestion)
            {
                num += 3;
            }
            if(bean.isFinishWord)
            {
                num += 3;
            }
            if (bean.isFinishAnimal)
            {
                num += 3;
            }
            m_topStarNumText.text = num.ToString();

            GamePanel.SetActive(true);
        }

        /// <summary>
        /// Replays the spoken title with the horn icon shown. It plays the English clip and waits
        /// for its length rounded up to whole seconds. For CN, it then plays the Chinese clip, and
        /// a second wait hides the horn. Each timer id is stored in timer, so StopHornSpeak can
        /// cancel the pending one.
        /// </summary>
        private void HornBtnClick()
        {
            m_hornGo.SetActive(true);
            int videoId = VideoInfo.CurrentVideoId;
            TopiceName_enBean bean_en = TopiceName_enMgr.instance.GetDataById(videoId);
            float length = 3;
            ResMgr.LoadAssetAsync<AudioClip>(Utils.GetAssetName(bean_en.Voice, AssetSuffixEnum.ogg), bean_en.VoiceAbname, (AudioClip clip_en) =>
            {
                length = clip_en.length + 0.05f;
                m_TitleText.transform.DOScale(1, 1f).SetEase(Ease.Linear);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Utils.GetAssetName(bean_en.Voice, AssetSuffixEnum.ogg), bean_en.VoiceAbname);
                timer = TimerHeap.AddTimer((uint)Mathf.CeilToInt(length) * 1000, 0, () =>
                {
                    if (m_LanguageDefine == LanguageDefine.CN)
                    {
                        if (GetActiveSelf() == false)
                            return;
                        TopiceName_zh_CNBean bean_cn = TopiceName_zh_CNMgr.instance.GetDataById(videoId);
                        ResMgr.LoadAssetAsync<AudioClip>(Utils.GetAssetName(bean_cn.Voice, AssetSuffixEnum.ogg), bean_cn.VoiceAbname, (AudioClip clip_cn) =>
                        {
                            length = clip_cn.length + 0.05f;
                            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Utils.GetAssetName(bean_cn.Voice, AssetSuffixEnum.ogg), bean_cn.VoiceAbname);
                            timer = TimerHeap.AddTimer((uint)Mathf.CeilToInt(length) * 1000, 0, () =>
                            {
                                m_hornGo.SetActive(false);
                            });
                        });
                    }
                });
            });
        }

        /// <summary>
        /// Does nothing unless a horn timer id is stored. Otherwise it hides the horn, cancels that
        /// timer, zeroes the id and stops speech.
        /// </summary>
        private void StopHornSpeak()
        {
            if (timer > 0)
            {
                m_hornGo.SetActive(false);
                TimerHeap.DelTimer(timer);
                timer = 0;
                EventDispatcher.TriggerEvent("SettingEvent.StopSpeakSound");
            }
        }

        /// <summary>
        /// Marks the step as Scene before opening the scene course, so completing it in the chain
        /// leads to the word card.
        /// </summary>
        void ShowSceneCoursesPanel()
        {
            StopHornSpeak();
            m_orderType = TopicGameType.Scene;
            __SetMaskState(true);
            EnterSmallGame(PanelType.SceneCoursesPanel, null);
        }

        private Button m_cardBtn;
        private static TweenCallback dsb;

        /// <summary>
        /// Hub button: flags a hub-started visit, so the scene course returns here when it reports
        /// back.
        /// </summary>
        private void OnSceneBtnClick()
        {
            m_IsClickOnMain = true;
            ShowSceneCoursesPanel();
            AudioFilesBean bean = AudioFilesMgr.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", bean.AudioName + ".ogg", bean.AbName);
        }

        /// <summary>
        /// Marks the step as Card, so completing the word card in the chain leads to slot 2's game.
        /// </summary>
        void ShowUnlockWordPanel()
        {
            StopHornSpeak();
            m_orderType = TopicGameType.Card;
            __SetMaskState(true);
            EnterSmallGame(PanelType.UnlockWordPanel, null);
        }

        /// <summary>
        /// Hub button: flags a hub-started visit, so the word card returns here when it reports
        /// back.
        /// </summary>
        private void OnUnlockWordBtnClick()
        {
            m_IsClickOnMain = true;
            ShowUnlockWordPanel();
            AudioFilesBean bean = AudioFilesMgr.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", bean.AudioName + ".ogg", bean.AbName);
        }

        /// <summary>
        /// None is the windowed layout and Full the full-screen one. ChangeScreen flips between
        /// them in its tween completion callbacks.
        /// </summary>
        enum FullScreenState
        {
            None,
            Full
        }

        /// <summary>
        /// Holds the image and button of one GamePoint slot object.
        /// </summary>
        class GamePointWarp
        {
            public GamePointWarp(GameObject go)
            {
                BgIma = go.FindComponent<Image>();
                Btn = go.FindComponent<Button>();
            }

            public Image BgIma { get; private set; }

            public Button Btn { get; private set; }
        }

        /// <summary>
        /// Per-topic video data: the topic id from Show, the video key and title from
        /// InitVideoInfo, the URL from LoadVideo, and the length used for seeking. The instance
        /// field is readonly, but its properties are rewritten on every visit.
        /// </summary>
        class VideoInfoWarp
        {
            public int CurrentVideoId { get; set; }

            public string VideoIdStr { get; set; }

            public string VideoUrl { get; set; }

            public string TitleStr { get; set; }

            public double VideoLenght { get; set; }
        }

        #endregion
    }
}
