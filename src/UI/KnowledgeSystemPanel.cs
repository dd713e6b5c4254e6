/*
 * Runs a knowledge panel with two page-turning books. One book pairs each lesson card with a row
 * of three creature cards. The other shows twelve word cards per spread. Both are grouped by map
 * and built once in Init from the TopicMgr and WordMgr tables. Show refreshes progress, unlock and
 * download state from the proxies. The tab, map-button and page handlers then keep the highlighted
 * map button, the title and the download bar in step with the paper on show, and PageUpdate maps a
 * paper number back to a map. Creature and word images load only once a map's asset module reports
 * Finish. TvInputKeyUp adds remote-control focus over four columns (tabs, left page, right page,
 * map buttons), using highlight lists rebuilt for each page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Entity;
using proxy;
using ResourceLoader;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Slider = UnityEngine.UI.Slider;
using Common;
using Core;

namespace UI
{
    public class KnowledgeSystemPanel : UIBase
    {
        /// <summary>
        /// Static flag. Within this class it is set true in Show and false only in OnClickClose, so
        /// leaving through OnClickTopic or OnClickCreature hides the panel without clearing it.
        /// </summary>
        public static bool isShow = false;
        private Transform m_btns;
        private Transform m_mapBtns;
        private Transform m_rect;
        private Transform m_letterPanel;
        private Button backBtn;
        private Button letterBtn;
        private Button letterCloseBtn;
        private GameObject page1Obj;
        private GameObject page2Obj;
        private Transform maps;
        private GameObject words;
        private Transform m_wordBtns;
        private BookPro book2;
        private GameObject wordPage1Obj;
        private GameObject wordPage2Obj;
        private GameObject word;
        private GameObject empty2;
        private Transform wordObj;

        /// <summary>
        /// First paper number (1-based) of each map's word spreads, in map order, one entry per map
        /// among 1..totalMap that has words. OnClickWordBtn indexes it by button index and
        /// PageUpdate compares the current paper against it.
        /// </summary>
        private List<int> wordPageCountList;
        private GameObject lastShow;
        /// <summary>
        /// Map button whose child 0 (the highlight) is on in the topic book; SetButton turns it off
        /// before highlighting the next one.
        /// </summary>
        private Transform lastShowBtn;
        /// <summary>
        /// Same role as lastShowBtn for the word book's map buttons, managed by SetWordButton.
        /// </summary>
        private Transform lastWordShowBtn;
        private Transform lastContentBtn;
        private Transform lastContent;
        private Text m_title;
        private Text m_title2;
        /// <summary>
        /// Map whose download state the bar shows; SetButton and SetWordButton set it, and
        /// OnClickDownLoadBtn and UpdateMapsData read it.
        /// </summary>
        private ResourceLoader.MapType m_curMapType = ResourceLoader.MapType.Tropic01;
        /// <summary>
        /// Map captured when a download starts, so the finish callback can tell whether the bar
        /// still shows that map.
        /// </summary>
        private ResourceLoader.MapType m_curDownLoadype = ResourceLoader.MapType.Tropic01;
        public UIMapState m_mapStateObj;
        /// <summary>
        /// Latest percent reported by the download progress callback; 0 means nothing to show, and
        /// OnUpdate returns at once.
        /// </summary>
        private int m_downProcess;

        /// <summary>
        /// Topics keyed by map number 1–5 (topic ID / 100), sorted by KnowledgeSort for maps
        /// 1..totalMap. For those maps, index j here is the same card as index j in mapTopicDic and
        /// mapCreatureDic, which the refresh loops rely on.
        /// </summary>
        private Dictionary<int, List<TopicBean>> mapDic;
        private Dictionary<int, List<Transform>> mapCreatureDic; //生物按钮的Dic
        private Dictionary<int, List<Transform>> mapTopicDic; // 课题按钮的Dic
        /// <summary>
        /// Keyed by WordID: the root Image of the word's card slot. Its activeSelf is what SetWord
        /// uses to tell a card already set up from one still waiting for its map download.
        /// </summary>
        private Dictionary<int, Image> mapWordDic;
        private Dictionary<int, Image> mapWordImageDic;
        private Dictionary<int, Text> mapWordTextDic;
        /// <summary>
        /// Word beans by map number, two per topic (IDs topic*100+1 and topic*100+2), in topic
        /// KnowledgeSort order; the paging in InitWords and OnKeyOprWord is computed from these
        /// lists.
        /// </summary>
        private Dictionary<int, List<WordBean>> wordDic;
        /// <summary>
        /// Keyed by WordID: the lock overlay (slot child 2) shown while the word is not finished.
        /// </summary>
        private Dictionary<int, GameObject> wordLockDic;

        /// <summary>
        /// Maps 1..totalMap get book pages and data refreshes; the fifth map only gets a named
        /// button.
        /// </summary>
        private int totalMap = 4;

        private PurchaseProxy m_purchaseProxy;
        private GameObject empty;
        private GameObject topic;
        private Transform topicObj;
        private Transform pictureObj;
        private BookPro book;
        /// <summary>
        /// First paper number of each map's topic spreads, one per map among 1..totalMap that has
        /// topics. OnClickMapBtn and PageUpdate index it by map button index, so maps 1–4 must each
        /// have at least one topic.
        /// </summary>
        private List<int> pageCountList;
        /// <summary>
        /// Map button index last applied to the topic book, -1 for none. PageUpdate only calls
        /// SetButton when the paper's map differs from it.
        /// </summary>
        private int lastMap;
        /// <summary>
        /// Active tab: 0 topics, 1 words, 2 picture, -1 before the first OnClickType. The drag
        /// handlers drive book only when it is 0 and book2 otherwise.
        /// </summary>
        private int lastType;
        private int lastPage;
        private int lastWordMap;
        private int lastWordPage;
        /// <summary>
        /// Time since the progress bar was last refreshed; it only accumulates while m_downProcess
        /// is non-zero.
        /// </summary>
        private float m_timer;
        /// <summary>
        /// When true, the next OnClickMapBtn skips its map voice. Init and ClearForTvOpr set it, so
        /// on opening the voice Show triggers is the one heard.
        /// </summary>
        private bool isFirstOpen;
        /// <summary>
        /// AssetModuleProxy cached in Show. GetAssetModuleStatusByMapID reads it for every map
        /// except Tropic01, so that method needs Show to have run first.
        /// </summary>
        private AssetModuleProxy proxy;
        private GameObject wordShow;
        private Transform wordTrans;
        private Image wordImage;
        private Text wordText;
        /// <summary>
        /// Shared speak source taken from SoundManager; PlayWordSounds swaps its clip, replacing
        /// whatever it was playing.
        /// </summary>
        private AudioSource m_audioSource;
        /// <summary>
        /// Endless sway on the letter balloon, tagged "letterTween" so OnClickLetter can kill it by
        /// id.
        /// </summary>
        private Tween letterTween;
        private Material grayMaterial;
        /// <summary>
        /// Remote focus. The tab index (0 topics, 1 words, 2 picture) also serves as the current
        /// tab for key handling and UpdateMapsData.
        /// </summary>
        private int m_iSelectLeftBtnIdx = 0;
        /// <summary>
        /// Index into m_tvTopicSelectList (left page items); its last index is the left page-turn
        /// button.
        /// </summary>
        private int m_iSelectTopicIdx = 0;
        /// <summary>
        /// Index into m_tvCreatureSelectList (right page items); its last index is the right
        /// page-turn button.
        /// </summary>
        private int m_iSelectCreatureIdx = 0;
        /// <summary>
        /// Index of the focused map button in column 3; also the button OnClickRightBtns clicks.
        /// </summary>
        private int m_iSelecRightBtnIdx = 0;
        /// <summary>
        /// Focus column: 0 tab buttons, 1 left page, 2 right page, 3 map buttons.
        /// </summary>
        private int m_iHorizontalIdx = 0;
        /// <summary>
        /// True while remote focus sits on the download button; Up and Down are ignored then, and
        /// the activate key starts the download.
        /// </summary>
        private bool m_bSelDownState = false;
        private GameObject m_goDownStateSelect;
        /// <summary>
        /// Highlight objects for remote focus. UpdateTvTopicCreatureSelectList refills the topic,
        /// creature and right-button lists on every page change.
        /// </summary>
        private List<GameObject> m_tvLeftBtnSelectList = new List<GameObject>();
        private List<GameObject> m_tvTopicSelectList = new List<GameObject>();
        private List<GameObject> m_tvCreatureSelectList = new List<GameObject>();
        private List<GameObject> m_tvRightBtnSelectList = new List<GameObject>();
        /// <summary>
        /// Paper number → left and right page clone for the topic book, filled in InitTopics;
        /// UpdateTvTopicCreatureSelectList looks pages up here by paper.
        /// </summary>
        private Dictionary<int, Transform> m_tvPageLeftDic = new Dictionary<int, Transform>();
        private Dictionary<int, Transform> m_tvPageRightDic = new Dictionary<int, Transform>();
        /// <summary>
        /// Same mapping for the word book, filled in InitWords.
        /// </summary>
        private Dictionary<int, Transform> m_tvWordPageLeftDic = new Dictionary<int, Transform>();
        private Dictionary<int, Transform> m_tvWordPageRightDic = new Dictionary<int, Transform>();
        /// <summary>
        /// Page-turn buttons used by remote focus. Each list's last entry is the highlight of one
        /// of these.
        /// </summary>
        private Button m_tvSwordLeftBtn;
        private Button m_tvSwordRightBtn;

        /// <summary>
        /// Only sets the display and loading properties read by UIBase: top layer, the bundle and
        /// prefab names, and no destroy on hide.
        /// </summary>
        public KnowledgeSystemPanel()
        {
            LayerType = UILayerType.Top;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_knowledgesystempanel";
            AssetName = "KnowledgeSystemPanel.prefab";
            HideNeedDestory = false;
        }

        /// <summary>
        /// Walks the prefab by fixed child names and indexes, so renaming or reordering children
        /// breaks these lookups. It builds both books once, wires every button, and leaves remote
        /// focus on the first tab. Show must still run before the status-dependent refreshes.
        /// </summary>
        public override void Init(GameObject go)
        {
            base.Init(go);

            // -1 sentinels mean "nothing applied yet", so the first OnClickType, SetButton and
            // PageUpdate calls are never skipped as repeats.
            this.lastMap = -1;
            this.lastType = -1;
            this.lastPage = -1;
            this.lastWordMap = -1;
            this.lastWordPage = -1;
            this.m_downProcess = 0;

            this.m_rect = Transform.Find("Rect");
            this.topicObj = m_rect.Find("content");
            this.pictureObj = m_rect.Find("picture");
            this.m_mapBtns = topicObj.Find("mapbtns");
            this.m_btns = m_rect.Find("btns");
            this.wordObj = m_rect.Find("word");


            this.page1Obj = this.topicObj.Find("page1").gameObject;
            this.page2Obj = this.topicObj.Find("page2").gameObject;
            this.backBtn = m_rect.Find("backBtn").GetComponent<Button>();
            this.maps = topicObj.Find("maps");
            // Under "maps", child 0 holds the topic book and child 1 the placeholder that
            // OnClickMapBtn shows for map buttons 3 and 4.
            this.topic = maps.GetChild(0).gameObject;
            this.empty = maps.GetChild(1).gameObject;
            this.book = this.topic.transform.GetChild(0).GetComponent<BookPro>();
            this.m_title = topicObj.Find("title").GetComponent<Text>();
            this.m_title2 = wordObj.Find("title").GetComponent<Text>();
            this.m_wordBtns = wordObj.Find("wordbtns");
            this.wordPage1Obj = wordObj.Find("page1").gameObject;
            this.wordPage2Obj = wordObj.Find("page2").gameObject;
            // Under "words", "content" holds book2 and "empty" is the placeholder for word map
            // buttons 3 and 4.
            this.word = wordObj.Find("words/content").gameObject;
            this.empty2 = wordObj.Find("words/empty").gameObject;
            this.book2 = this.word.transform.GetChild(0).GetComponent<BookPro>();
            this.wordShow = m_rect.Find("wordshow").gameObject;
            // Popup card for a tapped word: child 0/0 is its image and child 1 its caption;
            // OnClickWord scales this transform in and out.
            this.wordTrans = wordShow.transform.GetChild(0);
            this.wordImage = wordTrans.GetChild(0).GetChild(0).GetComponent<Image>();
            this.wordText = wordTrans.GetChild(1).GetComponent<Text>();
            this.grayMaterial = m_rect.Find("gray").GetComponent<Image>().material;
            var soundManager = TSingletonM<SoundManager>.GetInstance();
            this.m_audioSource = soundManager.m_defaultSpeakSource;
            this.m_letterPanel = m_rect.Find("letter");
            this.letterBtn = m_rect.Find("qiqiu/letterBtn").GetComponent<Button>();
            this.letterCloseBtn = m_letterPanel.Find("backBtn").GetComponent<Button>();
            // Rotates the balloon 2 degrees on Z over 2 seconds, yoyo with -1 loops, so it sways
            // until killed.
            letterTween = m_rect.Find("qiqiu").DORotate(new Vector3(0, 0, 2), 2).SetEase(Ease.OutBack)
                .SetLoops(-1, LoopType.Yoyo).SetId("letterTween");
            //底部菜单
            m_mapStateObj = new UIMapState();
            // Gathers the download bar objects. The bar is later re-parented under whichever
            // section (topics or words) is visible.
            m_mapStateObj.root = m_rect.Find("MapState").gameObject;
            m_mapStateObj.needDownState = m_rect.Find("MapState/NeedDownState").gameObject;
            m_mapStateObj.updateState = m_rect.Find("MapState/UpdateState").gameObject;
            m_mapStateObj.updateText = m_rect.Find("MapState/UpdateState/Text").GetComponent<Text>();
            m_mapStateObj.updateImg = m_rect.Find("MapState/UpdateState/Slider").GetComponent<Image>();
            m_mapStateObj.downBtn = m_mapStateObj.needDownState.GetComponent<Button>();
            m_mapStateObj.downBtn.onClick.AddListener(OnClickDownLoadBtn);
            m_goDownStateSelect = m_rect.Find("MapState/NeedDownState/Select").gameObject;
            this.backBtn.onClick.AddListener(OnClickClose);
            letterBtn.onClick.AddListener(OnClickLetter);
            letterCloseBtn.onClick.AddListener(OnClickLetterClose);
            Text letterTxt = m_letterPanel.Find("Scroll View/Viewport/Content/content").GetComponent<Text>();
            string letterText = TSingleton<LocalizationConfig>.GetInstance().GetStringByName(351005);
            // The localized letter text stores escape sequences literally; they are replaced with
            // a real newline and U+3000 (ideographic space) before display.
            letterText=letterText.Replace("\\n", "\n").Replace("\\u3000", "\u3000");
            letterTxt.text = letterText;
            isFirstOpen = true;
            // Three tab buttons. The temp copy gives each lambda its own index; capturing idx
            // directly would leave all three seeing 3.
            for (var idx = 0; idx < 3; ++idx)
            {
                var dataTrans = m_btns.GetChild(idx);
                m_tvLeftBtnSelectList.Add(dataTrans.Find("Select").gameObject);
                var btn = m_btns.GetChild(idx).GetComponent<Button>();
                var temp = idx;
                btn.onClick.AddListener(
                    () =>
                    {
                        this.PlayBtnAudio();
                        OnClickType(temp);
                    });
            }
            // InitTopics must run before UpdateTvTopicCreatureSelectList(1) below, because that
            // method indexes m_tvPageLeftDic by paper 1, which InitTopics fills.
            InitTopics();
            InitWords();
            m_tvSwordLeftBtn = m_rect.Find("tvswordleft").GetComponent<Button>();
            m_tvSwordRightBtn = m_rect.Find("tvswordright").GetComponent<Button>();
            m_tvSwordLeftBtn.onClick.AddListener(OnClickSwordLeft);
            m_tvSwordRightBtn.onClick.AddListener(OnClickSwordRight);
            // Starts remote focus on the tab column with the first tab highlighted and no map
            // button highlighted.
            UpdateTvTopicCreatureSelectList(1);
            m_iHorizontalIdx = 0;
            m_iSelectLeftBtnIdx = 0;
            _SetUILeftBtnSelect(m_iSelectLeftBtnIdx);
            _SetUIRightBtnSelect(-1);
        }

        /// <summary>
        /// Builds the word book. Each map's words are laid out twelve per spread, six on the left
        /// page and six on the right, and the card lookups that SetWord and OnClickWord use are
        /// recorded. Cards are only labelled here; images and unlock state wait for SetWord.
        /// </summary>
        private void InitWords()
        {
            mapWordDic = new Dictionary<int, Image>();
            mapWordImageDic = new Dictionary<int, Image>();
            mapWordTextDic = new Dictionary<int, Text>();
            wordDic = new Dictionary<int, List<WordBean>>();
            wordPageCountList = new List<int>();
            wordLockDic = new Dictionary<int, GameObject>();
            int m_pageCount = 0;
            // Buckets for map numbers 1–5. A topic whose ID / 100 falls outside that range makes
            // the indexer below throw.
            for (int i = 1; i < 6; i++)
            {
                wordDic[i] = new List<WordBean>();
            }

            // All topics are copied and sorted by KnowledgeSort first, so each map's word list
            // follows lesson order.
            var tempList = new List<TopicBean>();
            foreach (TopicBean topic in ExcelParser.DataMgrBase<TopicMgr>.instance.idDataDic.Values)
            {
                tempList.Add(topic);
            }

            tempList.Sort(new CComparer());
            for (int i = 0; i < tempList.Count; i++)
            {
                var topicBean = tempList[i];
                // Each topic owns two words, e.g. topic 203 gives word IDs 20301 and 20302, both
                // appended to wordDic[2].
                WordBean wordBean1 = ExcelParser.DataMgrBase<WordMgr>.instance.GetDataById(topicBean.ID * 100 + 1);
                WordBean wordBean2 = ExcelParser.DataMgrBase<WordMgr>.instance.GetDataById(topicBean.ID * 100 + 2);

                wordDic[topicBean.ID / 100].Add(wordBean1);
                wordDic[topicBean.ID / 100].Add(wordBean2);
            }

            for (int i = 1; i < 6; i++)
            {
                var j = i - 1;
                // Word button j matches map 10000+j+1 and shows that map's localized name. All
                // five buttons get a click handler, but only maps up to totalMap get pages.
                Button btn = m_wordBtns.GetChild(j).GetComponent<Button>();
                MapBean data = ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById(10000 + i);
                string mapName = TSingleton<LocalizationConfig>.GetInstance().GetStringByName(data.MsgID);
                btn.transform.GetChild(1).GetComponent<Text>().text = mapName;
                var temp = j;
                btn.onClick.AddListener(() =>
                {
                    this.PlayBtnAudio();
                    OnClickWordBtn(temp);
                });
                if (i < this.totalMap + 1)
                {
                    List<WordBean> list = wordDic[i];
                    // Twelve words per spread, e.g. 14 words → CeilToInt(14/12f) = 2 spreads.
                    int pageCount = Mathf.CeilToInt(list.Count / 12f);
                    for (int k = 0; k < pageCount; k++)
                    {
                        if (k == 0)
                        {
                            // Records the first paper of this map. E.g. a first map with 2 spreads
                            // puts 1 here, and the second map starts at paper 3.
                            wordPageCountList.Add(m_pageCount + 1);
                        }

                        GameObject page1Obj = GameObject.Instantiate(wordPage1Obj);
                        GameObject page2Obj = GameObject.Instantiate(wordPage2Obj);
                        // Spread number pc lives on book pages "Page"+(2pc+1) and "Page"+(2pc+2),
                        // e.g. pc 2 → Page5 and Page6, so the book prefab must already contain
                        // that many pages.
                        Transform Page1 = word.transform.GetChild(0).Find("Page" + (m_pageCount * 2 + 1));
                        Transform Page2 = word.transform.GetChild(0).Find("Page" + (m_pageCount * 2 + 2));
                        page1Obj.transform.SetParent(Page1);
                        page2Obj.transform.SetParent(Page2);
                        page1Obj.SetActive(true);
                        page2Obj.SetActive(true);
                        // After re-parenting, scale, rotation and anchored position are reset so
                        // the clone sits flush on its page.
                        page1Obj.transform.localScale = Vector3.one;
                        page1Obj.transform.localEulerAngles = Vector3.zero;
                        page2Obj.transform.localScale = Vector3.one;
                        page2Obj.transform.localEulerAngles = Vector3.zero;
                        page2Obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                        page1Obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                        // The label shows the spread number against a fixed total written into
                        // this text.
                        page2Obj.transform.Find("page").GetComponent<Text>().text = m_pageCount + 1 + " / 9";
                        // Keyed by the 1-based paper number so remote navigation can find this
                        // spread's pages.
                        m_tvWordPageLeftDic[m_pageCount + 1] = page1Obj.transform;
                        m_tvWordPageRightDic[m_pageCount + 1] = page2Obj.transform;
                        // Drags that begin on either page are forwarded to book2 through the drag
                        // handlers, making the page itself a drag handle.
                        EventTriggerListener.Get(Page1.gameObject).onBeginDrag = OnBeginDragLeft;
                        EventTriggerListener.Get(Page1.gameObject).onEndDrag = OnEndDrag;
                        EventTriggerListener.Get(Page2.gameObject).onBeginDrag = OnBeginDragRight;
                        EventTriggerListener.Get(Page2.gameObject).onEndDrag = OnEndDrag;
                        m_pageCount++;

                        for (int m = 0; m < 6; m++)
                        {
                            // Slot m of spread k shows word k*12+m on the left page and k*12+m+6
                            // on the right. E.g. spread 1, slot 2 → words 14 and 20. Slots past
                            // the list end are not touched here.
                            int index = k * 12 + m;
                            if (index < list.Count)
                            {
                                // Slot layout: child 0/0 is the picture Image, child 1 the
                                // caption, child 2 the lock overlay.
                                Transform leftWordTrans = page1Obj.transform.Find("words").GetChild(m);
                                WordBean wordBeanData = list[index];
                                mapWordDic[wordBeanData.WordID] = leftWordTrans.GetComponent<Image>();
                                mapWordImageDic[wordBeanData.WordID] = leftWordTrans.GetChild(0).GetChild(0)
                                    .GetComponent<Image>();
                                mapWordTextDic[wordBeanData.WordID] = leftWordTrans.GetChild(1).GetComponent<Text>();
                                mapWordTextDic[wordBeanData.WordID].text = wordBeanData.WordText;
                                wordLockDic[wordBeanData.WordID] = leftWordTrans.GetChild(2).gameObject;
                                // The card also forwards drags, so a swipe that starts on a word
                                // still turns book2.
                                EventTriggerListener.Get(leftWordTrans.gameObject).onBeginDrag = OnBeginDragLeft;
                                EventTriggerListener.Get(leftWordTrans.gameObject).onEndDrag = OnEndDrag;
                            }

                            // Moves to the same slot on the right page, six words further on.
                            index += 6;
                            if (index < list.Count)
                            {
                                Transform rightWordTrans = page2Obj.transform.Find("words").GetChild(m);
                                WordBean wordBeanData = list[index];
                                mapWordDic[wordBeanData.WordID] = rightWordTrans.GetComponent<Image>();
                                mapWordImageDic[wordBeanData.WordID] = rightWordTrans.GetChild(0).GetChild(0)
                                    .GetComponent<Image>();
                                mapWordTextDic[wordBeanData.WordID] = rightWordTrans.GetChild(1).GetComponent<Text>();
                                mapWordTextDic[wordBeanData.WordID].text = wordBeanData.WordText;
                                wordLockDic[wordBeanData.WordID] = rightWordTrans.GetChild(2).gameObject;
                                EventTriggerListener.Get(rightWordTrans.gameObject).onBeginDrag = OnBeginDragRight;
                                EventTriggerListener.Get(rightWordTrans.gameObject).onEndDrag = OnEndDrag;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the topic book: three lessons per spread. The left page shows lesson cards and
        /// the right page shows each lesson's creature row. Index lists are kept aligned with
        /// mapDic for the refresh methods.
        /// </summary>
        private void InitTopics()
        {
            this.mapDic = new Dictionary<int, List<TopicBean>>();
            this.mapCreatureDic = new Dictionary<int, List<Transform>>();
            this.mapTopicDic = new Dictionary<int, List<Transform>>();
            pageCountList = new List<int>();
            // Buckets for map numbers 1–5, keyed by topic ID / 100; an ID outside that range
            // throws.
            for (int i = 1; i < 6; i++)
            {
                this.mapDic[i] = new List<TopicBean>();
                this.mapCreatureDic[i] = new List<Transform>();
                this.mapTopicDic[i] = new List<Transform>();
            }

            foreach (TopicBean topic in ExcelParser.DataMgrBase<TopicMgr>.instance.idDataDic.Values)
            {
                this.mapDic[topic.ID / 100].Add(topic);
            }

            // Only maps 1..totalMap are sorted, and only they get pages below.
            for (int i = 1; i < this.totalMap + 1; i++)
            {
                List<TopicBean> list = mapDic[i];
                list.Sort(new CComparer());
            }

            var m_pageCount = 0;
            for (int i = 1; i < 6; i++)
            {
                var j = i - 1;
                // Map button j matches map 10000+j+1; all five get a name and click handler.
                Button btn = m_mapBtns.GetChild(j).GetComponent<Button>();
                MapBean data = ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById(10000 + i);
                string mapName = TSingleton<LocalizationConfig>.GetInstance().GetStringByName(data.MsgID);
                btn.transform.GetChild(1).GetComponent<Text>().text = mapName;
                var temp = j;
                btn.onClick.AddListener(() =>
                {
                    this.PlayBtnAudio();
                    OnClickMapBtn(temp);
                });
                if (i < this.totalMap + 1)
                {
                    List<TopicBean> list = mapDic[i];
                    // Three lessons per spread, e.g. 7 topics → 3 spreads, the last with one
                    // lesson.
                    int pageCount = Mathf.CeilToInt(list.Count / 3f);

                    for (int j2 = 0; j2 < pageCount; j2++)
                    {
                        if (j2 == 0)
                        {
                            pageCountList.Add(m_pageCount + 1);
                        }

                        GameObject page1Obj = GameObject.Instantiate(this.page1Obj);
                        GameObject page2Obj = GameObject.Instantiate(this.page2Obj);
                        // Same page naming as the word book: spread pc fills "Page"+(2pc+1) and
                        // "Page"+(2pc+2) of the topic BookPro.
                        Transform Page1 = topic.transform.GetChild(0).Find("Page" + (m_pageCount * 2 + 1));
                        Transform Page2 = topic.transform.GetChild(0).Find("Page" + (m_pageCount * 2 + 2));
                        page1Obj.transform.SetParent(Page1);
                        page2Obj.transform.SetParent(Page2);
                        page1Obj.SetActive(true);
                        page2Obj.SetActive(true);
                        page1Obj.transform.localScale = Vector3.one;
                        page1Obj.transform.localEulerAngles = Vector3.zero;
                        page2Obj.transform.localScale = Vector3.one;
                        page2Obj.transform.localEulerAngles = Vector3.zero;
                        page2Obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                        page1Obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                        // Page label against a fixed total written into this text.
                        page2Obj.transform.Find("page").GetComponent<Text>().text = m_pageCount + 1 + " / 17";
                        m_tvPageLeftDic[m_pageCount + 1] = page1Obj.transform;
                        m_tvPageRightDic[m_pageCount + 1] = page2Obj.transform;
                        EventTriggerListener.Get(Page1.gameObject).onBeginDrag = OnBeginDragLeft;
                        EventTriggerListener.Get(Page1.gameObject).onEndDrag = OnEndDrag;
                        EventTriggerListener.Get(Page2.gameObject).onBeginDrag = OnBeginDragRight;
                        EventTriggerListener.Get(Page2.gameObject).onEndDrag = OnEndDrag;
                        m_pageCount++;

                        // Slot m uses child m+1 of each page clone: the lesson card on the left
                        // and its creature row on the right. E.g. spread 2, slot 0 shows topic
                        // index 6.
                        for (int m = 0; m < 3; m++)
                        {
                            int index = j2 * 3 + m;
                            Transform leftTopic = page1Obj.transform.GetChild(m + 1);
                            Transform rightTopic = page2Obj.transform.GetChild(m + 1);
                            // Slots past the last topic are hidden.
                            // UpdateTvTopicCreatureSelectList later skips hidden cards when
                            // building remote focus lists.
                            if (index >= list.Count)
                            {
                                leftTopic.gameObject.SetActive(false);
                                rightTopic.gameObject.SetActive(false);
                            }
                            else
                            {
                                // Appended in topic order, so mapCreatureDic[i][j] and
                                // mapTopicDic[i][j] belong to mapDic[i][j].
                                mapCreatureDic[i].Add(rightTopic);
                                mapTopicDic[i].Add(leftTopic);
                                this.SetTopicItem(leftTopic, list[index].ID, index);
                            }
                        }
                    }
                }
            }
        }
        private void OnClickBtns(int index)
        {

        }


        /// <summary>
        /// Starts a page drag from the left side on the active book. Multi-touch is ignored, and
        /// the tab decides which book: book for topics, book2 otherwise.
        /// </summary>
        private void OnBeginDragLeft(PointerEventData eventData)
        {
            if (Input.touches.Length > 1) return;
            if (lastType == 0)
            {
                book.OnMouseDragLeftPage();
            }
            else
            {
                book2.OnMouseDragLeftPage();
            }
        }

        /// <summary>
        /// Right-side counterpart of OnBeginDragLeft.
        /// </summary>
        private void OnBeginDragRight(PointerEventData eventData)
        {
            if (Input.touches.Length > 1) return;
            if (lastType == 0)
            {
                book.OnMouseDragRightPage();
            }
            else
            {
                book2.OnMouseDragRightPage();
            }
        }

        /// <summary>
        /// Ends the drag on the same book chosen by lastType, ignoring multi-touch.
        /// </summary>
        private void OnEndDrag(PointerEventData eventData)
        {
            if (Input.touches.Length > 1) return;
            if (lastType == 0)
            {
                book.OnMouseRelease();
            }
            else
            {
                book2.OnMouseRelease();
            }
        }
        #region 课题数据更新

        /// <summary>
        /// Handler for the "PurchaseCompelete" event. It toggles each lesson card's "lock" child
        /// from PurchaseProxy, using the mapTopicDic / mapDic index pairing. It needs
        /// m_purchaseProxy, which Show assigns.
        /// </summary>
        private void PurchaseCompelete()
        {
            for (int i = 1; i < this.totalMap + 1; i++)
            {
                List<TopicBean> list = mapDic[i];
                for (int j = 0; j < list.Count; j++)
                {
                    if (m_purchaseProxy.IsUnlockTopic(list[j].ID))
                    {
                        mapTopicDic[i][j].Find("lock").gameObject.SetActive(false);
                    }
                    else
                    {
                        mapTopicDic[i][j].Find("lock").gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes star progress and lock for every lesson card of maps 1..totalMap through
        /// SetTopic.
        /// </summary>
        private void UpdateTopicData()
        {
            for (int i = 1; i < this.totalMap + 1; i++)
            {
                List<TopicBean> list = mapDic[i];
                for (int j = 0; j < list.Count; j++)
                {
                    SetTopic(mapTopicDic[i][j], list[j].ID);
                }
            }
        }

        /// <summary>
        /// Retries creature image loading for every lesson; SetCreatureImage skips maps whose
        /// download is not finished and rows already filled.
        /// </summary>
        private void UpdateCeatureImage()
        {
            for (int i = 1; i < this.totalMap + 1; i++)
            {
                List<TopicBean> list = mapDic[i];
                for (int j = 0; j < list.Count; j++)
                {
                    SetCreatureImage(mapCreatureDic[i][j], list[j].ID);
                }
            }
        }

        /// <summary>
        /// Runs SetWord for every word in the table. Words without a slot (none was created for
        /// them) drop out in SetWord's lookup.
        /// </summary>
        private void UpdateWords()
        {
            foreach (WordBean bean in ExcelParser.DataMgrBase<WordMgr>.instance.idDataDic.Values)
            {
                SetWord(bean.WordID);
            }
        }

        /// <summary>
        /// Brings one word card up to date. A card already active only gets its lock and caption
        /// colour refreshed. An inactive card is activated, given its click handler and image only
        /// once its map's asset module reports Finish. Activating the card ensures the listener is
        /// added once.
        /// </summary>
        private void SetWord(int id)
        {
            Image image;
            // Words with no card slot (e.g. those of the fifth map) are ignored.
            if (!mapWordDic.TryGetValue(id, out image))
            {
                return;
            }

            if (image.gameObject.activeSelf)
            {
                WordBean bean = ExcelParser.DataMgrBase<WordMgr>.instance.GetDataById(id);
                // A finished word hides the lock and gets one caption colour; an unfinished word
                // shows the lock and a grey caption.
                if (TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>().GetWordsFinishStatus(id))
                {
                    wordLockDic[id].SetActive(false);
                    mapWordTextDic[id].color = new Color(0.6784314f, 0.34509805f, 0.011764706f);
                }
                else
                {
                    wordLockDic[id].SetActive(true);
                    mapWordTextDic[id].color = new Color(0.40392157f, 0.40392157f, 0.40392157f);
                }
            }
            else
            {
                // Derives the map from the word ID. E.g. 20301 / 10000 = 2 → 10002 → Tropic02.
                // Until that map reports Finish the card stays hidden and this method returns.
                AssetModuleStatus status = GetAssetModuleStatusByMapID(GetMapTypeById(id / 10000 + 10000));
                if (status != AssetModuleStatus.Finish)
                {
                    return;
                }
                // Activating the card marks it as set up, so later calls take the refresh branch
                // and no second listener is added.
                image.gameObject.SetActive(true);
                image.GetComponent<Button>().onClick.AddListener(() =>
                {
                    OnClickWord(id);
                });

                LoadWordImage(mapWordImageDic[id], id);

                WordBean data = ExcelParser.DataMgrBase<WordMgr>.instance.GetDataById(id);
                if (TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>().GetWordsFinishStatus(id))
                {
                    wordLockDic[id].SetActive(false);
                    mapWordTextDic[id].color = new Color(0.6784314f, 0.34509805f, 0.011764706f);
                }
                else
                {
                    wordLockDic[id].SetActive(true);
                    mapWordTextDic[id].color = new Color(0.40392157f, 0.40392157f, 0.40392157f);
                }
            }
        }
        #endregion
        /// <summary>
        /// Order matters: the proxies must be assigned before the refreshes, because SetTopic uses
        /// m_purchaseProxy and the status checks use proxy. OnClickType(0) then opens the topic tab
        /// (ignored if it is already the current tab), and the word cards and download bar are
        /// refreshed before the opening voice plays.
        /// </summary>
        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            // Asks the purchase panel to hide so it does not stay over this one.
            EventDispatcher.TriggerEvent("HideUIPanel", PanelType.PurchasePanel);
            this.proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<AssetModuleProxy>();
            this.m_purchaseProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>();
            isShow = true;
            this.UpdateTopicData();
            this.UpdateCeatureImage();
            // On the first Show this opens the topic tab, and with isFirstOpen set the map voice
            // is skipped.
            OnClickType(0);
            this.UpdateMapsData();
            this.UpdateWords();
            string voice_book2 = TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(451000);
            string voicebundel_book2 = TSingleton<LocalizationConfig>.GetInstance()
                .GetVoiceAssetBundelWithLanguage(451000);
            EventDispatcher.TriggerEvent("SettingEvent.PlaySpeakSound", voice_book2, voicebundel_book2);
        }

        /// <summary>
        /// Opens the letter overlay. Killing the sway tween by its id stops the balloon for the
        /// rest of the panel's life as far as this class goes.
        /// </summary>
        private void OnClickLetter()
        {
            if (Input.touches.Length > 1) return;
            PlayBtnAudio();
            DOTween.Kill("letterTween");
            this.m_letterPanel.gameObject.SetActive(true);
        }

        /// <summary>
        /// Hides the letter overlay; the back key in TvInputKeyUp does the same without the click
        /// sound.
        /// </summary>
        private void OnClickLetterClose()
        {
            this.PlayBtnAudio();
            this.m_letterPanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// Fills one lesson card once at build time: its title comes from the lesson's position in
        /// the map list, its text from the language-specific name table with literal "\n" turned
        /// into newlines. A tap opens the topic and a drag turns the page.
        /// </summary>
        private void SetTopicItem(Transform topic, int id, int index)
        {
            TopicBean bean = ExcelParser.DataMgrBase<TopicMgr>.instance.GetDataById(id);
            Text des = topic.Find("des").GetComponent<Text>();
            Text title = topic.Find("title").GetComponent<Text>();
            title.text = GetTitle(index);

            // Only the CN language uses the Chinese name table; every other language reads the
            // English one.
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                TopiceName_zh_CNBean detail = ExcelParser.DataMgrBase<TopiceName_zh_CNMgr>.instance.GetDataById(id);
                des.text = detail.Name.Replace("\\n", "\n");
            }
            else
            {
                TopiceName_enBean detail = ExcelParser.DataMgrBase<TopiceName_enMgr>.instance.GetDataById(id);
                des.text = detail.Name.Replace("\\n", "\n");
            }

            // The card is a Button, so drags starting on it are forwarded to the left-page drag to
            // keep the book swipeable.
            topic.GetComponent<Button>().onClick.AddListener(() => { OnClickTopic(id); });
            EventTriggerListener.Get(topic.gameObject).onBeginDrag = OnBeginDragLeft;
            EventTriggerListener.Get(topic.gameObject).onEndDrag = OnEndDrag;
        }

        /// <summary>
        /// Updates a lesson card's progress and lock from live proxy data. Called on every Show
        /// through UpdateTopicData.
        /// </summary>
        private void SetTopic(Transform topic, int id)
        {
            Text des = topic.Find("des").GetComponent<Text>();
            int state = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>()
                .GetPracticeAllStar(id);
            // Stars are capped at 9, e.g. 12 stars show "9 / 9" with a full slider, while 4 stars
            // give 4/9 ≈ 0.44.
            if (state > 9)
            {
                state = 9;
            }

            Text progress = topic.Find("progress").GetComponent<Text>();
            Slider slider = topic.Find("Slider").GetComponent<Slider>();
            progress.text = state + " / " + 9;
            slider.value = state / 9f;
            // Any stars switch the text to one colour; zero stars keep another.
            if (state > 0)
            {
                des.color = new Color(0.07450981f, 0.6627451f, 0.37254903f);
            }
            else
            {
                des.color = new Color(0.6862745f, 0.35686275f, 0f);
            }

            // The lock overlay mirrors PurchaseProxy.IsUnlockTopic.
            if (!m_purchaseProxy.IsUnlockTopic(id))
            {
                topic.Find("lock").gameObject.SetActive(true);
            }
            else
            {
                topic.Find("lock").gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// Fills the three creature buttons of one lesson row once its map has been downloaded.
        /// Each button stays inactive until its sprite arrives; LoadImageTextrue activates it then,
        /// so an active button counts as already done and is skipped.
        /// </summary>
        private void SetCreatureImage(Transform imageObj, int id)
        {
            TopicBean bean = ExcelParser.DataMgrBase<TopicMgr>.instance.GetDataById(id);
            // bean.Map holds the 1000x map ID, e.g. 10002, turned into a MapType before asking for
            // its status.
            AssetModuleStatus status = GetAssetModuleStatusByMapID(GetMapTypeById(bean.Map));
            if (status != AssetModuleStatus.Finish)
            {
                return;
            }

            for (int i = 0; i < 3; i++)
            {
                Button button = imageObj.GetChild(i).GetComponent<Button>();
                if (button.gameObject.activeSelf)
                {
                    continue;
                }

                // Child i shows Creature1, Creature2 or Creature3 of the lesson; the same i is
                // recovered as m_iSelectCreatureIdx % 3 in OnKeyOprCreature.
                int creature = 0;
                if (i == 0)
                {
                    creature = bean.Creature1;
                }
                else if (i == 1)
                {
                    creature = bean.Creature2;
                }
                else
                {
                    creature = bean.Creature3;
                }

                // The lambda captures this iteration's creature and the bean, and forwards drags
                // to the right-page drag.
                button.onClick.AddListener(() => { OnClickCreature(bean.Map, creature); });
                EventTriggerListener.Get(button.gameObject).onBeginDrag = OnBeginDragRight;
                EventTriggerListener.Get(button.gameObject).onEndDrag = OnEndDrag;

                LoadImageTextrue(button.GetComponent<Image>(), creature);
            }
        }

        /// <summary>
        /// Builds the lesson heading from its 0-based position within its map. CN gives the Chinese
        /// "lesson n" words for indexes 0–12 and an empty string past 12. Other languages give
        /// "Lesson " + (index+1), e.g. index 4 → "Lesson 5".
        /// </summary>
        private string GetTitle(int index)
        {
            string title = string.Empty;
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                if (index == 0)
                {
                    title = "第一课";
                }
                else if (index == 1)
                {
                    title = "第二课";
                }
                else if (index == 2)
                {
                    title = "第三课";
                }
                else if (index == 3)
                {
                    title = "第四课";
                }
                else if (index == 4)
                {
                    title = "第五课";
                }
                else if (index == 5)
                {
                    title = "第六课";
                }
                else if (index == 6)
                {
                    title = "第七课";
                }
                else if (index == 7)
                {
                    title = "第八课";
                }
                else if (index == 8)
                {
                    title = "第九课";
                }
                else if (index == 9)
                {
                    title = "第十课";
                }
                else if (index == 10)
                {
                    title = "第十一课";
                }
                else if (index == 11)
                {
                    title = "第十二课";
                }
                else if (index == 12)
                {
                    title = "第十三课";
                }
                else
                {
                    return title;
                }
            }
            else
            {
                title = "Lesson " + (index + 1);
            }

            return title;
        }

        /// <summary>
        /// Reads the practice state of a topic; OnClickTopic refuses PIS_Close.
        /// </summary>
        private PracticeItemState GetTopicState(int topicId)
        {
            PracticeMainProxy proxy = TSingleton<ProxyManager>.GetInstance()
                .GetProxyByType<PracticeMainProxy>();
            PracticeItemState state = proxy.GetPracticeItemState(topicId);
            return state;
        }

        /// <summary>
        /// Loads the word's picture sprite asynchronously from the bundle named in its row; the
        /// Image is activated only when the sprite arrives.
        /// </summary>
        private void LoadWordImage(Image image, int id)
        {
            WordBean bean = ExcelParser.DataMgrBase<WordMgr>.instance.GetDataById(id);
            ResourceManagerNew manager = TSingleton<ResourceManagerNew>.GetInstance();
            manager.LoadAssetAsync<Sprite>(Utils.GetAssetName(bean.WordPicture, AssetSuffixEnum.png),
                bean.Picture_Abname,
                (sprite) =>
                {
                    image.gameObject.SetActive(true);
                    image.sprite = sprite;
                });
        }

        /// <summary>
        /// Loads a creature card sprite asynchronously, then activates the button (which
        /// SetCreatureImage treats as "done"), sizes it natively and scales it by 0.6 × the
        /// creature's Scale. E.g. Scale 1.5 → 0.9.
        /// </summary>
        private void LoadImageTextrue(Image image, int id)
        {
            OceanCreatureBean tempBean = ExcelParser.DataMgrBase<OceanCreatureMgr>.instance.GetDataById(id);
            ResourceManagerNew manager = TSingleton<ResourceManagerNew>.GetInstance();
            manager.LoadAssetAsync<Sprite>(Utils.GetAssetName(CreatureParse.GetCard(id), AssetSuffixEnum.png),
                CreatureParse.GetCreatureSpriteAB(id),
                (sprite) =>
                {
                    image.gameObject.SetActive(true);
                    image.sprite = sprite;
                    image.SetNativeSize();
                    image.transform.localScale = new Vector3(0.6f * tempBean.Scale, 0.6f * tempBean.Scale, 1f);
                });
        }

        /// <summary>
        /// Starts downloading the map module shown in the bar. It does nothing if any download or
        /// unzip is running, or if this map is already finished or downloading. Otherwise it
        /// switches the bar to progress mode and hands remote focus to the map buttons.
        /// </summary>
        private void OnClickDownLoadBtn()
        {
            EventDispatcher.TriggerEvent("SettingEvent.PlaySpeakSound",
                TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(295000),
                TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(295000));
            AssetModuleProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<AssetModuleProxy>();

            // GetDownloadManager may be null before any download; that case counts as not running.
            var isRunning = proxy.GetDownloadManager() != null && proxy.GetDownloadManager().IsTaskRunning();
            if (isRunning || proxy.BUnZiping)
            {
                Debug.Log("当前有任务在下载中");
                return;
            }

            AssetModuleStatus status = GetAssetModuleStatusByMapID(m_curMapType);
            if (status == AssetModuleStatus.Finish || status == AssetModuleStatus.DownLoading)
            {
                return;
            }

            m_mapStateObj.needDownState.SetActive(false);
            m_mapStateObj.updateState.SetActive(true);
            // The map is captured at start so the finish callback can compare it with whatever map
            // the bar shows by then.
            this.m_curDownLoadype = this.m_curMapType;
            m_bSelDownState = false;
            _SetUIRightBtnSelect(m_iSelecRightBtnIdx);

            // The progress callback only stores the percent; OnUpdate reads it and draws it at
            // most every half second.
            Action<int, long, long> onProgress = (v, p, m) =>
            {
                m_downProcess = v;
            };

            // On finish the bar is hidden only if the user still views the downloaded map. The
            // progress is reset to 0, which stops OnUpdate, and creature and word images are
            // retried now that SetCreatureImage and SetWord may see Finish.
            Action<bool> onFinish = (isFinish) =>
            {
                if (this.m_curDownLoadype == this.m_curMapType)
                {
                    m_mapStateObj.root.SetActive(false);
                    m_mapStateObj.needDownState.SetActive(false);
                    m_mapStateObj.updateState.SetActive(false);
                }

                m_downProcess = 0;
                this.UpdateCeatureImage();
                this.UpdateWords();
            };
            // The bar starts drawn at 0% because OnUpdate draws nothing until the first non-zero
            // percent.
            m_mapStateObj.updateImg.fillAmount = 0;
            m_mapStateObj.updateText.text = 0 + "%";

            // The module and map names are the lowercase enum names, e.g. "maps" and "tropic02".
            var moduleType = ModuleType.Maps.ToString().ToLower();
            var mapType = m_curMapType.ToString().ToLower();
            proxy.DownloadAssetModule(moduleType, mapType, onProgress, onFinish);
        }

        /// <summary>
        /// Polls the stored download percent. With 0 it returns at once. Otherwise it redraws only
        /// after more than 0.5 s has built up, e.g. 37 → fill 0.37 and "37%", with values over 100
        /// clamped to a full bar.
        /// </summary>
        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);
            if (m_downProcess == 0)
            {
                return;
            }

            m_timer += deltaTime;
            if (m_timer <= 0.5f)
            {
                return;
            }

            m_timer = 0;
            if (m_downProcess > 0)
            {
                var value = m_downProcess / 100f;
                if (value >= 1)
                {
                    value = 1;
                }

                m_mapStateObj.updateImg.fillAmount = Mathf.Clamp(value, 0, 1);
                m_mapStateObj.updateText.text = m_downProcess + "%";
            }
        }

        /// <summary>
        /// Turns a map ID 10001–10005 into its MapType; any other ID gives MapType.Unknown, which
        /// the callers pass on unchanged.
        /// </summary>
        private MapType GetMapTypeById(int id)
        {
            MapType type = MapType.Unknown;

            if (id == 10001)
            {
                type = MapType.Tropic01;
            }
            else if (id == 10002)
            {
                type = MapType.Tropic02;
            }
            else if (id == 10003)
            {
                type = MapType.DeepOcean01;
            }
            else if (id == 10004)
            {
                type = MapType.Island01;
            }
            else if (id == 10005)
            {
                type = MapType.FrigidZone01;
            }

            return type;
        }

        /// <summary>
        /// Shows a word popup if the word is finished. The popup copies the card's loaded sprite
        /// and caption, grows over 0.5 s, plays the word's voice, then shrinks from 2 s and hides
        /// on completion, about 2.5 s in all.
        /// </summary>
        private void OnClickWord(int id)
        {
            if (Input.touches.Length > 1) return;
            // Taps are ignored while either book is being dragged or is animating a page turn, so
            // a swipe does not also open something.
            if (book.pageDragging || book.tweening || book2.pageDragging || book2.tweening)
            {
                return;
            }

            // An unfinished word only shows a localized notice and plays a voice.
            if (!TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>().GetWordsFinishStatus(id))
            {
                TSingleton<DialogSystem>.GetInstance()
                    .ShowNoticePanel(TSingleton<LocalizationConfig>.GetInstance().GetStringByName(351007));
                string voice_noshop =
                    TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(450001);
                string voicebundel_noshop = TSingleton<LocalizationConfig>.GetInstance()
                    .GetVoiceAssetBundelWithLanguage(450001);
                EventDispatcher.TriggerEvent("SettingEvent.PlaySpeakSound", voice_noshop, voicebundel_noshop);
                return;
            }

            // Starts from scale zero so each tap replays the grow animation.
            wordTrans.localScale = Vector3.zero;
            wordShow.SetActive(true);
            wordTrans.DOScale(Vector3.one, 0.5f);
            PlayWordSounds(id);
            wordImage.sprite = mapWordImageDic[id].sprite;
            wordText.text = mapWordTextDic[id].text;
            wordTrans.DOScale(Vector3.zero, 0.5f).SetDelay(2f).OnComplete(() => { wordShow.SetActive(false); });
        }

        /// <summary>
        /// Opens a creature from its card. A locked creature goes to the parent check panel, which
        /// is given the value 82 and an action that opens the shop. If the creature's map is the
        /// current scene the player watches it; maps below 10004 trigger a scene load. Map IDs from
        /// 10004 up return early and leave the panel open.
        /// </summary>
        private void OnClickCreature(int map, int id)
        {
            if (Input.touches.Length > 1) return;
            if (book.pageDragging || book.tweening || book2.pageDragging || book2.tweening)
            {
                return;
            }
            PlayBtnAudio();

            PurchaseProxy proxy = TSingleton<ProxyManager>.GetInstance()
                .GetProxyByType<PurchaseProxy>();

            if (!proxy.IsUnlockCreature(id))
            {
                UnityAction action = () => { EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.ShopPanel, new UIData()); };
                EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.ParentCheckPanel, new UIData { data = new object[] { 82, action } });
                return;
            }

            // Compares against the current scene's enum value as an int, so scene values must
            // equal map IDs like 10001.
            if (map == (Int32) (TSingletonM<CustomScenesManager>.GetInstance().CurGameScene))
            {
                // If no entity with that ID is in the scene, only an error with the ID is logged
                // and the panel still closes.
                EntityParent entityParent = TSingleton<CreatureEntityManager>.GetInstance().GetEntityById((UInt32) id);
                if (entityParent != null)
                {
                    MyselfEntity myself = OceanWorldManager.GetInstance().MyselfEntity;
                    myself.WatchCreature(entityParent);
                }
                else
                {
                    Debug.LogError("id ==="+ id);
                }
            }
            else
            {
                if (map >= 10004)
                {
                    return;
                }

                // Leaving for another map destroys OceanPanel and asks GameProxy to load that
                // map's scene, passing the creature ID.
                EventDispatcher.TriggerEvent("DestoryUIPanel", PanelType.OceanPanel);
                TSingleton<ProxyManager>.GetInstance().GetProxyByType<GameProxy>().OnRequestLoginGameScene(map, id);
            }
            // Remote state is reset before hiding so the panel reopens at map 0, paper 1.
            ClearForTvOpr();
            EventDispatcher.TriggerEvent("HideUIPanel", PanelType.KnowledgeSystemPanel);
        }

        /// <summary>
        /// Opens a lesson after several checks in this order: topic asset download (Tropic01
        /// lessons except ID 112), console mode, purchase unlock, practice state. Only when all
        /// pass are the panel and its remote state reset and practice entered.
        /// </summary>
        private void OnClickTopic(int id)
        {
            if (Input.touches.Length > 1) return;
            if (book.pageDragging || book.tweening || book2.pageDragging || book2.tweening)
            {
                return;
            }
            PlayBtnAudio();

            TopicBean bean = ExcelParser.DataMgrBase<TopicMgr>.instance.GetDataById(id);
            // Only lessons of map 10001 other than ID 112 need their own topic module. The module
            // name comes from the lesson's AssetModule cast to MapType and lowercased.
            if (bean.Map == 10001 && id != 112)
            {

                string moduleType = ModuleType.Topics.ToString().ToLower();
                string mapType = ((MapType)bean.AssetModule).ToString().ToLower();
                var proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<AssetModuleProxy>();
                if (proxy.GetAssetModuleStatus(moduleType, mapType) != AssetModuleStatus.Finish)
                {
                    ClearForTvOpr();
                    EventDispatcher.TriggerEvent("HideUIPanel", PanelType.KnowledgeSystemPanel);
                    UIData data = new UIData();
                    // The download panel receives the module kind, module name and lesson ID, in
                    // that order.
                    data.data = new object[]
                    {
                        ModuleType.Topics,
                        mapType,
                        id
                    };
                    EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.DownLoadPanel, data);
                    return;
                }
            }

            // In console mode the tap only reconnects the network; no later check runs.
            if (AppConst.ConsoleGameMode)
            {
                TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
                return;
            }

            // A locked lesson opens the parent check panel with the same 82 and shop action as
            // locked creatures.
            if (!m_purchaseProxy.IsUnlockTopic(id))
            {
                UnityAction action = () => { EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.ShopPanel, new UIData()); };
                EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.ParentCheckPanel, new UIData { data = new object[] { 82, action } });
                return;
            }

            // A closed lesson only logs and shows a notice containing its ID.
            if (GetTopicState(id) == PracticeItemState.PIS_Close)
            {
                Debug.Log("课题未开放:" + id);
                TSingleton<DialogSystem>.GetInstance().ShowNoticePanel("课题未开放:" + id);
                return;
            }
            ClearForTvOpr();
            EventDispatcher.TriggerEvent("HideUIPanel", PanelType.KnowledgeSystemPanel);
            PracticeMainProxy pro = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>();
            pro.EnterPractice(id);
        }

        /// <summary>
        /// Tropic01 always counts as Finish without asking the proxy. Any other map asks the cached
        /// proxy for the "maps" module named after the lowercased MapType, so Show must have set
        /// proxy.
        /// </summary>
        private AssetModuleStatus GetAssetModuleStatusByMapID(MapType mapType)
        {
            if (mapType == MapType.Tropic01)
            {
                return AssetModuleStatus.Finish;
            }

            var moduleType = ModuleType.Maps.ToString().ToLower();
            var modmapTypeuleName = mapType.ToString().ToLower();
            AssetModuleStatus status = proxy.GetAssetModuleStatus(moduleType, modmapTypeuleName);
            return status;
        }

        /// <summary>
        /// Switches the tab: 0 topics, 1 words, anything else the picture page. Taps during drags
        /// or page turns are ignored, and re-selecting the current tab does nothing.
        /// </summary>
        private void OnClickType(int index)
        {
            if (Input.touches.Length > 1) return;
            if (book.pageDragging || book.tweening || book2.pageDragging || book2.tweening)
            {
                return;
            }

            if (lastType == index)
            {
                return;
            }

            this.lastType = index;
            if (index == 0)
            {
                // Topic tab: the download bar is moved under the topic section so it shows with
                // it. The map buttons are put last among siblings to draw on top, and child 1 of
                // each tab button marks the active tab.
                this.topicObj.gameObject.SetActive(true);
                this.pictureObj.gameObject.SetActive(false);
                this.wordObj.gameObject.SetActive(false);
                this.m_mapStateObj.root.transform.SetParent(topicObj);
                this.m_mapBtns.SetAsLastSibling();
                this.m_btns.GetChild(0).GetChild(1).gameObject.SetActive(true);
                this.m_btns.GetChild(1).GetChild(1).gameObject.SetActive(false);
                this.m_btns.GetChild(2).GetChild(1).gameObject.SetActive(false);
                // Clearing lastMap makes the map derived inside OnClickMapBtn's PageUpdate count
                // as a change, so the button highlight and bar are reapplied.
                this.lastMap = -1;
                this.OnClickMapBtn(0);
            }
            else if (index == 1)
            {
                this.topicObj.gameObject.SetActive(false);
                this.pictureObj.gameObject.SetActive(false);
                this.wordObj.gameObject.SetActive(true);
                this.m_mapStateObj.root.transform.SetParent(wordObj);
                this.m_wordBtns.SetAsLastSibling();
                this.m_btns.GetChild(0).GetChild(1).gameObject.SetActive(false);
                this.m_btns.GetChild(1).GetChild(1).gameObject.SetActive(true);
                this.m_btns.GetChild(2).GetChild(1).gameObject.SetActive(false);
                this.lastWordMap = -1;
                this.OnClickWordBtn(0);
            }
            else
            {
                // The picture tab leaves the download bar and both books' map state untouched.
                this.topicObj.gameObject.SetActive(false);
                this.wordObj.gameObject.SetActive(false);
                this.pictureObj.gameObject.SetActive(true);
                this.m_btns.GetChild(0).GetChild(1).gameObject.SetActive(false);
                this.m_btns.GetChild(1).GetChild(1).gameObject.SetActive(false);
                this.m_btns.GetChild(2).GetChild(1).gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Shows map button index of the topic book. Buttons 0–2 jump the book to that map's first
        /// paper and refresh through PageUpdate. Buttons 3 and 4 swap the book for a placeholder
        /// (child 0 for 3, child 1 for 4), though papers of the fourth map can still be reached by
        /// turning pages. SetButton then highlights the button and sets the bar.
        /// </summary>
        private void OnClickMapBtn(int index)
        {
            if (Input.touches.Length > 1) return;
            if (book.pageDragging || book.tweening || book2.pageDragging || book2.tweening)
            {
                return;
            }

            // The first call after Init or ClearForTvOpr skips the map voice; later calls play
            // voice ID 410001+index.
            if (isFirstOpen)
            {
                isFirstOpen = false;
            }
            else
            {
                string voice_wangge =
                    TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(410001 + index);
                string voicebundel_wangge = TSingleton<LocalizationConfig>.GetInstance()
                    .GetVoiceAssetBundelWithLanguage(410001 + index);
                EventDispatcher.TriggerEvent("SettingEvent.PlaySpeakSound", voice_wangge, voicebundel_wangge);
            }


            if (index < this.totalMap - 1)
            {
                this.topic.gameObject.SetActive(true);
                this.empty.gameObject.SetActive(false);
                // E.g. pageCountList [1,4,7,10] and index 2 → paper 7.
                this.book.CurrentPaper = this.pageCountList[index];
                this.lastPage = this.book.CurrentPaper;
                this.PageUpdate();
            }
            else
            {

                if (index == 3)
                {
                    this.empty.transform.GetChild(0).gameObject.SetActive(true);
                    this.empty.transform.GetChild(1).gameObject.SetActive(false);
                }
                else
                {
                    this.empty.transform.GetChild(0).gameObject.SetActive(false);
                    this.empty.transform.GetChild(1).gameObject.SetActive(true);
                }
                this.topic.gameObject.SetActive(false);
                this.empty.gameObject.SetActive(true);
            }

            SetButton(index);
        }

        /// <summary>
        /// Word book counterpart of OnClickMapBtn. It always plays the map voice, uses
        /// wordPageCountList and book2, and shows the placeholder for buttons 3 and 4.
        /// </summary>
        private void OnClickWordBtn(int index)
        {
            if (Input.touches.Length > 1) return;
            if (book.pageDragging || book.tweening || book2.pageDragging || book2.tweening)
            {
                return;
            }
            string voice_wangge =
                    TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(410001 + index);
            string voicebundel_wangge = TSingleton<LocalizationConfig>.GetInstance()
                    .GetVoiceAssetBundelWithLanguage(410001 + index);
            EventDispatcher.TriggerEvent("SettingEvent.PlaySpeakSound", voice_wangge, voicebundel_wangge);

            if (index < this.totalMap - 1)
            {
                this.word.gameObject.SetActive(true);
                this.empty2.gameObject.SetActive(false);
                this.book2.CurrentPaper = this.wordPageCountList[index];
                this.lastWordPage = this.book2.CurrentPaper;
                this.PageUpdate();
            }
            else
            {

                if (index == 3)
                {
                    this.empty2.transform.GetChild(0).gameObject.SetActive(true);
                    this.empty2.transform.GetChild(1).gameObject.SetActive(false);
                }
                else
                {
                    this.empty2.transform.GetChild(0).gameObject.SetActive(false);
                    this.empty2.transform.GetChild(1).gameObject.SetActive(true);
                }
                this.word.gameObject.SetActive(false);
                this.empty2.gameObject.SetActive(true);
            }

            SetWordButton(index);
        }

        /// <summary>
        /// Applies map button index to the topic tab. Map 10000+index+1 sets m_curMapType and the
        /// title, the download bar is re-evaluated, lastMap is recorded, and the highlight moves to
        /// this button.
        /// </summary>
        private void SetButton(int index)
        {
            MapBean info = ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById(10000 + index + 1);
            string mapName = TSingleton<LocalizationConfig>.GetInstance().GetStringByName(info.MsgID);

            this.m_curMapType = GetMapTypeById(info.ID);
            this.m_title.text = mapName;
            this.UpdateMapsData();

            this.lastMap = index;
            if (this.lastShowBtn != null)
            {
                this.lastShowBtn.GetChild(0).gameObject.SetActive(false);
            }

            this.lastShowBtn = m_mapBtns.GetChild(index);
            this.lastShowBtn.GetChild(0).gameObject.SetActive(true);
        }

        /// <summary>
        /// Word tab counterpart of SetButton, using m_title2, lastWordMap and the word buttons.
        /// </summary>
        private void SetWordButton(int index)
        {
            MapBean info = ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById(10000 + index + 1);
            string mapName = TSingleton<LocalizationConfig>.GetInstance().GetStringByName(info.MsgID);

            this.m_curMapType = GetMapTypeById(info.ID);
            this.m_title2.text = mapName;
            this.UpdateMapsData();

            this.lastWordMap = index;
            if (this.lastWordShowBtn != null)
            {
                this.lastWordShowBtn.GetChild(0).gameObject.SetActive(false);
            }

            this.lastWordShowBtn = m_wordBtns.GetChild(index);
            this.lastWordShowBtn.GetChild(0).gameObject.SetActive(true);
        }

        /// <summary>
        /// Decides whether and how the download bar shows for m_curMapType. It stays hidden for
        /// FrigidZone01, for Island01 while the topic tab is selected, and for finished maps. A map
        /// in progress shows progress. A map needing download or update shows the download button
        /// and takes remote focus.
        /// </summary>
        private void UpdateMapsData()
        {
            AssetModuleProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<AssetModuleProxy>();

            //检查下是否有更新
            AssetModuleStatus status = this.GetAssetModuleStatusByMapID(m_curMapType);
            if (m_curMapType==MapType.FrigidZone01)
            {
                m_mapStateObj.root.SetActive(false);
                return;
            }
            if (m_iSelectLeftBtnIdx == 0 && m_curMapType == MapType.Island01)//海上活动页不显示地图下载
            {
                m_mapStateObj.root.SetActive(false);
                return;
            }
            m_mapStateObj.root.SetActive(true);
            // UnSure and Update both need a download, unless this very map is being unzipped,
            // which shows as progress.
            if (status == AssetModuleStatus.UnSure || status == AssetModuleStatus.Update)
            {
                if (proxy.BUnZiping && proxy.CurDownloadName == m_curMapType.ToString().ToLower())
                {
                    m_mapStateObj.needDownState.SetActive(false);
                    m_mapStateObj.updateState.SetActive(true);
                }
                else
                {
                    m_mapStateObj.needDownState.SetActive(true);
                    m_mapStateObj.updateState.SetActive(false);
                    // The download button takes remote focus and the map-button highlight is
                    // cleared, so the activate key starts the download.
                    m_bSelDownState = true;
                    m_goDownStateSelect.SetActive(m_bSelDownState);
                    _SetUIRightBtnSelect(-1);
                }
            }
            else if (status == AssetModuleStatus.DownLoading)
            {
                m_mapStateObj.needDownState.SetActive(false);
                m_mapStateObj.updateState.SetActive(true);
            }
            else
            {
                // Finish and any other status hide the whole bar.
                m_mapStateObj.root.SetActive(false);
            }
        }

        /// <summary>
        /// Close button and back key: hides the panel, clears isShow and resets remote navigation.
        /// </summary>
        private void OnClickClose()
        {
            if (Input.touches.Length > 1) return;
            PlayBtnAudio();
            EventDispatcher.TriggerEvent("HideUIPanel", PanelType.KnowledgeSystemPanel);
            isShow = false;
            ClearForTvOpr();
        }
        /// <summary>
        /// Returns remote navigation to its opening state: tab 0, focus column 0, no item
        /// highlighted, topic book on paper 1, map 0 shown without its voice. The selection lists
        /// are rebuilt for paper 1 and both page-turn buttons are shown. lastType is not reset, so
        /// the tab shown stays as it was.
        /// </summary>
        private void ClearForTvOpr()
        {
            m_iSelectLeftBtnIdx = 0;
            m_iSelectTopicIdx = 0;
            m_iSelectCreatureIdx = 0;
            m_iSelecRightBtnIdx = 0;
            m_iHorizontalIdx = 0;
            _SetUITopicSelect(-1);
            _SetUICreatureSelect(-1);
            book.CurrentPaper = 1;
            // Set before OnClickMapBtn below, so this reset consumes the flag and plays no map
            // voice.
            isFirstOpen = true;
            OnClickMapBtn(m_iSelecRightBtnIdx);
            _SetUILeftBtnSelect(m_iSelectLeftBtnIdx);
            _SetUIRightBtnSelect(-1);
            UpdateTvTopicCreatureSelectList(1);
            m_tvSwordLeftBtn.gameObject.SetActive(true);
            m_tvSwordRightBtn.gameObject.SetActive(true);
        }
        public override void Destroy()
        {
            base.Destroy();
        }

        /// <summary>
        /// Runs after any page change (also as the "PageUpdate" event handler). It finds which map
        /// the active book's paper belongs to, plays the page sound, moves the map highlight if
        /// that map changed, and rebuilds the remote selection lists for the paper. If remote focus
        /// was on a page column, it is kept on that column's page-turn button.
        /// </summary>
        private void PageUpdate()
        {
            if (this.lastType == 0)
            {
                this.lastPage = book.currentPaper;
                var lastPageIndex = 0;
                // Picks the first map whose next map starts after this paper; otherwise the last
                // map. E.g. with pageCountList [1,4,7,10], paper 5 → map index 1 (5 < 7) and paper
                // 11 → index 3.
                for (int i = 0; i < this.totalMap; i++)
                {
                    if (i < this.totalMap - 1)
                    {
                        if (book.currentPaper < pageCountList[i + 1])
                        {
                            lastPageIndex = i;
                            break;
                        }
                    }
                    else
                    {
                        lastPageIndex = i;
                    }
                }
                AudioFilesBean sdate = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(161001);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", sdate.AudioName + ".ogg", sdate.AbName);
                // Only a change of map touches the button, title and download bar.
                if (lastMap != lastPageIndex)
                {
                    this.SetButton(lastPageIndex);
                }
                UpdateTvTopicCreatureSelectList(lastPage);
            }
            else
            {
                this.lastWordPage = book2.currentPaper;
                var lastWordPageIndex = 0;
                for (int i = 0; i < this.totalMap; i++)
                {
                    if (i < this.totalMap - 1)
                    {
                        if (book2.currentPaper < wordPageCountList[i + 1])
                        {
                            lastWordPageIndex = i;
                            break;
                        }
                    }
                    else
                    {
                        lastWordPageIndex = i;
                    }
                }
                AudioFilesBean sdate = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(161001);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", sdate.AudioName + ".ogg", sdate.AbName);
                if (lastWordMap != lastWordPageIndex)
                {
                    this.SetWordButton(lastWordPageIndex);
                }
                UpdateTvTopicCreatureSelectList(lastWordPage);
            }
            // Column 1 lands on the last entry, the left page-turn button, so repeated activation
            // keeps paging back.
            if (m_iHorizontalIdx == 1)
            {
                m_iSelectTopicIdx = m_tvTopicSelectList.Count - 1;
                _SetUITopicSelect(m_iSelectTopicIdx);
            }
            else if (m_iHorizontalIdx == 2)
            {
                // Column 2 goes to the right page-turn button unless the new map shows the
                // download bar; then focus jumps to the map buttons column with lastMap selected.
                if (m_mapStateObj.root.activeSelf)
                {
                    m_iSelecRightBtnIdx = this.lastMap;
                    m_iHorizontalIdx = 3;
                    _SetUICreatureSelect(-1);
                }
                else
                {
                    m_iSelectCreatureIdx = m_tvCreatureSelectList.Count - 1;
                    _SetUICreatureSelect(m_iSelectCreatureIdx);
                }
            }
        }

        /// <summary>
        /// Loads the word's voice clip asynchronously and plays it once at full volume on the
        /// shared speak source. A null clip is ignored.
        /// </summary>
        private void PlayWordSounds(int id)
        {
            WordBean bean = ExcelParser.DataMgrBase<WordMgr>.instance.GetDataById(id);
            ResourceManagerNew manager = TSingleton<ResourceManagerNew>.GetInstance();
            manager.LoadAssetAsync<AudioClip>(bean.WordVoice + ".ogg", bean.Voice_Abname,
                (clip) =>
                {
                    if (clip != null)
                    {
                        m_audioSource.clip = clip;
                        m_audioSource.volume = 1f;
                        m_audioSource.loop = false;
                        m_audioSource.Play();
                    }
                });
        }

        /// <summary>
        /// Plays the common button sound (audio ID 130001) through the settings UI sound event.
        /// </summary>
        public void PlayBtnAudio()
        {
            AudioFilesBean sdate = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", sdate.AudioName + ".ogg",
                sdate.AbName);
        }

        /// <summary>
        /// Subscribes to purchase completion, page changes and remote key-ups; RemoveNotify
        /// unsubscribes the same three handlers.
        /// </summary>
        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener("PurchaseCompelete", PurchaseCompelete);
            EventDispatcher.AddEventListener("PageUpdate", PageUpdate);
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener("PurchaseCompelete", PurchaseCompelete);
            EventDispatcher.RemoveEventListener("PageUpdate", PageUpdate);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        /// <summary>
        /// Remote key handler, active only when UIManager reports this panel as the top TV panel.
        /// Key codes 23 and 66 activate the focused item, 4 goes back, and 21/22/19/20 move left,
        /// right, up and down across the four focus columns. While the download bar is visible it
        /// takes over activation and left/right.
        /// </summary>
        private void TvInputKeyUp(int keyCode)
        {
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.KnowledgeSystemPanel)
            {
                return;
            }
            if (keyCode== 23 || keyCode == 66)
            {
                // With the bar visible, activation only starts a download when the download button
                // is focused; otherwise the key is swallowed.
                if (m_mapStateObj.root.activeSelf)
                {
                    if (m_mapStateObj.needDownState.activeSelf && m_bSelDownState)
                    {
                        OnClickDownLoadBtn();
                    }
                    return;
                }
                // Left-page column: any entry but the last opens the focused lesson or left-page
                // word; the last entry, the page-turn button, turns back a page.
                if (m_iHorizontalIdx == 1)
                {
                    if (m_iSelectTopicIdx < m_tvTopicSelectList.Count - 1)
                    {
                        if (m_iSelectLeftBtnIdx == 0)
                        {
                            var tempId = GetIdByPageAndOrder(book.CurrentPaper, m_iSelectTopicIdx);
                            if (tempId > 0)
                            {
                                OnClickTopic(tempId);
                            }
                        }
                        else if (m_iSelectLeftBtnIdx == 1)
                        {
                            OnKeyOprWord(book2.CurrentPaper, m_iSelectTopicIdx, false);
                        }
                    }
                    else
                    {
                        OnClickSwordLeft();
                    }
                }
                else if (m_iHorizontalIdx == 2)
                {
                    if (m_iSelectCreatureIdx < m_tvCreatureSelectList.Count - 1)
                    {
                        if (m_iSelectLeftBtnIdx == 0)
                        {
                            // Right-page column on the topic tab: entry / 3 is the lesson row and
                            // entry % 3 the creature, e.g. entry 4 → row 1, Creature2.
                            var tempId = GetIdByPageAndOrder(book.CurrentPaper, m_iSelectCreatureIdx / 3);
                            if (tempId > 0)
                            {
                                OnKeyOprCreature(tempId);
                            }
                        }
                        else if (m_iSelectLeftBtnIdx == 1)
                        {
                            OnKeyOprWord(book2.CurrentPaper, m_iSelectCreatureIdx, true);
                        }
                    }
                    else
                    {
                        // The last right-page entry is the forward page-turn button.
                        OnClickSwordRight();
                    }
                }
            }
            else if (keyCode == 4)
            { 
                //back
                if (m_letterPanel.gameObject.activeSelf)
                {
                    // Back first closes the letter overlay if open, otherwise closes the panel.
                    m_letterPanel.gameObject.SetActive(false);
                    return;
                }
                OnClickClose();
            }else if (keyCode== 21)
            {
                //left
                if (m_mapStateObj.root.activeSelf)
                {
                    // Left with the bar visible moves focus onto the download button if it is
                    // showing, clearing the map button highlight.
                    if (m_mapStateObj.needDownState.activeSelf)
                    {
                        m_bSelDownState = true;
                        m_goDownStateSelect.SetActive(m_bSelDownState);
                        _SetUIRightBtnSelect(-1);
                    }
                    return;
                }
                if (m_iHorizontalIdx > 0)
                {
                    // From the map buttons column, buttons 3 and 4 ignore Left.
                    if (m_iHorizontalIdx == 3 && m_iSelecRightBtnIdx > 2)
                    {
                        return;
                    }
                    if (m_iSelectLeftBtnIdx == 0)
                    {
                        // Topic tab: map buttons go back to the last focused creature; the lesson
                        // column goes back to the tabs.
                        if (m_iHorizontalIdx == 3)
                        {
                            m_iHorizontalIdx = 2;
                            _SetUILeftBtnSelect(-1);
                            _SetUIRightBtnSelect(-1);
                            _SetUICreatureSelect(m_iSelectCreatureIdx);
                        }
                        else if (m_iHorizontalIdx == 1)
                        {
                            m_iHorizontalIdx = 0;
                            _SetUILeftBtnSelect(m_iSelectLeftBtnIdx);
                            _SetUIRightBtnSelect(-1);
                            _SetUITopicSelect(-1);
                            _SetUICreatureSelect(-1);
                        }
                        else
                        {
                            _SetUILeftBtnSelect(-1);
                            _SetUITopicSelect(-1);
                            _SetUIRightBtnSelect(-1);
                            // From the right page-turn button Left goes to the left one. From a
                            // creature in column 1 or 2 of a row it steps left. From the first
                            // creature it goes to that row's lesson, e.g. entry 3 → lesson 1.
                            if (m_iSelectCreatureIdx == m_tvCreatureSelectList.Count - 1)
                            {
                                m_iHorizontalIdx -= 1;
                                _SetUICreatureSelect(-1);
                                m_iSelectTopicIdx = m_tvTopicSelectList.Count - 1;
                                _SetUITopicSelect(m_iSelectTopicIdx);
                            }
                            else if (m_iSelectCreatureIdx % 3 > 0)
                            {
                                m_iSelectCreatureIdx -= 1;
                                _SetUICreatureSelect(m_iSelectCreatureIdx);
                            }
                            else
                            {
                                m_iHorizontalIdx -= 1;
                                _SetUICreatureSelect(-1);
                                m_iSelectTopicIdx = m_iSelectCreatureIdx / 3;
                                _SetUITopicSelect(m_iSelectTopicIdx);
                            }
                        }
                    }
                    else if (m_iSelectLeftBtnIdx == 1)
                    {
                        // Word tab, from the map buttons: back to the last focused right-page
                        // word.
                        if (m_iHorizontalIdx == 3)
                        {
                            m_iHorizontalIdx = 2;
                            _SetUILeftBtnSelect(-1);
                            _SetUIRightBtnSelect(-1);
                            _SetUICreatureSelect(m_iSelectCreatureIdx);
                        }
                        else if (m_iHorizontalIdx == 1)
                        {
                            _SetUILeftBtnSelect(-1);
                            _SetUICreatureSelect(-1);
                            _SetUIRightBtnSelect(-1);
                            // The navigation treats each page's six word slots as rows of two: odd
                            // slots step left, while even slots and the page-turn button return to
                            // the tabs column.
                            if (m_iSelectTopicIdx == m_tvTopicSelectList.Count - 1)
                            {
                                m_iHorizontalIdx -= 1;
                                _SetUITopicSelect(-1);
                                _SetUILeftBtnSelect(m_iSelectLeftBtnIdx);
                            }
                            else if (m_iSelectTopicIdx % 2 > 0)
                            {
                                m_iSelectTopicIdx -= 1;
                                _SetUITopicSelect(m_iSelectTopicIdx);
                            }
                            else
                            {
                                m_iHorizontalIdx -= 1;
                                _SetUITopicSelect(-1);
                                _SetUILeftBtnSelect(m_iSelectLeftBtnIdx);
                            }
                        }
                        else
                        {
                            _SetUILeftBtnSelect(-1);
                            _SetUITopicSelect(-1);
                            _SetUIRightBtnSelect(-1);
                            // Right-page words: the page-turn button goes to the left one, odd
                            // slots step left, and even slots cross to the left page's second slot
                            // of the same row, e.g. 2 → 3.
                            if (m_iSelectCreatureIdx == m_tvCreatureSelectList.Count - 1)
                            {
                                m_iHorizontalIdx -= 1;
                                _SetUICreatureSelect(-1);
                                m_iSelectTopicIdx = m_tvTopicSelectList.Count - 1;
                                _SetUITopicSelect(m_iSelectTopicIdx);
                            }
                            else if (m_iSelectCreatureIdx % 2 > 0)
                            {
                                m_iSelectCreatureIdx -= 1;
                                _SetUICreatureSelect(m_iSelectCreatureIdx);
                            }
                            else
                            {
                                m_iHorizontalIdx -= 1;
                                _SetUICreatureSelect(-1);
                                m_iSelectTopicIdx = m_iSelectCreatureIdx + 1;
                                _SetUITopicSelect(m_iSelectTopicIdx);
                            }
                        }
                    }
                }
            }
            else if (keyCode == 22)
            {
                //right
                if (m_mapStateObj.root.activeSelf)
                {
                    // Right with the bar visible moves focus off the download button onto the
                    // current map button.
                    if (m_mapStateObj.needDownState.activeSelf)
                    {
                        m_bSelDownState = false;
                        m_goDownStateSelect.SetActive(m_bSelDownState);
                        _SetUIRightBtnSelect(m_iSelecRightBtnIdx);
                    }
                    return;
                }
                // Column 3 is rightmost; the picture tab (index 2) cannot move right from the
                // tabs.
                if (m_iHorizontalIdx < 3)
                {
                    if (m_iHorizontalIdx == 0 && m_iSelectLeftBtnIdx == 2)
                    {
                        return;
                    }
                    if (m_iSelectLeftBtnIdx == 0)
                    {
                        // Topic tab: tabs → first lesson.
                        if (m_iHorizontalIdx == 0)
                        {
                            m_iHorizontalIdx = 1;
                            _SetUILeftBtnSelect(-1);
                            _SetUIRightBtnSelect(-1);
                            m_iSelectTopicIdx = 0;
                            _SetUITopicSelect(m_iSelectTopicIdx);
                        }
                        else if (m_iHorizontalIdx == 1)
                        {
                            m_iHorizontalIdx = 2;
                            _SetUILeftBtnSelect(-1);
                            _SetUIRightBtnSelect(-1);
                            _SetUITopicSelect(-1);
                            // Lesson → its first creature (row*3), or the right page-turn button
                            // if the left one was focused.
                            if (m_iSelectTopicIdx == m_tvTopicSelectList.Count - 1)
                            {
                                m_iSelectCreatureIdx = m_tvCreatureSelectList.Count - 1;
                            }
                            else
                            {
                                m_iSelectCreatureIdx = m_iSelectTopicIdx * 3;
                            }
                            _SetUICreatureSelect(m_iSelectCreatureIdx);
                        }
                        else
                        {
                            _SetUILeftBtnSelect(-1);
                            _SetUITopicSelect(-1);
                            // From the page-turn button or a row's last creature (entry % 3 == 2,
                            // e.g. 5) focus goes to the map buttons column at lastMap; other
                            // creatures step right.
                            if (m_iSelectCreatureIdx == m_tvCreatureSelectList.Count - 1)
                            {
                                m_iHorizontalIdx += 1;
                                _SetUICreatureSelect(-1);
                                m_iSelecRightBtnIdx = this.lastMap;
                                _SetUIRightBtnSelect(m_iSelecRightBtnIdx);
                            }
                            else if (m_iSelectCreatureIdx % 3 < 2)
                            {
                                m_iSelectCreatureIdx += 1;
                                _SetUICreatureSelect(m_iSelectCreatureIdx);
                            }
                            else
                            {
                                m_iHorizontalIdx += 1;
                                _SetUICreatureSelect(-1);
                                m_iSelecRightBtnIdx = this.lastMap;
                                _SetUIRightBtnSelect(m_iSelecRightBtnIdx);
                            }
                        }
                    }
                    else if (m_iSelectLeftBtnIdx == 1)
                    {
                        // Word tab: tabs → first left-page word.
                        if (m_iHorizontalIdx == 0)
                        {
                            m_iHorizontalIdx = 1;
                            _SetUILeftBtnSelect(-1);
                            _SetUIRightBtnSelect(-1);
                            m_iSelectTopicIdx = 0;
                            _SetUITopicSelect(m_iSelectTopicIdx);
                        }
                        else if (m_iHorizontalIdx == 1)
                        {
                            _SetUILeftBtnSelect(-1);
                            _SetUIRightBtnSelect(-1);
                            // Left page: the page-turn button goes to the right one, even slots
                            // step right, and odd slots cross to the same row's first right-page
                            // slot, e.g. 3 → 2.
                            if (m_iSelectTopicIdx == m_tvTopicSelectList.Count - 1)
                            {
                                m_iHorizontalIdx += 1;
                                _SetUITopicSelect(-1);
                                m_iSelectCreatureIdx = m_tvCreatureSelectList.Count - 1;
                                _SetUICreatureSelect(m_iSelectCreatureIdx);
                            }
                            else if (m_iSelectTopicIdx % 2 < 1)
                            {
                                m_iSelectTopicIdx += 1;
                                _SetUITopicSelect(m_iSelectTopicIdx);
                            }
                            else
                            {
                                m_iHorizontalIdx += 1;
                                _SetUITopicSelect(-1);
                                m_iSelectCreatureIdx = m_iSelectTopicIdx - 1;
                                _SetUICreatureSelect(m_iSelectCreatureIdx);
                            }
                        }
                        else
                        {
                            _SetUILeftBtnSelect(-1);
                            _SetUITopicSelect(-1);
                            // Right page: the page-turn button and odd slots go to the map buttons
                            // column at lastWordMap; even slots step right.
                            if (m_iSelectCreatureIdx == m_tvCreatureSelectList.Count - 1)
                            {
                                m_iHorizontalIdx += 1;
                                _SetUICreatureSelect(-1);
                                m_iSelecRightBtnIdx = this.lastWordMap;
                                _SetUIRightBtnSelect(m_iSelecRightBtnIdx);
                            }
                            else if (m_iSelectCreatureIdx % 2 < 1)
                            {
                                m_iSelectCreatureIdx += 1;
                                _SetUICreatureSelect(m_iSelectCreatureIdx);
                                _SetUIRightBtnSelect(-1);
                            }
                            else
                            {
                                m_iHorizontalIdx += 1;
                                _SetUICreatureSelect(-1);
                                m_iSelecRightBtnIdx = this.lastWordMap;
                                _SetUIRightBtnSelect(m_iSelecRightBtnIdx);
                            }
                        }
                    }
                }
            }
            else if (keyCode == 19)
            {
                //up
                if (m_mapStateObj.root.activeSelf && m_bSelDownState)
                {
                    return;
                }
                // Up and Down are ignored while the download button holds focus (checked above).
                switch (m_iHorizontalIdx)
                {
                    case 0:
                        {
                            // Tabs column: moving up switches the tab at once via OnClickLeftBtns.
                            // Landing on topics or words resets the map button focus and shows
                            // both page-turn buttons.
                            if (m_iSelectLeftBtnIdx > 0)
                            {
                                m_iSelectLeftBtnIdx -= 1;
                                if (m_iSelectLeftBtnIdx ==0 || m_iSelectLeftBtnIdx == 1)
                                {
                                    m_iSelecRightBtnIdx = 0;
                                    m_tvSwordLeftBtn.gameObject.SetActive(true);
                                    m_tvSwordRightBtn.gameObject.SetActive(true);
                                }
                            }
                            _SetUILeftBtnSelect(m_iSelectLeftBtnIdx);
                            OnClickLeftBtns();
                            // The map indexes are set to 0 after the switch, matching the map 0
                            // that OnClickType opens.
                            lastMap = 0;
                            lastWordMap = 0;
                        }
                        break;
                    case 1:
                        {
                            if (m_iSelectLeftBtnIdx == 0)
                            {
                                if (m_iSelectTopicIdx > 0)
                                {
                                    m_iSelectTopicIdx -= 1;
                                }
                            }
                            else if (m_iSelectLeftBtnIdx == 1)
                            {
                                // The word tab moves a whole row of two; the topic tab moves one
                                // lesson.
                                if (m_iSelectTopicIdx > 1)
                                {
                                    m_iSelectTopicIdx -= 2;
                                }
                            }
                            _SetUITopicSelect(m_iSelectTopicIdx);
                        }
                        break;
                    case 2:
                        {
                            if (m_iSelectLeftBtnIdx == 0)
                            {
                                // Topic creatures move up one lesson row, keeping the creature
                                // column, e.g. 5 → 2; words move up one row of two.
                                if (m_iSelectCreatureIdx > 2)
                                {
                                    m_iSelectCreatureIdx -= 3;
                                }
                            }
                            else if (m_iSelectLeftBtnIdx == 1)
                            {
                                if (m_iSelectCreatureIdx > 1)
                                {
                                    m_iSelectCreatureIdx -= 2;
                                }
                            }
                            _SetUICreatureSelect(m_iSelectCreatureIdx);
                        }
                        break;
                    case 3:
                        {
                            // Map buttons column: moving focus also clicks the button, jumping the
                            // book to that map.
                            if (m_iSelecRightBtnIdx > 0)
                            {
                                m_iSelecRightBtnIdx -= 1;
                            }
                            OnClickRightBtns();
                            _SetUIRightBtnSelect(m_iSelecRightBtnIdx);
                        }
                        break;
                }
            }
            else if (keyCode == 20)
            {
                //down
                if (m_mapStateObj.root.activeSelf && m_bSelDownState)
                {
                    return;
                }
                switch (m_iHorizontalIdx)
                {
                    case 0:
                        {
                            // Moving down the tabs also switches the tab; the picture tab (index
                            // 2) hides both page-turn buttons.
                            if (m_iSelectLeftBtnIdx < m_tvLeftBtnSelectList.Count - 1)
                            {
                                m_iSelectLeftBtnIdx += 1;
                            }
                            _SetUILeftBtnSelect(m_iSelectLeftBtnIdx);
                            m_tvSwordLeftBtn.gameObject.SetActive(m_iSelectLeftBtnIdx < 2);
                            m_tvSwordRightBtn.gameObject.SetActive(m_iSelectLeftBtnIdx < 2);
                            OnClickLeftBtns();
                            lastMap = 0;
                            lastWordMap = 0;
                        }
                        break;
                    case 1:
                        {
                            if (m_iSelectLeftBtnIdx == 0)
                            {
                                if (m_iSelectTopicIdx < m_tvTopicSelectList.Count - 1)
                                {
                                    m_iSelectTopicIdx += 1;
                                }
                            }
                            else if (m_iSelectLeftBtnIdx == 1)
                            {
                                // Word rows: step two while another row follows, otherwise jump to
                                // the page-turn button. E.g. with 6 slots plus the button (Count
                                // 7), 3 → 5 but 4 → 6.
                                if (m_iSelectTopicIdx < m_tvTopicSelectList.Count - 3)
                                {
                                    m_iSelectTopicIdx += 2;
                                }
                                else if (m_iSelectTopicIdx < m_tvTopicSelectList.Count - 1)
                                {
                                    m_iSelectTopicIdx = m_tvTopicSelectList.Count - 1;
                                }
                            }
                            _SetUITopicSelect(m_iSelectTopicIdx);
                        }
                        break;
                    case 2:
                        {
                            if (m_iSelectLeftBtnIdx == 0)
                            {
                                // Creature rows of three: step three while a full row follows,
                                // otherwise jump to the page-turn button. E.g. 3 lessons give
                                // Count 10; 5 → 8 but 6 → 9.
                                if (m_iSelectCreatureIdx < m_tvCreatureSelectList.Count - 4)
                                {
                                    m_iSelectCreatureIdx += 3;
                                }
                                else if (m_iSelectCreatureIdx < m_tvCreatureSelectList.Count - 1)
                                {
                                    m_iSelectCreatureIdx = m_tvCreatureSelectList.Count - 1;
                                }
                            }
                            else if (m_iSelectLeftBtnIdx == 1)
                            {
                                if (m_iSelectCreatureIdx < m_tvCreatureSelectList.Count - 3)
                                {
                                    m_iSelectCreatureIdx += 2;
                                }
                                else if (m_iSelectCreatureIdx < m_tvCreatureSelectList.Count-1)
                                {
                                    m_iSelectCreatureIdx = m_tvCreatureSelectList.Count - 1;
                                }
                            }
                            _SetUICreatureSelect(m_iSelectCreatureIdx);
                        }
                        break;
                    case 3:
                        {
                            // Moves down the map buttons and clicks the newly focused one.
                            if (m_iSelecRightBtnIdx < m_tvRightBtnSelectList.Count - 1)
                            {
                                m_iSelecRightBtnIdx += 1;
                            }
                            OnClickRightBtns();
                            _SetUIRightBtnSelect(m_iSelecRightBtnIdx);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Finds the lesson ID shown at position iOrder on topic paper iPage by replaying
        /// InitTopics' three-per-spread paging. It returns 0 if the paper or slot does not exist.
        /// E.g. if map 1 has 5 lessons (papers 1–2), paper 3 order 1 → map 2's second lesson.
        /// </summary>
        private int GetIdByPageAndOrder(int iPage, int iOrder)
        {
            int m_pageCount = 0;
            for (int i = 1; i < 6; i++)
            {
                if (i < this.totalMap + 1)
                {
                    List<TopicBean> list = mapDic[i];
                    int pageCount = Mathf.CeilToInt(list.Count / 3f);

                    for (int j2 = 0; j2 < pageCount; j2++)
                    {
                        ++m_pageCount;
                        if (m_pageCount != iPage)
                        {
                            continue;
                        }
                        int index = j2 * 3 + iOrder;
                        if (index < list.Count)
                        {
                            return list[index].ID;
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Resolves the focused creature button (m_iSelectCreatureIdx % 3) to Creature1–3 of the
        /// lesson, then opens it like a tap.
        /// </summary>
        private void OnKeyOprCreature(int id)
        {
            TopicBean bean = ExcelParser.DataMgrBase<TopicMgr>.instance.GetDataById(id);
            int creature = 0;
            int idx = m_iSelectCreatureIdx % 3;
            if (idx == 0)
            {
                creature = bean.Creature1;
            }
            else if (idx == 1)
            {
                creature = bean.Creature2;
            }
            else
            {
                creature = bean.Creature3;
            }
            OnClickCreature(bean.Map, creature);
        }

        /// <summary>
        /// Opens the word at slot iOrder of word paper iPage, on the right page when bRight, by
        /// replaying InitWords' twelve-per-spread paging. It does nothing while a word popup is
        /// still showing.
        /// </summary>
        private void OnKeyOprWord(int iPage, int iOrder, bool bRight)
        {
            if (wordShow.activeSelf)
            {
                return;
            }
            int m_pageCount = 0;
            for (int i = 1; i < 6; i++)
            {
                if (i < this.totalMap + 1)
                {
                    List<WordBean> list = wordDic[i];
                    int pageCount = Mathf.CeilToInt(list.Count / 12f);
                    for (int k = 0; k < pageCount; k++)
                    {
                        ++m_pageCount;
                        if (m_pageCount == iPage)
                        {
                            for (int m = 0; m < 6; m++)
                            {
                                if (m != iOrder)
                                {
                                    continue;
                                }
                                // E.g. spread k=1, slot 2 on the right page → index 12+2+6 = 20 in
                                // that map's list; missing words are skipped.
                                int index = k * 12 + m;
                                if (bRight)
                                {
                                    index += 6;
                                }
                                if (index < list.Count)
                                {
                                    WordBean wordBeanData = list[index];
                                    OnClickWord(wordBeanData.WordID);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the focused tab with the click sound, then rebuilds remote lists for paper 1.
        /// </summary>
        private void OnClickLeftBtns()
        {
            PlayBtnAudio();
            OnClickType(m_iSelectLeftBtnIdx);
            UpdateTvTopicCreatureSelectList(1);
        }
        /// <summary>
        /// Clicks the focused map button of the current tab; the picture tab has no map buttons, so
        /// nothing happens there.
        /// </summary>
        private void OnClickRightBtns()
        {
            PlayBtnAudio();
            if (m_iSelectLeftBtnIdx == 0)
            {
                OnClickMapBtn(m_iSelecRightBtnIdx);
            }
            else if (m_iSelectLeftBtnIdx == 1)
            {
                OnClickWordBtn(m_iSelecRightBtnIdx);
            }
        }

        /// <summary>
        /// Highlights only entry idx; -1 or any out-of-range index clears them all. The three
        /// methods below follow the same rule for their lists.
        /// </summary>
        private void _SetUILeftBtnSelect(int idx)
        {
            for (int i = 0; i < m_tvLeftBtnSelectList.Count; ++i)
            {
                m_tvLeftBtnSelectList[i].SetActive(i == idx);
            }
        }
        private void _SetUIRightBtnSelect(int idx)
        {
            for (int i = 0; i < m_tvRightBtnSelectList.Count; ++i)
            {
                m_tvRightBtnSelectList[i].SetActive(i == idx);
            }
        }
        private void _SetUITopicSelect(int idx)
        {
            for (int i = 0; i < m_tvTopicSelectList.Count; ++i)
            {
                m_tvTopicSelectList[i].SetActive(i == idx);
            }
        }

        private void _SetUICreatureSelect(int idx)
        {
            for (int i = 0; i < m_tvCreatureSelectList.Count; ++i)
            {
                m_tvCreatureSelectList[i].SetActive(i == idx);
            }
        }

        /// <summary>
        /// Turns the current tab's book back one paper, stopping at 1, then runs PageUpdate.
        /// </summary>
        private void OnClickSwordLeft()
        {
            if (m_iSelectLeftBtnIdx == 0)
            {
                int currentPaper = book.CurrentPaper;
                if (currentPaper > 1)
                {
                    currentPaper -= 1;
                }
                this.book.CurrentPaper = currentPaper;
            }
            else if (m_iSelectLeftBtnIdx == 1)
            {
                int currentPaper = book2.CurrentPaper;
                if (currentPaper > 1)
                {
                    currentPaper -= 1;
                }
                this.book2.CurrentPaper = currentPaper;
            }
            this.PageUpdate();
        }

        /// <summary>
        /// Turns the current tab's book forward one paper, then runs PageUpdate.
        /// </summary>
        private void OnClickSwordRight()
        {
            if (m_iSelectLeftBtnIdx == 0)
            {
                int currentPaper = book.CurrentPaper;
                // The topic book stops at paper 13 and the word book at paper 9, as written here.
                if (currentPaper < 13)
                {
                    currentPaper += 1;
                }
                this.book.CurrentPaper = currentPaper;
            }
            else if (m_iSelectLeftBtnIdx == 1)
            {
                int currentPaper = book2.CurrentPaper;
                if (currentPaper < 9)
                {
                    currentPaper += 1;
                }
                this.book2.CurrentPaper = currentPaper;
            }
            this.PageUpdate();
        }

        /// <summary>
        /// Rebuilds the remote highlight lists for paper iPage of the current tab. The page-turn
        /// button highlights are always appended last to the topic and creature lists, which the
        /// key handler relies on via Count - 1. iPage must be a built paper, or the dictionary
        /// lookup throws.
        /// </summary>
        private void UpdateTvTopicCreatureSelectList(int iPage)
        {
            // Old highlights are switched off before the lists are cleared; afterwards they could
            // no longer be reached.
            _SetUITopicSelect(-1);
            m_tvTopicSelectList.Clear();
            _SetUICreatureSelect(-1);
            m_tvCreatureSelectList.Clear();
            _SetUIRightBtnSelect(-1);
            m_tvRightBtnSelectList.Clear();
            if (m_iSelectLeftBtnIdx == 0)
            {
                //知识课题
                GameObject leftPageObj = m_tvPageLeftDic[iPage].gameObject;
                GameObject rightPageObj = m_tvPageRightDic[iPage].gameObject;
                // One entry per visible lesson: the left page's "Select"+i, plus the three
                // creature highlights of that row on the right page.
                for (int i = 0; i < 3; i++)
                {
                    Transform leftTopic = leftPageObj.transform.GetChild(i + 1);
                    Transform rightTopic = rightPageObj.transform.GetChild(i + 1);
                    if (leftTopic.gameObject.activeSelf)
                    {
                        m_tvTopicSelectList.Add(leftPageObj.transform.Find("Select" + i).gameObject);
                        m_tvCreatureSelectList.Add(rightTopic.Find("Select0").gameObject);
                        m_tvCreatureSelectList.Add(rightTopic.Find("Select1").gameObject);
                        m_tvCreatureSelectList.Add(rightTopic.Find("Select2").gameObject);
                    }
                }
                for (int i = 1; i < 6; i++)
                {
                    var j = i - 1;
                    Transform btn = m_mapBtns.GetChild(j);
                    m_tvRightBtnSelectList.Add(btn.Find("Select").gameObject);
                }
            }
            else if (m_iSelectLeftBtnIdx == 1)
            {
                //课题单词
                GameObject leftPageObj = m_tvWordPageLeftDic[iPage].gameObject;
                GameObject rightPageObj = m_tvWordPageRightDic[iPage].gameObject;
                // Word pages add one entry per visible slot on each side, in slot order.
                for (int i = 0; i < 6; i++)
                {
                    Transform leftTopic = leftPageObj.transform.Find("words").GetChild(i);
                    Transform rightTopic = rightPageObj.transform.Find("words").GetChild(i);
                    if (leftTopic.gameObject.activeSelf)
                    {
                        m_tvTopicSelectList.Add(leftPageObj.transform.Find("words/Select" + i).gameObject);
                    }
                    if (rightTopic.gameObject.activeSelf)
                    {
                        m_tvCreatureSelectList.Add(rightPageObj.transform.Find("words/Select" + i).gameObject);
                    }
                }
                for (int i = 1; i < 6; i++)
                {
                    var j = i - 1;
                    Transform btn = m_wordBtns.GetChild(j);
                    m_tvRightBtnSelectList.Add(btn.Find("Select").gameObject);
                }
            }
            // Page-turn highlights start off, since focus has not reached them yet.
            GameObject leftSword = m_rect.Find("tvswordleft/Select").gameObject;
            leftSword.SetActive(false);
            GameObject rightSword = m_rect.Find("tvswordright/Select").gameObject;
            rightSword.SetActive(false);
            m_tvTopicSelectList.Add(leftSword);
            m_tvCreatureSelectList.Add(rightSword);
        }

        /// <summary>
        /// Holds the download bar's objects: the root, the download-button state, and the progress
        /// state with its text and fill image.
        /// </summary>
        public class UIMapState
        {
            public GameObject root;
            public GameObject needDownState;
            public GameObject updateState;
            public Text updateText;
            public Image updateImg;
            public Button downBtn;
        }

        /// <summary>
        /// Orders topics by ascending KnowledgeSort; equal values compare as 0, so their relative
        /// order is left to List.Sort.
        /// </summary>
        public class CComparer : IComparer<TopicBean>
        {
            #region IComparer implementation
            public int Compare(TopicBean left, TopicBean right)
            {
                if (left.KnowledgeSort > right.KnowledgeSort)
                {
                    return 1;
                }
                else if (left.KnowledgeSort == right.KnowledgeSort)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            #endregion
        }
    }
}
