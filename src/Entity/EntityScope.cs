namespace Entity
{
    public enum EntityType
    {
        UNKNOWN = 0,

        /// <summary>
        /// 自身玩家
        /// </summary>
        MYSELF = 1,

        /// <summary>
        /// 其他玩家
        /// </summary>
        PLAYER = 2,

        /// <summary>
        /// 鱼类生物 (交互)
        /// </summary>
        FISH = 3,

        /// <summary>
        /// 巡游生物 (非交互)
        /// </summary>
        FISH_FLOCK = 4,

        /// <summary>
        /// 植物
        /// </summary>
        PLANT = 5,

        /// <summary>
        /// COUNT must stay last so that it equals the number of real kinds before it, which is 6.
        /// </summary>
        COUNT
    }

    public enum EntityCampGroup
    {
        /// <summary>
        /// 未知
        /// </summary>
        UnKnown = 0,

        /// <summary>
        /// 友军
        /// </summary>
        Friend = 1,

        /// <summary>
        /// 敌军
        /// </summary>
        Enemy = 2,

        /// <summary>
        /// 中立
        /// </summary>
        Neutral = 3,

        /// <summary>
        /// Count must stay last so that it equals the number of groups before it, which is 4.
        /// </summary>
        Count
    }
}
