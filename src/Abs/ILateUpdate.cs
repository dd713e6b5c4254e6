/*
 * Contract for a late-update callback that takes the elapsed time.
 */
namespace Abs
{
    public interface ILateUpdate{
        void OnLateUpdate(float deltaTime);
    }
}
