namespace Abs
{
    /// <summary>
    /// 逻辑控制基类
    /// </summary>
    public interface IEntity
    {
        /// <summary>
        /// The id is settable, so an owner can assign it after construction.
        /// </summary>
        int EntityId { get; set; }
    }
}
