namespace Network.Protobuff
{
    /// <summary>
    /// 提示文字编号（Msg 表）
    /// </summary>
    public class ErrorNumDefine
    {
        public enum ErrorCode
        {
            /// <summary>
            /// 当前形象和鱼的大小不能乘坐（与同时播放的语音 292000 同号）
            /// </summary>
            LIMMIT_AVATAR_AND_FISHSIZE = 292000,
        }
    }
}
