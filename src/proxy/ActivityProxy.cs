/*
 * Keeps the VIP activity flags and popup records that game-server replies bring. ReqGetVipActivity
 * and CheckActivityOpen send requests through the event dispatcher. The replies come back to the
 * listeners that AddNotify registers, and those listeners update IsNationalDay, IsBuyOneGetTwo,
 * the popup dictionary and CurrPopup. Both replies write IsBuyOneGetTwo, so the reply that arrives
 * last decides it. AddNotify must run before any request is sent, or this proxy never sees the
 * replies.
 */
using System;
using System.Collections.Generic;
using Activity;
using CLIENT;
using Core;
using Core.Network;

namespace proxy
{
    /// <summary>
    /// VIP activities and their popups (440/441) and the open check of one activity (299/300).
    /// </summary>
    public class ActivityProxy : ProxyBase
    {
        public bool IsNationalDay;
        public bool IsBuyOneGetTwo;
        public bool IsFirstOpenActivity = true;
        public Popup CurrPopup;
        /// <summary>
        /// Popups keyed by Id. Each VIP reply rebuilds it from scratch, and GetPopupByID adds
        /// placeholders for ids the server has not listed.
        /// </summary>
        private Dictionary<int, Popup> m_popupDic = new Dictionary<int, Popup>();
        /// <summary>
        /// Set by the latest ReqGetVipActivity and read when its reply arrives. A second request
        /// sent before that reply overwrites it.
        /// </summary>
        private bool m_needPopup;

        public override void AddNotify()
        {
            base.AddNotify();
            // The dispatcher keys message events by the decimal string of the ushort id.
            // RemoveNotify must build the same key for removal to match.
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResGetVipActive).ToString(), OnVipActiveResponse);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResCheckActivityOpen).ToString(), OnCheckActivityResponse);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResGetVipActive).ToString(), OnVipActiveResponse);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResCheckActivityOpen).ToString(), OnCheckActivityResponse);
        }

        /// <summary>
        /// needPopup: the first popup not yet taken becomes CurrPopup when the reply comes.
        /// </summary>
        public void ReqGetVipActivity(bool needPopup)
        {
            m_needPopup = needPopup;
            MessagePackage mp = GetMessagePackage((ushort)GAME_MSG_ID.ReqGetVipActive, null);
            EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToGameServereRequest, mp);
        }

        public void CheckActivityOpen(int id)
        {
            ReqCheckActivity msg = new ReqCheckActivity();
            msg.Id = id;
            MessagePackage mp = GetMessagePackage((ushort)GAME_MSG_ID.ReqCheckActivityOpen, msg);
            EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToGameServereRequest, mp);
        }

        /// <summary>
        /// A popup the server has not listed is one not taken yet (state 0).
        /// </summary>
        public Popup GetPopupByID(int id)
        {
            Popup popup;
            if (!m_popupDic.TryGetValue(id, out popup))
            {
                // The new popup keeps its default fields, so its State is 0. It is stored, so
                // later calls return the same instance until the next VIP reply clears the
                // dictionary.
                popup = new Popup();
                popup.Id = id;
                m_popupDic[id] = popup;
            }
            return popup;
        }

        private void OnVipActiveResponse(MessagePackage mp)
        {
            VipActive msg = VipActive.Parser.ParseFrom(mp.body);
            IsNationalDay = msg.NationalDay;
            IsBuyOneGetTwo = msg.BuyOneGetTwo;
            // Clearing first drops popups the server no longer lists, along with any placeholders
            // GetPopupByID made.
            m_popupDic.Clear();
            CurrPopup = null;
            foreach (Popup popup in msg.Popup)
            {
                m_popupDic[popup.Id] = popup;
                // With needPopup set, the first popup in server order with State 0 becomes
                // CurrPopup. For example, states [1, 0, 0] pick the second popup. Without
                // needPopup, CurrPopup stays null.
                if (m_needPopup && CurrPopup == null && popup.State == 0)
                {
                    CurrPopup = popup;
                }
            }
        }

        private void OnCheckActivityResponse(MessagePackage mp)
        {
            ResCheckActivity msg = ResCheckActivity.Parser.ParseFrom(mp.body);
            // Only the reply for id 2 is used, and its Open flag overwrites whatever the VIP reply
            // set.
            if (msg.Id == 2)
            {
                IsBuyOneGetTwo = msg.Open;
            }
        }
    }
}
