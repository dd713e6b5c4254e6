/*
 * Runs an account self-service screen that moves through three sub-panels: a chooser, a shared
 * phone-and-password form, and a confirmation dialog. The chooser sets m_logoutEvent to Logout or
 * FindBack and shows the form with the matching title. Submitting the form first checks that both
 * fields are non-empty. Logout then opens the confirmation, whose button sends the delete-account
 * request, while FindBack sends the take-back request at once. The code button validates the
 * account and requests a code; when the send-code event arrives, a one-second timer disables the
 * button and counts down from 60.
 */
namespace UI {
  using System;
  using System.Text.RegularExpressions;
  using UnityEngine;
  using UnityEngine.UI;
  using ExcelParser;
  using Core;
  using proxy;

  public class LogoutPanel : UIBase {

    //界面
    public GameObject m_serverPanel;
    //关于安全登出的
    public GameObject m_logoutPanel;
    public GameObject m_surePanel;
    //按钮
    public Button m_backBtn;
    public Button m_openLogoutBtn;
    public Button m_openFindbackBtn;
    //是登出还是 找回
    public GameObject m_logoutPanelTitle;
    public GameObject m_findbackPanelTitle;
    //输入
    public InputField m_phoneInput;
    public InputField m_passwordInput;
    public InputField m_passwordAgainInput;
    public Button m_sureBtn;
    public Button m_sureAgainBtn;
    public Button m_closeBtn;

    public Button m_GetCodeBtn;
    private LocalizedText m_CodeText;

    /// <summary>
    /// Chooses what OnClickSureBtn does with the form; Show resets it to None.
    /// </summary>
    public LogoutPanelEvent m_logoutEvent;

    /// <summary>
    /// Captured on Show; decides which pattern OnClickGetCodeBtn checks the account against.
    /// </summary>
    private LanguageDefine m_languageDefine;
    /// <summary>
    /// Id of the running code countdown timer; 0 before one has been started.
    /// </summary>
    private uint m_CodeTimerId;
    /// <summary>
    /// Used when the language is CN: 11 digits starting with 1, with the following digits limited
    /// by the groups.
    /// </summary>
    private string m_PhoneReg = @"^1(3[0-9]|4[05679]|5[^4]|6[2567]|7[^49]|8[0-9]|9[189])\d{8}$";
    /// <summary>
    /// Used for every language other than CN.
    /// </summary>
    private string m_EmailReg = @"^([a-zA-Z0-9_\.\-])+\@(([a-zA-Z0-9\-])+\.)+([a-zA-Z0-9]{2,5})+";
    /// <summary>
    /// Seconds left on the code button; the timer counts it down and it is put back to 60 when the
    /// countdown ends or the panel is destroyed.
    /// </summary>
    private uint m_CodeCalCount = 60;

    public LogoutPanel() {
      this.LayerType = UILayerType.Guide;
      this.PanelShowType = UIShowType.Normal;
      this.AssetBundleName = "maps_tropic01_ui_logoutpanel";
      this.AssetName = "LogoutPanel.prefab";
      this.HideNeedDestory = true;
    }

    public override void Init(GameObject go) {
      base.Init(go);
      this.m_serverPanel = this.Transform.Find("SelfServerPanel").gameObject;
      this.m_logoutPanel = this.Transform.Find("LogoutPanel").gameObject;
      this.m_surePanel = this.Transform.Find("SureAgainPanel").gameObject;
      this.m_backBtn = this.Transform.Find("BackBtn").GetComponent<Button>();
      this.m_openLogoutBtn = this.Transform.Find("SelfServerPanel/LogoutBtn").GetComponent<Button>();
      this.m_openFindbackBtn = this.Transform.Find("SelfServerPanel/GetBackBtn").GetComponent<Button>();
      this.m_logoutPanelTitle = this.Transform.Find("LogoutPanel/LogoutTitle").gameObject;
      this.m_findbackPanelTitle = this.Transform.Find("LogoutPanel/FindbackTitle").gameObject;
      this.m_phoneInput = this.Transform.Find("LogoutPanel/Phone").GetComponent<InputField>();
      this.m_passwordInput = this.Transform.Find("LogoutPanel/Password").GetComponent<InputField>();
      this.m_passwordAgainInput = this.Transform.Find("LogoutPanel/PasswordAgain").GetComponent<InputField>();
      this.m_sureBtn = this.Transform.Find("LogoutPanel/SureBtn").GetComponent<Button>();
      this.m_sureAgainBtn = this.Transform.Find("SureAgainPanel/SureBtn").GetComponent<Button>();
      this.m_closeBtn = this.Transform.Find("SureAgainPanel/CloseBtn").GetComponent<Button>();
      this.m_GetCodeBtn = this.Transform.Find("LogoutPanel/GetCodeBtn").GetComponent<Button>();
      this.m_CodeText = this.m_GetCodeBtn.GetComponentInChildren<LocalizedText>();
      this.m_backBtn.onClick.AddListener(this.OnClickBackBtn);
      this.m_openLogoutBtn.onClick.AddListener(this.OnClickOpenLogoutBtn);
      this.m_openFindbackBtn.onClick.AddListener(this.OnClickOpenFindbackBtn);
      this.m_sureBtn.onClick.AddListener(this.OnClickSureBtn);
      this.m_sureAgainBtn.onClick.AddListener(this.OnClickSureAgainBtn);
      this.m_closeBtn.onClick.AddListener(this.OnClickCloseBtn);
      this.m_GetCodeBtn.onClick.AddListener(this.OnClickGetCodeBtn);
    }

    public override void AddNotify() {
      // The countdown starts only when this event arrives, not when the code button is clicked.
      EventDispatcher.AddEventListener("LoginEventType.LoginEventTypeSendCode", this.StartCalCodeTime);
    }

    public override void RemoveNotify() {
      EventDispatcher.RemoveEventListener("LoginEventType.LoginEventTypeSendCode", this.StartCalCodeTime);
    }

    public override void Show(UIData data, Action showCallback) {
      base.Show(data, showCallback);
      // Every showing starts at the chooser with no mode selected and the other two sub-panels
      // hidden.
      this.m_logoutEvent = LogoutPanelEvent.None;
      this.m_languageDefine = LocalizationConfig.GetInstance().GetCurLanguage();
      this.m_surePanel.SetActive(false);
      this.m_logoutPanel.SetActive(false);
      this.m_serverPanel.SetActive(true);
    }

    public override void Destroy() {
      base.Destroy();
      // Deletes a pending countdown timer and resets the count so the next countdown starts from
      // 60.
      if(m_CodeTimerId != 0) {
        TimerHeap.DelTimer(m_CodeTimerId);
        m_CodeCalCount = 60;
        m_CodeTimerId = 0;
      }

    }

    private void OnClickBackBtn() {
      EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.LogoutPanel);
    }

    /// <summary>
    /// Both open handlers show the same form and differ only in the mode set and which title is
    /// visible.
    /// </summary>
    private void OnClickOpenLogoutBtn() {
      this.m_logoutEvent = LogoutPanelEvent.Logout;
      this.m_serverPanel.SetActive(false);
      this.m_logoutPanel.SetActive(true);
      this.m_surePanel.SetActive(false);
      this.m_logoutPanelTitle.SetActive(true);
      this.m_findbackPanelTitle.SetActive(false);
    }

    private void OnClickOpenFindbackBtn() {
      this.m_logoutEvent = LogoutPanelEvent.FindBack;
      this.m_serverPanel.SetActive(false);
      this.m_logoutPanel.SetActive(true);
      this.m_surePanel.SetActive(false);
      this.m_logoutPanelTitle.SetActive(false);
      this.m_findbackPanelTitle.SetActive(true);
    }

    private void OnClickSureBtn() {
      string mobilePhone = this.m_phoneInput.text;
      string password = this.m_passwordInput.text;
      // The phone field is checked first, so if both fields are empty only notice 270023 appears.
      if(mobilePhone == string.Empty) {
        DialogSystem.GetInstance().ShowNoticePanel(LocalizationConfig.GetInstance().GetStringByName(270023));
        return;
      }
      if(password == string.Empty) {
        DialogSystem.GetInstance().ShowNoticePanel(LocalizationConfig.GetInstance().GetStringByName(270025));
        return;
      }

      // Logout goes through the confirmation panel before any request; FindBack sends its request
      // straight away.
      if(m_logoutEvent == LogoutPanelEvent.Logout) {
        this.m_surePanel.SetActive(true);
      } else if(m_logoutEvent == LogoutPanelEvent.FindBack) {
        TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().TakeBackAccountRequest(mobilePhone, password);
      }
    }

    private void OnClickSureAgainBtn() {
      // Reads the fields again at confirm time, so any edits made while the confirmation is open
      // are what gets sent.
      string mobilePhone = this.m_phoneInput.text;
      string password = this.m_passwordInput.text;
      TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().DeleteAccountRequest(mobilePhone, password);
    }

    private void OnClickCloseBtn() {
      this.m_surePanel.SetActive(false);
    }

    private void OnClickGetCodeBtn() {
      WaitingPanel.Open(5f, true, 0.5f);
      string account = m_phoneInput.text;
      if(string.IsNullOrEmpty(account)) {
        DialogSystem.GetInstance().ShowNoticePanel(LocalizationConfig.GetInstance().GetStringByName(270023));
        return;
      }

      string regex = string.Empty;
      // Under CN the account must match the 11-digit number pattern; under any other language it
      // must match the email pattern.
      if(m_languageDefine == LanguageDefine.CN) {
        regex = m_PhoneReg;
      } else {
        regex = m_EmailReg;
      }
      bool isMatch = Regex.IsMatch(account, regex);
      // A failed match shows notice 270024 and sends no request.
      if(!isMatch) {
        DialogSystem.GetInstance().ShowNoticePanel(LocalizationConfig.GetInstance().GetStringByName(270024));
        return;
      }

      TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().GetCodeRequest_LogOff(account);


    }

    private void StartCalCodeTime() {
      WaitingPanel.Close(false);
      Debug.Log("获取验证码倒计时开始");
      // Disabling the Button component blocks further code requests until the count reaches zero.
      this.m_GetCodeBtn.enabled = false;
      //按钮倒计时可用
      this.m_CodeTimerId = TimerHeap.AddTimer(1000, 1000, () => {
        this.m_CodeCalCount--;
        this.m_CodeText.SetLocalizationName(string.Format("{0}({1})", LocalizationConfig.GetInstance().GetStringByName(360037), (int) m_CodeCalCount));
        // On reaching 0, the count goes back to 60, the button is re-enabled, the timer is removed
        // and the label returns to text 360005.
        if(m_CodeCalCount <= 0) {
          // 倒计时完 
          m_CodeCalCount = 60;
          this.m_GetCodeBtn.enabled = true;

          Debug.Log("DateTime.Now 2：" + DateTime.Now);
          TimerHeap.DelTimer(m_CodeTimerId);
          this.m_CodeText.SetLocalizationName(LocalizationConfig.GetInstance().GetStringByName(360005));
        }
      });
    }

    /// <summary>
    /// Mode of the shared form, held in m_logoutEvent.
    /// </summary>
    public enum LogoutPanelEvent {
      None = 0,
      Logout = 1,
      FindBack = 2
    }
  }

}
