/*
 * Handles the client side of joining a match. JoinMatchRequest sends a join request to the common
 * server, or in console mode only shows a notice. Once AddNotify has run, server replies arrive as
 * events keyed by message id. Each handler updates the player library or the end deadline and
 * fires a JoinMatchEventType event. The panel answers by reading the players and the remaining
 * time back through the getters.
 */
using System;
using System.Collections.Generic;
using Core;
using Core.Network;
using proxy;
using UnityEngine;

namespace proxy
{
	public class JoinMatchProxy : ProxyBase
	{
		public JoinMatchProxy()
		{
		}

		private void OnJoinMatchResponse(MessagePackage data)
		{
			QUESTION.ResJoinMatch resJoinMatch = QUESTION.ResJoinMatch.Parser.ParseFrom(data.body);
			// A nonzero Ret is a failure, and no event fires. Code 0x2717 also plays voice 261100;
			// in every failure JoinRacePanel.isSend is cleared and an error notice for the code is
			// shown.
			if (resJoinMatch.Ret != 0)
			{
				if (resJoinMatch.Ret == 0x2717)
				{
					EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(261100), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(261100));
				}
				UI.JoinRacePanel.isSend = false;
				TSingleton<DialogSystem>.GetInstance().ShowErrorNoticePanel(resJoinMatch.Ret);
			}
			else
			{
				// End is taken as seconds from now and stored as an absolute realtimeSinceStartup
				// deadline. At 100 s with End 30 the deadline is 130, and GetRemainingTime at
				// 112.4 s returns RoundToInt(17.6) = 18.
				this.m_remainingTime = Time.realtimeSinceStartup + resJoinMatch.End;
				// Players are stored before the event fires, so listeners read the full list.
				this.m_matchPlayerLib.AddPlayerArray(resJoinMatch.Role);
				EventDispatcher.TriggerEvent("JoinMatchEventType.JoinMatch");
			}
		}

		private void OnNewPlayerResponse(MessagePackage data)
		{
			COMMON.Surface surface = COMMON.Surface.Parser.ParseFrom(data.body);
			// A null result is logged and dropped without firing NewPlayer.
			if (surface == null)
			{
				Debug.LogError("无法解析添加新玩家回包");
				return;
			}
			this.m_matchPlayerLib.AddPlayer(surface, 0);
			EventDispatcher.TriggerEvent("JoinMatchEventType.NewPlayer");
		}

		private void OnMatchFinishResponse(MessagePackage data)
		{
			// The message body is not read; only the event is forwarded.
			EventDispatcher.TriggerEvent("JoinMatchEventType.JoinMatchFinish");
		}

		public override void AddNotify()
		{
			base.AddNotify();
			// Each listener key is the message id converted to UInt16 and written as a decimal
			// string.
			EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.COMMON_MSG_ID.ResJoinMatch).ToString(), new Action<MessagePackage>(this.OnJoinMatchResponse));
			EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.COMMON_MSG_ID.NotifyMatchFinish).ToString(), new Action<MessagePackage>(this.OnMatchFinishResponse));
			EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.COMMON_MSG_ID.NotifyAddNewMatcher).ToString(), new Action<MessagePackage>(this.OnNewPlayerResponse));
		}

		public override void RemoveNotify()
		{
			base.RemoveNotify();
			EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.COMMON_MSG_ID.ResJoinMatch).ToString(), new Action<MessagePackage>(this.OnJoinMatchResponse));
			EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.COMMON_MSG_ID.NotifyMatchFinish).ToString(), new Action<MessagePackage>(this.OnMatchFinishResponse));
			EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.COMMON_MSG_ID.NotifyAddNewMatcher).ToString(), new Action<MessagePackage>(this.OnNewPlayerResponse));
		}

		public int GetMatchPlayerNumber()
		{
			return this.m_matchPlayerLib.GetMatchPlayerNumber();
		}

		public int GetRemainingTime()
		{
			return Mathf.RoundToInt(this.m_remainingTime - Time.realtimeSinceStartup);
		}

		public List<MatchPlayerInfo> GetMatchPlayerList()
		{
			return this.m_matchPlayerLib.GetMatchPlayerList();
		}

		public void JoinMatchRequest(int type)
		{
			// In console mode nothing is sent; the localized string 210005 is shown instead.
			if (AppConst.ConsoleGameMode)
			{
				this.JoinMatchRequest_Local();
			}
			else
			{
				QUESTION.ReqJoinMatch reqJoinMatch = new QUESTION.ReqJoinMatch();
				// type becomes the request Id, which is packed under message id 3100 and handed to
				// the network layer by event.
				reqJoinMatch.Id = type;
				MessagePackage messagePackage = this.GetMessagePackage(3100, reqJoinMatch);
				EventDispatcher.TriggerEvent<MessagePackage>("NetworkEventType.SendMessageToCommonServerRequest", messagePackage);
			}
		}

		private void JoinMatchRequest_Local()
		{
			TSingleton<DialogSystem>.GetInstance().ShowNoticePanel(TSingleton<LocalizationConfig>.GetInstance().GetStringByName(210005));
		}

		private MatchPlayerLibrary m_matchPlayerLib = new MatchPlayerLibrary();

		private float m_remainingTime;
	}
}
