/*
 * Message bodies for entities and the UI: a look-at target that Take builds fresh on each call,
 * the boss's total HP at game start, and one seat's answer result with its score and damage.
 */
using Abs;
using UnityEngine;

namespace OceanLand
{
    /// <summary>
    /// 让炮台和角色朝向boss
    /// </summary>
    public class LookAtBoosNotify : IBody
    {
        public Transform Target { get; private set; }

        public static LookAtBoosNotify Take(Transform target)
        {
            return new LookAtBoosNotify { Target = target };
        }
    }

    /// <summary>
    /// 开局时界面需要的信息
    /// </summary>
    public class InitGameUIInfoNotify : IBody
    {
        public int BossSumHp { get; set; }
    }

    /// <summary>
    /// 一名角色答题的结果：Index 是座位，IsTrueData 表示是服务器确认的结果
    /// </summary>
    public class ActorAnswerEffectNotify : IBody
    {
        /// <summary>
        /// This index is zero-based; PaoTaiEntity adds 1 before comparing it with its own seat
        /// Index.
        /// </summary>
        public int Index { get; set; }
        public int Answer { get; set; }
        public bool IsRight { get; set; }
        public bool IsTrueData { get; set; }
        public int Score { get; set; }
        public int Hurt { get; set; }
    }
}
