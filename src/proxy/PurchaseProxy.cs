/*
 * Keeps the client's purchase and trial state and exchanges payment messages with the common and
 * game servers. Recharge notices from the game server arrive in NotifyRechargeId. It merges owned
 * product ids into PurchaseManager's purchaseDic, derives curVipType from the server type and pay
 * count, and raises "PurchaseCompelete" when anything visible changed; the IsUnlock*, HaveBuyGoods
 * and HavePurchase queries then read that state. Orders go out through RequestPlaceOrder, come
 * back in OnPlaceAnOrderResponse, and are handed either to the channel SDK or to a QR code notice,
 * while store receipts are re-sent on a timer until the server answers. Server replies reach the
 * handlers only between AddNotify and RemoveNotify, and the trial lists are built lazily from the
 * Trail_New and Topic tables on the first unlock query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using COMMON;
using Core;
using Core.Network;
using CLIENT;
using ExcelParser;
using RECHARGE;
using channelsdk;
using purchase;
using ROLE;
using UI;
using Google.Protobuf;
using Google.Protobuf.Collections;
using UnityEngine;
using Account;

namespace proxy
{
    /// <summary>
    /// Each handler below is reached through EventDispatcher keys registered in AddNotify, and
    /// outbound requests are fired as dispatcher events rather than sent directly.
    /// </summary>
    public class PurchaseProxy : ProxyBase
    {


        public PurchaseProxy()
        {
            // Created here, not in Init, because ResetPurchaseData and NotifyRechargeId use it
            // without a null check.
            tempPurchaseDic = new Dictionary<int, bool>();
        }
        /// <summary>
        /// Trial id to the topic ids from that trial's Subject column; null until SetTrailDic first
        /// runs, and set back to null by ResetPurchaseData so the next unlock query rebuilds it.
        /// </summary>
        private Dictionary<int, List<int>> trailTopicDic = null;//试用主题

        /// <summary>
        /// Trial id to the vehicle ids from the Vehicle column; SetTrailDic fills all three
        /// dictionaries together, so they always hold the same trial ids.
        /// </summary>
        private Dictionary<int, List<int>> trailVehicleDic = null;//试用载具

        /// <summary>
        /// Trial id to the creature ids gathered from the Creature1, Creature2 and Creature3 fields
        /// of each trial topic, without duplicates.
        /// </summary>
        private Dictionary<int, List<int>> trailCreatureDic = null;  //试用生物

        /// <summary>
        /// Starts as NothingType, which IsNormalUser counts as a non-paying tier until a
        /// NotifyRechargeId sets a server-derived value.
        /// </summary>
        private VipType curVipType = VipType.NothingType;

        public VipType CurVipType
        {
            get
            {
                return curVipType;
            }
            set
            {
                curVipType = value;
            }
        }

        private RoleData m_roleData;
        /// <summary>
        /// TimerHeap handle for the trial expiry notice; 0 means no timer is pending.
        /// </summary>
        private uint m_expireTimer = 0;
        /// <summary>
        /// Handle of the receipt re-send timer started by AppleRechargeCheck; 0 means none, and
        /// OnAppleRechargeResponse clears it.
        /// </summary>
        private uint chargeCheckTimer = 0;

        private long firstLoginTime = 0;

        /// <summary>
        /// Decides the IsUnlock* and IsUnlockRace answers for normal users; StartUserTrailTimer
        /// sets it.
        /// </summary>
        public bool isInTrail = false;

        /// <summary>
        /// Compared with 3 in StartUserTrailTimer to choose which config entry gives the trial
        /// length.
        /// </summary>
        public ulong accountDay = 0;

        /// <summary>
        /// Subtracted from the configured trial length, and the difference is multiplied by 1000
        /// for a millisecond timer, so it is treated as seconds there.
        /// </summary>
        public ulong accountTime = 0;

        /// <summary>
        /// Every purchaseDic key already seen by NotifyRechargeId; a key missing here marks a new
        /// purchase and forces the "PurchaseCompelete" event. Values are always written as false.
        /// </summary>
        Dictionary<int, bool> tempPurchaseDic;

        /// <summary>
        /// Last Num from a recharge notice; a change also forces the completion event.
        /// </summary>
        int tempPaycount = 0;
        /// <summary>
        /// GetLever2SvipCount subtracts tempPaycount from this.
        /// </summary>
        int lever2SvipCount = 3;

        public uint ExpirationTime { get { return expirationTime; } }
        /// <summary>
        /// The Cd field of the latest recharge notice, stored as received.
        /// </summary>
        private uint expirationTime;
        public override void Init()
        {
            base.Init();
        }

        public bool HaveBuyGoods(int id)
        {
            // Console builds and builds with purchasing switched off report every product as
            // bought, so no ownership lookup happens.
            if (AppConst.ConsoleGameMode)
            {
                return true;
            }
            
            if (!AppConst.IsOpenPurchase)
            {
                return true;
            }

            // Owned products are the keys of PurchaseManager's dictionary; NotifyRechargeId adds
            // to it, and nothing in this class removes from it.
            Dictionary<int,string > tempDic = TSingleton<PurchaseManager>.GetInstance().purchaseDic;
            if (tempDic.ContainsKey(id))
            {
               return  true;
            }
            return false;
        }
        public void ResetPurchaseData()
        {
            // Setting each trial dictionary to null, not only clearing it, makes the next
            // IsUnlock* call rebuild it from the tables.
            if (trailTopicDic != null)
            {
                trailTopicDic.Clear();
                trailTopicDic = null;
            }
            if (trailCreatureDic != null)
            {
                trailCreatureDic.Clear();
                trailCreatureDic = null;
            }
            if (trailVehicleDic != null)
            {
                trailVehicleDic.Clear();
                trailVehicleDic = null;
            }
            // With the seen-keys record emptied, the next NotifyRechargeId treats every owned
            // product as new and raises "PurchaseCompelete"; curVipType, isInTrail and purchaseDic
            // are left as they are.
            tempPurchaseDic.Clear();
           tempPaycount = 0;
        }

        public int GetLever2SvipCount()
        {
            // With tempPaycount 1 this returns 2; once tempPaycount is above 3 the result is
            // negative, as nothing bounds it.
            return lever2SvipCount - tempPaycount; 
        }

        /// <summary>
        /// 判断玩家是否已经购买过月卡
        /// </summary>
        public bool IsPayedFirstMouth()
        {
            // Only the MouthlyVip key is checked, so owning another VIP product does not make this
            // true.
            Dictionary<int, string> tempDic = TSingleton<PurchaseManager>.GetInstance().purchaseDic;
            if (tempDic != null)
            {
                return tempDic.ContainsKey((int)PurchaserId.MouthlyVip);
            }
            return false;
        }

        /// <summary>
        /// 判断主题是否解锁
        /// </summary>
        public bool IsUnlockTopic(int id)
        {

            // Paid tiers, console mode and disabled purchasing unlock every topic; otherwise a
            // topic listed in any trial is open exactly while isInTrail holds, and a topic in no
            // trial stays locked. Example: id 5 in trial 2's list with isInTrail false gives
            // false.
            if (curVipType == VipType.Vip || curVipType == VipType.SVip)
            {
                return true;
            }

            if (AppConst.ConsoleGameMode)
            {
                return true;
            }

            if (!AppConst.IsOpenPurchase)
            {
                return true;
            }

            // Builds all three trial dictionaries on first use, so the loop below never sees null.
            if (trailTopicDic == null)
            {
                SetTrailDic();
            }

            foreach (var info in trailTopicDic)
            {
                if (info.Value.Contains(id))
                {
                    return isInTrail;
                }
            }

            return false;
        }

        public bool IsUnlockVehicle(int id)
        {
            // Same order of checks as IsUnlockTopic, matched against the vehicle lists of the
            // trials.
            if (curVipType == VipType.Vip || curVipType == VipType.SVip)
            {
                return true;
            }

            if (AppConst.ConsoleGameMode)
            {
                return true;
            }

            if (!AppConst.IsOpenPurchase)
            {
                return true;
            }

            if (trailVehicleDic == null)
            {
                SetTrailDic();
            }

            foreach (var info in trailVehicleDic)
            {
                if (info.Value.Contains(id))
                {
                    return isInTrail;
                }
            }

            return false;
        }

        public bool IsUnlockCreature(int id)
        {
            // Here only paid tiers and disabled purchasing unlock every creature; otherwise a
            // creature reachable from any trial topic follows isInTrail.
            if (curVipType == VipType.Vip || curVipType == VipType.SVip)
            {
                return true;
            }

            if (!AppConst.IsOpenPurchase)
            {
                return true;
            }

            if (trailCreatureDic == null)
            {
                SetTrailDic();
            }

            foreach (var info in trailCreatureDic)
            {
                if (info.Value.Contains(id))
                {
                    return isInTrail;
                }
            }

            return false;
        }

        public bool IsUnlockRace(int scene)
        {
            // Races have no per-id list: console mode, disabled purchasing and any tier outside
            // IsNormalUser unlock all of them, and normal users get isInTrail.
            if (AppConst.ConsoleGameMode)
            {
                return true;
            }

            if (!AppConst.IsOpenPurchase)
            {
                return true;
            }

            if (!IsNormalUser())
            {
                return true;
            }

            return isInTrail;
        }
     

        public void RestoreApple(string id)
        {
            // Asks the common server to restore the given product id; the outcome comes back to
            // OnAppleRestoreResponse.
            ReqAppleRestore tempReq = new ReqAppleRestore();
            tempReq.ProductId = id;
            MessagePackage mp = GetMessagePackage((ushort)COMMON_MSG_ID.ReqAppleRestrore, tempReq);
            EventDispatcher.TriggerEvent<MessagePackage>("NetworkEventType.SendMessageToCommonServerRequest", mp);
        }
           

        void OnAppleRestoreResponse(MessagePackage data)
        {
            // A nonzero Result is shown as an error dialog; a zero result does nothing here.
            CommonResult tempRes = CommonResult.Parser.ParseFrom(data.body);
            if (tempRes.Result != 0)
            {
                DialogSystem.GetInstance().ShowErrorDialogPanel(tempRes.Result);
            }
        }

        void OnWXPayResponse(MessagePackage data)
        {
            Debug.Log("OnWXPayResponse");
            // Both the ResWechatPrpay and ResNutPrpay replies come here, as registered in
            // AddNotify; SdkType and Xml are passed on to ThirdPayManager unchanged.
            ResWeixinPay tempRes = ResWeixinPay.Parser.ParseFrom(data.body);
             Debug.Log("tempRes.SdkType =" + tempRes.SdkType);
            TSingletonM<ThirdPayManager>.GetInstance().GetPayData(tempRes.SdkType, tempRes.Xml);
        }

        public void RequestWXPay(int type, int id)
        {
            // Prepay request carrying the SDK type, product, current channel and the Unity device
            // id; the reply arrives in OnWXPayResponse.
            ReqWeixinPay tempReq = new ReqWeixinPay();
            tempReq.SdkType = type;
            tempReq.ProductId = id;
           tempReq.Channel = AppConst.GetCurChannel();
            tempReq.Device = SystemInfo.deviceUniqueIdentifier;
            Debug.Log("tempReq.ProductId =" + tempReq.ProductId);
            Debug.Log("tempReq.SdkType =" + tempReq.SdkType);
            MessagePackage mp = GetMessagePackage((ushort)COMMON_MSG_ID.ReqWechatPrpay, tempReq);
            EventDispatcher.TriggerEvent<MessagePackage>("NetworkEventType.SendMessageToCommonServerRequest", mp);
           
        }

        void SetTrailDic()
        {
            // All three dictionaries are replaced together, so a rebuild starts from empty lists.
            trailTopicDic = new Dictionary<int, List<int>>();
            trailCreatureDic = new Dictionary<int, List<int>>();
            trailVehicleDic = new Dictionary<int, List<int>>();
            foreach (Trail_NewBean info in ExcelParser.DataMgrBase<Trail_NewMgr>.instance.idDataDic.Values)
            {

                List<int> tempTopic = new List<int>();
                List<int> tempCreature = new List<int>();
                List<int> tempVehicle = new List<int>();

                // An entry with an empty Subject is skipped entirely, so its vehicles are not
                // recorded either and none of the three dictionaries gets its id.
                if(string.IsNullOrEmpty(info.Subject))
                {
                    continue;
                }

                // Subject is a comma list of topic ids: "5,7" gives topics [5, 7] plus the
                // creatures of topics 5 and 7. Convert.ToInt32 throws FormatException on a piece
                // that is not a number.
                var topicArr = info.Subject.Split(',');
                foreach (var tempSubject in topicArr)
                {
                    int id = Convert.ToInt32(tempSubject);
                    if(!tempTopic.Contains(id))
                    {
                        tempTopic.Add(id);
                    }
                    // A topic id missing from the Topic table still counts as a trial topic but
                    // adds no creatures.
                    TopicBean tempBean = ExcelParser.DataMgrBase<TopicMgr>.instance.GetDataById(id) as TopicBean;
                    if(tempBean!=null)
                    {
                        if(!tempCreature.Contains(tempBean.Creature1))
                        {
                            tempCreature.Add(tempBean.Creature1);
                        }
                        if (!tempCreature.Contains(tempBean.Creature2))
                        {
                            tempCreature.Add(tempBean.Creature2);
                        }
                        if (!tempCreature.Contains(tempBean.Creature3))
                        {
                            tempCreature.Add(tempBean.Creature3);
                        }
                    }
                }

                // Vehicle ids are added as listed, so a repeated id stays repeated; the Contains
                // test in IsUnlockVehicle gives the same answer either way.
                var carArr = info.Vehicle.Split(',');
                foreach (var tempArr in carArr)
                {
                    int carId = Convert.ToInt32(tempArr);
                    tempVehicle.Add(carId);
                }

                // Indexer assignment means a later row with the same ID replaces an earlier one
                // rather than throwing.
                trailTopicDic[info.ID] = tempTopic;
                trailCreatureDic[info.ID] = tempCreature;
                trailVehicleDic[info.ID] = tempVehicle;
            }
        }

        void LogData()
        {
            // Writes one debug line per trial for each dictionary, for example
            // "2--trailTopicDic:|5|7".
            foreach (var info in trailTopicDic)
            {
                string result = "trailTopicDic:";
                foreach (var item in info.Value)
                {
                    result = result + "|" + item.ToString();
                }
                Debug.Log(info.Key + "--" + result);
            }

            foreach (var info in trailCreatureDic)
            {
                string result = "trailCreatureDic:";
                foreach (var item in info.Value)
                {
                    result = result + "|" + item.ToString();
                }
                Debug.Log(info.Key + "--" + result);
            }

            foreach (var info in trailVehicleDic)
            {
                string result = "trailVehicleDic";
                foreach (var item in info.Value)
                {
                    result = result + "|" + item.ToString();
                }
                Debug.Log(info.Key + "--" + result);
            }    

        }

        /// <summary>
        /// Every tier below Vip counts as normal: NothingType, Normal (server type 0, never paid)
        /// and TimeoutVip.
        /// </summary>
        private bool IsNormalUser()
        {
            if (curVipType == VipType.TimeoutVip || curVipType == VipType.NothingType || curVipType == VipType.Normal)
            {
                return true;
            }
            return false;
        }
      

        public bool HavePurchase()
        {

            // With purchasing switched off everyone counts as having purchased; otherwise only a
            // tier outside IsNormalUser does.
            if (!AppConst.IsOpenPurchase)
            {
                return true;
            }

            if(IsNormalUser())
            {
                return false;
            }

            return true;
        }


        public override void AddNotify()
        {
            // Dispatcher keys are the numeric message ids as decimal strings, so each registration
            // here needs a removal in RemoveNotify with the same key and handler.
            ushort tempMsgId = Convert.ToUInt16(COMMON_MSG_ID.ResAppleRecharge);
            EventDispatcher.AddEventListener<MessagePackage>(tempMsgId.ToString(), OnAppleRechargeResponse);

            ushort tempMsgGameId = Convert.ToUInt16(GAME_MSG_ID.NotifyRechargeId);
            EventDispatcher.AddEventListener<MessagePackage>(tempMsgGameId.ToString(), NotifyRechargeId);

            // Pause and resume go to RequestRechargeId, which re-asks the game server for recharge
            // ids when the app returns to the foreground.
            EventDispatcher.AddEventListener<bool>(Main.OnApplicationPauseMsg,RequestRechargeId);

            ushort tempMsgId3 = Convert.ToUInt16(COMMON_MSG_ID.ResAppleRestrore);
            EventDispatcher.AddEventListener<MessagePackage>(tempMsgId3.ToString(), OnAppleRestoreResponse);

            ushort tempMsgId2 = Convert.ToUInt16(COMMON_MSG_ID.ResWechatPrpay);
            EventDispatcher.AddEventListener<MessagePackage>(tempMsgId2.ToString(), OnWXPayResponse);

            // The Nut prepay reply shares the handler of the Wechat prepay reply.
            ushort tempMsgId4 = Convert.ToUInt16(COMMON_MSG_ID.ResNutPrpay);
            EventDispatcher.AddEventListener<MessagePackage>(tempMsgId4.ToString(), OnWXPayResponse);

            ushort tempMsgId5 = Convert.ToUInt16(COMMON_MSG_ID.ResWechatQrPepay);
            EventDispatcher.AddEventListener<MessagePackage>(tempMsgId5.ToString(), OnQrCodePayResponse);

            // Both QR prepay replies, Wechat and Ali, share one handler.
            ushort tempMsgId6 = Convert.ToUInt16(COMMON_MSG_ID.ResAliQrPepay);
            EventDispatcher.AddEventListener<MessagePackage>(tempMsgId6.ToString(), OnQrCodePayResponse);

            ushort tempMsgId7 = Convert.ToUInt16(COMMON_MSG_ID.ResPlaceAnOrder);
            EventDispatcher.AddEventListener<MessagePackage>(tempMsgId7.ToString(), OnPlaceAnOrderResponse);
        }

        public override void RemoveNotify()
        {
            // Mirrors AddNotify entry for entry; a handler left registered would keep receiving
            // messages for this proxy.
            ushort tempMsgId = Convert.ToUInt16(COMMON_MSG_ID.ResAppleRecharge);
            EventDispatcher.RemoveEventListener<MessagePackage>(tempMsgId.ToString(), OnAppleRechargeResponse);

            ushort tempMsgGameId = Convert.ToUInt16(GAME_MSG_ID.NotifyRechargeId);
            EventDispatcher.RemoveEventListener<MessagePackage>(tempMsgGameId.ToString(), NotifyRechargeId);

            EventDispatcher.RemoveEventListener<bool>(Main.OnApplicationPauseMsg, RequestRechargeId);

            ushort tempMsgId3 = Convert.ToUInt16(COMMON_MSG_ID.ResAppleRestrore);
            EventDispatcher.RemoveEventListener<MessagePackage>(tempMsgId3.ToString(), OnAppleRestoreResponse);

            ushort tempMsgId2 = Convert.ToUInt16(COMMON_MSG_ID.ResWechatPrpay);
            EventDispatcher.RemoveEventListener<MessagePackage>(tempMsgId2.ToString(), OnWXPayResponse);

            ushort tempMsgId4 = Convert.ToUInt16(COMMON_MSG_ID.ResNutPrpay);
            EventDispatcher.RemoveEventListener<MessagePackage>(tempMsgId4.ToString(), OnWXPayResponse);

            ushort tempMsgId5 = Convert.ToUInt16(COMMON_MSG_ID.ResWechatQrPepay);
            EventDispatcher.RemoveEventListener<MessagePackage>(tempMsgId5.ToString(), OnQrCodePayResponse);

            ushort tempMsgId6 = Convert.ToUInt16(COMMON_MSG_ID.ResAliQrPepay);
            EventDispatcher.RemoveEventListener<MessagePackage>(tempMsgId6.ToString(), OnQrCodePayResponse);

            ushort tempMsgId7 = Convert.ToUInt16(COMMON_MSG_ID.ResPlaceAnOrder);
            EventDispatcher.RemoveEventListener<MessagePackage>(tempMsgId7.ToString(), OnPlaceAnOrderResponse);
        }

        /// <summary>
        /// 苹果充值响应
        /// </summary>
        private void OnAppleRechargeResponse(MessagePackage data)
        {
            // Any reply with this id counts as success and its body is not read; it only stops the
            // re-send loop started by AppleRechargeCheck.
            Debug.Log("苹果消费验证成功");
            if (chargeCheckTimer != 0)
            {
                TimerHeap.DelTimer(chargeCheckTimer);
                chargeCheckTimer = 0;
            }
        }

        /// <summary>
        /// 向后台请求验证APPLE充值单据
        /// </summary>
        public void AppleRechargeCheck(string data)
        {
            // An empty receipt sends nothing and leaves any running re-send timer alone.
            if (string.IsNullOrEmpty(data))
            {
                return;
            }
            AppleRecharge tempReq = new AppleRecharge();
            tempReq.Receipt = data;
            // mp is built once and captured by the timer delegate below, so every re-send carries
            // the same receipt.
            var mp = GetMessagePackage((ushort)COMMON_MSG_ID.ReqAppleRecharge, tempReq);
            EventDispatcher.TriggerEvent<MessagePackage>("NetworkEventType.SendMessageToCommonServerRequest", mp);

            //umeng上报
            var waresDataBase = DataMgrBase<WareMgr>.instance.GetDataById(PurchaseManager.productId) as WareBean;
            // Price is stored in hundredths, so 600 is reported as 6.0; productId is then set to
            // -1 so that a later receipt does not report the same product again. If no WareBean is
            // found, nothing is reported and productId is kept.
            if(waresDataBase != null)
            {
                Umeng.GA.Pay(waresDataBase.Price / 100f, Umeng.GA.PaySource.AppStore, waresDataBase.AppstoreWareID, 1, 1.0);
                PurchaseManager.productId = -1;
            }

            // Deleting the old timer first keeps a single re-send loop alive when receipts arrive
            // back to back.
            if (chargeCheckTimer != 0)
            {
                TimerHeap.DelTimer(chargeCheckTimer);
                chargeCheckTimer = 0;
            }
            // Re-sends the same package on a 2000 ms timer until OnAppleRechargeResponse or
            // Destory deletes it.
            chargeCheckTimer = TimerHeap.AddTimer(2000, 2000, delegate() {
                Debug.Log("重传苹果消费验证");
                EventDispatcher.TriggerEvent<MessagePackage>("NetworkEventType.SendMessageToCommonServerRequest", mp);
            });
        }

        public void NotifyRechargeId(MessagePackage data)
        {
            // Reply to RequestRechargeId; the statistics points at the start and end bracket the
            // processing.
            DataStatisticsManager.SetPointData("NOTIFY_RECHARGE_ID", PointDataType.Guide, InterfaceType.PayInterface);
            YouMengManager.SetGuideData("NOTIFY_RECHARGE_ID");
            RechargeInfo tempRes = RechargeInfo.Parser.ParseFrom(data.body);

            Debug.LogError("********* notify RechargeId:"+tempRes.Id+" type:"+tempRes.Type +" cd:"+tempRes.Cd + " num:"+tempRes.Num);

            Dictionary<int, string> tempDic = TSingleton<PurchaseManager>.GetInstance().purchaseDic;

            RepeatedField<int> id = tempRes.Id;
            long type = tempRes.Type ;
            long num = tempRes.Num;
            expirationTime = tempRes.Cd;
            DataStatisticsManager.SetPointData("StartHandleRecharge", PointDataType.Guide, InterfaceType.PayInterface);
            YouMengManager.SetGuideData("StartHandleRecharge");
            // Server ids are added with a null value; keys already present, and keys the server no
            // longer lists, are left untouched.
            foreach (var info in id)
            {
                string RechargeId = info.ToString();
                if (!tempDic.ContainsKey(info))
                {
                    tempDic.Add(info, null);
                }


            }
            //根据逻辑补充折扣商品
            if (tempDic.ContainsKey((int)PurchaserId.NewUserLevelOne) && tempDic.ContainsKey((int)PurchaserId.NewUserLevelTwo))
            {
                // When both NewUserLevelOne and NewUserLevelTwo are owned, NewUserLevelThree is
                // counted as owned too.
                tempDic[(int)PurchaserId.NewUserLevelThree] = string.Empty;
            }
            if (tempDic.ContainsKey((int) PurchaserId.NewUserLevelThree))
            {
                // Owning NewUserLevelThree implies both lower new-user levels.
                tempDic[(int)PurchaserId.NewUserLevelOne] = string.Empty;
                tempDic[(int)PurchaserId.NewUserLevelTwo] = string.Empty;
            }
            if (tempDic.ContainsKey((int)PurchaserId.UpGradeNewUserOne) && tempDic.ContainsKey((int)PurchaserId.NewUserLevelThree))
            {
                // UpGradeNewUserOne together with NewUserLevelThree implies UpGradeNewUserTwo.
                tempDic[(int)PurchaserId.UpGradeNewUserTwo] = string.Empty;
            }
            if (tempDic.ContainsKey((int)PurchaserId.UpGradeNewUserTwo))
            {
                // These rules run in this order, so one notice can fill only part of the chain.
                // With just UpGradeNewUserTwo owned, this rule adds NewUserLevelThree and
                // UpGradeNewUserOne, but NewUserLevelOne and NewUserLevelTwo appear only on the
                // next notice, when the NewUserLevelThree rule above sees the key.
                tempDic[(int)PurchaserId.NewUserLevelThree] = string.Empty;
                tempDic[(int)PurchaserId.UpGradeNewUserOne] = string.Empty;
            }

            // These checks only turn a null value into string.Empty for keys already present; no
            // key is added, so membership and every ownership query stay the same.
            if (tempDic.ContainsKey((int)PurchaserId.MouthlyVip))
            {
                tempDic[(int)PurchaserId.MouthlyVip] = string.Empty;
            }
            if (tempDic.ContainsKey((int)PurchaserId.NormalUser))
            {
                tempDic[(int)PurchaserId.NormalUser] = string.Empty;
            }
            if (tempDic.ContainsKey((int)PurchaserId.Vip))
            {
                tempDic[(int)PurchaserId.Vip] = string.Empty;
            }
            if (tempDic.ContainsKey((int)PurchaserId.SuperVip))
            {
                tempDic[(int)PurchaserId.SuperVip] = string.Empty;
            }
            if (tempDic.ContainsKey((int)PurchaserId.PcMouthlyvip))
            {
                tempDic[(int)PurchaserId.PcMouthlyvip] = string.Empty;
            }
            if (tempDic.ContainsKey((int)PurchaserId.Pcvip))
            {
                tempDic[(int)PurchaserId.Pcvip] = string.Empty;
            }
            if (tempDic.ContainsKey((int)PurchaserId.Pcsvip))
            {
                tempDic[(int)PurchaserId.Pcsvip] = string.Empty;
            }

            // needShowPanel collects three triggers: an unseen product key, a changed pay count
            // and a changed VIP tier.
            bool needShowPanel = false;
            // Example: the first notice after start lists ids 10 and 11; neither is in
            // tempPurchaseDic, so the flag is set and both are recorded, and a later identical
            // notice sets nothing here.
            foreach (var key in tempDic.Keys)
            {
                if (!tempPurchaseDic.ContainsKey(key))
                {
                    needShowPanel = true;
                }
                tempPurchaseDic[key] = false;
            }

            // Num is a long and is stored as int; the stored count feeds GetLever2SvipCount and
            // the TimeoutVip choice below.
            if (tempPaycount != num)
            {
                tempPaycount = (int)num;
                needShowPanel = true;
            }

            VipType oldVipType = curVipType;

            // Server type 0 with num 0 gives Normal, type 0 with num 3 gives TimeoutVip, 1 gives
            // Vip and 2 gives SVip; any other type leaves the previous tier in place.
            switch (type)
            {
                case 0:
                    curVipType = VipType.Normal;
                    if (num > 0)
                    {
                        curVipType = VipType.TimeoutVip;
                    }
                    break;
                case 1:
                    curVipType = VipType.Vip;
                    break;
                case 2:
                    curVipType = VipType.SVip;
                    break;
            }
            Debug.Log("*** vip type ** :" + curVipType.ToString());
            if (oldVipType != curVipType)
            {
                needShowPanel = true;
            }

            if (needShowPanel)
            {
                // Raised at most once per notice, however many triggers fired.
                EventDispatcher.TriggerEvent("PurchaseCompelete");
            }


            // A paid tier cancels the pending trial expiry notice; for a normal user it keeps
            // running.
            if (IsNormalUser() == false)
            {
                if (m_expireTimer != 0)
                {
                    TimerHeap.DelTimer(m_expireTimer);
                    m_expireTimer = 0;
                }
            }
            DataStatisticsManager.SetPointData("EndHandleRecharge", PointDataType.Guide, InterfaceType.PayInterface);
            YouMengManager.SetGuideData("EndHandleRecharge");
        }

        public void PurchaseSdkTest()
        {
            // Builds a fixed single order and sends it straight to the channel SDK, without the
            // server order step used by RequestPlaceOrder.
            OrderInfo orderInfo = new OrderInfo();

            string storeId = "com.tn.oceantv.leiniao07";
            orderInfo.goodsID = storeId;
            orderInfo.goodsName = "单月会员";
            orderInfo.goodsDesc = "一个月会员资格";
            orderInfo.quantifier = "个";

            Hashtable extrasParams = new Hashtable();
            extrasParams["product_id"] = storeId;
            RoleDataProxy roleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
            LoginProxy loginProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>();
            RoleData tempData = roleDataProxy.CurRoleData();
            extrasParams["roleid"] = tempData.roleId.ToString();
            extrasParams["accountid"] = roleDataProxy.PlayerID.ToString();
            extrasParams["sid"] = AppConst.RouteServerSid;
            orderInfo.extrasParams = MiniJSON.jsonEncode(extrasParams);

            orderInfo.count = 1;
            orderInfo.amount = 2;
            orderInfo.callbackUrl = "http://203.0.113.25:9990/leiniao/pay.php";
            orderInfo.extrasParams = "http://203.0.113.25:9990/leiniao/order.php";

            // In a custom date format the digits are copied literally, so the id is the timestamp,
            // those literal digits, a random number from 100 to 998 and a fixed suffix.
            orderInfo.cpOrderID = DateTime.Now.ToString("yyyyMMddHHmmss123456") + UnityEngine.Random.Range(100, 999) + "HYS";
            UnityEngine.Debug.LogError("PurchaseProxy PurchaseSdkTest " + orderInfo.cpOrderID);

            TSingletonM<SdkChanelUnityManager>.GetInstance().SDKPay(orderInfo);
        }

 
        /// <summary>
        /// The web shop of this account: the recharge URL the login gave, with the account, role,
        /// server and channel.
        /// </summary>
        public string GetPurchaseWebUrl()
        {
            // Example: with rechargeCheckUrl U, player 7, role 9, sid S and channel C, the result
            // is U?accountid=7&roleid=9&sid=S&channel=C.
            RoleDataProxy roleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
            LoginProxy loginProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>();
            return string.Format("{0}?accountid={1}&roleid={2}&sid={3}&channel={4}", loginProxy.rechargeCheckUrl, roleDataProxy.PlayerID, roleDataProxy.GetCurRoleDataID(), AppConst.RouteServerSid, AppConst.GetCurChannel());
        }

        public void RequestRechargeId(bool isPause)
        {
            // Only a false value, meaning the app has resumed, sends ReqRechargeId; the reply
            // arrives as NotifyRechargeId.
            UnityEngine.Debug.Log("切换为前台：" + isPause);
            if (!isPause)
            {
                Core.Network.MessagePackage mp = GetMessagePackage((ushort)GAME_MSG_ID.ReqRechargeId, null);
                EventDispatcher.TriggerEvent<MessagePackage>("NetworkEventType.SendMessageToGameServereRequest", mp);
            }
         }

        public void RequestPlaceOrder(int productId,int productNum = 1)
        {
            // Order request for the build's configured channel, named in lower case; the reply is
            // handled by OnPlaceAnOrderResponse.
            PlaceOrder tempReq = new PlaceOrder();
            tempReq.ProductId = productId;
            tempReq.Channel = ChannelConst.channelType.ToString().ToLower();
            tempReq.Device = Utils.GetDeviceUniqueIdentifier();
            tempReq.ProductNum = productNum;
            // Only TV_LEINIAO adds a client type, device number and uid. The SDK string is split
            // on '&': "A&B" gives ClientType A and Dnum B, while any other number of parts keeps
            // the built-in defaults.
            if(ChannelConst.channelType == ChannelDefine.TV_LEINIAO)
            {
                string clitentType = "TCL-CN-MS848C-T680";
                string deviceNum = "544600779";
                string leiniaoInfo = TSingletonM<SdkChanelUnityManager>.GetInstance().SDKGetLnDevicesInfo();
                string[] tempStr = leiniaoInfo.Split('&');
                if(tempStr.Length == 2)
                {
                    clitentType = tempStr[0];
                    deviceNum = tempStr[1];
                }
                tempReq.ClientType = clitentType;
                tempReq.Dnum = deviceNum;
                var roleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
                tempReq.LeiniaoUid = roleDataProxy.PlayerID.ToString();
            }
            Debug.Log("订单请求:" + tempReq.ToString());
            MessagePackage mp = GetMessagePackage((ushort)COMMON_MSG_ID.ReqPlaceAnOrder, tempReq);
            EventDispatcher.TriggerEvent<MessagePackage>("NetworkEventType.SendMessageToCommonServerRequest", mp);
        }

        public void RequestPlaceOrder(int productId,string channel, int productNum = 1)
        {
            // Same request with a caller-chosen channel string; it never adds the TV_LEINIAO
            // device fields, whatever the build channel.
            PlaceOrder tempReq = new PlaceOrder();
            tempReq.ProductId = productId;
            tempReq.Channel = channel;
            tempReq.Device = Utils.GetDeviceUniqueIdentifier();
            tempReq.ProductNum = productNum;
            Debug.Log("订单请求:" + tempReq.ToString());
            MessagePackage mp = GetMessagePackage((ushort)COMMON_MSG_ID.ReqPlaceAnOrder, tempReq);
            EventDispatcher.TriggerEvent<MessagePackage>("NetworkEventType.SendMessageToCommonServerRequest", mp);
        }

        public void QrCodePay(COMMON_MSG_ID msgid, int productId,int payType)
        {
            // The waiting panel opened here is closed by OnQrCodePayResponse when the server
            // replies.
            WaitingPanel.Open(5);
            ReqWeixinPay tempReq = new ReqWeixinPay();
            tempReq.ProductId = productId;
            tempReq.SdkType = payType;
            tempReq.Channel = AppConst.GetCurChannel();
            tempReq.Device = SystemInfo.deviceUniqueIdentifier;
            // msgid picks the request kind; the replies registered in AddNotify for this path are
            // ResWechatQrPepay and ResAliQrPepay.
            MessagePackage mp = GetMessagePackage((ushort)msgid, tempReq);
            EventDispatcher.TriggerEvent<MessagePackage>("NetworkEventType.SendMessageToCommonServerRequest", mp);
        }

        public override void Destory()
        {
            // Deletes both pending timers so neither fires after the proxy is destroyed.
            base.Destory();
            if(chargeCheckTimer != 0)
            {
                TimerHeap.DelTimer(chargeCheckTimer);
                chargeCheckTimer = 0;
            }
            if(m_expireTimer != 0)
            {
                TimerHeap.DelTimer(m_expireTimer);
            }
        }
        void OnQrCodePayResponse(MessagePackage data)
        {
            // Shows the code by raising "QrShowPayCodNotice" with the reply's sdkType and Xml, and
            // sets IsScanQrCode so ShowNoticePanel knows a QR payment is waiting.
            WaitingPanel.Close();
            ResWeixinPay tempRes = ResWeixinPay.Parser.ParseFrom(data.body);
            string xmlData = tempRes.Xml;
            Debug.Log("xml:" + xmlData);
            int sdkType = tempRes.SdkType;
            Debug.Log("sdkType:" + sdkType);
            EventDispatcher.TriggerEvent<int, string>("QrShowPayCodNotice", sdkType, xmlData);
            IsScanQrCode = true;
        }

        void OnQrCodePayResponseAl(MessagePackage data)
        {
            // Same as OnQrCodePayResponse, but always passes sdkType 2 instead of the value in the
            // reply.
            WaitingPanel.Close();
            ResWeixinPay tempRes = ResWeixinPay.Parser.ParseFrom(data.body);
            string xmlData = tempRes.Xml;
            Debug.Log("xml:" + xmlData);
            int sdkType = 2;
            Debug.Log("sdkType:" + sdkType);
            EventDispatcher.TriggerEvent<int, string>("QrShowPayCodNotice", sdkType, xmlData);
            IsScanQrCode = true;
        }


        public void OnSdkPayQrCodeCallback(string info)
        {
            WaitingPanel.Close();
            // Used when the QR content comes from an order callback rather than a server prepay
            // reply; the type passed is always TUTARecharMode.QRCode.
            int sdkType = (int)TUTARecharMode.QRCode;
            EventDispatcher.TriggerEvent<int, string>("QrShowPayCodNotice", sdkType, info);
            IsScanQrCode = true;
        }

        void OnPlaceAnOrderResponse(MessagePackage data)
        {
            ResPlaceOrder tempRes = ResPlaceOrder.Parser.ParseFrom(data.body);
           Debug.Log("订单返回:" + tempRes.ToString() + "  productIdStr_:" + tempRes.ProductIdStr);
            // A nonzero Ret shows the error dialog and stops, so no payment starts and
            // ProductIdStr keeps the previous order's value.
            if (tempRes.Ret != 0)
            {
                DialogSystem.GetInstance().ShowErrorDialogPanel(tempRes.Ret);
                return;
            }

            OrderInfo tempOderInfo = GetOrderInfo(tempRes);

            RoleDataProxy roleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
            LoginProxy loginProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>();
            bool isAccountType = loginProxy.IsChannelAccountType(roleDataProxy.AccountType);

            // Kept for ReqCancleRecharge, which sends it as the order id to cancel.
            ProductIdStr = tempRes.ProductIdStr;
            // TV_LEINIAO pays by QR code: GetOrderInfo copied the reply's Callback into
            // callbackUrl, and that string becomes the QR content. Other channels hand the order
            // to the SDK.
            if(ChannelConst.channelType == ChannelDefine.TV_LEINIAO)
            {
                OnSdkPayQrCodeCallback(tempOderInfo.callbackUrl);
            }
            else
            {
                TSingletonM<SdkChanelUnityManager>.GetInstance().SDKPay(tempOderInfo);
            }
        }
        public OrderInfo GetOrderInfo(ResPlaceOrder rpo)
        {
            OrderInfo orderInfo = new OrderInfo();

            // The store id comes from PurchaseManager.productId, which must be set before the
            // order reply arrives; the reply itself does not supply it.
            string storeId = TSingleton<PurchaseManager>.GetInstance().GetStoreId(PurchaseManager.productId);
            orderInfo.goodsID = storeId;
            orderInfo.goodsName = rpo.Name;
            orderInfo.goodsDesc = rpo.Describe;
            orderInfo.quantifier = "个";

            Hashtable extrasParams = new Hashtable();
            extrasParams["product_id"] = storeId;
            RoleDataProxy roleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
            LoginProxy loginProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>();
            RoleData tempData = roleDataProxy.CurRoleData();
            extrasParams["roleid"] = tempData.roleId.ToString();
            extrasParams["accountid"] = roleDataProxy.PlayerID.ToString();
            extrasParams["sid"] = AppConst.RouteServerSid;
            orderInfo.extrasParams = MiniJSON.jsonEncode(extrasParams);

            orderInfo.count = (int)rpo.ProductNum;
            // Price arrives in hundredths: 600 becomes 6.0 on most channels, but TV_XIAOMI,
            // TV_LEINIAO and TV_HUANWANG keep 600. amount is ProductNum times that, so 2 items at
            // 600 give 12.0, or 1200 on those three channels.
            double tempPrice = rpo.Price / 100.0;
            if (ChannelConst.channelType == ChannelDefine.TV_XIAOMI || ChannelConst.channelType == ChannelDefine.TV_LEINIAO || ChannelConst.channelType == ChannelDefine.TV_HUANWANG)
            {
                tempPrice = rpo.Price;
            }

            orderInfo.cpOrderID = rpo.Orderid;
            orderInfo.price = tempPrice;
            orderInfo.amount = rpo.ProductNum * (float)tempPrice;

            //华为特殊处理
            if (ChannelConst.channelType == ChannelDefine.TV_HUAWEI || ChannelConst.channelType == ChannelDefine.TV_KONKA)
            {
                // For TV_HUAWEI and TV_KONKA, Callback is a JSON object whose "url" and "sign"
                // fields fill callbackUrl and strSign when present, and extrasParams is replaced
                // by "1".
                Hashtable callback = MiniJSON.jsonDecode(rpo.Callback) as Hashtable;
                if(callback.ContainsKey("url"))
                {
                    orderInfo.callbackUrl = callback["url"] as string;
                }
                if (callback.ContainsKey("sign"))
                {
                    orderInfo.strSign = callback["sign"] as string;
                }
                orderInfo.extrasParams = "1";
            }
            else if(ChannelConst.channelType == ChannelDefine.TV_LEINIAO)
            {
                // TV_LEINIAO takes Callback as is and does not set strSign; every other channel
                // also takes Callback as is and gets an empty sign.
                orderInfo.callbackUrl = rpo.Callback;
            }
            else
            {
                orderInfo.callbackUrl = rpo.Callback;
                orderInfo.strSign = string.Empty;             
            }


            Debug.Log("请求参数extrasParams:" + orderInfo.extrasParams);
            Debug.Log("tempPrice:" + tempPrice);
            Debug.Log("请求支付地址:" + rpo.Callback);
            Debug.Log("请求支付地址rechargeCheckUrl:" + loginProxy.rechargeCheckUrl);

            return orderInfo;
        }

        /// <summary>
        /// Set when a QR code is shown, cleared by ShowNoticePanel after it reports success, and
        /// writable from outside through SetScanQrCode.
        /// </summary>
        bool IsScanQrCode = false;
        public bool GetScanQrCodeState()
        {
            return IsScanQrCode;
        }

        public void SetScanQrCode(bool state)
        {
            this.IsScanQrCode = state;
        }

        /// <summary>
        /// Order id string from the last successful order reply; empty until one arrives.
        /// </summary>
        string ProductIdStr = string.Empty;
        void ShowNoticePanel()
        {
            var tempPpo = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>();
            // Raises the success notice and opens QRCodeNoticePanel only while a QR payment is
            // pending, and clears the flag so this happens once per payment.
            if(IsScanQrCode)
            {
                EventDispatcher.TriggerEvent("QrCodePaySuccessNotice");
                IsScanQrCode = false;
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.QRCodeNoticePanel, new UIData());
            }
        }

        public void ReqCancleRecharge(int reason)
        {
            // If no order reply has arrived yet, an empty order id is sent.
            Debug.LogError("ProductIdStr = " + ProductIdStr);
            ReqCancleRecharge tempReq = new ReqCancleRecharge();
            tempReq.Orderid = ProductIdStr;
            tempReq.Reason = reason;
            var mp = GetMessagePackage((ushort)GAME_MSG_ID.ReqCancleRecharge, tempReq);
            EventDispatcher.TriggerEvent<MessagePackage>("NetworkEventType.SendMessageToGameServereRequest", mp); 
        }

        public void ShowTrailNoticePanel()
        {
            // Shows the notice only to a normal user whose accountTime is past Value1 of config
            // entry 13002 and who has not bound a phone; accountTime is cast to int before the
            // comparison.
            if(IsNormalUser() && (int)accountTime > DataMgrBase<GlobalconfigMgr>.instance.GetDataById(13002).Value1)
            {
                var roleProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
                if (!roleProxy.BindingPhone)
                {
                    EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.TrailNoticePanel, new UIData());
                }
            }
            
        }

        public void StartUserTrailTimer()
        {
            // Any earlier expiry timer is deleted before a new one is stored.
            if(m_expireTimer != 0)
            {
                TimerHeap.DelTimer(m_expireTimer);
            }
            var roleProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
            // Only normal users take part; for paid tiers isInTrail is left unchanged.
            if (roleProxy.BindingPhone == false && IsNormalUser())
            {
                isInTrail = true;
                int tryoutTime;
                // An accountDay above 3 uses config entry 13002, otherwise 13001; the chosen
                // Value1 is the trial length in the unit of accountTime.
                if (accountDay > 3)
                {
                    tryoutTime = DataMgrBase<GlobalconfigMgr>.instance.GetDataById(13002).Value1;
                }
                else
                {
                    tryoutTime = DataMgrBase<GlobalconfigMgr>.instance.GetDataById(13001).Value1;
                }
                // Example: a trial length of 600 with accountTime 450 leaves 150, so the notice
                // timer fires after 150000 ms; accountTime 700 gives -100, which ends the trial at
                // once.
                int duratio = tryoutTime - (int)accountTime;
                // If no time remains, the trial is over and no timer is started.
                if (duratio > 0)
                {
                    m_expireTimer = TimerHeap.AddTimer((uint)duratio*1000, 0, delegate () {
                        EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.TrailNoticePanel, new UIData());
                    });
                }
                else
                {
                    isInTrail = false;
                    m_expireTimer = 0;
                }

                Debug.LogError("****** duratio:" + duratio + " tryoutTime:" + tryoutTime + " accountTime:" + accountTime + " accountDay:" + accountDay + "isTrail:"+ isInTrail);
            }
            else if (roleProxy.BindingPhone == true && IsNormalUser())
            {
                // Normal users with a bound phone stay in the trial, and no expiry timer is
                // started for them.
                isInTrail = true;
            }
        }
    }

}
