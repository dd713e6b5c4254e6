namespace purchase
{
    /// <summary>
    /// How a third-party recharge is paid: in the WeChat or Alipay app, or by scanning a QR code.
    /// </summary>
    public enum TUTARecharMode
    {
        None = 0,
        WeChat = 1,
        AliPay = 2,
        QRCode = 3,
    }
}
