using Core;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// 知识图鉴活动事件
    /// </summary>
    public class KnowledgeSystemEventsType
    {
        /// <summary>
        /// 页面刷新
        /// </summary>
        public const string PageUpdate = "PageUpdate";
    }
}
