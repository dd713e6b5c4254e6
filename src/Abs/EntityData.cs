namespace Abs
{
    /// <summary>
    /// 实体数据父类；TrackObj 是实体跟随的场景物体，它被销毁后实体随之移除
    /// </summary>
    public class EntityData
    {
        public UnityEngine.Object TrackObj { get; set; }
    }
}
