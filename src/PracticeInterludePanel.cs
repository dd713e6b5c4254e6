/*
 * Plays a timed interlude between screens. PlayInterlude stores a callback and a title flag in
 * static fields, then asks the UI system to show this panel. Show waits 700 timer units and runs
 * the callback. It then waits another 1000 units and plays the title appearance if the flag was
 * set. Finally it announces that the interlude is over and asks for the panel to be hidden.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Core;
using proxy;
using UI;
using Random = UnityEngine.Random;

/// <summary>
/// 课程过场
/// </summary>
public class PracticeInterludePanel : UIBase
{
    /// <summary>
    /// These are static because the static PlayInterlude sets them before the instance's Show reads
    /// them. A second PlayInterlude call before the first timer fires replaces the pending callback
    /// and flag.
    /// </summary>
    private static System.Action m_callBack = null;
    private static bool m_isPlay;

    public PracticeInterludePanel()
    {
        LayerType = UILayerType.Loading;
        PanelShowType = UIShowType.Normal;

        AssetBundleName = "maps_tropic01_ui_practiceinterludepanel";
        AssetName = "PracticeInterludePanel.prefab";
        HideNeedDestory = false;
    }
    public override void Init(GameObject go)
    {
        base.Init(go);
    }

    public override void Show(UIData data, Action showCallback)
    {
        base.Show(data, showCallback);

        TimerHeap.AddTimer(700, 0, () =>
       {
           if (m_callBack != null)
               m_callBack();

           // This nested timer is added only after the callback has run, so its 1000 delay counts
           // from that point and not from Show.
           TimerHeap.AddTimer(1000, 0, () =>
           {
               var curState = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>().GetCurPracticeState();
               if (m_isPlay)
               {
                   PracticeTitleAppearPanel.PlayTitleAppear();
                   // Clearing the flag after use means a later Show reached without PlayInterlude
                   // won't replay the title.
                   m_isPlay = false;
               }
               EventDispatcher.TriggerEvent(PracticeMainEventType.MsgPracticeInterludeOver);
               EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.PracticeInterludePanel);
           }); 
       });
    }

    public static void PlayInterlude(Action action = null, bool isPlay = false)
    {
        m_callBack = action;
        m_isPlay = isPlay;
        EventDispatcher.TriggerEvent<PanelType, UIData>(UIEventsType.ShowUIPanel, PanelType.PracticeInterludePanel, new UIData());
    }
}
