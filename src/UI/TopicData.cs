/*
 * Holds two public integer counters, fished and total, for topic tracking.
 */
using Core;
using proxy;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 专题数据（埋点统计）
    /// </summary>
    class TopicData
    {
        public int fished;
        public int total;
    }
}
