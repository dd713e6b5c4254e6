/*
 * Keeps the network state of the boss quiz and turns four server notices into calls on
 * DeepSeaBossMgr. AddNotify and RemoveNotify register and remove the handlers, keyed by the
 * message id as a string. The notices arrive in the order question info, send question, answers
 * and settle, and each one moves gameStatus forward. The send-question handler starts a timer that
 * closes the answer window. ReqAnswer sends the local player's choice back to the server.
 */
using Core;
using Core.Network;
using QUESTION;
using System;
using System.Collections.Generic;
using UI;
using UnityEngine;

namespace proxy
{
    public class DeepSeaBossEventsType
    {
        /// <summary>
        /// 显示题目
        /// </summary>
        public const string ShowBossQuestion = "ShowBossQuestion";

        /// <summary>
        /// 回答答案
        /// </summary>
        public const string GetAnswer = "BossGetAnswer";

        /// <summary>
        /// 游戏开始
        /// </summary>
        public const string GameStart = "BossGameStart";

        /// <summary>
        /// Raised by DeepSeaBossMgr.GameOver once the end delay has passed.
        /// </summary>
        public const string GameEnd = "BossGameEnd";

        /// <summary>
        /// 游戏那一题结束
        /// </summary>
        public const string GameAnswerOver = "GameAnswerOver";
       
    }

    public class DeepSeaBossProxy : ProxyBase
    {
        /// <summary>
        /// Goes -1 before any notice, 0 after question info, 1 while a question is open, 2 when its
        /// timer closes the round and 3 after settle.
        /// </summary>
        public int gameStatus = -1;

        public QuestionInfo questionInfo;

        public SendQuestion question;

        public Settle settle;

        /// <summary>
        /// A running total across all questions, which only DeepSeaBossMgr.Init sets back to zero.
        /// </summary>
        public int hurt;

        /// <summary>
        /// Holds four slots indexed by the seat id that the server sends; a null slot means no
        /// answer was received this round.
        /// </summary>
        public List<ShowAnswer> answerList;

        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyQuestionInfo).ToString(), this.OnQuestionInfoResponse);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifySendQuestion).ToString(), this.OnSendQuestionResponse);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyAnswerQuestion).ToString(), this.OnAnswerResponse);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyQuestionFbSettle).ToString(), this.OnSettleResponse);
            
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyQuestionInfo).ToString(), this.OnQuestionInfoResponse);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifySendQuestion).ToString(), this.OnSendQuestionResponse);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyAnswerQuestion).ToString(), this.OnAnswerResponse);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyQuestionFbSettle).ToString(), this.OnSettleResponse);
        }

        private void OnQuestionInfoResponse(MessagePackage data)
        {
            Debug.LogError("OnQuestionInfoResponse");
            Debug.LogError("time = " + UnityEngine.Time.time);
            gameStatus = 0;
            answerList = new List<ShowAnswer>();
            // The slots are created empty here, so the answer handler can assign by index without
            // adding items.
            for (int i = 0; i < 4; i++)
            {
                answerList.Add(null);
            }
            questionInfo = QuestionInfo.Parser.ParseFrom(data.body);
            DeepSeaBossMgr.GetInstance().EnterGame();
        }

        private void OnSendQuestionResponse(MessagePackage data)
        {
            Debug.LogError("OnSendQuestionResponse");
            Debug.LogError("time = " + UnityEngine.Time.time);
            question = SendQuestion.Parser.ParseFrom(data.body);
            // Clears the previous round's answers before the new round opens.
            for (int i = 0; i < 4; i++)
            {
                answerList[i] = null;
            }
            gameStatus = 1;
            // After 11500 the round is marked closed before GameAnswerOver runs, so
            // DeepSeaBossMgr.GetAnswer ignores answers that arrive late.
            TimerHeap.AddTimer(11500, 0, delegate {
                gameStatus = 2;
                DeepSeaBossMgr.GetInstance().GameAnswerOver();
            });
            DeepSeaBossMgr.GetInstance().GetQuestion();
        }

        private void OnAnswerResponse(MessagePackage data)
        {
            Debug.LogError("OnAnswerResponse");
            Debug.LogError("time = " + UnityEngine.Time.time);
            ShowAnswer answer = ShowAnswer.Parser.ParseFrom(data.body);
            hurt += answer.Hurt;
            // answer.Id must be a seat index from 0 to 3, because it indexes both answerList and
            // the manager's player list.
            answerList[(int)answer.Id] = answer;
            DeepSeaBossMgr.GetInstance().GetAnswer((int)answer.Id);
        }

        private void OnSettleResponse(MessagePackage data)
        {
            Debug.LogError("OnSettleResponse");
            Debug.LogError("time = " + UnityEngine.Time.time);
            settle = Settle.Parser.ParseFrom(data.body);
            // GameOver only queues timers, so setting the status afterwards does not change what
            // it shows.
            DeepSeaBossMgr.GetInstance().GameOver();
            gameStatus = 3;
        }

        public void ReqAnswer(int answer)
        {
            Debug.LogError("ReqAnswer");
            QUESTION.ReqAnswer req = new QUESTION.ReqAnswer();
            req.Answer = answer;
            // The request is wrapped by the base class under message id 65 and handed to the
            // network layer through an event.
            MessagePackage msgPackage = GetMessagePackage(65, req);
            EventDispatcher.TriggerEvent<MessagePackage>("NetworkEventType.SendMessageToGameServereRequest", msgPackage);
        }
    }
}
