using System;
using System.Collections.Generic;
using CLIENT;
using Core;
using Core.Network;
using OceanLand;
using QUESTION;
using UI;
using UnityEngine;

namespace proxy
{
    /// <summary>
    /// Ocean-land battle (the "_B" question messages 404-409): its four players, the current
    /// question and the settlement. When the battle scene has loaded it starts the scene's
    /// managers (OceanLandBehaviour) and the battle panel, and turns the server's messages into
    /// the scene's and the panels' events (TriggerMsg).
    /// </summary>
    public class OceanLandProxy : ProxyBase
    {
        private List<QuestionPlayer> m_playerList = new List<QuestionPlayer>();
        private SendQuestion m_curQuestion = new SendQuestion();
        private Settle m_settle;

        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyQuestionInfoB).ToString(), OnQuestionInfo);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifySendQuestionB).ToString(), OnSendQuestion);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyQuestionFbSettleB).ToString(), OnSettle);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyAnswerQuestionB).ToString(), OnAnswer);
            EventDispatcher.AddEventListener(TriggerMsg.LoadSceneFinished, OnLoadSceneFinished);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyQuestionInfoB).ToString(), OnQuestionInfo);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifySendQuestionB).ToString(), OnSendQuestion);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyQuestionFbSettleB).ToString(), OnSettle);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyAnswerQuestionB).ToString(), OnAnswer);
            EventDispatcher.RemoveEventListener(TriggerMsg.LoadSceneFinished, OnLoadSceneFinished);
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
            return m_curQuestion.Answer;
        }

        public int GetCurQuestion()
        {
            return m_curQuestion.Question;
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

        /// <summary>
        /// The battle scene is in: its managers first, then the panel, whose Init tells the
        /// server that the scene has loaded.
        /// </summary>
        private void OnLoadSceneFinished()
        {
            new GameObject(typeof(OceanLandBehaviour).Name).AddComponent<OceanLandBehaviour>();
            EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.OceanLandBattlePanel, new UIData());
        }

        /// <summary>
        /// The players and the boss: cannons and avatars on the ship, the boss comes in, the panel
        /// shows the players and the boss's hp.
        /// </summary>
        private void OnQuestionInfo(MessagePackage mp)
        {
            QuestionInfo info = QuestionInfo.Parser.ParseFrom(mp.body);
            m_playerList = new List<QuestionPlayer>(info.Player);
            EventDispatcher.TriggerEvent(TriggerMsg.CreatPaoTaiGo);
            EventDispatcher.TriggerEvent(TriggerMsg.CreatActorsGo);
            EventDispatcher.TriggerEvent(TriggerMsg.CreatBossRuChangParticleGo);
            EventDispatcher.TriggerEvent(TriggerMsg.InitGameUIInfo, new InitGameUIInfoNotify { BossSumHp = info.MaxHp });
            EventDispatcher.TriggerEvent("HideUIPanel", PanelType.LoadingPanel);
        }

        /// <summary>
        /// A question: the boss comes up out of the water and the bubbles show its creatures.
        /// </summary>
        private void OnSendQuestion(MessagePackage mp)
        {
            m_curQuestion = SendQuestion.Parser.ParseFrom(mp.body);
            EventDispatcher.TriggerEvent(TriggerMsg.HideActorEmotion);
            EventDispatcher.TriggerEvent(TriggerMsg.CreatBossTiaoYueParticleGo);
            EventDispatcher.TriggerEvent(TriggerMsg.InitCircleItem);
        }

        /// <summary>
        /// A player's answer (Id is the 0-based place): its score, face and cannon shot; the
        /// player's own answer also ends its round on the panel.
        /// </summary>
        private void OnAnswer(MessagePackage mp)
        {
            ShowAnswer answer = ShowAnswer.Parser.ParseFrom(mp.body);
            ActorAnswerEffectNotify notify = new ActorAnswerEffectNotify
            {
                Index = (int)answer.Id,
                Answer = answer.Answer,
                IsRight = answer.Right,
                IsTrueData = true,
                Score = answer.Score,
                Hurt = answer.Hurt,
            };
            EventDispatcher.TriggerEvent(TriggerMsg.OnActorAnswer, notify);
            EventDispatcher.TriggerEvent(TriggerMsg.ShowActorEmotion, notify);
            bool isMine;
            GetQuestionPlayer(notify.Index + 1, out isMine);
            if (isMine)
            {
                EventDispatcher.TriggerEvent(TriggerMsg.ShowSelfAnswerInfo, notify);
            }
        }

        /// <summary>
        /// The end: after the last answers have been shown the settlement panel takes the battle
        /// panel's place.
        /// </summary>
        private void OnSettle(MessagePackage mp)
        {
            m_settle = Settle.Parser.ParseFrom(mp.body);
            TimerHeap.AddTimer(3000, 0, () =>
            {
                EventDispatcher.TriggerEvent("DestoryUIPanel", PanelType.OceanLandBattlePanel);
                EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.OceanLandSettlementPanel, new UIData());
            });
        }
    }
}
