namespace proxy
{
    /// <summary>
    /// Event names for the task center, used as keys for event dispatch.
    /// </summary>
    public class TaskEventType
    {
        /// <summary>
        /// 领取奖励事件
        /// </summary>
        public const string TaskReward = "TaskReward";
        /// <summary>
        /// 领取奖励信息更新
        /// </summary>
        public const string TaskOneUpdate = "TaskOneUpdate";
        /// <summary>
        /// 全部任务数据更新
        /// </summary>
        public const string TaskAllUpdate = "TaskAllUpdate";
        
    }

}
