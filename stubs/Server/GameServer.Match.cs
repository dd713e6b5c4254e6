// Stand-in for the game server's side of the matches: taking a filled room's players into the match scene, their loading, their stars and their way back to the ocean.
using System;
using System.Threading;
using CLIENT;
using Google.Protobuf;
using ROLE;
using Scene;

namespace ServerStandIn
{
    public partial class GameServer
    {
        /// <summary>
        /// The role's connection to this server; null while it has none.
        /// </summary>
        public FrameConnection ConnectionOf(StandInRole role)
        {
            foreach (FrameConnection connection in Connections())
            {
                if (connection.Tag == role)
                {
                    return connection;
                }
            }
            return null;
        }

        public void Send(StandInRole role, GAME_MSG_ID id, IMessage message)
        {
            FrameConnection connection = ConnectionOf(role);
            if (connection != null)
            {
                connection.Send((ushort)id, message);
            }
        }

        public void SendStars(StandInRole role)
        {
            RaceStar star = new RaceStar();
            star.Star = (ulong)Math.Max(0, role.Star);
            Send(role, GAME_MSG_ID.NotifyRaceStar, star);
        }

        private static void SendAll(MatchRoom room, GAME_MSG_ID id, IMessage message)
        {
            foreach (MatchSeat seat in room.Players())
            {
                if (seat.Game != null)
                {
                    seat.Game.Send((ushort)id, message);
                }
            }
        }

        private static ulong Millis(DateTime time)
        {
            return (ulong)new DateTimeOffset(time).ToUnixTimeMilliseconds();
        }

        /// <summary>
        /// The room's players leave their ocean for the match scene a second after the matching
        /// ends, once the join panel has shown the end of the wait.
        /// </summary>
        public void EnterMatch(MatchRoom room)
        {
            room.Timer = new Timer(_ =>
            {
                lock (room)
                {
                    foreach (MatchSeat seat in room.Players())
                    {
                        seat.Game = ConnectionOf(seat.Role);
                        ChangeScene change = new ChangeScene();
                        change.SceneId = room.SceneId;
                        if (seat.Game != null)
                        {
                            LeaveScene(seat.Game);
                            seat.Game.Send((ushort)GAME_MSG_ID.NotifyEnterScene, change);
                        }
                    }
                }
            }, null, 1000, Timeout.Infinite);
        }

        /// <summary>
        /// A player's match scene has loaded: the race or the quiz takes it from there.
        /// </summary>
        private void MatchLoaded(FrameConnection connection, StandInRole role)
        {
            MatchRoom room = role.Match;
            lock (room)
            {
                MatchSeat seat = room.Seats.Find(s => s.Role == role);
                seat.Game = connection;
                seat.Loaded = true;
                if (room.SceneId == 20301 || room.SceneId == 20302)
                {
                    RaceLoaded(room, seat);
                }
                else
                {
                    QuizLoaded(room);
                }
            }
        }

        /// <summary>
        /// Leaving the match scene (or any other): the role goes back to its ocean, where it was;
        /// its place in a running match stays, played like a bot's.
        /// </summary>
        private void ExitMatch(FrameConnection connection, StandInRole role)
        {
            MatchRoom room = role.Match;
            if (room != null)
            {
                lock (room)
                {
                    room.Seats.Find(s => s.Role == role).Left = true;
                    role.Match = null;
                }
            }
            ChangeScene change = new ChangeScene();
            change.SceneId = role.Scene;
            change.Pos = role.Pos;
            change.Direction = role.Direction;
            connection.Send((ushort)GAME_MSG_ID.NotifyEnterScene, change);
        }
    }
}
