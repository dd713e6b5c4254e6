// Stand-in for the game server's shop: clothes priced by the game's shop table and paid from the role's stars, which it reports as the client reads them.
using System.IO;
using CLIENT;
using ROLE;
using UnityEngine;

namespace ServerStandIn
{
    public partial class GameServer
    {
        public const int ErrNotEnough = 10007;

        /// <summary>
        /// The shop row of a piece of clothing, from the table the game ships (loaded on first use).
        /// </summary>
        private static shopBean ShopRow(int goodsId)
        {
            lock (shopMgr.instance)
            {
                if (shopMgr.instance.idDataDic.Count == 0)
                {
                    shopMgr.instance.LoadDataFile(Path.Combine(Application.streamingAssetsPath, "OceanGame", "CopyFiles", "DataConfig") + "/", null);
                }
                return shopMgr.instance.GetDataById(goodsId);
            }
        }

        /// <summary>
        /// Takes the row's price from the role's stars (MoneyType 2, the only money its roles
        /// hold): 0 when paid, else ErrNotEnough.
        /// </summary>
        private static int Pay(StandInRole role, shopBean row)
        {
            if (row == null || row.MoneyType != 2 || role.Star < row.Price)
            {
                return ErrNotEnough;
            }
            role.Star -= row.Price;
            return 0;
        }

        /// <summary>
        /// The role's star total, as RoleDataProxy and the panels read it (NotifyRaceStar).
        /// </summary>
        private static void SendStar(FrameConnection connection, StandInRole role)
        {
            RaceStar star = new RaceStar();
            star.Star = (ulong)role.Star;
            connection.Send((ushort)GAME_MSG_ID.NotifyRaceStar, star);
        }
    }
}
