// Stand-in for the game's route server (route request -> common server address) and common (account) server: heart config, account/guest login, register, role list, random name, create and login role, scene address, account online time, delete and take back, reconnect, WeChat prepay orders (paid only through the billing stand-in).
using System;
using Account;
using CLIENT;
using COMMON;
using ROLE;

namespace ServerStandIn
{
    public class RouteServer : FrameServer
    {
        private readonly Func<int> m_commonPort;

        public RouteServer(World world, Func<int> commonPort) : base(world)
        {
            m_commonPort = commonPort;
        }

        /// <summary>
        /// Every route request is answered with the common server's address.
        /// </summary>
        protected override void Handle(FrameConnection connection, ushort command, byte[] body)
        {
            ROUTER.ResGetIp res = new ROUTER.ResGetIp();
            res.Ip = "127.0.0.1";
            res.Port = (uint)m_commonPort();
            connection.Send((ushort)COMMON_MSG_ID.ResGaemIpPort, res);
        }
    }

    public partial class CommonServer : FrameServer
    {
        public const int KickLoginElsewhere = 1;
        public const int ErrAccountExists = 10004;
        public const int ErrNoAccount = 10005;
        public const int ErrWrongCode = 10006;
        public const int ErrNoRole = 10009;
        public const int ErrAlreadyOwned = 10008;

        private readonly Func<int> m_gamePort;
        private readonly Func<int> m_httpPort;

        public CommonServer(World world, Func<int> gamePort, Func<int> httpPort) : base(world)
        {
            m_gamePort = gamePort;
            m_httpPort = httpPort;
        }

        private partial class Session
        {
            public StandInAccount Account;
            public DateTime Since;
        }

        /// <summary>
        /// The logged-in account is online: today counts as one of its days, and the time since
        /// the last count is added to its seconds.
        /// </summary>
        private static void CountOnline(Session session)
        {
            if (session.Account == null)
            {
                return;
            }
            DateTime now = DateTime.UtcNow;
            ulong seconds = (ulong)(now - session.Since).TotalSeconds;
            session.Account.OnlineSeconds += seconds;
            session.Since = session.Since.AddSeconds(seconds);
            if (!session.Account.OnlineDays.Contains(World.Today()))
            {
                session.Account.OnlineDays.Add(World.Today());
            }
        }

        private static void StartOnline(Session session, StandInAccount account)
        {
            session.Account = account;
            session.Since = DateTime.UtcNow;
            CountOnline(session);
        }

        protected override void Closed(FrameConnection connection)
        {
            Session session = connection.Tag as Session;
            if (session != null)
            {
                CountOnline(session);
                session.Account = null;
            }
        }

        protected override void Handle(FrameConnection connection, ushort command, byte[] body)
        {
            Session session = connection.Tag as Session;
            if (session == null)
            {
                session = new Session();
                connection.Tag = session;
            }
            CountOnline(session);
            switch ((COMMON_MSG_ID)command)
            {
                case COMMON_MSG_ID.ReqClientHeartConfig:
                    ResClientHeartConfig config = new ResClientHeartConfig();
                    config.Open = 1;
                    config.Frequency = 5000;
                    config.Timeout = 3;
                    connection.Send((ushort)COMMON_MSG_ID.ResClientHeartConfig, config);
                    break;
                case COMMON_MSG_ID.ReqCommonHeartBeat:
                    connection.Send((ushort)COMMON_MSG_ID.ResCommonHeartBeat, null);
                    break;
                case COMMON_MSG_ID.ReqCreateTempAccount:
                    StandInAccount guest = m_world.NewGuest();
                    ResCreateTempAccount temp = new ResCreateTempAccount();
                    temp.Account = guest.Name;
                    temp.Token = guest.Password;
                    connection.Send((ushort)COMMON_MSG_ID.ResCreateTempAccount, temp);
                    break;
                case COMMON_MSG_ID.ReqLoginAccount:
                    LoginAccount(connection, session, ReqLoginAccount.Parser.ParseFrom(body));
                    break;
                case COMMON_MSG_ID.ReqCreatePhone:
                    CreateAccount(connection, COMMON_MSG_ID.ResCreatePhone, (int)ACCOUNT_TYPE.Phone, ReqAccountCode.Parser.ParseFrom(body));
                    break;
                case COMMON_MSG_ID.ReqCreateEmail:
                    CreateAccount(connection, COMMON_MSG_ID.ResCreateEmail, (int)ACCOUNT_TYPE.Email, ReqAccountCode.Parser.ParseFrom(body));
                    break;
                case COMMON_MSG_ID.ReqIsPhoneValid:
                    Valid(connection, COMMON_MSG_ID.ResIsPhoneValid, (int)ACCOUNT_TYPE.Phone, ReqAccountCode.Parser.ParseFrom(body));
                    break;
                case COMMON_MSG_ID.ReqIsEmailValid:
                    Valid(connection, COMMON_MSG_ID.ResIsEmailValid, (int)ACCOUNT_TYPE.Email, ReqAccountCode.Parser.ParseFrom(body));
                    break;
                case COMMON_MSG_ID.ReqPhoneAuthenticcode:
                case COMMON_MSG_ID.ReqNewPhoneAuthenticcode:
                    SendCode(connection, (COMMON_MSG_ID)(command + 1), (int)ACCOUNT_TYPE.Phone, session, ReqAccountCode.Parser.ParseFrom(body));
                    break;
                case COMMON_MSG_ID.ReqEmailAuthenticcode:
                    SendCode(connection, COMMON_MSG_ID.ResEmailAuthenticcode, (int)ACCOUNT_TYPE.Email, session, ReqAccountCode.Parser.ParseFrom(body));
                    break;
                case COMMON_MSG_ID.ReqBindPhone:
                    Bind(connection, session, COMMON_MSG_ID.ResBindPhone, (int)ACCOUNT_TYPE.Phone, ReqAccountCode.Parser.ParseFrom(body));
                    break;
                case COMMON_MSG_ID.ReqBindEmail:
                    Bind(connection, session, COMMON_MSG_ID.ResBindEmail, (int)ACCOUNT_TYPE.Email, ReqAccountCode.Parser.ParseFrom(body));
                    break;
                case COMMON_MSG_ID.ReqDeleteAccount:
                    DeleteAccount(connection, session, ReqAccountCode.Parser.ParseFrom(body));
                    break;
                case COMMON_MSG_ID.ReqTakeBackAccount:
                    TakeBackAccount(connection, session, ReqAccountCode.Parser.ParseFrom(body));
                    break;
                case COMMON_MSG_ID.ReqRoleList:
                case COMMON_MSG_ID.ReqRetureToRoleList:
                    if (session.Account != null)
                    {
                        RoleList list = new RoleList();
                        foreach (StandInRole role in session.Account.Roles)
                        {
                            list.RoleList_.Add(role.Surface);
                        }
                        connection.Send((ushort)(command + 1), list);
                    }
                    break;
                case COMMON_MSG_ID.ReqRandomName:
                    ResRandomName name = new ResRandomName();
                    name.Name = m_world.RandomName(ReqRandomName.Parser.ParseFrom(body).PlatId);
                    connection.Send((ushort)COMMON_MSG_ID.ResRandomName, name);
                    break;
                case COMMON_MSG_ID.ReqCreateRole:
                    if (session.Account != null)
                    {
                        StandInRole created;
                        ResCreateRole res = new ResCreateRole();
                        res.Ret = m_world.CreateRole(session.Account, ReqCreateRole.Parser.ParseFrom(body).Surface ?? new Surface(), out created);
                        if (created != null)
                        {
                            res.Role = created.Surface;
                        }
                        connection.Send((ushort)COMMON_MSG_ID.ResCreateRole, res);
                    }
                    break;
                case COMMON_MSG_ID.ReqLoginRole:
                    LoginRole(connection, session, ReqLoginRole.Parser.ParseFrom(body).RoleId);
                    break;
                case COMMON_MSG_ID.ReqWechatPrpay:
                    if (session.Account != null)
                    {
                        RECHARGE.ReqWeixinPay pay = RECHARGE.ReqWeixinPay.Parser.ParseFrom(body);
                        RECHARGE.ResWeixinPay prepay = new RECHARGE.ResWeixinPay();
                        prepay.SdkType = pay.SdkType;
                        prepay.Xml = "<xml><appid>" + pay.Channel + "</appid><account>" + session.Account.Id + "</account><product>" + pay.ProductId + "</product><device>" + pay.Device + "</device></xml>";
                        connection.Send((ushort)COMMON_MSG_ID.ResWechatPrpay, prepay);
                    }
                    break;
                case COMMON_MSG_ID.ReqJoinMatch:
                    JoinMatch(connection, session, QUESTION.ReqJoinMatch.Parser.ParseFrom(body).Id);
                    break;
                case COMMON_MSG_ID.ReqReconnectCommon:
                    Reconnect(connection, session, ReqReconnectCommon.Parser.ParseFrom(body));
                    break;
                default:
                    Console.Error.WriteLine("common server stand-in: no reply for " + (COMMON_MSG_ID)command);
                    break;
            }
        }

        /// <summary>
        /// Guests log in with their token, registered accounts with their password. A second
        /// login of the same account kicks the first connection.
        /// </summary>
        private void LoginAccount(FrameConnection connection, Session session, ReqLoginAccount req)
        {
            ResLoginAccount res = new ResLoginAccount();
            StandInAccount account = m_world.FindAccount(req.Type, req.Account);
            if (account == null)
            {
                res.Result = (int)LOGIN_ACCOUNT_RESULT_TYPE.NoAccount;
            }
            else if (account.Password != req.Token)
            {
                res.Result = req.Type == (int)ACCOUNT_TYPE.Temp ? (int)LOGIN_ACCOUNT_RESULT_TYPE.ErrToken : (int)LOGIN_ACCOUNT_RESULT_TYPE.Password;
            }
            if (res.Result != 0)
            {
                connection.Send((ushort)COMMON_MSG_ID.ResLoginAccount, res);
                return;
            }

            foreach (FrameConnection other in Connections())
            {
                Session otherSession = other.Tag as Session;
                if (other != connection && otherSession != null && otherSession.Account == account)
                {
                    KickReason kick = new KickReason();
                    kick.Reason = KickLoginElsewhere;
                    other.Send((ushort)COMMON_MSG_ID.NotifyKickUser, kick);
                    CountOnline(otherSession);
                    otherSession.Account = null;
                }
            }
            StartOnline(session, account);
            res.AccountId = account.Id;
            res.Type = account.Type;
            res.Account = account.Name;
            res.Token = account.Password;
            res.BindingPhone = account.BindingPhone;
            res.BindingEmail = account.BindingEmail;
            res.BindingWechat = account.BindingWeChat;
            res.BindingFacebook = account.BindingFacebook;
            res.RechargeUrl = "http://127.0.0.1:" + m_httpPort() + "/recharge";
            connection.Send((ushort)COMMON_MSG_ID.ResLoginAccount, res);
        }

        private void CreateAccount(FrameConnection connection, COMMON_MSG_ID resId, int type, ReqAccountCode req)
        {
            ResAccountCode res = new ResAccountCode();
            StandInAccount account = string.IsNullOrEmpty(req.Password) ? null : m_world.AddAccount(type, req.Account, req.Password);
            if (account == null)
            {
                res.Result = ErrAccountExists;
            }
            else
            {
                res.Account = account.Name;
                res.Token = account.Password;
            }
            connection.Send((ushort)resId, res);
        }

        private void Valid(FrameConnection connection, COMMON_MSG_ID resId, int type, ReqAccountCode req)
        {
            ResAccountCode res = new ResAccountCode();
            res.Account = req.Account;
            res.Result = m_world.FindAccount(type, req.Account) == null ? 0 : ErrAccountExists;
            connection.Send((ushort)resId, res);
        }

        /// <summary>
        /// The code is kept on the account that asked for it (the named one, else the logged-in
        /// one); binding or deleting must give it back.
        /// </summary>
        private void SendCode(FrameConnection connection, COMMON_MSG_ID resId, int type, Session session, ReqAccountCode req)
        {
            ResAccountCode res = new ResAccountCode();
            StandInAccount account = m_world.FindAccount(type, req.Account) ?? session.Account;
            if (account == null)
            {
                res.Result = ErrNoAccount;
            }
            else
            {
                account.Code = m_world.NewCode();
                res.Account = req.Account;
                res.Code = int.Parse(account.Code);
            }
            connection.Send((ushort)resId, res);
        }

        private void Bind(FrameConnection connection, Session session, COMMON_MSG_ID resId, int type, ReqAccountCode req)
        {
            ResAccountCode res = new ResAccountCode();
            if (session.Account == null)
            {
                res.Result = ErrNoAccount;
            }
            else if (m_world.AddAccount(type, req.Account, req.Password) == null)
            {
                res.Result = ErrAccountExists;
            }
            else
            {
                StandInAccount bound = m_world.FindAccount(type, req.Account);
                bound.Roles = session.Account.Roles;
                if (type == (int)ACCOUNT_TYPE.Phone)
                {
                    session.Account.BindingPhone = bound.BindingPhone = true;
                }
                else
                {
                    session.Account.BindingEmail = bound.BindingEmail = true;
                }
                res.Account = bound.Name;
                res.Token = bound.Password;
            }
            connection.Send((ushort)resId, res);
        }

        private void DeleteAccount(FrameConnection connection, Session session, ReqAccountCode req)
        {
            ResAccountCode res = new ResAccountCode();
            StandInAccount account = session.Account;
            if (account == null)
            {
                res.Result = ErrNoAccount;
            }
            else if (account.Code == null || account.Code != req.Code)
            {
                res.Result = ErrWrongCode;
            }
            else
            {
                account.DeletedRoles.AddRange(account.Roles);
                account.Roles.Clear();
                account.Code = null;
            }
            connection.Send((ushort)COMMON_MSG_ID.ResDeleteAccount, res);
        }

        /// <summary>
        /// With the code sent to it, a deleted account (the named one, else the logged-in one)
        /// gets its roles back.
        /// </summary>
        private void TakeBackAccount(FrameConnection connection, Session session, ReqAccountCode req)
        {
            ResAccountCode res = new ResAccountCode();
            res.Account = req.Account;
            StandInAccount account = m_world.FindAccount((int)ACCOUNT_TYPE.Phone, req.Account) ?? m_world.FindAccount((int)ACCOUNT_TYPE.Email, req.Account) ?? session.Account;
            if (account == null)
            {
                res.Result = ErrNoAccount;
            }
            else if (account.Code == null || account.Code != req.Code)
            {
                res.Result = ErrWrongCode;
            }
            else
            {
                account.Roles.AddRange(account.DeletedRoles);
                account.DeletedRoles.Clear();
                account.Code = null;
            }
            connection.Send((ushort)COMMON_MSG_ID.ResTakeBackAccount, res);
        }

        /// <summary>
        /// Role login: the role's saved state, then the address and ticket of the game server.
        /// </summary>
        private void LoginRole(FrameConnection connection, Session session, ulong roleId)
        {
            StandInRole role = session.Account == null ? null : session.Account.Roles.Find(r => r.Surface.RoleId == roleId);
            ResLoginRole res = new ResLoginRole();
            if (role == null)
            {
                res.Result = ErrNoRole;
                connection.Send((ushort)COMMON_MSG_ID.ResLoginRole, res);
                return;
            }
            session.Role = role;
            res.Role = new RoleBaseInfo();
            res.Role.RoleId = roleId;
            res.Role.Scene = role.Scene;
            res.Role.Pos = role.Pos;
            res.Role.Surface = role.Surface;
            res.Knowleage = new RoleKnowledgeInfo();
            res.Knowleage.Level = role.Level;
            res.Knowleage.Exp = role.Exp;
            res.Knowleage.Coin = role.Coin;
            res.Race = new ROLE.RaceInfo();
            res.Race.Star = role.Star;
            connection.Send((ushort)COMMON_MSG_ID.ResLoginRole, res);
            connection.Send((ushort)COMMON_MSG_ID.NotifySceneServerAddr, SceneAddressFor(connection, role));
            if (!role.LoginDays.Contains(World.Today()))
            {
                role.LoginDays.Add(World.Today());
            }
            AccountDay online = new AccountDay();
            online.AccountDay_ = (ulong)session.Account.OnlineDays.Count;
            online.AccountTime = session.Account.OnlineSeconds;
            connection.Send((ushort)COMMON_MSG_ID.NotifyAccountOnlineInfo, online);
        }

        private SceneAddress SceneAddressFor(FrameConnection connection, StandInRole role)
        {
            SceneAddress address = new SceneAddress();
            address.ConnId = connection.Id;
            address.Session = m_world.OpenSession(role);
            address.Ip = "127.0.0.1";
            address.Port = (uint)m_gamePort();
            return address;
        }

        private void Reconnect(FrameConnection connection, Session session, ReqReconnectCommon req)
        {
            ResReconnect res = new ResReconnect();
            StandInRole role = m_world.FindSession(req.Session);
            if (role == null)
            {
                res.Ret = ErrNoRole;
            }
            else
            {
                StartOnline(session, m_world.AccountOf(role));
                session.Role = role;
                res.Game = SceneAddressFor(connection, role);
            }
            connection.Send((ushort)COMMON_MSG_ID.ResReconnectCommon, res);
        }
    }
}
