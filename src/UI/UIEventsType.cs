namespace UI
{
    /// <summary>
    /// Event names UIManager listens for on EventDispatcher. The payload types must match the
    /// listener signatures: a PanelType and a UIData for show, a single PanelType or a list for
    /// hide and destroy, and nothing for clear.
    /// </summary>
    public class UIEventsType
    {
        /// <summary>
        /// 显示一个界面
        /// </summary>
        public const string ShowUIPanel = "ShowUIPanel";
        /// <summary>
        /// 隐藏一个界面（并Destroy）
        /// </summary>
        public const string HideUIPanel = "HideUIPanel";
        /// <summary>
        /// 隐藏一组界面（并Destroy）
        /// </summary>
        public const string HideUIPanelList = "HideUIPanelList";
        /// <summary>
        /// 销毁一个界面
        /// </summary>
        public const string DestoryUIPanel = "DestoryUIPanel";
        /// <summary>
        /// 销毁一组界面
        /// </summary>
        public const string DestoryUIPanelList = "DestoryUIPanelList";
        /// <summary>
        /// 清理当前UIManger中的所有的界面
        /// </summary>
        public const string ClearUIPanel = "ClearUIPanel";
        /// <summary>
        /// 当前最上层界面广播
        /// </summary>
        public const string BroadcastCurTopUIPanel = "BroadcastCurTopUIPanel";
        /// <summary>
        /// 根据下一个界面，清理其他界面
        /// </summary>
        public const string ClearUIPanelExpect = "ClearUIPanelExpect";
    }
}
