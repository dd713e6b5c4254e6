/*
 * Requests the role's gift masks from the game server and keeps the reply. RequestMaskinfo sends
 * the request. OnMaskInfoResponse replaces MaskList and MaskEndTime, then raises one of two events
 * depending on whether any mask came back.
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
    /// Gift masks owned by the role (297/298); OceanPanel refreshes its gift entry on
    /// "GiftDataUpdate" and hides it on "GiftInvalid".
    /// </summary>
    public class GiftProxy : ProxyBase
    {
        public List<int> MaskList = new List<int>();
        public ulong MaskEndTime;

        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResGetMasksInfo).ToString(), OnMaskInfoResponse);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResGetMasksInfo).ToString(), OnMaskInfoResponse);
        }

        public void RequestMaskinfo()
        {
            MessagePackage mp = GetMessagePackage((ushort)GAME_MSG_ID.ReqGetMasksInfo, null);
            EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToGameServereRequest, mp);
        }

        private void OnMaskInfoResponse(MessagePackage mp)
        {
            MaskInfo info = MaskInfo.Parser.ParseFrom(mp.body);
            // Each reply makes a new list instead of clearing the old one, so a caller still
            // holding the previous list keeps the earlier ids.
            MaskList = new List<int>(info.Id);
            MaskEndTime = info.EndTime;
            // A reply with no ids raises GiftInvalid. A reply with ids [3] raises GiftDataUpdate.
            EventDispatcher.TriggerEvent(MaskList.Count > 0 ? "GiftDataUpdate" : "GiftInvalid");
        }
    }
}
