/*
 * Builds a chat panel of four tabs, each with a tab button and a horizontal scroll view. The first
 * three tabs hold text phrases and the fourth holds emotes. Init creates the phrase items from the
 * chat content table. The first Show, after a timer delay, splits those items into rows and
 * records each item's row. Every Show rebuilds the emote tab from the unlocked emotes that
 * ChatProxy holds. Touch clicks and TV key events share one selection state: top button index, row
 * mode and item index. Sending goes through ChatProxy behind a cooldown and then hides the panel.
 */
using System.Collections.Generic;
using Core;
using proxy;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using Core.Network;
using System;
using ExcelParser;

namespace UI
{
    public class ChatPanel : UIBase
    {
        private GameObject chatItem;
        private Button closeBtn;
        private bool isSetList = false;
        /// <summary>
        /// Cooldown in seconds, read in Init from the global config and applied in
        /// ClickExpressionItem.
        /// </summary>
        private float sendCD = .0f;
        /// <summary>
        /// Earliest Time.time at which the next send is accepted; 0 lets the first click through.
        /// </summary>
        private float lastSendTime = .0f;
        public ChatPanel()
        {
            LayerType = UILayerType.Top;

            PanelShowType = UIShowType.Normal;

            AssetBundleName = "maps_tropic01_ui_chatpanel";
            AssetName = "ChatPanel.prefab";

            HideNeedDestory = false;
        }

        List<ScrollRect> scrollList = new List<ScrollRect>();
        List<Button> btnList = new List<Button>();
        List<RectTransform> chatRootList = new List<RectTransform>();
        List<GameObject> selectList = new List<GameObject>();
        /// <summary>
        /// Per tab, item RectTransforms in table order. The same index j addresses the TV highlight
        /// list and the id list for that tab.
        /// </summary>
        Dictionary<int, List<RectTransform>> chatItemDic = new Dictionary<int, List<RectTransform>>();
        private int currentIndex = -1;
        // tv操作适配
        private int m_iSelecTopBtnIdx = 0; // 上方按钮位置
        private int m_iVerticalIdx = 0; // 上下按钮方向移动位置索引 0按钮1 1chatitem
        private GameObject m_imgSelect;
        private List<GameObject> m_tvTopBtnSelectList = new List<GameObject>();
        private Dictionary<int, List<GameObject>> m_tvChatItemSelectList = new Dictionary<int, List<GameObject>>();
        private Camera m_Camera;
        /// <summary>
        /// Index into the current tab's item lists; -1 or 0 while the top button row has focus.
        /// </summary>
        private int m_iSelectChatItemIdx = -1;
        /// <summary>
        /// Per tab, chat text ids in the same order as the item highlights, read when Enter sends
        /// from row mode.
        /// </summary>
        private Dictionary<int, List<int>> m_tvChatIdListDic = new Dictionary<int, List<int>>();
        /// <summary>
        /// Per tab, the scroll Content rect that key navigation slides along x to keep the chosen
        /// item on screen.
        /// </summary>
        private Dictionary<int, RectTransform> m_tvScroolContentDic = new Dictionary<int, RectTransform>();
        /// <summary>
        /// Per tab, item index to row number. Text tabs use rows 0–3, filled in the first Show; the
        /// emote tab uses rows 0–1.
        /// </summary>
        private Dictionary<int, Dictionary<int, int>> m_tvChatItemLineDic = new Dictionary<int, Dictionary<int, int>>();
        /// <summary>
        /// Shows tab index's scroll view and tab highlight and hides the previously active tab's.
        /// Re-selecting the active tab changes nothing.
        /// </summary>
        private void OnClickScrollBtn(int index)
        {
            if (currentIndex == index)
            {
                return;
            }

            if (currentIndex != -1)
            {
                scrollList[currentIndex].gameObject.SetActive(false);
                selectList[currentIndex].SetActive(false);
            }

            currentIndex = index;
            scrollList[currentIndex].gameObject.SetActive(true);
            selectList[currentIndex].SetActive(true);

            // Turning the just-activated highlight off and on again puts it through one more
            // disable/enable cycle.
            selectList[currentIndex].SetActive(false);
            selectList[currentIndex].SetActive(true);
        }
        /// <summary>
        /// Must run before Show. It wires the close button, reads the cooldown, pairs the first
        /// four children of scrollViews and btns by index, and creates the phrase items.
        /// </summary>
        public override void Init(GameObject go)
        {
            base.Init(go);

            var scrollViewsRoot = Transform.Find("content/scrollViews");
            var btnsRoot = Transform.Find("content/btns");

            chatItem = Transform.Find("content/chatItem").gameObject;

            SetChildClick("content/closeBtn", OnClickClose);
            // Parks the panel far below the screen until the delayed layout in the first Show
            // moves it back to the origin.
            Transform.localPosition = new Vector3(.0f, -10000, .0f);

            sendCD = ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.GetDataById(50002).Value1;
            lastSendTime = .0f;

            m_imgSelect = Transform.Find("content/Select").gameObject;
            m_Camera = TSingletonM<UIManager>.GetInstance().G_Camera;
            for (int i = 0; i < 4; i++)
            {
                ScrollRect scroll = scrollViewsRoot.GetChild(i).GetComponent<ScrollRect>();
                Button btn = btnsRoot.GetChild(i).GetComponent<Button>();

                scrollList.Add(scroll);
                // Copy of i so each listener keeps its own tab index instead of the loop's final
                // value.
                int temp = i;
                btn.onClick.AddListener(() => OnClickScrollBtn(temp));
                btnList.Add(btn);

                // Child 0 of the button is the tab highlight toggled by OnClickScrollBtn. The
                // "Select" child below it is the separate TV focus highlight.
                selectList.Add(btn.transform.GetChild(0).gameObject);
                chatRootList.Add(scroll.transform.Find("Viewport/Content/obj").GetComponent<RectTransform>());

                m_tvTopBtnSelectList.Add(btn.transform.Find("Select").gameObject);
                m_tvScroolContentDic[i] = scroll.transform.Find("Viewport/Content").GetComponent<RectTransform>();
            }

            // Per-tab counter of table entries; it also counts scene-4 entries, which are not
            // built here.
            List<int> chatIndex = new List<int>();
            for (int i = 0; i < 4; i++)
            {
                chatItemDic[i] = new List<RectTransform>();
                chatIndex.Add(0);
                m_tvChatItemSelectList[i] = new List<GameObject>();
                m_tvChatIdListDic[i] = new List<int>();
                m_tvChatItemLineDic[i] = new Dictionary<int, int>();
            }

            ChatProxy chatProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<ChatProxy>();

            foreach (ChatContent_CNBean dataBean in ExcelParser.DataMgrBase<ChatContent_CNMgr>.instance.idDataDic.Values)
            {
                // TextScene 1–4 maps to tab 0–3. Scene 4 (emotes) is skipped here and built in
                // Show.
                int type = dataBean.TextScene - 1;
                int textId = dataBean.TextID;
                if (dataBean.TextScene != 4)
                {
                    int itemIndex = chatIndex[type] % 4;
                    GameObject item = GameObject.Instantiate(chatItem);
                    item.SetActive(true);
                    // All phrases start under row 0 of the tab; the first Show moves each one into
                    // its row.
                    item.transform.SetParent(chatRootList[type].transform.GetChild(0).transform);

                    RectTransform rect = item.GetComponent<RectTransform>();
                    item.transform.localScale = Vector3.one;

                    Text text = item.transform.GetChild(0).GetComponent<Text>();

                    text.text = dataBean.Content;

                    item.GetComponent<Button>().onClick.AddListener(() => ClickExpressionItem(textId));

                    chatItemDic[type].Add(rect);

                    GameObject select = item.transform.Find("Text/Select").gameObject;
                    // Highlight width is the text's preferred width plus 60, at least 180. Width
                    // 100 gives 160, raised to 180; width 300 gives 360.
                    float itemWidht = text.preferredWidth + 60;
                    if (itemWidht < 180)
                    {
                        itemWidht = 180;
                    }
                    select.GetComponent<RectTransform>().sizeDelta = new Vector2(itemWidht, 140);
                    // Added at the same moment as the rect and the id, so all three per-tab lists
                    // stay index-aligned.
                    m_tvChatItemSelectList[type].Add(select);

                    m_tvChatIdListDic[type].Add(textId);
                }

                chatIndex[type] = chatIndex[type] + 1;
            }
        }

        public void PlayBtnAudio()
        {
            AudioFilesBean tempFilesData = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", tempFilesData.AudioName + ".ogg", tempFilesData.AbName);
        }

        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }
        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }
        /// <summary>
        /// Handles TV key codes only while UIManager reports this panel as the TV top panel. 21 and
        /// 22 step back and forward, 19 moves up a row and 20 moves down, judged by what each
        /// branch does to the selection. m_iVerticalIdx picks the top button row (0) or the item
        /// rows (1).
        /// </summary>
        private void TvInputKeyUp(int keyCode)
        {
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.ChatPanel)
            {
                return;
            }

            if (keyCode == 23 || keyCode == 66) // 23 enter 66 space
            {
                // Enter or space only sends when an item has focus; on the button row it does
                // nothing.
                if (m_iVerticalIdx == 1)
                {
                    int textId = m_tvChatIdListDic[m_iSelecTopBtnIdx][m_iSelectChatItemIdx];
                    ClickExpressionItem(textId);
                }
            }
            else if (keyCode == 4) // back
            {
                OnClickClose();
            }
            else if (keyCode == 21)
            {
                // On the button row, steps to the previous tab, stopping at 0. It shows that tab,
                // slides its content back to x 0 and clears item highlights.
                if (m_iVerticalIdx == 0)
                {
                    if (m_iSelecTopBtnIdx > 0)
                    {
                        m_iSelecTopBtnIdx--;
                    }
                    _SetUITopBtnSelect(m_iSelecTopBtnIdx);
                    OnClickScrollBtn(m_iSelecTopBtnIdx);
                    m_tvScroolContentDic[m_iSelecTopBtnIdx].DOLocalMoveX(.0f, .1f);
                    _SetUIChatItemSelect(-1);
                }
                else
                {
                    if (m_iSelectChatItemIdx > 0)
                    {
                        m_iSelectChatItemIdx--;
                        _SetUIChatItemSelect(m_iSelectChatItemIdx);
                        // 判断超出屏幕外 移动列表
                        if (m_iSelecTopBtnIdx < 3)
                        {
                            // Text tabs only: keeps the chosen item in view by checking its screen
                            // x after the step.
                            Vector3 itemPos = m_Camera.WorldToScreenPoint(chatItemDic[m_iSelecTopBtnIdx][m_iSelectChatItemIdx].transform.position);
                            float scrool_localpos_x = m_tvScroolContentDic[m_iSelecTopBtnIdx].localPosition.x;
                            float itemWidht = m_tvScroolContentDic[m_iSelecTopBtnIdx].rect.width;
                            // Past 90% of the screen width (1728 of 1920), content moves to
                            // Screen.width minus its own width. Below 40% (768 of 1920), while
                            // scrolled left more than 100, it moves 500 to the right.
                            if (itemPos.x > Screen.width * .9f)
                            {
                                float gotoPos = Screen.width - itemWidht;
                                m_tvScroolContentDic[m_iSelecTopBtnIdx].DOLocalMoveX(gotoPos, .3f);
                            }
                            else if (itemPos.x < Screen.width * .4f && scrool_localpos_x < -100f)
                            {
                                m_tvScroolContentDic[m_iSelecTopBtnIdx].DOLocalMoveX(scrool_localpos_x + 500, .3f);
                            }
                        }
                    }
                }
            }
            else if (keyCode == 22)
            {
                if (m_iVerticalIdx == 0)
                {
                    // Stops at the last tab, because the button highlight list holds one entry per
                    // tab.
                    if (m_iSelecTopBtnIdx < m_tvTopBtnSelectList.Count - 1)
                    {
                        m_iSelecTopBtnIdx++;
                    }
                    _SetUITopBtnSelect(m_iSelecTopBtnIdx);
                    OnClickScrollBtn(m_iSelecTopBtnIdx);
                    m_tvScroolContentDic[m_iSelecTopBtnIdx].DOLocalMoveX(.0f, .1f);
                    _SetUIChatItemSelect(-1);
                }
                else
                {
                    // Moves forward only within the current tab's item count.
                    if (m_iSelectChatItemIdx < m_tvChatItemSelectList[m_iSelecTopBtnIdx].Count - 1)
                    {
                        m_iSelectChatItemIdx++;
                        _SetUIChatItemSelect(m_iSelectChatItemIdx);
                        // 判断超出屏幕外 移动列表
                        if (m_iSelecTopBtnIdx < 3)
                        {
                            Vector3 itemPos = m_Camera.WorldToScreenPoint(chatItemDic[m_iSelecTopBtnIdx][m_iSelectChatItemIdx].transform.position);
                            float scrool_localpos_x = m_tvScroolContentDic[m_iSelecTopBtnIdx].localPosition.x;
                            float itemWidht = m_tvScroolContentDic[m_iSelecTopBtnIdx].rect.width;
                            // An item left of the screen edge snaps the content back to x 0; past
                            // 90% of the width, the content slides 500 to the left.
                            if (itemPos.x < .0f)
                            {
                                m_tvScroolContentDic[m_iSelecTopBtnIdx].DOLocalMoveX(.0f, .3f);
                            }
                            else if (itemPos.x > Screen.width * .9f)
                            {
                                m_tvScroolContentDic[m_iSelecTopBtnIdx].DOLocalMoveX(scrool_localpos_x - 500, .3f);
                            }
                        }
                    }
                }
            }
            else if (keyCode == 19)
            {
                // Reads the focused item's row. From row 0 an up move leaves the item rows and
                // returns focus to the tab buttons.
                int lineIdx = m_tvChatItemLineDic[m_iSelecTopBtnIdx][m_iSelectChatItemIdx];
                if (lineIdx > 0)
                {
                    m_iSelectChatItemIdx = _GetNearChatItemNextLine(false);
                    m_tvScroolContentDic[m_iSelecTopBtnIdx].DOLocalMoveX(.0f, .3f);
                    _SetUIChatItemSelect(m_iSelectChatItemIdx);
                }
                else
                {
                    if (m_iVerticalIdx == 1)
                    {
                        m_iVerticalIdx = 0;
                        _SetUITopBtnSelect(m_iSelecTopBtnIdx);
                        m_iSelectChatItemIdx = 0;
                        _SetUIChatItemSelect(-1);
                    }
                }
            }
            else if (keyCode == 20)
            {
                // From the button row, the first down enters the items at index 0. Later downs
                // jump to the next row.
                if (m_iVerticalIdx == 0)
                {
                    m_iVerticalIdx = 1;
                    _SetUITopBtnSelect(-1);
                    m_iSelectChatItemIdx = 0;
                    _SetUIChatItemSelect(m_iSelectChatItemIdx);
                }
                else
                {
                    m_iSelectChatItemIdx = _GetNearChatItemNextLine(true);
                    m_tvScroolContentDic[m_iSelecTopBtnIdx].DOLocalMoveX(.0f, .3f);
                    _SetUIChatItemSelect(m_iSelectChatItemIdx);
                }
            }
        }

        /// <summary>
        /// Lights only the button highlight at idx; -1 turns all of them off.
        /// </summary>
        private void _SetUITopBtnSelect(int idx)
        {
            for (int i = 0; i < m_tvTopBtnSelectList.Count; i++)
            {
                m_tvTopBtnSelectList[i].SetActive(i == idx);
            }
        }
        /// <summary>
        /// Returns the index to move to for a row change, or the current index if no target exists.
        /// The emote tab is a grid five wide: with 8 emotes, down from 2 gives 7, and down from 3
        /// stays at 3. Text tabs search the row map for the adjacent row.
        /// </summary>
        private int _GetNearChatItemNextLine(bool bDown)
        {
            int goal = m_iSelectChatItemIdx;
            if (m_iSelecTopBtnIdx == 3)
            {
                // 列表4 表情一行5个
                if (bDown)
                {
                    if (m_iSelectChatItemIdx < m_tvChatItemSelectList[m_iSelecTopBtnIdx].Count - 5)
                    {
                        goal = m_iSelectChatItemIdx + 5;
                    }
                }
                else
                {
                    if (m_iSelectChatItemIdx >= 5)
                    {
                        goal = m_iSelectChatItemIdx - 5;
                    }
                }
                return goal;
            }
            int lineIdx = m_tvChatItemLineDic[m_iSelecTopBtnIdx][m_iSelectChatItemIdx];
            if (bDown)
            {
                // Rows in text tabs run 0–3, so a down move from row 3 keeps the current item.
                if (lineIdx < 3)
                {
                    for (int i = m_iSelectChatItemIdx + 1; i < m_tvChatItemLineDic[m_iSelecTopBtnIdx].Count; i++)
                    {
                        if (m_tvChatItemLineDic[m_iSelecTopBtnIdx][i] == (lineIdx + 1))
                        {
                            goal = i;
                            break;
                        }
                    }
                }
            }
            else
            {
                if (lineIdx > 0)
                {
                    // Scans from the start of the list and takes the first item found on the row
                    // above, not the closest one by position.
                    for (int i = 0; i < m_iSelectChatItemIdx - 1; i++)
                    {
                        if (m_tvChatItemLineDic[m_iSelecTopBtnIdx][i] == (lineIdx - 1))
                        {
                            goal = i;
                            break;
                        }
                    }
                }
            }
            return goal;
        }

        /// <summary>
        /// Within the current tab, shows only highlight idx, or none for -1; every other tab's
        /// highlights are hidden. Null entries are skipped.
        /// </summary>
        private void _SetUIChatItemSelect(int idx)
        {
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < m_tvChatItemSelectList[i].Count; j++)
                {
                    GameObject go = m_tvChatItemSelectList[i][j];
                    if (go != null)
                    {
                        if (i != m_iSelecTopBtnIdx)
                        {
                            m_tvChatItemSelectList[i][j].SetActive(false);
                        }
                        else
                        {
                            m_tvChatItemSelectList[i][j].SetActive(j == idx);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The first call schedules the row layout once, through a timer. Later calls reselect tab
        /// 0 and scale the panel back in after OnClickClose shrank it. Every call rebuilds the
        /// emote tab and resets TV focus.
        /// </summary>
        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);

            if (!isSetList)
            {
                // Deferred so the layout groups and items exist before their positions are read.
                // isSetList is set right away, so a second Show before the timer fires does not
                // schedule a second layout.
                TimerHeap.AddTimer(800, 0, () =>
                {
                    var scrollViewsRoot = Transform.Find("content/scrollViews");
                    // Forces the horizontal layouts to place every item now, so the
                    // anchoredPosition values read below are current.
                    HorizontalLayoutGroup[] groups = scrollViewsRoot.GetComponentsInChildren<HorizontalLayoutGroup>();
                    foreach (HorizontalLayoutGroup group in groups)
                    {
                        group.SetLayoutHorizontal();
                    }

                    for (int i = 0; i < 3; i++)
                    {
                        scrollViewsRoot.GetChild(i).gameObject.SetActive(false);

                        Transform parentItemChild = chatRootList[i].transform.GetChild(0);
                        RectTransform lastItem = parentItemChild.GetChild(parentItemChild.childCount - 1).GetComponent<RectTransform>();
                        // Row width is the last item's right edge divided by 3.5. An item at x
                        // 9000 with width 400 gives 9200 / 3.5 ≈ 2628.6.
                        float parentWidth = (lastItem.anchoredPosition.x + lastItem.sizeDelta.x / 2) / 3.5f;

                        // Minimum row width is 2000, scaled up on screens wider than 1.78:1. At
                        // 2400×1080 the integer part 2000*2400/1080 is 4444, and dividing by 1.78
                        // gives about 2496.6.
                        float mprationValue = Screen.width / (float)Screen.height;
                        float secondTargetW = 2000;
                        if (mprationValue > 1.78f)
                        {
                            secondTargetW = 2000 * Screen.width / Screen.height / 1.78f;
                        }
                        if (parentWidth < secondTargetW)
                        {
                            parentWidth = secondTargetW;
                        }

                        // Root width is the row width plus 400, so with 2628.6 the root is about
                        // 3028.6 wide.
                        chatRootList[i].sizeDelta = new Vector2(parentWidth + 400, 50);

                        Dictionary<int, int> lineIdxDic = m_tvChatItemLineDic[i];
                        lineIdxDic.Clear();

                        List<RectTransform> itemRectList = chatItemDic[i];
                        for (int j = 0; j < itemRectList.Count; j++)
                        {
                            RectTransform item = itemRectList[j];
                            // Row is the floor of the item centre divided by row width: centre
                            // 5000 over 2628.6 gives row 1. Centres do not pass the last item's
                            // right edge, so indexes stay at most 3, and the root needs four row
                            // children.
                            int index = (int)((item.anchoredPosition.x + item.sizeDelta.x / 2) / parentWidth);
                            item.transform.SetParent(chatRootList[i].transform.GetChild(index).transform);
                            lineIdxDic[j] = index;
                        }
                    }
                    // Hides the emote view too; OnClickScrollBtn(0) then shows only tab 0.
                    scrollViewsRoot.GetChild(3).gameObject.SetActive(false);

                    OnClickScrollBtn(0);
                    
                    // Undoes the off-screen parking from Init and sets the pivot the scale tween
                    // grows from.
                    Transform.localPosition = Vector3.zero;
                    Transform.GetComponent<RectTransform>().pivot = new Vector2(0.47f,0.1f);
                    Tween tw = Transform.DOScale(Vector3.one, .5f);
                });

                isSetList = true;
            }
            else
            {
                // Does nothing if tab 0 is still the active tab.
                OnClickScrollBtn(0);
                Tween tw = Transform.DOScale(Vector3.one, .5f);
            }

            // Removes the emote instances from the last Show in both emote rows before the lists
            // below are cleared and refilled.
            for (int i = 0; i < 2; i++)
            {
                Transform pt = chatRootList[3].transform.GetChild(i);
                for (int j = 0; j < pt.childCount; j++)
                {
                    Transform itemModel = pt.GetChild(j);
                    GameObject.Destroy(itemModel.gameObject);
                }
            }
            ChatProxy chatProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<ChatProxy>();
            int _1stLineIdx = 0;
            // The emote highlight list, id list and row map are emptied here and refilled only as
            // each prefab finishes loading.
            m_tvChatItemSelectList[3].Clear();
            m_tvChatIdListDic[3].Clear();
            Dictionary<int, int> faceDic = m_tvChatItemLineDic[3];
            faceDic.Clear();
            foreach (ChatContent_CNBean dataBean in ExcelParser.DataMgrBase<ChatContent_CNMgr>.instance.idDataDic.Values)
            {
                int type = 3;
                int textId = dataBean.TextID;
                chatItemDic[type].Clear();

                if (dataBean.TextScene == 4)
                {
                    // An emote whose Unlock is 1 appears only when its id is in
                    // ChatProxy.emotionDic; any other Unlock value always appears.
                    if (dataBean.Unlock == 1 && !chatProxy.emotionDic.ContainsKey((uint)textId))
                    {
                        continue;
                    }
                    ResourceLoader.ResourceManagerNew res = TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
                    string resName = "expression" + dataBean.TextID;
                    string resFullName = resName + ".prefab";

                    // Each emote prefab loads from its own bundle, named from the text id. Items
                    // are placed in the order the loads complete, not in table order.
                    res.LoadAssetAsync<GameObject>(resFullName, "maps_tropic01_effect_" + resName, delegate (GameObject prefab)
                    {
                        GameObject selectGo = GameObject.Instantiate(m_imgSelect);
                        GameObject go = GameObject.Instantiate(prefab);
                        // Counter shared by all load callbacks. The first five emotes loaded go to
                        // row 0 and the rest to row 1, matching the five-wide grid in
                        // _GetNearChatItemNextLine.
                        _1stLineIdx++;
                        if (_1stLineIdx < 6)
                        {
                            go.transform.SetParent(chatRootList[3].transform.GetChild(0));
                            // Uses the highlight list's count before the Add below as the row-map
                            // key, so the key equals this emote's index in all per-tab lists.
                            faceDic[m_tvChatItemSelectList[type].Count] = 0;
                        }
                        else
                        {
                            go.transform.SetParent(chatRootList[3].transform.GetChild(1));
                            faceDic[m_tvChatItemSelectList[type].Count] = 1;
                        }
                        go.transform.localScale = Vector3.one;
                        go.GetComponent<Button>().onClick.AddListener(() => ClickExpressionItem(textId));

                        RectTransform itemRect = go.GetComponent<RectTransform>();
                        chatItemDic[type].Add(itemRect);

                        selectGo.transform.SetParent(go.transform);
                        selectGo.transform.localScale = Vector3.one;
                        selectGo.transform.localPosition = Vector3.zero;
                        selectGo.name = "Select";
                        m_tvChatItemSelectList[type].Add(selectGo);
                        m_tvChatIdListDic[type].Add(textId);
                    });
                }
                // Puts TV focus back on the first tab button with no item highlighted.
                m_iVerticalIdx = 0;
                m_iSelecTopBtnIdx = 0;
                _SetUITopBtnSelect(0);
                m_iSelectChatItemIdx = 0;
                _SetUIChatItemSelect(-1);
            }
        }

        /// <summary>
        /// Records statistics and plays the click sound on every click. It then sends only if the
        /// cooldown has run out.
        /// </summary>
        private void ClickExpressionItem(int id)
        {
            DataStatisticsManager.SetPointData("bw_chat_nop", PointDataType.UV, InterfaceType.ActiveInterFace);
            DataStatisticsManager.SetPointData("bw_chat_freq", PointDataType.PV, InterfaceType.ActiveInterFace);

            PlayBtnAudio();
            // While the cooldown runs, it plays a voice line, shows a notice and drops the click.
            // With a 5 s cooldown and a send at 12.0, clicks before 17.0 are refused.
            if (lastSendTime > Time.time)
            {
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(294000), CommonVoiceParse.GetVoiceAbNameByID(294000));
                TSingleton<DialogSystem>.GetInstance().ShowNoticePanel(TSingleton<LocalizationConfig>.GetInstance().GetStringByName(280007));
                return;
            }
            //发送
            lastSendTime = Time.time + sendCD;
            // Sends the text id as a string on channel 2 with no target, then hides the panel.
            ChatProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<ChatProxy>();
            proxy.SetChat(id.ToString(), 2, 0);
            EventDispatcher.TriggerEvent("HideUIPanel", PanelType.ChatPanel);
        }

        /// <summary>
        /// Shrinks the panel to zero over 0.5 s and asks for it to be hidden only when the tween
        /// completes; Show scales it back to one.
        /// </summary>
        private void OnClickClose()
        {

            PlayBtnAudio();
            Tween tw = Transform.DOScale(Vector3.zero, .5f);
            tw.onComplete = delegate ()
            {
                EventDispatcher.TriggerEvent("HideUIPanel", PanelType.ChatPanel);
            };
        }

        public override void Hide()
        {
            base.Hide();
        }

        /// <summary>
        /// Empties the lists and dictionaries filled by Init and Show before the base teardown.
        /// </summary>
        public override void Destroy()
        {
            scrollList.Clear();
            btnList.Clear();
            chatRootList.Clear();
            selectList.Clear();
            chatItemDic.Clear();
            m_tvChatItemSelectList.Clear();
            m_tvTopBtnSelectList.Clear();
            m_tvChatIdListDic.Clear();
            m_tvChatItemLineDic.Clear();
            base.Destroy();
        }
    }
}
