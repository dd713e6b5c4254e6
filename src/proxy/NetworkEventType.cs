using Core.Network;

namespace proxy
{
    /// <summary>
    /// 网络通讯事件
    /// </summary>
    public class NetworkEventType
    {
        //连接网络事件
        /// <summary>
        /// 链接通用服服务器
        /// </summary>
        public const string ConnectCommonServerRequest = "NetWorkEventType.ConnectCommonServerRequest";
        /// <summary>
        /// 链接通用服服务器成功
        /// </summary>
        public const string ConnectCommonServerSuccess = "NetWorkEventType.GetCommonServerIDSuccess";
        /// <summary>
        /// 链接场景服务器
        /// </summary>
        public const string ConnectGameServerRequest = "NetWorkEventType.ConnectGameServerRequest";
        /// <summary>
        /// 重连场景服务器
        /// </summary>
        public const string ReconnectGameServerRequest = "NetWorkEventType.ReconnectGameServerRequest";
        /// <summary>
        /// 重连成功
        /// </summary>
        public const string ReConnectGameServerSuccess = "NetWorkEventType.ReConnectGameServerSuccess";

        /// <summary>
        /// 改变网络状态
        /// </summary>
        public const string ChangeNetworkState = "NetWorkEventType.ChangeNetworkState";

        //通用服发送到服务器事件
        /// <summary>
        /// 发送消息到通用服务器
        /// </summary>
        public const string SendMessageToCommonServerRequest = "NetworkEventType.SendMessageToCommonServerRequest";

        //游戏服发送到服务器事件
        /// <summary>
        /// 发送消息到游戏服务器
        /// </summary>
        public const string SendMessageToGameServereRequest = "NetworkEventType.SendMessageToGameServereRequest";

        /// <summary>
        /// 移除重连心跳检测
        /// </summary>
        public const string RemoveReconnectHeartBeat = "NetworkEventType.RemoveReconnectHeartBeat";

        /// <summary>
        /// 移除场景心跳检测
        /// </summary>
        public const string RemoveGameNetHeartBeat = "NetworkEventType.RemoveGameNetHeartBeat";

    }
}
