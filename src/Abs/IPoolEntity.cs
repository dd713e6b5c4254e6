/*
 * Pooled-object contract exposing an Init step and a Recycle step.
 */
namespace Abs
{
    public interface IPoolEntity
    {
        void Init();
        void Recycle();
    }
}
