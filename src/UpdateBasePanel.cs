/*
 * MonoBehaviour that exposes itself through a static instance while it is alive and shows unzip
 * progress during updates. Awake binds the message text and progress image, stores the instance
 * and subscribes to the unzip events. OnDestroy unsubscribes and clears the instance, so
 * GetInstance returns null when no panel exists.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

//当需要显示更新界面的时候找这个类
public class UpdateBasePanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; if several panels exist, the last one to awaken is
    /// stored.
    /// </summary>
    private static UpdateBasePanel m_instance = null;

    private LocalizedText m_percentText;
    private Image m_progressImg;

    private string unzipMsg = "正在解压...({0}MB/{1}MB)";
    private string unzipMsg_en = "Uncompressing...({0}MB/{1}MB)";

    public static UpdateBasePanel GetInstance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_percentText = transform.Find("Root/NormalRoot/UpdatePanel/msg").GetComponent<LocalizedText>();
        m_progressImg = transform.Find("Root/NormalRoot/UpdatePanel/progressBg/Image").GetComponent<Image>();
        m_instance = this;
        AddNotify();
    }

    void OnDestroy()
    {
        RemoveNotify();
        m_instance = null;
    }

    void AddNotify()
    {
        EventDispatcher.AddEventListener<float, float>("EventsType.UpdateUnzipPercent", __ShowUzipPercent);
        EventDispatcher.AddEventListener("EventsType.UpdateUnzipFinish", __UnzipFinish);
    }

    void RemoveNotify()
    {
        EventDispatcher.RemoveEventListener<float, float>("EventsType.UpdateUnzipPercent", __ShowUzipPercent);
        EventDispatcher.RemoveEventListener("EventsType.UpdateUnzipFinish", __UnzipFinish);
    }

    void __ShowMessage(int msgId, int percent)
    {
        string message = TSingleton<LocalizationConfig>.GetInstance().GetStringByName(msgId);
        // A negative percent leaves the localized message unchanged; otherwise the percent fills
        // its {0} placeholder.
        string val = percent < 0 ? message : string.Format(message, percent);
        Debug.LogError("val---" + val);
    }

    void __ShowPercent(int percent)
    {
    }

    void __UpdateFinish()
    {
    }

    void __ShowUzipPercent(float current, float total)
    {
        string msg = unzipMsg;
        // For example, a current of 12.5 and a total of 50 fill the placeholders as 12.50 and
        // 50.00 and set the bar to 0.25.
        m_percentText.text = string.Format(msg, current.ToString("0.00"), total.ToString("0.00"));
        m_progressImg.fillAmount = current / total;
    }

    void __UnzipFinish()
    {
    }
}
