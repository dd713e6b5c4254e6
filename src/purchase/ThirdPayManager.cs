using Billing;
using Core;
using proxy;

namespace purchase
{
    /// <summary>
    /// Hands the server's prepay data to the WeChat or Alipay app, or shows it as a QR code to
    /// scan. The server notifies the recharge once the payment is made.
    /// </summary>
    public class ThirdPayManager : TSingletonM<ThirdPayManager>
    {
        public void GetPayData(int sdkType, string data)
        {
            UI.WaitingPanel.Close();
            if (sdkType == (int)TUTARecharMode.QRCode)
            {
                EventDispatcher.TriggerEvent<int, string>(PurchaseEventsType.QrShowPayCodNotice, sdkType, data);
                return;
            }
            string storeId = TSingleton<PurchaseManager>.GetInstance().GetStoreId(PurchaseManager.productId);
            if (string.IsNullOrEmpty(data) || string.IsNullOrEmpty(StoreBilling.Purchase(storeId)))
            {
                EventDispatcher.TriggerEvent(PurchaseEventsType.PurchaseFail);
                return;
            }
            EventDispatcher.TriggerEvent(PurchaseEventsType.PurchaseSDKPaysuc);
        }
    }
}
