using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    ///  UI数据传输类
    /// </summary>
    public class UIData
    {
        /// <summary>
        ///  传递的数组
        /// </summary>
        public object[] data = null;
        /// <summary>
        /// 显示对应界面之后需要触发的回调
        /// </summary>
        public Action callback = null;

        /// <summary>
        /// 显示新UI时，需要隐藏的UI
        /// </summary>
        public List<PanelType> needHidePanelList = new List<PanelType>();
    }
}
