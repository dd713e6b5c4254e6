/*
 * String keys that name fish motion states and look them up in the motion state machine.
 */
#pragma warning disable 1591
namespace Entity
{
    public class FishMotionStateSet
    {
        /// <summary>
        /// 空闲
        /// </summary>
        public const string IDLE = "IDLE";

        /// <summary>
        /// 局部移动
        /// </summary>
        public const string LOCALMOVE = "LOCALMOVE";
    }
}
#pragma warning restore 1591
