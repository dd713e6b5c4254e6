using System;

namespace UI
{
    /// <summary>
    /// What the RewardPanel counts: the star total from startNum up to endNum, then endCallBack.
    /// </summary>
    public class RewardStarTweenData
    {
        public int startNum;
        public int endNum;
        public Action endCallBack;
    }
}
