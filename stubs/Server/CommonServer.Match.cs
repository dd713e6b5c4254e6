// Stand-in for the common server's matching: the players who join the same match type share a room; it fills with bots when the wait is over, then the game server takes them into the match scene.
using System;
using System.Threading;
using CLIENT;
using COMMON;
using QUESTION;

namespace ServerStandIn
{
    public partial class CommonServer
    {
        public const int ErrNoStars = 10007;

        /// <summary>
        /// The wait of a room in seconds: the join panel's bar counts the boss rooms' wait as ten
        /// seconds (JoinRacePanel.UpdateText).
        /// </summary>
        public const int MatchWaitSeconds = 10;

        /// <summary>
        /// Set by the stand-in: the game server that runs the matches.
        /// </summary>
        public GameServer Game;

        private partial class Session
        {
            public StandInRole Role;
        }

        /// <summary>
        /// Match types of the join panel (JoinRacePanel.OnClickStart) and the scene each is
        /// played in; 0 for a type without one.
        /// </summary>
        public static int MatchScene(int type)
        {
            switch (type)
            {
                case 2: return 20301;
                case 3: return 20302;
                case 4: return 20303;
                case 5: return 20304;
                default: return 0;
            }
        }

        /// <summary>
        /// The role pays the join's stars (OceanGameConfig 110) and takes the next place of the
        /// open room of that type; the room's players hear of it.
        /// </summary>
        private void JoinMatch(FrameConnection connection, Session session, int type)
        {
            ResJoinMatch res = new ResJoinMatch();
            StandInRole role = session.Role;
            int scene = MatchScene(type);
            if (role == null || scene == 0)
            {
                res.Ret = ErrNoRole;
                connection.Send((ushort)COMMON_MSG_ID.ResJoinMatch, res);
                return;
            }
            MatchRoom room = role.Match;
            if (room != null && !room.Full)
            {
                // The join again after a reconnect (JoinRacePanel.OnReConnectGameServerSuccess):
                // the same place, not paid twice.
                lock (room)
                {
                    room.Seats.Find(s => s.Role == role).Common = connection;
                    AnswerJoin(connection, room, res);
                }
                return;
            }
            if (room != null)
            {
                lock (room)
                {
                    room.Seats.Find(s => s.Role == role).Left = true;
                    role.Match = null;
                }
            }
            int cost = m_world.TableInt("OceanGameConfig", 110, "IntValue");
            lock (m_world)
            {
                if (role.Star < cost)
                {
                    res.Ret = ErrNoStars;
                }
                else
                {
                    role.Star -= cost;
                }
            }
            if (res.Ret != 0)
            {
                connection.Send((ushort)COMMON_MSG_ID.ResJoinMatch, res);
                return;
            }
            m_world.Save();
            Game.SendStars(role);

            while (true)
            {
                room = m_world.OpenRoom(type, scene, MatchWaitSeconds);
                lock (room)
                {
                    // Closed by its wait's end meanwhile: the next room.
                    if (room.Full)
                    {
                        continue;
                    }
                    TakePlace(connection, room, role, res);
                    return;
                }
            }
        }

        private void TakePlace(FrameConnection connection, MatchRoom room, StandInRole role, ResJoinMatch res)
        {
            MatchSeat seat = new MatchSeat();
            seat.Id = room.Seats.Count;
            seat.Surface = role.Surface;
            seat.Role = role;
            seat.Common = connection;
            seat.Lane = seat.Id;
            foreach (MatchSeat other in room.Players())
            {
                other.Common.Send((ushort)COMMON_MSG_ID.NotifyAddNewMatcher, role.Surface);
            }
            room.Seats.Add(seat);
            role.Match = room;
            AnswerJoin(connection, room, res);
            if (room.Seats.Count == MatchRoom.Places)
            {
                FinishMatching(room);
            }
            else if (room.Timer == null)
            {
                room.Timer = new Timer(_ => FinishMatching(room), null, room.Deadline - DateTime.UtcNow, Timeout.InfiniteTimeSpan);
            }
        }

        /// <summary>
        /// The room's players so far and the seconds left of its wait.
        /// </summary>
        private static void AnswerJoin(FrameConnection connection, MatchRoom room, ResJoinMatch res)
        {
            foreach (MatchSeat each in room.Seats)
            {
                res.Role.Add(each.Surface);
            }
            res.End = (uint)Math.Max(0, Math.Ceiling((room.Deadline - DateTime.UtcNow).TotalSeconds));
            connection.Send((ushort)COMMON_MSG_ID.ResJoinMatch, res);
        }

        /// <summary>
        /// The room closes: bots take the free places (named like new roles, dressed like the
        /// room's first player), the players hear of each and of the end, and go into the match.
        /// </summary>
        private void FinishMatching(MatchRoom room)
        {
            lock (room)
            {
                if (room.Full)
                {
                    return;
                }
                m_world.FillRoom(room);
                if (room.Timer != null)
                {
                    room.Timer.Dispose();
                    room.Timer = null;
                }
                Surface first = room.Seats[0].Surface;
                int platId = first.Name.Length > 0 && first.Name[0] > 127 ? 1 : 0;
                while (room.Seats.Count < MatchRoom.Places)
                {
                    MatchSeat bot = new MatchSeat();
                    bot.Id = room.Seats.Count;
                    bot.Lane = bot.Id;
                    bot.Surface = first.Clone();
                    bot.Surface.RoleId = 0;
                    bot.Surface.Name = m_world.RandomName(platId);
                    foreach (MatchSeat player in room.Players())
                    {
                        player.Common.Send((ushort)COMMON_MSG_ID.NotifyAddNewMatcher, bot.Surface);
                    }
                    room.Seats.Add(bot);
                }
                foreach (MatchSeat player in room.Players())
                {
                    player.Common.Send((ushort)COMMON_MSG_ID.NotifyMatchFinish, null);
                }
            }
            Game.EnterMatch(room);
        }
    }
}
