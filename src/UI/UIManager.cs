/*
 * Singleton MonoBehaviour that owns every UI panel and is driven by EventDispatcher events. On a
 * show request, a cached panel is shown at once. Otherwise the panel is created by type, its asset
 * is loaded asynchronously, parented under its layer root, initialised and cached, and then shown,
 * unless a hide arrived during loading. Showing records the panel as shown, orders it among its
 * siblings, brings up the popup mask for Popup-layer panels and broadcasts the new top panel.
 * Shared state includes the cache, the shown list that drives Update and top-panel selection, a
 * back-navigation stack, two lists that coordinate loads with hides, and per-layer sibling
 * counters. Awake must run before any event arrives.
 */
using System;
using System.Collections.Generic;
using Core;
using ResourceLoader;
using UnityEngine;

namespace UI
{
    public class UIManager : TSingletonM<UIManager>
    {
        // 当前最高界面
        private PanelType m_curTopPanel = PanelType.None;
        // tv 等待的界面
        private PanelType m_tvNeedTopPanel = PanelType.None;
        #region 时间戳
        // ui管理器
        public UIManager() { }
        #endregion

        // 画布
        private Canvas m_canvas;
        public Canvas Canvas
        {
            get { return m_canvas; }
        }

        // ui摄像机
        private Camera g_Camera;
        public Camera G_Camera
        {
            get { return g_Camera; }
        }

        // uilayer 层级根节点
        // 一般layer
        private Transform m_normalRoot;

        // 最上层
        private Transform m_topRoot;//最上层
        
        // 弹窗
        private Transform m_popupRoot;

        // 引导层
        private Transform m_guideRoot;

        // 加载屏幕
        private Transform m_loadingRoot;

        // 菊花等待
        private Transform m_waitingRoot;  
        

        public Transform GuideRoot
        {
            get { return m_guideRoot; }
        }
        public Transform PopupRoot
        {
            get { return m_popupRoot; }
        }
        public Transform TopRoot
        {
            get { return m_topRoot; }
        }
        public Transform LoadingRoot
        {
            get { return m_loadingRoot; }
        }
        public Transform NormalRoot
        {
            get { return m_normalRoot; }
        }
        public Transform WaitingRoot
        {
            get { return m_waitingRoot; }
        }
        /// <summary>
        /// Holds the last value broadcast. It keeps its previous value when no shown panel
        /// qualifies.
        /// </summary>
        public PanelType CurTopPanel
        {
            get{
                 return m_curTopPanel;
            }
        }
        /// <summary>
        /// Computed like CurTopPanel, but panels in every layer are considered, including those
        /// skipped by the broadcast.
        /// </summary>
        public PanelType TvNeedTopPanel
        {
            get{
                 return m_tvNeedTopPanel;
            }
        }


        // 当前panel列表
        private Dictionary<PanelType, UIBase> m_panelList = new Dictionary<PanelType, UIBase>();//创建出来的界面, 创建前会判断m_panelList里是否存在;

        // 当前显示panel列表
        private Dictionary<PanelType, UIBase> m_currentShowPanelList = new Dictionary<PanelType, UIBase>();//现在显示的所有panel

        // 当前显示栈
        private Stack<UIBase> m_panelStack = new Stack<UIBase>();

        // 显示panel列表2
        private List<UIBase> m_tempShowPanelList = new List<UIBase>();//用于update中遍历显示的panel

        // 异步加载中panle列表
        private List<PanelType> m_loadingList = new List<PanelType>();//正在被加载的panel列表,加载完之后会移除;

        // 需要隐藏的列表
        private List<PanelType> m_needToHideList = new List<PanelType>();

        // UILayer当前层级
        private Dictionary<UILayerType, int> m_uiLayerCurrentDepth = new Dictionary<UILayerType, int>();

        /// <summary>
        /// Expects children named UICamera and Root. Either one missing throws here because the
        /// result of Find is dereferenced, whereas a missing sub-root only leaves its field null.
        /// DontDestroyOnLoad keeps the manager and its cached panels alive across scene loads.
        /// </summary>
        private void Awake()
        {
            TSingletonM<UIManager>.m_instance = this;
            // 主画布，以及画布摄像机
            m_canvas = transform.GetComponent<Canvas>();
            g_Camera = transform.Find("UICamera").GetComponent<Camera>();

            // 初始化层级跟节点
            Transform root = transform.Find("Root");
            m_normalRoot = root.Find("NormalRoot");
            m_topRoot = root.Find("TopRoot");
            m_popupRoot = root.Find("PopupRoot");
            m_guideRoot = root.Find("GuideRoot");
            m_loadingRoot = root.Find("LoadingRoot");
            m_waitingRoot = root.Find("WaitingRoot");

            //注册监听事件
            __InitEvent();

            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// 初始化事件监听
        /// </summary>
        private void __InitEvent()
        {
            // Both __OnHidePanel overloads are registered, and the generic type argument selects
            // which one each event reaches.
            EventDispatcher.AddEventListener<PanelType, UIData>(UIEventsType.ShowUIPanel, __OnShowPanel);
            EventDispatcher.AddEventListener<PanelType>(UIEventsType.HideUIPanel, __OnHidePanel);
            EventDispatcher.AddEventListener<List<PanelType>>(UIEventsType.HideUIPanelList, __OnHidePanel);
            EventDispatcher.AddEventListener<PanelType>(UIEventsType.DestoryUIPanel, __DestoryUIPanel);
            EventDispatcher.AddEventListener<List<PanelType>>(UIEventsType.DestoryUIPanelList, __DestoryUIPanelList);
            EventDispatcher.AddEventListener(UIEventsType.ClearUIPanel, __ClearPanels);
            EventDispatcher.AddEventListener<PanelType>(UIEventsType.ClearUIPanelExpect, __ClearUIPanelExpect);
        }

        /// <summary>
        /// 移除所有事件监听
        /// </summary>
        private void __RemoveEvent()
        {
            // Each removal uses the same event name, type arguments and method as the matching
            // registration.
            EventDispatcher.RemoveEventListener<PanelType, UIData>(UIEventsType.ShowUIPanel, __OnShowPanel);
            EventDispatcher.RemoveEventListener<PanelType>(UIEventsType.HideUIPanel, __OnHidePanel);
            EventDispatcher.RemoveEventListener<List<PanelType>>(UIEventsType.HideUIPanelList, __OnHidePanel);
            EventDispatcher.RemoveEventListener<PanelType>(UIEventsType.DestoryUIPanel, __DestoryUIPanel);
            EventDispatcher.RemoveEventListener<List<PanelType>>(UIEventsType.DestoryUIPanelList, __DestoryUIPanelList);
            EventDispatcher.RemoveEventListener(UIEventsType.ClearUIPanel, __ClearPanels);
        }

        private void Update()
        {
            // Copies the shown panels first, because a panel's OnUpdate may show or hide panels.
            // Changing a Dictionary while it is being enumerated throws InvalidOperationException.
            m_tempShowPanelList.Clear();
            foreach (var item in m_currentShowPanelList)
            {//先用暂时的列表存储
                if (item.Value != null) m_tempShowPanelList.Add(item.Value);
            }
            for (int i = 0; i < m_tempShowPanelList.Count; i++)
            {
                m_tempShowPanelList[i].OnUpdate(Time.deltaTime);
            }
        }

        private void LateUpdate()
        {
            // Enumerates the dictionary directly, so a panel's LateUpdate must not show or hide
            // panels.
            foreach (var item in m_currentShowPanelList)
            {
                if (item.Value != null) item.Value.LateUpdate();
            }
        }


        /// <summary>
        /// 销毁时，自动销毁所有资源以及删除所有事件监听
        /// </summary>
        private void OnDestroy()
        {            
            // 移除事件监听
            this.__RemoveEvent();
            // 释放所有缓存的UI
            foreach (var item in this.m_panelList)
            {
                // Each Destroy also schedules a delayed asset-bundle unload through the Main
                // coroutine host.
                item.Value.Destroy();
            }
        }

        #region 显示 隐藏 销毁
        /// <summary>
        /// 根据下一个界面，清理其他界面
        /// </summary>
        private void __ClearUIPanelExpect(PanelType showPanelType)
        {
            // Keys are collected first because __DestoryUIPanel removes entries from m_panelList,
            // which cannot change during enumeration. The kept type survives whether or not it is
            // cached; uncached types that are still loading are left alone.
            List<PanelType> destoryPanelList = new List<PanelType>();
            foreach (var item in m_panelList)
            {
                if (item.Key == showPanelType)
                {
                    continue;
                }
                destoryPanelList.Add(item.Key);
            }

            for (int i = destoryPanelList.Count - 1; i >= 0; i--)
            {
                this.__DestoryUIPanel(destoryPanelList[i]);
            }
        }

        /// <summary>
        /// 显示一个界面
        /// </summary>
        /// <param name="showPanelType">需要显示的界面</param>
        private void __OnShowPanel(PanelType showPanelType, UIData data)
        {
            UIBase panel = null;
            if (!m_panelList.TryGetValue(showPanelType, out panel))
            {
                // 如果正在异步加载中 不需要重复加载
                if (!m_loadingList.Contains(showPanelType))
                {
                    // Membership in m_loadingList marks the type as still wanted. A hide during
                    // loading removes it and records the type in m_needToHideList, and the load
                    // callback checks for that.
                    m_loadingList.Add(showPanelType);
                }
                else
                {
                    // A repeated show while the first load is in flight is dropped, along with its
                    // UIData and data.callback.
                    return;
                }

                // 创建界面
                panel = this.__CreatPanel(showPanelType);

                // The waiting indicator is closed by the load callback on both failure and
                // success.
                WaitingPanel.Open(5f, true, 1f);
                // 加载资源
                ResourceManagerNew rm = TSingleton<ResourceManagerNew>.GetInstance();
                Action<GameObject> callBack = delegate (GameObject go)
                {
                    // On failure both bookkeeping lists are cleared and nothing is cached, so a
                    // later show request starts a fresh load.
                    if (go == null)
                    {
                        Debug.LogError("加载界面失败-->" + panel.AssetName);
                        m_loadingList.Remove(showPanelType);
                        m_needToHideList.Remove(showPanelType);
                        WaitingPanel.Close(false);
                        return;
                    }
                    // 设置父物体
                    go.transform.SetParent(this.__GetParentRoot(panel.LayerType), false);
                    // 设置缩放
                    go.transform.localScale = Vector3.one;
                    // 设置旋转
                    go.transform.rotation = Quaternion.Euler(Vector3.zero);
                    // 设置位置
                    go.transform.localPosition = Vector3.zero;
                    // 设置布局适配
                    RectTransform rect = go.GetComponent<RectTransform>();
                    rect.offsetMin = Vector2.zero;
                    rect.offsetMax = Vector2.zero;
                    // 设置隐藏，等待被使用
                    go.SetActive(false);
                    // 初始化界面
                    panel.Init(go);
                    // Cached from here on, so later show requests take the cache-hit branch.
                    m_panelList.Add(showPanelType, panel);
                    // If the type is still in the loading list, no hide arrived and the panel is
                    // shown with a new depth. Otherwise the pending hide is consumed and applied,
                    // which destroys the panel again when HideNeedDestory is set.
                    if(m_loadingList.Contains(showPanelType))
                    {
                        this.__Show(panel, showPanelType, data, false);
                    }
                    else
                    {
                        m_needToHideList.Remove(showPanelType);
                        this.__OnHidePanel(showPanelType);
                    }
                    WaitingPanel.Close(false);
                };
                // 异步加载
                rm.LoadGameObjectAsync(panel.AssetName, panel.AssetBundleName, callBack);
            }
            else
            {
                // A cached panel is raised to last sibling instead of taking a new per-layer
                // counter.
                this.__Show(panel, showPanelType, data, true);
            }
        }

        /// <summary>
        /// 显示
        /// </summary>
        /// <param name="panel">需要显示的panel</param>
        /// <param name="showPanelType">需要显示的类型，目前用于判断哪些是需要隐藏的面板</param>
        /// <param name="data">传参</param>
        /// <param name="isCache">是否在显示缓存中的UI</param>
        private void __Show(UIBase panel, PanelType showPanelType, UIData data, bool isCache)
        {
            // 显示回调
            Action showCallback = () =>
            {
                // Base Show runs this after activating the new panel, so the panels listed in
                // needHidePanelList are hidden after it appears.
                if (data != null)
                {
                    this.__OnHidePanel(data.needHidePanelList);
                }
            };
            // 翻转界面
            if (panel.PanelShowType == UIShowType.ReverseSwitch && !this.m_panelStack.Contains(panel))
            {
                // ReverseSwitch panels are pushed once. When one is later hidden while on top, the
                // panel beneath it is shown again.
                this.m_panelStack.Push(panel);
            }

            // Applies any pending hide recorded for this same type.
            for (int i = 0; i < m_needToHideList.Count; i++)
            {
                var needToHideType = m_needToHideList[i];
                if (needToHideType == showPanelType)
                {
                    __OnHidePanel(needToHideType);
                    m_needToHideList.Remove(needToHideType);
                }
            }

            //当前正在显示的界面中，如果没有，则加进去；
            if (!m_currentShowPanelList.ContainsKey(showPanelType)) {
                // 添加到正在显示
                m_currentShowPanelList.Add(showPanelType, panel);
            }
            // Newly loaded panels get the next counter of their layer. For example, the first
            // Popup panel gets sibling index 0 and the second gets 1. Cached panels simply move to
            // last.
            if (isCache)
            {
                panel.SetAsLastSibling();
            }
            else
            {
                //设置层级
                panel.SetDepth(this.__AddUILayerCurrentDepth(panel.LayerType));
            }

            // Cleared before Show, so a hide issued from a show callback takes the cached path
            // instead of being recorded as pending.
            m_loadingList.Remove(showPanelType);

            // The showCallback built above runs inside Show. data.callback runs afterwards, once
            // the panels to hide have already been hidden.
            panel.Show(data, showCallback);
            if(data != null && data.callback != null)
            {
                data.callback();
            }
            //显示遮罩
            if (showPanelType != PanelType.PopupMaskPanel)
            {
                // For Popup-layer panels the mask is requested through the normal show path. Its
                // first request loads it asynchronously, and the mask's own show then sends it to
                // first sibling so it sits beneath the other panels under the same root.
                this.__ShowPopupMaskPanel(panel.LayerType);
            }
            else
            {
                panel.SetAsFirstSibling();
            }
            BroadcastCurTopUIPanel();
        }

        /// <summary>
        /// 隐藏一组界面
        /// </summary>
        /// <param name="type">需要隐藏一组UIPanel</param>
        private void __OnHidePanel(List<PanelType> hidePanelList)
        {
            // A null or empty list does nothing, so no broadcast is sent either.
            if (hidePanelList != null && hidePanelList.Count > 0)
            {
                for (int i = 0; i < hidePanelList.Count; i++)
                {
                    __OnHidePanel(hidePanelList[i]);
                }
            }
        }

        /// <summary>
        /// 隐藏一个界面
        /// </summary>
        /// <param name="type">需要隐藏的UIPanel</param>
        private void __OnHidePanel(PanelType type)
        {
            // Removed from the shown list first, so the broadcast at the end no longer considers
            // this panel.
            if (this.m_currentShowPanelList.ContainsKey(type))
            {
                this.m_currentShowPanelList.Remove(type);
            }

            if (this.m_panelList.ContainsKey(type))
            {
                UIBase panel = this.m_panelList[type];
                // 隐藏
                panel.Hide();

                // Only destroying panels release a layer counter. Panels that are merely hidden
                // stay cached and keep their slot.
                if (panel.HideNeedDestory)
                {
                    // 减少层级
                    this.__SubUILayerCurrentDepth(panel.LayerType);
                    panel.Destroy();
                    m_panelList.Remove(type);
                }

                // Hiding any Popup-layer panel other than the mask itself also hides the mask.
                if (type != PanelType.PopupMaskPanel && panel.LayerType == UILayerType.Popup)
                {
                    //关闭遮罩
                    this.__HidePopupMaskPanel(UILayerType.Popup);
                }

                // Back navigation happens only when the hidden panel is on top of the stack. A
                // ReverseSwitch panel hidden while another sits above it stays in the stack.
                if (this.m_panelStack.Count > 0 && this.m_panelStack.Peek() == panel)
                {
                    this.m_panelStack.Pop();
                    if (this.m_panelStack.Count > 0)
                    {
                        UIBase lastPanel = this.m_panelStack.Peek();
                        UIData data = null;
                        // The previous screen is shown again through UIBase.Show directly. It
                        // re-enters m_currentShowPanelList but gets no mask or sibling change.
                        lastPanel.Show(data, null);
                        // The stack holds panels without their type, so the key is recovered by
                        // searching the cache. A panel that is no longer cached is shown but not
                        // tracked.
                        foreach (var item in this.m_panelList)
                        {
                            if (item.Value == lastPanel)
                            {
                                this.m_currentShowPanelList[item.Key] = lastPanel;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // A type that is neither cached nor loading is ignored here, though the broadcast
                // still runs.
                if (m_loadingList.Contains(type))
                {
                    m_needToHideList.Add(type);
                    m_loadingList.Remove(type);
                }
            }

            // Runs on every call, even when nothing changed.
            this.BroadcastCurTopUIPanel();
        }

        /// <summary>
        /// 销毁一组界面
        /// </summary>
        /// <param name="destoryPanelList">需要销毁的界面</param>
        private void __DestoryUIPanelList(List<PanelType> destoryPanelList)
        {
            if (destoryPanelList != null && destoryPanelList.Count > 0)
            {
                for (int i = 0; i < destoryPanelList.Count; i++)
                {
                    this.__DestoryUIPanel(destoryPanelList[i]);
                }
            }
        }

        /// <summary>
        /// 销毁一个界面
        /// </summary>
        /// <param name="type">需要销毁的界面</param>
        private void __DestoryUIPanel(PanelType type)
        {
            // Types that are not cached, including ones still loading, are ignored, so an
            // in-flight load still completes and shows its panel.
            if (!this.m_panelList.ContainsKey(type))
            {
                return;
            }
            if (this.m_currentShowPanelList.ContainsKey(type))
            {
                this.m_currentShowPanelList.Remove(type);
                this.BroadcastCurTopUIPanel();
            }
            UIBase panel = this.m_panelList[type];
            if (this.m_panelStack.Contains(panel))
            {
                // A Stack has no Remove, so it is rebuilt. Copying enumerates from top to bottom;
                // after the removal, Reverse restores bottom-to-top order for the constructor. For
                // example, with A at the bottom and C on top, removing B gives [C,A], reversing
                // gives [A,C], and the new stack has C on top.
                List<UIBase> stackList = new List<UIBase>(this.m_panelStack);
                stackList.Remove(panel);
                stackList.Reverse();
                this.m_panelStack = new Stack<UIBase>(stackList);
            }
            // 减少层级
            this.__SubUILayerCurrentDepth(panel.LayerType);
            // 销毁
            panel.Hide();
            // Unlike a hide, this path neither hides the popup mask nor reshows a panel from the
            // stack.
            panel.Destroy();
            this.m_panelList.Remove(type);
        }
        #endregion

        #region 杂项
        /// <summary>
        /// 创建UIPanel
        /// </summary>
        /// <param name="type">界面类型</param>
        /// <returns>创建出来的UIPanel</returns>
        private UIBase __CreatPanel(PanelType type)
        {
            // Maps each PanelType to a new panel object. A few cases use a class name that differs
            // from the enum name, such as CreateRolePanel mapping to CreateRolePanelNew.
            UIBase panel = null;
            switch (type)
            {
                case PanelType.LoadingPanel:
                    panel = new LoadingPanel();
                    break;
                case PanelType.DialogPanel:
                    panel = new DialogPanel();
                    break;
                case PanelType.NoticePanel:
                    panel = new NoticePanel();
                    break;
                case PanelType.PopupMaskPanel:
                    panel = new PopupMaskPanel();
                    break;
                case PanelType.UpdatePanel:
                    panel = new UpdatePanel();
                    break;
                case PanelType.LoginPanel:
                    panel = new LoginPanel();
                    break;
                case PanelType.WelcomePanel:
                    panel = new WelcomePanel();
                    break;
                case PanelType.RegisterAccountPanel:
                    panel = new RegisterAccountPanel();
                    break;
                case PanelType.ParentCheckPanel:
                    panel = new ParentCheckPanel();
                    break;
                case PanelType.ParentCenterPanel:
                    panel = new ParentCenterPanel();
                    break;
                case PanelType.AntiAddictionPanel:
                    panel = new AntiAddictionPanel();
                    break;
                case PanelType.MainPanel:
                    panel = new MainPanel();
                    break;
                case PanelType.MainMenuPanel:
                    panel = new MainMenuPanel();
                    break;
                case PanelType.MainRoleInfoPanel:
                    panel = new MainRoleInfoPanel();
                    break;
                case PanelType.ItemTipPanel:
                    panel = new ItemTipPanel();
                    break;
                case PanelType.OceanPanel:
                    panel = new OceanPanel();
                    break;
                case PanelType.CreateRolePanel:
                    panel = new CreateRolePanelNew();
                    break;
                case PanelType.TipsPanel:
                    panel = new TipsPanel();
                    break;
                case PanelType.HandbookPuzzlePanel:
                    panel = new HandbookPuzzlePanel();
                    break;
                case PanelType.HandbookFoodPanel:
                    panel = new HandbookFoodPanel();
                    break;
                case PanelType.HandbookFood4PlantPanel:
                    panel = new HandbookFood4PlantPanel();
                    break;
                case PanelType.HandBookEatPanel:
                    panel = new HandbookEatPanel();
                    break;
                case PanelType.HandbookEat4PlantPanel:
                    panel = new HandbookEat4PlantPanel();
                    break;
                case PanelType.OceanLearnPanel:
                    panel = new OceanLearnPanel();
                    break;
                case PanelType.OceanTransitionPanel:
                    panel = new OceanTransitionPanel();
                    break;
                case PanelType.JoinMatchPanel:
                    panel = new JoinMatchPanel();
                    break;
                case PanelType.QuestionMatchPanel:
                    panel = new QuestionMatchPanel();
                    break;
                case PanelType.ClothesPanel:
                    panel = new ClothesPanel();
                    break;
                case PanelType.GMPanel:
                    panel = new GMPanel();
                    break;
                case PanelType.FoodPracticePanel:
                    panel = new FoodPracticePanel();
                    break;
                case PanelType.MapPanel:
                    panel = new MapPanel();
                    break;
                case PanelType.BalloonPanel:
                    panel = new BalloonPanel();
                    break;
                case PanelType.RewardPanel:
                    panel = new RewardPanel();
                    break;
                case PanelType.PracticeMainPanel:
                    panel = new PracticeMainPanel();
                    break;
                case PanelType.PracticeVideoPanel:
                    panel = new PracticeVideoPanel();
                    break;
                case PanelType.RacePanel:
                    panel = new RacePanel();
                    break;
                case PanelType.JoinRacePanel:
                    panel = new JoinRacePanel();
                    break;
                case PanelType.AppearancePracticePanel:
                    panel = new AppearancePracticePanel();
                    break;
                case PanelType.PracticeInterludePanel:
                    panel = new PracticeInterludePanel();
                    break;
                case PanelType.PracticeTitleAppearPanel:
                    panel = new PracticeTitleAppearPanel();
                    break;
                case PanelType.PracticeResultPanel:
                    panel = new PracticeResultPanel();
                    break;
                case PanelType.PurchasePanel:
                    panel = new PurchasePanel();
                    break;
                case PanelType.DownLoadPanel:
                    panel = new DownLoadPanel();
                    break;
                case PanelType.ReconnectionPanel:
                    panel = new ReconnectionPanel();
                    break;
                case PanelType.CheckAgainPanel:
                    panel = new CheckAgainPanel();
                    break;
                case PanelType.GarbageCollectPanel:
                    panel = new GarbageCollectPanel();
                    break;
                case PanelType.TrailNoticePanel:
                    panel = new TrailNoticePanel();
                    break;
                case PanelType.LogoutPanel:
                    panel = new LogoutPanel();
                    break;
                case PanelType.PrivacyPolicyPanel:
                    panel = new PrivacyPolicyPanel();
                    break;
                case PanelType.ChatPanel:
                    panel = new ChatPanel();
                    break;
                case PanelType.KnowledgeMainPanel:
                    panel = new KnowledgeMainPanel();
                    break;
                case PanelType.KnowledgeLoadPanel:
                    panel = new KnowledgeLoadPanel();
                    break;
                case PanelType.GiftPanel:
                    panel = new GiftPanel();
                    break;
                case PanelType.DeepSeaBossPanel:
                    panel = new DeepSeaBossPanel();
                    break;
                case PanelType.KnowledgeSystemPanel:
                    panel = new KnowledgeSystemPanel();
                    break;
                case PanelType.NoticeServerDownPanel:
                    panel = new NoticeServerDownPanel();
                    break;
                case PanelType.ActivityPanel:
                    panel = new ActivityPanel();
                    break;
                case PanelType.QRCodeNoticePanel:
                    panel = new QRCodeNoticePanel();
                    break;
                case PanelType.OceanLandBattlePanel:
                    panel = new OceanLandBattlePanel();
                    break;
                case PanelType.OceanLandSettlementPanel:
                    panel = new OceanLandSettlementPanel();
                    break;
                case PanelType.TopicMainPanel:
                    panel = new TopicMainPanel();
                    break;
                case PanelType.QuestionPartPanel:
                    panel = new QuestionPartPanel();
                    break;
                case PanelType.PairGamePanel:
                    panel = new PairGamePanel();
                    break;
                case PanelType.ConnectStarPanel:
                    panel = new ConnectStarPanel();
                    break;
                case PanelType.PuzzlePanel:
                    panel = new PuzzlePanel();
                    break;
                case PanelType.TopicInterludePanel:
                    panel = new TopicInterludePanel();
                    break;
                case PanelType.LockedFunTipPanel:
                    panel = new LockedFunTipPanel();
                    break;
                case PanelType.OperationDescPanel:
                    panel = new OperationDescPanel();
                    break;
                case PanelType.PopupPanel:
                    panel = new PopupPanel();
                    break;
                case PanelType.WhacAMolePanel:// 打地鼠
                    panel = new WhacAMolePanel();
                    break;
                case PanelType.ClassPanel://班级名称输入
                    panel = new ClassPanel();
                    break;
                case PanelType.OceanAnimalsPanel:// 认识海底动物
                    panel = new OceanAnimalsPanel();
                    break;
                case PanelType.MainPagePanel:// 主界面
                    panel = new MainPagePanel();
                    break;                    
                case PanelType.ReadingPanel:// 做阅读题页面
                    panel = new ReadingPanel();
                    break;
                case PanelType.KickUserPanel:// 踢人界面
                    panel = new KickUserPanel();
                    break;
                case PanelType.EncyclopePanel:// 百科界面
                    panel = new EncyclopePanel();
                    break;
                case PanelType.ShopPanel:// 商城
                    panel = new ShopPanel();
                    break;
                case PanelType.PlaneGamePanel:
                    panel = new PlaneGamePanel();
                    break;
                case PanelType.SceneCoursesPanel:
                    panel = new SceneCoursesPanel();
                    break;
                case PanelType.UnlockWordPanel: // 解锁单词
                    panel = new UnlockWordPanel();
                    break;
                case PanelType.MoreAppPanel:
                    panel = new MoreAppPanel();
                    break;
            }

            // An unmapped type is logged and null is returned.
            if (panel == null)
            {
                LoggerHelper.Error("未定义panel,创建Panel失败：" + type, true);
            }
            return panel;
        }

        // 清理所有界面
        private void __ClearPanels()
        {
            // Destroys every cached panel and resets all bookkeeping without broadcasting, so
            // CurTopPanel keeps its old value. A load still in flight finds its type missing from
            // the loading list when it completes, so the panel is cached and then hidden.
            foreach (var item in this.m_panelList)
            {
                UIBase panel = item.Value;
                panel.Destroy();
            }
            this.m_panelList.Clear();
            this.m_currentShowPanelList.Clear();
            this.m_panelStack.Clear();
            this.m_needToHideList.Clear();
            this.m_loadingList.Clear();
            this.m_uiLayerCurrentDepth.Clear();
        }

        /// <summary>
        /// 显示遮罩界面
        /// </summary>
        /// <param name="layer">界面层级</param>
        private void __ShowPopupMaskPanel(UILayerType layer)
        {
            // Only the Popup layer uses a mask. It goes through __OnShowPanel, so the first
            // request loads it and later requests reuse the cached mask.
            if (layer == UILayerType.Popup)
            {
                UIData data = null;
                this.__OnShowPanel(PanelType.PopupMaskPanel, data);
            }
        }

        /// <summary>
        /// 隐藏遮罩界面
        /// </summary>
        /// <param name="layer">界面层级</param>
        private void __HidePopupMaskPanel(UILayerType layer)
        {
            if (layer == UILayerType.Popup)
            {
                this.__OnHidePanel(PanelType.PopupMaskPanel);
            }
        }

        /// <summary>
        /// 根据界面类型获取父节点
        /// </summary>
        /// <param name="type">界面类型</param>
        /// <returns>界面根节点</returns>
        private Transform __GetParentRoot(UILayerType type)
        {
            // Unknown layers fall back to the normal root. No case maps to m_waitingRoot, which is
            // reachable only through WaitingRoot.
            Transform rootTransform = null;
            switch (type)
            {
                case UILayerType.Normal:
                    rootTransform = this.m_normalRoot;
                    break;
                case UILayerType.Top:
                    rootTransform = this.m_topRoot;
                    break;
                case UILayerType.Popup:
                    rootTransform = this.m_popupRoot;
                    break;
                case UILayerType.Guide:
                    rootTransform = this.m_guideRoot;
                    break;
                case UILayerType.Loading:
                    rootTransform = this.m_loadingRoot;
                    break;
                default:
                    rootTransform = this.m_normalRoot;
                    break;
            }
            return rootTransform;
        }
        #endregion
        #region tv功能

        /// <summary>
        /// 获取UILayer当前层级
        /// </summary>
        /// <param name="layerType">UILayer</param>
        /// <returns>当前层级</returns>
        private int __GetUILayerTopDepth(UILayerType layerType)
        {
            int layerTopDepth = 0;
            this.m_uiLayerCurrentDepth.TryGetValue(layerType, out layerTopDepth);
            return layerTopDepth;
        }

        /// <summary>
        /// UILayer添加层级
        /// </summary>
        /// <param name="layerType">UILayer</param>
        private int __AddUILayerCurrentDepth(UILayerType layerType)
        {
            // The first call for a layer stores and returns 0, and each later call increments the
            // counter. Three panels loaded into one layer therefore get indices 0, 1 and 2.
            int layerTopDepth = 0;
            if (this.m_uiLayerCurrentDepth.TryGetValue(layerType, out layerTopDepth))
            {
                layerTopDepth++;
                this.m_uiLayerCurrentDepth[layerType] = layerTopDepth;
            }
            else
            {
                this.m_uiLayerCurrentDepth.Add(layerType, layerTopDepth);
            }
            return layerTopDepth;
        }

        /// <summary>
        /// UILayer减少层级
        /// </summary>
        /// <param name="layerType">UILayer</param>
        private void __SubUILayerCurrentDepth(UILayerType layerType)
        {
            // The Clamp only sets a lower bound of -1. When the counter drops below zero the entry
            // is removed, so the next add restarts at 0. For example, counter 0 becomes -1 and is
            // removed. A missing layer is left unchanged.
            int layerTopDepth = 0;
            if (this.m_uiLayerCurrentDepth.TryGetValue(layerType, out layerTopDepth))
            {
                layerTopDepth--;
                layerTopDepth = Mathf.Clamp(layerTopDepth, -1, layerTopDepth);
                if (layerTopDepth < 0)
                {
                    this.m_uiLayerCurrentDepth.Remove(layerType);
                }
                else
                {
                    this.m_uiLayerCurrentDepth[layerType] = layerTopDepth;
                }
            }
        }

        /// <summary>
        /// 根据给定的ab名字强制释放ab引用的资源(用于tv C2S)
        /// </summary>
        /// <param name="assetBundleName"></param>
        public void UnloadAssetByAssetBundleNameForTV(string assetBundleName)
        {
            // Main serves as the coroutine host. If its instance is null, nothing is scheduled and
            // the bundle is not unloaded.
            var m = TSingletonM<Main>.GetInstance();
            if (m != null)
            {
                m.StartCoroutine(_DelayUnloadAsset(assetBundleName));
            }
        }

        System.Collections.IEnumerator _DelayUnloadAsset(string assetBundleName)
        {
            // The one-second wait lets Unity's deferred Object.Destroy of the panel finish before
            // its bundle is unloaded.
            yield return new WaitForSeconds(1f);
            var rm = TSingleton<ResourceManagerNew>.GetInstance();
            rm.UnloadAssetByAssetBundleName(assetBundleName, true);

            Debug.LogWarning("****** _DelayUnloadAsset " + assetBundleName);
        }

        /// <summary>
        /// Picks the shown panel with the greatest LayerType value. Ties go to the greater sibling
        /// index, and since the test is &gt;=, a later entry also wins on equal depth. Panels of
        /// one layer share a root, so their indices are comparable. The early return keeps the
        /// previous value when the result is zero or below.
        /// </summary>
        private void _UpdateTvNeedTopPanel()
        {
            //计算panel
            PanelType lastShowPanelType = PanelType.None;
            UIBase lastShowPanel = null;
            foreach (var item in m_currentShowPanelList)
            {
                UIBase currShowPanel = item.Value;
                if (lastShowPanel == null || (int)currShowPanel.LayerType > (int)lastShowPanel.LayerType)
                {
                    lastShowPanelType = item.Key;
                    lastShowPanel = currShowPanel;
                }
                else if (currShowPanel.LayerType == lastShowPanel.LayerType && currShowPanel.GetDepth() >= lastShowPanel.GetDepth())
                {
                    // 层级相同时，则显示最上方界面
                    lastShowPanelType = item.Key;
                    lastShowPanel = currShowPanel;
                }
            }

            if (lastShowPanelType <= 0)
                return;

            m_tvNeedTopPanel = lastShowPanelType;
        }

        /// <summary>
        /// 当前界面发生变化
        /// </summary>
        private void BroadcastCurTopUIPanel()
        {
            //计算panel 
            PanelType lastShowPanelType = PanelType.None;
            UIBase lastShowPanel = null;
            foreach (var item in m_currentShowPanelList)
            {
                UIBase currShowPanel = item.Value;
                // Panels whose layer value exceeds 200 are skipped, so a layer value above 200 can
                // never become the broadcast top panel. TvNeedTopPanel still considers such
                // panels.
                if ((int)currShowPanel.LayerType > 200) //大于弹框类型层级的界面不放入列表
                {
                    continue;
                }
                
                if (lastShowPanel == null || currShowPanel.LayerType > lastShowPanel.LayerType)
                {
                    lastShowPanelType = item.Key;
                    lastShowPanel = currShowPanel;
                }
                else if (currShowPanel.LayerType == lastShowPanel.LayerType)
                {
                    if (currShowPanel.GetDepth() >= lastShowPanel.GetDepth())
                    {
                        // 层级相同时，则显示最上方界面
                        lastShowPanelType = item.Key;
                        lastShowPanel = currShowPanel;
                    }
                }
            }

            // The TV target is recomputed on every broadcast attempt, even when the early return
            // below skips the event.
            _UpdateTvNeedTopPanel();
            
            if (lastShowPanelType <= 0)
                return;

            m_curTopPanel = lastShowPanelType;
            // Fires whenever a qualifying panel exists, even if the top panel is unchanged.
            EventDispatcher.TriggerEvent(UIEventsType.BroadcastCurTopUIPanel, m_curTopPanel);
        }
        #endregion
    }
}
