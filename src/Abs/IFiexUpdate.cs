/*
 * Contract for a fixed-step update callback that takes the elapsed time.
 */
namespace Abs
{
    public interface IFiexUpdate{
        void OnFiexUpdate(float deltaTime);
    }
}
