// Stand-in for the QuickSDK channel SDK (quicksdk): no underlying channel is present.
namespace quicksdk
{
    public class QuickSDK
    {
        static readonly QuickSDK s_Instance = new QuickSDK();
        public static QuickSDK getInstance() => s_Instance;

        // The type of the channel the SDK runs on; 0 means none.
        public int channelType() => 0;
    }

    public class GameRoleInfo
    {
        public string gameRoleBalance;
        public string gameRoleID;
        public string gameRoleLevel;
        public string gameRoleName;
        public string partyName;
        public string serverID;
        public string serverName;
        public string vipLevel;
        public string roleCreateTime;
        public string gameRoleGender;
        public string gameRolePower;
        public string partyId;
        public string professionId;
        public string profession;
        public string partyRoleId;
        public string partyRoleName;
        public string friendlist;
    }
}
