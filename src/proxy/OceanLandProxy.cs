using System;
using System.Collections.Generic;
using CLIENT;
using Core;
using Core.Network;
using QUESTION;

namespace proxy
{
    /// <summary>
    /// Ocean-land battle (the "_B" question messages 404-409): its four players, the answer of
    /// the current question and the settlement.
    /// </summary>
    public class OceanLandProxy : ProxyBase
    {
        private List<QuestionPlayer> m_playerList = new List<QuestionPlayer>();
        private int m_curAnswer;
        private Settle m_settle;

        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyQuestionInfoB).ToString(), OnQuestionInfo);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifySendQuestionB).ToString(), OnSendQuestion);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyQuestionFbSettleB).ToString(), OnSettle);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyQuestionInfoB).ToString(), OnQuestionInfo);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifySendQuestionB).ToString(), OnSendQuestion);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyQuestionFbSettleB).ToString(), OnSettle);
        }

        /// <summary>
        /// seat is 1-based; isMine tells whether that seat is the current role.
        /// </summary>
        public QuestionPlayer GetQuestionPlayer(int seat, out bool isMine)
        {
            isMine = false;
            if (seat < 1 || seat > m_playerList.Count)
            {
                return null;
            }
            QuestionPlayer player = m_playerList[seat - 1];
            ulong roleId = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().GetCurRoleDataID();
            isMine = player.Player != null && player.Player.RoleId == roleId;
            return player;
        }

        public int GetCurAnswer()
        {
            return m_curAnswer;
        }

        public Settle GetSettlementData()
        {
            return m_settle;
        }

        public void ReqAnswer(int creatureId)
        {
            ReqAnswer msg = new ReqAnswer();
            msg.Answer = creatureId;
            MessagePackage mp = GetMessagePackage((ushort)GAME_MSG_ID.ReqAnswerQuestionB, msg);
            EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToGameServereRequest, mp);
        }

        private void OnQuestionInfo(MessagePackage mp)
        {
            QuestionInfo info = QuestionInfo.Parser.ParseFrom(mp.body);
            m_playerList = new List<QuestionPlayer>(info.Player);
        }

        private void OnSendQuestion(MessagePackage mp)
        {
            m_curAnswer = SendQuestion.Parser.ParseFrom(mp.body).Answer;
        }

        private void OnSettle(MessagePackage mp)
        {
            m_settle = Settle.Parser.ParseFrom(mp.body);
        }
    }
}
