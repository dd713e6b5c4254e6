/*
 * Drives a scrollable world-map panel: the maps root slides along a path while the user drags,
 * keeps gliding with inertia after release, and its position decides the current region. Topics
 * whose asset module has finished downloading become practice items; about twice a second, each
 * item is taken from a pool when its world position enters a square window and returned when it
 * leaves. A region change refreshes the navigation check marks, plays a voice line and tweens a
 * status box that offers a download, shows progress, offers to continue or shows the map name. A
 * data panel lists each ocean's topics through a virtual grid and a drop-down, and remote-control
 * key events move a selection between the left navigation buttons and the download button. Init
 * must run before Show, because Show relies on the pool, path, bounds and status box objects that
 * Init sets up.
 */
using System;
using System.Collections.Generic;

using ExcelParser;

using PathCreation;

using ResourceLoader;

using Common;
using Core;

using DG.Tweening;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using proxy;

namespace UI
{
    /// <summary>
    /// Keeps scroll state as one number, m_dstTravelled, a distance along m_vertexPath. The root
    /// position, current region, status box and visible items are all derived from that distance
    /// and the root's resulting local position.
    /// </summary>
    public class MapPanel : UIBase
    {
        /// <summary>
        /// Component on the Maps node; Init copies its path into m_vertexPath.
        /// </summary>
        public PathCreator m_pathCreator;

        /// <summary>
        /// Path the maps root follows; drag, inertia and navigation all place the root with
        /// GetPointAtDistance at m_dstTravelled.
        /// </summary>
        public VertexPath m_vertexPath;

        /// <summary>
        /// Template for pooled practice items, found under Maps/Content. Its name is the pool key,
        /// and it is deactivated after the pool preloads copies of it.
        /// </summary>
        public GameObject m_mapPracticePrefab;

        public GameObject m_prefabContent;

        public GameObject m_mapsRoot;

        /// <summary>
        /// Full-screen touch surface for down, up and drag events. Its transform also converts
        /// topic UI positions into world positions.
        /// </summary>
        public GameObject m_touchImage;

        public GameObject m_backBtn;

        public GameObject m_dataBtn;

        public GameObject m_dataBackBtn;

        public GameObject m_dataPanel;

        /// <summary>
        /// Grid row template; MapProgressItem is added to it before the grid pool is created.
        /// </summary>
        public GameObject m_dataItemMode;

        public GameObject m_dataItemContent;

        public GameObject m_dataRect;

        public GameObject m_dropDownContent;

        public GameObject m_dropDownMode;

        public GameObject m_dropDownView;

        public GameObject m_dropDownBtn;

        /// <summary>
        /// Rotated 180 degrees on Z while the drop-down list is open and back to 0 when it is
        /// closed.
        /// </summary>
        public RectTransform m_dropDownTriangle;

        public Text m_dropDownTotleText;

        /// <summary>
        /// Groups the status box objects so that UpdateMapsData and the download flow switch its
        /// sub-states together.
        /// </summary>
        public MapPanel.UIMapState m_mapStateObj;

        public ScrollRect m_navigationScrollRect;

        /// <summary>
        /// Path distance moved per second of dragging. With a 60 fps frame that is about 1.33 units
        /// per drag event.
        /// </summary>
        private float m_speed = 80f;

        /// <summary>
        /// Current distance along m_vertexPath, clamped to 0..path length before each use;
        /// navigation sets it to fixed values.
        /// </summary>
        private float m_dstTravelled;

        private Vector2 m_lastFrameVec;

        /// <summary>
        /// Last download percentage reported by the progress callback. OnUpdate redraws the bar
        /// only while it is above 0, and completion resets it to 0.
        /// </summary>
        private int m_downProcess;

        private Vector2 m_moveDownPos = Vector2.zero;

        private Vector2 m_prefabPos = Vector2.zero;

        /// <summary>
        /// Local position of the status box, captured in Init. Tweens return to its Y, and Show
        /// restores the whole position.
        /// </summary>
        private Vector3 m_mapStatePos = Vector3.zero;

        /// <summary>
        /// Scroll speed in path units per second; measured while dragging and decayed after release
        /// to give inertia.
        /// </summary>
        private float m_Velocity;

        /// <summary>
        /// Fraction of velocity kept per second after release. Velocity is multiplied by 0.135
        /// raised to the frame time, about 0.967 per frame at 60 fps.
        /// </summary>
        private float m_DecelerationRate = 0.135f;

        /// <summary>
        /// Value of m_dstTravelled at the previous LateUpdate, used to measure drag speed.
        /// </summary>
        private float m_PrevPosition;

        /// <summary>
        /// True once InitDataPanel has built the grid and drop-down; grid refreshes are skipped
        /// until then.
        /// </summary>
        private bool m_bIsInitDataPanel;

        /// <summary>
        /// True while the pointer is held on the touch image. Drag moves the map only then, and
        /// inertia runs only while it is false.
        /// </summary>
        private bool m_bIsCanMove;

        /// <summary>
        /// Set by the map texture callbacks in InitMaps; drag and navigation are ignored until it
        /// is true.
        /// </summary>
        private bool m_bInitMap;

        /// <summary>
        /// Accumulates frame time so that OnUpdate runs its visibility pass once per half second.
        /// </summary>
        private float m_timer;

        private string m_prefabName;

        /// <summary>
        /// MapItem_0; its world position offsets the visibility window in IsCameraVisiable.
        /// </summary>
        private Transform m_firstMap;

        /// <summary>
        /// Region the view is in, set by UpdateMapsData. It is compared on every drag and inertia
        /// frame to detect a region change.
        /// </summary>
        private ResourceLoader.MapType m_curMapType = ResourceLoader.MapType.Tropic01;

        /// <summary>
        /// Half-width of the square visibility window, in world units.
        /// </summary>
        public const float m_viewRange = 30f;

        private RoleDataProxy m_roleDataProxy;

        public InfinityGridLayoutGroup m_infinity;

        /// <summary>
        /// Pool of practice items keyed by the template name, preloaded with 15 instances in Init.
        /// </summary>
        private ResGameObjPool<MapPracticeItem> m_mapPraacticeItemPool;

        /// <summary>
        /// Check marks of the five navigation buttons, indexes 0 to 4 in button order;
        /// UpdateMapsData shows only the one for the current region.
        /// </summary>
        private List<Transform> m_navigationCheckList = new List<Transform>();

        /// <summary>
        /// Topics with finished assets whose item is off screen; these are bound to a pooled item
        /// only after they come into view.
        /// </summary>
        private List<MapPanel.ItemData> m_itemDataHideList = new List<MapPanel.ItemData>();

        /// <summary>
        /// Topics currently drawn. Each holds a pooled MapPracticeItem that is UnInit and recycled
        /// when it leaves the window.
        /// </summary>
        private List<MapPanel.ItemData> m_itemDataShowList = new List<MapPanel.ItemData>();

        /// <summary>
        /// Topics of the ocean chosen in the drop-down. Both the grid's row count and its callback
        /// index use this list.
        /// </summary>
        private List<TopicBean> m_curTopicBeanList = new List<TopicBean>();

        /// <summary>
        /// Scroll-position rectangles, one per region in navigation order, filled by InitMapsData.
        /// </summary>
        private List<MapPanel.UIMapsInfo> m_uiMapsInfo = new List<MapPanel.UIMapsInfo>();

        private Dictionary<int, GameObject> m_topicDataItemDic = new Dictionary<int, GameObject>();

        /// <summary>
        /// Drop-down entry objects keyed by topic Map id, so each ocean gets one entry however many
        /// topics it has.
        /// </summary>
        private Dictionary<int, GameObject> m_oceanDropDownDic = new Dictionary<int, GameObject>();

        /// <summary>
        /// Event name for a drop-down choice; OnMsgDropDowmChange handles it with the ocean id.
        /// </summary>
        public const string MsgDropDowmChange = "MapPanel.MsgDropDowmChange";

        /// <summary>
        /// Event name that makes the panel rebuild its topic lists through InitMapPanelData.
        /// </summary>
        public const string MsgInitMapPanelData = "MapPanel.InitMapPanelData";

        /// <summary>
        /// Shown items keyed by their left-to-right rank in m_itemDataShowList. OnUpdate rewrites
        /// the keys on every pass, and remote-control highlighting uses them.
        /// </summary>
        private Dictionary<int, MapPracticeItem> m_tvMapPracticeItemDic = new Dictionary<int, MapPracticeItem>();
        private int m_iSelectUIidx;
        private List<GameObject> m_tvLeftBtnSelectList = new List<GameObject>();
        /// <summary>
        /// Selected left navigation button, 0 to 4. The index plus one is cast to the map type for
        /// navigation.
        /// </summary>
        private int m_iSelectLeftBtnIdx;
        /// <summary>
        /// Remote focus row: 0 for the navigation buttons, 1 for the download button.
        /// </summary>
        private int m_iVerticalIdx;
        /// <summary>
        /// Highlight on the download button, shown while that button has remote focus.
        /// </summary>
        private GameObject m_goDownloadSelect;
        /// <summary>
        /// Confirm-key suppression flag, read and cleared in TvInputKeyUp.
        /// </summary>
        private bool m_isIgnoreUp;

        /// <summary>
        /// Panel prefab comes from the named asset bundle. HideNeedDestory is false, and Show
        /// resets per-visit state each time the panel appears.
        /// </summary>
        public MapPanel()
        {
            LayerType = UILayerType.Normal;
            PanelShowType = UIShowType.ReverseSwitch;
            AssetBundleName = "maps_tropic01_ui_mappanel";
            AssetName = "MapPanel.prefab";
            HideNeedDestory = false;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            // Every child is looked up by hierarchy path. If a node is renamed in the prefab, Find
            // returns null and the following member access throws.
            this.m_touchImage = base.Transform.Find("ToughImage").gameObject;
            this.m_prefabContent = base.Transform.Find("Maps/Content").gameObject;
            this.m_mapsRoot = base.Transform.Find("Maps").gameObject;
            this.m_mapPracticePrefab = base.Transform.Find("Maps/Content/MapPracticeItem").gameObject;
            this.m_pathCreator = this.m_mapsRoot.GetComponent<PathCreator>();
            this.m_firstMap = this.m_mapsRoot.transform.Find("MapItem_0");
            this.m_backBtn = base.Transform.Find("BackBtn").gameObject;
            this.m_dataBtn = base.Transform.Find("DataBtn").gameObject;
            this.m_dataPanel = base.Transform.Find("DataPanel").gameObject;
            this.m_dataBackBtn = base.Transform.Find("DataPanel/BackBtn").gameObject;
            this.m_dataItemContent = base.Transform.Find("DataPanel/Rect/Viewport/Content").gameObject;
            this.m_dataItemMode = base.Transform.Find("DataPanel/Rect/Viewport/Content/Item").gameObject;
            this.m_dataRect = base.Transform.Find("DataPanel/Rect").gameObject;
            this.m_dropDownContent = base.Transform.Find("DataPanel/Dropdown/ScrollView/Viewport/Content").gameObject;
            this.m_dropDownMode = this.m_dropDownContent.transform.Find("Item").gameObject;
            this.m_dropDownView = base.Transform.Find("DataPanel/Dropdown/ScrollView").gameObject;
            this.m_dropDownBtn = base.Transform.Find("DataPanel/Dropdown/TitleImage").gameObject;
            this.m_dropDownTriangle = base.Transform.Find("DataPanel/Dropdown/TitleImage/Triangle").GetComponent<RectTransform>();
            this.m_dropDownTotleText = base.Transform.Find("DataPanel/Dropdown/TitleImage/Text").GetComponent<Text>();
            this.m_navigationScrollRect = base.Transform.Find("NavigationPanel").GetComponent<ScrollRect>();
            this.m_mapStateObj = new MapPanel.UIMapState();
            this.m_mapStateObj.root = base.Transform.Find("MapState").gameObject;
            this.m_mapStateObj.bgObj = base.Transform.Find("MapState/Bg").gameObject;
            this.m_mapStateObj.needDownState = base.Transform.Find("MapState/NeedDownState").gameObject;
            this.m_mapStateObj.updateState = base.Transform.Find("MapState/UpdateState").gameObject;
            this.m_mapStateObj.continueState = base.Transform.Find("MapState/Continue").gameObject;
            this.m_mapStateObj.nameImage = base.Transform.Find("MapState/NameImage").gameObject;
            this.m_mapStateObj.nameText = base.Transform.Find("MapState/NameText").GetComponent<LocalizedText>();
            this.m_mapStateObj.updateText = base.Transform.Find("MapState/UpdateState/Text").GetComponent<Text>();
            this.m_mapStateObj.updateImg = base.Transform.Find("MapState/UpdateState/Slider").GetComponent<Image>();
            this.m_mapStateObj.downBtn = this.m_mapStateObj.needDownState.GetComponent<Button>();
            // Saved once here; UpdateMapsData tweens back to this Y, and Show restores the whole
            // position.
            this.m_mapStatePos = this.m_mapStateObj.root.transform.localPosition;
            this.m_navigationCheckList.Add(base.Transform.Find("NavigationPanel/Viewport/Content/Item/Check"));
            this.m_navigationCheckList.Add(base.Transform.Find("NavigationPanel/Viewport/Content/Item1/Check"));
            this.m_navigationCheckList.Add(base.Transform.Find("NavigationPanel/Viewport/Content/Item2/Check"));
            this.m_navigationCheckList.Add(base.Transform.Find("NavigationPanel/Viewport/Content/Item3/Check"));
            this.m_navigationCheckList.Add(base.Transform.Find("NavigationPanel/Viewport/Content/Item4/Check"));
            base.Transform.Find("NavigationPanel/Viewport/Content/Item").GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnClickNavigation0));
            base.Transform.Find("NavigationPanel/Viewport/Content/Item1").GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnClickNavigation1));
            base.Transform.Find("NavigationPanel/Viewport/Content/Item2").GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnClickNavigation2));
            base.Transform.Find("NavigationPanel/Viewport/Content/Item3").GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnClickNavigation3));
            base.Transform.Find("NavigationPanel/Viewport/Content/Item4").GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnClickNavigation4));
            // Down arms scrolling, up releases it into inertia, and drag advances the path
            // distance.
            EventTriggerListener.Get(this.m_touchImage).onDown = new EventTriggerListener.VoidDelegate(this.MoveMapDwon);
            EventTriggerListener.Get(this.m_touchImage).onUp = new EventTriggerListener.VoidDelegate(this.MoveMapUp);
            EventTriggerListener.Get(this.m_touchImage).onDrag = new EventTriggerListener.VoidDelegate(this.MoveMaponDrag);
            EventTriggerListener.Get(this.m_backBtn).onClick = new EventTriggerListener.VoidDelegate(this.OnClickBackButton);
            EventTriggerListener.Get(this.m_dataBtn).onClick = new EventTriggerListener.VoidDelegate(this.OnClickDataBtn);
            EventTriggerListener.Get(this.m_dataBackBtn).onClick = new EventTriggerListener.VoidDelegate(this.OnClickDataBackBtn);
            EventTriggerListener.Get(this.m_dropDownBtn).onClick = new EventTriggerListener.VoidDelegate(this.OnClickDropDownBtn);
            this.m_mapStateObj.downBtn.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnClickDownLoadBtn));
            // 左部5个导航按钮的选中状态UI放入List中
            m_tvLeftBtnSelectList.Add(base.Transform.Find("NavigationPanel/Viewport/Content/Item/Select").gameObject);
            m_tvLeftBtnSelectList.Add(base.Transform.Find("NavigationPanel/Viewport/Content/Item1/Select").gameObject);
            m_tvLeftBtnSelectList.Add(base.Transform.Find("NavigationPanel/Viewport/Content/Item2/Select").gameObject);
            m_tvLeftBtnSelectList.Add(base.Transform.Find("NavigationPanel/Viewport/Content/Item3/Select").gameObject);
            m_tvLeftBtnSelectList.Add(base.Transform.Find("NavigationPanel/Viewport/Content/Item4/Select").gameObject);
            m_goDownloadSelect = base.Transform.Find("MapState/NeedDownState/Select").gameObject;

            // Pool key used by Get in OnUpdate.
            this.m_prefabName = m_mapPracticePrefab.name;
            this.m_vertexPath = this.m_pathCreator.path;
            this.m_mapPraacticeItemPool = new ResGameObjPool<MapPracticeItem>();
            // Creates 15 items under the content node before the template is deactivated below.
            this.m_mapPraacticeItemPool.Preload(this.m_mapPracticePrefab, this.m_prefabContent.transform, 15);
            // Sets the region bounds and starts the asynchronous texture loads; m_bInitMap stays
            // false until those loads finish.
            this.InitMapsData();
            this.InitMaps();
            this.m_dropDownMode.SetActive(false);
            this.m_dataPanel.SetActive(false);
            this.m_mapPracticePrefab.SetActive(false);
            // Fills m_curTopicBeanList for ocean 10001 before the data panel exists, so only the
            // list and the drop-down view change here.
            this.OnMsgDropDowmChange(10001);
        }

        /// <summary>
        /// Rebuilds the topic item lists from scratch. Every shown item is UnInit and recycled,
        /// both lists are cleared, and each topic whose asset module reports Finish is queued as
        /// hidden with a world position for OnUpdate to bring into view. Show calls it, the
        /// MsgInitMapPanelData event triggers it, and a completed download calls it, so newly
        /// finished maps appear.
        /// </summary>
        public void InitMapPanelData()
        {
            for (int i = 0; i < this.m_itemDataShowList.Count; i++)
            {
                this.m_itemDataShowList[i].poolItem.UnInit();
                this.m_mapPraacticeItemPool.Recycle(this.m_itemDataShowList[i].poolItem);
            }
            this.m_itemDataHideList.Clear();
            this.m_itemDataShowList.Clear();
            Dictionary<object, IDataBean> idDataDic = DataMgrBase<TopicMgr>.instance.idDataDic;
            foreach (KeyValuePair<object, IDataBean> keyValuePair in idDataDic)
            {
                TopicBean topicBean = (TopicBean)keyValuePair.Value;
                // Topics of maps that are not downloaded are left out entirely, so they get
                // neither an item nor a drop-down entry.
                if (this.GetAssetModuleStatusByMapID((ResourceLoader.MapType)topicBean.AssetModule) == AssetModuleStatus.Finish)
                {
                    Vector3 position = new Vector3();
                    position.x = topicBean.UIPositionX;
                    position.y = topicBean.UIPositionY;
                    MapPanel.ItemData item = new MapPanel.ItemData();
                    item.beanData = topicBean;
                    // UIPositionX and UIPositionY are local to the touch image; TransformPoint
                    // turns them into the world position that IsCameraVisiable tests.
                    item.pos = this.m_touchImage.transform.TransformPoint(position);
                    this.m_itemDataHideList.Add(item);
                }
            }
            this.InitDataPanel();
        }

        /// <summary>
        /// Releases the pool and the drop-down items and nulls the lists; none of them may be used
        /// afterwards.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            if (this.m_mapPraacticeItemPool != null)
            {
                this.m_mapPraacticeItemPool.ReleaseAll(false);
                this.m_mapPraacticeItemPool = null;
            }
            if (this.m_itemDataHideList != null)
            {
                this.m_itemDataHideList.Clear();
                this.m_itemDataHideList = null;
            }
            if (this.m_itemDataShowList != null)
            {
                this.m_itemDataShowList.Clear();
                this.m_itemDataShowList = null;
            }
            if (this.m_curTopicBeanList != null)
            {
                this.m_curTopicBeanList.Clear();
                this.m_curTopicBeanList = null;
            }
            if (this.m_topicDataItemDic != null)
            {
                this.m_topicDataItemDic.Clear();
                this.m_topicDataItemDic = null;
            }
            if (this.m_oceanDropDownDic != null)
            {
                foreach (KeyValuePair<int, GameObject> keyValuePair in this.m_oceanDropDownDic)
                {
                    // Each drop-down entry received an OceanDropDownItem in InitDataPanel, so it
                    // is UnInit before the dictionary is dropped.
                    keyValuePair.Value.GetComponent<OceanDropDownItem>().UnInit();
                }
                this.m_oceanDropDownDic.Clear();
                this.m_oceanDropDownDic = null;
            }
        }

        public override void Hide()
        {
            // Clearing the region forces the next OnNavigationMap to reposition, instead of
            // returning early on an unchanged type.
            this.m_curMapType = ResourceLoader.MapType.Unknown;
            base.Hide();
        }

        /// <summary>
        /// Runs on every appearance. Refreshes the shown items, scales the data rect, rebuilds the
        /// topic lists, resets the status box, positions the map for the current scene, shows the
        /// guide finger when needed, and resets remote selection to the first navigation button.
        /// </summary>
        public override void Show(UIData data, Action showCallback = null)
        {
            base.Show(data, showCallback);
            for (int i = 0; i < this.m_itemDataShowList.Count; i++)
            {
                this.m_itemDataShowList[i].poolItem.OnShow();
            }
            if (Utils.IsPadPlatform())
            {
                // Data rect is scaled to 80% on pad-class devices and to full size elsewhere, set
                // again on each Show.
                this.m_dataRect.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
            }
            else
            {
                this.m_dataRect.transform.localScale = Vector3.one;
            }
            this.InitMapPanelData();
            // Puts the status box back at the position saved in Init before navigation tweens it
            // again.
            this.m_mapStateObj.root.transform.localPosition = this.m_mapStatePos;
            this.InitNavigationMap();
            OceanWorldManager.GetInstance().ShowOceanCamera(false);
            this.OnHandleGuideEvent();
            // 通知UI初始化时各UI控件的逻辑选中状态
            this.m_iSelectUIidx = 0;
            // -1 clears every item highlight.
            this._SetUIScroolSelect(-1);
            this.m_iSelectLeftBtnIdx = 0;
            this._SetUILeftBtnSelect(0);
            this.m_iVerticalIdx = 0;
            m_goDownloadSelect.SetActive(false);
            // The view ends on Tropic01 whatever scene InitNavigationMap chose, matching left
            // button 0 selected above. If the view is already on Tropic01, the call returns
            // without moving.
            this.OnNavigationMap(ResourceLoader.MapType.Tropic01);
        }

        /// <summary>
        /// Subscriptions pair one to one with RemoveNotify. Removing with fresh delegates works
        /// because delegates to the same method on the same instance compare equal.
        /// </summary>
        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener<int>("MapPanel.MsgDropDowmChange", new Action<int>(this.OnMsgDropDowmChange));
            EventDispatcher.AddEventListener("PurchaseCompelete", new Action(this.PurchaseCompelete));
            EventDispatcher.AddEventListener("MapPanel.InitMapPanelData", new Action(this.InitMapPanelData));
            EventDispatcher.AddEventListener<GuideEventType>("GuideContentProxy.MsgFinishGuideStep", new Action<GuideEventType>(this.OnHandleFinishGuideStep));
            // 添加按键消息
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", new Action<int>(TvInputKeyUp));
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<int>("MapPanel.MsgDropDowmChange", new Action<int>(this.OnMsgDropDowmChange));
            EventDispatcher.RemoveEventListener("PurchaseCompelete", new Action(this.PurchaseCompelete));
            EventDispatcher.RemoveEventListener("MapPanel.InitMapPanelData", new Action(this.InitMapPanelData));
            EventDispatcher.RemoveEventListener<GuideEventType>("GuideContentProxy.MsgFinishGuideStep", new Action<GuideEventType>(this.OnHandleFinishGuideStep));
            // 删除按键消息
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", new Action<int>(TvInputKeyUp));
        }

        /// <summary>
        /// Highlights the shown item whose rank key equals idx and unhighlights the rest; a
        /// negative idx unhighlights all of them.
        /// </summary>
        private void _SetUIScroolSelect(int idx)
        {
            foreach (KeyValuePair<int, MapPracticeItem> pair in m_tvMapPracticeItemDic)
            {
                if (idx >= 0)
                {
                    pair.Value.TvShowOrHideSelect(pair.Key == idx);
                }
                else
                {
                    pair.Value.TvShowOrHideSelect(false);
                }
            }
        }
        /// <summary>
        /// Shows only the selection marker of button idx; an idx outside 0..4, such as -1, hides
        /// all five.
        /// </summary>
        private void _SetUILeftBtnSelect(int idx)
        {
            for (int i = 0; i < m_tvLeftBtnSelectList.Count; i++)
            {
                m_tvLeftBtnSelectList[i].SetActive(i == idx);
            }
        }


        /// <summary>
        /// 遥控器左右上下，确认，返回按键事件的处理
        /// </summary>
        /// <param name="keyCode"></param>
        private void TvInputKeyUp(int keyCode)
        {
            // Acts only when the UI manager reports this panel as the one that should receive
            // remote input.
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.MapPanel)
            {
                return;
            }
            // Key 19 moves the left selection toward index 0 and navigates to that region, but
            // only while focus is on the button column; at index 0 it does nothing.
            if (keyCode == 19)
            {
                if (m_iVerticalIdx == 0 && m_iSelectLeftBtnIdx > 0)
                {
                    m_iSelectLeftBtnIdx--;
                    _SetUILeftBtnSelect(m_iSelectLeftBtnIdx);
                    OnNavigationMap((ResourceLoader.MapType)(m_iSelectLeftBtnIdx + 1));
                }
            }
            else if (keyCode == 20)
            {
                // Key 20 moves the selection toward index 4 and stops at 4. For example, index 2
                // becomes 3 and navigates to map type value 4.
                if (m_iVerticalIdx == 0 && m_iSelectLeftBtnIdx < 4)
                {
                    m_iSelectLeftBtnIdx++;
                    _SetUILeftBtnSelect(m_iSelectLeftBtnIdx);
                    OnNavigationMap((ResourceLoader.MapType)(m_iSelectLeftBtnIdx + 1));
                }
            }
            else if (keyCode == 21)
            {
                // Key 21 returns focus from the download button to the column, only while the
                // download state is showing.
                if (m_mapStateObj.needDownState.activeSelf)
                {
                    m_goDownloadSelect.SetActive(false);
                    _SetUILeftBtnSelect(m_iSelectLeftBtnIdx);
                    m_iVerticalIdx = 0;
                }
            }
            else if (keyCode == 22)
            {
                // Key 22 moves focus to the download button and hides the column marker; it is
                // ignored unless the download state is showing.
                if (m_mapStateObj.needDownState.activeSelf)
                {
                    m_goDownloadSelect.SetActive(true);
                    _SetUILeftBtnSelect(-1);
                    m_iVerticalIdx = 1;
                }
            }
            else if (keyCode == 23 || keyCode == 66)
            {
                // Swallows one confirm key after the back action or after the ocean panel was
                // shown from here.
                if (m_isIgnoreUp)
                {
                    m_isIgnoreUp = false;
                    return;
                }
                // With the download button focused, confirm starts the download and puts focus
                // back on the column.
                if (m_iVerticalIdx == 1 && m_mapStateObj.needDownState.activeSelf && m_goDownloadSelect.activeSelf)
                {
                    OnClickDownLoadBtn();
                    m_goDownloadSelect.SetActive(false);
                    _SetUILeftBtnSelect(m_iSelectLeftBtnIdx);
                    m_iVerticalIdx = 0;
                    return;
                }
                // While a progress or download state is shown, confirm on the column does nothing.
                if (m_mapStateObj.updateState.activeSelf || m_mapStateObj.needDownState.activeSelf)
                {
                    return;
                }

                // Only indexes 0 to 2 lead to an ocean scene; confirm on 3 or 4 has no effect.
                if (m_iSelectLeftBtnIdx <= 2)
                {
                    GameSceneType sceneType = GameSceneType.Ocean001;
                    if (m_iSelectLeftBtnIdx == 0)
                    {
                        sceneType = GameSceneType.Ocean001;
                    }
                    else if (m_iSelectLeftBtnIdx == 1)
                    {
                        sceneType = GameSceneType.Ocean002;
                    }
                    else if (m_iSelectLeftBtnIdx == 2)
                    {
                        sceneType = GameSceneType.Ocean003;
                    }

                    // If the scene is already loaded, the ocean panel is brought back with this
                    // panel hidden. Otherwise the ocean panel is destroyed and GameProxy is asked
                    // to enter the chosen scene.
                    if (sceneType == TSingletonM<CustomScenesManager>.GetInstance().CurGameScene)
                    {
                        m_isIgnoreUp = true;
                        RenderSettings.fog = true;
                        UIData data = new UIData();
                        data.needHidePanelList.Add(PanelType.MapPanel);
                        EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.OceanPanel, data);
                    }
                    else
                    {
                        EventDispatcher.TriggerEvent<PanelType>("DestoryUIPanel", PanelType.OceanPanel);
                        TSingleton<ProxyManager>.GetInstance().GetProxyByType<GameProxy>().OnRequestLoginGameScene((int)sceneType, 0);
                    }
                }
            }
            else if (keyCode == 4)
            {
                // Key 4 behaves like the back button.
                this.OnClickBackButton(null);
            }
        }

        /// <summary>
        /// Visibility pass every half second. Hidden topics entering the window get a pooled item,
        /// the shown list is sorted by X, shown items that left the window are recycled, the rank
        /// dictionary is rewritten, and the download bar is redrawn.
        /// </summary>
        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);
            this.m_timer += deltaTime;
            // For example, at 60 fps the timer passes 0.5 after about 31 frames, and only then
            // does the body run.
            if (this.m_timer <= 0.5f)
            {
                return;
            }
            this.m_timer = 0f;
            for (int i = 0; i < this.m_itemDataHideList.Count; i++)
            {
                if (this.IsCameraVisiable(this.m_itemDataHideList[i].pos))
                {
                    // Get takes an instance by template name; Init binds it to the topic before
                    // the topic is listed as shown.
                    this.m_itemDataHideList[i].poolItem = this.m_mapPraacticeItemPool.Get(this.m_prefabName);
                    this.m_itemDataHideList[i].poolItem.Init(this.m_itemDataHideList[i].beanData);
                    this.m_itemDataShowList.Add(this.m_itemDataHideList[i]);
                    this.m_itemDataHideList.Remove(this.m_itemDataHideList[i]);
                }
            }
            // Orders visible items by UIPositionX so the dictionary keys below run left to right.
            // Equal X values compare as equal, so their relative order is not fixed.
            this.m_itemDataShowList.Sort((MapPanel.ItemData x, MapPanel.ItemData y) =>
            {
                return x.beanData.UIPositionX.CompareTo(y.beanData.UIPositionX);
            });
            for (int j = 0; j < this.m_itemDataShowList.Count; j++)
            {
                // Items that left the window are UnInit, returned to the pool and moved back to
                // the hidden list.
                if (!this.IsCameraVisiable(this.m_itemDataShowList[j].pos))
                {
                    this.m_itemDataShowList[j].poolItem.UnInit();
                    this.m_mapPraacticeItemPool.Recycle(this.m_itemDataShowList[j].poolItem);
                    this.m_itemDataHideList.Add(this.m_itemDataShowList[j]);
                    this.m_itemDataShowList.Remove(this.m_itemDataShowList[j]);
                }
            }
            // 记录地图上当前显示的MapPracticeItem到字典集合中
            for (int k = 0; k < m_itemDataShowList.Count; k++)
            {
                // Key k is the rank after the sort, so key 0 is the leftmost shown item;
                // _SetUIScroolSelect matches its idx against these keys.
                m_tvMapPracticeItemDic[k] = m_itemDataShowList[k].poolItem;
            }
            if (this.m_downProcess > 0)
            {
                // For example, 45 gives a fill of 0.45 and the text 45%; values over 100 fill the
                // bar completely.
                float fill = m_downProcess / 100f;
                if (fill >= 1f)
                {
                    fill = 1f;
                }
                this.m_mapStateObj.updateImg.fillAmount = Mathf.Clamp(fill, 0f, 1f);
                this.m_mapStateObj.updateText.text = this.m_downProcess + "%";
            }
        }

        /// <summary>
        /// Runs the scroll physics. While released, velocity decays and moves the root along the
        /// path; while held, velocity follows the measured drag speed. The whole method, base call
        /// included, is skipped while TvInputManager reports a pause.
        /// </summary>
        public override void LateUpdate()
        {
            if (TSingletonM<TvInputManager>.GetInstance()._IsPause)
            {
                return;
            }
            base.LateUpdate();
            float unscaledDeltaTime = Time.unscaledDeltaTime;
            if (!this.m_bIsCanMove && this.m_Velocity != 0f)
            {
                // Decay does not depend on frame rate: after one second of frames the velocity is
                // 0.135 of its start value, so 100 becomes 13.5.
                this.m_Velocity *= Mathf.Pow(this.m_DecelerationRate, unscaledDeltaTime);
                // Below 1 unit per second the glide stops; otherwise the decay would never reach
                // zero.
                if (Mathf.Abs(this.m_Velocity) < 1f)
                {
                    this.m_Velocity = 0f;
                }
                else
                {
                    this.m_dstTravelled += this.m_Velocity * unscaledDeltaTime;
                    // Clamped to 0..path length, the same range the drag handler keeps.
                    this.m_dstTravelled = ((this.m_dstTravelled >= this.m_vertexPath.length) ? this.m_vertexPath.length : this.m_dstTravelled);
                    this.m_dstTravelled = ((this.m_dstTravelled <= 0f) ? 0f : this.m_dstTravelled);
                    this.m_mapsRoot.transform.position = this.m_vertexPath.GetPointAtDistance(this.m_dstTravelled, EndOfPathInstruction.Stop);
                }
                // The region is also checked during the glide, so coasting into another region
                // updates the status box.
                if (this.m_curMapType != this.GetCurMapsID())
                {
                    this.UpdateMapsData();
                }
            }
            if (this.m_bIsCanMove)
            {
                // Drag speed is measured from this frame's distance change; for example, 1.33
                // units in 0.0167 s is about 80 per second. The Lerp with factor dt*10 (about 0.17
                // at 60 fps) smooths it.
                float target = (this.m_dstTravelled - this.m_PrevPosition) / unscaledDeltaTime;
                this.m_Velocity = Mathf.Lerp(this.m_Velocity, target, unscaledDeltaTime * 10f);
            }
            // Stores this frame's distance for the next measurement.
            if (this.m_PrevPosition != this.m_dstTravelled)
            {
                this.m_PrevPosition = this.m_dstTravelled;
            }
        }

        /// <summary>
        /// Handles a drop-down choice. Titles the drop-down with localized string 310000 plus the
        /// ocean id, toggles the list, keeps only topics whose Map equals id, and resizes and
        /// refreshes the grid once it exists. For example, id 10001 reads string 320001, the same
        /// title InitDataPanel sets.
        /// </summary>
        public void OnMsgDropDowmChange(int id)
        {
            this.m_dropDownTotleText.text = TSingleton<LocalizationConfig>.GetInstance().GetStringByName(310000 + id);
            // Toggles the list the same way OnClickDropDownBtn does, so a choice made from the
            // open list closes it.
            if (this.m_dropDownView.activeSelf)
            {
                this.m_dropDownView.SetActive(false);
                this.m_dropDownTriangle.localEulerAngles = new Vector3(0f, 0f, 0f);
            }
            else
            {
                this.m_dropDownView.SetActive(true);
                this.m_dropDownTriangle.localEulerAngles = new Vector3(0f, 0f, 180f);
            }
            this.m_curTopicBeanList.Clear();
            Dictionary<object, IDataBean> idDataDic = DataMgrBase<TopicMgr>.instance.idDataDic;
            // Scans all topics whatever their download status, unlike InitMapPanelData.
            foreach (KeyValuePair<object, IDataBean> keyValuePair in idDataDic)
            {
                TopicBean topicBean = (TopicBean)keyValuePair.Value;
                if (topicBean.Map != id)
                {
                    continue;
                }
                this.m_curTopicBeanList.Add(topicBean);
            }
            if (this.m_bIsInitDataPanel)
            {
                this.m_infinity.SetAmount(this.m_curTopicBeanList.Count, true, 0f);
                this.m_infinity.RefeshAll();
            }
        }

        /// <summary>
        /// After a purchase, shown items redraw through OnShow; hidden items have no bound item and
        /// are initialised when they come into view.
        /// </summary>
        private void PurchaseCompelete()
        {
            for (int i = 0; i < this.m_itemDataShowList.Count; i++)
            {
                this.m_itemDataShowList[i].poolItem.OnShow();
            }
        }

        /// <summary>
        /// Pointer down only arms dragging; LateUpdate then measures speed from distance changes.
        /// </summary>
        public void MoveMapDwon(PointerEventData eventData)
        {
            this.m_bIsCanMove = true;
        }

        /// <summary>
        /// Release hands the measured velocity to the inertia branch of LateUpdate.
        /// </summary>
        public void MoveMapUp(PointerEventData eventData)
        {
            this.m_bIsCanMove = false;
        }

        /// <summary>
        /// Advances the path distance by a fixed step for each drag event, opposite to the finger:
        /// a leftward drag moves forward along the path. The root is eased toward the path point
        /// rather than snapped, and a region change triggers UpdateMapsData.
        /// </summary>
        public void MoveMaponDrag(PointerEventData eventData)
        {
            if (!this.m_bInitMap)
            {
                return;
            }
            if (!this.m_bIsCanMove)
            {
                return;
            }
            if (this.m_vertexPath == null)
            {
                return;
            }
            // A horizontal delta of 1 pixel or less is ignored, and vertical motion never moves
            // the map.
            if (Mathf.Abs(eventData.delta.x) <= 1f)
            {
                return;
            }
            if (eventData.delta.x <= 0f)
            {
                // The step is m_speed times frame time, however far the finger moved.
                this.m_dstTravelled += this.m_speed * Time.deltaTime;
            }
            else
            {
                this.m_dstTravelled -= this.m_speed * Time.deltaTime;
            }
            this.m_dstTravelled = ((this.m_dstTravelled >= this.m_vertexPath.length) ? this.m_vertexPath.length : this.m_dstTravelled);
            this.m_dstTravelled = ((this.m_dstTravelled <= 0f) ? 0f : this.m_dstTravelled);
            // The Lerp factor dt*10, about 0.17 at 60 fps, eases the root toward the target point
            // over several events.
            this.m_mapsRoot.transform.position = Vector3.Lerp(this.m_mapsRoot.transform.position, this.m_vertexPath.GetPointAtDistance(this.m_dstTravelled, EndOfPathInstruction.Stop), Time.deltaTime * 10f);
            if (this.GetCurMapsID() != this.m_curMapType)
            {
                this.UpdateMapsData();
            }
        }

        /// <summary>
        /// Also arms m_isIgnoreUp, so the next confirm key reaching TvInputKeyUp is swallowed.
        /// </summary>
        private void OnClickBackButton(PointerEventData eventData)
        {
            m_isIgnoreUp = true;
            RenderSettings.fog = true;
            // Plays the click sound from audio entry 130001; the data and drop-down buttons use
            // the same entry.
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Utils.GetAssetName(ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AudioName, AssetSuffixEnum.ogg), ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AbName);
            UIData data = new UIData();
            data.needHidePanelList.Add(PanelType.MapPanel);
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.OceanPanel, data);
        }
        /// <summary>
        /// Builds the data panel on first use, otherwise only refreshes the grid rows, then shows
        /// the panel.
        /// </summary>
        private void OnClickDataBtn(PointerEventData Data)
        {
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Utils.GetAssetName(ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AudioName, AssetSuffixEnum.ogg), ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AbName);
            if (!this.m_bIsInitDataPanel)
            {
                this.InitDataPanel();
            }
            else
            {
                this.m_infinity.RefeshAll();
            }
            this.m_dataPanel.SetActive(true);
        }

        private void OnClickDataBackBtn(PointerEventData data)
        {
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Utils.GetAssetName(ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AudioName, AssetSuffixEnum.ogg), ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AbName);
            this.m_dataPanel.SetActive(false);
        }

        /// <summary>
        /// Opens or closes the drop-down list and flips the arrow to match.
        /// </summary>
        private void OnClickDropDownBtn(PointerEventData data)
        {
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Utils.GetAssetName(ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AudioName, AssetSuffixEnum.ogg), ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AbName);
            if (this.m_dropDownView.activeSelf)
            {
                this.m_dropDownView.SetActive(false);
                this.m_dropDownTriangle.localEulerAngles = new Vector3(0f, 0f, 0f);
            }
            else
            {
                this.m_dropDownView.SetActive(true);
                this.m_dropDownTriangle.localEulerAngles = new Vector3(0f, 0f, 180f);
            }
        }

        /// <summary>
        /// Starts downloading the current region's map module. Refuses while another download or an
        /// unzip is running, and when the module is already finished or downloading. Switches the
        /// status box to progress, lets OnUpdate draw m_downProcess, and on completion rebuilds the
        /// topic lists and shows the map name.
        /// </summary>
        private void OnClickDownLoadBtn()
        {
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(295000), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(295000));
            AssetModuleProxy proxyByType = TSingleton<ProxyManager>.GetInstance().GetProxyByType<AssetModuleProxy>();
            if ((proxyByType.GetDownloadManager() != null && proxyByType.GetDownloadManager().IsTaskRunning()) || proxyByType.BUnZiping)
            {
                Debug.Log("当前有任务在下载中");
                return;
            }
            AssetModuleStatus assetModuleStatusByMapID = this.GetAssetModuleStatusByMapID(this.m_curMapType);
            if (assetModuleStatusByMapID == AssetModuleStatus.Finish || assetModuleStatusByMapID == AssetModuleStatus.DownLoading)
            {
                return;
            }
            this.m_mapStateObj.bgObj.SetActive(true);
            this.m_mapStateObj.needDownState.SetActive(false);
            this.m_mapStateObj.updateState.SetActive(true);
            this.m_mapStateObj.continueState.SetActive(false);
            this.m_mapStateObj.nameImage.SetActive(false);
            // Only the first argument, the percentage, is kept; OnUpdate reads it on its next
            // pass.
            Action<int, long, long> processChanged = delegate(int arg1, long arg2, long arg3)
            {
                this.m_downProcess = arg1;
            };
            // Runs whatever isFinish is; InitMapPanelData then picks up topics whose module now
            // reports Finish.
            Action<bool> callback = delegate(bool isFinish)
            {
                this.m_downProcess = 0;
                this.InitMapPanelData();
                this.m_mapStateObj.bgObj.SetActive(false);
                this.m_mapStateObj.needDownState.SetActive(false);
                this.m_mapStateObj.updateState.SetActive(false);
                this.m_mapStateObj.continueState.SetActive(false);
                this.m_mapStateObj.nameImage.SetActive(true);
            };
            this.m_mapStateObj.updateImg.fillAmount = 0f;
            this.m_mapStateObj.updateText.text = 0 + "%";
            ModuleType moduleType = ModuleType.Maps;
            // Lowercased enum names give the module and part keys, so ModuleType.Maps becomes
            // maps; GetAssetModuleStatusByMapID builds the same keys.
            string moduleName = moduleType.ToString().ToLower();
            string partName = this.m_curMapType.ToString().ToLower();
            proxyByType.DownloadAssetModule(moduleName, partName, processChanged, callback);
        }

        /// <summary>
        /// Tropic01 reports Finish without asking the proxy; other regions are looked up by the
        /// lowercased module and map names.
        /// </summary>
        private AssetModuleStatus GetAssetModuleStatusByMapID(ResourceLoader.MapType mapType)
        {
            if (mapType == ResourceLoader.MapType.Tropic01)
            {
                return AssetModuleStatus.Finish;
            }
            AssetModuleProxy proxyByType = TSingleton<ProxyManager>.GetInstance().GetProxyByType<AssetModuleProxy>();
            ModuleType moduleType = ModuleType.Maps;
            string moduleName = moduleType.ToString().ToLower();
            string partName = mapType.ToString().ToLower();
            return proxyByType.GetAssetModuleStatus(moduleName, partName);
        }

        /// <summary>
        /// The first call adds the virtual grid to the content node and MapProgressItem to the row
        /// template, creates 8 pooled rows sized to m_curTopicBeanList, adds one drop-down entry
        /// per ocean with finished assets, then closes the list and sets the default title. Later
        /// calls only close the list and add entries for oceans whose assets have finished since
        /// then.
        /// </summary>
        private void InitDataPanel()
        {
            if (!this.m_bIsInitDataPanel)
            {
                this.m_bIsInitDataPanel = false;
                this.m_infinity = this.m_dataItemContent.AddComponent<InfinityGridLayoutGroup>();
                this.m_infinity.Init();
                // Rows are filled by UpdateChildrenCallbackDelegate with their index into
                // m_curTopicBeanList.
                this.m_infinity.updateChildrenCallback = new InfinityGridLayoutGroup.UpdateChildrenCallbackDelegate(this.UpdateChildrenCallbackDelegate);
                this.m_dataItemMode.AddComponent<MapProgressItem>();
                this.m_infinity.InitPool(8);
                this.m_infinity.SetAmount(this.m_curTopicBeanList.Count, true, 0f);
                Dictionary<object, IDataBean> idDataDic = DataMgrBase<TopicMgr>.instance.idDataDic;
                foreach (KeyValuePair<object, IDataBean> keyValuePair in idDataDic)
                {
                    TopicBean topicBean = (TopicBean)keyValuePair.Value;
                    if (this.GetAssetModuleStatusByMapID((ResourceLoader.MapType)topicBean.AssetModule) != AssetModuleStatus.Finish)
                    {
                        continue;
                    }
                    GameObject dropDownItem;
                    // TryGetValue keeps one entry per Map id, so several topics on the same ocean
                    // share it.
                    if (!this.m_oceanDropDownDic.TryGetValue(topicBean.Map, out dropDownItem))
                    {
                        dropDownItem = UnityEngine.Object.Instantiate<GameObject>(this.m_dropDownMode);
                        dropDownItem.transform.SetParent(this.m_dropDownContent.transform, false);
                        dropDownItem.SetActive(true);
                        dropDownItem.AddComponent<OceanDropDownItem>().Init(topicBean.Map);
                        this.m_oceanDropDownDic.Add(topicBean.Map, dropDownItem);
                    }
                }
                this.m_dropDownView.SetActive(false);
                this.m_dropDownTriangle.localEulerAngles = new Vector3(0f, 0f, 0f);
                this.m_dropDownTotleText.text = TSingleton<LocalizationConfig>.GetInstance().GetStringByName(320001);
                this.m_bIsInitDataPanel = true;
            }
            else
            {
                this.m_dropDownView.SetActive(false);
                this.m_dropDownTriangle.localEulerAngles = new Vector3(0f, 0f, 0f);
                Dictionary<object, IDataBean> idDataDic = DataMgrBase<TopicMgr>.instance.idDataDic;
                foreach (KeyValuePair<object, IDataBean> keyValuePair in idDataDic)
                {
                    TopicBean topicBean = (TopicBean)keyValuePair.Value;
                    if (this.GetAssetModuleStatusByMapID((ResourceLoader.MapType)topicBean.AssetModule) != AssetModuleStatus.Finish)
                    {
                        continue;
                    }
                    GameObject dropDownItem;
                    if (!this.m_oceanDropDownDic.TryGetValue(topicBean.Map, out dropDownItem))
                    {
                        dropDownItem = UnityEngine.Object.Instantiate<GameObject>(this.m_dropDownMode);
                        dropDownItem.transform.SetParent(this.m_dropDownContent.transform, false);
                        dropDownItem.SetActive(true);
                        dropDownItem.AddComponent<OceanDropDownItem>().Init(topicBean.Map);
                        this.m_oceanDropDownDic.Add(topicBean.Map, dropDownItem);
                    }
                }
            }
        }

        /// <summary>
        /// Index stays below m_curTopicBeanList.Count because SetAmount is always given that count.
        /// </summary>
        public void UpdateChildrenCallbackDelegate(int index, Transform trans)
        {
            trans.GetComponent<MapProgressItem>().OnShow(this.m_curTopicBeanList[index].ID);
        }

        /// <summary>
        /// Bounds are in scroll coordinates, the negated local position of the maps root, listed in
        /// navigation order. Rectangles share edges, and rectangle 2 spans Y -1200 to -200, below
        /// the others; GetCurMapsID resolves overlaps by taking the last match.
        /// </summary>
        private void InitMapsData()
        {
            this.m_uiMapsInfo.Clear();
            this.m_uiMapsInfo.Add(MapPanel.UIMapsInfo.New(0f, 2800f, -200f, 540f));
            this.m_uiMapsInfo.Add(MapPanel.UIMapsInfo.New(2800f, 5190f, -600f, 540f));
            this.m_uiMapsInfo.Add(MapPanel.UIMapsInfo.New(2800f, 7100f, -1200f, -200f));
            this.m_uiMapsInfo.Add(MapPanel.UIMapsInfo.New(5190f, 8890f, -200f, 540f));
            this.m_uiMapsInfo.Add(MapPanel.UIMapsInfo.New(8890f, 11000f, -200f, 540f));
        }

        /// <summary>
        /// Maps the current game scene to a region and scrolls the navigation list. Ocean005 uses
        /// normalized position 0 on both axes; every other scene uses 1, the top of a vertical
        /// list. Unlisted scenes fall back to Tropic01.
        /// </summary>
        private void InitNavigationMap()
        {
            GameSceneType curGameScene = TSingletonM<CustomScenesManager>.GetInstance().CurGameScene;
            if (curGameScene == GameSceneType.Ocean002)
            {
                this.OnNavigationMap(ResourceLoader.MapType.Tropic02);
                this.m_navigationScrollRect.normalizedPosition = Vector2.one;
            }
            else if (curGameScene == GameSceneType.Ocean003)
            {
                this.OnNavigationMap(ResourceLoader.MapType.DeepOcean01);
                this.m_navigationScrollRect.normalizedPosition = Vector2.one;
            }
            else if (curGameScene == GameSceneType.Ocean004)
            {
                this.OnNavigationMap(ResourceLoader.MapType.Island01);
                this.m_navigationScrollRect.normalizedPosition = Vector2.one;
            }
            else if (curGameScene == GameSceneType.Ocean005)
            {
                this.OnNavigationMap(ResourceLoader.MapType.FrigidZone01);
                this.m_navigationScrollRect.normalizedPosition = Vector2.zero;
            }
            else
            {
                this.OnNavigationMap(ResourceLoader.MapType.Tropic01);
                this.m_navigationScrollRect.normalizedPosition = Vector2.one;
            }
        }

        /// <summary>
        /// Jumps the view to a region by setting a fixed path distance for it and snapping the root
        /// to that path point, then updates the region state. Before the map textures finish
        /// loading, it only plays the voice line for the current region (410000 plus its value). It
        /// returns early when the region is already current.
        /// </summary>
        private void OnNavigationMap(ResourceLoader.MapType type)
        {
            if (!this.m_bInitMap)
            {
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(410000 + (int)this.m_curMapType), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(410000 + (int)this.m_curMapType));
                return;
            }
            if (this.m_vertexPath == null)
            {
                return;
            }
            if (this.m_curMapType == type)
            {
                return;
            }
            // Fixed start distances per region. Each must land inside that region's rectangle in
            // InitMapsData, or GetCurMapsID will resolve a different region.
            if (type == ResourceLoader.MapType.Tropic02)
            {
                this.m_dstTravelled = 53f;
            }
            else if (type == ResourceLoader.MapType.DeepOcean01)
            {
                this.m_dstTravelled = 102f;
            }
            else if (type == ResourceLoader.MapType.Island01)
            {
                this.m_dstTravelled = 162f;
            }
            else if (type == ResourceLoader.MapType.FrigidZone01)
            {
                this.m_dstTravelled = 215f;
            }
            else
            {
                this.m_dstTravelled = 0f;
            }
            // Snaps directly, unlike the eased drag.
            this.m_mapsRoot.transform.position = this.m_vertexPath.GetPointAtDistance(this.m_dstTravelled, EndOfPathInstruction.Stop);
            this.UpdateMapsData();
        }

        /// <summary>
        /// Recomputes the region from the root position, lights its check mark, plays its voice
        /// line, and tweens the status box down to Y -700 over 0.3 s. At the bottom it chooses the
        /// sub-state, sets the localized name (320000 plus the map value), and tweens back up,
        /// re-enabling the download button at the end.
        /// </summary>
        private void UpdateMapsData()
        {
            this.m_curMapType = this.GetCurMapsID();
            for (int i = 0; i < this.m_navigationCheckList.Count; i++)
            {
                // Check index i lights when the region's numeric value minus one equals i, the
                // same offset TvInputKeyUp uses from button index to map type.
                if ((int)(this.m_curMapType - 1) == i)
                {
                    this.m_navigationCheckList[i].gameObject.SetActive(true);
                }
                else
                {
                    this.m_navigationCheckList[i].gameObject.SetActive(false);
                }
            }
            AssetModuleProxy proxyByType = TSingleton<ProxyManager>.GetInstance().GetProxyByType<AssetModuleProxy>();
            // Status is read now, before the tween, so the sub-state shown reflects the moment of
            // the region change.
            AssetModuleStatus assetStatus = this.GetAssetModuleStatusByMapID(this.m_curMapType);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(410000 + (int)this.m_curMapType), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(410000 + (int)this.m_curMapType));
            // The download button stays disabled for the whole 0.6 s out-and-back tween.
            this.m_mapStateObj.downBtn.interactable = false;
            this.m_mapStateObj.root.transform.DOLocalMoveY(-700f, 0.3f, false).SetEase(Ease.Linear).OnComplete(delegate
            {
                // These two regions always show the continue state, whatever their download
                // status.
                if (this.m_curMapType == ResourceLoader.MapType.FrigidZone01 || this.m_curMapType == ResourceLoader.MapType.Island01)
                {
                    this.m_mapStateObj.bgObj.SetActive(true);
                    this.m_mapStateObj.needDownState.SetActive(false);
                    this.m_mapStateObj.updateState.SetActive(false);
                    this.m_mapStateObj.continueState.SetActive(true);
                    this.m_mapStateObj.nameImage.SetActive(false);
                }
                else if (assetStatus == AssetModuleStatus.None || assetStatus == AssetModuleStatus.Update)
                {
                    // Not downloaded or outdated: show progress if this map is the one being
                    // unzipped, otherwise offer the download button.
                    if (proxyByType.BUnZiping && proxyByType.CurDownloadName == this.m_curMapType.ToString().ToLower())
                    {
                        this.m_mapStateObj.bgObj.SetActive(true);
                        this.m_mapStateObj.needDownState.SetActive(false);
                        this.m_mapStateObj.updateState.SetActive(true);
                        this.m_mapStateObj.continueState.SetActive(false);
                        this.m_mapStateObj.nameImage.SetActive(false);
                    }
                    else
                    {
                        this.m_mapStateObj.bgObj.SetActive(true);
                        this.m_mapStateObj.needDownState.SetActive(true);
                        this.m_mapStateObj.updateState.SetActive(false);
                        this.m_mapStateObj.continueState.SetActive(false);
                        this.m_mapStateObj.nameImage.SetActive(false);
                    }
                }
                else if (assetStatus == AssetModuleStatus.DownLoading)
                {
                    this.m_mapStateObj.bgObj.SetActive(true);
                    this.m_mapStateObj.needDownState.SetActive(false);
                    this.m_mapStateObj.updateState.SetActive(true);
                    this.m_mapStateObj.continueState.SetActive(false);
                    this.m_mapStateObj.nameImage.SetActive(false);
                }
                else
                {
                    // Any other status shows only the name image.
                    this.m_mapStateObj.bgObj.SetActive(false);
                    this.m_mapStateObj.needDownState.SetActive(false);
                    this.m_mapStateObj.updateState.SetActive(false);
                    this.m_mapStateObj.continueState.SetActive(false);
                    this.m_mapStateObj.nameImage.SetActive(true);
                }
                this.m_mapStateObj.nameText.SetLocalizationName(320000 + (int)this.m_curMapType, new object[0]);
                this.m_mapStateObj.root.transform.DOLocalMoveY(this.m_mapStatePos.y, 0.3f, false).SetEase(Ease.Linear).OnComplete(delegate
                {
                    this.m_mapStateObj.downBtn.interactable = true;
                });
            });
        }

        /// <summary>
        /// Negates the root's local position into scroll coordinates and tests each rectangle. The
        /// loop has no break, so the last matching rectangle wins, and no match gives index 0. For
        /// example, a root at (-3000, 0) gives (3000, 0), which matches only rectangle 1, so
        /// Tropic02. At (5190, 0) rectangles 1 and 3 both match and 3 wins, giving Island01.
        /// </summary>
        private ResourceLoader.MapType GetCurMapsID()
        {
            Vector2 scrollPos = new Vector2();
            scrollPos.x = -this.m_mapsRoot.transform.localPosition.x;
            scrollPos.y = -this.m_mapsRoot.transform.localPosition.y;
            int mapIndex = 0;
            for (int i = 0; i < this.m_uiMapsInfo.Count; i++)
            {
                float minX = this.m_uiMapsInfo[i].minX;
                float maxX = this.m_uiMapsInfo[i].maxX;
                float minY = this.m_uiMapsInfo[i].minY;
                float maxY = this.m_uiMapsInfo[i].maxY;
                if (scrollPos.x >= minX && scrollPos.x <= maxX && scrollPos.y >= minY && scrollPos.y <= maxY)
                {
                    mapIndex = i;
                }
            }
            if (mapIndex <= 0)
            {
                return ResourceLoader.MapType.Tropic01;
            }
            if (mapIndex <= 1)
            {
                return ResourceLoader.MapType.Tropic02;
            }
            if (mapIndex <= 2)
            {
                return ResourceLoader.MapType.DeepOcean01;
            }
            if (mapIndex <= 3)
            {
                return ResourceLoader.MapType.Island01;
            }
            return ResourceLoader.MapType.FrigidZone01;
        }

        /// <summary>
        /// Tests whether a world point lies in a 60-unit square. The test reduces to the point plus
        /// MapItem_0's position lying within ±30 on X and Y, and Z is ignored. For example, with
        /// MapItem_0 at (-10, 0), point (25, 5) gives (15, 5) and is visible, while point (45, 5)
        /// gives (35, 5) and is hidden.
        /// </summary>
        private bool IsCameraVisiable(Vector3 v3)
        {
            Vector3 origin = Vector3.zero - this.m_firstMap.position;
            Vector3 fromOrigin = v3 - origin;
            return fromOrigin.x <= m_viewRange && fromOrigin.x >= -m_viewRange && fromOrigin.y <= m_viewRange && fromOrigin.y >= -m_viewRange;
        }

        /// <summary>
        /// Navigation buttons 0 to 4 map to the five regions in the same order as the rectangles
        /// and check marks.
        /// </summary>
        private void OnClickNavigation0()
        {
            this.OnNavigationMap(ResourceLoader.MapType.Tropic01);
        }

        private void OnClickNavigation1()
        {
            this.OnNavigationMap(ResourceLoader.MapType.Tropic02);
        }

        private void OnClickNavigation2()
        {
            this.OnNavigationMap(ResourceLoader.MapType.DeepOcean01);
        }

        private void OnClickNavigation3()
        {
            this.OnNavigationMap(ResourceLoader.MapType.Island01);
        }

        private void OnClickNavigation4()
        {
            this.OnNavigationMap(ResourceLoader.MapType.FrigidZone01);
        }

        private void InitMaps()
        {
            // Each callback fills the MapItem numbered like its texture. The counter starts at 2
            // and each callback adds one; m_bInitMap turns on at the fifteenth callback; a null
            // sprite still counts but returns before the check.
            int count = 2;
            for (int i = 3; i < 18; i++)
            {
                string assetName = Utils.GetAssetName(string.Format("Map_Texture_{0}", i), AssetSuffixEnum.png);
                // Copied on each iteration so that every callback keeps its own number instead of
                // the shared loop variable's final value.
                int index = i;
                ResourceManagerNew instance = TSingleton<ResourceManagerNew>.GetInstance();
                instance.LoadAssetAsync<Sprite>(assetName, "maps_tropic01_icon_map", delegate (Sprite tempPrefab)
                {
                    count++;
                    if (null == tempPrefab)
                    {
                        return;
                    }
                    // Requires a MapItem node for every texture number from 3 to 17.
                    Transform transform = this.m_mapsRoot.transform.Find(string.Format("MapItem_{0}", index));
                    transform.GetComponent<Image>().sprite = tempPrefab;
                    transform.gameObject.SetActive(true);
                    if (count >= 17)
                    {
                        this.m_bInitMap = true;
                    }
                });
            }
        }

        private void OnHandleGuideEvent()
        {
            GuideContentProxy proxyByType = TSingleton<ProxyManager>.GetInstance().GetProxyByType<GuideContentProxy>();
            if (proxyByType.IsFinishGuide())
            {
                return;
            }
            if (proxyByType.IsNeedEnterGuideFlow(GuideEventType.GUIDE_MAP_VOICEGUIDE))
            {
                EventDispatcher.TriggerEvent("SettingEvent.StopSpeakSound");
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(260900), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(260900));
                TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<GameObject>(Utils.GetAssetName("GuideMapFinger", AssetSuffixEnum.prefab), "maps_tropic01_ui_guidemapfinger", delegate (GameObject fingerPrefab)
                {
                    if (null == fingerPrefab)
                    {
                        return;
                    }
                    TopicBean dataById = DataMgrBase<TopicMgr>.instance.GetDataById(103);
                    GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(fingerPrefab);
                    // Named so that OnHandleFinishGuideStep can Find it and hide it.
                    gameObject.name = "GuideMapFinger";
                    gameObject.transform.SetParent(this.m_prefabContent.transform, false);
                    gameObject.transform.localPosition = new Vector3(dataById.UIPositionX, dataById.UIPositionY, 0f);
                    gameObject.transform.localEulerAngles = Vector3.zero;
                    gameObject.SetActive(true);
                });
            }
        }

        /// <summary>
        /// On any finished-step event, hides the finger if one was placed, unless the whole guide
        /// is already finished; the step id is not checked.
        /// </summary>
        private void OnHandleFinishGuideStep(GuideEventType id)
        {
            GuideContentProxy proxyByType = TSingleton<ProxyManager>.GetInstance().GetProxyByType<GuideContentProxy>();
            if (proxyByType.IsFinishGuide())
            {
                return;
            }
            Transform finger = this.m_prefabContent.transform.Find("GuideMapFinger");
            if (finger != null)
            {
                finger.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Pairs a topic with its world position and, while it is shown, the pooled item that draws
        /// it.
        /// </summary>
        public class ItemData
        {
            public TopicBean beanData;

            public Vector3 pos;

            public MapPracticeItem poolItem;
        }

        /// <summary>
        /// References to the status box and its mutually exclusive sub-states: download offer,
        /// progress, continue and name image. bgObj is shown with each of the first three and
        /// hidden with the name image.
        /// </summary>
        public class UIMapState
        {
            public GameObject root;

            public GameObject bgObj;

            public GameObject needDownState;

            public GameObject updateState;

            public GameObject continueState;

            public GameObject nameImage;

            public LocalizedText nameText;

            public Button downBtn;

            public Text updateText;

            public Image updateImg;
        }

        /// <summary>
        /// Axis-aligned rectangle in scroll coordinates; GetCurMapsID treats every side as
        /// inclusive.
        /// </summary>
        public class UIMapsInfo
        {
            public float minX;

            public float maxX;

            public float minY;

            public float maxY;

            /// <summary>
            /// Factory used by InitMapsData; the arguments follow field order.
            /// </summary>
            public static MapPanel.UIMapsInfo New(float minX, float maxX, float minY, float maxY)
            {
                return new MapPanel.UIMapsInfo
                {
                    minX = minX,
                    maxX = maxX,
                    minY = minY,
                    maxY = maxY
                };
            }
        }
    }
}
