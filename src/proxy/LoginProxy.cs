/*
 * Drives login against the common server. Each request goes through __Send, which sends at once
 * when the common server is connected. Otherwise it parks the request, asks the route layer to
 * connect, and replays the request on ConnectCommonServerSuccess. A successful account reply
 * stores the account in RoleDataProxy and chains into the role list request. The role-list reply
 * then logs in an existing role, creates one for a guest from a random name, or falls back to
 * EnterGame. Role creation ends in role login, whose reply fills the role and shows the main page.
 * m_loginedServer, m_commonConnected and m_roleLogining hold the login state, and
 * ResetLoginedServer clears them together.
 */
using System;
using System.Collections.Generic;
using Account;
using CLIENT;
using Core;
using Core.Network;
using ROLE;
using UI;
using UnityEngine;

namespace proxy
{
    /// <summary>
    /// Account and role login: route -> common server, account (or guest) login, role list,
    /// role creation with a server name and role login. The common server then pushes the scene
    /// address (3011) that NetworkProxy follows.
    /// </summary>
    public class LoginProxy : ProxyBase
    {
        /// <summary>
        /// Callers set this before a role list is requested. OnRoleListResponse reads it to choose
        /// between opening role creation, doing nothing, and the normal automatic role login, then
        /// resets it to Normal.
        /// </summary>
        public enum LoginRoleType
        {
            Normal,
            CreateRole,
            ChangeRole,
        }

        /// <summary>
        /// AccountLogined is set after a successful account reply. RoleLogined is set after role
        /// login or the offline local login. ResetLoginedServer puts it back to None.
        /// </summary>
        public enum LoginSucState
        {
            None,
            AccountLogined,
            RoleLogined,
        }

        public enum HttpServerState
        {
            Normal,
            ServerDown,
        }

        public static float WSStartTime;
        /// <summary>
        /// Nothing in this class sets IsServerDown or NoticeContent. While IsServerDown is true,
        /// __Send drops each request and shows the notice panel with NoticeContent.
        /// </summary>
        public static bool IsServerDown;
        public static string NoticeContent;

        /// <summary>
        /// Set by the account login reply or by NotifyRechargeUrl; whichever ran last wins.
        /// </summary>
        public string rechargeCheckUrl;
        public bool needLoginAccount;

        /// <summary>
        /// Set by IsGuest and cleared by form logins. When the role list comes back empty, this
        /// makes OnRoleListResponse create a role on its own instead of calling EnterGame.
        /// </summary>
        private bool m_isGuest;
        /// <summary>
        /// True after a successful account reply. While it is false, EnterGame starts with an
        /// account login.
        /// </summary>
        private bool m_loginedServer;
        /// <summary>
        /// Becomes true when ConnectCommonServerSuccess fires, and only then does __Send send at
        /// once. Only ResetLoginedServer clears it.
        /// </summary>
        private bool m_commonConnected;
        /// <summary>
        /// Blocks a second role login while one is outstanding. It is cleared by the role login
        /// reply, a successful role creation, the CreateRole role-list path, ReqLoginRoleAgain and
        /// ResetLoginedServer.
        /// </summary>
        private bool m_roleLogining;
        /// <summary>
        /// Set when a guest has no role, so that the next random-name reply builds a role instead
        /// of going to the name UI.
        /// </summary>
        private bool m_autoCreateRole;
        /// <summary>
        /// Starts true. A form login can set it false for one account reply, and that reply sets it
        /// back to true.
        /// </summary>
        private bool m_saveLoginAccount = true;
        private string m_loginToken;
        /// <summary>
        /// Holds the password from the latest phone or email bind, or the saved phone token after
        /// SetPwdInBindingPhone. The Modify*TokenRequest calls send it again.
        /// </summary>
        private string m_bindPwd;
        /// <summary>
        /// At most one request waits for the connection. A later __Send made before the connect
        /// replaces it.
        /// </summary>
        private Action m_afterConnect;

        public int LoginCode { get; private set; }
        public string LoginAcc { get; private set; }
        public LoginRoleType CurLoginRoleType { get; set; }
        public ulong ChangeRoleID { get; set; }
        public LoginSucState CurLoginSucState { get; set; }
        public HttpServerState CurHttpServerState
        {
            // Derived from the static IsServerDown on every read, not stored.
            get { return IsServerDown ? HttpServerState.ServerDown : HttpServerState.Normal; }
        }
        public ACCOUNT_TYPE CurAccountType { get; set; }
        public int CurEmailCode { get; private set; }

        public LoginProxy() : base()
        {
        }

        public void IsGuest(bool value)
        {
            m_isGuest = value;
        }

        public override void Init()
        {
            base.Init();
            CurLoginRoleType = LoginRoleType.Normal;
            CurLoginSucState = LoginSucState.None;
            // Reads AccountType through ProxyManager, so RoleDataProxy must be reachable when Init
            // runs.
            CurAccountType = __RoleDataProxy().AccountType;
        }

        public override void Destory()
        {
            base.Destory();
            // Drops any parked request so it cannot fire after teardown.
            m_afterConnect = null;
        }

        /// <summary>
        /// The common-server replies this proxy handles.
        /// </summary>
        private Dictionary<COMMON_MSG_ID, Action<MessagePackage>> __Handlers()
        {
            // A new dictionary is built on each call, and AddNotify and RemoveNotify each use
            // their own copy. Delegates from the same method group on the same instance compare
            // equal, so removal matches what was added. Several ids share one handler, which tells
            // them apart by mp.command where it needs to.
            return new Dictionary<COMMON_MSG_ID, Action<MessagePackage>>
            {
                { COMMON_MSG_ID.ResLoginAccount, OnLoginAccountResponse },
                { COMMON_MSG_ID.ResCreateTempAccount, OnCreateTempAccountResponse },
                { COMMON_MSG_ID.ResRoleList, OnRoleListResponse },
                { COMMON_MSG_ID.ResRetureToRoleList, OnRoleListResponse },
                { COMMON_MSG_ID.ResRandomName, OnRandomNameResponse },
                { COMMON_MSG_ID.ResCreateRole, OnCreateRoleResponse },
                { COMMON_MSG_ID.ResLoginRole, OnLoginRoleResponse },
                { COMMON_MSG_ID.ResCreateEmail, OnCreateAccountResponse },
                { COMMON_MSG_ID.ResCreatePhone, OnCreateAccountResponse },
                { COMMON_MSG_ID.ResEmailAuthenticcode, OnCodeResponse },
                { COMMON_MSG_ID.ResPhoneAuthenticcode, OnCodeResponse },
                { COMMON_MSG_ID.ResNewPhoneAuthenticcode, OnCodeResponse },
                { COMMON_MSG_ID.ResIsEmailValid, OnResultResponse },
                { COMMON_MSG_ID.ResIsPhoneValid, OnResultResponse },
                { COMMON_MSG_ID.ResModifyEmailToken, OnResultResponse },
                { COMMON_MSG_ID.ResModifyPhoneToken, OnResultResponse },
                { COMMON_MSG_ID.ResPhoneBindData, OnResultResponse },
                { COMMON_MSG_ID.ResBindEmail, OnBindResponse },
                { COMMON_MSG_ID.ResBindPhone, OnBindResponse },
                { COMMON_MSG_ID.ResBindWx, OnBindResponse },
                { COMMON_MSG_ID.ResBindTempAccount, OnBindResponse },
                { COMMON_MSG_ID.ResDeleteAccount, OnDeleteAccountResponse },
                { COMMON_MSG_ID.ResTakeBackAccount, OnResultResponse }
            };
        }

        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener(NetworkEventType.ConnectCommonServerSuccess, __OnCommonServerConnected);
            foreach (KeyValuePair<COMMON_MSG_ID, Action<MessagePackage>> item in __Handlers())
            {
                // Message events are keyed by the decimal string of the ushort id.
                EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(item.Key).ToString(), item.Value);
            }
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener(NetworkEventType.ConnectCommonServerSuccess, __OnCommonServerConnected);
            foreach (KeyValuePair<COMMON_MSG_ID, Action<MessagePackage>> item in __Handlers())
            {
                EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(item.Key).ToString(), item.Value);
            }
        }

        #region 登录状态
        public bool IsLoginedServer()
        {
            return m_loginedServer;
        }

        /// <summary>
        /// Clears every login flag at once. The next __Send then reconnects through the route
        /// request, and LoginRole is allowed again.
        /// </summary>
        public void ResetLoginedServer()
        {
            m_loginedServer = false;
            m_commonConnected = false;
            m_roleLogining = false;
            CurLoginSucState = LoginSucState.None;
        }

        /// <summary>
        /// A formal account: anything but an unset type and a guest (temp) account.
        /// </summary>
        public bool CheckAccType(ACCOUNT_TYPE type)
        {
            // Phone or Huawei give true; NoUse and Temp give false.
            return type != ACCOUNT_TYPE.NoUse && type != ACCOUNT_TYPE.Temp;
        }

        public bool IsChannelAccountType(ACCOUNT_TYPE type)
        {
            return type == ACCOUNT_TYPE.Huawei || type == ACCOUNT_TYPE.Oppo || type == ACCOUNT_TYPE.Mi;
        }

        public ACCOUNT_TYPE GetChannelAccountType()
        {
            // Maps the build channel to its account type. Several channel spellings map to one
            // type, and any other channel gives NoUse.
            switch (ChannelConst.channelType)
            {
                case ChannelDefine.huawei:
                case ChannelDefine.HUAWEI:
                case ChannelDefine.TV_HUAWEI:
                    return ACCOUNT_TYPE.Huawei;
                case ChannelDefine.oppo:
                case ChannelDefine.OPPO:
                case ChannelDefine.TV_OPPO:
                    return ACCOUNT_TYPE.Oppo;
                case ChannelDefine.xiaomi:
                case ChannelDefine.TV_XIAOMI:
                    return ACCOUNT_TYPE.Mi;
                case ChannelDefine.QuickSDK:
                    return ACCOUNT_TYPE.QuickSdk;
            }
            return ACCOUNT_TYPE.NoUse;
        }

        public bool GetCurRoleIsFirstLogined()
        {
            RoleData roleData = __RoleDataProxy().CurRoleData();
            // True when a current role exists and has not finished the guide. With no current role
            // it gives false.
            return roleData != null && !roleData.bFinishGuide;
        }
        #endregion

        #region 账号登录
        /// <summary>
        /// Logs in with the account saved in RoleDataProxy for this type; a guest without a saved
        /// temp account gets a new one first.
        /// </summary>
        public void LoginRequest(ACCOUNT_TYPE type)
        {
            RoleDataProxy roleData = __RoleDataProxy();
            // Types with their own saved pair are handled by the switch, and Huawei, Oppo and Mi
            // share the channel pair. Every other type, Temp and NoUse included, falls through to
            // the guest path.
            switch (type)
            {
                case ACCOUNT_TYPE.Phone:
                    LoginRequest(type, roleData.Phone, roleData.PhoneToken);
                    return;
                case ACCOUNT_TYPE.Email:
                    LoginRequest(type, roleData.EmailAccount, roleData.EmailPassword);
                    return;
                case ACCOUNT_TYPE.Webchat:
                    LoginRequest(type, roleData.WeChatAccount, roleData.WeChatToken);
                    return;
                case ACCOUNT_TYPE.FaceBook:
                    LoginRequest(type, roleData.FacebookAccount, roleData.FacebookToken);
                    return;
                case ACCOUNT_TYPE.QuickSdk:
                    LoginRequest(type, roleData.QuickAccount, roleData.QuickToken);
                    return;
            }
            if (IsChannelAccountType(type))
            {
                LoginRequest(type, roleData.ChannelAccount, roleData.ChannelToken);
                return;
            }
            // With no saved temp account, the server is asked to make one. Its reply saves that
            // account and logs in with it.
            if (string.IsNullOrEmpty(roleData.TempAccount))
            {
                // Set before sending so the type is already Temp while the request waits for a
                // connection.
                CurAccountType = ACCOUNT_TYPE.Temp;
                __Send(() =>
                {
                    ReqCreateTempAccount msg = new ReqCreateTempAccount();
                    msg.DeviceId = Common.Utils.GetDeviceUniqueIdentifier();
                    msg.Channel = AppConst.GetCurChannel();
                    msg.AppVer = AppConst.GetAppVersion();
                    __SendCommon(COMMON_MSG_ID.ReqCreateTempAccount, msg);
                });
                return;
            }
            LoginRequest(ACCOUNT_TYPE.Temp, roleData.TempAccount, roleData.TempToken);
        }

        /// <summary>
        /// The credentials go into fields rather than being captured by a closure. If the send
        /// waits for a connection, SendLoginRequest uses whatever was stored last.
        /// </summary>
        public void LoginRequest(ACCOUNT_TYPE type, string phoneOrEmail, string password)
        {
            CurAccountType = type;
            LoginAcc = phoneOrEmail;
            m_loginToken = password;
            __Send(SendLoginRequest);
        }

        /// <summary>
        /// Login from the account form: the typed account is remembered only when asked to.
        /// </summary>
        public void LoginRequest(ACCOUNT_TYPE type, bool isSaveLoginAccount, string inputUser, string inputPassword)
        {
            m_saveLoginAccount = isSaveLoginAccount;
            // A form login never counts as a guest login, so an empty role list leads to EnterGame
            // rather than automatic role creation.
            m_isGuest = false;
            LoginRequest(type, inputUser, inputPassword);
        }

        public void LoginWXRequest(string code, string state, string lang)
        {
            // The WeChat code and state are sent as the account and the token.
            LoginRequest(ACCOUNT_TYPE.Webchat, code, state);
        }

        public void LoginWXCode(string code, string state, bool isSave)
        {
            LoginRequest(ACCOUNT_TYPE.Webchat, isSave, code, state);
        }

        public void SendLoginRequest()
        {
            ReqLoginAccount msg = new ReqLoginAccount();
            msg.Type = (int)CurAccountType;
            // Protobuf string fields reject null, so null values become empty strings.
            msg.Account = LoginAcc ?? string.Empty;
            msg.Token = m_loginToken ?? string.Empty;
            msg.DeviceId = Common.Utils.GetDeviceUniqueIdentifier();
            msg.Channel = AppConst.GetCurChannel();
            msg.AppVer = AppConst.GetAppVersion();
            msg.Sid = AppConst.RouteServerSid;
            __SendCommon(COMMON_MSG_ID.ReqLoginAccount, msg);
        }

        public void OfflineTryLogin()
        {
            // In console game mode no server is used, and the local role path runs instead.
            if (AppConst.ConsoleGameMode)
            {
                LoginWithVisitor_Local();
                return;
            }
            LoginRequest(__RoleDataProxy().AccountType);
        }

        /// <summary>
        /// Offline play: the saved role is used, or a local one is made.
        /// </summary>
        public void LoginWithVisitor_Local()
        {
            RoleDataProxy roleDataProxy = __RoleDataProxy();
            // With no saved role, a new default role is stored first so that RoleDataList[0]
            // exists below.
            if (!roleDataProxy.IsExistRole())
            {
                RoleData roleData = RoleData.New();
                roleDataProxy.AddRoleData(roleData);
            }
            // The first saved role becomes current, whatever LastRoleID says.
            roleDataProxy.ChangeSetCurRole(roleDataProxy.RoleDataList[0].roleId);
            CurLoginSucState = LoginSucState.RoleLogined;
            EventDispatcher.TriggerEvent("LoginEventType.ShowMainPagePanel");
        }

        private void OnCreateTempAccountResponse(MessagePackage mp)
        {
            ResCreateTempAccount msg = ResCreateTempAccount.Parser.ParseFrom(mp.body);
            // Any nonzero Result fails the login through the shared failure path.
            if (msg.Result != 0)
            {
                __LoginFailed(msg.Result);
                return;
            }
            RoleDataProxy roleData = __RoleDataProxy();
            // Saved to disk before logging in, so a later start reuses this temp account instead
            // of making another one.
            roleData.TempAccount = msg.Account;
            roleData.TempToken = msg.Token;
            roleData.SaveData();
            LoginRequest(ACCOUNT_TYPE.Temp, msg.Account, msg.Token);
        }

        private void OnLoginAccountResponse(MessagePackage mp)
        {
            ResLoginAccount msg = ResLoginAccount.Parser.ParseFrom(mp.body);
            LoginCode = msg.Result;
            // LoginCode keeps the result even on failure, so callers can read why the last attempt
            // failed.
            if (msg.Result != (int)LOGIN_ACCOUNT_RESULT_TYPE.Succ)
            {
                __LoginFailed(msg.Result);
                return;
            }

            RoleDataProxy roleData = __RoleDataProxy();
            // An account id different from the stored one means another player. The cached roles
            // and the last role are dropped so the coming role list does not mix two accounts.
            if (roleData.PlayerID != msg.AccountId)
            {
                roleData.RoleDataList.Clear();
                roleData.LastRoleID = 0;
            }
            roleData.PlayerID = msg.AccountId;
            roleData.BindingPhone = msg.BindingPhone;
            roleData.BindingWeChat = msg.BindingWechat;
            roleData.BindingFacebook = msg.BindingFacebook;
            roleData.BindingEmail = msg.BindingEmail;
            // Only when saving is allowed does this account become the default type and its
            // credentials replace the saved pair for that type. PlayerID and the binding flags are
            // saved either way.
            if (m_saveLoginAccount)
            {
                roleData.AccountType = (ACCOUNT_TYPE)msg.Type;
                __SaveAccount(roleData, (ACCOUNT_TYPE)msg.Type, msg.Account, msg.Token);
            }
            roleData.SaveData();
            // Reset so that a form login's choice not to save applies to this one reply only.
            m_saveLoginAccount = true;
            rechargeCheckUrl = msg.RechargeUrl;
            needLoginAccount = false;
            m_loginedServer = true;
            CurLoginSucState = LoginSucState.AccountLogined;
            EventDispatcher.TriggerEvent("LoginEventType.CloseAccountPlane");
            // Sent directly rather than through __Send, because a reply from the common server has
            // just arrived.
            RoleListRequest();
        }

        /// <summary>
        /// Shared failure path for account and temp-account replies. It closes the waiting panel,
        /// resets the login buttons through events, and shows the error dialog for the result code.
        /// </summary>
        private void __LoginFailed(int result)
        {
            WaitingPanel.Close(false);
            EventDispatcher.TriggerEvent("LoginEventType.LoginFailMsg");
            EventDispatcher.TriggerEvent("LoginEventType.BeginBtnState");
            TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(result, null);
        }

        private void __SaveAccount(RoleDataProxy roleData, ACCOUNT_TYPE type, string account, string token)
        {
            // Any type without its own case, channel types and NoUse included, writes the channel
            // pair.
            switch (type)
            {
                case ACCOUNT_TYPE.Temp:
                    roleData.TempAccount = account;
                    roleData.TempToken = token;
                    break;
                case ACCOUNT_TYPE.Phone:
                    roleData.Phone = account;
                    roleData.PhoneToken = token;
                    break;
                case ACCOUNT_TYPE.Email:
                    roleData.EmailAccount = account;
                    roleData.EmailPassword = token;
                    break;
                case ACCOUNT_TYPE.Webchat:
                    roleData.WeChatAccount = account;
                    roleData.WeChatToken = token;
                    break;
                case ACCOUNT_TYPE.FaceBook:
                    roleData.FacebookAccount = account;
                    roleData.FacebookToken = token;
                    break;
                case ACCOUNT_TYPE.QuickSdk:
                    roleData.QuickAccount = account;
                    roleData.QuickToken = token;
                    break;
                default:
                    roleData.ChannelAccount = account;
                    roleData.ChannelToken = token;
                    break;
            }
        }

        public void CleanLocalAccount()
        {
            RoleDataProxy roleData = __RoleDataProxy();
            roleData.ClearCurrRoleInfo();
            roleData.PlayerID = 0;
            roleData.LastRoleID = 0;
            roleData.SaveData();
            // Only this proxy's CurAccountType is reset here. RoleDataProxy's own AccountType is
            // not touched.
            CurAccountType = ACCOUNT_TYPE.NoUse;
            ResetLoginedServer();
        }
        #endregion

        #region 注册与绑定
        public void CreateEmailRequest(string Email, string Pwd)
        {
            __SendAccountCode(COMMON_MSG_ID.ReqCreateEmail, Email, null, Pwd);
        }

        public void CreatePhoneRequest(string Phone, string Pwd)
        {
            __SendAccountCode(COMMON_MSG_ID.ReqCreatePhone, Phone, null, Pwd);
        }

        public void ModifyEmailTokenRequest(string email, string openid)
        {
            // Sends the password kept from the last bind, not one passed in, so
            // BindingPhoneRequest, BindingEmailRequest or SetPwdInBindingPhone should run first.
            // If none has run, an empty password is sent.
            ReqAccountCode msg = __AccountCode(email, null, m_bindPwd);
            msg.Openid = openid ?? string.Empty;
            __Send(() => __SendCommon(COMMON_MSG_ID.ReqModifyEmailToken, msg));
        }

        public void ModifyPhoneTokenRequest(string phone, string openid)
        {
            ReqAccountCode msg = __AccountCode(phone, null, m_bindPwd);
            msg.Openid = openid ?? string.Empty;
            __Send(() => __SendCommon(COMMON_MSG_ID.ReqModifyPhoneToken, msg));
        }

        public void OnEmailValidRequest(string Email)
        {
            __SendAccountCode(COMMON_MSG_ID.ReqIsEmailValid, Email, null, null);
        }

        public void OnEmailCodeRequest(string Email)
        {
            __SendAccountCode(COMMON_MSG_ID.ReqEmailAuthenticcode, Email, null, null);
        }

        public void OnPhoneValidRequest(string Phone)
        {
            __SendAccountCode(COMMON_MSG_ID.ReqIsPhoneValid, Phone, null, null);
        }

        public void OnPhoneCodeRequest(string Phone)
        {
            __SendAccountCode(COMMON_MSG_ID.ReqPhoneAuthenticcode, Phone, null, null);
        }

        public void GetCodeRequest(string useName)
        {
            __SendAccountCode(COMMON_MSG_ID.ReqNewPhoneAuthenticcode, useName, null, null);
        }

        public void GetCodeRequest_LogOff(string account)
        {
            __SendAccountCode(COMMON_MSG_ID.ReqNewPhoneAuthenticcode, account, null, null);
        }

        /// <summary>
        /// Keeps the password typed with the phone to bind, for the token change that follows.
        /// </summary>
        public void SetPwdInBindingPhone()
        {
            m_bindPwd = __RoleDataProxy().PhoneToken;
        }

        public void PhoneBindRequest(int bindType = 0, string code = null)
        {
            // The phone number comes from RoleDataProxy, not from the caller. A missing phone is
            // sent as an empty string.
            ReqAccountCode msg = __AccountCode(__RoleDataProxy().Phone, code, null);
            msg.BindType = bindType;
            __Send(() => __SendCommon(COMMON_MSG_ID.ReqPhoneBindData, msg));
        }

        public void BindFacebookRequest(string accessToken, string lang)
        {
            // The Facebook access token travels in the Account field, and the request goes out as
            // a temp-account bind with a Facebook bind type. Its reply lands in the default case
            // of OnBindResponse.
            ReqAccountCode msg = __AccountCode(accessToken, null, null);
            msg.Lang = lang ?? string.Empty;
            msg.BindType = (int)BIND_ACCOUNT_TYPE.BindAccountFaceBook;
            __Send(() => __SendCommon(COMMON_MSG_ID.ReqBindTempAccount, msg));
        }

        public void BindingWeChatRequest(string code, string state, string lang)
        {
            // The WeChat code is sent as the Account and the state as the Code.
            ReqAccountCode msg = __AccountCode(code, state, null);
            msg.Lang = lang ?? string.Empty;
            __Send(() => __SendCommon(COMMON_MSG_ID.ReqBindWx, msg));
        }

        public void BindingPhoneRequest(string phone, string pwd)
        {
            // Kept for a token-change request that may follow the bind.
            m_bindPwd = pwd;
            __SendAccountCode(COMMON_MSG_ID.ReqBindPhone, phone, null, pwd);
        }

        public void BindingEmailRequest(string email, string pwd)
        {
            m_bindPwd = pwd;
            __SendAccountCode(COMMON_MSG_ID.ReqBindEmail, email, null, pwd);
        }

        public void DeleteAccountRequest(string account, string checkcode)
        {
            __SendAccountCode(COMMON_MSG_ID.ReqDeleteAccount, account, checkcode, null);
        }

        public void TakeBackAccountRequest(string account, string checkcode)
        {
            __SendAccountCode(COMMON_MSG_ID.ReqTakeBackAccount, account, checkcode, null);
        }

        public void NotifyRechargeUrl(MessagePackage msgPack)
        {
            // The recharge URL arrives in the Account field of the reply.
            rechargeCheckUrl = ResAccountCode.Parser.ParseFrom(msgPack.body).Account;
        }

        private void OnCreateAccountResponse(MessagePackage mp)
        {
            ResAccountCode msg = ResAccountCode.Parser.ParseFrom(mp.body);
            if (msg.Result != 0)
            {
                __LoginFailed(msg.Result);
                return;
            }
            // One handler serves both create replies. The command id tells phone from email, and
            // the new account then logs in with saving on.
            ACCOUNT_TYPE type = mp.command == (ushort)COMMON_MSG_ID.ResCreatePhone ? ACCOUNT_TYPE.Phone : ACCOUNT_TYPE.Email;
            LoginRequest(type, true, msg.Account, msg.Token);
        }

        private void OnCodeResponse(MessagePackage mp)
        {
            ResAccountCode msg = ResAccountCode.Parser.ParseFrom(mp.body);
            // The code is stored before the result is checked, so even a failed reply overwrites
            // CurEmailCode.
            CurEmailCode = msg.Code;
            if (msg.Result != 0)
            {
                TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(msg.Result, null);
                return;
            }
            EventDispatcher.TriggerEvent("LoginEventType.LoginEventTypeSendCode");
        }

        /// <summary>
        /// Used for replies that only need an error check. A nonzero Result shows its dialog;
        /// success shows nothing.
        /// </summary>
        private void OnResultResponse(MessagePackage mp)
        {
            ResAccountCode msg = ResAccountCode.Parser.ParseFrom(mp.body);
            if (msg.Result != 0)
            {
                TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(msg.Result, null);
            }
        }

        private void OnBindResponse(MessagePackage mp)
        {
            ResAccountCode msg = ResAccountCode.Parser.ParseFrom(mp.body);
            if (msg.Result != 0)
            {
                TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(msg.Result, null);
                return;
            }
            RoleDataProxy roleData = __RoleDataProxy();
            // The command id picks which binding to mark. ResBindTempAccount, which the Facebook
            // bind uses, falls to the default case.
            switch ((COMMON_MSG_ID)mp.command)
            {
                case COMMON_MSG_ID.ResBindPhone:
                    roleData.BindingPhone = true;
                    __SaveAccount(roleData, ACCOUNT_TYPE.Phone, msg.Account, msg.Token);
                    break;
                case COMMON_MSG_ID.ResBindEmail:
                    roleData.BindingEmail = true;
                    __SaveAccount(roleData, ACCOUNT_TYPE.Email, msg.Account, msg.Token);
                    break;
                case COMMON_MSG_ID.ResBindWx:
                    roleData.BindingWeChat = true;
                    __SaveAccount(roleData, ACCOUNT_TYPE.Webchat, msg.Account, msg.Token);
                    break;
                default:
                    roleData.BindingFacebook = true;
                    __SaveAccount(roleData, ACCOUNT_TYPE.FaceBook, msg.Account, msg.Token);
                    break;
            }
            // The data is saved and announced so that panels showing binding state refresh.
            roleData.SaveData();
            EventDispatcher.TriggerEvent("RoleDataEventType.RoleDataRefreshMsg");
        }

        private void OnDeleteAccountResponse(MessagePackage mp)
        {
            ResAccountCode msg = ResAccountCode.Parser.ParseFrom(mp.body);
            if (msg.Result != 0)
            {
                TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(msg.Result, null);
                return;
            }
            // On success, the account is removed locally and the app goes back through the full
            // relogin.
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<ParentCenterProxy>().SetQuiteAccState(true);
            CleanLocalAccount();
            ReloginApp();
        }
        #endregion

        #region 角色
        public void RoleListRequest()
        {
            ReqRoleList msg = new ReqRoleList();
            msg.Channel = AppConst.GetCurChannel();
            msg.DeviceId = Common.Utils.GetDeviceUniqueIdentifier();
            msg.AppVer = AppConst.GetAppVersion();
            __SendCommon(COMMON_MSG_ID.ReqRoleList, msg);
        }

        /// <summary>
        /// From inside the game: back to the role list (e.g. to add a role).
        /// </summary>
        public void ReturnRoleListRequest()
        {
            __Send(() => __SendCommon(COMMON_MSG_ID.ReqRetureToRoleList, null));
        }

        public void RandomNameRequest(int isMale, int isUseFaceTracking)
        {
            ReqRandomName msg = new ReqRandomName();
            msg.PlatId = isMale;
            msg.Sex = isUseFaceTracking;
            __Send(() => __SendCommon(COMMON_MSG_ID.ReqRandomName, msg));
        }

        public void CreatRoleRequest(RoleData data)
        {
            ReqCreateRole msg = new ReqCreateRole();
            // The role's surface is cloned, so writing name, job and age here leaves data.surface
            // unchanged. A role without a surface gets an empty one.
            COMMON.Surface surface = data.surface != null ? data.surface.Clone() : new COMMON.Surface();
            surface.Name = data.name ?? string.Empty;
            surface.Job = (int)data.sex;
            surface.Age = data.age;
            msg.Surface = surface;
            msg.Channel = AppConst.GetCurChannel();
            msg.DeviceId = Common.Utils.GetDeviceUniqueIdentifier();
            msg.AppVer = AppConst.GetAppVersion();
            __Send(() => __SendCommon(COMMON_MSG_ID.ReqCreateRole, msg));
        }

        public void LoginRole()
        {
            // A call made while a role login is outstanding is ignored. Only the reply, a
            // successful creation, ReqLoginRoleAgain or ResetLoginedServer lets the next call
            // through.
            if (m_roleLogining)
            {
                return;
            }
            m_roleLogining = true;
            ReqLoginRole msg = new ReqLoginRole();
            // The role id is read from the current role, so callers must make the wanted role
            // current before calling.
            msg.RoleId = __RoleDataProxy().GetCurRoleDataID();
            msg.AppVer = AppConst.GetAppVersion();
            msg.DeviceId = Common.Utils.GetDeviceUniqueIdentifier();
            msg.Channel = AppConst.GetCurChannel();
            __SendCommon(COMMON_MSG_ID.ReqLoginRole, msg);
        }

        public void ReqLoginRoleAgain()
        {
            // Clears the guard first, so a retry is sent even if the earlier reply never came.
            m_roleLogining = false;
            LoginRole();
        }

        /// <summary>
        /// After the account login: the chosen role logs in, or a role is made first.
        /// </summary>
        public void EnterGame()
        {
            // Without an account login, this logs in with the saved account type first. The reply
            // chain then reaches the role list and role login on its own.
            if (!m_loginedServer)
            {
                LoginRequest(__RoleDataProxy().AccountType);
                return;
            }
            if (__RoleDataProxy().IsExistRole())
            {
                LoginRole();
                return;
            }
            // Logged in but with no role: the create-role panel opens and the login panel is
            // hidden.
            UIData data = new UIData();
            data.needHidePanelList.Add(PanelType.LoginPanel);
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.CreateRolePanel, data);
        }

        public void EnterGameScene()
        {
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<GameProxy>().OnRequestLoginGameScene((int)GameSceneType.Ocean001);
        }

        private void OnRoleListResponse(MessagePackage mp)
        {
            WaitingPanel.Close(false);
            RoleDataProxy roleDataProxy = __RoleDataProxy();
            // The roles in the reply are added to RoleDataProxy before any branch, so every path
            // below sees the server's list.
            roleDataProxy.AddRoleData(RoleList.Parser.ParseFrom(mp.body).RoleList_);
            EventDispatcher.TriggerEvent("LoginEventType.LoginSuccessMsg");

            // CreateRole opens the create-role panel and clears the guard, so the new role can log
            // in once it is made.
            if (CurLoginRoleType == LoginRoleType.CreateRole)
            {
                CurLoginRoleType = LoginRoleType.Normal;
                m_roleLogining = false;
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.CreateRolePanel, new UIData());
                return;
            }
            if (CurLoginRoleType == LoginRoleType.ChangeRole)
            {
                // The kick screen lists the roles; the one chosen there logs in.
                CurLoginRoleType = LoginRoleType.Normal;
                return;
            }
            if (roleDataProxy.IsExistRole())
            {
                // A role chosen earlier through ChangeRoleID becomes current and is then zeroed,
                // so it is used once. Otherwise the current role in RoleDataProxy logs in.
                if (ChangeRoleID != 0)
                {
                    roleDataProxy.ChangeSetCurRole(ChangeRoleID);
                    ChangeRoleID = 0;
                }
                LoginRole();
            }
            else if (m_isGuest)
            {
                // A guest with no role asks for a random name. That reply then creates a boy role
                // with the name it brings.
                m_autoCreateRole = true;
                RandomNameRequest((int)TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage(), (int)SexEnum.Boy);
            }
            else
            {
                // A non-guest with no role goes to EnterGame, which opens the create-role panel
                // because the account is already logged in.
                EnterGame();
            }
        }

        private void OnRandomNameResponse(MessagePackage mp)
        {
            ResRandomName msg = ResRandomName.Parser.ParseFrom(mp.body);
            // The flag is consumed here, so only the reply to the automatic request builds a role.
            // Every other reply goes to the name UI.
            if (m_autoCreateRole)
            {
                m_autoCreateRole = false;
                RoleData roleData = RoleData.New();
                roleData.sex = SexEnum.Boy;
                roleData.name = msg.Name;
                CreatRoleRequest(roleData);
                return;
            }
            EventDispatcher.TriggerEvent<string>("LoginEventType.RandomNameResponse", msg.Name);
        }

        private void OnCreateRoleResponse(MessagePackage mp)
        {
            ResCreateRole msg = ResCreateRole.Parser.ParseFrom(mp.body);
            // A failed creation resets the role choice on the panel and shows the error. The login
            // guard is left as it is.
            if (msg.Ret != (int)CREATE_ROLE_RESULT_TYPE.Succ)
            {
                EventDispatcher.TriggerEvent(CreateRolePanel.UIMsgResetSelectRole);
                TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(msg.Ret, null);
                return;
            }
            RoleDataProxy roleDataProxy = __RoleDataProxy();
            // The new role is added, made current and saved before LoginRole, which reads the
            // current role id. The guard is cleared so that the call is not ignored.
            roleDataProxy.AddRoleData(msg.Role);
            roleDataProxy.ChangeSetCurRole(msg.Role.RoleId);
            roleDataProxy.SaveData();
            m_roleLogining = false;
            LoginRole();
        }

        /// <summary>
        /// Role login (3010): fills the role, starts the anti-addiction timer and shows the main
        /// page; the scene address (3011) follows from the server.
        /// </summary>
        private void OnLoginRoleResponse(MessagePackage mp)
        {
            // The guard is cleared before the result is checked, so a failed reply still allows
            // another attempt.
            m_roleLogining = false;
            WaitingPanel.Close(false);
            ResLoginRole msg = ResLoginRole.Parser.ParseFrom(mp.body);
            if (msg.Result != 0)
            {
                EventDispatcher.TriggerEvent(CreateRolePanel.UIMsgResetSelectRole);
                TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(msg.Result, null);
                return;
            }
            RoleDataProxy roleDataProxy = __RoleDataProxy();
            // The role in the reply becomes current before CurRoleData is read, so Init fills that
            // role's entry.
            roleDataProxy.ChangeSetCurRole(msg.Role.RoleId);
            RoleData roleData = roleDataProxy.CurRoleData();
            roleData.Init(msg.Role, msg.Knowleage, msg.Race);
            roleDataProxy.LastRoleID = roleData.roleId;
            roleDataProxy.InitQuickSDKRoleInfo();
            roleDataProxy.SaveData();
            CurLoginSucState = LoginSucState.RoleLogined;
            Debug.Log("角色登录成功 roleId:" + roleData.roleId + " name:" + roleData.name);

            ParentCenterProxy parentCenter = TSingleton<ProxyManager>.GetInstance().GetProxyByType<ParentCenterProxy>();
            // The timers start only when neither one exists, so a relogin does not start a second
            // pair.
            if (parentCenter.m_studyTimerID == 0 && parentCenter.m_restTimerID == 0)
            {
                parentCenter.InitAddictionEvent();
            }

            // Panels are swapped only from the login screen. A relogin from inside the game keeps
            // its UI but still raises the refresh events.
            if (TSingletonM<Main>.GetInstance().CurGameState == GameState.Login)
            {
                UIData data = new UIData();
                data.needHidePanelList.Add(PanelType.LoginPanel);
                data.needHidePanelList.Add(PanelType.CreateRolePanel);
                data.needHidePanelList.Add(PanelType.KickUserPanel);
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.MainPagePanel, data);
            }
            EventDispatcher.TriggerEvent("RoleDataEventType.RoleDataRefreshMsg");
            EventDispatcher.TriggerEvent("LoginEventType.ShowMainPagePanel");
        }
        #endregion

        #region 网络
        /// <summary>
        /// Offline mode: offers to go online again (route request on the login screen, a common
        /// server reconnect elsewhere).
        /// </summary>
        public void ReconnectNetwork()
        {
            DialogAction action = new DialogAction();
            // The first button reconnects: from the login screen it asks the route layer for a
            // common server, and elsewhere it goes through NetworkProxy. The second button's
            // action is empty.
            action.Add("100004", () =>
            {
                if (TSingletonM<Main>.GetInstance().CurGameState == GameState.Login)
                {
                    EventDispatcher.TriggerEvent(RouteEventType.GetCommonServerRequest);
                }
                else
                {
                    TSingleton<ProxyManager>.GetInstance().GetProxyByType<NetworkProxy>().OnReconnectCommonServerRequest();
                }
            });
            action.Add("100002", () => { });
            TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(10003, action);
        }

        /// <summary>
        /// Drops both connections and the login, then goes back to the login scene and its main
        /// page, which checks the version and logs in again.
        /// </summary>
        public void ReloginApp()
        {
            // Disconnect comes first and the parked request is dropped, so nothing queued for the
            // old connection is sent after the relogin starts.
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<NetworkProxy>().Disconnect();
            ResetLoginedServer();
            m_afterConnect = null;
            TSingletonM<CustomScenesManager>.GetInstance().GoBackLoginSceneAndReCheckVersion(() =>
            {
                TSingletonM<CustomScenesManager>.GetInstance().ReLoadMainSceneFromLogin(null, true);
            });
        }

        public static string GetMacAddress()
        {
            return GameProxy.GetMacAddress();
        }

        /// <summary>
        /// Runs a common-server request now when connected, otherwise after the route request has
        /// found and connected the common server. Nothing is sent while the servers are down.
        /// </summary>
        private void __Send(Action send)
        {
            // The server-down check comes first. The request is dropped rather than parked, and
            // the notice panel shows NoticeContent.
            if (IsServerDown)
            {
                WaitingPanel.Close(false);
                UIData data = new UIData();
                data.data = new object[] { NoticeContent, null };
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.NoticeServerDownPanel, data);
                return;
            }
            if (m_commonConnected)
            {
                send();
                return;
            }
            // Only one request can wait. A second call made before the connection replaces the
            // first, which is then never sent.
            m_afterConnect = send;
            EventDispatcher.TriggerEvent(RouteEventType.GetCommonServerRequest);
        }

        private void __OnCommonServerConnected()
        {
            m_commonConnected = true;
            // The slot is emptied before the request runs, so the same request cannot run twice.
            // Because m_commonConnected is already true, any __Send it makes goes out at once.
            Action send = m_afterConnect;
            m_afterConnect = null;
            if (send != null)
            {
                send();
            }
        }

        private void __SendAccountCode(COMMON_MSG_ID id, string account, string code, string password)
        {
            ReqAccountCode msg = __AccountCode(account, code, password);
            __Send(() => __SendCommon(id, msg));
        }

        private ReqAccountCode __AccountCode(string account, string code, string password)
        {
            ReqAccountCode msg = new ReqAccountCode();
            // Protobuf string fields reject null, so a null account, code or password becomes an
            // empty string.
            msg.Account = account ?? string.Empty;
            msg.Code = code ?? string.Empty;
            msg.Password = password ?? string.Empty;
            return msg;
        }

        private void __SendCommon(COMMON_MSG_ID id, Google.Protobuf.IMessage message)
        {
            MessagePackage mp = GetMessagePackage((ushort)id, message);
            // Every request built here goes to the common-server send event. Game-server requests,
            // as in EnterGameScene's path, use a different event.
            EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToCommonServerRequest, mp);
        }

        private RoleDataProxy __RoleDataProxy()
        {
            return TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
        }
        #endregion
    }
}
