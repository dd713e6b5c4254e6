/*
 * Holds the event names that JoinMatchProxy fires and JoinMatchPanel listens for.
 */
namespace proxy
{
	public class JoinMatchEventType
	{
		public const string NewPlayer = "JoinMatchEventType.NewPlayer";

		public const string JoinMatch = "JoinMatchEventType.JoinMatch";

		public const string JoinMatchFinish = "JoinMatchEventType.JoinMatchFinish";
	}
}
