namespace proxy {
    /// <summary>
    /// This class holds the names of the events used for parent-center messages. Each value matches
    /// its constant name, so senders and listeners agree.
    /// </summary>
    public class ParentCenterEventMsg
    {
        /// <summary>
        /// 防沉迷状态改变
        /// </summary>
        public const string AntiAddictionChangeMsg = "AntiAddictionChangeMsg";

        /// <summary>
        /// 兴趣赛单个时间到达
        /// </summary>
        public const string RaceMaxResponse = "RaceMaxResponse";
        /// <summary>
        /// 显示切换弹框内容
        /// </summary>
        public const string ShowChangeInfoContent = "ShowChangeInfoContent";
        /// <summary>
        /// 切换角色
        /// </summary>
        public const string ChangeRoleMsg = "ChangeRoleMsg";

    }
}
