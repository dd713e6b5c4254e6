namespace Abs
{
    /// <summary>
    /// 组件数据父类，添加组件时交给组件
    /// </summary>
    public class ComponentData
    {
    }
}
