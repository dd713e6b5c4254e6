/*
 * Concrete counter that AbsEntityMgr uses for entity ids.
 */
namespace Abs
{
    /// <summary>
    /// 实体生成器
    /// </summary>
    public class EntityIdMgr: AbsGenerateIdMgr
    {
        public EntityIdMgr()
        {
        }
    }
}
