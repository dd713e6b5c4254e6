/*
 * Lifecycle base for managers that load and read config tables.
 */
namespace Abs
{
    /// <summary>
    /// 配置表管理类，用于加载读取配置表
    /// </summary>
    public abstract class AbsConfigMgr : ILifecyle
    {

        public abstract void Init();

        public abstract void Destroy();

    }
}
