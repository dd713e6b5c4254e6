/*
 * Lifecycle contract pairing Init with Destroy, the step that ends the object.
 */
namespace Abs
{
    public interface ILifecyle{
        void Init(); //启动

        void Destroy();
    }
}
