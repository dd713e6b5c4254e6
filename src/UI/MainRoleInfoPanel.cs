/*
 * Drives a three-page, vertically scrolling player profile screen with a nested rename dialog.
 * Init caches the UI parts, writes the fixed bilingual labels and sizes the layout to the screen
 * aspect. Show fills the profile, level bar and per-map topic counts, and requests a study report
 * whose figures arrive later through an event. Page changes come from vertical drags or
 * remote-style key codes; both move m_curPageIndex and call MoveScrollView. The rename dialog
 * limits input width, validates the name and sends a change request, while a random-name reply is
 * written into the input box.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using ExcelParser;
using proxy;
using Core;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// The panel works with a layer type, show type and asset bundle set in the constructor;
    /// AddNotify and RemoveNotify register and remove the same four event handlers.
    /// </summary>
    public class MainRoleInfoPanel : UIBase
    {
        /// <summary>
        /// Role snapshot taken from RoleDataProxy in Init and again in Show; OnStudyDataRefresh and
        /// OnRoleDataRefresh read this object rather than fetching it again.
        /// </summary>
        private RoleData m_roleData;
        private GameObject m_changeNamePanel;
        private LocalizedText m_randomNameText;
        private InputField m_inputNameField;
        /// <summary>
        /// Page count used both for the scroll step in MoveScrollView and as the upper bound when
        /// paging, so it must match the number of Page children.
        /// </summary>
        private int m_totalPageNum = 3;
        private Transform page1;
        private Transform page2;
        private Transform page3;
        private Image m_playerIcon;
        private Image m_levelProgress;
        private LocalizedText m_level;
        private LocalizedText m_studyTime;
        private LocalizedText m_studyTopic;
        private LocalizedText m_practice;
        private LocalizedText m_getStar;
        private Text m_name;
        private Text m_playerName;
        private Text m_id;

        private LocalizedText m_days;
        private LocalizedText m_raceCount;
        private LocalizedText m_topicCount;
        private LocalizedText m_practiceCount;

        private Image m_topicImage;
        private Text m_topicRate;
        private Text m_topicRate2;
        private Transform m_topicProgress;
        private Transform m_names;
        
        /// <summary>
        /// Number of topics in LearnEnd state across all maps, recomputed by SetTopicData on each
        /// Show.
        /// </summary>
        private int topicNum = 0;
        /// <summary>
        /// Sum of TopicNum over the five maps 10001 to 10005, computed once in Init; it is the
        /// denominator of the page-3 ring.
        /// </summary>
        private int totalTopicNum = 0;

        private GridLayoutGroup grid;
        private ScrollRect scroll;
        /// <summary>
        /// Keyed by map id 10001 to 10005; each entry holds that map's total topic count (set in
        /// Init) and its finished count (reset and recounted in SetTopicData).
        /// </summary>
        private Dictionary<int, TopicData> topicDic;
        /// <summary>
        /// Zero-based page index, 0 to m_totalPageNum - 1; MoveScrollView turns it into a scroll
        /// position.
        /// </summary>
        private int m_curPageIndex;
        /// <summary>
        /// Pointer position saved at drag start so OnEndDrag can tell the drag direction.
        /// </summary>
        private Vector3 dragPos;
        /// <summary>
        /// Animation length in seconds for a completely full bar; shorter fills take proportionally
        /// less time.
        /// </summary>
        private float progressSpeed = 3f;
        /// <summary>
        /// Name width limit in OnInputNameFieldChange, counted as 1 per single-byte UTF-8 character
        /// and 2 for any other.
        /// </summary>
        private int m_maxChars = 14;

        /// <summary>
        /// Highlight objects for the rename dialog controls, in the order close, input, random,
        /// confirm; m_iSelectUIidx indexes this list.
        /// </summary>
        private List<GameObject> m_tvButtonSelectList  = new List<GameObject>();

        /// <summary>
        /// True while the name on page 1 counts as selected for key input, so the confirm key opens
        /// the rename dialog.
        /// </summary>
        private bool m_bIsSelectName = false;
        /// <summary>
        /// Index into m_tvButtonSelectList of the highlighted dialog control; -1 means none is
        /// highlighted.
        /// </summary>
        private int m_iSelectUIidx = -1;
        private GameObject m_goTvMoveTip = null;
        private GameObject m_goSelectName = null;
        /// <summary>
        /// Set by OnClickBackBtn so that the next confirm key-up reaching TvInputKeyUp is swallowed
        /// once.
        /// </summary>
        private bool m_isIgnoreUp = false;

        public MainRoleInfoPanel()
        {
            LayerType = UILayerType.Top;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_mainroleinfopanel";
            AssetName = "MainRoleInfoPanel.prefab";
            HideNeedDestory = false;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            // The role data is read here as well as in Show; Show fetches it again before any
            // display code uses it.
            m_roleData = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData();

            m_changeNamePanel = Transform.Find("ChangeNamePanel").gameObject;
            m_inputNameField = Transform.Find("ChangeNamePanel/InputName").GetComponent<InputField>();

            SetChildClick("BackBtn", OnClickBackBtn);
            SetChildClick("ChangeNamePanel/closeBtn", OnCloseChangeNameBtn);
            SetChildClick("ChangeNamePanel/RandomBtn", OnClickRandomNameBtn);
            SetChildClick("ChangeNamePanel/SureBtn", OnClickSureNameBtn);

            page1 = Transform.Find("Scroll View/Viewport/Content/Page1");
            page2 = Transform.Find("Scroll View/Viewport/Content/Page2");
            page3 = Transform.Find("Scroll View/Viewport/Content/Page3");

            //Btn
            var changeNameBtn = page1.Find("Info/ChangeNameBtn").GetComponent<Button>();
            changeNameBtn.onClick.AddListener(OnClickChangeNameBtn);

            //Page1 Controller
            m_playerIcon = page1.Find("Info/HeadMask/HeadIcon").GetComponent<Image>();
            m_levelProgress = page1.Find("Info/Slider/Fill").GetComponent<Image>();
            m_level = page1.Find("Info/LvText").GetComponent<LocalizedText>();
            m_studyTime = page1.Find("Info/Days/Value").GetComponent<LocalizedText>();
            m_studyTopic = page1.Find("Info/Topic/Value").GetComponent<LocalizedText>();
            m_practice = page1.Find("Info/Practice/Value").GetComponent<LocalizedText>();
            m_getStar = page1.Find("Info/Star/Value").GetComponent<LocalizedText>();
            m_playerName = page1.Find("Info/NameText").GetComponent<Text>();
            m_id = page1.Find("Info/IdText").GetComponent<Text>();

            //Page2 Controller
            m_days = page2.Find("Info/days/value").GetComponent<LocalizedText>();
            m_raceCount = page2.Find("Info/race/value").GetComponent<LocalizedText>();
            m_topicCount = page2.Find("Info/topic/value").GetComponent<LocalizedText>();
            m_practiceCount = page2.Find("Info/practice/value").GetComponent<LocalizedText>();

            //Page3 Controller
            m_topicImage = page3.Find("Info/rate").GetComponent<Image>();
            m_topicRate = page3.Find("Info/rateText1").GetComponent<Text>();
            m_topicRate2 = page3.Find("Info/rateText2").GetComponent<Text>();
            m_topicProgress = page3.Find("Info/progresses");
            // The names container is found under page2, not page3, even though it sits beside the
            // page-3 fields.
            m_names = page2.Find("Info/names");

            grid = Transform.Find("Scroll View/Viewport/Content").GetComponent<GridLayoutGroup>();
            scroll = Transform.Find("Scroll View").GetComponent<ScrollRect>();

            //topic
            totalTopicNum = 0;
            topicDic = new Dictionary<int, TopicData>();
            // Creates one empty entry per map id before the next loop fills in totals, because
            // that loop indexes topicDic[id] and would throw on a missing key.
            for (int i = 0; i < 5; i++)
            {
                var id = 10001 + i;
                var data = new TopicData();
                topicDic.Add(id, data);
            }

            for (int i = 0; i < 5; i++)
            {
                var id = 10001 + i;
                var mapBean = DataMgrBase<MapMgr>.instance.GetDataById(id);
                // Each map adds its TopicNum to the overall total and stores it as that map's own
                // total, so the ring and the per-map bars share the same totals.
                totalTopicNum += mapBean.TopicNum;
                topicDic[id].total = mapBean.TopicNum;
            }

            // Screens narrower than 1.77 shrink each page's Info block by rate / 1.77; for example
            // 1600x1200 gives rate 1.333 and scale about 0.753. Wider screens keep the scale and
            // widen the grid cell instead, e.g. rate 2.0 gives a cell width of 1920 * 2.0 / 1.77,
            // about 2169.
            var rate = (float) Screen.width / Screen.height;
            if (rate < 1.77f)
            {
                var scale = rate / 1.77f;
                page1.Find("Info").localScale = new Vector3(scale, scale, 1f);
                page2.Find("Info").localScale = new Vector3(scale, scale, 1f);
                page3.Find("Info").localScale = new Vector3(scale, scale, 1f);
            }
            else
            {
                grid.cellSize = new Vector2(1920 * rate / 1.77f, 1080);
            }

            var title_cn = page1.Find("Info/Title_cn").GetComponent<Text>();
            title_cn.gameObject.SetActive(true);
            // Each title is the English and Chinese message for the same id joined by a space; the
            // labels below join the two with a newline.
            title_cn.text = DataMgrBase<Msg_enMgr>.instance.GetDataById(310007).Msg + " " +
                            DataMgrBase<Msg_zh_CNMgr>.instance.GetDataById(310007).Msg;
            title_cn = page2.Find("Info/Title_cn").GetComponent<Text>();
            title_cn.gameObject.SetActive(true);
            title_cn.text = DataMgrBase<Msg_enMgr>.instance.GetDataById(310008).Msg + " " +
                            DataMgrBase<Msg_zh_CNMgr>.instance.GetDataById(310008).Msg;
            title_cn = page3.Find("Info/Title_cn").GetComponent<Text>();
            title_cn.gameObject.SetActive(true);
            title_cn.text = DataMgrBase<Msg_enMgr>.instance.GetDataById(310011).Msg + " " +
                            DataMgrBase<Msg_zh_CNMgr>.instance.GetDataById(310011).Msg;

            Text txt = page1.Find("Info/Practice/Text").GetComponent<Text>();
            txt.text = DataMgrBase<Msg_enMgr>.instance.GetDataById(310021).Msg + "\n" +
                       DataMgrBase<Msg_zh_CNMgr>.instance.GetDataById(310021).Msg;
            txt = page1.Find("Info/Days/Text").GetComponent<Text>();
            txt.text = DataMgrBase<Msg_enMgr>.instance.GetDataById(310001).Msg + "\n" +
                       DataMgrBase<Msg_zh_CNMgr>.instance.GetDataById(310001).Msg;
            txt = page1.Find("Info/Topic/Text").GetComponent<Text>();
            txt.text = DataMgrBase<Msg_enMgr>.instance.GetDataById(310020).Msg + "\n" +
                       DataMgrBase<Msg_zh_CNMgr>.instance.GetDataById(310020).Msg;
            txt = page1.Find("Info/Star/Text").GetComponent<Text>();
            txt.text = DataMgrBase<Msg_enMgr>.instance.GetDataById(310004).Msg + "\n" +
                       DataMgrBase<Msg_zh_CNMgr>.instance.GetDataById(310004).Msg;

            txt = page2.Find("Info/days/Text").GetComponent<Text>();
            txt.text = DataMgrBase<Msg_enMgr>.instance.GetDataById(310005).Msg + "\n" +
                       DataMgrBase<Msg_zh_CNMgr>.instance.GetDataById(310005).Msg;
            txt = page2.Find("Info/race/Text").GetComponent<Text>();
            txt.text = DataMgrBase<Msg_enMgr>.instance.GetDataById(310006).Msg + "\n" +
                       DataMgrBase<Msg_zh_CNMgr>.instance.GetDataById(310006).Msg;
            txt = page2.Find("Info/topic/Text").GetComponent<Text>();
            txt.text = DataMgrBase<Msg_enMgr>.instance.GetDataById(310011).Msg + "\n" +
                       DataMgrBase<Msg_zh_CNMgr>.instance.GetDataById(310011).Msg;
            txt = page2.Find("Info/practice/Text").GetComponent<Text>();
            txt.text = DataMgrBase<Msg_enMgr>.instance.GetDataById(310022).Msg + "\n" +
                       DataMgrBase<Msg_zh_CNMgr>.instance.GetDataById(310022).Msg;

            txt = page3.Find("Info/Text").GetComponent<Text>();
            txt.text = DataMgrBase<Msg_enMgr>.instance.GetDataById(310012).Msg + "\n" +
                       DataMgrBase<Msg_zh_CNMgr>.instance.GetDataById(310012).Msg;

            m_changeNamePanel.SetActive(false);

            // Only drag start and end are hooked; paging is decided by the overall drag direction,
            // not by where the scroll comes to rest.
            EventTriggerListener.Get(scroll.gameObject).onBeginDrag = (eventData) => { OnBeginDrag(eventData); };
            EventTriggerListener.Get(scroll.gameObject).onEndDrag = (eventData) => { OnEndDrag(eventData); };

            // Every edit is passed through OnInputNameFieldChange, which cuts the text back to the
            // width limit.
            m_inputNameField.onValueChanged.AddListener(OnInputNameFieldChange);

            m_id.text = TSingleton<LocalizationConfig>.GetInstance().GetStringByName(110060) + " : " +
                        TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().PlayerID;

            m_goTvMoveTip = Transform.Find("Sword").gameObject;
            m_goSelectName = page1.Find("Info/Select").gameObject;
            m_tvButtonSelectList.Add(Transform.Find("ChangeNamePanel/closeBtn/Select").gameObject);
            m_tvButtonSelectList.Add(Transform.Find("ChangeNamePanel/InputName/Select").gameObject);
            m_tvButtonSelectList.Add(Transform.Find("ChangeNamePanel/RandomBtn/Select").gameObject);
            m_tvButtonSelectList.Add(Transform.Find("ChangeNamePanel/SureBtn/Select").gameObject);
        }

        /// <summary>
        /// Turns on only the highlight at idx and turns off every other one; an idx of -1 or one
        /// outside the list hides them all.
        /// </summary>
        void _SetUIButtonSelect(int idx)
        {
            for (int i = 0; i < m_tvButtonSelectList.Count; i++)
            {
                m_tvButtonSelectList[i].SetActive(i == idx);
            }
        }

        /// <summary>
        /// Scrolls to the current page and, on the last page, starts the progress animations. With
        /// 3 pages the step is 1 / (3 - 1) = 0.5, so pages 0, 1 and 2 map to normalized positions
        /// 1, 0.5 and 0, where 1 is the top.
        /// </summary>
        private void MoveScrollView()
        {
            var startValue = 1f / (m_totalPageNum - 1);
            var endValue = 1f - startValue * m_curPageIndex;
            var vNormalPos = scroll.verticalNormalizedPosition;
            // The getter returns the position captured before the tween starts, and the tween
            // moves it to endValue over 0.5 seconds.
            DOTween.To(() => vNormalPos, x => scroll.verticalNormalizedPosition = x, endValue, 0.5f);
            // The fillAmount == 0 check lets the fills play only on the first visit to the last
            // page after Show, which resets the ring to 0.
            if (m_curPageIndex == 2 && m_topicImage.fillAmount == 0)
            {
                // The ring fill is the finished share of all topics, and its duration scales with
                // it: 30 of 120 topics gives 0.25 over 0.75 seconds.
                var per = (float) topicNum / totalTopicNum;
                m_topicImage.DOFillAmount(per, progressSpeed * per);
                int index = 0;
                foreach (var kv in topicDic)
                {
                    // Progress rows are matched to topicDic entries by enumeration position, so
                    // the child order under m_topicProgress must follow the map order in topicDic.
                    var m_itemP = m_topicProgress.GetChild(index);
                    var oneData = topicDic[kv.Key];
                    var per2 = (float) oneData.fished / oneData.total;
                    var m_image = m_itemP.GetChild(1).GetComponent<Image>();
                    m_image.DOFillAmount(per2, per2 * progressSpeed);
                    index++;
                }
            }
        }

        private void OnBeginDrag(PointerEventData eventData)
        {
            dragPos = eventData.position;
        }

        /// <summary>
        /// Screen y grows upward, so a positive offset means the finger moved up and the panel goes
        /// to the next page; a zero offset changes nothing, and both ways stop at the first and
        /// last page.
        /// </summary>
        private void OnEndDrag(PointerEventData eventData)
        {
            var offset = eventData.position.y - dragPos.y;
            if (offset > 0)
            {
                //下一页
                if (m_curPageIndex < m_totalPageNum - 1)
                {
                    m_curPageIndex++;
                    MoveScrollView();
                }
            }
            else if (offset < 0)
            {
                //上一页
                if (m_curPageIndex > 0)
                {
                    m_curPageIndex--;
                    MoveScrollView();
                }
            }
        }

        /// <summary>
        /// Recounts finished topics: clears every map's finished count, then walks all topic rows,
        /// skips those whose map is not found, and counts the ones PracticeMainProxy reports as
        /// LearnEnd both in the total and under their map id.
        /// </summary>
        private void SetTopicData()
        {
            topicNum = 0;
            for (int i = 0; i < 5; i++)
            {
                var id = 10001 + i;
                topicDic[id].fished = 0;
            }

            foreach (var kv in ExcelParser.DataMgrBase<TopicMgr>.instance.idDataDic)
            {
                var oneBean = (TopicBean)kv.Value;
                var mapBean = ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById(oneBean.Map);
                if (mapBean == null)
                {
                    continue;
                }

                var state = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>()
                    .GetPracticeItemState(oneBean.ID);
                if (state == PracticeItemState.LearnEnd)
                {
                    topicNum++;
                    // The count is stored under the topic's Map value, so this relies on that map
                    // being one of the ids created in Init.
                    topicDic[oneBean.Map].fished++;
                }
            }
        }
        
        public override void Destroy()
        {
            base.Destroy();
        }

        /// <summary>
        /// Plays the shared button sound by sending the ogg file name and bundle name of audio row
        /// 130001 through the PlayUISound event.
        /// </summary>
        public void PlayBtnAudio()
        {
            EventDispatcher.TriggerEvent("SettingEvent.PlayUISound",
                DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AudioName + ".ogg",
                DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AbName);
        }

        /// <summary>
        /// Refreshes everything shown when the panel opens and resets paging to the first page with
        /// the name selected.
        /// </summary>
        public override void Show(UIData data, Action showCallback)
        {
            // Requests a fresh study report; its figures are filled in when it arrives
            // (OnStudyDataRefresh).
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<CommonProxy>().OnReqGetStudyReport();
            base.Show(data, showCallback);
            m_roleData = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData();

            m_id.text = TSingleton<LocalizationConfig>.GetInstance().GetStringByName(110060) + " : " +
                        TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().PlayerID;


            SetTopicData();
            PlayerIconManager.GenerateSprite(m_roleData.surface, (sprite) => { m_playerIcon.sprite = sprite; });
            bool isValid;
            // Only the filtered text is displayed; the isValid flag is not used here.
            m_playerName.text = TSingleton<FilterHelper>.GetInstance().Filter(m_roleData.name,out isValid);
            m_level.SetLocalizationName(230001, new object[] {m_roleData.level.ToString()});

            float exp = m_roleData.exp;
            // The bar shows exp as a fraction of the current level's Exp from LevelExpMgr, e.g.
            // 300 of 1200 fills 0.25 over 0.75 seconds; the float exp keeps the division from
            // truncating.
            int levelMaxExp = (int) ExcelParser.DataMgrBase<LevelExpMgr>.instance.GetDataById(m_roleData.level).Exp;
            m_levelProgress.fillAmount = 0;
            m_levelProgress.DOFillAmount(exp / levelMaxExp, progressSpeed * (exp / levelMaxExp));

            m_topicCount.text = "" + topicNum;
            m_topicRate.text = "" + topicNum;
            m_topicRate2.text = "/" + totalTopicNum;
            int index = 0;
            // The ring and each per-map bar are reset to 0 so that MoveScrollView treats the next
            // visit to the last page as the first and plays the fills.
            m_topicImage.fillAmount = 0;
            foreach (var kv in topicDic)
            {
                var m_itemP = m_topicProgress.GetChild(index);
                var m_name = m_names.GetChild(index);
                var oneData = topicDic[kv.Key];
                var newData = topicDic[kv.Key];
                // Each map's localized name is written both to its progress row on page 3 and to
                // the matching child of m_names; both are matched by position.
                var topicName = TSingleton<LocalizationConfig>.GetInstance()
                    .GetStringByName(DataMgrBase<MapMgr>.instance.GetDataById(kv.Key).MsgID);
                m_itemP.GetChild(2).GetComponent<Text>().text = topicName;
                m_name.GetComponent<Text>().text = topicName;
                m_itemP.GetChild(1).GetComponent<Image>().fillAmount = 0;
                // The row's count reads finished/total, such as 4/20, and is set straight away
                // while only the bar waits for the animation.
                m_itemP.GetChild(3).GetComponent<Text>().text = newData.fished + "/" + newData.total;

                index++;
            }

            m_curPageIndex = 0;
            scroll.verticalNormalizedPosition = 1;

            m_bIsSelectName = true;
            // No rename dialog control is highlighted until the dialog is opened by key input.
            _SetUIButtonSelect(-1);
        }

        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener<string>("LoginEventType.RandomNameResponse", OnRandomNameResponse);
            EventDispatcher.AddEventListener("RoleDataEventType.RoleDataRefreshMsg", OnRoleDataRefresh);
            EventDispatcher.AddEventListener("StudyDataRefresh", OnStudyDataRefresh);
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<string>("LoginEventType.RandomNameResponse", OnRandomNameResponse);
            EventDispatcher.RemoveEventListener("RoleDataEventType.RoleDataRefreshMsg", OnRoleDataRefresh);
            EventDispatcher.RemoveEventListener("StudyDataRefresh", OnStudyDataRefresh);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        /// <summary>
        /// Handles key-up codes only while UIManager reports this panel as the top panel. Codes 23
        /// and 66 confirm, 4 goes back, 21 and 19 move the dialog highlight back, and 22 and 20
        /// move it forward; outside the dialog, 19 and 20 change the page instead.
        /// </summary>
        void TvInputKeyUp(int keyCode)
        {
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.MainRoleInfoPanel)
            {
                return;
            }

            if (keyCode == 23 || keyCode == 66)
            {
                // The first confirm key-up after OnClickBackBtn is dropped, so the same key press
                // does not also act on this panel.
                if (m_isIgnoreUp)
                {
                    m_isIgnoreUp = false;
                    return;
                }

                if (m_changeNamePanel.activeSelf)
                {
                    // The index follows the m_tvButtonSelectList order: 0 closes, 1 focuses the
                    // input field, 2 requests a random name and 3 submits.
                    switch (m_iSelectUIidx)
                    {
                        case 0: { OnCloseChangeNameBtn(); } break;
                        case 1: { m_inputNameField.ActivateInputField(); } break;
                        case 2: { OnClickRandomNameBtn(); } break;
                        case 3: { OnClickSureNameBtn(); } break;
                    }
                }
                else
                {
                    if (m_bIsSelectName)
                    {
                        // In console mode renaming is blocked and only a notice is shown, the same
                        // as the rename button path.
                        if (AppConst.ConsoleGameMode)
                        {
                            TSingleton<DialogSystem>.GetInstance().ShowNoticePanel(TSingleton<LocalizationConfig>.GetInstance().GetStringByName(210005));
                            return;
                        }
                        m_changeNamePanel.SetActive(true); 
                        // Opening by key highlights the input field (index 1) first.
                        m_iSelectUIidx = 1;
                        _SetUIButtonSelect(1);
                    }
                }
            }
            else if(keyCode == 4)
            {
                if (m_changeNamePanel.activeSelf)
                {
                    OnCloseChangeNameBtn();
                }
                else
                {
                    OnClickBackBtn();
                }
            }
            else if(keyCode == 21)
            {
                if(m_changeNamePanel.activeSelf)
                {
                    // The highlight stops at index 0; from -1 it stays at -1 but is still redrawn.
                    if(m_iSelectUIidx > 0)
                    {
                        m_iSelectUIidx = m_iSelectUIidx - 1;
                    }
                    _SetUIButtonSelect(m_iSelectUIidx);
                }
            }
            else if (keyCode == 22)
            {
                if (m_changeNamePanel.activeSelf)
                {
                    // The highlight stops at index 3, the confirm button; from -1 the first press
                    // goes to 0.
                    if (m_iSelectUIidx < 3)
                    {
                        m_iSelectUIidx = m_iSelectUIidx + 1;
                    }
                    _SetUIButtonSelect(m_iSelectUIidx);
                }
            }
            else if (keyCode == 19)
            {
                if (m_changeNamePanel.activeSelf)
                {
                    if(m_iSelectUIidx > 0)
                    {
                        m_iSelectUIidx = m_iSelectUIidx - 1;
                    }
                    _SetUIButtonSelect(m_iSelectUIidx);
                }
                else
                {
                    if(m_curPageIndex > 0)
                    {
                        m_curPageIndex--;
                        MoveScrollView();
                        // Returning to page 0 selects the name again, so confirm opens the rename
                        // dialog once more.
                        if(m_curPageIndex == 0)
                        {
                            m_bIsSelectName = true;     
                            m_goSelectName.SetActive(true);   
                        }
                    }
                }
            }
            else if (keyCode == 20)
            {
                if (m_changeNamePanel.activeSelf)
                {
                    if (m_iSelectUIidx < 3)
                    {
                        m_iSelectUIidx = m_iSelectUIidx + 1;
                    }
                    _SetUIButtonSelect(m_iSelectUIidx);
                }
                else
                {
                    // Moving down always drops the name selection, even when already on the last
                    // page.
                    m_bIsSelectName = false;
                    m_goSelectName.SetActive(false);
                    if (m_curPageIndex < m_totalPageNum -1)
                    {
                        m_curPageIndex++;
                        MoveScrollView();
                    }
                }
            }
        }

        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);
        }

        /// <summary>
        /// Closes the rename dialog if it is open; otherwise asks the UI system to show OceanPanel
        /// with this panel listed for hiding, and sets m_isIgnoreUp to swallow the next confirm
        /// key-up.
        /// </summary>
        void OnClickBackBtn()
        {
            PlayBtnAudio();
            if (m_changeNamePanel.activeSelf)
            {
                m_changeNamePanel.SetActive(false);
            }
            else
            {
                m_isIgnoreUp = true;
                var data = new UIData();
                data.needHidePanelList.Add(PanelType.MainRoleInfoPanel);
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.OceanPanel, data);
            }
        }

        public void OnCloseChangeNameBtn()
        {
            PlayBtnAudio();
            // Clearing the input means a reopened dialog starts empty, even after a random name
            // was filled in.
            m_inputNameField.text = string.Empty;
            m_changeNamePanel.SetActive(false);
        }

        void OnClickChangeNameBtn()
        {
            PlayBtnAudio();
            if (AppConst.ConsoleGameMode)
            {
                 TSingleton<DialogSystem>.GetInstance().ShowNoticePanel(TSingleton<LocalizationConfig>.GetInstance().GetStringByName(210005));
                 return;
            }
            m_changeNamePanel.SetActive(true);
        }

        /// <summary>
        /// Cuts the input to m_maxChars width units, one character at a time. A character that
        /// takes more than one UTF-8 byte costs 2 and others cost 1, so "abc" plus six such
        /// characters stops after five of them (3 + 10 = 13, the sixth would make 15).
        /// </summary>
        private void OnInputNameFieldChange(string name)
        {
            string newName = string.Empty;
            int nameCount = 0;
            for(int i = 0; i < name.Length; i++)
            {
                string newWord = name.Substring(i, 1);

                var lenByte = System.Text.Encoding.UTF8.GetByteCount(newWord);
                if (lenByte > 1)
                    nameCount += 2;
                else
                    nameCount += 1;

                if (nameCount <= m_maxChars)
                    newName += newWord;
                else 
                    break;
            }
            
            // Running this on its own output gives the same string, so writing it back brings the
            // text to a steady value.
            m_inputNameField.text = newName;
        }

        void OnClickRandomNameBtn()
        {
            PlayBtnAudio();
            // Sends the current language and the role's sex as integers; the reply comes back
            // through OnRandomNameResponse.
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().RandomNameRequest((int)TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage(), (int)m_roleData.sex);
        }

        /// <summary>
        /// Tests whether the character code lies in the range 0x4E00 to 0x9FA5 inclusive.
        /// </summary>
        private bool isChinese(char c)
        {
            return c >= 0x4e00 && c <= 0x9fa5;
        }

        /// <summary>
        /// Passes when every character is either in the isChinese range or matches \w on its own as
        /// a one-character string; any other character makes it fail, so "ab_1" passes and "ab c"
        /// fails on the space.
        /// </summary>
        private bool checkString(string  str)
        {
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"^\w+$");
            char[] charArray = str.ToCharArray();
            if (str != null)
            {
                for (int i = 0; i < charArray.Length; i++)
                {
                    if (!isChinese(charArray[i]))
                    {
                        if (!reg.IsMatch(charArray[i].ToString()))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Submits the typed name after three checks: an empty name, failing checkString, or Filter
        /// setting isValid to true each show a notice and stop; otherwise the change request is
        /// sent and the dialog is closed and cleared.
        /// </summary>
        void OnClickSureNameBtn()
        {
            PlayBtnAudio();
            var name = m_inputNameField.text;
            if (string.IsNullOrEmpty(name))
            {
                TSingleton<DialogSystem>.GetInstance().ShowNoticePanel(TSingleton<LocalizationConfig>.GetInstance().GetStringByName(230002));
                return;
            }
            if (!checkString(name))
            {
                TSingleton<DialogSystem>.GetInstance().ShowNoticePanel(TSingleton<LocalizationConfig>.GetInstance().GetStringByName(380008));
                return;
            }
            
            bool isValid;
            TSingleton<FilterHelper>.GetInstance().Filter(name,out isValid);
            if (isValid)
            {
                TSingleton<DialogSystem>.GetInstance().ShowNoticePanel(TSingleton<LocalizationConfig>.GetInstance().GetStringByName(380008));
                return;
            }
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<CommonProxy>().ChangeNameRequest(name);
            m_changeNamePanel.SetActive(false);
            m_inputNameField.text = string.Empty;
        }

        /// <summary>
        /// Fills the input with the server's random name; the change passes through
        /// OnInputNameFieldChange, so it is also held to the width limit.
        /// </summary>
        void OnRandomNameResponse(string name)
        {
            m_inputNameField.text = name;
        }

        /// <summary>
        /// Copies the study figures from m_roleData into both the page-1 and page-2 labels;
        /// learn_day and words each appear on both pages.
        /// </summary>
        void OnStudyDataRefresh()
        {
            m_studyTime.text = m_roleData.learn_day.ToString();
            m_studyTopic.text = m_roleData.topic_practice.ToString();
            m_practice.text = m_roleData.words.ToString();
            m_getStar.text = m_roleData.star.ToString();
            m_days.text = m_roleData.learn_day.ToString();
            m_raceCount.text = m_roleData.race_num.ToString();
            m_practiceCount.text = m_roleData.words.ToString();
        }

        /// <summary>
        /// Shows the filtered m_roleData name again on a role data refresh; the filter's out flag
        /// is ignored.
        /// </summary>
        void OnRoleDataRefresh()
        {
            bool name;
            m_playerName.text = TSingleton<FilterHelper>.GetInstance().Filter(m_roleData.name,out name);
        }
    }
}
