/*
 * Shows one pooled topic marker on the map and reacts to taps on it. A pool creates the object,
 * and OnCreate caches the child images and markers. Init then places it from the topic's table
 * row, refreshes the shop and finished markers through OnShow, and loads the icon and background
 * sprites asynchronously. Start registers a click handler, plus down, up and drag handlers that
 * hand each event to the next object under the pointer, so the map behind can still be dragged. A
 * click either opens the ocean panel in the current scene or asks the game proxy to load the
 * topic's scene.
 */
using UnityEngine;
using Core;
using UI;
using proxy;
using ExcelParser;
using ResourceLoader;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class MapPracticeItem : NameRes
{
    private TopicBean m_beanData;
    private GameObject m_lockObj;
    private GameObject m_shopObj;
    private GameObject m_learnEndObj;
    private Image m_bgImage;
    private Image m_icon;
    private Animator m_animator;

    private bool m_bLock = false;
    private Color m_lockColor = new Color(210 / 255.0F, 210 / 255.0F, 210 / 255.0F, 1);
    private Color m_unLockColor = new Color(1, 1, 1, 1);

    // 选中框
    private Transform m_tvSelect;

    // Use this for initialization
    void Start()
    {
        // 绑定
        EventTriggerListener.Get(gameObject).onClick = OnClickSelfBtn;

        // 穿透接收
        EventTriggerListener.Get(gameObject).onDown = MoveMapDwon;
        // Down, up and drag are passed on through PassEvent rather than consumed, so a drag that
        // starts on the marker still reaches what lies beneath it.
        EventTriggerListener.Get(gameObject).onUp = MoveMapUp;
        EventTriggerListener.Get(gameObject).onDrag = MoveMaponDrag;
    }

    void OnDestroy()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public override void OnCreate()
    {
        base.OnCreate();

        m_animator = transform.Find("breathe").GetComponent<Animator>();
        m_bgImage = transform.Find("breathe").GetComponent<Image>();
        m_icon = transform.Find("breathe/Icon").GetComponent<Image>();
        m_lockObj = transform.Find("breathe/Lock").gameObject;
        m_shopObj = transform.Find("breathe/Shop").gameObject;
        m_learnEndObj = transform.Find("breathe/LearnEnd").gameObject;

        m_tvSelect = transform.Find("Select");
    }

    public void Init(TopicBean data)
    {
        m_beanData = data;

        // 设置对应的位置
        Vector3 vPos = new Vector3();
        vPos.x = m_beanData.UIPositionX;
        vPos.y = m_beanData.UIPositionY;
        transform.localPosition = vPos;

        // 设置对应的缩放
        transform.localScale = new Vector3(0.8f, 0.8f, 1);

        // 显示要放后面
        gameObject.SetActive(true);
        // The selection frame always starts hidden here; in this class only TvShowOrHideSelect
        // turns it back on.
        m_tvSelect.gameObject.SetActive(false);

        // 是否解锁
        OnShow();

        // 初始化icon
        InitIcon();

        // 初始化bg
        InitBg();
    }

    public void TvShowOrHideSelect(bool bAct)
    {
        m_tvSelect.gameObject.SetActive(bAct);
    }

    public void UnInit()
    {
    }

    /// <summary>
    /// Refreshes only the two markers from the proxies and leaves position and sprites alone, so
    /// calling it again costs no asset loads.
    /// </summary>
    public void OnShow()
    {
        PurchaseProxy proxy = ProxyManager.GetInstance().GetProxyByType<PurchaseProxy>();
        bool bUnlock = proxy.IsUnlockTopic(m_beanData.ID);
        m_shopObj.SetActive(bUnlock == false);
        m_bLock = bUnlock == false;

        PracticeItemState itemState = ProxyManager.GetInstance().GetProxyByType<PracticeMainProxy>().GetPracticeItemState(m_beanData.ID);
        m_learnEndObj.SetActive(itemState == PracticeItemState.LearnEnd);
    }

    public override void OnRecycle()
    {
        base.OnRecycle();
    }

    /// <summary>
    /// Handles a tap in one of three ways: in console game mode it only asks the login proxy to
    /// reconnect; if the topic's map is the scene already loaded, it shows the ocean panel over the
    /// map; otherwise it removes any ocean panel and requests the topic's scene together with the
    /// topic ID.
    /// </summary>
    public void OnClickSelfBtn(PointerEventData data)
    {
        // 如果当前显示不可点击
        if (gameObject.activeSelf == false)
            return;

        // 判断当前的关卡
        if (m_beanData == null)
            return;

        // Runs before the mode and scene checks, so the map guide step is closed whichever branch
        // follows.
        OnHandleGuideEventOver();

        // 获取地图信息情况
        GameSceneType nowMapType = (GameSceneType)m_beanData.Map;
        if (AppConst.ConsoleGameMode)
        {
            ProxyManager.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork(); 
            return;
        }

        // Example: a topic whose Map value equals the loaded scene's type opens the ocean panel
        // and hides the map panel; any other value requests that scene with m_beanData.ID.
        if (nowMapType == CustomScenesManager.GetInstance().CurGameScene)
        {
            RenderSettings.fog = true;

            // 打开对应的关卡
            UIData _UIData = new UIData();
            _UIData.needHidePanelList.Add(PanelType.MapPanel);
            EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.OceanPanel, _UIData);
        }
        else
        { 
            //请求创建关卡
            EventDispatcher.TriggerEvent("DestoryUIPanel", PanelType.OceanPanel);

            ProxyManager.GetInstance().GetProxyByType<GameProxy>().OnRequestLoginGameScene((int)nowMapType, m_beanData.ID);
        }
    }

    private void MoveMapDwon(PointerEventData data)
    {
        PassEvent(data, ExecuteEvents.pointerDownHandler);
    }

    private void MoveMapUp(PointerEventData data)
    {
        PassEvent(data, ExecuteEvents.pointerUpHandler);
    }

    private void MoveMaponDrag(PointerEventData data)
    {
        PassEvent(data, ExecuteEvents.dragHandler);
    }

    /// <summary>
    /// 将事件继续向下传递
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="data"></param>
    /// <param name="function"></param>
    public void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function) where T : IEventSystemHandler
    {
        List<RaycastResult> results = new List<RaycastResult>();

        EventSystem.current.RaycastAll(data, results);
        RaycastResult currentGraphic = data.pointerCurrentRaycast;//最后点击的图形

        // first is whatever the event system currently reports as hit; it is skipped so the event
        // goes to something other than it.
        GameObject first = currentGraphic.gameObject;
        for (int i = 0; i < results.Count; i++)
        {
            //第一个响应的物体是自己 就略过
            if (first != results[i].gameObject)
            {
                //除了第一个物体以外的物体响应 第一次响应的物体跳过
                ExecuteEvents.Execute(results[i].gameObject, data, function);
                // Only the first hit that differs from first gets the event, and then the loop
                // stops; an empty list, or one holding only that object, sends nothing.
                // ExecuteEvents.Execute does not bubble to parents, so if that object lacks the
                // handler the event is dropped. Example: hits [Icon, map background] with Icon as
                // first → only the map background gets it.
                break;
            }
        }
    }

    public void InitBg()
    {
        // The background always comes from one fixed bundle name, and the asset name is built from
        // the row's UIBgIcon with the png suffix; only the icon's bundle varies per row.
        string assetName = Common.Utils.GetAssetName(m_beanData.UIBgIcon, AssetSuffixEnum.png);
        ResourceManagerNew.GetInstance().LoadAssetAsync<Sprite>(assetName, "maps_tropic01_icon_map", delegate (Sprite prefab)
        {
            if (prefab == null)
            {
                Debug.LogError("MapPracticeItem.InitIcon.prefab == null");
                return;
            }

            m_bgImage.sprite = prefab;  
        });
    }

    public void InitIcon()
    {
        string assetName = Common.Utils.GetAssetName(m_beanData.Icon, AssetSuffixEnum.png);
        string abName = m_beanData.IconAbname;
        ResourceManagerNew.GetInstance().LoadAssetAsync<Sprite>(assetName, abName, delegate (Sprite prefab)
        {
            if (prefab == null)
            {
                Debug.LogError("MapPracticeItem.InitIcon.prefab == null");
                return;
            }

            m_icon.sprite = prefab;
            // SetNativeSize sizes the image to the sprite's pixels, and then UIScale scales it
            // uniformly. Example: a 200×100 sprite with UIScale 0.5 shows as 100×50 inside the
            // marker, which is itself at 0.8, so it appears as 80×40 in the parent's units.
            m_icon.SetNativeSize();

            float fScale = m_beanData.UIScale;
            m_icon.transform.localScale = new Vector3(fScale, fScale, fScale);
        });
    }

    // 处理新手引導未結束前 玩家点击了导航地图
    // 設置新手引导的状态
    private void OnHandleGuideEventOver()
    {
        // 只有清理的关卡才加上这个判断
        if (m_beanData.ID != 103)
            return;

        // 获取代理
        GuideContentProxy proxy = ProxyManager.GetInstance().GetProxyByType<GuideContentProxy>();
        // 如果所有的新手引導已經完成
        if (proxy.IsFinishGuide())
            return;

        // 如果正在播放新手引導
        if (proxy.IsSaveFinishGuideFlow(GuideEventType.GUIDE_MAP_VOICEGUIDE))
        {
            Core.EventDispatcher.TriggerEvent<GuideEventType>("GuideContentProxy.MsgFinishGuideStep", GuideEventType.GUIDE_MAP_VOICEGUIDE);
        }
    }
}
