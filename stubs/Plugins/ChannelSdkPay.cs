// Stand-in for the channel SDK's order/pay/user types and the store billing (App Store, WeChat/Alipay app pay): nothing is paid unless a test marks the product paid.
using System.Collections.Generic;

namespace channelsdk
{
    public class OrderInfo
    {
        public string goodsID;
        public string goodsName;
        public string goodsDesc;
        public string quantifier;
        public string extrasParams;
        public int count;
        public double amount;
        public double price;
        public string callbackUrl;
        public string cpOrderID;
        public string strSign;
    }

    public class PayResult
    {
        public string orderId;
        public string cpOrderId;
        public string extraParam;
    }

    public class UserInfo
    {
        public string uid;
        public string token;
    }
}

namespace Billing
{
    public static class StoreBilling
    {
        private static readonly HashSet<string> s_paid = new HashSet<string>();

        /// <summary>
        /// Test hook: the only way a product becomes paid.
        /// </summary>
        public static void SetPaid(string productId, bool paid)
        {
            lock (s_paid)
            {
                if (paid)
                {
                    s_paid.Add(productId);
                }
                else
                {
                    s_paid.Remove(productId);
                }
            }
        }

        /// <summary>
        /// The receipt of a paid product, or null: the purchase was not paid.
        /// </summary>
        public static string Purchase(string productId)
        {
            lock (s_paid)
            {
                return productId != null && s_paid.Contains(productId) ? "receipt:" + productId : null;
            }
        }

        public static string[] Restore()
        {
            lock (s_paid)
            {
                string[] result = new string[s_paid.Count];
                s_paid.CopyTo(result);
                return result;
            }
        }
    }
}
