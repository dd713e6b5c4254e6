/*
 * Holds the client state of an interactive question match and turns server messages into local
 * events. AddNotify subscribes one handler per message id, and RemoveNotify removes the same
 * delegates. Each handler parses the message body, updates fields such as boss HP, the anger flag,
 * the question counters and player scores, then raises a QuestionMatchEventsType event for the
 * scene to react to. The question-info snapshot fills most fields, and settlement also credits the
 * current role's results to RoleDataProxy. Outgoing answers and the recommended request are packed
 * into MessagePackages and handed to the network layer through an event.
 */
using System;
using System.Collections.Generic;
using ExcelParser;
using Core;
using Core.Network;
using UnityEngine;
using CLIENT;
using QUESTION;

namespace proxy
{
    /// <summary>
    /// Event keys raised through EventDispatcher after each server message has been applied.
    /// </summary>
    public class QuestionMatchEventsType
    {
        public const string Begin = "QuestionMatchEventsType.Begin";
        public const string Result = "QuestionMatchEventsType.Result";
        public const string Answer = "QuestionMatchEventsType.Answer";
        public const string Question = "QuestionMatchEventsType.Question";
        public const string BossAngry = "QuestionMatchEventsType.BossAngry";
        public const string StartAnswer = "QuestionMatchEventsType.StartAnswer";
        public const string PlayerAnswer = "QuestionMatchEventsType.PlayerAnswer";
    }

    public class QuestionMatchProxy : ProxyBase
    {
        private bool m_isWin=false;
        /// <summary>
        /// Set from the HP snapshot in question info and forced on by the boss-anger notice. Only a
        /// new snapshot above half HP clears it.
        /// </summary>
        private bool m_isBossAngry;

        public float m_beginTime;
        public float m_stepEndTime;
        public float m_bossHP;
        public float m_maxBossHP;
        public int m_questionNum;
        public int m_questionMax;
        public int m_questionCurID;
        /// <summary>
        /// Remaining-question threshold read from global config 31001. GetQuestionNum reports a
        /// count only at or below it.
        /// </summary>
        public int m_targetQuestionNum;
        public QuestionStep m_curState;

        private Settle m_settle;
        private MatchPlayerLibrary matchPlayerLib = new MatchPlayerLibrary();
        /// <summary>
        /// Scores by player index from the last question-info snapshot. Later answer messages do
        /// not update them.
        /// </summary>
        private List<int> m_playerScoreList = new List<int>();

        public QuestionMatchProxy()
        {

        }
        public override void Init()
        {
            base.Init();
        }
        public override void AddNotify()
        {
            base.AddNotify();
            // Each key is the message id cast to a 16-bit value and written as a decimal string.
            // RemoveNotify must build the same strings and pass the same handlers to unsubscribe.
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifySendQuestion).ToString(), OnSendQuestionResponse);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyQuestionInfo).ToString(), OnQuestionInfoResponse);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyAnswerQuestion).ToString(), OnAnswerQuestionResponse);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResCommendedQuestion).ToString(), OnCommendedQuestionResponse);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyQuestionFbSettle).ToString(), OnQuestionFbSettleResponse);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyQuestionBossAngry).ToString(), OnQuestionBossAngryResponse);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyQuestionShowAnswer).ToString(), OnQuestionShowAnswerResponse);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyQuestionAnswerStart).ToString(), OnQuestionAnswerStartResponse);
        }
        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifySendQuestion).ToString(), OnSendQuestionResponse);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyQuestionInfo).ToString(), OnQuestionInfoResponse);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyAnswerQuestion).ToString(), OnAnswerQuestionResponse);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResCommendedQuestion).ToString(), OnCommendedQuestionResponse);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyQuestionFbSettle).ToString(), OnQuestionFbSettleResponse);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyQuestionBossAngry).ToString(), OnQuestionBossAngryResponse);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyQuestionShowAnswer).ToString(), OnQuestionShowAnswerResponse);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyQuestionAnswerStart).ToString(), OnQuestionAnswerStartResponse);
        }
        // 题目下发
        private void OnSendQuestionResponse(MessagePackage data)
        {
            Debug.Log("---> 题库回包 <--- " + Time.time);
            SendQuestion recMsg = SendQuestion.Parser.ParseFrom(data.body);
            // Only the question payload is forwarded; no proxy state changes here.
            EventDispatcher.TriggerEvent(QuestionMatchEventsType.Question, recMsg.Question);
        }
        // 互动答题信息
        private void OnQuestionInfoResponse(MessagePackage data)
        {
            Debug.Log("---> 答题初始信息 <--- " + Time.time);
            QuestionInfo recMsg = QuestionInfo.Parser.ParseFrom(data.body);
            // Whole-match snapshot: every counter and HP value is overwritten, so receiving it
            // again mid-match resets local state to the server's.
            m_beginTime = recMsg.BeginTime;
            m_bossHP = recMsg.CurHp;
            m_maxBossHP = recMsg.MaxHp;
            matchPlayerLib.AddPlayerArray(recMsg.Player);
            m_questionNum = recMsg.QuestionCur;
            m_questionMax = recMsg.QuestionMax;
            m_questionCurID = recMsg.Question;
            m_stepEndTime = recMsg.StepEndTime;
            m_curState =(QuestionStep)recMsg.Step;

            // The card controller is refreshed before Begin is raised, so listeners find the cards
            // already holding this question's sprites.
            QuestionMatchMgr.GetInstance().GetCardController().RefreshCardSprite(m_questionCurID);
            m_playerScoreList.Clear();
            for (int i = 0; i < recMsg.Player.Count; i++)
            {
                m_playerScoreList.Add(recMsg.Player[i].Score);
            }
            // Anger means HP at or below half: with max 1000, 500 is angry and 501 is not.
            if (m_bossHP <= (m_maxBossHP / 2f)) 
            {
                m_isBossAngry = true;
            }
            else
            {
                m_isBossAngry = false;
            }

            GlobalconfigBean globalconfigData = GlobalconfigMgr.instance.GetDataById(31001);
            if (globalconfigData != null)
            {
                // If the config row is missing, the previous threshold stays, which is 0 on a
                // fresh proxy.
                m_targetQuestionNum = globalconfigData.Value1;
            }

            // 进入游戏开始扣除一次
            if(m_curState == QuestionStep.Q_FB_STATE_ENTER)
            {
                // Only a snapshot at the enter step charges the role, so snapshots at any later
                // step leave the counters and stars untouched. The star cost is Value1 of config
                // 102.
                TSingleton<ProxyManager>.GetInstance().GetProxyByType<ParentCenterProxy>().AddRankOverCount();
                TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().AddRaceNumCount();
                
                int expendCount = GlobalconfigMgr.instance.GetDataById(102).Value1;

				TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().ExpendStar(expendCount);
            }

            Debug.LogError("当前回合剩余时间 -------------->" + m_stepEndTime);
            Debug.LogError("当前的step ------------->" + m_curState.ToString());
            Debug.Log("BOSS最大血量 ------------> "+m_maxBossHP);

            // Raised last, after all fields, cards and charges have been applied.
            EventDispatcher.TriggerEvent(QuestionMatchEventsType.Begin);
        }
        // 玩家答题（避免极端情况：重连时刚好有人答题，依然会播放答题动画）
        private void OnAnswerQuestionResponse(MessagePackage data)
        {
            Debug.Log("---> 角色答题 <--- " + Time.time);
            ResAnswer recMsg = ResAnswer.Parser.ParseFrom(data.body);
            // The answering player's id is forwarded as an int; no state is kept.
            EventDispatcher.TriggerEvent<int>(QuestionMatchEventsType.Answer,(int)recMsg.Id);
        }
        // 答题结算
        private void OnQuestionFbSettleResponse(MessagePackage data)
        {
            Debug.Log("---> 答题结算 <--- " + Time.time);
            m_settle = Settle.Parser.ParseFrom(data.body);
            // Result is raised before the loop below credits role data, so listeners that read
            // RoleDataProxy during this event see values from before this settlement.
            EventDispatcher.TriggerEvent(QuestionMatchEventsType.Result);

            RoleDataProxy roleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
            for (int i = 0; i < m_settle.Data.Count; i++)
            {
                // 正确个数
                if(matchPlayerLib.GetPlayerID(m_settle.Data[i].Id) == roleDataProxy.GetCurRoleDataID())
                {
                    roleDataProxy.AddQuestionRight(m_settle.Data[i].Right);
                    roleDataProxy.AddQuestionAll(m_questionMax);

                    if (m_settle.Win == true)
                    {
                        roleDataProxy.AddMonsterReward(i);
                    }
                }
            }
        }
        // boss发怒
        private void OnQuestionBossAngryResponse(MessagePackage data)
        {
            Debug.Log("---> BOSS发怒 <--- " + Time.time);
            // This message is the only thing that turns anger on outside the info snapshot.
            m_isBossAngry = true;
            EventDispatcher.TriggerEvent(QuestionMatchEventsType.BossAngry);
        }
        // 正确对应用户，说明是谁答的；对应boss面前应该播放的动画（boss飘红或者生气）
        private void OnQuestionShowAnswerResponse(MessagePackage data)
        {
            Debug.Log("---> 开始攻击 <--- " + Time.time);
            ShowAnswer recMsg = ShowAnswer.Parser.ParseFrom(data.body);
            if (recMsg.Right)
            {
                // Hurt is subtracted only for right answers and is not clamped, so HP may drop
                // below 0; GetRatioBossHP reports that as 0. Anger is not recomputed here.
                m_bossHP = m_bossHP - recMsg.Hurt;
            }
            EventDispatcher.TriggerEvent(QuestionMatchEventsType.PlayerAnswer,recMsg);
        }
        // 新一轮答题开始
        private void OnQuestionAnswerStartResponse(MessagePackage data)
        {
            Debug.Log("---> 开始答题 <--- " + Time.time);
            // The counter advances locally on each round start rather than being read from the
            // message, so it matches the server only while every start notice follows the latest
            // snapshot.
            m_questionNum++;
            EventDispatcher.TriggerEvent(QuestionMatchEventsType.StartAnswer);
        }
        // 推荐服
        private void OnCommendedQuestionResponse(MessagePackage data)
        {
            // The reply body is not read; any reply leads straight to a request to leave the game
            // scene.
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<GameProxy>().ExitGameSceneRequest();
        }

        public Settle GetSettle()
        {
            return m_settle;
        }
        public string GetPlayerName(int index)
        {
            return matchPlayerLib.GetPlayerName(index);
        }
        public List<MatchPlayerInfo> GetMatchPlayerList()
        {
            return matchPlayerLib.GetMatchPlayerList();
        }
        public int GetPlayerIndex()
        {
            RoleDataProxy roleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
            return matchPlayerLib.GetPlayerIndex(roleDataProxy.CurRoleData().roleId);
        }
        public int GetQuestionNum()
        {
            // Remaining is max minus current. Example: max 10, current 7, threshold 3 returns 3;
            // current 6 gives 4, above 3, so it returns -1.
            if (m_questionMax - m_questionNum <= m_targetQuestionNum)
            {
                return m_questionMax - m_questionNum;
            }
            return -1;
        }
        public float GetRatioBossHP()
        {
            // Returns 0 when HP is zero or negative or max is not positive, which also avoids
            // dividing by zero. For example, 300 of 1000 gives 0.3.
            if (m_bossHP <= 0 || m_maxBossHP <= 0)
            {
                return 0;
            }
            return m_bossHP / m_maxBossHP;
        }
        public float GetBossHP()
        {
            return m_bossHP;
        }
        public bool IsBossAngry()
        {
            return m_isBossAngry;
        }
        public void AnswerRequest(int answer)
        {
            ReqAnswer reqMsg = new ReqAnswer();
            reqMsg.Answer = answer;
            Debug.Log("提交答案 --> " + answer);
            // Packed with the answer message id and handed to the network layer through the send
            // event rather than sent here.
            MessagePackage package = GetMessagePackage((int)GAME_MSG_ID.ReqAnswerQuestion, reqMsg);
            EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToGameServereRequest, package);
        }
        public void CommendedRequest()
        {
            // This request carries no body.
            MessagePackage package = GetMessagePackage((int)GAME_MSG_ID.ReqCommendedQuestion, null);
            EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToGameServereRequest, package);
        }
        public QuestionStep GetCurState()
        {
            return m_curState;
        }
        public int GetPlayerScore(int index)
        {
            // Any index past the end of the list returns 0, as it does before any snapshot has
            // arrived.
            if(index >= m_playerScoreList.Count)
            {
                return 0;
            }
            return m_playerScoreList[index];
        }
    }
}
