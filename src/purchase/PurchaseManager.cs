using System.Collections.Generic;
using Core;
using ExcelParser;
using proxy;
using UnityEngine;

namespace purchase
{
    /// <summary>
    /// The goods the account owns (filled by the server's recharge notice) and the platform
    /// store that buys more.
    /// </summary>
    public class PurchaseManager : TSingleton<PurchaseManager>
    {
        /// <summary>
        /// The ware being bought, read back when the store or the order reply answers.
        /// </summary>
        public static int productId = -1;

        public Dictionary<int, string> purchaseDic = new Dictionary<int, string>();

        private PurchaseBase m_store;

        /// <summary>
        /// After each login: ownership starts empty and is asked from the server.
        /// </summary>
        public void Init()
        {
            purchaseDic.Clear();
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                m_store = new PurchaseForIOS();
            }
            else
            {
                m_store = new PurchaseForAndroid();
            }
            PurchaseProxy purchaseProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>();
            purchaseProxy.ResetPurchaseData();
            purchaseProxy.RequestRechargeId(false);
        }

        public void Pay(int id)
        {
            if (!AppConst.IsOpenPurchase || m_store == null)
            {
                return;
            }
            productId = id;
            m_store.Pay(id);
        }

        public void Restore()
        {
            if (m_store != null)
            {
                m_store.Restore();
            }
        }

        public string GetStoreId(int id)
        {
            WareBean ware = DataMgrBase<WareMgr>.instance.GetDataById(id);
            if (ware == null)
            {
                return string.Empty;
            }
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.EN)
            {
                return ware.AppstoreWareID_oversea;
            }
            return ware.AppstoreWareID;
        }
    }
}
