/*
 * Results screen for a finished practice. Show plays a sound, then reads the current practice
 * record and the player's role data. From them it fills in the total stars, the level, the
 * experience ring, the elapsed time and the accuracy. A screen tap, or any of the three handled
 * remote keys, clears the reading state and plays the interlude. The interlude's callback returns
 * to the ocean panel and hides both this panel and the main practice panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using Core;
using proxy;
using UI;
using Random = UnityEngine.Random;
using UnityEngine.EventSystems;
using DG.Tweening;
using System.Text;


/// <summary>
/// 看图识字游戏结算界面
/// </summary>
public class PracticeResultPanel : UIBase
{
    public GameObject m_screenButton;

    public Text m_getStarText;
    public Text m_bigLvText;
    public Text m_lvText;
    public Text m_timeText;
    public Text m_percentText;

    public Image m_circle;
    public PracticeResultPanel()
    {
        LayerType = UILayerType.Top;
        PanelShowType = UIShowType.Normal;

        AssetBundleName = "maps_tropic01_ui_practiceresultpanel";
        AssetName = "PracticeResultPanel.prefab";
        HideNeedDestory = true;
    }
    public override void Init(GameObject go)
    {
        base.Init(go);
        m_screenButton = Transform.Find("ScreenBtn").gameObject;

        m_getStarText = Transform.Find("StarRoot/GetNum").GetComponent<Text>();
        m_bigLvText = Transform.Find("LvRoot/BigLvText").GetComponent<Text>();
        m_lvText = Transform.Find("LvRoot/LvText").GetComponent<Text>();
        m_circle = Transform.Find("LvRoot/Circle").GetComponent<Image>();

        m_timeText = Transform.Find("TimeText").GetComponent<Text>();
        m_percentText = Transform.Find("PercentText").GetComponent<Text>();

        EventTriggerListener.Get(m_screenButton).onClick = OnClickScreenBtn;
    }

    public override void Show(UIData data, Action showCallback)
    {
        base.Show(data, showCallback);

        EventDispatcher.TriggerEvent(SettingEvent.PlayUISound, ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById((int)AudioFilesEnum.SFX_jietu_gaojihu_01).AudioName + ".ogg"
                       , ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById((int)AudioFilesEnum.SFX_jietu_gaojihu_01).AbName);

        var curPracticeId = TSingleton < ProxyManager >.GetInstance().GetProxyByType<PracticeMainProxy>().CurID;
        RoleDataProxy roleProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
        PracticeData practiceData = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>().GetPracticeData(curPracticeId);

        int rewardsStar = 0;
        float time = 0;
        // award and time are read with the same index, so time needs at least as many entries as
        // award. Stars and seconds are summed over every entry.
        for (int i = 0; i < practiceData.award.Length; i++)
        {
            rewardsStar += practiceData.award[i];
            time += practiceData.time[i];
        }
        //获得的星星
        m_getStarText.text = "x" + rewardsStar;
        //大咖号
        uint lv = roleProxy.CurRoleData().level;
        m_bigLvText.text = lv.ToString();
        m_lvText.text = "lv." + lv.ToString();
        //经验的进度
        var nextLvData = ExcelParser.DataMgrBase<LevelExpMgr>.instance.GetDataById(lv);
        if (nextLvData == null)
            return;
        // Example: exp 30 with Exp 120 gives a fillAmount of 0.25, a quarter ring.
        float levelPercent = roleProxy.CurRoleData().exp / (float)nextLvData.Exp;
        m_circle.fillAmount = levelPercent;
        //用时
        StringBuilder temStringBuilder = new StringBuilder();
        // Formats the total seconds as hh:mm:ss with zero padding. For example, 3725 gives hour 1,
        // min 2 and sec 5, shown as 01:02:05. Fractions of a second are dropped, and 100 or more
        // hours print three digits. When time is 0 or less the builder stays empty, so the
        // template receives an empty colored span.
        if (time > 0f)
        {
            var hour = Math.Floor(time / 3600.0f);
            if (hour < 10)
                temStringBuilder.Append("0");

            temStringBuilder.Append(hour);
            temStringBuilder.Append(":");
            var min = Math.Floor((time - 60 * 60 * hour) / 60);
            if (min < 10)
                temStringBuilder.Append("0");

            temStringBuilder.Append(min);
            temStringBuilder.Append(":");

            var sec = Math.Floor((time - 60 * 60 * hour - 60 * min) % 60);
            if (sec < 10)
                temStringBuilder.Append("0");

            temStringBuilder.Append(sec);
        }
        // Localization entry 300004 is used as a format string, with the colored time as its only
        // argument.
        m_timeText.text = string.Format(TSingleton<LocalizationConfig>.GetInstance().GetStringByName(300004), "<color=#fee454>" + temStringBuilder.ToString() + "</color>");

        //正确率
        string templatePercent = "100";
        // With no counted questions the accuracy shows 100. Otherwise it is correct/all × 100,
        // floored: 7 of 9 gives 77.77…, shown as 77.
        if(practiceData.allCount !=0)
        {
            float percent = practiceData.correctCount / (float)practiceData.allCount * 100;
            var tempPercent = Math.Floor(percent);
            templatePercent  = tempPercent.ToString();
        }
        // Localization entry 300005 is used the same way, with the colored percentage as its only
        // argument.
        m_percentText.text = string.Format(TSingleton<LocalizationConfig>.GetInstance().GetStringByName(300005), "<color=#fee454>" + templatePercent+ "%</color>");
    }

    public void OnClickScreenBtn(PointerEventData data)
    {
        EventDispatcher.TriggerEvent(OceanEventsType.PlayerReadTopic, false);
        // The return to OceanPanel is deferred into the interlude callback, so it runs when the
        // interlude's first timer fires, while the interlude panel is showing.
        Action callback = () =>
        {
            RenderSettings.fog = true;
            var uiData2 = new UIData();
            uiData2.needHidePanelList.Add(PanelType.PracticeResultPanel);
            uiData2.needHidePanelList.Add(PanelType.PracticeMainPanel);
            EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, PanelType.OceanPanel, uiData2);
        };

        PracticeInterludePanel.PlayInterlude(callback);
    }

    public override void AddNotify()
    {
        base.AddNotify();

        EventDispatcher.AddEventListener<int>(TvInputEventType.TvInputKeyUp, TvInputKeyUp);
    }

    public override void RemoveNotify()
    {
        base.RemoveNotify();

        EventDispatcher.RemoveEventListener<int>(TvInputEventType.TvInputKeyUp, TvInputKeyUp);
    }

    private void TvInputKeyUp(int keyCode)
    {
        // Acts only when this panel is the TV input target; codes 23, 66 and 4 all take the same
        // exit path as a tap.
        if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.PracticeResultPanel)
            return;

        if (keyCode == 23 || keyCode == 66)
        {
           OnClickScreenBtn(null);
        }
        else if (keyCode == 4)
        {
            //quit task 
            OnClickScreenBtn(null);
        }
    }
}
