using Billing;
using Core;
using proxy;

namespace purchase
{
    /// <summary>
    /// iOS: the App Store sells the ware; its receipt is checked by the common server, and a
    /// restore sends every product the store reports as owned.
    /// </summary>
    public class PurchaseForIOS : PurchaseBase
    {
        public override void Pay(int productId)
        {
            string storeId = TSingleton<PurchaseManager>.GetInstance().GetStoreId(productId);
            string receipt = StoreBilling.Purchase(storeId);
            if (string.IsNullOrEmpty(receipt))
            {
                EventDispatcher.TriggerEvent(PurchaseEventsType.PurchaseFail);
                return;
            }
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>().AppleRechargeCheck(receipt);
        }

        public override void Restore()
        {
            PurchaseProxy purchaseProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>();
            foreach (string storeId in StoreBilling.Restore())
            {
                purchaseProxy.RestoreApple(storeId);
            }
        }
    }
}
