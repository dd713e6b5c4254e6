// Stand-in for the game server's scene: players into and out of each other's view, their moves, stops, jumps and changes of body, chat in the scene, rented mounts and picked-up garbage.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using BACKPACK;
using CLIENT;
using COMMON;
using Google.Protobuf;
using RELATION;
using ROLE;
using Scene;
using UnityEngine;

namespace ServerStandIn
{
    public partial class StandInRole
    {
        public int Fish;
        public int MountId;
        /// <summary>
        /// Unix seconds when the rented mount goes back.
        /// </summary>
        public long MountEnd;
        public bool MountUp;
        public List<uint> Garbage = new List<uint>();
    }

    public partial class GameServer
    {
        /// <summary>
        /// Connections whose role has loaded its scene: the others in that scene see them.
        /// </summary>
        private readonly List<FrameConnection> m_inScene = new List<FrameConnection>();
        private readonly Dictionary<StandInRole, Timer> m_mountTimers = new Dictionary<StandInRole, Timer>();

        /// <summary>
        /// The game's table for a mount's price and time and the garbage reward, from the files the
        /// game ships (loaded on first use, as the shop's).
        /// </summary>
        private static T Table<T>(T mgr) where T : ExcelParser.DataMgrBase<T>, new()
        {
            lock (mgr)
            {
                if (mgr.idDataDic.Count == 0)
                {
                    mgr.LoadDataFile(Path.Combine(Application.streamingAssetsPath, "OceanGame", "CopyFiles", "DataConfig") + "/", null);
                }
                return mgr;
            }
        }

        private static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        private static ViewAddPlayer View(StandInRole role)
        {
            ViewAddPlayer view = new ViewAddPlayer();
            view.Pid = role.Surface.RoleId;
            view.Surface = role.Surface;
            view.Pos = role.Pos;
            view.Direction = role.Direction;
            view.Fish = role.Fish;
            if (role.MountUp)
            {
                view.Mount = new Mount { Mountid = role.MountId };
            }
            return view;
        }

        /// <summary>
        /// The other connections in the scene of this connection's role.
        /// </summary>
        private List<FrameConnection> Others(FrameConnection connection)
        {
            int scene = ((StandInRole)connection.Tag).Scene;
            List<FrameConnection> others = new List<FrameConnection>();
            lock (m_inScene)
            {
                foreach (FrameConnection other in m_inScene)
                {
                    if (other != connection && ((StandInRole)other.Tag).Scene == scene)
                    {
                        others.Add(other);
                    }
                }
            }
            return others;
        }

        private void SendOthers(FrameConnection connection, GAME_MSG_ID id, IMessage message)
        {
            foreach (FrameConnection other in Others(connection))
            {
                other.Send((ushort)id, message);
            }
        }

        /// <summary>
        /// The newcomer sees the others in its scene and they see it; then the garbage it holds.
        /// A match scene is the match's.
        /// </summary>
        private void SceneLoaded(FrameConnection connection, StandInRole role)
        {
            if (role.Match != null)
            {
                MatchLoaded(connection, role);
                return;
            }
            List<FrameConnection> others;
            lock (m_inScene)
            {
                others = Others(connection);
                if (!m_inScene.Contains(connection))
                {
                    m_inScene.Add(connection);
                }
            }
            ViewPlayer there = new ViewPlayer();
            ViewPlayer newcomer = new ViewPlayer();
            newcomer.Player.Add(View(role));
            foreach (FrameConnection other in others)
            {
                there.Player.Add(View((StandInRole)other.Tag));
                other.Send((ushort)GAME_MSG_ID.NotifyPlayerIntoView, newcomer);
            }
            connection.Send((ushort)GAME_MSG_ID.NotifyPlayerIntoView, there);
            AllGarbage garbage = new AllGarbage();
            garbage.ItemId.Add(role.Garbage);
            connection.Send((ushort)GAME_MSG_ID.NotifyAddGarbage, garbage);
        }

        private void LeaveScene(FrameConnection connection)
        {
            lock (m_inScene)
            {
                if (!m_inScene.Remove(connection))
                {
                    return;
                }
            }
            SceneObject left = new SceneObject();
            left.Oid.Add(((StandInRole)connection.Tag).Surface.RoleId);
            SendOthers(connection, GAME_MSG_ID.NotifyPlayerLeaveView, left);
        }

        protected override void Closed(FrameConnection connection)
        {
            LeaveScene(connection);
        }

        private void RelayMove(FrameConnection connection, StandInRole role, MovePath path)
        {
            NotifyMovePath move = new NotifyMovePath();
            move.Pid = role.Surface.RoleId;
            move.Pos.Add(path.Pos);
            SendOthers(connection, GAME_MSG_ID.NotifyPlayerMoveAtPath, move);
        }

        private void RelayStop(FrameConnection connection, StandInRole role)
        {
            NotifyStopMove stop = new NotifyStopMove { Pid = role.Surface.RoleId, Pos = role.Pos, Direction = role.Direction };
            SendOthers(connection, GAME_MSG_ID.NotifyPlayerStopMove, stop);
        }

        private void RelayJump(FrameConnection connection, StandInRole role)
        {
            NotifyStartMove jump = new NotifyStartMove { Pid = role.Surface.RoleId, Pos = role.Pos, Direction = role.Direction };
            SendOthers(connection, GAME_MSG_ID.NotifyJumpToPos, jump);
        }

        private void ChangeBody(FrameConnection connection, StandInRole role, int fish, GAME_MSG_ID notify)
        {
            role.Fish = fish;
            SendOthers(connection, notify, new ChangeBody { Pid = role.Surface.RoleId, Fish = fish });
        }

        /// <summary>
        /// Said to everyone in the scene, the speaker included.
        /// </summary>
        private void Chat(FrameConnection connection, StandInRole role, string content)
        {
            ChatInfo chat = new ChatInfo { Speaker = role.Surface, Content = content };
            connection.Send((ushort)GAME_MSG_ID.NotifyChat, chat);
            SendOthers(connection, GAME_MSG_ID.NotifyChat, chat);
        }

        /// <summary>
        /// Renting a mount costs its stars (VehicleBase StarCost) and lasts its HireTime seconds.
        /// </summary>
        private void BuyMount(FrameConnection connection, StandInRole role, int mountId)
        {
            CommonResult res = new CommonResult();
            VehicleBaseBean row = Table(VehicleBaseMgr.instance).GetDataById(mountId);
            if (row == null || role.Star < row.StarCost)
            {
                res.Result = ErrNotEnough;
            }
            else
            {
                role.Star -= row.StarCost;
                role.MountId = mountId;
                role.MountEnd = Now() + row.HireTime;
                role.MountUp = false;
                ArmMountTimer(role);
                SendStar(connection, role);
            }
            connection.Send((ushort)GAME_MSG_ID.ResBuyMount, res);
        }

        /// <summary>
        /// Only the rented mount, while its time lasts, can be ridden.
        /// </summary>
        private void MountUp(FrameConnection connection, StandInRole role, int mountId)
        {
            CommonResult res = new CommonResult();
            if (role.MountId != mountId || role.MountEnd <= Now())
            {
                res.Result = ErrNotEnough;
            }
            else
            {
                role.MountUp = true;
                SendOthers(connection, GAME_MSG_ID.NotifyMountUp, new Scene.MountUp { Pid = role.Surface.RoleId, Mountid = mountId });
            }
            connection.Send((ushort)GAME_MSG_ID.ResMountUp, res);
        }

        private void MountDown(FrameConnection connection, StandInRole role)
        {
            role.MountUp = false;
            SendOthers(connection, GAME_MSG_ID.NotifyMountDown, new MountAction { Pid = role.Surface.RoleId, Mountid = role.MountId });
            connection.Send((ushort)GAME_MSG_ID.ResMountDown, new CommonResult());
        }

        /// <summary>
        /// The mount still rented at login, with its seconds left; the role comes in on foot.
        /// </summary>
        private MountInfo RentedMount(StandInRole role)
        {
            role.MountUp = false;
            MountInfo info = new MountInfo();
            if (role.MountEnd > Now())
            {
                info.Mountid = role.MountId;
                info.Timeout = (int)(role.MountEnd - Now());
                ArmMountTimer(role);
            }
            return info;
        }

        private void ArmMountTimer(StandInRole role)
        {
            long end = role.MountEnd;
            lock (m_mountTimers)
            {
                if (m_mountTimers.TryGetValue(role, out Timer old))
                {
                    old.Dispose();
                }
                m_mountTimers[role] = new Timer(_ => MountTimeout(role, end), null, Math.Max(0, (end - Now()) * 1000), Timeout.Infinite);
            }
        }

        /// <summary>
        /// The rental is over: the role's client hears it, and the others see it get off.
        /// </summary>
        private void MountTimeout(StandInRole role, long end)
        {
            lock (m_world)
            {
                if (role.MountEnd != end)
                {
                    return;
                }
                bool wasUp = role.MountUp;
                MountAction down = new MountAction { Pid = role.Surface.RoleId, Mountid = role.MountId };
                role.MountId = 0;
                role.MountEnd = 0;
                role.MountUp = false;
                foreach (FrameConnection connection in Connections())
                {
                    if (connection.Tag == role)
                    {
                        connection.Send((ushort)GAME_MSG_ID.NotifyMountTimeout, null);
                        if (wasUp)
                        {
                            SendOthers(connection, GAME_MSG_ID.NotifyMountDown, down);
                        }
                    }
                }
                m_world.Save();
            }
        }

        private void AddGarbage(FrameConnection connection, StandInRole role, ReqAddGarbage req)
        {
            role.Garbage.AddRange(req.ItemId);
            ResAddGarbage res = new ResAddGarbage();
            res.ItemId.Add(req.ItemId);
            connection.Send((ushort)GAME_MSG_ID.ResAddGarbage, res);
        }

        /// <summary>
        /// Sorting the picked-up garbage empties it and earns the stars of Globalconfig 103.
        /// </summary>
        private void ClearGarbage(FrameConnection connection, StandInRole role)
        {
            if (role.Garbage.Count > 0)
            {
                role.Garbage.Clear();
                role.Star += Table(GlobalconfigMgr.instance).GetDataById(103).Value1;
                SendStar(connection, role);
            }
            connection.Send((ushort)GAME_MSG_ID.ResClearGarbage, null);
        }
    }
}
