/*
 * Update contract whose IsUpdate flag can be read or set by any caller alongside OnUpdate.
 */
namespace Abs
{
    public interface IUpdate
    {
        bool IsUpdate { get; set; }
        void OnUpdate(float deltaTime);
    }
}
