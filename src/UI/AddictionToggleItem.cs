/*
 * Drives one toggle in a list of anti-addiction time choices. It shows the bean's time as
 * localized text and tints the label white when checked and brown-orange when not. When it becomes
 * checked it plays a click sound and broadcasts its bean on "AntiAddictionChangeMsg". The label is
 * rebuilt whenever the language-change broadcast arrives, and the listener added in Init is
 * removed in OnDestroy.
 */
namespace UI {
  using UnityEngine;
  using Core;
  using UnityEngine.UI;
  using ExcelParser;
  
  public class AddictionToggleItem : MonoBehaviour {
    public ParentCenterBean m_addictionData;
    public LocalizedText m_disText;
    public Toggle m_toggle;
    private Color m_greyColor = new Color(168 / 255f, 82 / 255f, 3 / 255f);
    private Color m_whiteColor = Color.white;
    /// <summary>
    /// Last state seen by OnValueChanged, so a callback carrying the same value is ignored.
    /// </summary>
    private bool m_bCheck;

    public void Init(ParentCenterBean bean, bool isOn = false) {
      this.m_addictionData = bean;
      this.m_disText = this.transform.Find("Text").GetComponent<LocalizedText>();
      this.m_toggle = this.transform.GetComponent<Toggle>();
      this.m_toggle.onValueChanged.AddListener(this.OnValueChanged);
      this.m_bCheck = this.m_toggle.isOn;
      this.m_disText.color = this.m_bCheck ? this.m_whiteColor : this.m_greyColor;
      EventDispatcher.AddEventListener<LanguageDefine>(LocalizationConfig.BroadcastChangeLanguageMsg, this.OnLanguageChanged);
      this.InitText();
      // Assigned last so that, when it differs from the prefab's state, the Toggle raises
      // onValueChanged and OnValueChanged updates the tint and, for true, broadcasts the bean.
      this.m_toggle.isOn = isOn;
    }

    public void InitText() {
      if(this.m_addictionData == null) {
        return;
      }
      if(this.m_addictionData.Type == 1 || this.m_addictionData.Type == 2) {
        // Times is divided by 60 to fill text 110013. For example, 1800 gives "30" and 90 gives
        // "1.5". Types other than 1 and 2 leave the label unchanged.
        float minutes = this.m_addictionData.Times / 60f;
        string timeStr = minutes.ToString();
        this.m_disText.SetLocalizationName(110013, timeStr);
      }
    }

    public void OnDestroy() {
      EventDispatcher.RemoveEventListener<LanguageDefine>(LocalizationConfig.BroadcastChangeLanguageMsg, this.OnLanguageChanged);
    }

    public void OnValueChanged(bool isOn) {
      if(isOn == this.m_bCheck) {
        return;
      }
      EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound",AudioFilesMgr.instance.GetDataById(130001).AudioName + ".ogg",ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AbName);

      this.m_bCheck = isOn;
      this.m_disText.color = this.m_bCheck ? this.m_whiteColor : this.m_greyColor;
      // Unchecking only plays the sound and recolors; only a newly checked item announces its
      // bean.
      if(isOn && this.m_addictionData != null) {
        EventDispatcher.TriggerEvent<ParentCenterBean>("AntiAddictionChangeMsg", this.m_addictionData);
      }
    }
    private void OnLanguageChanged(LanguageDefine language) {
      this.InitText();
    }
  }
}
