/*
 * Bridges the game to an Android channel SDK on TV platforms. On Start, SdkInit caches the current
 * Unity activity, adds a ChannelSDKEventHandler to this GameObject and points its callbacks at the
 * private handlers below. Public methods call the activity's Java methods by name for login,
 * logout, pay, exit, video playback and device info, and skip the call when the activity reference
 * is null. Results come back through the bound callbacks, which close the waiting panel, record
 * the login state and hand off to LoginProxy or PurchaseProxy. ChannelConst.channelType selects
 * the pay arguments and how QR-code and HTTPS follow-ups are handled.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Core;
using proxy;
using UI;
using UnityEngine;
using UnityEngine.Networking;
using Object = UnityEngine.Object;

using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

public class SdkChanelUnityManager : TSingletonM<SdkChanelUnityManager>
{
    public enum SdkInitState
    {
        SDK_INITING,
        SDK_SUCC,
        SDK_FAILED
    }

    public enum SdkLoginState
    {
        SDK_LOGINING,
        SDK_SUCC,
        SDK_FAILED
    }

    /// <summary>
    /// Both states start as SDK_FAILED, so a SdkLogin call that comes before Start runs SdkInit
    /// itself; SDK_LOGINING is never assigned in this class.
    /// </summary>
    private SdkInitState m_SdkInitState = SdkInitState.SDK_FAILED;
    private SdkLoginState m_SdkLoginState = SdkLoginState.SDK_FAILED;
    /// <summary>
    /// Read and cleared in OnLoginSuc: when it is true and the account type qualifies, a successful
    /// login places an order instead of sending a login request.
    /// </summary>
    public bool IsTempLogin = false;

    public bool IsSDKLogined()
    {
        return m_SdkLoginState == SdkLoginState.SDK_SUCC;
    }

    public bool IsSDKInited()
    {
        return m_SdkInitState == SdkInitState.SDK_SUCC;
    }

    public channelsdk.ChannelSDKEventHandler m_Ssdk;
    
    /// <summary>
    /// jc holds the UnityPlayer class and jo its currentActivity, on which every SDK call is made
    /// by method name; both stay null until SdkInit runs.
    /// </summary>
    AndroidJavaObject jc;
    AndroidJavaObject jo;

    void Start()
    {
        name = "SdkChanelUnityManager";

        SdkInit();
        // Keeps the handler component and its callback bindings alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }
    
    void showLog(string title, string message)
    {
        Debug.Log("title: " + title + ", message: " + message);
    }

    void SdkInit()
    {
        // Returns early while initialising or after success, so the handler component is added and
        // bound only once.
        if (m_SdkInitState == SdkInitState.SDK_INITING || m_SdkInitState == SdkInitState.SDK_SUCC) return;
        m_SdkInitState = SdkInitState.SDK_INITING;

        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        m_Ssdk = gameObject.AddComponent<channelsdk.ChannelSDKEventHandler>();
        m_Ssdk.loginFailed = OnLoginFailed;     // 委托绑定
        m_Ssdk.loginSuc = OnLoginSuc;           // 委托绑定
        m_Ssdk.logoutFailed = OnLogoutFailed;   // 委托绑定
        m_Ssdk.logoutSuc = OnLogoutSuc;         // 委托绑定
        m_Ssdk.paySuc = OnPaySuc;               // 委托绑定
        m_Ssdk.payFailed = OnPayFailed;         // 委托绑定
        m_Ssdk.payCancle = OnPayCancle;
        m_Ssdk.payQrCode = OnPayQrCode;
        m_Ssdk.payHttpsPost = OnPayHttpsPost;

        m_SdkInitState = SdkInitState.SDK_SUCC;
    }
    
    /// <summary>
    /// FAILED runs SdkInit and then continues, INITING returns at once, and SUCC goes straight on;
    /// logout is always sent before login, and the login callbacks close the waiting panel opened
    /// here.
    /// </summary>
    public void SdkLogin()
    {
        Debug.LogError("sdkLogin---》" + m_SdkInitState);
        if (m_SdkInitState == SdkInitState.SDK_FAILED)
        {
            SdkInit();
        }
        else if (m_SdkInitState == SdkInitState.SDK_INITING)
        {
            return;
        }
        Debug.LogError("SdkLogin.SdkLogin.SdkLogin");
        WaitingPanel.Open(5.0f,true,0.5f);

        LogOut();
        Login();
    }

    public void SDKPay(channelsdk.OrderInfo oinfo)
    {
        Pay(oinfo);
    }

    public void SDKVideoPlay(string url)
    {
        if (jo != null)
        {
            jo.Call("doVideoPlay", url);
        }
    }

    /// <summary>
    /// These video queries return false when there is no activity, so a caller cannot tell a
    /// missing activity from "not playing".
    /// </summary>
    public bool SDKVideoIsPlaying()
    {
        bool ret = false;
        if (jo != null)
        {
            ret = jo.Call<bool>("doIsVideoPlaying");
        }
        return ret;
    }

    public bool SDKVideoIsError()
    {
        bool ret = false;
        if (jo != null)
        {
            ret = jo.Call<bool>("doIsVideoError");
        }
        return ret;
    }

    public bool SDKVideoIsComplete()
    {
        bool ret = false;
        if (jo != null)
        {
            ret = jo.Call<bool>("doIsVideoComplete");
        }
        return ret;
    }

    /// <summary>
    /// Returns an empty string when there is no activity.
    /// </summary>
    public string SDKGetLnDevicesInfo()
    {
        string deviceInfo = string.Empty;
        if (jo != null)
        {
            deviceInfo = jo.Call<string>("getLnDeviceInfo");
        }
        return deviceInfo;
    }

    void Login()
    {
        if (jo != null)
        {
            jo.Call("doSdkLogin");
        }
    }

    void LogOut()
    {
        if (jo != null)
        {
            jo.Call("doSdkLogout");
        }
    }

    /// <summary>
    /// Arguments go to the Java side by position, and their count and order differ per branch, so
    /// reordering them changes what the Java method receives; a channel with no branch makes no
    /// call and gets no pay callback.
    /// </summary>
    void Pay(channelsdk.OrderInfo oinfo)
    {
        // Convert.ToInt32 rounds a fractional amount to the nearest integer, with ties to even,
        // while the (int) casts in the Leiniao and Huanwang branches truncate: 7.5 gives 8 here
        // but 7 there.
        int payPrice = Convert.ToInt32(oinfo.amount);
        Debug.LogError("****** SdkChanelUnityManager Pay cpOrderID = "+ oinfo.cpOrderID+ " GoosId = " + oinfo.goodsID+ " Name = "+ oinfo.goodsName+ " Amount = "+ oinfo.amount + " Fen = "+ payPrice);
        if (jo != null)
        {
            // These two channels use doQrcodePay with the rounded price; the QR payload comes back
            // through OnPayQrCode.
            if (ChannelConst.channelType == ChannelDefine.TV_XIAOMI)
            {
                jo.Call("doQrcodePay", oinfo.cpOrderID, oinfo.goodsName, payPrice);
            }
            else if (ChannelConst.channelType == ChannelDefine.TV_DANGBEI)
            {
                jo.Call("doQrcodePay", oinfo.cpOrderID, oinfo.goodsID, oinfo.goodsName, oinfo.goodsDesc, oinfo.callbackUrl, payPrice);
            }
            else if (ChannelConst.channelType == ChannelDefine.TV_HUAWEI)
            {
                jo.Call("doSdkPay", oinfo.amount, oinfo.goodsName, oinfo.goodsDesc, oinfo.callbackUrl, oinfo.cpOrderID, oinfo.strSign, oinfo.extrasParams);
            }
            else if (ChannelConst.channelType == ChannelDefine.TV_KUKAI)
            {
                jo.Call("doSdkPay", oinfo.amount, oinfo.goodsName, oinfo.goodsDesc, oinfo.callbackUrl, oinfo.cpOrderID);
            }
            else if (ChannelConst.channelType == ChannelDefine.TV_LEINIAO)
            {
                // This branch also passes the player's ID, taken from RoleDataProxy, with the
                // truncated amount.
                RoleDataProxy roleData = ProxyManager.GetInstance().GetProxyByType<RoleDataProxy>();
                string playerID = roleData.PlayerID.ToString();
                int leiniaoPrice = (int)oinfo.amount;
                jo.Call("doSdkPay", leiniaoPrice, oinfo.goodsName, oinfo.goodsID, oinfo.callbackUrl, oinfo.cpOrderID, playerID, oinfo.extrasParams);
            }
            else if (ChannelConst.channelType == ChannelDefine.TV_HISENSE)
            {
                // The last argument is a fixed string literal.
                jo.Call("doSdkPay", oinfo.amount, oinfo.goodsName, oinfo.goodsDesc, oinfo.callbackUrl, oinfo.cpOrderID, "海洋世界TV"); 
            }
            else if (ChannelConst.channelType == ChannelDefine.TV_KONKA)
            {
                jo.Call("doSdkPay", oinfo.amount, oinfo.goodsName, oinfo.goodsID, oinfo.callbackUrl, oinfo.cpOrderID, oinfo.strSign, oinfo.extrasParams);
            }
            else if (ChannelConst.channelType == ChannelDefine.TV_WANGSU)
            {
                jo.Call("doSdkPay", oinfo.amount, oinfo.goodsName, oinfo.goodsDesc, oinfo.callbackUrl, oinfo.cpOrderID, oinfo.extrasParams);
            }
            else if (ChannelConst.channelType == ChannelDefine.TV_HUANWANG)
            {
                int huanwangPrice = (int)oinfo.amount;
                jo.Call("doSdkPay", huanwangPrice, oinfo.goodsName, oinfo.goodsID, oinfo.cpOrderID, oinfo.callbackUrl);
            }
            else if (ChannelConst.channelType == ChannelDefine.TV_LESHI)
            {
                jo.Call("doSdkPay", oinfo.cpOrderID, oinfo.goodsID, oinfo.goodsName, oinfo.amount);
            }
        }
    }

    void Exit()
    {
        if (jo != null)
        {
            jo.Call("doSdkExit");
        }
    }

    /// <summary>
    /// Only OPPO reports an exit dialog; for it SdkExit calls doSdkExit, and every other channel
    /// opens CheckAgainPanel instead.
    /// </summary>
    bool HasExitDialog()
    {
        if (ChannelConst.channelType == ChannelDefine.OPPO)
        {
            return true;
        }
        return false;
    }

    public void SdkPay()
    {
    }

    public void SdkLogout()
    {
        LogOut();
    }

    public void SdkExit()//退出游戏
    {
        if (HasExitDialog())
        {
            Exit();
        }
        else
        {
            //退出游戏
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.CheckAgainPanel, new UIData());
        }
    }

    #region 接受Android回调
    void OnLoginFailed(string errMsg)
    {
        WaitingPanel.Close();
        showLog("OnLoginFailed", errMsg);
        m_SdkLoginState = SdkLoginState.SDK_FAILED;
    }

    /// <summary>
    /// IsTempLogin is consumed here. For Webchat, Phone or Temp accounts an order for
    /// PurchaseManager.productId is placed and LoginRequest is skipped; any other case falls
    /// through to a channel login with the SDK uid and token.
    /// </summary>
    void OnLoginSuc(channelsdk.UserInfo userInfo)
    {
        WaitingPanel.Close();

        m_SdkLoginState = SdkLoginState.SDK_SUCC;

        LoginProxy _loginproxy = ProxyManager.GetInstance().GetProxyByType<LoginProxy>();

        if (IsTempLogin)
        {
            IsTempLogin = false;
            var m_roleDataProxy = ProxyManager.GetInstance().GetProxyByType<RoleDataProxy>();
            if (m_roleDataProxy.AccountType == Account.ACCOUNT_TYPE.Webchat || m_roleDataProxy.AccountType == Account.ACCOUNT_TYPE.Phone || m_roleDataProxy.AccountType == Account.ACCOUNT_TYPE.Temp)
            {
                var proxy = ProxyManager.GetInstance().GetProxyByType<PurchaseProxy>();
                proxy.RequestPlaceOrder(purchase.PurchaseManager.productId);
                return;
            }
        }

        _loginproxy.LoginRequest(_loginproxy.GetChannelAccountType(), userInfo.uid, userInfo.token);
    }

    void OnLogoutSuc(string str)
    {
        Debug.LogError(str);
    }

    void OnLogoutFailed(string str)
    {
        Debug.LogError(str);
    }

    void OnPaySuc(channelsdk.PayResult payResult)
    {
        Debug.LogError("OnPay Suc:" + payResult.orderId + "___" + payResult.cpOrderId + "___" + payResult.extraParam);
        EventDispatcher.TriggerEvent("PurchaseSDKPaysuc");
        // The analytics report takes its amount and product from PurchaseForAndroid's static
        // fields, not from payResult.
        Umeng.GA.Pay(purchase.PurchaseForAndroid.payAmount, Umeng.GA.PaySource.Source10, purchase.PurchaseForAndroid.payProductId, 1);
    }

    void OnPayQrCode(string str)
    {
        Debug.LogError("OnPayQrCode Suc:" + str);
        if (ChannelConst.channelType == ChannelDefine.TV_XIAOMI)
        {
            // Split always returns at least one element, so the check below always passes:
            // "abc|xyz" appends "abc", and an empty string leaves the bare base URL.
            string[] arrayData = str.Split('|');
            string url = "https://h5.tv.mi.com/store/thirdparty/pricetag/shortkey/";
            if (arrayData.Length > 0)
            {
                url += arrayData[0];
            }

            PurchaseProxy purchasePro = ProxyManager.GetInstance().GetProxyByType<PurchaseProxy>();
            purchasePro.OnSdkPayQrCodeCallback(url);
        }
        else if (ChannelConst.channelType == ChannelDefine.TV_DANGBEI)
        {
            PurchaseProxy purchasePro = ProxyManager.GetInstance().GetProxyByType<PurchaseProxy>();
            purchasePro.OnSdkPayQrCodeCallback(str);
        }
        else if (ChannelConst.channelType == ChannelDefine.TV_LEINIAO)
        {
            // Channels without a branch here ignore the QR callback.
            Application.OpenURL(str);
        }
    }

    void OnPayFailed(string str)
    {
        Debug.LogError("OnPay failed:" + str);
        // Only failure raises an event; OnPayCancle below only logs.
        EventDispatcher.TriggerEvent("PurchaseFail");
    }
    
    void OnPayCancle(string str)
    {
        Debug.LogError("OnPay cancle" + str);
    }

    void ShowUnityDebug(string str)
    {
        Debug.LogError("****** Show Java Info " + str);
    }

    /// <summary>
    /// A name mismatch or missing certificate is rejected at once. For other errors, each chain
    /// status entry except RevocationStatusUnknown triggers a rebuild with online revocation checks
    /// over the whole chain, and the first failed build rejects; if every entry is
    /// RevocationStatusUnknown, or there are none, the result is true.
    /// </summary>
    public bool MyRemoteCertificateValidationCallback(System.Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
    {
        bool isOk = true;
        if ((sslPolicyErrors & (SslPolicyErrors.RemoteCertificateNameMismatch | SslPolicyErrors.RemoteCertificateNotAvailable)) != SslPolicyErrors.None)
        {
            return false;
        }
        //如果服务器证书有错
        if (sslPolicyErrors != SslPolicyErrors.None)
        {
            for (int i = 0; i < chain.ChainStatus.Length; i++)
            {
                if (chain.ChainStatus[i].Status == X509ChainStatusFlags.RevocationStatusUnknown) continue;

                chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;     //验证证书链的吊销列表，验证整个链
                chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;       //联机吊销验证,在线检索证书撤消列表
                // TimeSpan(1, 1, 0) is 1 hour 1 minute.
                chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan(1, 1, 0);      //验证证书有效性的超时时间
                chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;   //验证标志，不忽略任何错误
                bool chainIsValid = chain.Build((X509Certificate2)certificate);         //验证证书

                if (!chainIsValid)
                {
                    isOk = false;
                    break;
                }
            }
        }
        return isOk;
    }

    private string GetHttpsUrlByChannel()
    {
        if (ChannelConst.channelType == ChannelDefine.TV_LEINIAO)
        {
            return "https://ffpay-o.api.leiniao.com/ffpay/api/getQrcode";
        }

        // Any channel other than Leiniao gets an empty URL, so OnPayHttpsPost returns without
        // sending anything.
        return string.Empty;
    }

    /// <summary>
    /// Runs synchronously: GetRequestStream and GetResponse block the calling thread until the
    /// server replies.
    /// </summary>
    public void OnPayHttpsPost(string strPostData)
    {
        string httpsUrl = GetHttpsUrlByChannel();
        if (string.IsNullOrEmpty(httpsUrl))
        {
            return;
        }

        Debug.LogWarning("OnPayHttpsPost : " + strPostData);
        // ServicePointManager's callback is process-wide, so it also applies to every later
        // HttpWebRequest.
        ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(MyRemoteCertificateValidationCallback);//验证服务器证书回调自动验证
        Encoding encoding = Encoding.UTF8;
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(httpsUrl);
        request.ProtocolVersion = HttpVersion.Version11;
        //Cookie容器  维护连续事务的会话
        request.CookieContainer = new CookieContainer();
        request.Method = "POST";
        request.Accept = "text/html,application/xhtml+xml,*";
        request.ContentType = "application/x-www-form-urlencoded";

        //将表单数据写入发送流
        byte[] bytes = encoding.GetBytes(strPostData);
        // Set from the byte count, not the string length, because UTF-8 takes more than one byte
        // for each non-ASCII character.
        request.ContentLength = bytes.Length;
        Stream reqStream = request.GetRequestStream();
        reqStream.Write(bytes, 0, bytes.Length);
        //获取响应
        HttpWebResponse rsp = (HttpWebResponse)request.GetResponse();

        using (StreamReader reader = new StreamReader(rsp.GetResponseStream(), Encoding.GetEncoding("utf-8")))
        {
            string result = reader.ReadToEnd();
            Debug.LogWarning("Pay Https Respone : " + result);

            XmlDocument xml = new XmlDocument();
            // A null resolver stops LoadXml from fetching external DTDs or entities named in the
            // response.
            xml.XmlResolver = null;
            xml.LoadXml(result);
            XmlElement root = xml.DocumentElement;
            bool bResult = false;
            string resultUrl = "http://h5-test.sys.tv.mi.com/store/thirdparty/pricetag/shortkey/";
            string strErrorMsg = string.Empty;
            // Only the root's direct children are read: return_code must be exactly "1000" to
            // count as success, data replaces the default URL, and return_message supplies the
            // error text; if data is absent, the default URL is opened.
            foreach (XmlNode xNode in root.ChildNodes)
            {
                if (xNode.Name == "return_code")
                {
                    if (xNode.InnerText == "1000")
                    {
                        bResult = true;
                    }
                }
                else if (xNode.Name == "data")
                {
                    resultUrl = xNode.InnerText;
                }
                else if (xNode.Name == "return_message")
                {
                    strErrorMsg = xNode.InnerText;
                }
            }

            if (bResult)
            {
                Application.OpenURL(resultUrl);
            }
            else
            {
                Debug.LogWarning("Pay Https Resp ErrorMsg : " + strErrorMsg);
            }
        }

        if (request != null)
        {
            request.Abort();
        }
        if (rsp != null)
        {
            rsp.Close();
        }
    }
#endregion

    public void SendQQEmail(string msg)
    {
        // Does nothing outside debug mode or without an activity.
        if (!AppConst.DebugMode)
        {
            return;
        }
        if (jo != null)
        {
            jo.Call("doSendQQEmail", msg);
        }
    }

    // 字符串登录链接中&符号编码处理
    public string UrlEncode(string str)
    {
        // Each '&'-separated pair is split on its first '=' and its name and value are escaped
        // separately. A pair without '=' is escaped whole, and any later '=' stays in the value.
        // For example, "a=1 2&b=x" becomes "a=1+2&b=x".
        string[] strArr = str.Split('&');
        string strURL = string.Empty;

        for (int i = 0; i < strArr.Length; i++)
        {
            string[] strArrTmp = strArr[i].Split(new[] { '=' }, 2);
            string strPair = strArrTmp.Length > 1
                ? UnityWebRequest.EscapeURL(strArrTmp[0]) + "=" + UnityWebRequest.EscapeURL(strArrTmp[1])
                : UnityWebRequest.EscapeURL(strArrTmp[0]);
            // The last pair gets no trailing '&', so the output has as many separators as the
            // input.
            if (i == strArr.Length - 1)
            {
                strURL += strPair;
            }
            else
            {
                strURL += strPair + "&";
            }
        }

        return strURL;
    }
}
