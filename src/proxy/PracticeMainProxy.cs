// 集中管理练习的各种状态，以及各种奖励的存储和发送

using System;
using System.Collections.Generic;
using Common;
using Core;
using Core.Network;
using ExcelParser;
using proxy;
using CLIENT;
using ROLE;
using UI;
using UnityEngine;
using System.Linq;

namespace proxy
{
    /// <summary>
    /// Keeps each topic's practice progress (steps, awards, finish flags) in the role data held by
    /// RoleDataProxy, exchanges topic and mini-game star messages with the game server, and picks
    /// the games a topic shows. Most state is keyed by m_curID, so it must be set through
    /// EnterPractice or CurID before the step and reward methods are used.
    /// </summary>
    public class PracticeMainProxy : ProxyBase
    {
        // Step ids sent with SendCompleteTopicStep, as TOPIC_STEP numbers them.
        public enum ID_BaseStep
        {
            TOPIC_ID_BaseStep_WordReadlist = TOPIC_STEP.Word,
        }

        private int m_curID;
        public int CurID
        {
            get { return m_curID; }
            set { m_curID = value; }
        }

        /// <summary>
        /// True when EnterPractice created a fresh record for the topic and false when it resumed
        /// one. SetAutoLearn can override it.
        /// </summary>
        private bool m_isAutoLearn;
        private bool m_bEnterTask = true;
        public bool bEnterTask
        {
            get { return m_bEnterTask; }
            set { m_bEnterTask = value; }
        }

        /// <summary>
        /// The step the current topic is on. EnterPractice starts it at the record's maxStep, and
        /// ChangePracticeState moves it one step on.
        /// </summary>
        private PracticeStep m_curState;
        
        private RoleDataProxy m_roleDataProxy;

        /// <summary>
        /// Ids of map-10001 topics that no map-10001 topic names as its precondition, that is, the
        /// last topic of each chain. Init fills it.
        /// </summary>
        List<int> m_learnWayEndList = new List<int>();

        /// <summary>
        /// Topics sent with ReqSaveTopic but not yet acknowledged, keyed by Datetime. They are
        /// resent after a reconnect and removed when ResSaveTopic lists their Datetime.
        /// </summary>
        Dictionary<ulong, Topic> m_messageBuffer = new Dictionary<ulong, Topic>();

        //key地图id ，value 该地图下的主题id列表
        Dictionary<int, List<int>> m_TopicIdDic = new Dictionary<int, List<int>>();


        /// <summary>
        /// Ids of topics that have practice records, refreshed on NotifyUpdateTopic. NextTopicId
        /// walks it cyclically.
        /// </summary>
        List<int> AllTopicIdList = new List<int>();


        TopicConfigMgr TopicConfigMgr = new TopicConfigMgr();

        #region 自动切换地图相关
        /// <summary>
        /// Set by SetJumpMapTopic and consumed once when the scene-loading-finish event arrives.
        /// </summary>
        private bool m_IsStepMapTopic = false;
        private int m_NextTopicId = 0;
        #endregion

        //开始进入游戏之前的海洋世界对应的关卡 主题 知识点数据
        List<GameWarp> GamePointDataList = new List<GameWarp>();   //代表主题进入的每个游戏的数据
        //key游戏id  value 数据
        Dictionary<int, TopicStar> TopicStarDataDic = new Dictionary<int, TopicStar>();  



        //当前主题信息
        TopicBean CurrentTopicConf;


        //当前进行的知识点id;
        private int m_CurrentGamePoint = 0;
        public bool IsEnterFromMain = false;//是否是从mainFrom进入主题

        /// <summary>
        /// Order matters: TopicConfigMgr is initialised and the role proxy fetched before the topic
        /// tables are read.
        /// </summary>
        public override void Init()
        {
            base.Init();

            TopicConfigMgr.Init();

            m_roleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();

            List<int> TempStep = new List<int>();
            List<int> TempStage = new List<int>();
            // 先找寻出所有不在后置条件里的101造物主 视频， 再插入数据
            foreach (KeyValuePair<object, IDataBean> pair in TopicMgr.instance.idDataDic)
            {
                var temp = (TopicBean)pair.Value;
                if (temp.Map != 10001)
                    continue;
                TempStage.Add(temp.ID);
                TempStep.Add(temp.Precondition);
            }

            bool isTrue = true;
            // A topic is kept only if its id never appears among the preconditions. Example: A
            // (pre 0), B (pre A) and C (pre B) leave only C.
            for (int i = 0; i < TempStage.Count; i++)
            {
                for (int j = 0; j < TempStep.Count; j++)
                {
                    if (TempStage[i] == TempStep[j])
                    {
                        isTrue = false;
                        break;
                    }
                }
                if (isTrue)
                {
                    m_learnWayEndList.Add(TempStage[i]);
                }
                isTrue = true;
            }


            // Cleared first so that a repeated Init does not add every topic to the map lists
            // twice.
            m_TopicIdDic.Clear();
            __ClassifyTopicByMapId();

            m_IsStepMapTopic = false;
            m_NextTopicId = 0;

        }

        public override void Destory()
        {
            base.Destory();
            TopicConfigMgr.Destroy();
        }

        

        /// <summary>
        /// Server messages are dispatched under their numeric GAME_MSG_ID as a string. RemoveNotify
        /// must unregister the same handler under each name.
        /// </summary>
        public override void AddNotify()
        {
            base.AddNotify();
            ushort response = Convert.ToUInt16(GAME_MSG_ID.NotifyUpdateTopic);
            EventDispatcher.AddEventListener<MessagePackage>(response.ToString(), OnNotifyUpdateTopic);
            ushort response2 = Convert.ToUInt16(GAME_MSG_ID.ResSaveTopic);
            EventDispatcher.AddEventListener<MessagePackage>(response2.ToString(), OnSaveTopicRespone);
            EventDispatcher.AddEventListener("NetWorkEventType.ReConnectGameServerSuccess", OnReConnectGameServerSuccess);
           

            ushort response3 = Convert.ToUInt16(GAME_MSG_ID.NotifyEnterTopic);
            EventDispatcher.AddEventListener<MessagePackage>(response3.ToString(), OnNotifyEnterTopic);


            ushort response4 = Convert.ToUInt16(GAME_MSG_ID.ResSettlementTopic);
            EventDispatcher.AddEventListener<MessagePackage>(response4.ToString(), OnRepSettlementTopic);
            ushort response5 = Convert.ToUInt16(GAME_MSG_ID.ResCompleteTopicStep);
            EventDispatcher.AddEventListener<MessagePackage>(response5.ToString(), OnRepCompleteTopicStep);
            EventDispatcher.AddEventListener("NotifyServerLoadingSceneFinish", __OnNotifyGameSeverLoadingSceneFinish);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            ushort response = Convert.ToUInt16(GAME_MSG_ID.NotifyUpdateTopic);
            EventDispatcher.RemoveEventListener<MessagePackage>(response.ToString(), OnNotifyUpdateTopic);
            ushort response2 = Convert.ToUInt16(GAME_MSG_ID.ResSaveTopic);
            EventDispatcher.RemoveEventListener<MessagePackage>(response2.ToString(), OnSaveTopicRespone);
            EventDispatcher.RemoveEventListener("NetWorkEventType.ReConnectGameServerSuccess", OnReConnectGameServerSuccess);

            ushort response3 = Convert.ToUInt16(GAME_MSG_ID.NotifyEnterTopic);
            EventDispatcher.RemoveEventListener<MessagePackage>(response3.ToString(), OnNotifyEnterTopic);


            ushort response4 = Convert.ToUInt16(GAME_MSG_ID.ResSettlementTopic);
            EventDispatcher.RemoveEventListener<MessagePackage>(response4.ToString(), OnRepSettlementTopic);
            ushort response5 = Convert.ToUInt16(GAME_MSG_ID.ResCompleteTopicStep);
            EventDispatcher.RemoveEventListener<MessagePackage>(response5.ToString(), OnRepCompleteTopicStep);
            EventDispatcher.RemoveEventListener("NotifyServerLoadingSceneFinish", __OnNotifyGameSeverLoadingSceneFinish);
        }
        //通知主题完成度的
        void OnNotifyUpdateTopic(MessagePackage data)
        {
            //完成主题的id集合，以及完成知识点的id
            AllTopic allTopic = AllTopic.Parser.ParseFrom(data.body);

            for (int i = 0; i < allTopic.Topic.Count; i++)
            {
                // GetPracticeData creates a record for any topic the role has not seen yet.
                PracticeData newData = GetPracticeData((int)allTopic.Topic[i].Id);
                // The server's PractiseStep is one lower than the local step index, the reverse of
                // FinishPracticGetAward's step - 1. Example: PractiseStep 2 marks finishStep[3].
                int finishStepId = (((int)allTopic.Topic[i].PractiseStep) + 1);
                // The finish flag is set for every step inside the flag array. A step above
                // maxStep also raises maxStep.
                if ((finishStepId) < newData.finishStep.Length)
                    newData.finishStep[finishStepId] = 1;
                if (finishStepId > (int)newData.maxStep)
                    newData.maxStep = (PracticeStep)finishStepId;
                //是否 完成所有的主题
                bool isEnd = true;
                // Steps 1 through Max − 1 must all be flagged for the topic to become Max; step 0
                // is not checked.
                for (int j = 1; j < (int)PracticeStep.Max; j++)
                {
                    if (newData.finishStep[j] <= 0)
                    {
                        isEnd = false;
                        break;
                    }
                }
                if (isEnd == true)
                    newData.maxStep = PracticeStep.Max;
            }
            // Rebuilt after the loop, so the list includes records created above. Its order
            // follows the dictionary's enumeration.
            AllTopicIdList.Clear();
            AllTopicIdList.AddRange(m_roleDataProxy.CurRoleData().practiceDataDic.Keys.ToList());
        }

        /// <summary>
        /// In console mode the topic is only appended to topicList and is never buffered or sent.
        /// Otherwise it is buffered before sending so it can be resent on reconnect. A second topic
        /// with an already buffered Datetime makes Dictionary.Add throw.
        /// </summary>
        void OnSaveTopicReq(Topic topic)
        {
            if (AppConst.ConsoleGameMode)
            {
                m_roleDataProxy.CurRoleData().topicList.Add(topic);
                return;
            }
            m_messageBuffer.Add(topic.Datetime, topic);

            SaveTopic req = new SaveTopic();
            req.Topic.Add(topic);
            MessagePackage package = GetMessagePackage((int)GAME_MSG_ID.ReqSaveTopic, req);
            EventDispatcher.TriggerEvent<MessagePackage>("NetworkEventType.SendMessageToGameServereRequest", package);
        }

        /// <summary>
        /// Drops each Datetime the server confirms; Datetimes not in the buffer are ignored.
        /// </summary>
        void OnSaveTopicRespone(MessagePackage data)
        {
            ResSaveTopic topic = ResSaveTopic.Parser.ParseFrom(data.body);
            for (int i = 0; i < topic.Datetime.Count; i++)
            {
                ulong time = topic.Datetime[i];
                if (m_messageBuffer.ContainsKey(time))
                {
                    m_messageBuffer.Remove(time);
                }

            }
        }

        /// <summary>
        /// Discards all unacknowledged topics, so a later reconnect resends nothing.
        /// </summary>
        public void ClearMegBuffer()
        {
            m_messageBuffer.Clear();
        }

        /// <summary>
        /// Resends each buffered topic as its own SaveTopic. Entries stay until the matching
        /// ResSaveTopic arrives.
        /// </summary>
        void OnReConnectGameServerSuccess() {
            foreach(KeyValuePair<ulong,Topic> pair in m_messageBuffer)
            {
                Topic topic = pair.Value;
                SaveTopic req = new SaveTopic();
                req.Topic.Add(topic);
                MessagePackage package = GetMessagePackage((int)GAME_MSG_ID.ReqSaveTopic, req);
                EventDispatcher.TriggerEvent<MessagePackage>("NetworkEventType.SendMessageToGameServereRequest", package);
            }
        }

        //跳转到海洋的某个主题
        public void SetJumpMapTopic(bool setTopic, int topicId)
        {
            m_IsStepMapTopic = setTopic;
            m_NextTopicId = topicId;
        }

        /// <summary>
        /// The flag is cleared at once, so one SetJumpMapTopic causes one jump. The jump runs 2 s
        /// later; if it throws, a warning is logged and m_NextTopicId keeps its value.
        /// </summary>
        private void __OnNotifyGameSeverLoadingSceneFinish()
        {
            Debug.LogError("__OnNotifyGameSeverLoadingSceneFinish");
            if (m_IsStepMapTopic)
            {
                m_IsStepMapTopic = false;
                //步骤MAP主题跳转, 2秒后运行跳转计时器
                uint timerid = 0;
                timerid = Core.TimerHeap.AddTimer(2000, 0, () =>
                {
                    try
                    {
                        OceanWorldManager.GetInstance().MyselfEntity.Jump2TopicReq(m_NextTopicId, true);
                        m_NextTopicId = 0;
                        // timerid is assigned before the callback can run, so the closure removes
                        // its own timer.
                        Core.TimerHeap.DelTimer(timerid);
                    }
                    catch (Exception e)
                    {
                        Debug.LogWarning(" switch scene to jump topic： " + e);
                    }
                });
            }
            
        }

        /// <summary>
        /// 点击 练习进入 练习界面
        /// </summary>
        /// <param name="id">当前打开的主题id</param>
        public void EnterPractice(int id)
        {
            m_curID = id;
            PracticeData data;
            // An existing record resumes at its maxStep with auto learn off. A new record starts
            // at None with auto learn on, flags step None as finished, and is stored before the
            // topic request goes out.
            if (m_roleDataProxy.CurRoleData().practiceDataDic.TryGetValue(m_curID, out data))
            {
                m_isAutoLearn = false;
                m_curState = data.maxStep;
            }
            else
            {
                m_isAutoLearn = true;
                m_curState = PracticeStep.None;
                data = new PracticeData();
                data.maxStep = m_curState;
                data.finishStep[(int)m_curState] = 1;
                m_roleDataProxy.CurRoleData().practiceDataDic.Add(m_curID, data);
            }
            // Sends the enter-topic request for m_curID and records the first topic if none is
            // set.
            EnterNewTopic();
        }

        public void SetPracticeState(PracticeStep newState)
        {
            m_curState = newState;
        }

        /// <summary>
        /// 获取自动学习状态
        /// </summary>
        /// <returns></returns>
        public bool GetAutoLearn()
        {
            return m_isAutoLearn;
        }
        /// <summary>
        /// 设置自动学习状态
        /// </summary>
        /// <param name="isOn"></param>
        /// <returns></returns>
        public void SetAutoLearn(bool isOn)
        {
            m_isAutoLearn = isOn;
        }
        /// <summary>
        /// 切换练习状态，在视频界面或者问答奖励界面确定无误后才转
        /// </summary>
        /// <returns>是否可正常跳转下一阶段</returns>
        public bool ChangePracticeState()
        {
            // Refuses when the topic is at Max or the next step is already flagged; otherwise
            // advances m_curState and maxStep by one. Example: from None it moves to Video, fires
            // the item-state event and saves. m_curState moves before the record lookup, so with
            // no record the state still advances while false is returned.
            PracticeStep step = GetPracticeProgress(m_curID);

            if (step == PracticeStep.Max)
                return false;

            if (IsFinishState((PracticeStep)((int)m_curState + 1)))
                return false;

            m_curState = (PracticeStep)((int)m_curState + 1);

            PracticeData data = null;
            if (!m_roleDataProxy.CurRoleData().practiceDataDic.TryGetValue(m_curID, out data))
            {
                return false;
            }

            data.maxStep += 1;
            if(m_curState == PracticeStep.Video || m_curState == PracticeStep.Max)
            {
                EventDispatcher.TriggerEvent("PracticeMainEventType.OnPracticeItemStateChange");
                //刷新练习列表
            }
                
            m_roleDataProxy.SaveData();

            return true;
        }
        /// <summary>
        /// 存储练习状态，在播放视频结束和问答结束时调用
        /// </summary>
        /// <returns></returns>
        public bool SavePracticeState()
        {
            // Flags m_curState as finished and returns true only when this leaves every step from
            // 1 to the array's end flagged. At that point the topic becomes Max and the item-state
            // event fires. It returns false with no record or when the topic is already Max, and
            // saves in every other case.
            PracticeData data = null;
            if(!m_roleDataProxy.CurRoleData().practiceDataDic.TryGetValue(m_curID, out data))
            {
                return false;
            }
            //已经完成所有学习计划
            if (data.maxStep == PracticeStep.Max)
                return false;
            data.finishStep[(int)m_curState] = 1;
            bool isEnd = true;
            for(int i = 1; i < data.finishStep.Length; i++)
            {
                //只要有一个没学到就是false
                if (data.finishStep[i] <= 0)
                {
                    isEnd = false;
                    break;
                }
            }
            if (isEnd == true)
            {
                data.maxStep = PracticeStep.Max;
                EventDispatcher.TriggerEvent("PracticeMainEventType.OnPracticeItemStateChange");
            }
            m_roleDataProxy.SaveData();

            return isEnd;
        }
        /// <summary>
        /// 离开练习界面
        /// </summary>
        public void LeavePractice()
        {
        }

        /// <summary>
        /// 检测练习是否已完成
        /// </summary>
        /// <param name="curState"></param>
        /// <returns></returns>
        public bool IsFinishState(PracticeStep curState)
        {

            // A topic at Max counts every step as finished, as does any state outside 0..Max−1.
            // With no record the result is false; otherwise the step's flag decides. The check
            // reads m_curID's record, not any other topic's.
            PracticeStep step = GetPracticeProgress(m_curID);

            if (step == PracticeStep.Max)
                return true;

            PracticeData data = null;
            if (!m_roleDataProxy.CurRoleData().practiceDataDic.TryGetValue(m_curID, out data))
            {
                return false;
            }

            if (curState < 0 || curState >= PracticeStep.Max)
                return true;

            return data.finishStep[(int)curState] == 1;
           
        }
        /// <summary>
        /// 获取当前练习状态
        /// </summary>
        /// <returns></returns>
        public PracticeStep GetCurPracticeState()
        {
            return m_curState;
        }

        /// <param name="id">进度id</param>
        /// <returns></returns>
        public PracticeItemState GetPracticeItemState(int id)
        {
            // Unknown topics are Lock, finished ones LearnEnd and started ones Learning.
            TopicBean topicBean = DataMgrBase<TopicMgr>.instance.GetDataById(id);
            if (topicBean == null)
                return PracticeItemState.Lock;
            PracticeStep step = GetPracticeProgress(topicBean.ID);
            if (step == PracticeStep.None)
            {
                int learnedWayIsEnd = 0;
                // Counts the chain-end topics already at Max. When at most one of them is
                // unfinished, every unstarted topic opens (example: 3 ends with 2 finished gives 2
                // + 1 >= 3), and an empty list opens all topics. Otherwise a topic opens only if
                // it has no precondition or its precondition is finished.
                for (int i = 0; i < m_learnWayEndList.Count; i++)
                {
                    if (GetPracticeProgress(m_learnWayEndList[i]) == PracticeStep.Max)
                    {
                        learnedWayIsEnd++;
                    }
                }

                // 如果当前没有未解锁的则顺序后置为 -1不拦截;
                if (learnedWayIsEnd + 1 >= m_learnWayEndList.Count)
                {
                    return PracticeItemState.LearnBegin;
                }
                else
                {
                    //没后置条件开始学 有后置条件看后置条件是否完成
                    if (topicBean.Precondition == 0 || GetPracticeProgress(topicBean.Precondition) == PracticeStep.Max)
                        return PracticeItemState.LearnBegin;
                    else
                        return PracticeItemState.Lock;
                }


            }
            else if(step == PracticeStep.Max)
                return PracticeItemState.LearnEnd;
            else
                return PracticeItemState.Learning;
        }
        /// <summary>
        /// 打开练习主界面
        /// </summary>
        public void OpenPracticeMainPanel()
        {


            //具体跳至某个练习或播放视频或问答
            PracticeStep state = GetCurPracticeState();
            //视频播放时为 没有玩儿过视频 播放视频 
            if (state == PracticeStep.None)
            {
                // A topic at None is moved to Video before the video panel opens, and a topic at
                // Video reopens it. Later steps go to PracticeMainPanel, which also hides
                // MapPanel.
                ChangePracticeState();
                UIData practicingData = new UIData();
                practicingData.data = new object[] { m_curID };
                practicingData.needHidePanelList.Add(PanelType.OceanPanel);
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.PracticeVideoPanel, practicingData);
            }
            //其他都是视频视频播放中
            else if (state == PracticeStep.Video)
            {
                UIData practicingData = new UIData();
                practicingData.data = new object[] { m_curID };
                practicingData.needHidePanelList.Add(PanelType.OceanPanel);
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.PracticeVideoPanel, practicingData);
            }
            //之后都是问答阶段
            else
            {
                UIData practicingData = new UIData();
                practicingData.data = new object[] { m_curID };
                practicingData.needHidePanelList.Add(PanelType.MapPanel);
                practicingData.needHidePanelList.Add(PanelType.OceanPanel);
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.PracticeMainPanel, practicingData);
            }

            // firstTopicID is set only while it is 0 or less, so the first topic opened stays
            // recorded.
            if (m_roleDataProxy.CurRoleData().firstTopicID <= 0)
                m_roleDataProxy.CurRoleData().firstTopicID = m_curID;
        }

        private void EnterNewTopic()
        {
            ResEnterTopic();
            if (m_roleDataProxy.CurRoleData().firstTopicID <= 0)
                m_roleDataProxy.CurRoleData().firstTopicID = m_curID;
        }
        /// <summary>
        /// 获取某个练习的内容奖励
        /// </summary>
        /// <param name="topicID"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public int GetTargetPracticeMaxStar(int topicID, PracticeStep index)
        {
            // Returns award[index] for the topic, or 0 when there is no record.
            int symbol = 0;
            PracticeData data;
            if (m_roleDataProxy.CurRoleData().practiceDataDic.TryGetValue(topicID, out data))
            {
                symbol = data.award[(int)index];
            }
            return symbol;
        }
        /// <summary>
        /// 获取某个主题的进度
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PracticeStep GetPracticeProgress(int id)
        {
            // A topic with no record reports None, and no record is created.
            PracticeData data = new PracticeData();
            if(m_roleDataProxy.CurRoleData().practiceDataDic.TryGetValue(id, out data))
            {
                return data.maxStep;
            }
            return PracticeStep.None;
        }
        /// <summary>
        /// 获取某个主题的进度信息
        /// </summary>
        /// <param name="id">主题ID</param>
        /// <returns></returns>
        public PracticeData GetPracticeData(int id)
        {
            // Unlike GetPracticeProgress, a missing topic gets a new empty record added to the
            // role data. Later AllTopicIdList rebuilds and progress checks then see it.
            PracticeData data = new PracticeData();
            if (m_roleDataProxy.CurRoleData().practiceDataDic.TryGetValue(id, out data))
            {
                return data;
            }
            data = new PracticeData();
            m_roleDataProxy.CurRoleData().practiceDataDic.Add(id, data);
            return data;
        }

        /// <summary>
        /// 获取当前主题总星数
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int GetPracticeAllStar(int id)
        {
            // Adds three stars each for the animal, word and question flags, giving 0 to 9. Video
            // and handbook flags add nothing, and no record gives 0.
            PracticeData data = new PracticeData();
            if (m_roleDataProxy.CurRoleData().practiceDataDic.TryGetValue(id, out data))
            {
                int symbol = 0;
                if (data.isFinishAnimal) { symbol += 3; }
                if (data.isFinishWord) { symbol += 3; }
                if (data.isFinishQuestion) { symbol += 3; }
                return symbol;
            }
            return 0;
        }


        public int GetPracticeGameStar(int id, int type)
        {
           // type indexes the award array directly; no record gives 0.
           PracticeData practiceData = new PracticeData();
            if (m_roleDataProxy.CurRoleData().practiceDataDic.TryGetValue(id, out practiceData))
            {
                return practiceData.award[type];
            }
            return 0;
        }
        /// <summary>
        /// 完成一个视频或问答时，保存记录并获得奖励界面
        /// </summary>
        private void FinishPracticGetAward(PracticeStep step, float costTime, int trueCount = 0, int allCount = 0)
        {
            // Video and Handbook 1–3 save and grant the fixed amount for that step from the
            // topic's reward row. Name, Appearance and Food add to the role's answer totals and
            // get their stars from the score band. Food also grants the row's Rewards while
            // m_curState is not yet flagged finished.
            TopicRewardBean reward = DataMgrBase<TopicRewardMgr>.instance.GetDataById(m_curID);
            //保存成绩
            if (step == PracticeStep.Video)
            {
                SavePrqacticeAward(m_curID, step, reward.Num, costTime);
                //存储奖励
                m_roleDataProxy.AddGoodsWithResID(reward.VideoID, reward.Num);
            }
            else if (step == PracticeStep.Handbook_1)
            {
                SavePrqacticeAward(m_curID, step, reward.Num1, costTime);
                m_roleDataProxy.AddGoodsWithResID(reward.Teach1, reward.Num1);
            }
            else if (step == PracticeStep.Handbook_2)
            {
                SavePrqacticeAward(m_curID, step, reward.Num2, costTime);
                m_roleDataProxy.AddGoodsWithResID(reward.Teach2, reward.Num2);
            }
            else if (step == PracticeStep.Handbook_3)
            {
                SavePrqacticeAward(m_curID, step, reward.Num3, costTime);
                m_roleDataProxy.AddGoodsWithResID(reward.Teach3, reward.Num3);
            }
            else if (step == PracticeStep.Name || step == PracticeStep.Appearance || step == PracticeStep.Food)
            {
                //统计书写的结果曲线数量
                m_roleDataProxy.CurRoleData().practiceCorrectCount += trueCount;
                m_roleDataProxy.CurRoleData().practiceAllCount += allCount;
                //根据完成的百分比来计算星级存储
                IntervalReward(reward, step, costTime, trueCount, allCount);
            }

            //食物阶段奖励物
            if (step == PracticeStep.Food && !IsFinishState(m_curState))
            {
                m_roleDataProxy.AddGoodsWithResID(reward.Rewards, reward.RewardsNum);
            }

            // The star count sent comes from the score band even for Video and Handbook steps.
            // With allCount 0 the band uses 100%.
            PracticeRewardClass currentStep = GetPracticeRewardClass(trueCount, allCount);

            Topic topic = new Topic();
            topic.TopicId = (uint)m_curID;
            // Server steps are one lower than local ones; OnNotifyUpdateTopic adds the one back.
            topic.PractiseStep = (uint)step - 1;
            topic.Datetime = (ulong)Common.Utils.GetCurrentUnixTime();
            topic.Star = (uint)currentStep.RewardNum;

            OnSaveTopicReq(topic);
            
            //保存奖励数据
            m_roleDataProxy.SaveData();

        }
        /// <summary>
        /// Uses m_curState as the step, so the state must match the activity that just ended.
        /// </summary>
        public void FinishPracticGetAward( float costTime, int trueCount = 0, int allCount = 0)
        {
            FinishPracticGetAward(m_curState, costTime, trueCount, allCount);
        }

        /// <summary>
        /// 自动学习状态下奖励的加星动效
        /// </summary>
        public void AutoRewardEffectJumpNext(Action action, bool isPlay = false, int trueCount = 1, int allCount = 3)
        {
            // allCount is capped at 3 and trueCount is overwritten with it, so the stars shown
            // equal min(allCount, 3). Example: allCount 5 gives 3, and 2 gives 2.
            if (allCount > 3)
                allCount = 3;

            trueCount = allCount;
           

            PracticeRewardClass reward = new PracticeRewardClass();
            reward.RewardID = GoodsResId.star;
            reward.RewardNum = allCount;
            UIData roarPanel = new UIData();
            RewardStarTweenData rewardStar = new RewardStarTweenData();
            rewardStar.startNum = m_roleDataProxy.CurRoleData().star;
            rewardStar.endNum = m_roleDataProxy.CurRoleData().star + reward.RewardNum;
            // In console mode the tween ends at the current total, as if the stars were already
            // added.
            if (AppConst.ConsoleGameMode)
            {
                rewardStar.startNum = m_roleDataProxy.CurRoleData().star - reward.RewardNum;
                rewardStar.endNum = m_roleDataProxy.CurRoleData().star;
            }
            // When the star tween ends, the interlude is played with action and isPlay.
            rewardStar.endCallBack = () =>
            {
                PracticeInterludePanel.PlayInterlude(action, isPlay);
            };
            
            
            roarPanel.data = new object[] { rewardStar };

            
            PracticeData practiceData = null;
            if (m_roleDataProxy.CurRoleData().practiceDataDic.TryGetValue(m_curID, out practiceData))
            {
            	Debug.Log ("0");
                
                    if (practiceData.maxStep != PracticeStep.Max)
                    {
                    	Debug.Log ("1");
                        // Only a call that finishes the whole topic grants the current game
                        // point's Reword2 reward.
                        if (SavePracticeState())
                        {
                            Debug.Log ("2");
                            FinishToSaveReward();
                        }
                    }
            }
            

            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.RewardPanel, roarPanel);
            // Because trueCount equals allCount here, count is the same on both branches.
            int count = allCount;
            if (m_CurrentGamePoint == 0)
            {
                count = trueCount;
            }

            SendSelttlementReq(count);
        }

        //计算小游戏星星数目，发送主题游戏总星数包
        private void SendSelttlementReq(int count)
        {
            //判断难度阶段

            int awardCount = 3;
            // The stars sent are the game point's Reword1Num from Reward_New, and int.TryParse
            // leaves 0 when that text is not a number. Game point 0 sends count instead.
            int.TryParse(DataMgrBase<Reward_NewMgr>.instance.GetDataById(m_CurrentGamePoint).Reword1Num, out awardCount);
            if (m_CurrentGamePoint == 0)
            {
                awardCount = count;
            }

            SendTopicSelttlementReq((uint)CurID, (uint)m_CurrentGamePoint, (uint)awardCount);
        }

        /// <summary>
        /// 只得到练习奖励进而显示的背景
        /// </summary>
        /// <returns></returns>
        public PracticeRewardClass GetPracticeRewardClass(int trueCount = 0, int allCount = 0)
        {
            // The percent is trueCount / allCount × 100, since the ×100 on both sides cancels.
            // Example: 2 of 3 gives 66.67. allCount 0 counts as 100%.
            TopicRewardBean reward = DataMgrBase<TopicRewardMgr>.instance.GetDataById(m_curID);
            float persent = 100;
            if (allCount > 0)
            {
                float nt = trueCount * 100f;
                float nall = allCount * 100f;
                persent = nt / nall * 100;
            }

            // The default is 3 stars, returned when no band matches or a band string has no comma.
            PracticeRewardClass rc = new PracticeRewardClass();
            rc.RewardID = GoodsResId.star;
            rc.RewardNum = 3;

            if (!reward.PracticeReward1.Contains(","))
            {
                
                return rc;
            }
            else
            {
                // 区间3个
                string[] pr1 = reward.PracticeReward1.Split(',');
                // Each band is "upper,lower", both inclusive, tried in the order 1, 2, 3, and the
                // first band holding the percent gives its reward. Example: 66.67 misses "100,80"
                // and matches "79,50", giving band 2. A band without a comma ends the search, and
                // int.Parse throws on non-numeric parts.
                int pra1 = int.Parse(pr1[0]);
                int pra2 = int.Parse(pr1[1]);

                if (persent <= pra1 && persent >= pra2)
                {
                    rc.RewardID = reward.IntervalReward1;
                    rc.RewardNum = reward.RewardNum1;
                    return rc;
                }
                else if (!reward.PracticeReward2.Contains(","))
                {
                    return rc;
                }
                else
                {
                    pr1 = null;
                    pr1 = reward.PracticeReward2.Split(',');
                    pra1 = int.Parse(pr1[0]);
                    pra2 = int.Parse(pr1[1]);
                    if (persent <= pra1 && persent >= pra2)
                    {
                        rc.RewardID = reward.IntervalReward2;
                        rc.RewardNum = reward.RewardNum2;
                        return rc;
                    }
                    else if (!reward.PracticeReward3.Contains(","))
                    {
                        return rc;
                    }
                    else
                    {
                        pr1 = null;
                        pr1 = reward.PracticeReward3.Split(',');
                        pra1 = int.Parse(pr1[0]);
                        pra2 = int.Parse(pr1[1]);
                        if (persent <= pra1 && persent >= pra2)
                        {
                            rc.RewardID = reward.IntervalReward3;
                            rc.RewardNum = reward.RewardNum3;
                        }
                        return rc;
                    }
                }
            }

        }

        /// <summary>
        /// Saves the band's stars for the step and grants the band's item and amount.
        /// </summary>
        private void IntervalReward(TopicRewardBean bean, PracticeStep step, float costTime, int trueCount, int allCount)
        {
            //根据完成的百分比来计算星级存储

            PracticeRewardClass currentStep = GetPracticeRewardClass(trueCount, allCount);
            SavePrqacticeAward(bean.ID, step, currentStep.RewardNum, costTime, trueCount, allCount);
            m_roleDataProxy.AddGoodsWithResID(currentStep.RewardID, currentStep.RewardNum);
        }

        /// <summary>
        /// 保存某个配置阶段的奖励
        /// </summary>
        /// <param name="topicID"></param>
        /// <param name="index"></param>
        /// <param name="num"></param>
        private bool SavePrqacticeAward(int topicID, PracticeStep index, int num, float costTime, int correct = 0, int all = 0)
        {
            // Keeps the best result: award rises when num is equal or higher, and time drops when
            // it is unset (≤ 0) or beaten. Example: a stored 2 stars and 40 s plus a new 1 star in
            // 30 s keeps 2 and stores 30. Counts are added only while the step is not finished for
            // m_curID. With no record it logs an error and returns false.
            PracticeData currentData;
            if (m_roleDataProxy.CurRoleData().practiceDataDic.TryGetValue(topicID, out currentData))
            {
                if (num >= currentData.award[(int)index])
                {
                    currentData.award[(int)index] = num;
                }
                if (currentData.time[(int)index] <= 0 || costTime <= currentData.time[(int)index])
                {
                    currentData.time[(int)index] = costTime;
                }
                if(!IsFinishState(index))
                {
                    currentData.correctCount += correct;
                    currentData.allCount += all;
                }
                return true;
            }

            Debug.LogError("PracticeMainProxy.SavePrqacticeAward.data == null, topicID = " + topicID);
            return false;
        }


        //设置当前打开的知识点
        public void SetGamePoint(int index)
        {
            // Game point 0 makes settlement send the passed count instead of the table value.
            m_CurrentGamePoint = index;
        }

        /// <summary>
        /// 进入的主题的详细信息
        /// </summary>
        void ResEnterTopic()
        {
            // Sends CurID to the server; nothing is changed locally.
            ResTopicMainData resd = new ResTopicMainData();
            resd.TopicId = CurID;
            MessagePackage package = GetMessagePackage(424, resd);
            EventDispatcher.TriggerEvent<MessagePackage>("NetworkEventType.SendMessageToGameServereRequest", package);
        }

        /// <summary>
        /// 获取主题的详细信息
        /// </summary>
        /// <param name="data"></param>
        public void OnNotifyEnterTopic(MessagePackage data)
        {
            // Replaces the star map with the server's list. A repeated GameId in one reply makes
            // Add throw.
            TopicStarDataDic.Clear();
            List<TopicStar> topicStarDatas = RspTopicMainData.Parser.ParseFrom(data.body).StarData.ToList();

            for (int i = 0; i < topicStarDatas.Count; i++)
            {
                TopicStar tempData = topicStarDatas[i];
                TopicStarDataDic.Add((int)tempData.GameId, tempData);
            }

            // The game list is rebuilt before the panel opens, so GetGameData returns this topic's
            // list by then.
            InitTopicGameDataData();
            UIData topicData = new UIData();
            topicData.data = new object[] {CurID,AutoFull.Auto };

            // IsEnterFromMain is one-shot: it picks which panels hide and is cleared here.
            if (IsEnterFromMain)
            {
                IsEnterFromMain = false;
                topicData.needHidePanelList.Add(PanelType.MainPagePanel);
                topicData.needHidePanelList.Add(PanelType.ClassPanel);
            }
            else
            {
                topicData.needHidePanelList.Add(PanelType.OceanPanel);
                topicData.needHidePanelList.Add(PanelType.MapPanel);
            }
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.TopicMainPanel, topicData);
        }

        //进来时随机产生每次进来该种类的知识的某一种
        List<GameWarp> tempList = new List<GameWarp>();
        List<GameWarp> animalList = new List<GameWarp>();
        List<GameWarp> wordList = new List<GameWarp>();
        /// <summary>
        /// Builds the game list: game 0 first, then one animal-side and one word-side entry taken
        /// at m_enterIndex from the shuffled halves. m_enterIndex moves on with each call.
        /// </summary>
        void InitTopicGameDataData()
        {
            //数据格式   动物”4，5，6，8

            // 主题        说的动物 识字，对动物发生反应，观察拼读，动物识字拖拽（进入先生成大象的信息观察反应 观察拼读 动物识字的第一个）计算秒表 小游戏类型）

            GamePointDataList.Clear();

            CurrentTopicConf = TopicConfigMgr.GetCurrentTopicConf(CurID);

            string animalStr = CurrentTopicConf.AnimalID;
            string wordStr = CurrentTopicConf.WordID;
            // 4,5,6,8  1,2
            string[] animals = animalStr.Split(',');
            string[] words = wordStr.Split(',');
            string abName;
            GameWarp firstGame = new GameWarp();
            firstGame.GameId = 0;
            firstGame.GameBgName = TopicConfigMgr.GetRandomGameBg(firstGame.GameId, CurID, out abName);
            firstGame.AbName = abName;
            GamePointDataList.Add(firstGame);
            // tempList is built only while it is empty: animal ids first, then word ids from the
            // comma lists, each with a random background.
            if (tempList.Count == 0)
            {
                for (int i = 0; i < animals.Length; i++)
                {
                    GameWarp game1 = new GameWarp();
                    // Convert.ToInt32 throws on a non-numeric entry; for example, an empty config
                    // string splits into one empty part.
                    game1.GameId = Convert.ToInt32(animals[i]);
                    game1.GameBgName = TopicConfigMgr.GetRandomGameBg(game1.GameId, CurID, out abName);
                    game1.AbName = abName;
                    game1.Type = TopicGameType.AnimalGame;
                    tempList.Add(game1);
                }
                for (int i = 0; i < words.Length; i++)
                {
                    GameWarp game2 = new GameWarp();
                    game2.GameId = Convert.ToInt32(words[i]);
                    game2.GameBgName = TopicConfigMgr.GetRandomGameBg(game2.GameId, CurID, out abName);
                    game2.AbName = abName;
                    game2.Type = TopicGameType.WordGame;
                    tempList.Add(game2);
                }

            }
            
            // Reshuffles when m_enterIndex reaches Ceil(Count / 2) or either list is empty. The
            // division is integer division, done first, so 6 entries give 3.
            if (m_enterIndex == Mathf.Ceil(tempList.Count / 2) || animalList.Count == 0 || wordList.Count == 0)
            {
                List<int> dataList = new List<int>();
                dataList.AddRange(__GetRandomIndex(tempList.Count));
                animalList.Clear();
                wordList.Clear();
                // The permutation is split by value: indices below Count / 2 go to animalList and
                // the rest to wordList, in shuffled order. Example: 6 entries in the order
                // [4,1,3,0,5,2] give animalList tempList[1],[0],[2] and wordList [4],[3],[5].
                for (int i = 0; i < dataList.Count; i++)
                {
                    if (dataList[i] > dataList.Count / 2 - 1)
                        continue;
                    animalList.Add(tempList[dataList[i]]);

                }
                for (int i = 0; i < dataList.Count; i++)
                {
                    if (dataList[i] < dataList.Count / 2)
                        continue;
                    wordList.Add(tempList[dataList[i]]);
                }
                m_enterIndex = 0;

            }

            // An index past the end falls back to the first entry.
            if (m_enterIndex >= animalList.Count)
                GamePointDataList.Add(animalList[0]);
            else
                GamePointDataList.Add(animalList[m_enterIndex]);
            if (m_enterIndex >= wordList.Count)
                GamePointDataList.Add(wordList[0]);
            else
                GamePointDataList.Add(wordList[m_enterIndex]);
            m_enterIndex++;
        }
        int m_enterIndex = 0;
        /// <summary>
        /// Builds a random permutation of 0..num−1 by drawing until every value is present; num 0
        /// returns an empty list.
        /// </summary>
        List<int> __GetRandomIndex(int num)
        {
            List<int> dataList = new List<int>();

            System.Random ran = new System.Random();
            int maxNum = num;
            int count = 0;
            while (dataList.Count < maxNum)
            {
                int index = ran.Next(num);
                //如果这个数不在容中，添加入list集合中去 
                if (!dataList.Contains(index))
                    dataList.Add(index);
                count++;


            }
            
            return dataList;
        }

        /// <summary>
        /// 下个主题的id
        /// </summary>
        /// <returns></returns>
        public int NextTopicId()
        {
            // Moves CurID to the next id in AllTopicIdList, wrapping to the first. An id not in
            // the list also gives the first, and an empty list makes the indexer throw.
            int index = AllTopicIdList.IndexOf(CurID);
            Debug.Log("CurID 0:" + CurID);
            index++;
            index = index >= AllTopicIdList.Count ? 0 : index;
            CurID = AllTopicIdList[index];
            Debug.Log("CurID 1:" + CurID);
            return CurID;
        }

        //获取当前主题所属地图的id
        public int GetMapForTopicId()
        {

            // CurrentTopicConf is set by InitTopicGameDataData, so a topic must have been entered
            // first.
            return CurrentTopicConf.Map;
        }


        //获取指定地图的下一个主题的id，地图切换时的下一个主题的id
        public int GetTargetMapTopicId(int mapId, int tipicId)
        {
            // Returns the id after tipicId in that map's list, wrapping to the first. A topic not
            // in the list gives the first, and an unknown map gives 0.
            int nextTopicId = 0;
            if (m_TopicIdDic.ContainsKey(mapId))
            {
                List<int> topicID = m_TopicIdDic[mapId];
                int index = topicID.IndexOf(tipicId);
                ++index;
                if (index >= topicID.Count)
                {
                    index = 0;
                }
                nextTopicId = topicID[index];
            }
            return nextTopicId;
        }

        //根据地图id分类,使用情景就是地图切换时地图上有一些造物主可以访问，其余的就不可访问了
        void __ClassifyTopicByMapId()
        {
            // Groups every topic id by its Map value in the table's enumeration order, which sets
            // the order GetTargetMapTopicId walks.
            Dictionary<object, IDataBean> v = TopicMgr.instance.idDataDic;
            foreach (KeyValuePair<object, IDataBean> pair in v)
            {
                TopicBean temp = (TopicBean)pair.Value;
                int topicId = temp.ID;
                int mapId = temp.Map;
                if (m_TopicIdDic.ContainsKey(mapId))
                {
                    m_TopicIdDic[mapId].Add(topicId);
                }
                else
                {
                    List<int> topicIDList = new List<int>();
                    topicIDList.Add(topicId);
                    m_TopicIdDic.Add(mapId, topicIDList);
                }
            }

        }
        //知识点的数据 两种类型Animal  Word
        public List<GameWarp> GetGameData()
        {
            // Returns the live list, which the next InitTopicGameDataData clears and refills.
            return GamePointDataList;
        }

        //拿到主题对应的背景
        public string GetTopicBg(out string abName)
        {
            return TopicConfigMgr.GetTopicBg(CurID, out abName);
        }

        public string GetVideoBg(out string abName)
        {
            return TopicConfigMgr.GetVideoBg(CurID, out abName);
        }
        //主题完成后获取对应知识点的已经获得的石头数目
        public int GetGameStarCount(int gameId)
        {
            // Stars from the last enter-topic reply or settlement for that game, or 0 if there is
            // none.
            int starCount = 0;
            TopicStar star;
            if (TopicStarDataDic.TryGetValue(gameId, out star))
            {
                starCount = (int)star.Star;
            }

            return starCount;
        }

        //自动学习问答获取奖励
        public void QuestionRewardEffectJumpNext(Action action, bool isPlay, int trueCount = 0, int allCount = 0, int questionErrorNum = 0)
        {
            // Works like AutoRewardEffectJumpNext but without the cap: allCount is the star count
            // shown. The state is also saved before the end callback is set.
            PracticeRewardClass reward = new PracticeRewardClass();
            reward.RewardID = GoodsResId.star;
            reward.RewardNum = allCount;
            UIData roarPanel = new UIData();
            RewardStarTweenData rewardStar = new RewardStarTweenData();
            rewardStar.startNum = m_roleDataProxy.CurRoleData().star;
            rewardStar.endNum = m_roleDataProxy.CurRoleData().star + reward.RewardNum;
            if (AppConst.ConsoleGameMode)
            {
                rewardStar.startNum = m_roleDataProxy.CurRoleData().star - reward.RewardNum;
                rewardStar.endNum = m_roleDataProxy.CurRoleData().star;
            }
            PracticeData practiceData = null;
            if (m_roleDataProxy.CurRoleData().practiceDataDic.TryGetValue(m_curID, out practiceData))
            {
                if (practiceData.maxStep != PracticeStep.Max && SavePracticeState())
                {
                    FinishToSaveReward();
                }
            }
           
            rewardStar.endCallBack = () =>
            {
                PracticeInterludePanel.PlayInterlude(action, isPlay);
            };
            roarPanel.data = new object[] { rewardStar };
           
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.RewardPanel, roarPanel);
            int count = allCount;
            // The question game (id 0) settles with the stars its wrong count gave.
            if (m_CurrentGamePoint == 0)
            {
                count = trueCount;
            }

            SendSelttlementReq(count);
        }

        public void FinishToSaveReward()
        {
            // Grants the current game point's Reword2 item and saves. Both reward paths reach it
            // only when SavePracticeState has just finished the topic.
            Reward_NewBean reward_New = DataMgrBase<Reward_NewMgr>.instance.GetDataById(m_CurrentGamePoint);
            m_roleDataProxy.AddGoodsWithResID(reward_New.Reword2ID, reward_New.Reword2Num);
            m_roleDataProxy.SaveData();
        }



        //主题结算
        public void SendTopicSelttlementReq(uint topic, uint gameid, uint startNum)
        {
            Debug.Log("topic:"+topic + " gameid:"+gameid +" startNum:" + startNum);
            // Nothing is credited locally here; OnRepSettlementTopic adds the stars when
            // ResSettlementTopic arrives.
            TopicSettlement req = new TopicSettlement();
            req.GameId = gameid;
            req.TopicId = topic;
            req.Star = startNum;
            MessagePackage package = GetMessagePackage(426, req);
            EventDispatcher.TriggerEvent<MessagePackage>("NetworkEventType.SendMessageToGameServereRequest", package);
        }



        //观看视频通知服务器
        public void SendCompleteTopicStep(uint topic, uint gameid, uint startNum)
        {
            Debug.LogError("SendCompleteTopicStep");
            // == 这里相当于告诉服务器我进行到了第几个知识点
            TopicStar req = new TopicStar();
            req.GameId = gameid;
            req.TopicId = topic;
            req.Star = startNum;
            Debug.LogError("send topicid = " + topic);
            Debug.LogError("send gameid = " + gameid);
            Debug.LogError("send startNum = " + startNum);
            // == 此处给服务器发送一个 知识点索引，当我完成那一步，即记录下
            MessagePackage package = GetMessagePackage(470, req);
            EventDispatcher.TriggerEvent<MessagePackage>("NetworkEventType.SendMessageToGameServereRequest", package);

            //观看视频结束请求结束主题chec 主题是否全部完成
            PracticeData data = GetPracticeData((int)topic);
            // Progress is flagged locally right after sending, without waiting for
            // ResCompleteTopicStep, which flags the same game again. GetPracticeData creates the
            // record if it is missing.
            CheckParcticeStep(data, req.GameId);
        
        }

        public void SendWordComplete(int word1, int word2)
        {
            IntList req = new IntList();
            req.Id.Add((uint)word1);
            req.Id.Add((uint)word2);
            MessagePackage package = GetMessagePackage(474, req);
            EventDispatcher.TriggerEvent<MessagePackage>("NetworkEventType.SendMessageToGameServereRequest", package);
        }
        public void SendViewCreature(uint id)
        {
            IntList req = new IntList();
            Debug.LogError("id =" + id);
            req.Id.Add(id);
            MessagePackage package = GetMessagePackage(472, req);
            EventDispatcher.TriggerEvent<MessagePackage>("NetworkEventType.SendMessageToGameServereRequest", package);
        }




        //完成知识点游戏消息返回
        void OnRepSettlementTopic(MessagePackage data)
        {
            Debug.Log("OnRepSettlementTopic");
            TopicSettlement rer = TopicSettlement.Parser.ParseFrom(data.body);


            // For game 0 the reported star count is raised to the stored award[0]. Example: stored
            // 3 and reply 1 uses 3.
            int topicId = (int)rer.TopicId;
            PracticeData practiceData = GetPracticeData(topicId);
            //如果是看视频（保证不会低于当前的星星数）
            if (rer.GameId == 0)
            {
                if (practiceData.award[rer.GameId]> rer.Star)
                    rer.Star = (uint)practiceData.award[rer.GameId];
            }
            Reward_NewBean reward_New = DataMgrBase<Reward_NewMgr>.instance.GetDataById((int)rer.GameId);


            //更新当前主题下该知识点的石头数目
            TopicStar starInfo = new TopicStar();
            starInfo.GameId = rer.GameId;
            starInfo.Star = rer.Star;
            Debug.Log("topicId:"+ topicId+ "  GameId:" + starInfo.GameId+ "  Star:" + starInfo.Star);
            // Every reply adds its full star count to the goods and to the role's star total, not
            // just the gain over an earlier result.
            SetTopicStarData(starInfo);

            //获取星星和石头总数继续累加
            m_roleDataProxy.AddGoodsWithResID(reward_New.Reword1ID, (int)rer.Star);
            //具体该主题某个知识点的星星信息
            if (rer.GameId < practiceData.award.Length)
            {
                practiceData.award[rer.GameId] = (int)starInfo.Star;
            }

            m_roleDataProxy.CurRoleData().practiceDataDic[topicId] = practiceData;

            m_roleDataProxy.CurRoleData().star += (int)starInfo.Star;

            m_roleDataProxy.SaveData();
        }
        //处理小游戏id 返回消息
        void OnRepCompleteTopicStep(MessagePackage data)
        {
            Debug.LogError("OnRepCompleteTopicStep");
            TopicStar rer = TopicStar.Parser.ParseFrom(data.body);
            int topicId = (int)rer.TopicId;
            PracticeData practiceData = GetPracticeData(topicId);

           
            CheckParcticeStep(practiceData, rer.GameId);

        }
        //检查主题探索完成情况
        public void CheckParcticeStep(PracticeData practiceData,uint gameId)
        {
            //完成该主题下的所有游戏
            if (gameId == 0)
            {
                // Game ids 0–5 map to the video, question, animal, handbook 1, handbook 2 and word
                // flags; other ids change nothing.
                practiceData.isFinishVideo = true;
            }
            else if (gameId == 1)
            {
                practiceData.isFinishQuestion = true;
            }
            else if (gameId == 2)
            {
                practiceData.isFinishAnimal = true;
            }
            else if (gameId == 3)
            {
                practiceData.isFinishHandbook1 = true;
            }
            else if (gameId == 4)
            {
                practiceData.isFinishHandbook2 = true;
            }
            else if (gameId == 5)
            {
                practiceData.isFinishWord = true;
            }
            // Once all six flags are set, the topic becomes Max, and the event fires on every
            // later call too.
            if (practiceData.isFinishQuestion && practiceData.isFinishAnimal && practiceData.isFinishVideo && practiceData.isFinishWord && practiceData.isFinishHandbook1 && practiceData.isFinishHandbook2)
            {
                practiceData.maxStep = PracticeStep.Max;
                EventDispatcher.TriggerEvent("PracticeMainEventType.OnPracticeItemStateChange");
            }
        }

        /// <summary>
        /// 保存行星奖励
        /// </summary>
        /// <param name="topicStar"></param>
        public void SetTopicStarData(TopicStar topicStar)
        {
            // Inserts or replaces the entry for the game id.
            int gameId = (int)topicStar.GameId;
            int star = (int)topicStar.Star;
            if (TopicStarDataDic.ContainsKey(gameId))
            {
                TopicStarDataDic[gameId] = topicStar;
            }
            else
            {
                TopicStarDataDic.Add(gameId, topicStar);
            }
        }


        public bool IsAnimalID(int id)
        {
            // Fixed id sets: 4, 5, 6 and 8 here, 1, 2, 3 and 7 in IsWordID; 0 is in neither.
            if (id==6 || id == 4 || id == 5 || id==8)
            {
                return true;
            }
            return false;
        }

        public bool IsWordID(int id)
        {
            if (id == 1 || id == 2 || id == 3 || id==7 )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 根据文字行为id得到这个主题的单词动画是否全部播放完成
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool GetWordsFinishStatus(int id)
        {
            // The topic id is the behaviour id divided by 100 with truncation, e.g. 1203 gives 12.
            // A missing record is created by GetPracticeData.
            int topicId =  id / 100;
            PracticeData practiceData = GetPracticeData(topicId);
            return practiceData.isFinishWord;
        }


    }
}
