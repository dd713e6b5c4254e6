using Core;
using ExcelParser;
using proxy;

namespace purchase
{
    /// <summary>
    /// Android: an order is placed on the common server and paid through the channel SDK; the
    /// official build pays through the WeChat app. The server then notifies the recharge ids.
    /// </summary>
    public class PurchaseForAndroid : PurchaseBase
    {
        public static double payAmount;
        public static string payProductId;

        public override void Pay(int productId)
        {
            WareBean ware = DataMgrBase<WareMgr>.instance.GetDataById(productId);
            if (ware == null)
            {
                return;
            }
            payAmount = ware.Price / 100.0;
            payProductId = TSingleton<PurchaseManager>.GetInstance().GetStoreId(productId);
            PurchaseProxy purchaseProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>();
            if (ChannelConst.IsOpenChannel())
            {
                purchaseProxy.RequestPlaceOrder(productId);
            }
            else
            {
                purchaseProxy.RequestWXPay((int)TUTARecharMode.WeChat, productId);
            }
        }

        /// <summary>
        /// Nothing is kept on the device: the recharge ids are asked from the server again.
        /// </summary>
        public override void Restore()
        {
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>().RequestRechargeId(false);
        }
    }
}
