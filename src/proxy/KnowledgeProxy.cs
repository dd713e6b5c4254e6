/*
 * Tracks knowledge unlocking for the current role and exchanges it with the game server through
 * MessagePackage events. The unlocked ids live in the role data's knowledgeList, which every
 * writer here keeps sorted ascending. Server notifications replace the list, OnSaveBottleRequest
 * appends to it and sends a save request, and IsKnowledgeComplete and GetCurKnowledgeID read it. A
 * per-scene progress index, keyed from 10001 upward, advances on each save and is sent to the
 * server, while the server's progress notification overwrites it. Save responses clear the
 * cooldown and either open a star reward panel or raise MsgRewardStarTweenOver directly.
 */
namespace proxy
{
    using System;
    using System.Collections.Generic;
    using Core;
    using Core.Network;
    using UI;
    using UnityEngine;

    public class KnowledgeProxy : ProxyBase
    {
        public const string MsgRewardStarTweenOver = "KnowledgeProxy.MsgRewardStarTweenOver";
        public const string KnowledgeFinishDownload = "KnowledgeProxy.KnowledgeFinishDownload";
        public const string MsgKlgDownloadOpen = "KnowledgeProxy.MsgKlgDownloadOpen";
        /// <summary>
        /// Holds the last id passed to OnSaveBottleRequest outside console mode; the property also
        /// lets outside code set it.
        /// </summary>
        private int m_curUnLockID = 0;

        /// <summary>
        /// CD冷却时间
        /// </summary>
        private float m_cdTime = 0;

        /// <summary>
        /// 每日最大解锁数量
        /// </summary>
        private int m_maxDailyTime;

        //解锁进度字典
        private Dictionary<int, int> m_knowledgeMapIndex = new Dictionary<int, int>();

        /// <summary>
        /// One instance is reused by every save: the request stores startNum from the role's star
        /// count, and the response fills in endNum and the end callback.
        /// </summary>
        private RewardStarTweenData m_rewardStarData = new RewardStarTweenData();

        public int CurUnLockID
        {
            get { return m_curUnLockID; }
            set { m_curUnLockID = value; }
        }
        /// <summary>
        /// Counts down in OnUpdate, and both server handlers that touch it reset it to zero.
        /// </summary>
        public float CdTime
        {
            get { return m_cdTime; }
            set { m_cdTime = value; }
        }
        public int MaxDailyTime
        {
            get { return m_maxDailyTime; }
        }

        public RewardStarTweenData GetRewardStarTweenData
        {
            get { return m_rewardStarData; }
        }

        /// <summary>
        /// Seeds progress index 0 for the five scene keys 10001 to 10005. Dictionary.Add throws on
        /// an existing key, so Init must run only once per instance.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_knowledgeMapIndex.Add(10001, 0);
            m_knowledgeMapIndex.Add(10002, 0);
            m_knowledgeMapIndex.Add(10003, 0);
            m_knowledgeMapIndex.Add(10004, 0);
            m_knowledgeMapIndex.Add(10005, 0);
        }

        public override void Destory()
        {
            base.Destory();
        }

        /// <summary>
        /// Each message id becomes a string event name through its ushort value, so RemoveNotify
        /// must build the same strings to detach.
        /// </summary>
        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyUpdateBottle).ToString(), OnNotifyUpdateBottle);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyBottleProgress).ToString(), OnNotifyBottleProgress);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResSaveBottle).ToString(), OnSaveBottleRespone);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResSaveBottleProgress).ToString(), OnSaveBottleProgressRespone);
        }
        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyUpdateBottle).ToString(), OnNotifyUpdateBottle);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyBottleProgress).ToString(), OnNotifyBottleProgress);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResSaveBottle).ToString(), OnSaveBottleRespone);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.ResSaveBottleProgress).ToString(), OnSaveBottleProgressRespone);
        }

        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);
            // The countdown can stop slightly below zero: 0.01 minus a 0.02 frame gives -0.01,
            // after which it stays there.
            if (m_cdTime <= 0)
            {
                return;
            }
            m_cdTime -= deltaTime;
        }

        private void OnNotifyUpdateBottle(MessagePackage data)
        {
            var msgData = ROLE.AllBottle.Parser.ParseFrom(data.body);
            var roleData = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData();
            // The server's list replaces the local one completely and is then sorted, so the
            // ascending scan in GetCurKnowledgeID works.
            roleData.knowledgeList.Clear();
            for (int i = 0; i < msgData.Id.Count; i++)
            {
                roleData.knowledgeList.Add((int)msgData.Id[i]);
            }
            roleData.knowledgeList.Sort();
        }

        /// <summary>
        /// 解锁成功
        /// </summary>
        public void OnSaveBottleRequest(int id)
        {
            // Console mode only records the id locally: there is no server request, no progress
            // update and no reward data.
            if (AppConst.ConsoleGameMode)
            {
                var roleData = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData();
                roleData.knowledgeList.Add(id);
                roleData.knowledgeList.Sort();
                return;
            }

            var roleData2 = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData();

            m_curUnLockID = id;
            // Adds the id locally before any server reply, so IsKnowledgeComplete reports true at
            // once.
            roleData2.knowledgeList.Add(id);
            roleData2.knowledgeList.Sort();
            // The scene lookup always uses the Chinese table, whatever the current language. If
            // the id has no entry, the method returns after the local add without sending
            // anything.
            Knowledge_CNBean bean = ExcelParser.DataMgrBase<Knowledge_CNMgr>.instance.GetDataById(id);
            if (bean == null)
            {
                return;
            }
            List<int> tmpKlgUnLockList = new List<int>();
            // Gathers every knowledge id that shares this entry's scene; their count is where the
            // progress index wraps.
            foreach (Knowledge_CNBean item in ExcelParser.DataMgrBase<Knowledge_CNMgr>.instance.idDataDic.Values)
            {
                if (item.SenceID == bean.SenceID)
                {
                    tmpKlgUnLockList.Add(item.ID);
                }
            }
            int tmpKlgIndex;
            // A scene missing from the map gets no progress update but still gets the save request
            // below.
            if (m_knowledgeMapIndex.TryGetValue(bean.SenceID, out tmpKlgIndex))
            {
                tmpKlgIndex++;
                // With five entries in the scene, an index of 3 becomes 4. An index of 4 becomes
                // 5, which equals the count, so it becomes 5 minus 5, giving 0.
                tmpKlgIndex = tmpKlgIndex >= tmpKlgUnLockList.Count ? tmpKlgUnLockList.Count - tmpKlgIndex : tmpKlgIndex;
                m_knowledgeMapIndex[bean.SenceID] = tmpKlgIndex;
                SaveBottleProgressRequest(bean.SenceID, tmpKlgIndex);
            }
            // The star count at request time becomes the tween's start value, and the response
            // adds the award to it.
            m_rewardStarData.startNum = roleData2.star;

            var request = new ROLE.SaveBottle();
            request.RoleId = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().GetCurRoleDataID();
            request.BottleId = (uint)id;
            var msgPackage = GetMessagePackage((int)CLIENT.GAME_MSG_ID.ReqSaveBottle, request);
            EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToGameServereRequest, msgPackage);
        }

        private void OnSaveBottleRespone(MessagePackage data)
        {
            var msgData = ROLE.SaveBottle.Parser.ParseFrom(data.body);
            // Any save response clears the cooldown.
            m_cdTime = 0;
            // Award type 0 is shown as a star tween on the reward panel, and
            // MsgRewardStarTweenOver waits for its end callback. Other types raise the event
            // immediately with the same three values.
            if (msgData.AwardType == 0)
            {
                var awardNum = msgData.AwardNum;
                UIData uiData = new UIData();
                // For example, a startNum of 12 and an AwardNum of 3 give an endNum of 15.
                m_rewardStarData.endNum = m_rewardStarData.startNum + awardNum;
                m_rewardStarData.endCallBack = null;
                m_rewardStarData.endCallBack = () =>
                {
                    EventDispatcher.TriggerEvent(MsgRewardStarTweenOver, msgData.AwardType, msgData.AwardId
                        , msgData.RepeateStar);
                };
                uiData.data = new object[] { m_rewardStarData };
                EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, PanelType.RewardPanel, uiData);
            }
            else
            {
                EventDispatcher.TriggerEvent(MsgRewardStarTweenOver, msgData.AwardType, msgData.AwardId, 
                    msgData.RepeateStar);
            }
        }

        private void OnNotifyBottleProgress(MessagePackage data)
        {
            // Analytics points are recorded on every progress notification, before parsing.
            DataStatisticsManager.SetPointData("NotifyBottleProgress", PointDataType.Guide, InterfaceType.PayInterface);
            YouMengManager.SetGuideData("NotifyBottleProgress");
            var msgData = ROLE.AllBottleProgress.Parser.ParseFrom(data.body);
            m_maxDailyTime =msgData.DayNum;
            m_cdTime = 0;
            Debug.Log("OnNotifyBottleProgress CDTime = "+ m_cdTime);
            for (int i = 0; i < msgData.Progress.Count; i++)
            {
                // Server types start at 1 while map keys start at 10001, so type 1 maps to 10001
                // and type 3 to 10003. Keys not yet in the map are added rather than ignored.
                if (m_knowledgeMapIndex.ContainsKey(msgData.Progress[i].Type + 10001-1))
                {
                    m_knowledgeMapIndex[msgData.Progress[i].Type + 10001 - 1] = msgData.Progress[i].Index;
                }
                else
                {
                    m_knowledgeMapIndex.Add(msgData.Progress[i].Type + 10001 - 1, msgData.Progress[i].Index);
                }
            }
        }
        /// <summary>
        /// 保存漂流瓶任务进度
        /// </summary>
        private void SaveBottleProgressRequest(int type, int index)
        {
            // Reverses the key mapping in OnNotifyBottleProgress, so key 10003 is sent as type 3.
            type = type - 10001 + 1;
            var request = new ROLE.BottleProgress();
            request.Type = type;
            request.Index = index;
            var msgPackage = GetMessagePackage((int)CLIENT.GAME_MSG_ID.ReqSaveBottleProgress, request);
            EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToGameServereRequest, msgPackage);
        }

        private void OnSaveBottleProgressRespone(MessagePackage data)
        {
        }

        /// <summary>
        /// 检测是否解锁
        /// </summary>
        public bool IsKnowledgeUnLock(int id)
        {
            // VIP and SVIP unlock every id. Otherwise only ids up to 5 are free, so for a non-VIP
            // role 5 is unlocked and 6 is not.
            var PurchaseProxy = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>();
            if (PurchaseProxy.CurVipType == VipType.SVip || PurchaseProxy.CurVipType == VipType.Vip)
            {
                return true;
            }
            if (id <= 5)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检测是否领取
        /// </summary>
        public bool IsKnowledgeComplete(int id)
        {
            // Linear scan over knowledgeList.
            var roleData2 = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData();
            // Returns true on the first match, so duplicate entries in the list do not change the
            // result.
            for (int i = 0; i < roleData2.knowledgeList.Count; i++)
            {
                if (id == roleData2.knowledgeList[i])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取当前解锁id
        /// </summary>
        public int GetCurKnowledgeID()
        {
            // Walks the sorted list counting up from 1. With [1, 2, 4], the count reaches 3 at
            // entry 2 and misses 4, so 3 is returned as the first gap.
            int curID = 1;
            var roleData2 = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData();
            for (int i = 0; i < roleData2.knowledgeList.Count; i++)
            {
                //获取当前解锁id
                if (curID == roleData2.knowledgeList[i])
                {
                    curID++;
                }
            }
            // Once every id from 1 to 50 is taken, a random id is chosen instead. Random.Next
            // excludes its upper bound, so the result falls between 1 and 49.
            if (curID > 50)
            {
                System.Random seed = new System.Random();
                curID = seed.Next(1, 50);
            }

            return curID;
        }

        public void AddDailyTime()
        {
            // Raises the daily limit by one locally; the next progress notification overwrites it
            // with the server's DayNum.
            m_maxDailyTime++;
        }
    }
}
