/*
 * Drives an encyclopedia screen of topic videos. Init finds the prefab's widgets and builds one
 * grid item per topic record, sorted into four groups (records are loaded only when the language
 * is CN). A coroutine then binds those items to their topic IDs over several frames. Title tabs
 * scroll the content to a fixed offset per group, and TV key events move a highlight between the
 * tab row and a two-row item grid; per-group counts turn a group and slot into an index in the
 * shared item lists. Opening a video is debounced and gated on its map's asset module before
 * practice mode is entered, while other methods run a voiced title intro before handing a URL to
 * the SDK player and keep a seek slider, time labels, play/pause buttons and background music in
 * step with a VideoPlayer.
 */
using System.Collections;
using System.Collections.Generic;
using Core;
using DG.Tweening;
using ExcelParser;
using ResourceLoader;
using proxy;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;
using Slider = UnityEngine.UI.Slider;
using UnityEngine.Video;

namespace UI
{
    public class EncyclopePanel : UIBase
    {
        /// <summary>
        /// Pairs a title tab's button with its check image; OnVideoChangeTabs shows the check image
        /// only on the selected tab.
        /// </summary>
        public class TitleBtnClass
        {
            public Button button;
            public Transform checkImg;
        }

        /// <summary>
        /// Values 0–4 equal tab indices: the click handlers pass them to OnVideoChangeTabs, which
        /// uses a value to index v_titleTabs, to select group value+1 and to pick voice ID
        /// 410001+value.
        /// </summary>
        public enum VideoType
        {
            Video001 = 0,
            Video002 = 1,
            Video003 = 2,
            Video004 = 3,
            Video005 = 4,
        };

        public enum SoundState
        {
            None = 0,
            TitlePlay = 1,
            TitlePause = 2,
            ContentPlay = 3,
            ContentPause = 4,
            Finish = 5,
        }

        public const string MsgOpenKnowledgePanel = "KnowledgeMainPanel.MsgOpenKnowledgePanel";
        public const string MsgPlayUnLockEffect = "KnowledgeMainPanel.MsgPlayUnLockEffect";
        /// <summary>
        /// Event this panel subscribes to in AddNotify; its VideoInfoWarp payload goes to
        /// OnOpenVideoPanel.
        /// </summary>
        public const string MsgOpenVideoPanel = "KnowledgeMainPanel.MsgOpenVideoPanel";

        public Transform v_contentPanel;
        public Transform v_titlePanel;
        public Button m_backBtn;

        public TitleBtnClass v_ocean001Title = new TitleBtnClass();
        public TitleBtnClass v_ocean002Title = new TitleBtnClass();
        public TitleBtnClass v_ocean003Title = new TitleBtnClass();
        public TitleBtnClass v_ocean004Title = new TitleBtnClass();
        public TitleBtnClass v_ocean005Title = new TitleBtnClass();
        /// <summary>
        /// Filled in Init with the five tabs in order, so index i matches VideoType value i.
        /// </summary>
        public TitleBtnClass[] v_titleTabs = new TitleBtnClass[5];

        /// <summary>
        /// Set by the first Show after RefreshDataSort runs; later Shows only refresh purchase info
        /// instead of re-sorting.
        /// </summary>
        public bool m_bInitData = false;
        public bool m_bInitTitleSuc = false;
        public bool m_bInitContentSuc = false;


        /// <summary>
        /// Minimum seconds between two accepted video-open events; clickTime holds the time of the
        /// last accepted one.
        /// </summary>
        private float duration = 0.5f;
        private float clickTime;

        /// <summary>
        /// Grid item transforms in creation order: all of group 1, then group 2, and so on, which
        /// is the order every index sum over m_videoItemsNumDic relies on.
        /// </summary>
        private List<Transform> v_itemList = new List<Transform>();

        private Transform v_dataItemContent;
        /// <summary>
        /// Template item cloned by GeneVideoItems; it sits under bg1 and each clone is reparented
        /// to its own group's bg container.
        /// </summary>
        private Transform v_dataItemMode;

        /// <summary>
        /// Tab index last chosen through OnVideoChangeTabs.
        /// </summary>
        public int v_curKnowledgeType = 0;
        private int v_selectType;

        private VideoInfoItem.VideoInfoWarp VideoInfo = new VideoInfoItem.VideoInfoWarp();
        /// <summary>
        /// Topic IDs in display order, parallel to v_itemList; LoadDataForTv passes entry i to item
        /// i.
        /// </summary>
        public List<int> v_curShowDataID = new List<int>();
        public List<TopicBean> v_curShowBean = new List<TopicBean>();

        /// <summary>
        /// Maps group 1–4 to the number of topics in it; RefreshDataSort counts by AssetModule, and
        /// item creation, selection lists and key navigation all read it.
        /// </summary>
        private Dictionary<int, int> m_videoItemsNumDic = new Dictionary<int, int>();
        /// <summary>
        /// Content x offset showing the start of each group, keyed 1–4; OnClickVideo001–004 use the
        /// same values directly.
        /// </summary>
        private Dictionary<int, float> m_videoMapStartXDic = new Dictionary<int, float>();
        /// <summary>
        /// VideoInfoItem components in v_itemList order, appended two per frame by LoadDataForTv,
        /// so it can be shorter than v_itemList until that coroutine ends.
        /// </summary>
        private List<VideoInfoItem> m_videoInfoList = new List<VideoInfoItem>();

        public LanguageDefine m_curSoundLang;

        /// <summary>
        /// Zero-based tab the TV highlight refers to; the group number is this plus one.
        /// </summary>
        private int m_iSelectTabidx;
        /// <summary>
        /// Slot within the current tab's items: even values are the top row, odd values the bottom
        /// row, and slot/2 is the column.
        /// </summary>
        private int m_iSelectUIidx;
        /// <summary>
        /// Set when the TV confirm key opens an unlocked item; while true further confirms are
        /// ignored until back, a rejected open, closing the movie or an app resume clears it.
        /// </summary>
        private bool m_bIsPlaying;
        /// <summary>
        /// True when TV focus is on the tab row, false when it is on the item grid.
        /// </summary>
        private bool m_bOprTop = true;
        /// <summary>
        /// Set by a key-down while this panel is the TV target, so a key-up is acted on only after
        /// such a key-down.
        /// </summary>
        private bool m_bCanDealUpEvent;
        private bool m_bIsQuit;
        /// <summary>
        /// Set on resume when the SDK reports the video incomplete; the next back key is consumed
        /// to clear it instead of leaving the panel.
        /// </summary>
        private bool m_bIsBiliBack;

        public InfinityGridLayoutGroup v_infinity;

        //业务
        private List<GameObject> m_tvTabSelectList = new List<GameObject>();
        /// <summary>
        /// Actions matching m_tvTabSelectList by index, invoked when TV navigation changes tab.
        /// </summary>
        private List<UnityAction> m_tvTabActionList = new List<UnityAction>();
        /// <summary>
        /// Select highlight objects of the current tab's items, rebuilt by RefreshSelectList; the
        /// list index equals m_iSelectUIidx.
        /// </summary>
        private List<GameObject> m_tvButtonSelectList = new List<GameObject>();

        /// <summary>
        /// Only sets UIBase properties; every widget lookup waits for Init, which receives the
        /// panel's GameObject.
        /// </summary>
        public EncyclopePanel()
        {
            LayerType = UILayerType.Top;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_encyclopepanel";
            AssetName = "EncyclopePanel.prefab";
            HideNeedDestory = false;
        }

        /// <summary>
        /// Finds each widget by its path in the prefab and wires listeners before building the
        /// grid. RefreshDataSort must run before GeneVideoItems because the grid is sized from the
        /// group counts it fills, and the start offsets are set before any navigation reads them.
        /// </summary>
        public override void Init(GameObject go)
        {
            base.Init(go);
            m_backBtn = Transform.Find("BackBtn").GetComponent<Button>();

            v_contentPanel = Transform.Find("VideoPanel");
            v_titlePanel = Transform.Find("VideoTitle");

            v_ocean001Title.button = Transform.Find("VideoTitle/Viewport/Content/Ocean001Title").GetComponent<Button>();
            v_ocean001Title.checkImg = Transform.Find("VideoTitle/Viewport/Content/Ocean001Title/Check");
            v_ocean002Title.button = Transform.Find("VideoTitle/Viewport/Content/Ocean002Title").GetComponent<Button>();
            v_ocean002Title.checkImg = Transform.Find("VideoTitle/Viewport/Content/Ocean002Title/Check");
            v_ocean003Title.button = Transform.Find("VideoTitle/Viewport/Content/Ocean003Title").GetComponent<Button>();
            v_ocean003Title.checkImg = Transform.Find("VideoTitle/Viewport/Content/Ocean003Title/Check");
            v_ocean004Title.button = Transform.Find("VideoTitle/Viewport/Content/Ocean004Title").GetComponent<Button>();
            v_ocean004Title.checkImg = Transform.Find("VideoTitle/Viewport/Content/Ocean004Title/Check");
            v_ocean005Title.button = Transform.Find("VideoTitle/Viewport/Content/Ocean005Title").GetComponent<Button>();
            v_ocean005Title.checkImg = Transform.Find("VideoTitle/Viewport/Content/Ocean005Title/Check");

            v_dataItemContent = Transform.Find("VideoPanel/Viewport/Content");
            v_dataItemMode = Transform.Find("VideoPanel/Viewport/Content/bg1/Item");

            MovieRawImaRect = Transform.FindComponent<RectTransform>("MovieTexture");
            // Unscaled movie size, kept so FullScreen can derive a scale from the canvas width.
            MovieSourceSize = MovieRawImaRect.sizeDelta;
            MovieRawIma = Transform.FindComponent<RawImage>("MovieTexture");
            AudioSource = Transform.FindComponent<AudioSource>("VideoPlayer");
            VideoPlayer = Transform.Find("VideoPlayPanel/VideoPlayer").GetComponent<VideoPlayer>();
            VideoPanel = Transform.Find("VideoPlayPanel").gameObject;
            RePlayBtn = Transform.FindComponent<Button>("RePlayBtn");
            MovieBtn = Transform.FindComponent<Button>("MovieBtn");
            m_LoadingEffect = Transform.Find("VideoPlayPanel/MovieTexture/LoadingEffect").gameObject;
            MovieMask = Transform.FindGo("MovieMask");
            m_TopicTitle = Transform.Find("TopicTitle").gameObject;
            m_TitleImg = m_TopicTitle.transform.Find("TopicBg").GetComponent<Image>();
            m_TitleText = m_TopicTitle.transform.Find("TitleText").GetComponent<LocalizedText>();
            m_TipsText = m_TopicTitle.transform.Find("TipsText").GetComponent<LocalizedText>();
            MovieTools = Transform.Find("VideoPlayPanel/MovieTools");
            MovieBackBtn = MovieTools.Find("Back").GetComponent<Button>();
            RateSlider = Transform.FindComponent<Slider>("RateSlider");
            SliderHandleGo = Transform.FindGo("Handle");
            GameObject currentTimePanel = Transform.FindGo("CurrentTimePanel");
            CurrentMinutesTex = currentTimePanel.FindComponent<Text>("MinutesTex");
            CurrentSecondsTex = currentTimePanel.FindComponent<Text>("SecondsTex");
            GameObject totalTimePanel = Transform.FindGo("TotalTimePanel");
            TotalMinutesTex = totalTimePanel.FindComponent<Text>("MinutesTex");
            TotalSecondsTex = totalTimePanel.FindComponent<Text>("SecondsTex");
            FillRect = Transform.FindComponent<RectTransform>("Fill");
            // Full track width of the slider fill; drag code divides pointer travel in pixels by
            // it to get a slider value.
            FillWidth = FillRect.rect.width;
            PlayBtn = Transform.FindComponent<Button>("VideoPlayBtn");
            PauseBtn = Transform.FindComponent<Button>("VideoPauseBtn");
            // Seeking is driven by drag events on the slider handle through OnBeginDrag, OnDrag
            // and OnEndDrag.
            DragLisener = EventTriggerListener.Get(SliderHandleGo);
            DragLisener.onBeginDrag += OnBeginDrag;
            DragLisener.onDrag += OnDrag;
            DragLisener.onEndDrag += OnEndDrag;
            // Starts the debounce window at Init, so an open event within duration seconds of Init
            // is rejected.
            clickTime = UnityEngine.Time.time;

            v_titleTabs[0] = v_ocean001Title;
            v_titleTabs[1] = v_ocean002Title;
            v_titleTabs[2] = v_ocean003Title;
            v_titleTabs[3] = v_ocean004Title;
            v_titleTabs[4] = v_ocean005Title;

            v_ocean001Title.button.onClick.AddListener(OnClickVideo001);
            v_ocean002Title.button.onClick.AddListener(OnClickVideo002);
            v_ocean003Title.button.onClick.AddListener(OnClickVideo003);
            v_ocean004Title.button.onClick.AddListener(OnClickVideo004);
            v_ocean005Title.button.onClick.AddListener(OnClickVideo005);

            m_backBtn.onClick.AddListener(OnClickBackBtn);
            RePlayBtn.onClick.AddListener(RePlayBtnClick);
            MovieBackBtn.onClick.AddListener(MovieBtnClick);
            MovieBtn.onClick.AddListener(MovieBgClick);
            // Both buttons call through lambdas; PlayVideo has no body, so the play button's
            // visible effect comes only from elsewhere.
            PlayBtn.onClick.AddListener(() => { PlayVideo(); });
            PauseBtn.onClick.AddListener(() => { PauseVideo(); });

            // Group start offsets: group 1 begins at zero and each later group lies further left.
            m_videoMapStartXDic[1] = 0;
            m_videoMapStartXDic[2] = -4139;
            m_videoMapStartXDic[3] = -8962;
            m_videoMapStartXDic[4] = -13103;
            RefreshDataSort();
            GeneVideoItems();

            // Runs on the Main singleton's coroutine host, after GeneVideoItems has filled
            // v_itemList.
            TSingletonM<Main>.GetInstance().StartCoroutine(LoadDataForTv());
        }

        /// <summary>
        /// Shows the tab row and grid and rebuilds the TV tab lists, which also resets selection to
        /// the first tab with nothing highlighted.
        /// </summary>
        private void OnVideoTopClick()
        {
            v_contentPanel.gameObject.SetActive(true);
            v_titlePanel.gameObject.SetActive(true);
            RefreshTabList();
        }

        /// <summary>
        /// Hides or shows the tab row and grid; when hiding, the topic title appears with its tips
        /// line instead of its title line.
        /// </summary>
        private void SetPanelActive(bool bAct)
        {
            v_contentPanel.gameObject.SetActive(bAct);
            v_titlePanel.gameObject.SetActive(bAct);

            if (bAct == false)
            {
                m_TopicTitle.SetActive(true);
                m_TitleText.gameObject.SetActive(false);
                m_TipsText.gameObject.SetActive(true);

                var titleStr = VideoInfo.TitleStr;
                m_TitleText.SetLocalizationName(titleStr);
                // Scale zero keeps the title line invisible until something scales it up, as
                // __PlayTitleAudio does with a tween.
                m_TitleText.transform.localScale = Vector3.zero;
            }
        }

        /// <summary>
        /// Each Show reapplies scaling, refreshes data, and puts TV focus on the first item of
        /// group 1 with the content scrolled to its start.
        /// </summary>
        public override void Show(UIData data, System.Action showCallback)
        {
            base.Show(data, showCallback);
            m_LanguageDefine = TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage();

            // Aspect 1.5 or narrower, e.g. 1024×768 (1.33), gets panels and slider at 0.75 scale;
            // 1920×1080 (1.78) keeps scale one.
            if ((float)Screen.width / Screen.height <= 1.5f)
            {
                v_contentPanel.localScale = new Vector3(0.75f, 0.75f, 0.75f);
                v_titlePanel.localScale = new Vector3(0.75f, 0.75f, 0.75f);

                RateSlider.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
                MovieBackBtn.transform.position += Vector3.right * 4;
            }
            else
            {
                v_contentPanel.localScale = Vector3.one;
                v_titlePanel.localScale = Vector3.one;
            }

            RefeshData();
            m_bIsQuit = false;

            // Focus starts in the grid, not on the tab row.
            m_bOprTop = false;

            // OnVideoTopClick rebuilds the selection lists first, because the highlight calls
            // below work on the lists it fills.
            OnVideoTopClick();

            m_iSelectTabidx = 0;
            _SetTabSelect(-1);

            m_iSelectUIidx = 0;
            // Group 1, slot 0 gets the highlight while the tab row shows none.
            RefreshSelectList(1);
            _SetButtonSelect(0);

            v_dataItemContent.localPosition = new Vector2(0, -64);
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        /// <summary>
        /// Each listener added here is removed with the same handler in RemoveNotify.
        /// </summary>
        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener<VideoInfoItem.VideoInfoWarp>(MsgOpenVideoPanel, OnOpenVideoPanel);
            EventDispatcher.AddEventListener("PurchaseCompelete", OnPurchaseCompelete);
            EventDispatcher.AddEventListener<int>("TvInputKeyDown", TvInputKeyDown);
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
            EventDispatcher.AddEventListener<bool>(Main.OnApplicationPauseMsg, OnApplicationPause);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<VideoInfoItem.VideoInfoWarp>(MsgOpenVideoPanel, OnOpenVideoPanel);
            EventDispatcher.RemoveEventListener("PurchaseCompelete", OnPurchaseCompelete);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyDown", TvInputKeyDown);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
            EventDispatcher.RemoveEventListener<bool>(Main.OnApplicationPauseMsg, OnApplicationPause);
        }

        /// <summary>
        /// Acts only on resume (pauseStatus false): whatever the SDK reports, the panel treats
        /// playback as over, hides the tools, stops the load coroutine and resumes main page music.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            //bilibili比较特殊，会出现返回SDK之后不销毁当前页面，然后点击返回键回到游戏，并不是重新下载游戏，可以继续播放视频
            if (pauseStatus == false)
            {
                var isComplete = TSingletonM<SdkChanelUnityManager>.GetInstance().SDKVideoIsComplete();
                // An incomplete result makes TvInputKeyUp swallow the next back key.
                m_bIsBiliBack = !isComplete;
                
                Debug.Log("OnApplicationPause video complete:" + isComplete + " Finish:" + VideoFinish);

                m_bIsPlaying = false;
                VideoFinish = true;
                MovieTools.gameObject.SetActive(false);
                TSingletonM<Main>.GetInstance().StopCoroutine(m_LoadVideoEnumerator);
                OceanWorldManager.GetInstance().PlayMainPageBgm();
            }
        }

        /// <summary>
        /// Only arms key-up handling; every action happens in TvInputKeyUp.
        /// </summary>
        private void TvInputKeyDown(int keyCode)
        {
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.EncyclopePanel)
            {
                return;
            }

            m_bCanDealUpEvent = true;
        }

        /// <summary>
        /// Handles TV navigation on key release, each branch keyed by a fixed code. Input is
        /// ignored while another panel is the TV target, without a matching key-down, or while the
        /// topic title is on screen.
        /// </summary>
        private void TvInputKeyUp(int keyCode)
        {
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.EncyclopePanel)
            {
                return;
            }

            if (m_bCanDealUpEvent == false)
            {
                return;
            }

            if (m_TopicTitle.activeSelf)
            {
                return;
            }

            // Confirm: on the tab row it reopens the grid for the highlighted tab; in the grid it
            // opens the highlighted item.
            if (keyCode == 23
                || keyCode == 66)
            {
                if (m_bOprTop)
                {
                    // OnVideoTopClick resets m_iSelectTabidx to zero, so the current tab is saved
                    // and restored around it.
                    var preTab = m_iSelectTabidx;
                    OnVideoTopClick();
                    m_iSelectTabidx = preTab;
                    _SetTabSelect(m_iSelectTabidx);
                    RefreshSelectList(m_iSelectTabidx + 1);
                    _AdjustItemContentPos();
                }
                else
                {
                    if (m_bIsPlaying)
                    {
                        return;
                    }

                    if (v_contentPanel.gameObject.activeSelf)
                    {

                        // An item's global index is the count of all earlier groups plus the slot;
                        // with groups 1 and 2 holding 5 and 7 items, tab index 1 slot 3 gives 5 +
                        // 3 = 8.
                        int tmpDataIdx = 0;
                        for (int i = 1; i < m_iSelectTabidx + 1; i++)
                        {
                            tmpDataIdx += m_videoItemsNumDic[i];
                        }
                        int tmpIdx = tmpDataIdx + m_iSelectUIidx;
                        // m_videoInfoList may still be filling in LoadDataForTv; an index past its
                        // end is ignored.
                        if (tmpIdx >= m_videoInfoList.Count)
                        {
                            return;
                        }

                        // Unlock state is read before the click, so further confirms are blocked
                        // only for unlocked items.
                        m_bIsPlaying = m_videoInfoList[tmpIdx].IfVideoInfoItemUnLock();

                        m_videoInfoList[tmpIdx].OnClickItemButton();

                        // Resets the progress display to zero and hides the replay button and
                        // tools before playback.
                        if (m_bIsPlaying)
                        {
                            this.RateSlider.value = 0.0f;
                            this.CurrentMinutesTex.text = "00";
                            this.CurrentSecondsTex.text = "00";
                            this.RePlayBtn.gameObject.SetActive(false);
                            this.MovieTools.gameObject.SetActive(false);
                        }
                    }
                }
            }
            else if (keyCode == 4)
            {
                // Back: skipped once after an incomplete SDK return, otherwise the same as the
                // on-screen back button.
                if(m_bIsBiliBack == true)
                {
                    m_bIsBiliBack = false;
                    return;
                }
                OnClickBackBtn();
            }
            else if (keyCode == 21)
            {
                // Previous: on the tab row moves one tab left; in the grid moves one column left,
                // or wraps to the previous tab's last column when already in the first column.
                if (m_bOprTop)
                {
                    if (m_iSelectTabidx > 0)
                    {
                        m_iSelectTabidx--;
                        _SetTabSelect(m_iSelectTabidx);

                        // Invoking the tab action scrolls the content and rebuilds
                        // m_tvButtonSelectList for the new tab; RefreshSelectList then rebuilds it
                        // again for the same group.
                        m_tvTabActionList[m_iSelectTabidx].Invoke();
                        RefreshSelectList(m_iSelectTabidx + 1);
                        m_iSelectUIidx = 0;
                        _SetButtonSelect(-1);
                    }

                }
                else if (v_contentPanel.gameObject.activeSelf && m_iSelectUIidx > 1)
                {
                    // Two slots back is the same row one column left, e.g. slot 5 becomes 3; slots
                    // 0 and 1 fall through to the wrap branch.
                    m_iSelectUIidx -= 2;
                    if (m_iSelectUIidx < 0)
                    {
                        m_iSelectUIidx = 0;
                    }
                    _SetButtonSelect(m_iSelectUIidx);
                    _AdjustItemContentPos();
                }
                else //跳到上一个标签最后按键
                {
                    if (m_iSelectTabidx > 0)
                    {
                        m_iSelectTabidx--;
                        _SetButtonSelect(-1);

                        // pre is 0 or 1 here, the row the highlight was on, and the tab action
                        // replaces m_tvButtonSelectList, so Count below is the new tab's.
                        var pre = m_iSelectUIidx;
                        m_tvTabActionList[m_iSelectTabidx].Invoke();
                        if (v_contentPanel.gameObject.activeSelf)
                        {
                            if (pre == 0)
                            {
                                // Lands in the same row of the new tab's last column. Top row: 6
                                // items give slot 4, 7 items give slot 6, a column holding only a
                                // top item. Bottom row: 6 items give 5, and 7 items also give 5.
                                m_iSelectUIidx = m_tvButtonSelectList.Count % 2 == 0 ? m_tvButtonSelectList.Count - 2 : m_tvButtonSelectList.Count - 1;
                            }
                            else
                            {
                                m_iSelectUIidx = m_tvButtonSelectList.Count % 2 == 0 ? m_tvButtonSelectList.Count - 1 : m_tvButtonSelectList.Count - 2;
                            }
                        }

                        _SetButtonSelect(m_iSelectUIidx);
                        _AdjustItemContentPos();
                    }
                }
            }
            else if (keyCode == 22)
            {
                // Next: on the tab row moves one tab right, up to the last entry of
                // m_tvTabSelectList; in the grid moves one column right, or wraps to the next tab
                // from the last column.
                if (m_bOprTop)
                {
                    if (m_iSelectTabidx < m_tvTabSelectList.Count - 1)
                    {
                        m_iSelectTabidx++;
                        _SetTabSelect(m_iSelectTabidx);

                        m_tvTabActionList[m_iSelectTabidx].Invoke();
                        RefreshSelectList(m_iSelectTabidx + 1);
                        m_iSelectUIidx = 0;
                        _SetButtonSelect(-1);
                    }
                }
                else
                {
                    // Stepping by two keeps the row; with 7 items slot 3 goes to 5, while slots 5
                    // and 6 wrap.
                    if (m_iSelectUIidx < m_tvButtonSelectList.Count - 2)
                    {
                        m_iSelectUIidx += 2;
                        _SetButtonSelect(m_iSelectUIidx);
                        _AdjustItemContentPos();
                    }
                    else //跳到下一个标签第一个按键
                    {
                        if (m_iSelectTabidx < m_tvTabSelectList.Count - 1)
                        {

                            m_iSelectTabidx++;

                            // Computed from the old tab's list before the tab action replaces it.
                            // It is true on the last bottom slot, e.g. slot 5 of 6 items or slot 5
                            // of 7, and then the new tab starts on bottom slot 1 instead of slot
                            // 0.
                            bool bResetToFirstFromEnd = ((m_tvButtonSelectList.Count % 2 == 0) && m_iSelectUIidx == m_tvButtonSelectList.Count - 1) || ((m_tvButtonSelectList.Count % 2 == 1) && m_iSelectUIidx == m_tvButtonSelectList.Count - 2);

                            m_iSelectUIidx = 0;
                            _SetButtonSelect(-1);

                            m_tvTabActionList[m_iSelectTabidx].Invoke();
                            if (v_contentPanel.gameObject.activeSelf && bResetToFirstFromEnd)
                            {
                                m_iSelectUIidx = 1;
                            }

                            _SetButtonSelect(m_iSelectUIidx);
                        }
                    }
                }
            }
            else if (keyCode == 19)
            {
                // Up: a bottom-row slot moves to the top slot of its column; from the top row,
                // focus goes to the tab row with the current tab highlighted.
                if (!m_bOprTop)
                {
                    if (v_contentPanel.gameObject.activeSelf)
                    {
                        if (m_iSelectUIidx % 2 == 1)
                        {
                            m_iSelectUIidx--;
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
            else if (keyCode == 20)
            {
                // Down: from the tab row focus returns to the grid at the remembered slot; in the
                // grid the slot advances by one, e.g. top slot 2 to bottom slot 3, stopping at the
                // last item.
                if (m_bOprTop)
                {
                    m_bOprTop = false;
                    _SetTabSelect(-1);
                    _SetButtonSelect(m_iSelectUIidx);
                }
                else
                {
                    if (v_contentPanel.gameObject.activeSelf)
                    {
                        if (m_iSelectUIidx < (m_tvButtonSelectList.Count - 1))
                        {
                            m_iSelectUIidx++;
                        }
                    }

                    _SetButtonSelect(m_iSelectUIidx);
                }
            }
        }

        /// <summary>
        /// Shows the highlight for slot idx and hides the rest; -1 or any out-of-range value hides
        /// all.
        /// </summary>
        private void _SetButtonSelect(int idx)
        {
            for (int i = 0; i < m_tvButtonSelectList.Count; ++i)
            {
                m_tvButtonSelectList[i].SetActive(i == idx);
            }
        }

        /// <summary>
        /// Same as _SetButtonSelect but over the tab highlights, with -1 clearing them.
        /// </summary>
        private void _SetTabSelect(int idx)
        {
            for (int i = 0; i < m_tvTabSelectList.Count; ++i)
            {
                m_tvTabSelectList[i].SetActive(i == idx);
            }
        }

        /// <summary>
        /// Waits one frame, then binds each grid item's VideoInfoItem to its topic ID, yielding
        /// after every two items; 9 items spread over five frames after the first wait.
        /// </summary>
        IEnumerator LoadDataForTv()
        {
            yield return null;

            int processCount = 0;
            int tickCount = 2;

            for (int i = 0; i < v_itemList.Count; i++)
            {
                var item = v_itemList[i];
                var know = item.gameObject.GetComponent<VideoInfoItem>();
                m_videoInfoList.Add(know);
                know.OnShow(v_curShowDataID[i]);

                processCount += 1;

                if (processCount >= tickCount)
                {
                    processCount = 0;
                    yield return null;
                }
            }
        }

        /// <summary>
        /// Rebuilds m_tvButtonSelectList from the Select children of group m's items, found by
        /// skipping the counts of groups 1 to m-1 in v_itemList; the list stays empty while the
        /// grid is hidden. m must be a key of m_videoItemsNumDic or the lookup throws
        /// KeyNotFoundException.
        /// </summary>
        private void RefreshSelectList(int m)
        {
            m_tvButtonSelectList.Clear();
            int tmpIdx = 0;
            if (v_contentPanel.gameObject.activeSelf)
            {
                for (int i = 1; i < m; i++)
                {
                    tmpIdx += m_videoItemsNumDic[i];
                }

                int tmpCount = m_videoItemsNumDic[m];
                for (int i = 0; i < tmpCount; i++)
                {
                    m_tvButtonSelectList.Add(v_itemList[tmpIdx + i].transform.Find("Select").gameObject);
                }
            }
        }

        /// <summary>
        /// Clones the template once per topic into containers bg1–bg4, laying each group out in
        /// columns of two. Item j goes to x = 429 + (j/2)·654, y = -245 - (j%2)·430, so j=3 is
        /// column 1, bottom row, at (1083, -675).
        /// </summary>
        private void GeneVideoItems()
        {
            Vector3 pos = new Vector3(0, 0, 0);
            for (int i = 1; i <= 4; i++)
            {
                int tmpItemCount = m_videoItemsNumDic[i];
                Transform tmpContent = Transform.Find("VideoPanel/Viewport/Content/bg" + i);
                for (int j = 0; j < tmpItemCount; j++)
                {
                    GameObject go = UnityEngine.Object.Instantiate(v_dataItemMode.gameObject);
                    go.name = "it" + j;
                    go.transform.SetParent(tmpContent);
                    go.SetActive(true);
                    go.transform.localScale = Vector3.one;
                    go.transform.localEulerAngles = Vector3.zero;
                    RectTransform rectTransform = go.GetComponent<RectTransform>();
                    rectTransform.anchoredPosition = Vector2.zero;
                    pos.x = 429 + ((j / 2) * 654);
                    pos.y = -245 - ((j % 2) * 430);
                    rectTransform.anchoredPosition3D = pos;
                    // Appending in group order is what lets index sums over m_videoItemsNumDic
                    // address v_itemList.
                    v_itemList.Add(go.transform);
                }
            }
        }

        /// <summary>
        /// Fills the tab lists only while the tab row is active and only for tabs 1–4, so key
        /// navigation never reaches the fifth tab. Both highlights are then cleared and the slot
        /// list rebuilt for group 1.
        /// </summary>
        private void RefreshTabList()
        {
            m_tvTabSelectList.Clear();
            m_tvTabActionList.Clear();
            if (v_titlePanel.gameObject.activeSelf)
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
            _SetButtonSelect(-1);
        }

        /// <summary>
        /// Scrolls the grid to keep the highlighted column visible: columns 0 and 1 use the group's
        /// start offset, and later columns shift 650 left per column. Group 2 (start -4139) slot 6
        /// is column 3, giving -4139 - 1300 = -5439.
        /// </summary>
        private void _AdjustItemContentPos()
        {
            if (v_contentPanel.gameObject.activeSelf)
            {
                int tmpCol = m_iSelectUIidx / 2;

                float startX = m_videoMapStartXDic[m_iSelectTabidx + 1];

                if (tmpCol <= 1)
                {
                    v_dataItemContent.localPosition = new Vector2(startX, -64);
                }
                else if (m_iSelectTabidx == 3 && m_iSelectUIidx >= (m_tvButtonSelectList.Count - 2))//如果是第四组最后一个
                {
                    // The last column of group 4 uses a fixed offset instead of the per-column
                    // formula.
                    v_dataItemContent.localPosition = new Vector2(-15350, -64);
                }
                else
                {
                    v_dataItemContent.localPosition = new Vector2(startX - (650 * (tmpCol - 1)), -64);
                }
            }
        }

        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);


        }

        /// <summary>
        /// Has every bound item refresh its purchase info after a purchase event.
        /// </summary>
        private void OnPurchaseCompelete()
        {
            foreach (var i in m_videoInfoList)
            {
                i.UpdatePurchaseInfo();
            }
        }

        /// <summary>
        /// The first call sorts and counts; later calls refresh the bound items' purchase info.
        /// </summary>
        private void RefeshData()
        {
            if (m_bInitData)
            {
                foreach (var item in m_videoInfoList)
                {
                    item.UpdatePurchaseInfo();
                }
            }
            else
            {
                RefreshDataSort();
                m_bInitData = true;
            }
        }

        /// <summary>
        /// Rebuilds the sorted topic list, the ID list and the per-group counts. Records load only
        /// for CN; for other languages the counts stay zero and the lists empty, so no grid items
        /// are generated.
        /// </summary>
        private void RefreshDataSort()
        {
            // Keys 1–4 must exist before the counting below reads them through the indexer.
            m_videoItemsNumDic[1] = m_videoItemsNumDic[2] = m_videoItemsNumDic[3] = m_videoItemsNumDic[4] = 0;
            v_curShowDataID.Clear();
            v_curShowBean.Clear();

            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                var tmpDictData = DataMgrBase<TopicMgr>.instance.idDataDic;
                foreach (var item in tmpDictData)
                {
                    TopicBean tmpitem = (TopicBean)item.Value;
                    v_curShowBean.Add(tmpitem);
                }

                // Bubble passes over adjacent pairs. Each step swaps when the left record has the
                // larger KnowledgeSort, then swaps again when the left record has the larger
                // ID/100; for example, ID 203 is in hundred 2.
                for (int i = 0; i < v_curShowBean.Count - 1; i++)
                {
                    for (int j = 0; j < v_curShowBean.Count - i - 1; j++)
                    {
                        if (v_curShowBean[j].KnowledgeSort > v_curShowBean[j + 1].KnowledgeSort)
                        {
                            var tmpdata = v_curShowBean[j];
                            v_curShowBean[j] = v_curShowBean[j + 1];
                            v_curShowBean[j + 1] = tmpdata;
                        }

                        if (v_curShowBean[j].ID / 100 > v_curShowBean[j + 1].ID / 100)
                        {
                            var tmpdata = v_curShowBean[j];
                            v_curShowBean[j] = v_curShowBean[j + 1];
                            v_curShowBean[j + 1] = tmpdata;
                        }
                    }
                }

                for (int i = 0; i < v_curShowBean.Count; i++)
                {
                    v_curShowDataID.Add(v_curShowBean[i].ID);
                    // Counts are keyed by AssetModule; a value outside 1–4 throws
                    // KeyNotFoundException on the read.
                    m_videoItemsNumDic[v_curShowBean[i].AssetModule] = m_videoItemsNumDic[v_curShowBean[i].AssetModule] + 1;
                }
            }
        }

        /// <summary>
        /// Unless the panel is quitting, plays the click sound and the tab's voice. It then marks
        /// the tab's check image and resets slot selection for group type+1.
        /// </summary>
        private void OnVideoChangeTabs(int type)
        {
            if (m_bIsQuit == false)
            {
                AudioFilesBean bean = DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
                EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", Common.Utils.GetAssetName(bean.AudioName, AssetSuffixEnum.ogg), bean.AbName);

                // Voice IDs run on from 410001 by tab, so tab index 2 asks for 410003.
                int tmpID = 410001 + type;
                EventDispatcher.TriggerEvent("SettingEvent.PlaySpeakSound",
                    TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(tmpID),
                    TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(tmpID));
            }

            for (int i = 0; i < v_titleTabs.Length; i++)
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
            RefreshSelectList(type + 1);
            m_iSelectUIidx = 0;
            _SetButtonSelect(-1);
        }

        /// <summary>
        /// Each tab handler jumps the content to its group's start offset, the values also held in
        /// m_videoMapStartXDic.
        /// </summary>
        void OnClickVideo001()
        {
            v_dataItemContent.localPosition = new Vector2(0, -64);
            v_selectType = (int)VideoType.Video001;
            OnVideoChangeTabs(v_selectType);
        }

        void OnClickVideo002()
        {
            v_dataItemContent.localPosition = new Vector2(-4139, -64);
            v_selectType = (int)VideoType.Video002;

            OnVideoChangeTabs(v_selectType);
        }

        void OnClickVideo003()
        {
            v_dataItemContent.localPosition = new Vector2(-8962, -64);
            v_selectType = (int)VideoType.Video003;

            OnVideoChangeTabs(v_selectType);
        }

        void OnClickVideo004()
        {
            v_dataItemContent.localPosition = new Vector2(-13103, -64);
            v_selectType = (int)VideoType.Video004;
            OnVideoChangeTabs(v_selectType);
        }

        void OnClickVideo005()
        {

        }

        /// <summary>
        /// Plays the click sound and silently resets to tab 1 (m_bIsQuit suppresses its voice). It
        /// then raises an event to show the main page with this panel hidden, and disarms TV
        /// key-ups.
        /// </summary>
        private void OnClickBackBtn()
        {
            AudioFilesBean bean = DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", Common.Utils.GetAssetName(bean.AudioName, AssetSuffixEnum.ogg), bean.AbName);

            m_bIsQuit = true;
            OnClickVideo001(); // 还原初始状态

            UIData data = new UIData();
            data.needHidePanelList.Add(PanelType.EncyclopePanel);
            EventDispatcher.TriggerEvent<PanelType, UIData>(
                "ShowUIPanel",
                PanelType.MainPagePanel,
                data
                );
            m_bCanDealUpEvent = false;
            m_bIsPlaying = false;
        }

        /// <summary>
        /// Rejects an event within duration seconds of the last accepted one: after one is accepted
        /// at 10.0 s, another at 10.3 s is dropped and clickTime stays 10.0. Clearing m_bIsPlaying
        /// on rejection lets the TV confirm key work again.
        /// </summary>
        private void OnOpenVideoPanel(VideoInfoItem.VideoInfoWarp obj)
        {
            if (UnityEngine.Time.time - clickTime > duration)
            {
                clickTime = UnityEngine.Time.time;
            }
            else
            {
                m_bIsPlaying = false;
                return;
            }

            VideoInfo = obj;

            // The hundreds of the video ID pick the map: ID 305 gives 3, DeepOcean01.
            int mapID = obj.CurrentVideoId / 100;
            MapType type = GetMapTypeById(mapID);
            // A map whose asset module isn't Finish doesn't open; IDs outside 1–5 map to Unknown,
            // which is also passed to the module query.
            if (GetAssetModuleStatusByMapID(type) != AssetModuleStatus.Finish)
            {
                m_bIsPlaying = false;
                return;
            }

            var practiceProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>();
            practiceProxy.IsEnterFromMain = true;
            practiceProxy.EnterPractice(obj.CurrentVideoId);
        }

        /// <summary>
        /// Translates map number 1–5 into its MapType; any other number is Unknown.
        /// </summary>
        MapType GetMapTypeById(int id)
        {
            MapType type = MapType.Unknown;
            if (id == 1)
            {
                type = MapType.Tropic01;
            }
            else if (id == 2)
            {
                type = MapType.Tropic02;
            }
            else if (id == 3)
            {
                type = MapType.DeepOcean01;
            }
            else if (id == 4)
            {
                type = MapType.Island01;
            }
            else if (id == 5)
            {
                type = MapType.FrigidZone01;
            }
            return type;
        }

        /// <summary>
        /// Tropic01 reports Finish without a query; other maps ask AssetModuleProxy with lowercase
        /// enum names, such as "maps" with "tropic02".
        /// </summary>
        AssetModuleStatus GetAssetModuleStatusByMapID(MapType mapType)
        {
            if(mapType == MapType.Tropic01)
            {
                return AssetModuleStatus.Finish;
            }
            string moduleType = ModuleType.Maps.ToString().ToLower();
            string submoduleType = mapType.ToString().ToLower();
            AssetModuleStatus state = TSingleton<ProxyManager>.GetInstance().GetProxyByType<AssetModuleProxy>().GetAssetModuleStatus(moduleType, submoduleType);
            return state;
        }

        /// <summary>
        /// For CN, fetches the playable URL from AppConst.videoURL plus the video ID string, then
        /// starts the title intro; other languages go straight to the title with the existing
        /// VideoUrl. Ends at once if the ID string is null or empty.
        /// </summary>
        private IEnumerator LoadVideo(VideoInfoItem.VideoInfoWarp VideoInfo)
        {
            if (string.IsNullOrEmpty(VideoInfo.VideoIdStr))
                yield break;

            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                //获取准确视频链接
                string getUrl = string.Format("{0}{1}", AppConst.videoURL, VideoInfo.VideoIdStr);
                using (UnityWebRequest www = UnityWebRequest.Get(getUrl))
                {
                    yield return www.SendWebRequest();
                    // On a request error, waits one second and starts m_LoadVideoEnumerator again
                    // before ending this run.
                    if (www.error != null)
                    {
                        Debug.LogError("Video url error = " + www.error);
                        yield return new WaitForSeconds(1.0f);
                        TSingletonM<Main>.GetInstance().StartCoroutine(m_LoadVideoEnumerator);
                        yield break;
                    }
                    // The whole response body is taken as the video URL.
                    VideoInfo.VideoUrl = www.downloadHandler.text;
                    www.Dispose();
                }
            }

            __SetTopicTitle(VideoInfo);
        }

        /// <summary>
        /// Restarts the stored load coroutine when the player reports an error.
        /// </summary>
        void __VideoPlayerError(VideoPlayer source, string message)
        {
            TSingletonM<Main>.GetInstance().StartCoroutine(m_LoadVideoEnumerator);
        }

        void PlayVideo()
        {
        }
        

        /// <summary>
        /// Scales the movie to the canvas, capping width at the 16:9 width for its height. A
        /// 2400×1080 canvas is wider than 16:9, so width becomes 1920; a 1280-wide source then
        /// gives ScaleRate 1.5.
        /// </summary>
        private void FullScreen()
        {
            RectTransform canvasRect = TSingletonM<UIManager>.GetInstance().Canvas.GetComponent<RectTransform>();
            float width = canvasRect.sizeDelta.x;
            float height = canvasRect.sizeDelta.y;
            if ((width / height) > 16.0f / 9.0f)
            {
                width = height * 16.0f / 9.0f;
            }

            ScaleRate = width / MovieSourceSize.x;

            MovieRawImaRect.localScale = Vector3.one * ScaleRate;
            MovieRawImaRect.anchoredPosition = Vector2.zero;

            MovieMask.SetActive(true);
        }

        /// <summary>
        /// Hides replay, stops the player, clears the finished flag and calls PlayVideo.
        /// </summary>
        void RePlayBtnClick()
        {
            RePlayBtn.gameObject.SetActive(false);
            VideoPlayer.Stop();

            VideoFinish = false;
            PlayVideo();
        }

        /// <summary>
        /// Closes the player view: marks playback finished, stops loading, restores main page music
        /// and shows the grid again.
        /// </summary>
        void MovieBtnClick()
        {
            m_bIsPlaying = false;
            VideoFinish = true;
            VideoPlayer.Stop();

            VideoPanel.SetActive(false);
            MovieMask.SetActive(false);
            MovieTools.gameObject.SetActive(false);
            TSingletonM<Main>.GetInstance().StopCoroutine(m_LoadVideoEnumerator);
            OceanWorldManager.GetInstance().PlayMainPageBgm();
            SetPanelActive(true);
        }

        /// <summary>
        /// Shows this video's title line at zero scale and starts the voice sequence that grows it,
        /// then stops scene music before playback.
        /// </summary>
        private void __SetTopicTitle(VideoInfoItem.VideoInfoWarp VideoInfo)
        {
            m_TopicTitle.SetActive(true);
            m_TitleText.gameObject.SetActive(true);
            m_TipsText.gameObject.SetActive(false);

            var titleStr = VideoInfo.TitleStr;

            m_TitleText.SetLocalizationName(titleStr);
            m_TitleText.transform.localScale = Vector3.zero;

            __PlayTitleAudio(VideoInfo);
            //播放视频前切换场景背景声
            EventDispatcher.TriggerEvent("SettingEvent.StopMusic");
        }

        /// <summary>
        /// Plays the English title voice, then the Chinese one after it when the stored language is
        /// CN, before fading out the title and passing VideoUrl to the SDK player. The 3 s default
        /// length is replaced by each clip's length before use.
        /// </summary>
        private void __PlayTitleAudio(VideoInfoItem.VideoInfoWarp VideoInfo)
        {
            var videoId = VideoInfo.CurrentVideoId;
            var bean_en = DataMgrBase<TopiceName_enMgr>.instance.GetDataById(videoId);
            float length = 3.0f;
            TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<AudioClip>(Common.Utils.GetAssetName(bean_en.Voice, AssetSuffixEnum.ogg), bean_en.VoiceAbname, (clip_en) =>
            {
                length = clip_en.length + 0.05f;
                // Grows the title line from zero to full size over one second while the English
                // voice starts.
                m_TitleText.transform.DOScale(1, 1).SetEase(Ease.Linear);

                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound",
                    Common.Utils.GetAssetName(bean_en.Voice, AssetSuffixEnum.ogg),
                    bean_en.VoiceAbname);

                // The delay is the voice length rounded up to whole seconds, in milliseconds: a
                // 2.3 s clip gives 2.35, then 3000 ms.
                Core.TimerHeap.AddTimer((uint)(Mathf.CeilToInt(length) * 1000), 0, () => {
                    if (m_LanguageDefine == LanguageDefine.CN)
                    {
                        // If the panel was hidden meanwhile, the CN chain stops and no video
                        // starts.
                        if (GetActiveSelf() == false)
                        {
                            return;
                        }

                        var bean_cn = DataMgrBase<TopiceName_zh_CNMgr>.instance.GetDataById(videoId);
                        TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<AudioClip>(Common.Utils.GetAssetName(bean_cn.Voice, AssetSuffixEnum.ogg), bean_cn.VoiceAbname, (clip_cn) =>
                        {
                            length = clip_cn.length + 0.05f;
                            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound",
                              Common.Utils.GetAssetName(bean_cn.Voice, AssetSuffixEnum.ogg),
                              bean_cn.VoiceAbname);

                            // The title image fades over the Chinese clip's length. On completion
                            // the title hides, alpha snaps back to 1 for the next use, and the SDK
                            // plays the URL.
                            m_TitleImg.DOFade(0, length).SetEase(Ease.Linear).OnComplete(() =>
                                {
                                    m_TitleText.gameObject.SetActive(false);
                                    m_TopicTitle.SetActive(false);
                                    m_TitleImg.DOFade(1, 0);
                                    VideoFinish = false;
                                    TSingletonM<SdkChanelUnityManager>.GetInstance().SDKVideoPlay(VideoInfo.VideoUrl);
                                });
                        });
                    }
                    else
                    {
                        // Non-CN languages fade over the English clip's length and then play
                        // directly.
                        m_TitleImg.DOFade(0, length).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            m_TitleText.gameObject.SetActive(false);
                            m_TopicTitle.SetActive(false);
                            m_TitleImg.DOFade(1, 0);
                            TSingletonM<SdkChanelUnityManager>.GetInstance().SDKVideoPlay(VideoInfo.VideoUrl);
                        });
                    }
                });
            });
        }

        #region
        private VideoPlayer VideoPlayer;
        RawImage MovieRawIma;
        private RectTransform MovieRawImaRect;
        private Vector2 MovieSourceSize;
        GameObject VideoPanel;
        private AudioSource AudioSource;
        private Button RePlayBtn;
        private Button MovieBtn;
        private GameObject m_LoadingEffect;

        private IEnumerator m_LoadVideoEnumerator;

        private GameObject MovieMask;
        private GameObject m_TopicTitle;
        private Image m_TitleImg;

        private LocalizedText m_TitleText;
        private LocalizedText m_TipsText;


        private float ScaleRate;

        /// <summary>
        /// True when playback is over or not running; the drag handlers ignore input while it is
        /// set, and SetCurrentTime pins the slider to the end.
        /// </summary>
        bool VideoFinish = false;

        private LanguageDefine m_LanguageDefine;
        #endregion

        #region GuideVideoPlayer
        private Transform MovieTools;
        private Button MovieBackBtn;
        private Slider RateSlider;
        private EventTriggerListener DragLisener;
        private GameObject SliderHandleGo;
        private Text CurrentMinutesTex;
        private Text CurrentSecondsTex;
        private Text TotalMinutesTex;
        private Text TotalSecondsTex;
        private Button PlayBtn;
        private Button PauseBtn;
        private Vector2 startPos;
        private float startWidth;
        private float FillWidth;
        private RectTransform FillRect;
        private int filmIndex;
        private bool m_isSetVideoLength;
        #endregion

        /// <summary>
        /// Taps on the movie toggle the control tools on and off.
        /// </summary>
        private void MovieBgClick()
        {
            MovieTools.gameObject.SetActive(!MovieTools.gameObject.activeSelf);
        }

        /// <summary>
        /// Mirrors the playback position on the slider; the -1 sentinel leaves the slider unchanged
        /// while the video reports no frames.
        /// </summary>
        private void SetPlayedSlider()
        {
            float fraction = CalculatePlayedFraction();
            if (fraction == -1f)
            {
                // 当获取不到比例的时候就不更新 slider 
                // 当电影打不开的时候也是不显示加载效果(显示加载效果会因为 slider 没有显示导致无法拖拽)
                // 这个判断条件可以避免 视频没有加载处理时候的 获取比例时 frameCount 等为 0 的意外报错
                
                
                return;
            }

            RateSlider.value = Mathf.Lerp(0.0f, 1f, fraction);
        }

        /// <summary>
        /// Fraction of frames played, e.g. frame 150 of 600 gives 0.25; returns -1 when frameCount
        /// is zero, so the division never runs on zero.
        /// </summary>
        private float CalculatePlayedFraction()
        {
            //VideoPlayer.frameCount:这个视频的总帧数  VideoPlayer.frame当前播放的第几帧
            if (VideoPlayer.frameCount == 0)
            {
                return -1;
            }
            return VideoPlayer.frame / (float)VideoPlayer.frameCount;
        }

        /// <summary>
        /// Writes the total length as two-digit minutes and seconds: 125.6 s gives "02" and "06".
        /// Skipped while length is zero.
        /// </summary>
        private void SetTotalsTime()
        {
            if (VideoPlayer.length == 0)
            {
                return;
            }

            string totalMinutes = Mathf.Floor((float)VideoPlayer.length / 60).ToString("00");
            string totalSecond = System.Math.Round(VideoPlayer.length % 60).ToString("00");


            TotalMinutesTex.text = totalMinutes;
            TotalSecondsTex.text = totalSecond;
        }

        /// <summary>
        /// Pauses, then records where the drag started as a pointer position and as a fill width,
        /// which SetSliderRate adds pointer movement to.
        /// </summary>
        private void OnBeginDrag(PointerEventData eventData)
        {
            if (VideoFinish == true)
            {
                return;
            }
            PauseVideo();
            startPos = eventData.position;
            startWidth = RateSlider.value * FillWidth;
        }

        /// <summary>
        /// Cleared after a seek and set again when a seek reaches the end.
        /// </summary>
        bool m_onEndDrag = true;
        private void OnDrag(PointerEventData eventData)
        {
            if (VideoFinish == true)
            {
                return;
            }
            SetSliderRate(eventData);
        }

        /// <summary>
        /// Seeks to VideoLenght times the slider value. A value of 0.99 or more counts as the end:
        /// it pauses and shows replay with both play buttons hidden instead of resuming.
        /// </summary>
        private void OnEndDrag(PointerEventData eventData)
        {
            if (VideoFinish == true)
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
            }
            else
            {
                PlayVideo();
            }
        }

        /// <summary>
        /// Hides replay and switches the buttons to the paused state, which also resumes background
        /// music.
        /// </summary>
        private void PauseVideo()
        {
            RePlayBtn.gameObject.SetActive(false);
            SetVideoBtnState(false);
        }

        /// <summary>
        /// New value is (start width + horizontal pointer travel) / FillWidth, clamped to 0–1. With
        /// FillWidth 800 and start value 0.25 the start width is 200; moving 300 right gives 500,
        /// value 0.625.
        /// </summary>
        private void SetSliderRate(PointerEventData eventData)
        {
            float moveDistace = eventData.position.x - startPos.x;

            float width = startWidth + moveDistace;

            if (width < 0)
            {
                width = 0;
            }
            else if (width > FillWidth)
            {
                width = FillWidth;
            }

            RateSlider.value = width / FillWidth;

            SetCurrentTime();
        }

        /// <summary>
        /// Current time is total length times slider value: 125.6 s at 0.5 is 62.8 s, shown as "01"
        /// and "03". Skipped while length is zero.
        /// </summary>
        private void SetCurrentTime()
        {
            if (VideoPlayer.length == 0)
            {
                return;
            }

            if (VideoFinish == true)
            {
                RateSlider.value = 1f;
            }

            double currentTime = VideoPlayer.length * RateSlider.value;
            string currentMinutes = Mathf.Floor((float)currentTime / 60).ToString("00");
            string currentSecond = System.Math.Round(currentTime % 60).ToString("00");

            CurrentMinutesTex.text = currentMinutes;
            CurrentSecondsTex.text = currentSecond;
        }

        /// <summary>
        /// true means playing: pause button visible, play button hidden, scene music stopped; false
        /// is the reverse.
        /// </summary>
        private void SetVideoBtnState(bool state)
        {
            PlayBtn.gameObject.SetActive(!state);
            PauseBtn.gameObject.SetActive(state);

            SetTopicMusicState(state);
        }

        /// <summary>
        /// 视频播放开始或暂定播放背景声（开始播放时暂停场景背景声）
        /// </summary>
        private void SetTopicMusicState(bool state)
        {
            string str = "SettingEvent.StopMusic";
            if (state == false)
            {
                str = "SettingEvent.ContinueMusic";
            }
            EventDispatcher.TriggerEvent(str);
        }
    }
}
