/*
 * Init wires the buttons. Show reads the panel type from data[0], defaulting to Login, shows the
 * login button only in Login mode, and clears both fields. OnUpdate enables both buttons only
 * while both fields are non-empty, and each click handler checks that state again. Requests go to
 * LoginProxy, which treats the account as an e-mail if it contains '@'. The panel hides on the
 * CloseAccountPlane event. In binding mode it also hides on a role data refresh once RoleDataProxy
 * reports a bound phone or e-mail. AddNotify adds these listeners and RemoveNotify removes them.
 */
using System;
using Account;
using Core;
using proxy;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Account form: a phone number or e-mail (an account with '@') and a password. It logs in
    /// with them or signs a new account up; opened with AccountPanelType.BindindPhone, sign-up
    /// binds them to the current guest account instead. The buttons only work with both fields
    /// filled. The form closes once the login or the binding succeeds.
    /// </summary>
    public class RegisterAccountPanel : UIBase
    {
        private InputField m_accountInput;
        private InputField m_passwordInput;
        private Button m_loginBtn;
        private Button m_signUpBtn;
        /// <summary>
        /// Set on each Show; it decides what sign-up sends and whether a role data refresh closes
        /// the panel.
        /// </summary>
        private AccountPanelType m_panelType;

        public RegisterAccountPanel()
        {
            LayerType = UILayerType.Guide;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_registeraccountpanel";
            AssetName = "RegisterAccountPanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            m_accountInput = Transform.Find("Form/Account").GetComponent<InputField>();
            m_passwordInput = Transform.Find("Form/Password").GetComponent<InputField>();
            m_loginBtn = Transform.Find("BtnLogin").GetComponent<Button>();
            m_signUpBtn = Transform.Find("BtnSignUp").GetComponent<Button>();
            m_loginBtn.onClick.AddListener(OnClickLoginBtn);
            m_signUpBtn.onClick.AddListener(OnClickSignUpBtn);
            SetChildClick("BtnClose", OnClickCloseBtn);
        }

        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener("LoginEventType.CloseAccountPlane", OnLoginSuccess);
            EventDispatcher.AddEventListener("RoleDataEventType.RoleDataRefreshMsg", OnBindingSuccess);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener("LoginEventType.CloseAccountPlane", OnLoginSuccess);
            EventDispatcher.RemoveEventListener("RoleDataEventType.RoleDataRefreshMsg", OnBindingSuccess);
        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            // Defaults to Login when data is null or holds no elements.
            m_panelType = AccountPanelType.Login;
            if (data != null && data.data != null && data.data.Length > 0)
            {
                m_panelType = (AccountPanelType)data.data[0];
            }
            // In any mode other than Login, only the sign-up button is offered.
            m_loginBtn.gameObject.SetActive(m_panelType == AccountPanelType.Login);
            // Clearing both fields also leaves both buttons disabled on the next OnUpdate.
            m_accountInput.text = string.Empty;
            m_passwordInput.text = string.Empty;
        }

        public override void OnUpdate(float deltaTime)
        {
            // Runs every frame, so the buttons follow the fields as the user types.
            bool filled = !string.IsNullOrEmpty(m_accountInput.text) && !string.IsNullOrEmpty(m_passwordInput.text);
            m_loginBtn.interactable = filled;
            m_signUpBtn.interactable = filled;
        }

        public void OnLoginSuccess()
        {
            EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.RegisterAccountPanel);
        }

        public void OnBindingSuccess()
        {
            // Role data refresh events arrive in any mode; only binding mode closes on them.
            if (m_panelType != AccountPanelType.BindindPhone)
            {
                return;
            }
            RoleDataProxy roleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
            if (roleDataProxy.BindingPhone || roleDataProxy.BindingEmail)
            {
                EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.RegisterAccountPanel);
            }
        }

        public void OnClickLoginBtn()
        {
            // Keeps the both-fields-filled rule even if this public handler is called directly.
            if (!m_loginBtn.interactable)
            {
                return;
            }
            PlayBtnAudio();
            LoginProxy loginProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>();
            loginProxy.LoginRequest(IsEmail() ? ACCOUNT_TYPE.Email : ACCOUNT_TYPE.Phone, true, m_accountInput.text, m_passwordInput.text);
        }

        public void OnClickSignUpBtn()
        {
            if (!m_signUpBtn.interactable)
            {
                return;
            }
            PlayBtnAudio();
            LoginProxy loginProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>();
            string account = m_accountInput.text;
            string password = m_passwordInput.text;
            // Binding mode binds to the current account with BindingEmailRequest or
            // BindingPhoneRequest; other modes create a new account with CreateEmailRequest or
            // CreatePhoneRequest.
            if (m_panelType == AccountPanelType.BindindPhone)
            {
                if (IsEmail())
                {
                    loginProxy.BindingEmailRequest(account, password);
                }
                else
                {
                    loginProxy.BindingPhoneRequest(account, password);
                }
            }
            else if (IsEmail())
            {
                loginProxy.CreateEmailRequest(account, password);
            }
            else
            {
                loginProxy.CreatePhoneRequest(account, password);
            }
        }

        public void OnClickCloseBtn()
        {
            PlayBtnAudio();
            EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.RegisterAccountPanel);
        }

        private bool IsEmail()
        {
            // Any '@' anywhere in the account counts as an e-mail; no other format check is made.
            return m_accountInput.text.Contains("@");
        }

        private void PlayBtnAudio()
        {
            AudioFilesBean audio = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", audio.AudioName + ".ogg", audio.AbName);
        }
    }
}
