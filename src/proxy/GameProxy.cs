/*
 * Moves the client into game scenes and keeps the server in step with progress made while offline.
 * Outgoing requests are packed by GetMessagePackage and handed to the network layer by firing
 * SendMessageToGameServereRequest. Server replies arrive as events named by their message id and
 * reach the private handlers registered in AddNotify. After the scene-server login reply, stored
 * topic and guide progress is uploaded and ReqFinishSaveOffline is sent; its reply sets
 * IsFinishSave, and while that stays true later login replies skip the upload. In console mode no
 * request is sent, and the enter-scene notification is raised locally instead.
 */
using System;
using System.Collections.Generic;
using Core;
using Core.Network;
using ROLE;
using CLIENT;
using Scene;
using purchase;
using Umeng;
using UnityEngine;
using Google.Protobuf;
using System.Linq;
using Activity;
using UI;

/// <summary>
/// Event name holding a constant; GameProxy listens for it and answers with ReqSceneLoadingFinish.
/// </summary>
public class GameSceneEventsType
{
    ///请求加载场景进度成功
    public const string NotifyServerLoadingSceneFinish = "NotifyServerLoadingSceneFinish";
}

namespace proxy
{
    public class GameProxy : ProxyBase
    {
        /// <summary>
        /// Scene id from the latest NotifyEnterScene, cast to GameSceneType to choose which loader
        /// runs.
        /// </summary>
        private int m_sceneId;
        /// <summary>
        /// Set from the ResEnterScene reply or by the local request path. It is passed to
        /// LoadOceanScene and then reset to 0; loading a non-ocean scene leaves it unchanged.
        /// </summary>
        private int m_fishId;
        /// <summary>
        /// Becomes true once ResFinishSaveOffline arrives and stops __OnLoginSceneServerResponse
        /// from uploading again. Init resets it to false for each new proxy instance.
        /// </summary>
        bool m_isFinishSave;
        /// <summary>
        /// Updated only when a NotifyEnterScene carries Pos or Direction; otherwise the previous
        /// values stay.
        /// </summary>
        UnityEngine.Vector3 m_rolePosition;
        UnityEngine.Vector3 m_roleDirection;
        public Vector3 RolePosition { get => m_rolePosition; }
        public Vector3 RoleDirection { get => m_roleDirection; }

        public bool IsFinishSave
        {
            get { return m_isFinishSave; }
            set { m_isFinishSave = value; }
        }

        public GameProxy() : base()
        {
        }

        public override void Init()
        {
            base.Init();
            // A freshly created proxy starts unsaved, so its first scene-server login reply
            // performs the upload.
            IsFinishSave = false;
        }

        public override void AddNotify()
        {
            EventDispatcher.AddEventListener(GameSceneEventsType.NotifyServerLoadingSceneFinish, __OnNotifyGameSeverLoadingSceneFinish);
            // Server message events are named by the message id converted to ushort and written as
            // a decimal string. RemoveNotify builds the same names so each listener can be
            // detached.
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResLoginSceneServer).ToString(), __OnLoginSceneServerResponse);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyEnterScene).ToString(), __OnReceiveLoginGameSceneResponse);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResEnterScene).ToString(), __OnEnterGameSceneResponse);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResFinishSaveOffline).ToString(), __OnResFinishSaveOffline);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyAllTopic).ToString(), NotifyAllTopicRep); 
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyAllTopicStep).ToString(), OnNotifyAllTopicStep);
        }

        public override void RemoveNotify()
        {
            // Mirrors AddNotify one for one; a handler added there but not removed here would stay
            // attached after this proxy is destroyed.
            EventDispatcher.RemoveEventListener(GameSceneEventsType.NotifyServerLoadingSceneFinish, __OnNotifyGameSeverLoadingSceneFinish);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResLoginSceneServer).ToString(), __OnLoginSceneServerResponse);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyEnterScene).ToString(), __OnReceiveLoginGameSceneResponse);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResEnterScene).ToString(), __OnEnterGameSceneResponse);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResFinishSaveOffline).ToString(), __OnResFinishSaveOffline);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyAllTopicStep).ToString(), OnNotifyAllTopicStep);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyAllTopic).ToString(), NotifyAllTopicRep);
        }

        /// <summary>
        /// 请求登录游戏场景
        /// </summary>
        public void OnRequestLoginGameScene(int sceneId, int fishId = 0)
        {
            // Console mode never contacts the server and fakes the enter-scene notification
            // instead.
            if (AppConst.ConsoleGameMode)
            {
                OnRequestLoginGameScene_Local(sceneId, fishId);
                return;
            }
            GuideContentProxy guideContentProxy = ProxyManager.GetInstance().GetProxyByType<GuideContentProxy>();
            // An unfinished GUIDE_TOPIC_CLOSETO flow is force-completed before leaving, with its
            // waiting step marked first and then the flow itself.
            if (!guideContentProxy.IsFinishGuideFlow(GuideEventType.GUIDE_TOPIC_CLOSETO))
            {
                guideContentProxy.OnGMFinishGuideEventFlow(GuideEventType.GUIDE_TOPIC_CLOSETO_WAITING);
                guideContentProxy.OnGMFinishGuideEventFlow(GuideEventType.GUIDE_TOPIC_CLOSETO);
            }
            var reqEnterScene = new ReqEnterScene();
            reqEnterScene.SceneId = sceneId;
            reqEnterScene.Fish = fishId;
            // The reply's Fish value is stored in m_fishId by __OnEnterGameSceneResponse, and the
            // next ocean scene load uses it.
            MessagePackage messagepackage = GetMessagePackage((int)CLIENT.GAME_MSG_ID.ReqEnterScene, reqEnterScene);
            EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToGameServereRequest, messagepackage);
        }

        /// <summary>
        /// 请求登录游戏场景（传送门专用）
        /// </summary>
        public void OnRequestLoginGameSceneByMapDoor(string doorName, int mapId)
        {
            if (AppConst.ConsoleGameMode)
            {
                // Locally, mapId stands in as the scene id and no fish is passed; doorName plays
                // no part.
                OnRequestLoginGameScene_Local(mapId, 0);
                return;
            }
            GuideContentProxy guideContentProxy = ProxyManager.GetInstance().GetProxyByType<GuideContentProxy>();
            if (!guideContentProxy.IsFinishGuideFlow(GuideEventType.GUIDE_TOPIC_CLOSETO))
            {
                guideContentProxy.OnGMFinishGuideEventFlow(GuideEventType.GUIDE_TOPIC_CLOSETO_WAITING);
                guideContentProxy.OnGMFinishGuideEventFlow(GuideEventType.GUIDE_TOPIC_CLOSETO);
            }

            // Only the door name goes into the Transport message; mapId is used only on the
            // console-mode path.
            var reqTransport = new Transport();
            reqTransport.Id = doorName;
            MessagePackage messagepackage = GetMessagePackage((int)CLIENT.GAME_MSG_ID.ReqTransfer, reqTransport);
            EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToGameServereRequest, messagepackage);
        }

        /// <summary>
        /// 回到主界面
        /// </summary>
        public void BackToMainPage()
        {
            Debug.Log("BackToMainPage");
            // Sent with no body; only the message id matters.
            MessagePackage messagepackage = GetMessagePackage((int)CLIENT.GAME_MSG_ID.NotifyBackToMainPage, null);
            EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToGameServereRequest, messagepackage);
        }

        /// <summary>
        /// 退出游戏场景
        /// </summary>
        public void ExitGameSceneRequest()
        {
            Debug.Log("ExitGameSceneRequest");
            MessagePackage messagepackage = GetMessagePackage((int)CLIENT.GAME_MSG_ID.ReqExitFb, null);
            EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToGameServereRequest, messagepackage);

        }

        /// <summary>
        /// 场景服务器加载场景完成
        /// </summary>
        private void __OnNotifyGameSeverLoadingSceneFinish()
        {
            // With no server in console mode there is nobody to tell that loading finished.
            if (AppConst.ConsoleGameMode)
            {
                return;
            }
            Debug.Log("__OnNotifyGameSeverLoadingSceneFinish");
            MessagePackage messagePackage = GetMessagePackage((int)GAME_MSG_ID.ReqSceneLoadingFinish, null);
            EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToGameServereRequest, messagePackage);
        }

        /// <summary>
        /// 登录游戏服成功
        /// </summary>
        private void __OnLoginSceneServerResponse(MessagePackage data)
        {
            Debug.Log("IsFinishSave" + IsFinishSave);
            //第一阶段打点数据需求
            DataStatisticsManager.SetPointData("ResLoginSceneServer", PointDataType.Guide, InterfaceType.PayInterface);

            YouMengManager.SetGuideData("ResLoginSceneServer");
            if (IsFinishSave)
            {
                return;
            }
            if (Core.TSingletonM<Main>.GetInstance().CurGameState == GameState.Login)
            {
                // The waiting panel opens only when arriving from the login state and is closed in
                // __OnResFinishSaveOffline.
                WaitingPanel.Open(2, true, 0.5f);
            }

            RoleData roleData = ProxyManager.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData();
            if (roleData.topicList != null)
            {
                Debug.Log("当前需要同步课题数量: " + roleData.topicList.Count);
                // Topics go up in batches of 100. For example, 250 topics give CeilToInt(2.5) = 3
                // batches covering [0,100), [100,200) and [200,250). An empty list gives 0 batches
                // and sends nothing.
                int sendCount = Mathf.CeilToInt((float)roleData.topicList.Count / 100);
                Debug.Log("需要同步次数: " + sendCount);
                for (int i = 0; i < sendCount;)
                {
                    int start = i * 100;
                    int end = (i + 1) * 100;
                    // The last batch ends at Count instead of the next multiple of 100, so a
                    // partial batch does not read past the list.
                    if (i + 1 == sendCount)//最后一条
                    {
                        end = roleData.topicList.Count;
                    }
                    // Each batch is built into a SaveTopic and sent as ReqSaveTopic.
                    SaveTopic saveTopic = new SaveTopic();
                    for (int j = start; j < end; j++)
                    {
                        saveTopic.Topic.Add(roleData.topicList[j]);
                        Debug.Log("同步" + roleData.topicList[j].TopicId + " ; " + roleData.topicList[j].PractiseStep + " ; " + roleData.topicList[j].Star);
                    }
                    MessagePackage saveTopicM = GetMessagePackage((int)GAME_MSG_ID.ReqSaveTopic, saveTopic);
                    EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToGameServereRequest, saveTopicM);
                    // The counter advances at the end of the body, so the log below shows a
                    // 1-based batch number. The count it prints is the end index, which adds up
                    // across batches, not the size of the batch.
                    i++;
                    Debug.Log("第" + i + "同步, 数量为：" + end);
                }
            }

            if (roleData.guideStepList != null)
            {
                Debug.Log("当前需要同步新手步骤数量：" + roleData.guideStepList.Count);
                if (roleData.guideStepList.Count > 0)
                {
                    // All guide steps go in a single message without batching; an empty list sends
                    // nothing.
                    NewGuidData newGuidData = new NewGuidData();
                    for (int i = 0; i < roleData.guideStepList.Count; i++)
                    {
                        newGuidData.Step.Add(roleData.guideStepList[i]);
                    }
                    MessagePackage saveGuideM = GetMessagePackage((int)GAME_MSG_ID.ReqSaveNewGuid, newGuidData);
                    EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToGameServereRequest, saveGuideM);
                }
            }

            Debug.LogError("ReqFinishSaveOffline");
            // The local lists are cleared and role data is saved before the finish request. The
            // finish request is fired after every save request above.
            roleData.ClearConsoleGameModeList();
            DataStatisticsManager.SetPointData("ReqFinishSaveOffline", PointDataType.Guide, InterfaceType.PayInterface);

            YouMengManager.SetGuideData("ReqFinishSaveOffline");

            ProxyManager.GetInstance().GetProxyByType<RoleDataProxy>().SaveData();
            MessagePackage messagePackage = GetMessagePackage((int)CLIENT.GAME_MSG_ID.ReqFinishSaveOffline, null);
            EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToGameServereRequest, messagePackage);
        }

        /// <summary>
        /// 回复提前保存离线数据完成
        /// </summary>
        private void __OnResFinishSaveOffline(MessagePackage data)
        {
            //第一阶段打点数据需求
            DataStatisticsManager.SetPointData("ResFinishSaveOffline", PointDataType.Guide, InterfaceType.PayInterface);

            YouMengManager.SetGuideData("ResFinishSaveOffline");


            // Closes the panel opened by the login reply, whether or not it was opened.
            WaitingPanel.Close(false);
            //请求遮罩状态
            ProxyManager.GetInstance().GetProxyByType<GiftProxy>().RequestMaskinfo();
            ClothesProxy _clothesProxy = ProxyManager.GetInstance().GetProxyByType<ClothesProxy>();
            _clothesProxy.WardrobeRequest();

            // Set before purchase setup and the later requests, so a scene-server login reply
            // arriving after this point skips the upload.
            IsFinishSave = true;
            TSingleton<PurchaseManager>.GetInstance().Init();
            Debug.Log("GetMacAddress() =" + GetMacAddress());
            //活动相关
            ProxyManager.GetInstance().GetProxyByType<ActivityProxy>().ReqGetVipActivity(true);
            //调用统计用户账户接口
            if (ProxyManager.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData().roleId == 0)
            {
                GA.ProfileSignIn(GameProxy.GetMacAddress());
            }
            else
            {
                GA.ProfileSignIn(ProxyManager.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData().roleId.ToString());
            }
        }


        /// <summary>
        /// Returns the hardware address of the first adapter that either has the description "en0"
        /// or has a non-empty address, so an "en0" adapter later in the list is never reached. The
        /// address is in PhysicalAddress.ToString form, uppercase hex with no separators. If no
        /// adapter qualifies, the result is the empty string.
        /// </summary>
        public static string GetMacAddress()
        {
            string physicalAddress = "";
            System.Net.NetworkInformation.NetworkInterface[] adapters = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();

            foreach (System.Net.NetworkInformation.NetworkInterface adapter in adapters)
            {
                Debug.Log(adapter.Description);
                if (adapter.Description == "en0")  //裸机en0是本机可连接互联网的网卡
                {
                    physicalAddress = adapter.GetPhysicalAddress().ToString();
                    break;
                }
                else
                {
                    physicalAddress = adapter.GetPhysicalAddress().ToString();
                    if (physicalAddress != "")
                    {
                        break;
                    }
                }
            }
            return physicalAddress;
        }

        /// <summary>
        /// 收到进入游戏场景服务请求回应
        /// </summary>
        private void __OnReceiveLoginGameSceneResponse(MessagePackage data)
        {
            //第一阶段打点数据需求
            DataStatisticsManager.SetPointData("NotifyEnterScene", PointDataType.Guide, InterfaceType.PayInterface);

            YouMengManager.SetGuideData("NotifyEnterScene");
            // Handles both the server notification and the message built by
            // OnRequestLoginGameScene_Local, which carries only SceneId.
            ChangeScene sceneInfo = ChangeScene.Parser.ParseFrom(data.body);
            m_sceneId = sceneInfo.SceneId;
            if (sceneInfo.Pos != null)
            {
                m_rolePosition = new Vector3(sceneInfo.Pos.X, sceneInfo.Pos.Y, sceneInfo.Pos.Z);
            }
            if (sceneInfo.Direction != null)
            {
                m_roleDirection = new Vector3(sceneInfo.Direction.X, sceneInfo.Direction.Y, sceneInfo.Direction.Z);
            }
            GameSceneType nextLoadScene = (GameSceneType)m_sceneId;
            Debug.Log("通知切换场景ID:" + nextLoadScene + " 当前场景：" + TSingletonM<CustomScenesManager>.GetInstance().CurGameScene);

            // Only the five ocean scenes record the map-load point, may restore the player model,
            // and consume m_fishId. Ids that match no branch load nothing.
            if (nextLoadScene == GameSceneType.Ocean001
                || nextLoadScene == GameSceneType.Ocean002
                || nextLoadScene == GameSceneType.Ocean003
                || nextLoadScene == GameSceneType.Ocean004
                || nextLoadScene == GameSceneType.Ocean005
                )
            {
                //第一阶段打点数据需求
                DataStatisticsManager.SetPointData("StartLoadMap1", PointDataType.Guide, InterfaceType.PayInterface);

                YouMengManager.SetGuideData("StartLoadMap1");
                if (__CheckSwitchMapType(nextLoadScene))
                {
                    __RecoverInSwitchScene();
                }
                TSingletonM<CustomScenesManager>.GetInstance().LoadOceanScene(nextLoadScene, m_fishId);
                m_fishId = 0;
            }
            else if (nextLoadScene == GameSceneType.Battle)
            {
                TSingletonM<CustomScenesManager>.GetInstance().LoadBattleScene();
            }
            else if (nextLoadScene == GameSceneType.Race || nextLoadScene == GameSceneType.Race2)
            {
                TSingletonM<CustomScenesManager>.GetInstance().LoadRaceScene(nextLoadScene);
            }
            else if (nextLoadScene == GameSceneType.DeepSeaBoss)
            {
                TSingletonM<CustomScenesManager>.GetInstance().LoadDeepSeaBossScene(nextLoadScene);
            }
            else if (nextLoadScene == GameSceneType.OceanLandBoss)
            {
                TSingletonM<CustomScenesManager>.GetInstance().LoadOceanLandBossScene(GameSceneType.OceanLandBoss);
            }

            // Runs after every notification, including ids for which nothing was loaded.
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }

        /// <summary>
        /// 切换场景重置某些需重置的资源
        /// </summary>
        private void __RecoverInSwitchScene()
        {
            //切换场景回复玩家模型状态
            MyselfEntity myself = OceanWorldManager.GetInstance().MyselfEntity;
            if (myself != null)
            {
                myself.RecoverPlayerModel();
            }
        }

        /// <summary>
        /// 检查是否发生了在城镇和海洋间切换的情况
        /// </summary>
        private bool __CheckSwitchMapType(GameSceneType targetScene)
        {
            // Compares two id ranges: below 10004, and 10004 up to but not including 20101. It
            // returns true only when the current and target scenes sit on opposite sides. For
            // example, current 10005 and target 10001 give true, current 10001 and target 10002
            // give false, and current 20101 and target 10001 give false because 20101 is in
            // neither range.
            bool isSwitch = false;
            int curTargetScene = (int)targetScene;
            int curScene = (int)TSingletonM<CustomScenesManager>.GetInstance().CurGameScene;
            if (curTargetScene < 10004 && curScene >= 10004 && curScene < 20101)
            {
                isSwitch = true;
            }

            if (curTargetScene >= 10004 && curTargetScene < 20101 && curScene < 10004)
            {
                isSwitch = true;
            }

            return isSwitch;
        }

        /// <summary>
        /// 进入游戏场景回复
        /// </summary>
        /// <param name="data"></param>
        private void __OnEnterGameSceneResponse(MessagePackage data)
        {
            ResEnterScene resEnterScene = ResEnterScene.Parser.ParseFrom(data.body);
            // The fish id is stored even when Ret reports failure; a non-zero Ret only logs an
            // error.
            m_fishId = resEnterScene.Fish;
            if (resEnterScene.Ret != 0)
            {
                Debug.LogError("登录游戏服失败");
            }
        }

        /// <summary>
        /// 请求登录游戏场景
        /// </summary>
        private void OnRequestLoginGameScene_Local(int sceneId, int fishId = 0)
        {
            // Builds a ChangeScene with only a scene id and raises it under the same event name
            // the server reply uses, so __OnReceiveLoginGameSceneResponse handles it. Because it
            // carries no Pos or Direction, the stored position and direction are kept.
            m_fishId = fishId;
            RoleData roleData = ProxyManager.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData();
            ChangeScene sceneInfo = new ChangeScene();
            sceneInfo.SceneId = sceneId;
            MessagePackage messagepackage = GetMessagePackage<ChangeScene>((int)GAME_MSG_ID.NotifyEnterScene, sceneInfo);
            EventDispatcher.TriggerEvent<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyEnterScene).ToString(), messagepackage);
        }

        private void NotifyAllTopicRep(MessagePackage data)
        {
            // For each entry, the star count is written to award[GameId] of that topic's practice
            // data, and the data is stored back in the role's practiceDataDic.
            RspTopicMainData spzt = RspTopicMainData.Parser.ParseFrom(data.body);
            Debug.LogError("StarData:" + spzt.StarData.Count);
            var roleData = ProxyManager.GetInstance().GetProxyByType<RoleDataProxy>();
            var practiceData = ProxyManager.GetInstance().GetProxyByType<PracticeMainProxy>();
            var length = spzt.StarData.Count;
            for (int i = 0; i < length; i++)
            {
                TopicStar topicStar = spzt.StarData[i];
                uint tid = topicStar.TopicId;
                uint gameid = topicStar.GameId;

                PracticeData pd = practiceData.GetPracticeData((int)tid);
                // Entries with GameId 8 or higher are dropped before award is indexed; the
                // practice data has already been fetched at that point.
                if (gameid >= 8) continue;
                pd.award[gameid] = (int)topicStar.Star;
                roleData.CurRoleData().practiceDataDic[(int)tid] = pd;
                practiceData.SetTopicStarData(topicStar);
            }
            // The change event fires and role data is saved once after the loop, even when the
            // list is empty.
            EventDispatcher.TriggerEvent(PracticeMainEventType.MsgPracticeItemStateChange);

            roleData.SaveData();
        }

        /// <summary>
        /// 新课堂没有通知过打开步骤的课题类型
        /// </summary>
        private void OnNotifyAllTopicStep(MessagePackage data)
        {
            Debug.LogError("OnNotifyAllTopicStep");
            // Only lets PracticeMainProxy check the step for each topic and game id; nothing is
            // saved and no event is fired.
            List<TopicStar> starList = RspTopicMainData.Parser.ParseFrom(data.body).StarData.ToList();
            var practiceData = ProxyManager.GetInstance().GetProxyByType<PracticeMainProxy>();
            for (int i = 0; i < starList.Count; i++)
            {
                TopicStar topicStar = starList[i];
                uint tid = topicStar.TopicId;
                uint gameid = topicStar.GameId;

                PracticeData pd = practiceData.GetPracticeData((int)tid);
                practiceData.CheckParcticeStep(pd, gameid);
            }
        }
    }
}
