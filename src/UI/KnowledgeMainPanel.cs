/*
 * Drives a knowledge browser with six category tabs, a scrolling grid of entries three to a row,
 * and a detail view. The detail view shows an entry's title, text and picture, then reads the
 * title and the content aloud. Show picks the starting tab from a passed entry id or from the
 * current scene. OnChangeTabs rebuilds m_curShowDataID with unlocked entries first, and RefeshData
 * hands that list to an InfinityGridLayoutGroup whose callback binds each visible cell. Opening an
 * entry arrives as the MsgOpenKnowledgePanel event, after which OnUpdate steps m_soundState from
 * title to content to finish using the loaded clip lengths. Mouse clicks and TV remote key codes
 * lead to the same handlers, and the remote cursor is held in m_iTabVerticalIdx, m_iSelectTabIdx,
 * m_iSelectScroolIdx and m_iSelectInfoIdx.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Core;
using proxy;
using ResourceLoader;
using ExcelParser;

namespace UI
{
    /// <summary>
    /// Init must run before Show or any handler, because every scene object they touch is looked up
    /// there from the loaded prefab.
    /// </summary>
    public class KnowledgeMainPanel : UIBase
    {
        public Transform m_contentPanel;
        public Transform m_infoPanel;
        public Button m_backBtn;
        public Transform m_infoMaskRoot;
        /// <summary>
        /// Picture instance shown in the detail view; InitInfoIcon destroys and replaces it each
        /// time an entry opens.
        /// </summary>
        public GameObject m_infoEffectGo;
        public Text m_infoTitleText;
        public Text m_infoContentText;
        public ScrollRect m_titleScrollRect;
        public Button m_infoPlayBtn;
        public Button m_infoPauseBtn;
        public Button m_infoReplayBtn;
        public Button m_infoLanguageBtn;
        public LocalizedText m_infoLanguageText;
        public Transform m_standEffect;
        public Transform m_speakEffect;
        private Button m_collectBtn;

        /// <summary>
        /// Set by the first RefeshData call once m_infinity has been created; later calls only
        /// resize the grid.
        /// </summary>
        public bool m_bInitData;
        /// <summary>
        /// True once the title clip has loaded and m_titleClipLength is valid; OnUpdate, pause and
        /// replay all wait on it.
        /// </summary>
        public bool m_bInitTitleSuc;
        /// <summary>
        /// True once the content clip has loaded and m_contentClipLength is valid; OnUpdate and
        /// pause wait on it during the content phase.
        /// </summary>
        public bool m_bInitContentSuc;
        /// <summary>
        /// OnUpdate steps this from TitlePlay to ContentPlay to Finish; the two pause states freeze
        /// the timer because OnUpdate has no branch for them.
        /// </summary>
        public SoundState m_soundState;
        /// <summary>
        /// Seconds of narration elapsed in the current clip, compared against the matching clip
        /// length and reset to 0 at each phase change.
        /// </summary>
        public float m_timer;
        public float m_titleClipLength;
        public float m_contentClipLength;
        public Transform m_dataItemContent;
        public Transform m_dataItemMode;
        /// <summary>
        /// Language of the detail text and narration, which the language button can flip apart from
        /// the game's language setting.
        /// </summary>
        public LanguageDefine m_curSoundLang;
        /// <summary>
        /// Created by the first RefeshData; the ReFreshIndex and RefeshAll calls elsewhere depend
        /// on a tab having been selected first.
        /// </summary>
        public InfinityGridLayoutGroup m_infinity;
        /// <summary>
        /// Tells which of the two sub-panels is showing; OnChangeTabs and the back button read it
        /// to decide whether to leave the detail view.
        /// </summary>
        public PanelState m_curPanelState;
        /// <summary>
        /// While this is 0 the left and right keys move across tabs; once Down sets it to 1 they
        /// move through the grid or the detail buttons.
        /// </summary>
        private int m_iTabVerticalIdx;//0横行标签 1竖行标签
        private int m_iSelectTabIdx;//横行标签的选中项目
        /// <summary>
        /// Cell under the remote cursor, recorded by UpdateChildrenCallbackDelegate when the grid
        /// re-binds; the Confirm key clicks it.
        /// </summary>
        private KnowledgeInfoItem m_tvCurrentKnowledgeInfoItem;
        /// <summary>
        /// Detail-view cursor; it is reset to 2 each time an entry opens.
        /// </summary>
        private int m_iSelectInfoIdx;

        /// <summary>
        /// Pairs a tab's button with its Check child, which OnChangeTabs shows only on the current
        /// tab.
        /// </summary>
        public class TitleBtnClass
        {
            public Button button;
            public Transform checkImg;
        }

        public TitleBtnClass m_interestingTitle = new TitleBtnClass();
        public TitleBtnClass m_ocean001Title = new TitleBtnClass();
        public TitleBtnClass m_ocean002Title = new TitleBtnClass();
        public TitleBtnClass m_ocean003Title = new TitleBtnClass();
        public TitleBtnClass m_ocean004Title = new TitleBtnClass();
        public TitleBtnClass m_ocean005Title = new TitleBtnClass();

        /// <summary>
        /// Filled in Init in KnowledgeType order, so slot i holds the tab for type i + 1.
        /// </summary>
        public TitleBtnClass[] m_titleTabs = new TitleBtnClass[6];

        public KnowledgeType m_curKnowledgeType = KnowledgeType.Interesting;
        /// <summary>
        /// Entry shown in the detail view; it is also the entry Show scrolls to when an id is
        /// passed in UIData.
        /// </summary>
        public int m_curKnowledgeId = 1;
        /// <summary>
        /// Entry ids for the current tab in display order, unlocked first; a grid index is a
        /// position in this list.
        /// </summary>
        public List<int> m_curShowDataID = new List<int>();

        /// <summary>
        /// From Interesting on, each value is one more than its tab's slot in m_titleTabs and
        /// equals the Type column of the knowledge tables; None selects no tab.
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

        public enum PanelState
        {
            Content = 0,//内容
            Info = 1,//详情
        }

        public enum SoundState
        {
            None = 0,
            TitlePlay = 1,
            TitlePause = 2,
            ContentPlay = 3,
            ContentPause = 4,
            Finish = 5,
        }

        /// <summary>
        /// Sets the layer, show type and the asset bundle and prefab names for this panel; no scene
        /// objects exist yet, so all lookups wait for Init.
        /// </summary>
        public KnowledgeMainPanel()
        {
            LayerType = UILayerType.Normal;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_knowledgemainpanel";
            AssetName = "KnowledgeMainPanel.prefab";
            HideNeedDestory = false;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            // Every path below must match the prefab hierarchy: a missing child makes Find return
            // null, and the GetComponent call that follows then throws.
            m_contentPanel = Transform.Find("ContentPanel");
            m_infoPanel = Transform.Find("InfoPanel");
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
            m_infoMaskRoot = Transform.Find("InfoPanel/Mask");
            m_infoTitleText = Transform.Find("InfoPanel/TitleText").GetComponent<Text>();
            m_infoContentText = Transform.Find("InfoPanel/ContentText").GetComponent<Text>();
            m_titleScrollRect = Transform.Find("TitlePanel").GetComponent<ScrollRect>();
            m_infoPlayBtn = Transform.Find("InfoPanel/PlayBtn").GetComponent<Button>();
            m_infoPauseBtn = Transform.Find("InfoPanel/PauseBtn").GetComponent<Button>();
            m_infoReplayBtn = Transform.Find("InfoPanel/ReplayBtn").GetComponent<Button>();
            m_infoLanguageBtn = Transform.Find("InfoPanel/LanguageBtn").GetComponent<Button>();
            m_infoLanguageText = Transform.Find("InfoPanel/LanguageBtn/Text").GetComponent<LocalizedText>();

            // The Item child is the template cell that RefeshData equips with KnowledgeInfoItem
            // for the grid pool.
            m_dataItemContent       = Transform.Find("ContentPanel/Viewport/Content");
            m_dataItemMode          = Transform.Find("ContentPanel/Viewport/Content/Item");
            m_standEffect = Transform.Find("InfoPanel/EffectStand");
            m_speakEffect = Transform.Find("InfoPanel/EffectSpeak");
            m_collectBtn = Transform.Find("InfoPanel/CollectBtn").GetComponent<Button>();

            // Slot order here must match m_tvTabSelectList and KnowledgeType - 1, because
            // OnChangeTabs and the remote handlers index all three the same way.
            m_titleTabs[0] = m_interestingTitle;
            m_titleTabs[1] = m_ocean001Title;
            m_titleTabs[2] = m_ocean002Title;
            m_titleTabs[3] = m_ocean003Title;
            m_titleTabs[4] = m_ocean004Title;
            m_titleTabs[5] = m_ocean005Title;

            m_interestingTitle.button.onClick.AddListener(OnClickInterestingTitle);
            m_ocean001Title.button.onClick.AddListener(OnClickOcean001);
            m_ocean002Title.button.onClick.AddListener(OnClickOcean002);
            m_ocean003Title.button.onClick.AddListener(OnClickOcean003);
            m_ocean004Title.button.onClick.AddListener(OnClickOcean004);
            m_ocean005Title.button.onClick.AddListener(OnClickOcean005);
            m_backBtn.onClick.AddListener(OnClickBackBtn);
            m_infoPlayBtn.onClick.AddListener(OnClickInfoPlayBtn);
            m_infoPauseBtn.onClick.AddListener(OnClickInfoPauseBtn);
            m_infoReplayBtn.onClick.AddListener(OnClickInfoReplayBtn);
            m_infoLanguageBtn.onClick.AddListener(OnClickInfoLanguageBtn);

            // These Select markers are the remote cursor highlights, separate from the Check
            // images that mark the active tab.
            m_tvTabSelectList.Add(Transform.Find("TitlePanel/Viewport/Content/InterestingTitle/Select").gameObject);
            m_tvTabSelectList.Add(Transform.Find("TitlePanel/Viewport/Content/Ocean001Title/Select").gameObject);
            m_tvTabSelectList.Add(Transform.Find("TitlePanel/Viewport/Content/Ocean002Title/Select").gameObject);
            m_tvTabSelectList.Add(Transform.Find("TitlePanel/Viewport/Content/Ocean003Title/Select").gameObject);
            m_tvTabSelectList.Add(Transform.Find("TitlePanel/Viewport/Content/Ocean004Title/Select").gameObject);
            m_tvTabSelectList.Add(Transform.Find("TitlePanel/Viewport/Content/Ocean005Title/Select").gameObject);

            // The order fixes the meaning of m_iSelectInfoIdx: 0 is replay, 1 is play or pause, 2
            // is language, as the Confirm switch in TvInputKeyUp expects.
            m_tvInfoSelectList.Add(Transform.Find("InfoPanel/Select1").gameObject);
            m_tvInfoSelectList.Add(Transform.Find("InfoPanel/Select2").gameObject);
            m_tvInfoSelectList.Add(Transform.Find("InfoPanel/Select3").gameObject);
            
            // Tab strip content; the Left and Right keys move it directly so the selected tab
            // stays in view.
            m_srTabContentRt = Transform.Find("TitlePanel/Viewport/Content").GetComponent<RectTransform>();
            m_srContentRt = m_dataItemContent.GetComponent<RectTransform>();
        }

        /// <summary>
        /// Shows only the marker at idx; passing -1 hides them all, which the Down key uses when
        /// the cursor leaves the tab row.
        /// </summary>
        private void _SetUITabSelect(int idx)
        {
            for (int i = 0; i < m_tvTabSelectList.Count; ++i)
            {
                m_tvTabSelectList[i].SetActive(i == idx);
            }
        }

        /// <summary>
        /// Same as the tab version but for the three detail-view markers; -1 clears them all.
        /// </summary>
        private void _SetUIInfoSelect(int idx)
        {
            for (int i = 0; i < m_tvInfoSelectList.Count; ++i)
            {
                m_tvInfoSelectList[i].SetActive(i == idx);
            }
        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            m_curPanelState = PanelState.Content;
            // The aspect ratio picks the panel scale: 1024x768 gives 1.33 and scale 0.75, while
            // 1920x1080 gives 1.78 and scale 0.88.
            if (Screen.width / (float)Screen.height <= (1.5f))
            {
                m_infoPanel.localScale = new Vector3(0.75f, 0.75f, 0.75f);
                m_contentPanel.localScale = new Vector3(0.75f, 0.75f,0.75f);
            }
            else
            {
                m_infoPanel.localScale = new Vector3(0.88f, 0.88f, 0.88f);
                m_contentPanel.localScale = new Vector3(0.88f, 0.88f, 0.88f);
            }
            // With an entry id in data[0], the panel opens on that entry's tab and scrolls to it;
            // otherwise the tab is chosen from the current scene.
            if (data != null && data.data != null && data.data.Length > 0)
            {
                m_curKnowledgeId = (int)data.data[0];
                Knowledge_CNBean dataBean = null;
                dataBean = ExcelParser.DataMgrBase<Knowledge_CNMgr>.instance.GetDataById(m_curKnowledgeId);
                // An unknown id falls back to type None, so no tab gets its check mark and the
                // list holds only rows whose Type is 0.
                if (null == dataBean)
                {
                    OnChangeTabs(KnowledgeType.None);
                    RefeshData();
                    return;
                }
                // OnChangeTabs already rebuilds the list and creates m_infinity, so the
                // ReFreshIndex call below has a grid to act on.
                m_curKnowledgeType = (KnowledgeType)dataBean.Type;
                OnChangeTabs(m_curKnowledgeType);
                RefeshData();
                // Finds the entry's position in the sorted list; with no match the index stays 0,
                // and duplicate ids resolve to the last match.
                int index = 0;
                for (int i = 0; i < m_curShowDataID.Count; i++)
                {
                    if (m_curShowDataID[i] == m_curKnowledgeId)
                    {
                        index = i;
                    }
                }
                // Scrolls to the entry's row of three; for example, position 7 gives row 2.
                m_infinity.ReFreshIndex(Mathf.FloorToInt(index / 3.0f));
                // Fires the unlock effect once for the entry just unlocked, then clears
                // CurUnLockID to 0 so a later Show does not replay it.
                if (ProxyManager.GetInstance().GetProxyByType<KnowledgeProxy>().CurUnLockID == m_curKnowledgeId)
                {
                    EventDispatcher.TriggerEvent(MsgPlayUnLockEffect, m_curKnowledgeId);
                    ProxyManager.GetInstance().GetProxyByType<KnowledgeProxy>().CurUnLockID = 0;
                }
            }
            else
            {
                // Scenes Ocean001 to Ocean005 open their own tab; any other scene opens
                // Interesting.
                GameSceneType gst = CustomScenesManager.GetInstance().CurGameScene;
                if (gst == GameSceneType.Ocean001)
                {
                    OnChangeTabs(KnowledgeType.Ocean001);
                    m_titleScrollRect.normalizedPosition = Vector2.zero;
                }
                else if (gst == GameSceneType.Ocean002)
                {
                    OnChangeTabs(KnowledgeType.Ocean002);
                    m_titleScrollRect.normalizedPosition = Vector2.zero;
                }
                else if (gst == GameSceneType.Ocean003)
                {
                    OnChangeTabs(KnowledgeType.Ocean003);
                    m_titleScrollRect.normalizedPosition = Vector2.zero;
                }
                else if (gst == GameSceneType.Ocean004)
                {
                    OnChangeTabs(KnowledgeType.Ocean004);
                    m_titleScrollRect.normalizedPosition = Vector2.zero;
                }
                else if (gst == GameSceneType.Ocean005)
                {
                    OnChangeTabs(KnowledgeType.Ocean005);
                    // Ocean005's tab sits at the far end of the strip, so the strip is scrolled to
                    // normalized position 1 instead of 0.
                    m_titleScrollRect.normalizedPosition = Vector2.one;
                }
                else
                {
                    OnChangeTabs(KnowledgeType.Interesting);
                    m_titleScrollRect.normalizedPosition = Vector2.zero;
                }
            }

            // The remote cursor restarts on the tab row with no grid cell selected each time the
            // panel is shown.
            m_iSelectScroolIdx = -1;
            m_iTabVerticalIdx = 0;
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        /// <summary>
        /// These subscriptions must mirror RemoveNotify exactly, since the same handlers are
        /// removed under the same event names.
        /// </summary>
        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener<int>(MsgOpenKnowledgePanel, OnOpenKnowledgePanel);
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<int>(MsgOpenKnowledgePanel, OnOpenKnowledgePanel);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        /// <summary>
        /// Ignores keys unless UIManager reports this panel as the one taking TV input. Each key
        /// acts on the area the cursor is in: the tab row, the grid while the detail view is
        /// hidden, or the detail buttons.
        /// </summary>
        private void TvInputKeyUp(int keyCode)
        {
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel == PanelType.KnowledgeMainPanel)
            {
                if (keyCode == 23 || keyCode == 66) // Confirm
                {
                    if (!m_infoPanel.gameObject.activeSelf)
                    {
                        // Acts only when the cursor is in the grid on a real cell;
                        // m_tvCurrentKnowledgeInfoItem was set when that cell last re-bound.
                        if (m_iTabVerticalIdx > 0 && m_iSelectScroolIdx != -1)
                        {
                            m_tvCurrentKnowledgeInfoItem.OnClickItemButton();
                        }
                    }
                    else
                    {
                        switch(m_iSelectInfoIdx)
                        {
                            case 0:
                                OnClickInfoReplayBtn();
                                break;
                            case 1:
                                // Slot 1 acts as whichever of the play or pause buttons is visible
                                // at the time.
                                if(m_infoPlayBtn.gameObject.activeSelf)
                                {
                                    OnClickInfoPlayBtn();
                                }
                                else if(m_infoPauseBtn.gameObject.activeSelf)
                                {
                                    OnClickInfoPauseBtn();
                                }
                                break;
                            case 2:
                                OnClickInfoLanguageBtn();
                                break;
                        }
                    }
                }
                else if (keyCode == 4) // Back
                {
                    OnClickBackBtn();
                }
                else if (keyCode == 21) // DirectionLeft
                {
                    if (m_iTabVerticalIdx == 0)
                    {
                        if (m_iSelectTabIdx > 0)
                        {
                            m_iSelectTabIdx -= 1;
                        }
                        // One is added because tab slots start at Interesting = 1; OnChangeTabs
                        // also writes m_iSelectTabIdx back.
                        OnChangeTabs((KnowledgeType)m_iSelectTabIdx + 1);

                        // Reaching slot 1 slides the strip 330 units right over 0.3 s, but only
                        // when it has moved past -300.
                        if (m_iSelectTabIdx == 1)
                        {
                            float x = m_srTabContentRt.localPosition.x;
                            if (x < -300)
                            {
                                m_srTabContentRt.DOLocalMoveX(x + 330, 0.3f);
                            }

                        }
                    }
                    else if (!m_infoPanel.gameObject.activeSelf)
                    {
                        // Moves the grid cursor one cell back, stopping at 0.
                        if (m_iSelectScroolIdx > 0)
                        {
                            m_iSelectScroolIdx -= 1;
                        }

                        // Puts the cursor's row at the top of the view, except within the last
                        // three entries. With 10 entries, cursor 4 shows row 1 at the top, while
                        // at cursor 8 the view is left as it is.
                        if (m_iSelectScroolIdx < m_curShowDataID.Count -3)
                        {
                            int curIndex = (int)Mathf.Floor(m_iSelectScroolIdx / 3.0f);
                            m_infinity.ReFreshIndex(curIndex);
                        }
                        // RefeshAll re-binds every visible cell, so UpdateChildrenCallbackDelegate
                        // moves the highlight and updates m_tvCurrentKnowledgeInfoItem.
                        m_infinity.RefeshAll();
                    }
                    else
                    {
                        if (m_iSelectInfoIdx > 0)
                        {
                            m_iSelectInfoIdx -= 1;
                        }
                        _SetUIInfoSelect(m_iSelectInfoIdx);
                    }
                }
                else if (keyCode == 22) // DirectionRight
                {
                    if (m_iTabVerticalIdx == 0)
                    {
                        if (m_iSelectTabIdx < m_tvTabSelectList.Count - 1)
                        {
                            m_iSelectTabIdx += 1;
                        }
                        OnChangeTabs((KnowledgeType)m_iSelectTabIdx + 1);

                        // Reaching the second-to-last slot (4 of 6) slides the strip 330 units
                        // left over 0.3 s while it is still near its start, with x above -10.
                        if (m_iSelectTabIdx == m_tvTabSelectList.Count - 2)
                        {
                            float x = m_srTabContentRt.localPosition.x;
                            if (x > -10)
                            {
                                m_srTabContentRt.DOLocalMoveX(x - 330, 0.3f);
                            }
                        }
                    }
                    else if (!m_infoPanel.gameObject.activeSelf)
                    {
                        // Advances the cursor one cell, stopping at the last entry.
                        if (m_iSelectScroolIdx < m_curShowDataID.Count - 1)
                        {
                            m_iSelectScroolIdx = m_iSelectScroolIdx + 1;
                        }

                        // From index 6 on, scrolls so the cursor's row is the second one shown:
                        // cursor 7 is in row 2, so row 1 goes to the top.
                        if (m_iSelectScroolIdx >= 6)
                        {
                            int curIndex = (int)Mathf.Floor(m_iSelectScroolIdx / 3.0f);
                            m_infinity.ReFreshIndex(curIndex - 1);
                        }
                        m_infinity.RefeshAll();
                    }
                    else
                    {
                        if (m_iSelectInfoIdx < m_tvInfoSelectList.Count - 1)
                        {
                            m_iSelectInfoIdx += 1;
                        }
                        _SetUIInfoSelect(m_iSelectInfoIdx);
                    }
                }
                else if (keyCode == 19) // DirectionUp
                {
                    // Up from the detail view returns the cursor to the tab row and clears the
                    // detail markers and the grid cursor; the detail panel itself stays open.
                    if (m_infoPanel.gameObject.activeSelf)
                    {
                        m_iTabVerticalIdx = 0;
                        _SetUITabSelect(m_iSelectTabIdx);

                        m_iSelectScroolIdx = -1;
                        _SetUIInfoSelect(-1);
                    }
                    else if (m_iSelectScroolIdx > 2)
                    {
                        m_iSelectScroolIdx -= 3;
                        if (m_iSelectScroolIdx < m_curShowDataID.Count - 3)
                        {
                            int curIndex = (int)Mathf.Floor(m_iSelectScroolIdx / 3.0f);
                            m_infinity.ReFreshIndex(curIndex);
                        }
                    }
                    else
                    {
                        m_iTabVerticalIdx = 0;
                        _SetUITabSelect(m_iSelectTabIdx);

                        m_iSelectScroolIdx = -1;
                    }
                    m_infinity.RefeshAll();
                }
                else if (keyCode == 20) // DirectionDown
                {
                    // Down from the tab row enters the grid at the first cell and hides the tab
                    // cursor.
                    if (m_iTabVerticalIdx == 0)
                    {
                        m_iTabVerticalIdx = 1;
                        _SetUITabSelect(-1);

                        m_iSelectScroolIdx = 0;
                    }
                    else if (!m_infoPanel.gameObject.activeSelf)
                    {
                        // Moves down only when a full row of three exists below: with 10 entries,
                        // cursor 6 goes to 9, but cursor 7 stays.
                        if (m_iSelectScroolIdx < m_curShowDataID.Count - 3)
                        {
                            m_iSelectScroolIdx += 3;
                        }
                        if (m_iSelectScroolIdx >= 6)
                        {
                            int curIndex = (int)Mathf.Floor(m_iSelectScroolIdx / 3.0f);
                            m_infinity.ReFreshIndex(curIndex - 1);
                        }
                    }
                    else
                    {
                        // In the detail view, Down only redraws the current marker.
                        _SetUIInfoSelect(m_iSelectInfoIdx);
                    }
                    m_infinity.RefeshAll();
                }
            }
        }

        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);
            if (m_soundState == SoundState.TitlePlay)
            {
                // The timer does not start until the clip's load callback has supplied its length.
                if (!m_bInitTitleSuc)
                    return;
                m_timer += deltaTime;
                // Clip lengths carry 0.05 s of slack, so a 3.2 s title ends when m_timer reaches
                // 3.25.
                if (m_timer >= m_titleClipLength)
                {
                    m_timer = 0;
                    m_titleClipLength = 0;
                    m_soundState = SoundState.ContentPlay;
                    // PlayContentSound sees ContentPlay already set and starts the content
                    // narration.
                    PlayContentSound();
                }
            }
            else if (m_soundState == SoundState.ContentPlay)
            {
                if (!m_bInitContentSuc)
                    return;
                m_timer += deltaTime;
                if (m_timer >= m_contentClipLength)
                {
                    m_timer = 0;
                    // Because the state is Finish, OnClickInfoPauseBtn only swaps the button and
                    // effects back to their idle look and sends no pause event.
                    m_soundState = SoundState.Finish;
                    OnClickInfoPauseBtn();
                }
            }
        }

        private void RefeshData()
        {
            RefreshDataSort();
            if (m_bInitData)
            {
                m_infinity.SetAmount(m_curShowDataID.Count);
            }
            else
            {
                m_bInitData = true;
                // The first call builds the recycling grid on the content object and hooks the
                // bind callback. The template gets KnowledgeInfoItem before InitPool(9) runs, and
                // UpdateChildrenCallbackDelegate reads that component from each cell it binds.
                m_infinity = m_dataItemContent.gameObject.AddComponent<InfinityGridLayoutGroup>();
                m_infinity.Init();
                m_infinity.updateChildrenCallback = UpdateChildrenCallbackDelegate;
                m_dataItemMode.gameObject.AddComponent<KnowledgeInfoItem>();
                m_infinity.InitPool(9);
                m_infinity.SetAmount(m_curShowDataID.Count);
            }
        }

        /// <summary>
        /// Rebuilds m_curShowDataID for m_curKnowledgeType from the table of the game's current
        /// language: the CN table for CN, the EN table otherwise. It then reorders the list so
        /// unlocked entries come first, keeping the dictionary's enumeration order within each
        /// group.
        /// </summary>
        private void RefreshDataSort()
        {
            m_curShowDataID.Clear();

            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                //中文
                Dictionary<object, IDataBean> _gidb = ExcelParser.DataMgrBase<Knowledge_CNMgr>.instance.idDataDic;
                foreach(KeyValuePair<object,IDataBean> data in _gidb)
                {
                    Knowledge_CNBean kcb = (Knowledge_CNBean)data.Value;
                    // The Type column matches the KnowledgeType value, so the Ocean001 tab keeps
                    // rows with Type 2.
                    if(kcb.Type == (int) m_curKnowledgeType)
                    {
                        m_curShowDataID.Add(kcb.ID);
                    }
                }
            }
            else
            {
                //英文
                Dictionary<object, IDataBean> _gidb = ExcelParser.DataMgrBase<Knowledge_ENMgr>.instance.idDataDic;
                foreach (KeyValuePair<object, IDataBean> data in _gidb)
                {
                    Knowledge_ENBean kcb = (Knowledge_ENBean)data.Value;
                    if (kcb.Type == (int)m_curKnowledgeType)
                    {
                        m_curShowDataID.Add(kcb.ID);
                    }
                }
            }

            // A stable two-way split by unlock state, copied back into the same list so references
            // to m_curShowDataID stay valid.
            List<int> unLockID = new List<int>();
            List<int> lockID = new List<int>();
            KnowledgeProxy proxy = ProxyManager.GetInstance().GetProxyByType<KnowledgeProxy>();
            for (int i = 0; i < m_curShowDataID.Count; i++)
            {
                if (proxy.IsKnowledgeUnLock(m_curShowDataID[i]))
                {
                    unLockID.Add(m_curShowDataID[i]);
                }
                else
                {
                    lockID.Add(m_curShowDataID[i]);
                }
            }
            m_curShowDataID.Clear();
            for (int i = 0; i < unLockID.Count; i++)
            {
                m_curShowDataID.Add(unLockID[i]);
            }
            for (int i = 0; i < lockID.Count; i++)
            {
                m_curShowDataID.Add(lockID[i]);
            }
            unLockID.Clear();
            lockID.Clear();
        }

        /// <summary>
        /// The grid calls this for each visible cell. index is a position in m_curShowDataID, so it
        /// must stay below the list's Count. The cell shows the TV highlight only when it is the
        /// cursor cell.
        /// </summary>
        public void UpdateChildrenCallbackDelegate(int index, Transform trans)
        {
            KnowledgeInfoItem item = trans.GetComponent<KnowledgeInfoItem>();
            item.OnShow(m_curShowDataID[index],false);
            item.TvShowOrHideSelect(m_iSelectScroolIdx == index);
            // Only the cursor's cell is recorded; while the cursor is -1 the previous reference is
            // kept.
            if(m_iSelectScroolIdx == index && m_iSelectScroolIdx != -1)
            {
                m_tvCurrentKnowledgeInfoItem = item;
            }
        }

        /// <summary>
        /// Handles MsgOpenKnowledgePanel. It switches to the detail view for the given id, fills
        /// the title, text and picture from the table for the game's language, and starts title
        /// narration with the cursor on the language button.
        /// </summary>
        public void OnOpenKnowledgePanel(int id)
        {
            m_curKnowledgeId = id;
            m_timer = 0;
            m_soundState = SoundState.None;
            m_curPanelState = PanelState.Info;
            m_contentPanel.gameObject.SetActive(false);
            m_infoPanel.gameObject.SetActive(true);
            KnowledgeProxy proxy = ProxyManager.GetInstance().GetProxyByType<KnowledgeProxy>();
            m_collectBtn.gameObject.SetActive(false);

            m_iSelectInfoIdx = 2;
            _SetUIInfoSelect(m_iSelectInfoIdx);

            // The language button label names the other language, since pressing it switches to
            // that one.
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                m_infoLanguageText.text = "English";
                Knowledge_CNBean _db = ExcelParser.DataMgrBase<Knowledge_CNMgr>.instance.GetDataById(m_curKnowledgeId);
                m_infoTitleText.text = _db.ListTitle;
                m_infoContentText.text =_db.Content;
                m_curSoundLang = LanguageDefine.CN;
                InitInfoIcon(_db.Picture1, _db.Picture1ABname);
                PlayTitleSound(_db.TitleAudio, _db.TitleABname);
            }
            else
            {
                // When the game is not in Chinese the language button is hidden, so only CN
                // sessions can toggle.
                m_infoLanguageBtn.gameObject.SetActive(false);
                m_infoLanguageText.text = "中文";
                Knowledge_ENBean _db = ExcelParser.DataMgrBase<Knowledge_ENMgr>.instance.GetDataById(m_curKnowledgeId);
                m_infoTitleText.text = _db.ListTitle;
                m_infoContentText.text = _db.Content;
                m_curSoundLang = LanguageDefine.EN;
                InitInfoIcon(_db.Picture1, _db.Picture1ABname);
                PlayTitleSound(_db.TitleAudio, _db.TitleABname);
            }
        }

        /// <summary>
        /// Only one picture instance exists at a time: the old one is destroyed immediately, before
        /// the new prefab loads. The load is async, so the new instance appears later, parented
        /// under the mask at local position zero and scaled by __SetInfoScale.
        /// </summary>
        public void InitInfoIcon(string iconName,string abName)
        {
            if (m_infoEffectGo != null)
            {
                GameObject.DestroyImmediate(m_infoEffectGo);
            }
            iconName = Common.Utils.GetAssetName(iconName, AssetSuffixEnum.prefab);
            ResourceManagerNew.GetInstance().LoadAssetAsync<GameObject>(iconName, abName, (prefab) =>
            {
                // A failed load logs an error and leaves the detail view without a picture.
                if (prefab == null)
                {
                    Debug.LogError("KnowledgeItem.InitIcon.prefab == null");
                    return;
                }
                m_infoEffectGo = GameObject.Instantiate(prefab);
                m_infoEffectGo.transform.SetParent(m_infoMaskRoot, false);
                m_infoEffectGo.SetActive(true);
                m_infoEffectGo.transform.localScale = Vector3.one;
                m_infoEffectGo.transform.localEulerAngles = Vector3.one;
                m_infoEffectGo.transform.localPosition = Vector3.zero;
                __SetInfoScale(m_infoEffectGo.transform);
            });
        }

        /// <summary>
        /// Shrinks the picture by canvas width divided by screen width when that ratio is below 1.
        /// A 1920 canvas on a 2560-wide screen gives 0.75; a ratio of 1 or more keeps the scale of
        /// 1 set by the caller.
        /// </summary>
        private void __SetInfoScale(Transform tran)
        {
            RectTransform cavasRect = Core.TSingletonM<UIManager>.GetInstance().Canvas.GetComponent<RectTransform>();
            var cavasWidth = cavasRect.sizeDelta.x;
            var cavasHeight = cavasRect.sizeDelta.y;

            var width = Screen.width;
            var height = Screen.height;

            float percent1 = cavasWidth / width;
            if (percent1 < 1)
            {
                tran.localScale = Vector3.one * percent1;
            }
        }

        /// <summary>
        /// Restarts narration from the title: it resets the timer and both load flags, then shows
        /// the pause button and the standing effect. Playback is requested through
        /// SettingEvent.PlaySpeakSound, while a separate load of the same clip supplies its length
        /// to OnUpdate.
        /// </summary>
        public void PlayTitleSound(string titleAudio,string titleAB)
        {
            m_timer = 0;
            m_bInitTitleSuc = false;
            // Clearing the content flag as well stops OnUpdate from timing a content clip left
            // from an earlier entry.
            m_bInitContentSuc = false;
            m_soundState = SoundState.TitlePlay;
            m_infoPlayBtn.gameObject.SetActive(false);
            m_infoPauseBtn.gameObject.SetActive(true);
            m_standEffect.gameObject.SetActive(true);
            m_speakEffect.gameObject.SetActive(false);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Common.Utils.GetAssetName(titleAudio, AssetSuffixEnum.ogg), titleAB);
            ResourceManagerNew rm = ResourceManagerNew.GetInstance();
            rm.LoadAssetAsync<AudioClip>(Common.Utils.GetAssetName(titleAudio, AssetSuffixEnum.ogg), titleAB, (clip) =>
            {
                // Stores the length plus 0.05 s of slack; once the clip is known, the speaking
                // effect replaces the standing one.
                m_titleClipLength = clip.length + 0.05f;
                m_bInitTitleSuc = true;
                m_standEffect.gameObject.SetActive(false);
                m_speakEffect.gameObject.SetActive(true);
            });
        }

        /// <summary>
        /// Switches the list to a category. It plays the click sound and the spoken tab name,
        /// leaves the detail view if it is open, moves the check and cursor markers to the tab, and
        /// rebuilds the list.
        /// </summary>
        private void OnChangeTabs(KnowledgeType type)
        {
            AudioFilesBean dataBean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Common.Utils.GetAssetName(dataBean.AudioName, AssetSuffixEnum.ogg), dataBean.AbName);
            // The spoken tab name id is 300000 + type × 1000, so Interesting (1) gives 301000 and
            // Ocean001 (2) gives 302000.
            int voiceId = 300000 + (int)type * 1000;
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound",
                        TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(voiceId),
                        TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(voiceId));
            // Resetting the state stops OnUpdate from advancing any narration that was running in
            // the detail view.
            m_soundState = SoundState.None;
            if (m_curPanelState == PanelState.Info)
            {
                m_contentPanel.gameObject.SetActive(true);
                m_infoPanel.gameObject.SetActive(false);
            }
            // The tab slot is type - 1; for None this is -1, so every tab is unchecked and
            // m_iSelectTabIdx keeps its old value.
            int curIndex = (int)type - 1;
            for (int m = 0; m < m_titleTabs.Length; m ++)
            {
                if(m== curIndex)
                {
                    m_titleTabs[m].checkImg.gameObject.SetActive(true);
                    m_tvTabSelectList[m].gameObject.SetActive(true);
                    m_iSelectTabIdx = m;
                }
                else
                {
                    m_titleTabs[m].checkImg.gameObject.SetActive(false);
                    m_tvTabSelectList[m].gameObject.SetActive(false);
                }
            }
            m_curPanelState = PanelState.Content;
            m_curKnowledgeType = type;
            RefeshData();
        }

        private void OnClickInterestingTitle()
        {
            OnChangeTabs(KnowledgeType.Interesting);
        }

        private void OnClickOcean001()
        {
            OnChangeTabs(KnowledgeType.Ocean001);
        }

        private void OnClickOcean002()
        {
            OnChangeTabs(KnowledgeType.Ocean002);
        }

        private void OnClickOcean003()
        {
            OnChangeTabs(KnowledgeType.Ocean003);
        }

        private void OnClickOcean004()
        {
            OnChangeTabs(KnowledgeType.Ocean004);
        }

        private void OnClickOcean005()
        {
            OnChangeTabs(KnowledgeType.Ocean005);
        }

        /// <summary>
        /// Back goes up one level: from the detail view to the list, stopping speech, or from the
        /// list to the ocean panel. The second case clears the remote grid cursor and asks for
        /// OceanPanel with this panel in the hide list.
        /// </summary>
        private void OnClickBackBtn()
        {
            AudioFilesBean dataBean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Common.Utils.GetAssetName(dataBean.AudioName, AssetSuffixEnum.ogg), dataBean.AbName);
            if (m_curPanelState == PanelState.Info)
            {
                m_curPanelState = PanelState.Content;
                m_contentPanel.gameObject.SetActive(true);
                m_infoPanel.gameObject.SetActive(false);
                EventDispatcher.TriggerEvent("SettingEvent.StopSpeakSound");
                m_soundState = SoundState.None;
            }
            else
            {
                m_iSelectScroolIdx = -1;
                if (m_tvCurrentKnowledgeInfoItem != null)
                {
                    m_tvCurrentKnowledgeInfoItem.TvShowOrHideSelect(false);
                }
                UIData uiData = new UIData();
                uiData.needHidePanelList.Add(PanelType.KnowledgeMainPanel);
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.OceanPanel, uiData);
            }
            
        }

        /// <summary>
        /// Resumes only from a paused state, keeping the title or content phase. After Finish it
        /// restarts through replay, and in the None or playing states it does nothing beyond the
        /// click sound.
        /// </summary>
        private void OnClickInfoPlayBtn()
        {
            AudioFilesBean dataBean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Common.Utils.GetAssetName(dataBean.AudioName, AssetSuffixEnum.ogg), dataBean.AbName);
            if (m_soundState == SoundState.TitlePause)
            {
                m_soundState = SoundState.TitlePlay;
            }
            else if (m_soundState == SoundState.ContentPause)
            {
                m_soundState = SoundState.ContentPlay;
            }
            else
            {
                if (m_soundState == SoundState.Finish)
                {
                    OnClickInfoReplayBtn();
                }
                return;
            }
            m_infoPlayBtn.gameObject.SetActive(false);
            m_infoPauseBtn.gameObject.SetActive(true);
            m_standEffect.gameObject.SetActive(false);
            m_speakEffect.gameObject.SetActive(true);
            // Tells the speech player to carry on from where SettingEvent.PauseSpeakSound left it.
            EventDispatcher.TriggerEvent("SettingEvent.ContinueSpeakSound");
        }

        /// <summary>
        /// Pauses only once the current clip's length is known, which keeps the timer and the audio
        /// in step; in the Finish state it just restores the idle look.
        /// </summary>
        private void OnClickInfoPauseBtn()
        {
            AudioFilesBean dataBean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Common.Utils.GetAssetName(dataBean.AudioName, AssetSuffixEnum.ogg), dataBean.AbName);
            if (m_soundState == SoundState.TitlePlay)
            {
                if (!m_bInitTitleSuc)
                    return;
                m_soundState = SoundState.TitlePause;
            }
            else if (m_soundState == SoundState.ContentPlay)
            {
                if (!m_bInitContentSuc)
                    return;
                m_soundState = SoundState.ContentPause;
            }
            else
            {
                if (m_soundState == SoundState.Finish)
                {
                    m_infoPlayBtn.gameObject.SetActive(true);
                    m_infoPauseBtn.gameObject.SetActive(false);
                    m_standEffect.gameObject.SetActive(true);
                    m_speakEffect.gameObject.SetActive(false);
                }
                return;
            }
            m_infoPlayBtn.gameObject.SetActive(true);
            m_infoPauseBtn.gameObject.SetActive(false);
            m_standEffect.gameObject.SetActive(true);
            m_speakEffect.gameObject.SetActive(false);
            EventDispatcher.TriggerEvent("SettingEvent.PauseSpeakSound");
        }

        /// <summary>
        /// Ignored until the title clip has loaded at least once. It restarts from the title in
        /// m_curSoundLang, which may differ from the game language after a toggle.
        /// </summary>
        private void OnClickInfoReplayBtn()
        {
            AudioFilesBean dataBean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Common.Utils.GetAssetName(dataBean.AudioName, AssetSuffixEnum.ogg), dataBean.AbName);
            if (!m_bInitTitleSuc)
                return;
            if (m_curSoundLang == LanguageDefine.CN)
            {
                Knowledge_CNBean _db = ExcelParser.DataMgrBase<Knowledge_CNMgr>.instance.GetDataById(m_curKnowledgeId);
                PlayTitleSound(_db.TitleAudio, _db.TitleABname);
            }
            else
            {
                Knowledge_ENBean _db = ExcelParser.DataMgrBase<Knowledge_ENMgr>.instance.GetDataById(m_curKnowledgeId);
                PlayTitleSound(_db.TitleAudio, _db.TitleABname);
            }
        }

        /// <summary>
        /// Flips the detail view to the other table for the same id, changes the label to name the
        /// language not in use, and restarts narration from the title.
        /// </summary>
        private void OnClickInfoLanguageBtn()
        {
            AudioFilesBean dataBean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Common.Utils.GetAssetName(dataBean.AudioName, AssetSuffixEnum.ogg), dataBean.AbName);
            if (m_curSoundLang == LanguageDefine.CN)
            {
                m_curSoundLang = LanguageDefine.EN;
                m_infoLanguageText.text = "中文";
                Knowledge_ENBean _db = ExcelParser.DataMgrBase<Knowledge_ENMgr>.instance.GetDataById(m_curKnowledgeId);
                m_infoTitleText.text = _db.ListTitle;
                m_infoContentText.text = _db.Content;
                PlayTitleSound(_db.TitleAudio, _db.TitleABname);
            }
            else
            {
                m_curSoundLang = LanguageDefine.CN;
                m_infoLanguageText.text = "English";
                Knowledge_CNBean _db = ExcelParser.DataMgrBase<Knowledge_CNMgr>.instance.GetDataById(m_curKnowledgeId);
                m_infoTitleText.text = _db.ListTitle;
                m_infoContentText.text = _db.Content;
                PlayTitleSound(_db.TitleAudio, _db.TitleABname);
            }
        }

        /// <summary>
        /// Starts content narration in m_curSoundLang, leaving the state alone if it is already
        /// Finish. As with the title, the play event and a load used only for the length run side
        /// by side, and OnUpdate waits on m_bInitContentSuc.
        /// </summary>
        private void PlayContentSound()
        {
            if (m_soundState != SoundState.Finish)
            {
                m_soundState = SoundState.ContentPlay;
            }
            if (m_curSoundLang == LanguageDefine.CN)
            {
                Knowledge_CNBean _db = ExcelParser.DataMgrBase<Knowledge_CNMgr>.instance.GetDataById(m_curKnowledgeId);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Common.Utils.GetAssetName(_db.ContentAudio, AssetSuffixEnum.ogg), _db.ContentABname);
                ResourceManagerNew rm = ResourceManagerNew.GetInstance();
                rm.LoadAssetAsync<AudioClip>(Common.Utils.GetAssetName(_db.ContentAudio, AssetSuffixEnum.ogg), _db.ContentABname, (clip) =>
                {
                    m_contentClipLength = clip.length + 0.05f;
                    m_bInitContentSuc = true;
                });
            }
            else
            {
                Knowledge_ENBean _db = ExcelParser.DataMgrBase<Knowledge_ENMgr>.instance.GetDataById(m_curKnowledgeId);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Common.Utils.GetAssetName(_db.ContentAudio, AssetSuffixEnum.ogg), _db.ContentABname);
                ResourceManagerNew rm = ResourceManagerNew.GetInstance();
                rm.LoadAssetAsync<AudioClip>(Common.Utils.GetAssetName(_db.ContentAudio, AssetSuffixEnum.ogg), _db.ContentABname, (clip) =>
                {
                    m_contentClipLength = clip.length + 0.05f;
                    m_bInitContentSuc = true;
                });
            }
        }

        /// <summary>
        /// Closes the detail view, stops speech and shows OceanPanel with this panel in the hide
        /// list.
        /// </summary>
        private void OnClickCollectBtn()
        {
            m_contentPanel.gameObject.SetActive(true);
            m_infoPanel.gameObject.SetActive(false);
            EventDispatcher.TriggerEvent("SettingEvent.StopSpeakSound");
            UIData uiData = new UIData();
            uiData.needHidePanelList.Add(PanelType.KnowledgeMainPanel);
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.OceanPanel, uiData);
        }

        /// <summary>
        /// Event names: MsgOpenKnowledgePanel carries the id to open, and MsgPlayUnLockEffect
        /// carries the newly unlocked id sent from Show.
        /// </summary>
        public const string MsgOpenKnowledgePanel = "KnowledgeMainPanel.MsgOpenKnowledgePanel";
        public const string MsgPlayUnLockEffect = "KnowledgeMainPanel.MsgPlayUnLockEffect";

        private List<GameObject> m_tvTabSelectList = new List<GameObject>();//标注横行标签选中的位置
        private List<GameObject> m_tvScroolSelectList = new List<GameObject>();//标注滚动框选中的位置
        private List<GameObject> m_tvInfoSelectList = new List<GameObject>();//标注信息面板选中
        /// <summary>
        /// Grid cursor, an index into m_curShowDataID; -1 means the cursor is not in the grid.
        /// </summary>
        private int m_iSelectScroolIdx = -1;
        /// <summary>
        /// Tab strip content that the Left and Right keys move with a DOTween slide.
        /// </summary>
        private RectTransform m_srTabContentRt;
        private RectTransform m_srContentRt;

    }
}
