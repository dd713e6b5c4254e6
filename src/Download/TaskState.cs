namespace Download
{
    /// <summary>
    /// 文件下载任务状态
    /// </summary>
    public enum TaskState
    {
        // 任务状态
        None = 0,
        /// <summary>
        /// These members are implicit, Running 1 through ServerCancel 5; a new state added in the
        /// middle shifts the numbers after it.
        /// </summary>
        Running,        // 正在下载
        Finish,        // 下载完成
        Fail,            // 文件任务失败
        Cancel,            // 取消任务
        ServerCancel    // 服务器取消
    }
}
