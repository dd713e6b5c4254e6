/*
 * Receivers get a notify name and a body; MessageDelegate takes only a body.
 */
namespace Abs
{
    public interface IMessage{
        void OnMessage(string notify, IBody body);
    }

    public delegate void MessageDelegate(IBody body);
}
