/*
 * Keeps the client's list of garbage item ids in step with the game server. AddNotify binds the
 * server's clear, add and notify message ids to handlers, and RemoveNotify unbinds the same
 * delegates. Requests only send a message; garbageList changes when the matching response or
 * notification arrives. A clear response empties the list and raises ClearGarbage, an add response
 * appends to it, and a notification replaces it whole. garbageList stays null until Init runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Core.Network;
using BACKPACK;
using CLIENT;
using Core;

namespace proxy
{
    public class GarbageEventsType
    {
        /// <summary>
        /// Event name raised after the server confirms the clear, so listeners can refresh.
        /// </summary>
        public const string ClearGarbage = "ClearGarbage";
    }

    public class GarbageProxy : ProxyBase
    {

        public List<uint> garbageList;

        public override void Init()
        {
            garbageList = new List<uint>();
            base.Init();
        }

        public override void Destory()
        {
            base.Destory();
        }

        public override void AddNotify()
        {
            // Events are keyed by the message id converted to ushort and then to its decimal
            // string.
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResClearGarbage).ToString(), OnClearGarbageResponse);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResAddGarbage).ToString(), OnAddGarbageResponse);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyAddGarbage).ToString(), NotifyAddGarbage);
        }

        public override void RemoveNotify()
        {
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResClearGarbage).ToString(), OnClearGarbageResponse);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResAddGarbage).ToString(), OnAddGarbageResponse);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyAddGarbage).ToString(), NotifyAddGarbage);
        }

        private void OnClearGarbageResponse(MessagePackage data)
        {
            Debug.LogError("OnClearGarbageResponse");
            // The message body is not read; any response of this type empties the list.
            garbageList.Clear();

            EventDispatcher.TriggerEvent(GarbageEventsType.ClearGarbage);
        }

        private void OnAddGarbageResponse(MessagePackage data)
        {
            ResAddGarbage response = ResAddGarbage.Parser.ParseFrom(data.body);

            // A Ret of 0 means success; any other value leaves the list unchanged and shows the
            // error dialog for that code.
            if (response.Ret == 0)
            {
                foreach (uint id in response.ItemId)
                {
                    // An id of 0 triggers a notice and a log entry but is still appended.
                    if (id == 0)
                    {
                        Core.TSingleton<DialogSystem>.GetInstance().ShowErrorNoticePanel((int)id);
                        UnityEngine.Debug.LogError("error!!!! id = 0");
                    }
                    // Ids are appended without a check, so an id already held appears twice.
                    garbageList.Add(id);
                }

                GlobalconfigBean globalconfigBean = ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.GetDataById(40009);
            }

            else
            {
                Debug.LogError("LoginProxy.OnBindTempAccountResponse.result : " + response.Ret);
                Core.TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(response.Ret, null, null, null);
            }
        }

        private void NotifyAddGarbage(MessagePackage data)
        {
            // Analytics points bracket the handling: one on arrival, one before the list is
            // rebuilt and one after.
            DataStatisticsManager.SetPointData("NOTIFY_ADD_GARBAGE", PointDataType.Guide, InterfaceType.PayInterface);
            YouMengManager.SetGuideData("NOTIFY_ADD_GARBAGE");
            AllGarbage response = AllGarbage.Parser.ParseFrom(data.body);


            DataStatisticsManager.SetPointData("StartHandleGarbage", PointDataType.Guide, InterfaceType.PayInterface);
            YouMengManager.SetGuideData("StartHandleGarbage");

            // Unlike the add response, this replaces the whole list with the server's snapshot.
            garbageList.Clear();
            foreach (uint id in response.ItemId)
            {
                if (id == 0)
                {
                    UnityEngine.Debug.LogError("error!!!! id = 0");
                }
                garbageList.Add(id);
            }

            DataStatisticsManager.SetPointData("EndHandleGarbage", PointDataType.Guide, InterfaceType.PayInterface);
            YouMengManager.SetGuideData("EndHandleGarbage");

        }

        /// <summary>
        /// 清空垃圾列表
        /// </summary>
        public void ClearGarbageData()
        {
            // Local only: no message is sent and ClearGarbage is not raised.
            garbageList.Clear();
        }

        public void ClearGarbageRequest()
        {
            // Sends message id 262 with no body; the list is emptied only when
            // OnClearGarbageResponse runs.
            MessagePackage messagePackage = GetMessagePackage(262, null);

            EventDispatcher.TriggerEvent<MessagePackage>("NetworkEventType.SendMessageToGameServereRequest", messagePackage);

        }

        public void AddGarbageRequest(List<int> list)
        {

            // Builds the add request; garbageList is not touched until OnAddGarbageResponse
            // confirms.
            ReqAddGarbage request = new ReqAddGarbage();
            foreach (int id in list)
            {
                // Zero ids are logged but still sent.
                if (id == 0)
                {
                    UnityEngine.Debug.LogError("error!!!! id = 0");
                }
                // Under the default unchecked conversion, a negative id becomes a large uint.
                request.ItemId.Add((uint)id);
            }

            // Message id 260 carries the request body.
            MessagePackage messagePackage = GetMessagePackage(260, request);

            EventDispatcher.TriggerEvent<MessagePackage>("NetworkEventType.SendMessageToGameServereRequest", messagePackage);
        }
    }
}
