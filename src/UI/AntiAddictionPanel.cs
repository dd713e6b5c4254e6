/*
 * Shows a rest-period countdown screen. On Show it derives the remaining rest from the proxy's
 * begin time and the configured length, then OnUpdate counts it down and redraws an HH:MM:SS label
 * at most once per second. Pausing the app stops the countdown and pauses the proxy's timer.
 * Resuming sets a flag so the next update recomputes the remainder from the clock and hands it to
 * the proxy. Both buttons, whether clicked or pressed by TV key, open the parent check panel with
 * different check results.
 */
namespace UI {
  using UnityEngine;
  using UnityEngine.UI;
  using UnityEngine.EventSystems;
  using Core;
  using ExcelParser;
  using proxy;
  using System;
  using System.Collections.Generic;

  public class AntiAddictionPanel : UIBase {
    public enum AntiAddictionPanelEvent {
      Setting,
      Close
    }

    private GameObject m_parentCenterObj;
    private GameObject m_approveObj;
    private GameObject m_zeffect;
    private Text m_timeText;
    /// <summary>
    /// Gates OnUpdate's countdown; cleared while the app is paused and set again on resume.
    /// </summary>
    private bool m_bBegin;
    private float m_remainTime;
    /// <summary>
    /// Starts at 1 so the first update after Show draws the label at once rather than a second
    /// later.
    /// </summary>
    private float m_timeLag = 1;
    /// <summary>
    /// Set on resume and consumed by the next OnUpdate, which resyncs the remainder from the clock.
    /// </summary>
    private bool m_bAppGetFocus;
    //---tv

    private List<GameObject> m_tvButtonSelectList = new List<GameObject>();
    /// <summary>
    /// Index into m_tvButtonSelectList, which Init fills with CloseSelf's highlight at 0 and
    /// ParentCenter's at 1; confirm keys act on the button it points to.
    /// </summary>
    private int m_iSelectUIidx = 0;
    //---tv
    public AntiAddictionPanel() {
      this.LayerType = UILayerType.Guide;
      this.PanelShowType = UIShowType.Normal;
      this.AssetBundleName = "maps_tropic01_ui_antiaddictionpanel";
      this.AssetName = "AntiAddictionPanel.prefab";
      this.HideNeedDestory = true;
    }

    public override void Init(GameObject go) {
      base.Init(go);
      this.m_parentCenterObj = this.Transform.Find("ParentCenter").gameObject;
      this.m_approveObj = this.Transform.Find("CloseSelf").gameObject;
      this.m_timeText = this.Transform.Find("TimeText").gameObject.GetComponent<Text>();
      this.m_zeffect = this.Transform.Find("xiuxi/zzz").gameObject;
      EventTriggerListener.Get(this.m_parentCenterObj).onClick = this.OnClickParentCenter;
      EventTriggerListener.Get(this.m_approveObj).onClick = this.OnClickApprove;
      //---tv

      m_tvButtonSelectList.Add(this.Transform.Find("CloseSelf/Select").gameObject);
      m_tvButtonSelectList.Add(this.Transform.Find("ParentCenter/Select").gameObject);
      //---tv
    }

    public override void Destroy() {
      base.Destroy();
    }

    public override void AddNotify() {
      base.AddNotify();
     EventDispatcher.AddEventListener<bool>(Main.OnApplicationPauseMsg, this.OnAppGetPause);
      EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
    }

    public override void RemoveNotify() {
      base.RemoveNotify();
     EventDispatcher.RemoveEventListener<bool>(Main.OnApplicationPauseMsg, this.OnAppGetPause);
      EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
    }


    //---tv
    private void _SetButtonSelect(int idx)
    {
        // Shows only the highlight at idx and hides the rest; an idx outside the list hides them
        // all.
        for (int i = 0; i < m_tvButtonSelectList.Count; i++)
        {
            if (i == idx)
            {
                m_tvButtonSelectList[i].SetActive(true);
            }
            else
            {
                m_tvButtonSelectList[i].SetActive(false);
            }
        }
    }
    private void TvInputKeyUp(int keyCode)
    {
        // Keys are ignored unless the UI manager reports this panel as the one TV input should
        // reach.
        if (Core.TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.AntiAddictionPanel)
        {
            return;
        }
        // Codes 23 and 66 press the selected button and 4 approves directly; 19 selects index 1
        // and 20 selects index 0. For example, 19 followed by 23 opens the check with the Setting
        // result.
        if (keyCode == 23 || keyCode == 66)
        {
            if (m_iSelectUIidx == 0)
            {
                OnClickApprove(null);
            }
            else
            {
                OnClickParentCenter(null);
            }
        }
        else if (keyCode == 4)
        {
            OnClickApprove(null);
        }
        else if (keyCode == 19)
        {
            m_iSelectUIidx = 1;
            _SetButtonSelect(1);

        }
        else if (keyCode == 20)
        {
            m_iSelectUIidx = 0;
            _SetButtonSelect(0);
        }
    }
    //---tv

    public override void Show(UIData data, Action showCallback) {
      base.Show(data, showCallback);
      ParentCenterProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<ParentCenterProxy>();
      // The countdown shows what remains of the rest that began at m_beginRestTime, so a rest
      // resumed after a restart keeps counting where it was.
      float passedTime = proxy.GetCurrentUnixTime() - proxy.m_beginRestTime;
      // Example: a configured length of 1800 with 300 already passed leaves 1500, drawn as
      // 00:25:00.
      this.m_remainTime = ExcelParser.DataMgrBase < ParentCenterMgr >.instance.GetDataById(proxy.m_restTimeResID).Times - passedTime;
      this.m_zeffect.SetActive(true);
      this.m_bBegin = true;
      EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound",LocalizationConfig.GetInstance().GetVoiceNameWithLanguage(299000), LocalizationConfig.GetInstance().GetVoiceAssetBundelWithLanguage(299000));
      
      EventDispatcher.TriggerEvent<AntiPanelState>(AntiAddictionEventType.StateForAntiAddiction, AntiPanelState.Open);

      //---tv-----------
      m_iSelectUIidx = 0;
      // Each showing starts with the approve button highlighted.
      _SetButtonSelect(0);
      //---tv-----------
    }

    public override void OnUpdate(float deltaTime) {
      base.OnUpdate(deltaTime);
      if(this.m_bBegin == false) {
        Debug.LogError("return");
        return;
      }
      this.m_remainTime -= deltaTime;
      // Whole seconds, rounded down; for example, 3725.4 becomes 3725, drawn below as 01:02:05.
      int totalSecond = (int)Math.Floor(this.m_remainTime);
      this.m_timeLag += deltaTime;
      // Redraws at most once per second, and stops redrawing once the remainder reaches zero,
      // leaving the last drawn value on screen.
      if(this.m_timeLag >= 1 && m_remainTime > 0) {
        this.m_timeLag = 0;
        // 3725 splits into 1 hour, then 125 seconds giving 2 minutes, then 5 seconds; each part is
        // padded to two digits.
        int hour = totalSecond / 3600;
        string hourStr = (hour < 10) ? "0" + hour : hour.ToString();
        float leftS1 = (totalSecond - hour * 3600);
        int minus = (int)leftS1 / 60;
        string minusStr = (minus < 10) ? "0" + minus : minus.ToString();
        int second = totalSecond - (hour * 3600) - (minus * 60);
        string secondStr = (second < 10) ? "0" + second : second.ToString();
        this.m_timeText.text = string.Format("{0}:{1}:{2}",hourStr,minusStr,secondStr);
      }
      // Recomputes from the clock so time spent paused still counts against the rest, then passes
      // the new remainder to the proxy's timer.
      if(this.m_bAppGetFocus) {
        this.m_bAppGetFocus = false;
        ParentCenterProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<ParentCenterProxy>();
        if(proxy == null) {
          return;
        }
        float passedTime = proxy.GetCurrentUnixTime() - proxy.m_beginRestTime;
        this.m_remainTime = ExcelParser.DataMgrBase < ParentCenterMgr >.instance.GetDataById(proxy.m_restTimeResID).Times - passedTime;
        proxy.ContinueRestTimer(this.m_remainTime);
      }
    }

    /// <summary>
    /// Requests the parent check with the Setting result; OnClickApprove differs only in passing
    /// Success. Both hide the sleeping effect and accept a null event when called from TV input.
    /// </summary>
    public void OnClickParentCenter(PointerEventData data) {
      EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound",ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AudioName + ".ogg",ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AbName);
      this.m_zeffect.SetActive(false);
      UIData param = new UIData();
      object[] t = { (int) (ParentCenterProxy.ParentCenterSetType.ParentCenter), (int) (ParentCenterProxy.ParentCheckResult.Setting) };
      param.data = t;

      EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ParentCheckPanel, param);
    }

    public void OnClickApprove(PointerEventData data) {
      EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound",ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AudioName + ".ogg",ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AbName);
      this.m_zeffect.SetActive(false);
      UIData param = new UIData();
      object[] t = { (int) (ParentCenterProxy.ParentCenterSetType.ParentCenter), (int) (ParentCenterProxy.ParentCheckResult.Success) };
      param.data = t;

      EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ParentCheckPanel, param);
    }

    public void OnAppGetPause(bool pause) {
      ParentCenterProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<ParentCenterProxy>();
      if(proxy == null) {
        return;
      }
      // Pausing stops the countdown here and in the proxy; resuming restarts it and defers the
      // resync to the next OnUpdate.
      if(pause) {
        this.m_bBegin = false;
        proxy.AppPauseRestTimer();
      } else {
        this.m_bBegin = true;
        this.m_bAppGetFocus = true;
      }
    }
  }
}
