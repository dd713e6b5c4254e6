namespace Abs
{
    /// <summary>
    /// 消息体，随消息一起发给实体和组件
    /// </summary>
    public interface IBody
    {
    }
}
