// Stand-in for the Umeng analytics SDK (Umeng.GA): it keeps the signed-in profile and sends nothing.
namespace Umeng
{
    public static class GA
    {
        public enum PaySource { AppStore = 1, Source10 = 10 }

        internal static string appKey { get; private set; }
        internal static string channelId { get; private set; }
        internal static string profile { get; private set; }

        public static void StartWithAppKeyAndChannelId(string key, string channel) { appKey = key; channelId = channel; }
        public static void Event(string eventId, string label) { }

        public static void ProfileSignIn(string puid) => profile = puid;
        public static void ProfileSignOff() => profile = null;
        public static void Pay(double cash, PaySource source, string item, int amount, double price = 0) { }
    }
}
