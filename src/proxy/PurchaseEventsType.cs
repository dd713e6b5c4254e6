/*
 * Defines string event names for purchase, payment-notice, recharge, new-player and follow-view
 * messages, where each constant's value equals its own field name.
 */
using UnityEngine;

namespace proxy
{
    public class PurchaseEventsType
    {
        /// <summary>
        /// php调用
        /// </summary>
        public const string PurchaseCompelete = "PurchaseCompelete"; //购买成功

        public const string PurchaseFail = "PurchaseFail"; //购买失败

        public const string PurchaseSDKPaysuc = "PurchaseSDKPaysuc"; //通知购买成功

        public const string QrShowPayCodNotice = "QrShowPayCodNotice"; //扫码微信支付成功

        public const string QrCodePaySuccessNotice = "QrCodePaySuccessNotice"; //扫码支付之后通知

        public const string NOTIFY_RECHARGE_ID = "NOTIFY_RECHARGE_ID"; //充值通知
        public const string PlayerIsNew = "PlayerIsNew"; //新玩家检测

        public const string ShowFollowView = "ShowFollowView"; //显示陪伴界面
    }
}
