/*
 * Central static settings for the app: build-mode flags, app and folder names, server addresses,
 * channel lookup and the current hot-update version string. The static constructor fixes the
 * platform-specific data, streaming-assets and persistent paths when the type is first used.
 * Channel IDs come from the table held by ChannelResMgr, matched on the lower-cased name of
 * ChannelConst.channelType, with fixed fallbacks for TV channels. GetAppVersion chooses between
 * the server deploy data and PatchData files, and GetChannelAppVersion appends the channel ID to
 * that version.
 */
using System;
using System.Text;
using System.Collections;
using UnityEngine;
using Core;
using PatcherPackager;
using System.IO;
using XLua;

public static class AppConst
{
    /// <summary>
    /// If you want to debug the app, set this value to true.
    /// </summary>
    public static bool DebugMode = true;

    /// <summary>
    /// 是否开启开发模式.
    /// </summary>
    public const bool DevelopMode = false;

    /// <summary>
    /// 是否开启更新模式.
    /// </summary>
    public const bool UpdateMode = true;
    /// <summary>
    /// 如果想删掉所有lua文件，必须得开启此模式。
    /// （此模式可能会影响AssetBundlePathSetting中lua文件的编码规则）
    /// </summary>
    public const bool LuaByteMode = false; //Lua字节码模式-默认关闭 

    /// <summary>
    /// 如果开启此模式，需要提前打包lua.assetbundle文件。
    /// </summary>
    public const bool LuaBundleMode = false; //Lua代码AssetBundle模式

    /// <summary>
    /// 语言定义
    /// </summary>
    public const LanguageDefine LanVersion = LanguageDefine.CN;

    public const string AppName = "OceanGame";
    public const string AppSrc = "src";
    public const string AppRes = "res";
    public const string AppCopyFiles = "CopyFiles";
    public const string LuaTemp = "luaTemp";
    public const string Version = "version.xml";
    /// <summary>
    /// Used only inside ResourceServerURL, as the version folder.
    /// </summary>
    private const string LargeVersion = "1.0";

    public static string GuideConfigPath = "/Res/CopyFiles/Guide/";

    public static string GuideFileName = "GuideStep.txt";

    public static bool IsOpenPurchase = true;

    public static bool ConsoleGameMode = false;

    /// <summary>
    /// get this device guid
    /// </summary>
    public static string DeviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;

    /// <summary>
    /// Default App server config file name.
    /// </summary>
    public const string AppcfgFileName = "SERVER";

    public static string RouteServerIP = "test.game.example";
    public static int RouteServerPort = 9084;
    public static int RouteServerSid = 0;

    public static string videoURL = "http://video.game.example:9990/video/sdk/playe.php?vid=";
    public static string HttpServerUrl = "http://video.game.example:9990/server_list.php?";
    public static string VersionServerUrl = "http://192.168.0.194:9001/ClientVersion/get";
    /// <summary>
    /// 小于大版本号的公告
    /// </summary>
    public static string NoticeUrl = "http://192.168.1.121/notice/app-login-notice.json";

    /// <summary>
    /// 下载ApkURL
    /// </summary>
    public static string DownLoadApkUrl = "http://files.game.example:9990/apks/huawei/2.0.0/Ocean-release_2.0.0.apk";

    /// <summary>
    /// Built on each read from resourceServerURL, then a Debug/ or Release/ folder chosen by
    /// DebugMode, then Android/1.0/. With DebugMode true the result ends in Debug/Android/1.0/.
    /// </summary>
    public static string ResourceServerURL
    {
        get {
            StringBuilder vBuilder = new StringBuilder();
            vBuilder.Append(resourceServerURL);
            if (DebugMode)
            {
                vBuilder.Append("Debug/");
            }
            else
            {
                vBuilder.Append("Release/");
            }
            vBuilder.Append("Android/" + LargeVersion + "/");
            return vBuilder.ToString();
        }
    }

    /// <summary>
    /// Base for ResourceServerURL. Because it is a public static field, a change at run time shows
    /// up in later reads of ResourceServerURL.
    /// </summary>
    public static string resourceServerURL = "http://files.game.example:9990/CDN/";

    public static string BigVersionURL
    {
        get {
            return bigVersionURL;
        }
    }

    public static string LockedQrcodeUrl = "http://review.game.example:9990/apks/qrcode.png";

    /// <summary>
    /// app game channel
    /// </summary>
    /// <returns></returns>
    public static string GetCurChannel()
    {
        // Lower-cased enum name of the current channel, the form compared against ChannelName
        // entries in the channel table.
        return ChannelConst.channelType.ToString().ToLower();
    }

    // Authentication server

    public static string GateServerIP = null;
    public static int GateServerport = 0;

    public static int GetCurChannelID()
    {
        // Returns the enum's underlying integer rather than a ChannelID from the channel table.
        return (int)ChannelConst.channelType;
    }

    /// <summary>
    /// 获取当前游戏包的渠道ID 3000511 3000610开始的渠道需要从安装包读取
    /// </summary>
    /// <returns></returns>
    public static int GetChannelID()
    {
        // Depends on the channel table having been loaded; a null or empty table falls through to
        // the fixed IDs below.
        var vChannelDic = ExcelParser.DataMgrBase<ChannelResMgr>.instance.idDataDic;
        if (vChannelDic == null || vChannelDic.Count == 0)
        {
            Debug.LogError("获取渠道ID失败");
            // Fixed IDs exist only for TV channels; every other channel gets 0 here.
            switch (ChannelConst.channelType)
            {
                case ChannelDefine.TV:
                    return 25;
                case ChannelDefine.TV_HUAWEI:
                    return 28;
                case ChannelDefine.TV_XIAOMI:
                    return 29;
                case ChannelDefine.TV_HISENSE:
                    return 30;
                case ChannelDefine.TV_KUKAI:
                    return 31;
                case ChannelDefine.TV_LEINIAO:
                    return 32;
                case ChannelDefine.TV_KONKA:
                    return 33;
                case ChannelDefine.TV_OPPO:
                    return 34;
                case ChannelDefine.TV_JMGO:
                    return 36;
                case ChannelDefine.TV_DANGBEI:
                    return 39;
                case ChannelDefine.TV_WANGSU:
                    return 40;
                case ChannelDefine.TV_LESHI:
                    return 41;
                case ChannelDefine.TV_HUANWANG:
                    return 42;
                case ChannelDefine.TV_CHUANGWEI:
                    return 45;
                case ChannelDefine.TV_MIFENG:
                    return 46;
                case ChannelDefine.TV_XIAPU:
                    return 47;
                case ChannelDefine.TV_CHANGHONG:
                    return 48;
                default:
                    return 0;
            }
        }
        int vChannelID = 0;
        // Returns on the first entry whose name matches, or 0 when none does.
        foreach (var item in vChannelDic)
        {
            var vChannelResBean = (ChannelResBean)item.Value;
            if (vChannelResBean.ChannelName.ToLower().Equals(GetCurChannel()))
            {
                vChannelID = vChannelResBean.ChannelID;
                return vChannelID;
            }
        }
        Debug.LogError("获取渠道ID失败");
        return vChannelID;
    }
    /// <summary>
    /// app 版本号=bigVersion.smallVersion.resourceVersion.渠道ID
    /// </summary>
    /// <returns></returns>
    public static string GetChannelAppVersion()
    {
        // An empty base version gives an empty result rather than a bare channel suffix.
        if (String.IsNullOrEmpty(AppConst.GetAppVersion()))
        {
            return string.Empty;
        }
        var vChannelDic = ExcelParser.DataMgrBase<ChannelResMgr>.instance.idDataDic;
        // Unlike GetChannelID there is no fallback list here, so an empty table still gives a
        // version ending in .0.
        if (vChannelDic == null)
        {
            return string.Empty;
        }
        int vChannelID = 0;
        // The loop does not stop at a match, so when names repeat the last matching entry's ID
        // wins.
        foreach (var item in vChannelDic)
        {
            var vChannelResBean = (ChannelResBean)item.Value;
            if (vChannelResBean.ChannelName.ToLower().Equals(GetCurChannel()))
            {
                vChannelID = vChannelResBean.ChannelID;
            }
        }
        // For example, version 1.2.3 with channel ID 25 gives 1.2.3.25.
        return AppConst.GetAppVersion() + "." + vChannelID;
    }

    /// <summary>
    /// 目前热更本地版本号
    /// </summary>
    /// <returns></returns>
    public static string GetAppVersion(PatchData patchDataInStreamAsset = null)
    {
        // Server deploy data takes priority and is formatted as
        // bigVersion.smallVersion.resourceVersion.
        var vDeployData = TSingleton<VersionManagerNew>.GetInstance().GetServerDeployDataConfig();
        if (vDeployData != null)
        {
            return vDeployData.bigVersion + "." + vDeployData.smallVersion + "." + vDeployData.resourceVersion;
        }
        Debug.Log("AppConst.GetAppVersion.deployData == null");

        // Resolves to <persistentDataPath>/AssetBundles/PatchData.
        string patchDataInPersistentPath = string.Format("{0}/{1}/", Application.persistentDataPath, "AssetBundles") + "PatchData";
        var patchData = patchDataInStreamAsset;
        // The persistent copy replaces the PatchData passed in when it compares equal or newer.
        if (File.Exists(patchDataInPersistentPath))
        {
            var pd = PatchData.LoadAtPath(patchDataInPersistentPath);
            if (pd != null && pd.CompareTo(patchData) >= 0)
            {
                patchData = pd;
            }
        }

        // The local config is compared last. When a PatchData is known and the local config is not
        // newer, the PatchData version wins; otherwise the local version is used. Without a local
        // config the result is empty even if a PatchData was found.
        var vlocalPatchData = TSingleton<VersionManagerNew>.GetInstance().GetlocalPatchDataConfig();
        if (vlocalPatchData != null)
        {
            if (patchData != null && vlocalPatchData.CompareTo(patchData) <= 0)
            {
                Debug.LogError("PersistentDataPath version high" + patchData.GetCurrentVersion());
                return patchData.GetCurrentVersion();
            }
            return vlocalPatchData.GetCurrentVersion();
        }
        Debug.Log("GetlocalPatchDataConfig is null");
        Debug.Log("AppConst.GetAppVersion.patchData == null");
        return string.Empty;
    }

    /// <summary>
    /// These readonly fields start empty, are assigned once in the static constructor and end with
    /// a trailing slash.
    /// </summary>
    public static readonly string dataPath = string.Empty;

    public static readonly string streamingAssetsPath = string.Empty;

    public static readonly string persistentDataPath = string.Empty;

    public static readonly string resStreamingAssetPath = string.Empty;

    /// <summary>
    /// Coroutine that passes &lt;streamingAssetsPath&gt;/AssetBundles/PatchData to PatchData.Copy
    /// and waits for it; the result reaches the caller only through callback.
    /// </summary>
    public static IEnumerator LoadStreamingAssetPathPatchData(Action<PatchData> callback)
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("{0}/{1}/", Application.streamingAssetsPath, "AssetBundles");
        sb.Append("PatchData");
        string path = sb.ToString();

        yield return PatchData.Copy(sb.ToString(), callback);
    }

    /// <summary>
    /// Runs once, before the first use of AppConst and after the field initializers.
    /// </summary>
    static AppConst()
    {
        dataPath = Application.dataPath + "/";
        streamingAssetsPath = Application.streamingAssetsPath + "/";
        resStreamingAssetPath = Application.streamingAssetsPath + "/";

        // On platforms not listed here, persistentDataPath keeps its empty initial value.
        if (Application.platform == RuntimePlatform.IPhonePlayer
                || Application.platform == RuntimePlatform.Android
                || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            persistentDataPath = Application.persistentDataPath + "/";
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor
          || Application.platform == RuntimePlatform.OSXEditor)
        {
            // The editor uses a folder beside Assets: a dataPath of /Proj/Assets gives
            // /Proj/WindowPersistentDataPath/.
            int iLength = Application.dataPath.LastIndexOf('/');
            persistentDataPath = Application.dataPath.Substring(0, iLength + 1) + "WindowPersistentDataPath" + "/";
        }

        // Backslashes become forward slashes so that later joins using '/' stay consistent.
        dataPath = dataPath.Replace("\\", "/");
        streamingAssetsPath = streamingAssetsPath.Replace("\\", "/");
        persistentDataPath = persistentDataPath.Replace("\\", "/");
    }

    /// <summary>
    /// 运维 --正式
    /// </summary>
    private const string bigVersionURL = "https://appstore.example/app/id0000000000?l=zh&ls=1&mt=8";
}

/// <summary>
/// Serializable holder for server and mode settings like the AppConst fields, plus a server choice
/// and a channel.
/// </summary>
[Serializable]
public class AppJsonCfgObj
{
    public ServerDefine Server;

    public bool DebugModel = true;

    public string RouteServerIP = "test.game.example";
    public int RouteServerPort = 9084;

    public string videoURL = "http://video.game.example:9990/video/sdk/playe.php?vid=";
    public string HttpServerUrl = "http://video.game.example:9990/server_list.php?";
    public string resourceServerURL = "http://files.game.example:9990/CDN/";
    public string VersionServerUrl = "http://192.168.1.121:9501/ClientVersion/get";
    public string LockedQrcodeUrl = "http://review.game.example:9990/apks/qrcode.png";

    public ChannelDefine Channel = ChannelDefine.OFFICIAL;
}

/// <summary>
/// Serializable record of an APK's SHA1 string and its size.
/// </summary>
[Serializable]
public class ApkInfoJson
{
    public string SHA1 = string.Empty;
    public long apkSize = 0;
}
