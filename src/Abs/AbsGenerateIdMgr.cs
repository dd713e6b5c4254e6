/*
 * Each instance counts upward from 1; Next increments, then returns.
 */
namespace Abs
{
    /// <summary>
    /// 实体生成器
    /// </summary>
    public abstract class AbsGenerateIdMgr
    {
        private int Id = default;

        public int Next()
        {
            return Id += 1;
        }
    }
}
