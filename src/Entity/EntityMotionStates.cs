namespace Entity
{
    /// <summary>
    /// 实体状态机状态的定义通用
    /// (主要包含的含义可以从两方面来解释:1. 状态机中的状态变化瞬间;2. 实体与当前状态的匹配需求与判断需求)
    /// </summary>
    public static class EntityMotionStates
    {
        /// <summary>
        /// 巡游进入视野中(挤进生物群 + 先向某个方向移动一段距离)
        /// </summary>
        public const string SWIMINTOVIEW = "SWIMINTOVIEW";

        /// <summary>
        ///  游泳浮游
        /// </summary>
        public const string FLOAT = "FLOAT";

        /// <summary>
        /// 对齐玩家(逻辑方向)
        /// </summary>
        public const string ADJUSTPLAYER = "ADJUSTPLAYER";

        /// <summary>
        /// 生物开始移动
        /// </summary>
        public const string SWIMMING = "SWIMMING";

        /// <summary>
        ///   生物开始移动(带预设速度变化 ==> 由快速度变为慢速度)
        /// </summary>
        public const string SWIMMINGSLOWDOWN = "SWIMMINGSLOWDOWN";

        /// <summary>
        /// These constants are matched as strings, so a changed value breaks every lookup that uses
        /// the old text.
        /// </summary>
        public const string OceanRelax = "OceanRelax";

        /// <summary>
        /// 鱼翻白
        /// </summary>
        public const string HIT = "HIT";

        /// <summary>
        /// 靠近NPC
        /// </summary>
        public const string ARRIVE = "ARRIVE";

        /// <summary>
        /// 答错题
        /// </summary>
        public const string WRONG = "WRONG";
        
        /// <summary>
        /// 捕获胜利（摇尾巴)
        /// </summary>
        public const string WIN = "WIN";

        /// <summary>
        /// 待机
        /// </summary>
        public const string IDLE = "IDLE";

        /// <summary>
        /// 动物攻击
        /// </summary>
        public const string ATTACK = "ATTACK";

        /// <summary>
        /// 学习（看书 + 打字）
        /// </summary>
        public const string Learning = "Learning";

        /// <summary>
        /// 染坊陪伴
        /// </summary>
        public const string Accompany = "Accompany";

        /// <summary>
        /// 变身进行曲
        /// </summary>
        public const string TransitionForTransform = "TransitionForTransform";

        /// <summary>
        /// 驾驶进行曲
        /// </summary>
        public const string TransitionForDrive = "TransitionForDrive";

        /// <summary>
        /// 取消变身进行曲(实质为觉醒状态)
        /// </summary>
        public const string TransitionForCancelTransform = "TransitionForCancelTransform";

        /// <summary>
        /// 取消驾驶进行曲(实质为自动寻路状态)
        /// </summary>
        public const string TransitionForCancelDrive = "TransitionForCancelDrive";

        /// <summary>
        /// 语文课
        /// </summary>
        public const string TransitionForLearn = "TransitionForLearn";

        /// <summary>
        /// 变身状态
        /// </summary>
        public const string Transform = "Transform";

        /// <summary>
        /// 驾驶状态
        /// </summary>
        public const string Drive = "Drive";

        /// <summary>
        /// 腾气云状态
        /// </summary>
        public const string Fly = "Fly";

        /// <summary>
        /// 狩猎
        /// </summary>
        public const string Hunting = "Hunting";

        /// <summary>
        /// 狩猎自觉
        /// </summary>
        public const string HuntingAuto = "HuntingAuto";

        /// <summary>
        /// 狩猎放下
        /// </summary>
        public const string HuntingRelease = "HuntingRelease";

        /// <summary>
        ///  自动寻路自觉
        /// </summary>
        public const string AutoMoveToTargetPlayerEntity = "AutoMoveToTargetPlayerEntity";

        /// <summary>
        /// 自动寻找入口
        /// </summary>
        public const string AutoMoveToEntrance = "AutoMoveToEntrance";

        /// <summary>
        /// 撞墙
        /// </summary>
        public const string CrashAriWall = "CrashAriWall";

        /// <summary>
        /// 自动寻找垃圾
        /// </summary>
        public const string AutoMoveToGarbage = "AutoMoveToGarbage";

        /// <summary>
        /// 自动寻找载具喇叭
        /// </summary>
        public const string AutoMoveToVehicleTitle = "AutoMoveToVehicleTitle";

        /// <summary>
        /// 自动寻找知识点
        /// </summary>
        public const string AutoMoveToKnowledge = "AutoMoveToKnowledge";

        /// <summary>
        /// 代替NPC师傅站着当老师
        /// </summary>
        public const string GuideIdle = "StateGuideIdle";

        /// <summary>
        /// 玩家游戏中镜头发呆时身体旋转对准目标方向
        /// </summary>
        public const string RotateWatchTarget = "RotateWatchTarget";

        /// <summary>
        /// Like the constants above, this value must stay unique within this class.
        /// </summary>
        public const string AlignPlayer2Camera = "AlignPlayer2Camera";

    }
}
