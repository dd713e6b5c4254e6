/*
 * Keeps each role's wardrobe on the client and exchanges wardrobe messages with the game server.
 * Requests are built with GetMessagePackage and sent through an event. The response handlers,
 * registered in AddNotify and removed in RemoveNotify, parse the protobuf body and update
 * RoleClothesDic or the current role's surface. A wardrobe response must arrive for a role before
 * a purchase response for that role, because the purchase handler indexes that role's entry
 * directly. Init must run before any handler, since it creates the dictionary.
 */
using BACKPACK;
using Core;
using Core.Network;
using System;
using System.Collections.Generic;
using CLIENT;
using COMMON;
using DG.Tweening;
using Google.Protobuf;
using UI;
using UnityEngine;
using WARDROBE;


namespace proxy
{
    /// <summary>
    /// Names of the events this proxy raises: RoleSurfaceUpdate after a saved outfit is applied,
    /// and BuyGoodsBack with the goods id after a successful purchase.
    /// </summary>
    public class ClothesEventsType
    {
        public const string RoleSurfaceUpdate = "RoleSurfaceUpdate";
        public const string BuyGoodsBack = "BuyGoodsBack";
    }

    public class ClothesProxy : ProxyBase
    {
        /// <summary>
        /// Maps a role id to a map of goods id to Goods. Each wardrobe response replaces a role's
        /// inner map whole, and purchase responses update it one item at a time.
        /// </summary>
        public Dictionary<ulong, Dictionary<int, Goods>> RoleClothesDic;
        /// <summary>
        /// Surface of the save request awaiting its reply; only one is tracked, so a second save
        /// sent before the reply overwrites it.
        /// </summary>
        private Surface m_sendSurface;

		#region Interface Methods

		public override void Init()
		{
            base.Init();
            RoleClothesDic = new Dictionary<ulong, Dictionary<int, Goods>>();
        }

		public override void Destory()
		{
            base.Destory();
        }

		public override void AddNotify()
		{
            // The listener key is the message id turned into a 16-bit number and then its decimal
            // string; RemoveNotify must build the same keys to detach.
            var resWardrobe = Convert.ToUInt16(GAME_MSG_ID.ResWardrobe);
            EventDispatcher.AddEventListener<MessagePackage>(resWardrobe.ToString(), OnWardrobeResponse);

            var resBuyGoods = Convert.ToUInt16(GAME_MSG_ID.ResBuyGoods);
            EventDispatcher.AddEventListener<MessagePackage>(resBuyGoods.ToString(), OnBuyGoodsResponse);

            var resSaveWardrobe = Convert.ToUInt16(GAME_MSG_ID.ResSaveWardrobe);
            EventDispatcher.AddEventListener<MessagePackage>(resSaveWardrobe.ToString(), OnSaveWardrobeResponse);

            var resLoadBackpack = Convert.ToUInt16(GAME_MSG_ID.ResLoadBackpack);
            EventDispatcher.AddEventListener<MessagePackage>(resLoadBackpack.ToString(), ResLoadBackpack);
        }

		public override void RemoveNotify()
		{
            var resWardrobe = Convert.ToUInt16(GAME_MSG_ID.ResWardrobe);
            EventDispatcher.RemoveEventListener<MessagePackage>(resWardrobe.ToString(), OnWardrobeResponse);

            var resBuyGoods = Convert.ToUInt16(GAME_MSG_ID.ResBuyGoods);
            EventDispatcher.RemoveEventListener<MessagePackage>(resBuyGoods.ToString(), OnBuyGoodsResponse);

            var resSaveWardrobe = Convert.ToUInt16(GAME_MSG_ID.ResSaveWardrobe);
            EventDispatcher.RemoveEventListener<MessagePackage>(resSaveWardrobe.ToString(), OnSaveWardrobeResponse);

            var resLoadBackpack = Convert.ToUInt16(GAME_MSG_ID.ResLoadBackpack);
            EventDispatcher.RemoveEventListener<MessagePackage>(resLoadBackpack.ToString(), ResLoadBackpack);
        }

        #endregion


        #region 响应服务器消息
        void OnWardrobeResponse(MessagePackage data)
        {
            DataStatisticsManager.SetPointData("Reswardrobe", PointDataType.Guide, InterfaceType.PayInterface);
            YouMengManager.SetGuideData("Reswardrobe");

            // Closes the waiting panel opened in WardrobeRequest.
            WaitingPanel.Close(false);
            ResWardrobe info = ResWardrobe.Parser.ParseFrom(data.body);          

            Dictionary<int, Goods> goodsDic = new Dictionary<int, Goods>();
            foreach (var v in info.GoodsInfo)
            {
                // Add throws if the response lists the same GoodsId twice.
                goodsDic.Add(v.GoodsId, v);
            }

            RoleClothesDic[info.Roleid] = goodsDic;
        }

        private void OnBuyGoodsResponse(MessagePackage data)
        {
            ResBuyGoods info = ResBuyGoods.Parser.ParseFrom(data.body);
            // A Result of 0 means success; any other value is passed by its code to the error
            // dialog.
            if (info.Result == 0)
            {
                // Throws KeyNotFoundException if no wardrobe response has stored this role yet.
                RoleClothesDic[info.Roleid][info.GoodsInfo.GoodsId] = info.GoodsInfo;
                EventDispatcher.TriggerEvent<int>(ClothesEventsType.BuyGoodsBack, info.GoodsInfo.GoodsId);
            }
            else
            {
                Debug.LogError("LoginProxy.OnBindTempAccountResponse.result : " + info.Result);
                TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(info.Result, null, null, null);
            }
        }

        void OnSaveWardrobeResponse(MessagePackage data)
        {
            ResSaveWardrobe info = ResSaveWardrobe.Parser.ParseFrom(data.body);
            if (info.Result == 0)
            {
                var roleData = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData();
                // Applies the surface kept by SaveWardrobeRequest, not one read from the response.
                // On a non-zero result it stays kept until the next save replaces it.
                roleData.UpdateWithSurface(m_sendSurface);
                EventDispatcher.TriggerEvent(ClothesEventsType.RoleSurfaceUpdate);
                m_sendSurface = null;
            }
            else
            {
                Debug.LogError("LoginProxy.OnBindTempAccountResponse.result : " + info.Result);
                TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(info.Result, null, null, null);
            }
        }

        /// <summary>
        /// Only records statistics; the backpack body is not parsed.
        /// </summary>
        void ResLoadBackpack(MessagePackage data)
        {
            DataStatisticsManager.SetPointData("RES_LOAD_BACKPACK", PointDataType.Guide, InterfaceType.PayInterface);
            YouMengManager.SetGuideData("RES_LOAD_BACKPACK");
        }

        #endregion

        #region 发送服务器请求
        /// <summary>
        /// The result comes back through OnBuyGoodsResponse.
        /// </summary>
        public void BuyGoodsResRequest(ulong roleId,int id)
        {
            ReqUnlockGoods info = new ReqUnlockGoods();
            info.Roleid = roleId;
            info.GoodsId = id;

            var message = GetMessagePackage(234, info);
            EventDispatcher.TriggerEvent("NetworkEventType.SendMessageToGameServereRequest", message);
        }

        public void SaveWardrobeRequest(Surface sendSurface)
        {
            m_sendSurface = sendSurface;

            ReqSaveWardrobe info = new ReqSaveWardrobe();
            info.RoleInfo = sendSurface;

            var message = GetMessagePackage(236, info);
            EventDispatcher.TriggerEvent("NetworkEventType.SendMessageToGameServereRequest", message);
        }

        public void WardrobeRequest()
        {
            DataStatisticsManager.SetPointData("ReqWardrobe", PointDataType.Guide, InterfaceType.PayInterface);
            YouMengManager.SetGuideData("ReqWardrobe");

            WaitingPanel.Open(5f, true, 0.5f);

            ReqWardrobe info = new ReqWardrobe();
            // Only the current role is requested, and the reply is stored under the role id the
            // server returns.
            info.Roleid = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData().roleId;
    
            var message = GetMessagePackage(232, info);
            EventDispatcher.TriggerEvent("NetworkEventType.SendMessageToGameServereRequest", message);
        }

        #endregion

        /// <summary>
        /// Returns false when the current role's wardrobe has not been loaded yet, so an unloaded
        /// wardrobe reads as owning nothing.
        /// </summary>
        public bool HaveClothes(int id)
        {
            var rid = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData().roleId;
            if (!RoleClothesDic.ContainsKey(rid))
            {
                return false;
            }

            return RoleClothesDic[rid].ContainsKey(id);
        }
    }
}
