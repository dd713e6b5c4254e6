/*
 * Sends chat requests to the game server and handles three server notifications, whose event names
 * are the message ids' UInt16 values as strings. emotionDic is the set of unlocked emote ids;
 * ChatPanel reads it when building its emote tab. Both notification handlers only add ids and
 * never remove any.
 */
using System;
using System.Collections.Generic;
using Core;
using Core.Network;

namespace proxy
{
    public class ChatProxy : ProxyBase
    {
        /// <summary>
        /// Keys are emote text ids; only true is ever stored, so ContainsKey works as the unlock
        /// test.
        /// </summary>
        public Dictionary<uint, bool> emotionDic = new Dictionary<uint, bool>();

        public ChatProxy()
        {

        }

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Each registration here has a matching removal in RemoveNotify; both must use the same
        /// handler to detach.
        /// </summary>
        public override void AddNotify()
        {
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyChat).ToString(), ResChat);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyAllChatEmotinon).ToString(), NotifyAllChatEmotinon);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyAddChatEmotinon).ToString(), NotifyAddChatEmotinon);

        }

        public override void RemoveNotify()
        {
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyChat).ToString(), ResChat);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyAllChatEmotinon).ToString(), NotifyAllChatEmotinon);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyAddChatEmotinon).ToString(), NotifyAddChatEmotinon);

        }

        #region 协议号

        /// <summary>
        /// Target stays unset when 0, so channel-wide messages omit it. The package is handed to
        /// the network layer through an event rather than sent directly.
        /// </summary>
        public void SetChat(string content, int channel = 0, ulong target = 0)
        {
            RELATION.ReqChat reqObj = new RELATION.ReqChat();
            reqObj.Channel = channel;
            reqObj.Content = content;
            if (target != 0)
            {
                reqObj.Target = target;
            }

            MessagePackage messagePackage =
                GetMessagePackage(285, reqObj);
            EventDispatcher.TriggerEvent("NetworkEventType.SendMessageToGameServereRequest", messagePackage);

        }

        #endregion

        #region 协议号 内容
        private void ResChat(MessagePackage data)
        {
            // Content is converted with Convert.ToInt32, which throws if it is not numeric.
            // ChatPanel sends text ids as numeric strings.
            RELATION.ChatInfo res = RELATION.ChatInfo.Parser.ParseFrom(data.body);
            TSingleton<OceanTipsManager>.GetInstance().ShowChat(res.Speaker.RoleId, Convert.ToInt32(res.Content));
        }

        private void NotifyAllChatEmotinon(MessagePackage data)
        {
            DataStatisticsManager.SetPointData("NOTIFY_ALL_CHAT_EMOTINON", PointDataType.Guide, InterfaceType.PayInterface);
            YouMengManager.SetGuideData("NOTIFY_ALL_CHAT_EMOTINON");
            RELATION.ChatEmotion res = RELATION.ChatEmotion.Parser.ParseFrom(data.body);
            DataStatisticsManager.SetPointData("StartHandleEmotion", PointDataType.Guide, InterfaceType.PayInterface);
            YouMengManager.SetGuideData("StartHandleEmotion");
            // Statistic markers around this loop record the start and end of handling. Ids from
            // earlier messages stay; repeated ids just set true again.
            foreach (var item in res.Emoction)
            {
               emotionDic[item] = true;

            }
            DataStatisticsManager.SetPointData("EndHandleEmotion", PointDataType.Guide, InterfaceType.PayInterface);
            YouMengManager.SetGuideData("EndHandleEmotion");
        }
         /// <summary>
         /// Adds newly unlocked emote ids from an incremental notification, without the statistic
         /// markers.
         /// </summary>
         void NotifyAddChatEmotinon(MessagePackage data)
        {
            RELATION.ChatEmotion res = RELATION.ChatEmotion.Parser.ParseFrom(data.body);
            
            foreach (var item in res.Emoction)
            {
                emotionDic[item] = true;
            }
           
        }
        #endregion
    }
}
