/*
 * Concrete counter that AbsEntity uses for component ids.
 */
namespace Abs
{
    /// <summary>
    /// 组件数据生成器
    /// </summary>
    public class ComponetIdMgr : AbsGenerateIdMgr
    {
        public ComponetIdMgr() { }
    }
}
