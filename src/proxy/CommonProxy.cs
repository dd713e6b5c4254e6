/*
 * Handles role and account server messages: name, sex and age changes, the study report, error
 * codes, kicks and account online info. AddNotify subscribes each handler on the EventDispatcher,
 * keyed by the numeric message ID as a string. RemoveNotify must mirror it with the same keys and
 * methods. Requests are wrapped by GetMessagePackage and sent by raising the network send event.
 * The matching handler later parses the body with the generated Parser, updates the current role
 * in RoleDataProxy and raises a refresh event. In console mode the name change is applied locally
 * and the study report request is skipped.
 */
using System;
using Core;
using COMMON;
using ROLE;
using UI;
using CLIENT;
using UnityEngine;
using Core.Network;
using Account;

namespace proxy
{
    /// <summary>
    /// The constant names lack "Error", but their string values contain it.
    /// </summary>
    public class CommonEventType
    {
        public const string DialogCancel = "CommonEventType.ErrorDialogCancel";
        public const string DialogConfirm = "CommonEventType.ErrorDialogConfirm";
    }

    public class CommonProxy : ProxyBase
    {
        /// <summary>
        /// Age from the most recent ChangeAgeRequest. OnChangeAgeResponse applies this value rather
        /// than anything in the reply, so a second request sent before the first reply arrives
        /// decides the result.
        /// </summary>
        private uint m_age;
        public CommonProxy() : base()
        {
        }

        public override void Init()
        {
            base.Init();
        }

        public override void AddNotify()
        {
            base.AddNotify();

            // Each key is the ID cast to UInt16 and written as a decimal string, so an ID of 1025
            // becomes "1025". Convert.ToUInt16 throws OverflowException for values above 65535.
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(COMMON_MSG_ID.ResLoginRole).ToString(), OnLoginRoleResponse);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResGetStudyReportV2).ToString(), OnGetStudyReportV2Response);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResChangeName).ToString(), OnChangeNameResponse);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResChangeAge).ToString(), OnChangeAgeResponse);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResChangeSex).ToString(), OnChangeSexResponse);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(COMMON_MSG_ID.NotifyErrorCode).ToString(), OnErrorrResponse);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(COMMON_MSG_ID.NotifyKickUser).ToString(), OnNotifyKickUser);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(COMMON_MSG_ID.NotifyAccountOnlineInfo).ToString(), NotifyAccountOnlineInfo);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            // Removal only matches if the same key and the same method group as in AddNotify are
            // passed.
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(COMMON_MSG_ID.ResLoginRole).ToString(), OnLoginRoleResponse);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResGetStudyReportV2).ToString(), OnGetStudyReportV2Response);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResChangeName).ToString(), OnChangeNameResponse);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResChangeAge).ToString(), OnChangeAgeResponse);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResChangeSex).ToString(), OnChangeSexResponse);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(COMMON_MSG_ID.NotifyErrorCode).ToString(), OnErrorrResponse);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(COMMON_MSG_ID.NotifyKickUser).ToString(), OnNotifyKickUser);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(COMMON_MSG_ID.NotifyAccountOnlineInfo).ToString(), NotifyAccountOnlineInfo);
        }

        #region 修改名字
        public void ChangeNameRequest(string name)
        {
            // Console mode contacts no server. It writes both the role name and the surface name
            // and raises the refresh event, as OnChangeNameResponse does on success.
            if (AppConst.ConsoleGameMode)
            {
                TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData().name = name;
                TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData().surface.Name = name;
                EventDispatcher.TriggerEvent("RoleDataEventType.RoleDataRefreshMsg");
            }
            else
            {
                ChangeName data = new ChangeName();
                data.Name = name;
                var package = GetMessagePackage((int)GAME_MSG_ID.ReqChangeName, data);
                EventDispatcher.TriggerEvent("NetworkEventType.SendMessageToGameServereRequest", package);
            }
        }

        #endregion

         public void ChangeSexRequest(int sex)
        {
            Debug.LogError("ChangeSexRequest :"+sex);
            Surface data = new Surface();
            // The requested sex travels in the Job field of a Surface message.
            data.Job = sex;
            var package = GetMessagePackage((int)GAME_MSG_ID.ReqChangeSex, data);
            EventDispatcher.TriggerEvent("NetworkEventType.SendMessageToGameServereRequest", package);
        }


        public void ChangeAgeRequest(uint age)
        {
            Debug.LogError("ChangeAgeRequest :" + age);
            Surface data = new Surface();
            data.Age = age;
            // Stored because the reply is parsed as a CommonResult and the handler takes the age
            // from here.
            m_age = age;
            var package = GetMessagePackage((int)GAME_MSG_ID.ReqChangeAge, data);
            EventDispatcher.TriggerEvent("NetworkEventType.SendMessageToGameServereRequest", package);
        }

        #region 学习报告

        public void OnReqGetStudyReport()
        {
            if (AppConst.ConsoleGameMode)
            {
                // Nothing is sent, so OnGetStudyReportV2Response never runs and study data is not
                // refreshed.
                return;
            }

            Debug.LogError("ReqGetStudyReportV2");
            var package = GetMessagePackage((int)GAME_MSG_ID.ReqGetStudyReportV2, null);
            EventDispatcher.TriggerEvent("NetworkEventType.SendMessageToGameServereRequest", package);
        }

        #endregion


        #region 接收消息

        // 登录角色
        private void OnLoginRoleResponse(MessagePackage data)
        {

        }

        //学习报告
        private void OnGetStudyReportV2Response(MessagePackage data)
        {
            Debug.LogError("OnGetStudyReportV2Response");
            RoleDataProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
            StudyReportV2 msg = StudyReportV2.Parser.ParseFrom(data.body);
            // The report is merged into the current role before StudyDataRefresh lets listeners
            // read it again.
            proxy.CurRoleData().UpdateWithStudyReport(msg);
            EventDispatcher.TriggerEvent("StudyDataRefresh");
        }
        // 服务端 修改名字的回应
        private void OnChangeNameResponse(MessagePackage data)
        {
            Debug.LogError("OnChangeNameResponse");
            ResChangeName msg = ResChangeName.Parser.ParseFrom(data.body);

            // Ret 0 is the only success path, and the name applied is the one the server echoes
            // back. Any other Ret is shown as an error dialog with no actions.
            if (msg.Ret == 0)
            {
                var role = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData();
                role.name = msg.Name;
                role.surface.Name = msg.Name;
                EventDispatcher.TriggerEvent("RoleDataEventType.RoleDataRefreshMsg");
            }
            else
            {
                TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(msg.Ret, null, null, null);
            }
        }

        // 服务端 修改性别的回应
        private void OnChangeSexResponse(MessagePackage data)
        {
            Debug.LogError("OnChangeSexResponse");
            CommonResult msg = CommonResult.Parser.ParseFrom(data.body);
            var role = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData();
            // The new sex is found by toggling the current one, not by reading the reply. Each
            // response flips Boy to Girl or Girl to Boy, and Job is then kept equal to the enum
            // value.
            role.sex = (role.sex==SexEnum.Boy)?SexEnum.Girl:SexEnum.Boy;
            role.surface.Job = (int)role.sex;

            // The prefab root and asset bundle names follow the new sex, so later model loads use
            // the matching character.
            role.prefabRootStr = role.sex != SexEnum.Boy ? "Girl_an" : "Boy_an";

            role.abName = role.sex != SexEnum.Boy ? "maps_tropic01_model_girl_an" : "maps_tropic01_model_boy_an";

            // The world entity is updated only when one exists, and its model is rebuilt only when
            // the current scene is not Main.
            MyselfEntity myEntity = OceanWorldManager.GetInstance().MyselfEntity;
            if (myEntity != null)
            {
                myEntity.Sex = role.sex == SexEnum.Boy ? SexEnum.Boy : SexEnum.Girl;
                if(TSingletonM<CustomScenesManager>.GetInstance().CurGameScene != GameSceneType.Main)
                {
                    myEntity.ReCreateModelForChangeSex();
                }
            }

            EventDispatcher.TriggerEvent("RoleDataEventType.RoleDataRefreshMsg");
        }

        //服务端 修改年纪的回应
        private void OnChangeAgeResponse(MessagePackage data)
        {
            Debug.LogError("OnChangeAgeResponse");
            CommonResult msg = CommonResult.Parser.ParseFrom(data.body);
            var role = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData();
            role.age = m_age;
            role.surface.Age = m_age;

            EventDispatcher.TriggerEvent("RoleDataEventType.RoleDataRefreshMsg");
        }

        // 通用错误码处理
        private void OnErrorrResponse(MessagePackage data)
        {
            ErrorCode errorMsg = ErrorCode.Parser.ParseFrom(data.body);
            // For code 10052, the dialog's "100001" callback checks the game state when it runs
            // and goes back to the login panel unless the state is already Login. Voice 440002 is
            // also played through the speak-sound event.
            if (errorMsg.Code == 10052)
            {
                DialogAction action = new DialogAction();
                //先返回到登录界面，然后重测
                action.Add("100001", () =>
                {
                    if (TSingletonM<Main>.GetInstance().CurGameState != GameState.Login)
                    {
                        TSingletonM<CustomScenesManager>.GetInstance().GoBackLoginPanel(null);
                    }
                });
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Common.Utils.GetAssetName(CommonVoiceParse.GetVoiceByID(440002), AssetSuffixEnum.ogg), CommonVoiceParse.GetVoiceAbNameByID(440002));
                TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(errorMsg.Code, action, null, null);
            }
            else if (errorMsg.Code == 10027)
            {
                // For 10027, the stored account is cleaned first if a LoginProxy exists. "100001"
                // then opens LogoutPanel and "100002" does nothing. Params[0] is passed to the
                // dialog, so this message needs at least one parameter.
                LoginProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>();
                if (proxy != null)
                {
                    proxy.CleanLocalAccount();
                }
                DialogAction action = new DialogAction();
                action.Add("100001", () =>
                {
                    EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.LogoutPanel, new UIData());
                });
                action.Add("100002", () =>
                {
                });
                TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(errorMsg.Code, action, null, errorMsg.Params[0]);
            }
            else
            {
                // Every other code gets a plain error dialog with no actions.
                TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(errorMsg.Code, null, null, null);
            }
        }

        private void NotifyAccountOnlineInfo(MessagePackage data)
        {
            AccountDay info = AccountDay.Parser.ParseFrom(data.body);
            Debug.LogError("info.AccountDay_ =" + info.AccountDay_);
            Debug.LogError("info.AccountTime =" + info.AccountTime);
            PurchaseProxy purcheProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>();
            purcheProxy.accountDay = info.AccountDay_;
            purcheProxy.accountTime = info.AccountTime;
            OceanProxy oceanProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>();
            // The check runs inside the timer callback, so IsOpenActivity is read when the 500
            // delay ends. If the activity is closed, neither the trial notice nor the trial timer
            // starts.
            TimerHeap.AddTimer(500u, 0, () =>
            {
                if (!oceanProxy.IsOpenActivity)
                {
                    return;
                }

                purcheProxy.ShowTrailNoticePanel();
                purcheProxy.StartUserTrailTimer();
            });
        }

        private void OnNotifyKickUser(MessagePackage data)
        {
            KickReason kickReason = KickReason.Parser.ParseFrom(data.body);
            EventDispatcher.TriggerEvent("NetworkEventType.RemoveGameNetHeartBeat");

            // Runs after GoBackLoginSceneAndReCheckVersion. It reloads the main scene and shows
            // MainPagePanel with false. It then overwrites the same UIData array with the kick
            // reason to show KickUserPanel.
            Action callback = () =>
            {
                TSingletonM<CustomScenesManager>.GetInstance().ReLoadMainSceneFromLogin(null, false);
                UIData uiData = new UIData();
                uiData.data = new object[1];
                uiData.data[0] = false;
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.MainPagePanel, uiData);
                uiData.data[0] = kickReason.Reason;
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.KickUserPanel, uiData);
            };
            TSingletonM<CustomScenesManager>.GetInstance().GoBackLoginSceneAndReCheckVersion(callback);
        }
        #endregion

        #region 本地发送消息
        private void OnReqGetStudyReport_Local()
        {
            // Opens MainRoleInfoPanel locally without any network request.
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.MainRoleInfoPanel, new UIData());

        }
        #endregion
    }
}
