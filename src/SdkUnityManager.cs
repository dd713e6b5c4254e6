/*
 * Drives WeChat login and account binding through a Java helper class. Start runs SdkInit, which
 * picks the channel's app id, caches the activity and RoleDataProxy, and initialises the helper.
 * SdkLogin first tries to refresh a stored WeChat token over HTTPS and falls back to the native
 * login on any failure; SdkBinding always uses the native path. The m_WeChatSdkType value set by
 * these entry points decides whether LoginSuccess sends the returned code with true or false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Core;
using proxy;

public class SdkUnityManager : TSingletonM<SdkUnityManager>
{
    // 开发者平台生成的 微信开放平台审核通过的包名和签名对应的应用ID  
    public static string appId = "WECHAT_APP_ID";

    private string url = "https://jump.example/";
    protected static AndroidJavaObject Context;
    protected static AndroidJavaClass Agent;

    private RoleDataProxy m_roleDataProxy;
    public enum SdkInitState
    {
        /// <summary>
        /// 正在初始化
        ///  </summary>
        SDK_INITING,
        /// <summary>
        /// 初始化成功
        ///  </summary>
        SDK_SUCC,
        /// <summary>
        /// 初始化失败
        ///  </summary>
        SDK_FAILED
    }
    public enum SdkLoginState
    {
        SDK_LOGINING,
        SDK_SUCC,
        SDK_FAILED
    }

    private SdkInitState m_SdkInitState = SdkInitState.SDK_FAILED;
    private SdkLoginState m_SdkLoginState = SdkLoginState.SDK_FAILED;

    #region 调用android

    public enum WeChatSdkType
    {
        Login,//微信登陆
        Binding,//绑定微信
    }
    /// <summary>
    /// Defaults to Login (enum value 0) until SdkLogin or SdkBinding sets it.
    /// </summary>
    private WeChatSdkType m_WeChatSdkType;
    #endregion
    public void Start()
    {
        name = "SdkUnityManager";
        SdkInit();
        DontDestroyOnLoad(gameObject);
    }
    /// <summary>
    /// This must run before SdkLogin or IsWechatInstalled, because they use m_roleDataProxy and
    /// Agent, which are assigned here; the static appId is rewritten on every run.
    /// </summary>
    private void SdkInit()
    {   if (ChannelConst.channelType == ChannelDefine.HUAWEI)
        {
          appId = "WECHAT_APP_ID_HUAWEI";
        }
        else if(ChannelConst.channelType == ChannelDefine.OPPO)
        {
          appId = "WECHAT_APP_ID_OPPO";
        }
        else
        {
          appId = "WECHAT_APP_ID";
        }

        m_roleDataProxy = ProxyManager.GetInstance().GetProxyByType<RoleDataProxy>();
        Context = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        Agent = new AndroidJavaClass("com.tn.ocean.wxlogin");
        Agent.CallStatic("init", Context, appId);
    }

    public void SdkLogin()
    {
        Debug.LogError("SdkLogin");
        m_WeChatSdkType = WeChatSdkType.Login;
        if (!string.IsNullOrEmpty(m_roleDataProxy.WeChatToken))
        {
            Debug.Log("m_roleDataProxy.WeChatToken is set");
            StartCoroutine(getwxlogintoken(m_roleDataProxy.WeChatToken));
        }
        else
        {
            wxlogin();
        }
    }
    public void SdkLogOut()
    {
        
    }
    private void wxlogin()
    {
        // Without WeChat installed, a localized notice is shown and no login callback follows.
        bool isWechat = Agent.CallStatic<bool>("isWechatInstalled");
        if (isWechat)
            Agent.CallStatic("login");
        else
            TSingleton<DialogSystem>.GetInstance().ShowNoticePanel(TSingleton<LocalizationConfig>.GetInstance().GetStringByName(140031));
    }

    public bool IsWechatInstalled()
    {
        bool isWechat = Agent.CallStatic<bool>("isWechatInstalled");
        return isWechat;
    }

    /// <summary>
    /// A network error, an empty body or an error reply all fall back to the native login; a reply
    /// whose first JSON member is an integer counts as an error code.
    /// </summary>
    IEnumerator getwxlogintoken(string refreshToken)
    {
        var AccessUrl = "https://api.weixin.qq.com/sns/oauth2/refresh_token?appid=" + appId + "&grant_type=refresh_token&refresh_token=" + refreshToken;

        WWW www = new WWW(AccessUrl);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("访问失败：" + www.error);
            wxlogin();
            yield break;
        }
        if (String.IsNullOrEmpty(www.text))
        {
            Debug.LogError("返回值为空");
            wxlogin();
            yield break;
        }

        Debug.Log("refresh_token response received");
       
        LitJson.JsonData ack_tokentData = LitJson.JsonMapper.ToObject(www.text);
        if (ack_tokentData[0].IsInt)
        {
            Debug.LogError("errcode =" + ack_tokentData[0]);
            wxlogin();
            yield break;
        }
        else
        {
            // Fields are read by name and passed to LoginWXRequest; the native code path is not
            // used here.
            string access_token = (string)ack_tokentData["access_token"];
            string refresh_token = (string)ack_tokentData["refresh_token"];
            string openid = (string)ack_tokentData["openid"];
            LoginProxy m_loginproxy = ProxyManager.GetInstance().GetProxyByType<LoginProxy>();
            m_loginproxy.LoginWXRequest(access_token, refresh_token, openid);
        }
    }

    /// <summary>
    /// 绑定微信
    /// </summary>
    public void SdkBinding()
    {
        m_WeChatSdkType = WeChatSdkType.Binding;
        wxlogin();
    }

    private void LoginSuccess(string code)
    {
        Debug.Log("code =" + code);
        
        if (m_WeChatSdkType == WeChatSdkType.Login)
        {
            ProxyManager.GetInstance().GetProxyByType<LoginProxy>().LoginWXCode(appId, code, true);
        }
        else
        {
            ProxyManager.GetInstance().GetProxyByType<LoginProxy>().LoginWXCode(appId, code,false);
        }
    }
    
    /// <summary>
    /// Only logs; m_WeChatSdkType stays as it was for the next attempt.
    /// </summary>
    private void LoginFail(string errorCode)
    {
        Debug.Log("errorCode =" + errorCode);
    }
}
