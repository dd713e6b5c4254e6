/*
 * Task screen panel. On Show it takes the task id from the practice proxy or from the UIData
 * payload, and refreshes the one PracticeTaskItem that Init attached. It then raises the
 * player-reading event and starts the current scene's background music. Hide raises the reading
 * event with false. The back button and remote key 4 return to the ocean panel, reopening the
 * knowledge panel when its static flag is set. Remote keys 23 and 66 show a locked-function tip.
 * Init must run before Show, because Show uses the objects it finds and the item it adds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.Video;
using Core;
using proxy;
using UI;
using Random = UnityEngine.Random;
using UnityEngine.EventSystems;

/// <summary>
/// 看图识字界面
/// </summary>
public class PracticeMainPanel : UIBase
{
    public GameObject m_backBtn;
    public GameObject m_scrollView;
    public GameObject m_ViewContent;
    public GameObject m_practceMode;

    PracticeTaskItem m_curPracticeTaskItem = null;

    private int m_curTaskID;
    private bool m_bShowAll;
    private Dictionary<int, PracticeTaskItem> m_practceDic = new Dictionary<int, PracticeTaskItem>();
    public const string PracticeTitleAppearPanelOver = "PracticeMainPanel.PracticeTitleAppearPanel";   //看图识字标题动效结束
    public const string PracticeTitleEffectlOver = "PracticeMainPanel.PracticeTitleEffectlOver";   //看图识字标题动效结束

    public PracticeMainPanel()
    {
        LayerType = UILayerType.Top;
        PanelShowType = UIShowType.Normal;

        AssetBundleName = "maps_tropic01_ui_practicemainpanel";
        AssetName = "PracticeMainPanel.prefab";
        HideNeedDestory = false;
    }

    public override void Init(GameObject go)
    {
        base.Init(go);

        m_backBtn = Transform.Find("BackBtn").gameObject;
        m_scrollView = Transform.Find("ScrollView").gameObject;
        m_ViewContent = Transform.Find("ScrollView/Viewport/Content").gameObject;
        m_practceMode = Transform.Find("ScrollView/Viewport/Content/Task").gameObject;
        // The Task object under the scroll content is the only task view; Show reuses this single
        // item for every id.
        m_curPracticeTaskItem = m_practceMode.AddComponent<PracticeTaskItem>();
        m_curPracticeTaskItem.Init();
        
        EventTriggerListener.Get(m_backBtn).onClick = OnClickBackBtn;
    }

    public override void Destroy()
    {
        base.Destroy();
    }

    public override void Show(UIData data, Action showCallback)
    {
        base.Show(data, showCallback);

        // The scale is assigned on every Show, so a scale from an earlier call never carries over.
        // Pads use 0.78 on each axis.
        if (Common.Utils.IsPadPlatform())
        {
            m_scrollView.transform.localScale = new Vector3(0.78f, 0.78f, 0.78f);
        }
        else
        {
            m_scrollView.transform.localScale = Vector3.one;
        }

        OceanWorldManager.GetInstance().ShowOceanCamera(false);

        // The proxy's current id is the default. A first payload element overrides it and must be
        // a boxed int, and an optional second element sets m_bShowAll. Any other types make the
        // unboxing casts throw. m_bShowAll keeps its previous value when no second element is
        // passed.
        m_curTaskID = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>().CurID;
        if (data != null && data.data != null && data.data.Length > 0)
        {
            m_curTaskID = (int)data.data[0];

            if (data.data.Length > 1)
            {
                m_bShowAll = (bool)data.data[1];
            }
        }
        
        // Turning the object off and on around OnShow makes it go through Unity's disable/enable
        // cycle after the new task data is set. OnShow starts its video coroutine on Main for the
        // same reason: this object is inactive at that moment.
        m_practceMode.SetActive(false);
        m_curPracticeTaskItem.OnShow(m_curTaskID);
        m_practceMode.SetActive(true);
        //刷新小孩状态

        EventDispatcher.TriggerEvent(OceanEventsType.PlayerReadTopic, true);

        // The music asset name and its bundle both come from the map row looked up by the current
        // scene enum cast to an int id.
        var music = Common.Utils.GetAssetName(ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById((int)TSingletonM<CustomScenesManager>.GetInstance().CurGameScene).BackGroudMusic, AssetSuffixEnum.ogg);
        EventDispatcher.TriggerEvent(SettingEvent.PlayMusic, music,
                ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById((int)TSingletonM<CustomScenesManager>.GetInstance().CurGameScene).BGMAbname);
        startTime = Time.realtimeSinceStartup;
    }

    private float startTime;
    public override void Hide()
    {
        base.Hide();
        EventDispatcher.TriggerEvent(OceanEventsType.PlayerReadTopic, false);
    }

    void OnClickBackBtn(PointerEventData data)
    {
        // Back path: restore fog, play the button sound, then show OceanPanel with this panel
        // listed in needHidePanelList.
        RenderSettings.fog = true;

        EventDispatcher.TriggerEvent(SettingEvent.PlayUISound, ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById((int)AudioFilesEnum.BTN_Qiuxian).AudioName + ".ogg"
           , ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById((int)AudioFilesEnum.BTN_Qiuxian).AbName);

        var uiData = new UIData();
        uiData.needHidePanelList.Add(PanelType.PracticeMainPanel);
        EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, PanelType.OceanPanel, uiData);

        // isShow is a static flag on KnowledgeSystemPanel; when it is set, that panel is requested
        // again after the ocean panel.
        if (KnowledgeSystemPanel.isShow)
        {
            EventDispatcher.TriggerEvent<PanelType, UIData>(UIEventsType.ShowUIPanel, PanelType.KnowledgeSystemPanel, new UIData());
        }
    }

    public override void AddNotify()
    {
        base.AddNotify();

        EventDispatcher.AddEventListener<int>(TvInputEventType.TvInputKeyUp, TvInputKeyUp);
        EventDispatcher.AddEventListener<bool>(Main.OnApplicationPauseMsg, OnAppGetPause);
    }

    public override void RemoveNotify()
    {
        base.RemoveNotify();

        EventDispatcher.RemoveEventListener<int>(TvInputEventType.TvInputKeyUp, TvInputKeyUp);
        EventDispatcher.RemoveEventListener<bool>(Main.OnApplicationPauseMsg, OnAppGetPause);
    }

    private void OnAppGetPause(bool pauseStatus)
    {
    }

    private void TvInputKeyUp(int keyCode)
    {
        // Keys are ignored unless the UI manager names this panel as the TV input target, so only
        // the targeted panel acts on a key.
        if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.PracticeMainPanel)
            return;

        if(keyCode == 23 || keyCode == 66)
        {
            EventDispatcher.TriggerEvent<PanelType,UIData>(UIEventsType.ShowUIPanel, PanelType.LockedFunTipPanel,new UIData());
        }
        else if (keyCode == 4)
        {
            // Passing a null event is fine because OnClickBackBtn never reads its argument.
            OnClickBackBtn(null);
        }
    }
}
