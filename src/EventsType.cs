/*
 * Collects the string keys for update, resource check, login and loading events as one class of
 * constants.
 */
using Core;
using UI;
using UnityEngine;
using proxy;
using Core.Network;



public class EventsType
{
	#region Battle
	
	/// <summary>
	/// Keys in this region cover resource download, unzip, file copy, reboot and reinstall during
	/// updating. They carry an "EventsType." prefix, while later regions use the bare name, so
	/// listeners must match the exact value.
	/// </summary>
	public const string UpdateLoadingError = "EventsType.UpdateLoadingError";//刷新资源下载窗口
	public const string UpdateLoadingMessage = "EventsType.UpdateLoadingMessage";    
    public const string UpdateLoadingPercent = "EventsType.UpdateLoadingPercent";	//刷新资源下载窗口
    public const string UpdateLoadingFinish = "EventsType.UpdateLoadingFinish";	//资源下载完成
    public const string UpdateUnzipPercent = "EventsType.UpdateUnzipPercent";      //刷新解压窗口
    public const string UpdateUnzipFinish = "EventsType.UpdateUnzipFinish";       //解压完成

    public const string UpdateReboot = "EventsType.UpdateReboot";                 //客户端需要重新启动销毁
    public const string UpdateReinstall = "EventsType.UpdateReinstall";           //客户端需要重新安装
    public const string UpdateLoadingDestoryEvent = "EventsType.UpdateLoadingDestoryEvent";	//更新热更新界面生命周期结束事件
    public const string ShowCopyFilePercent = "EventsType.ShowCopyFilePercent";   //显示拷贝文件进度
    
    #endregion
	
    #region 资源检查
    /// <summary>
    /// Version keys for comparing local asset and persistent data versions and for showing
    /// big-version or local version info.
    /// </summary>
    public const string CheckLocalVerion = "CheckLocalVerion";         //本地asset版本比较
    public const string CheckPersistanVersion = "CheckPersistanVersion";	//本地可写数据版本比较
    public const string CheckServerVersion = ""; //服务端资源版本检查
    public const string ShowBigVersionPanel = "ShowBigVersionPanel"; //显示大版本尺寸渠道
    public const string ShowLocalVersion = "ShowLocalVersion";       //显示本地版本号
    #endregion
	
    #region 登陆事件
    /// <summary>
    /// Login-stage keys for a dropped connection and for showing server error codes or client
    /// errors.
    /// </summary>
    public const string NetworkDisconnect = "NetworkDisconnect";    //网络已断开
    public const string ShowErrorCode = "ShowErrorCode";   //显示错误码
    public const string ShowClientError = "ShowClientError"; //显示客户端错误
    #endregion
    
    #region 加载界面事件类型
    
    public const string LoadingProgress = "LoadingProgress"; //加载界面显示进度事件
    public const string LoadingFinish = "LoadingFinish";  //加载完成事件

    /// <summary>
    /// DownloadError is the general failure key. The suffixed keys below split it by cause: connect
    /// failure, 404, full disk, timeout, sharing violation or unknown.
    /// </summary>
    public const string DownloadError = "DownloadError"; //下载资源失败
    public const string DownloadError_ConnectFailure = "DownloadError_ConnectFailure"; //下载资源失败 - 连接失败
    public const string DownloadError_NotFound404 = "DownloadError_NotFound404"; //下载资源失败  -  资源不存在
    public const string DownloadError_DiskFull = "DownloadError_DiskFull"; //下载资源失败  -  磁盘空间不足
    public const string DownloadError_TimeOut = "DownloadError_TimeOut"; //下载资源失败  -  网络连接超时
    public const string DownloadError_SharingViolation = "DownloadError_SharingViolation"; //下载资源失败  -  磁盘异常
    public const string DownloadError_UnkownError = "DownloadError_UnkownError"; //下载资源失败  -  未知错误
    #endregion

}
