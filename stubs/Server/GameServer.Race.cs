// Stand-in for the game server's race: the track's questions from the game's tables, the countdown, the start, each racer's lanes and speeds, the ranks and the result with its stars.
using System;
using System.Collections.Generic;
using System.Threading;
using CLIENT;
using RACE;

namespace ServerStandIn
{
    public partial class GameServer
    {
        /// <summary>
        /// Track units of one round, and the questions on it, spread evenly: where the track's
        /// layout (stubs/UnityEngine/Layouts/map1.txt) has its path and its Question boxes. The
        /// racers' speeds are the game's (OceanGameConfig 101-109), in the same units per second.
        /// </summary>
        public const float RoundLength = 240f;
        public const int QuestionsPerRound = 3;
        public const string TrackName = "map1";

        /// <summary>
        /// Countdown (RacePanel.StartCountDown ticks every half second from 6): the start button
        /// shows two seconds in and goes at three and a half, when the race starts.
        /// </summary>
        private const double ChoseAt = 2.0;
        private const double RunAt = 3.5;

        /// <summary>
        /// The countdown starts a second after the last racer has loaded, while the clients build
        /// the track and the racers from the race's info.
        /// </summary>
        private const int CdAfterMs = 1000;

        /// <summary>
        /// Race runs two rounds, Race2 one (RaceMgr.Init).
        /// </summary>
        private static int Rounds(MatchRoom room)
        {
            return room.SceneId == 20302 ? 1 : 2;
        }

        private void RaceLoaded(MatchRoom room, MatchSeat seat)
        {
            if (room.Paths.Count == 0)
            {
                BuildPaths(room);
            }
            seat.Game.Send((ushort)GAME_MSG_ID.NotifyRaceInitInfo, RaceInfoOf(room));
            foreach (MatchSeat player in room.Players())
            {
                if (!player.Loaded)
                {
                    return;
                }
            }
            if (room.Step == (int)RACE_STATE.Idle && room.NextAt == default(DateTime))
            {
                room.NextAt = DateTime.UtcNow.AddMilliseconds(CdAfterMs);
                room.Timer = new Timer(_ => RaceTick(room), null, 100, 100);
            }
        }

        /// <summary>
        /// Each round asks questions of the race kind (OceanGameQuestion rows with OceanGames 1);
        /// a question's four lanes show its creatures in a shuffled order, and a racer's creature
        /// is the one at its own place.
        /// </summary>
        private void BuildPaths(MatchRoom room)
        {
            List<int> ids = new List<int>();
            foreach (Dictionary<string, string> row in m_world.Table("OceanGameQuestion"))
            {
                if (row["OceanGames"] == "1")
                {
                    ids.Add(int.Parse(row["ID"]));
                }
            }
            for (int round = 0; round < Rounds(room); round++)
            {
                RacePath path = new RacePath();
                for (int i = 0; i < QuestionsPerRound; i++)
                {
                    PathItem item = new PathItem();
                    item.Id = ids[room.Random.Next(ids.Count)];
                    List<int> places = new List<int> { 0, 1, 2, 3 };
                    while (places.Count > 0)
                    {
                        int k = room.Random.Next(places.Count);
                        item.Ans.Add(places[k]);
                        places.RemoveAt(k);
                    }
                    path.Path.Add(item);
                }
                room.Paths.Add(path);
            }
        }

        /// <summary>
        /// The lane whose creature is the racer's at that question.
        /// </summary>
        public static int RightLane(RacePath path, int question, int racer)
        {
            return path.Path[question].Ans.IndexOf(racer);
        }

        private RaceInfo RaceInfoOf(MatchRoom room)
        {
            RaceInfo info = new RaceInfo();
            info.Step = room.Step;
            info.PathName = TrackName;
            info.Path.AddRange(room.Paths);
            info.CurTime = Millis(DateTime.UtcNow);
            info.StartTime = Millis(room.Start == default(DateTime) ? DateTime.UtcNow : room.Start);
            foreach (MatchSeat seat in room.Seats)
            {
                RACE.RacePlayer player = new RACE.RacePlayer();
                player.Id = seat.Id;
                player.Player = seat.Surface;
                player.Pos = seat.Pos;
                player.Path = seat.Lane;
                player.Turn = (int)(seat.Pos / RoundLength);
                player.Speed = (int)seat.Speed;
                info.Player.Add(player);
            }
            return info;
        }

        private int Config(int id)
        {
            return m_world.TableInt("OceanGameConfig", id, "IntValue");
        }

        private void RaceTick(MatchRoom room)
        {
            lock (room)
            {
                DateTime now = DateTime.UtcNow;
                if (room.Step == (int)RACE_STATE.Idle && now >= room.NextAt)
                {
                    room.Step = (int)RACE_STATE.RunCd;
                    room.Start = now;
                    StartCd cd = new StartCd();
                    cd.StartTime = Millis(now);
                    SendAll(room, GAME_MSG_ID.NotifyRaceCd, cd);
                }
                double since = (now - room.Start).TotalSeconds;
                if (room.Step == (int)RACE_STATE.RunCd && since >= ChoseAt)
                {
                    room.Step = (int)RACE_STATE.Chose;
                }
                if (room.Step == (int)RACE_STATE.Chose && since >= RunAt)
                {
                    StartRun(room, now);
                }
                else if (room.Step == (int)RACE_STATE.Run)
                {
                    Run(room, now);
                }
            }
        }

        /// <summary>
        /// The start: each racer rushes for the time its start gap earns (OceanGameRush); a racer
        /// that never pressed start gets no rush, a bot picks its gap.
        /// </summary>
        private void StartRun(MatchRoom room, DateTime now)
        {
            room.Step = (int)RACE_STATE.Run;
            room.Start = now;
            room.Tick = now;
            RaceStart start = new RaceStart();
            start.StartTime = Millis(now);
            foreach (MatchSeat seat in room.Seats)
            {
                if (seat.Role == null)
                {
                    seat.Gap = room.Random.Next(1, 5);
                }
                int rush = seat.Gap == 0 ? 0 : m_world.TableInt("OceanGameRush", seat.Gap, "RushTime") * 1000;
                seat.Speed = rush > 0 ? Config(109) : Config(101);
                seat.SpeedUntil = now.AddMilliseconds(rush);
                start.SpeedTime.Add((ulong)rush);
            }
            SendAll(room, GAME_MSG_ID.NotifyRaceStart, start);
        }

        /// <summary>
        /// Moves every racer on by its speed. At a question a racer in the lane of its creature is
        /// right and changes into it (OceanGameConfig 102 for 103 s), any other is slowed (104 for
        /// 105 s). Ranks go out each second; when all are through, the result.
        /// </summary>
        private void Run(MatchRoom room, DateTime now)
        {
            float dt = (float)(now - room.Tick).TotalSeconds;
            room.Tick = now;
            int rounds = Rounds(room);
            float end = rounds * RoundLength;
            bool all = true;
            foreach (MatchSeat seat in room.Seats)
            {
                if (seat.Finish != default(DateTime))
                {
                    continue;
                }
                if (now >= seat.SpeedUntil)
                {
                    seat.Speed = Config(101);
                }
                seat.Pos += seat.Speed * dt;
                while (seat.Passed < rounds * QuestionsPerRound)
                {
                    int round = seat.Passed / QuestionsPerRound;
                    int question = seat.Passed % QuestionsPerRound;
                    float at = round * RoundLength + (question + 1) * RoundLength / (QuestionsPerRound + 1);
                    if (seat.Pos < at)
                    {
                        break;
                    }
                    NotifyRaceCollide collide = new NotifyRaceCollide();
                    collide.Type = 1;
                    collide.Pos = at;
                    collide.Pid = seat.Id;
                    collide.QuestionIndex = question;
                    collide.Right = seat.Lane == RightLane(room.Paths[round], question, seat.Id);
                    if (collide.Right)
                    {
                        seat.Right++;
                        seat.Speed = Config(102);
                        seat.SpeedUntil = now.AddSeconds(Config(103));
                    }
                    else
                    {
                        seat.Wrong++;
                        seat.Speed = Config(104);
                        seat.SpeedUntil = now.AddSeconds(Config(105));
                    }
                    seat.Passed++;
                    SendAll(room, GAME_MSG_ID.NotifyRaceCollide, collide);
                }
                if (seat.Pos >= end)
                {
                    seat.Pos = end;
                    seat.Speed = 0;
                    seat.Finish = now;
                }
                else
                {
                    all = false;
                }
            }
            List<MatchSeat> order = new List<MatchSeat>(room.Seats);
            order.Sort((a, b) =>
            {
                if (a.Finish != default(DateTime) || b.Finish != default(DateTime))
                {
                    return (a.Finish == default(DateTime) ? DateTime.MaxValue : a.Finish).CompareTo(b.Finish == default(DateTime) ? DateTime.MaxValue : b.Finish);
                }
                return b.Pos.CompareTo(a.Pos);
            });
            if (now >= room.NextRank || all)
            {
                room.NextRank = now.AddSeconds(1);
                RaceRank rank = new RaceRank();
                foreach (MatchSeat seat in order)
                {
                    rank.Pid.Add(seat.Id);
                }
                SendAll(room, GAME_MSG_ID.NotifyRaceRank, rank);
            }
            if (all)
            {
                Settle(room, order);
            }
        }

        /// <summary>
        /// The result in finishing order, each with its time and stars: one for each racer it
        /// beat, and one for finishing. The players' stars go to their roles.
        /// </summary>
        private void Settle(MatchRoom room, List<MatchSeat> order)
        {
            room.Step = (int)RACE_STATE.Settle;
            room.Timer.Dispose();
            RaceSettle settle = new RaceSettle();
            for (int i = 0; i < order.Count; i++)
            {
                MatchSeat seat = order[i];
                RaceSettleData data = new RaceSettleData();
                data.Pid = seat.Id;
                data.Timer = (int)(seat.Finish - room.Start).TotalMilliseconds;
                data.RightNum = seat.Right;
                data.WrongNum = seat.Wrong;
                data.Item.Add(new COMMON.ItemPair { Id = 0, Num = order.Count - i });
                settle.Data.Add(data);
                if (seat.Role != null)
                {
                    seat.Role.Star += order.Count - i;
                    seat.Role.Races++;
                }
            }
            SendAll(room, GAME_MSG_ID.NotifyRaceSettle, settle);
            foreach (MatchSeat seat in room.Players())
            {
                SendStars(seat.Role);
            }
            m_world.Save();
            room.Step = (int)RACE_STATE.Finish;
        }

        private void ChangeLane(StandInRole role, int lane)
        {
            MatchRoom room = role.Match;
            if (room == null)
            {
                return;
            }
            lock (room)
            {
                MatchSeat seat = room.Seats.Find(s => s.Role == role);
                seat.Lane = lane;
                NotifyChangeRoad change = new NotifyChangeRoad();
                change.Road = lane;
                change.Pid = seat.Id;
                change.StartTime = Millis(DateTime.UtcNow);
                foreach (MatchSeat other in room.Players())
                {
                    if (other != seat && other.Game != null)
                    {
                        other.Game.Send((ushort)GAME_MSG_ID.NotifyRaceChangeRoad, change);
                    }
                }
            }
        }

        private void ChoseGap(StandInRole role, int gap)
        {
            MatchRoom room = role.Match;
            if (room == null)
            {
                return;
            }
            lock (room)
            {
                if (room.Step == (int)RACE_STATE.RunCd || room.Step == (int)RACE_STATE.Chose)
                {
                    room.Seats.Find(s => s.Role == role).Gap = gap;
                }
            }
        }

        private void SendRaceInfo(FrameConnection connection, StandInRole role)
        {
            MatchRoom room = role.Match;
            if (room == null)
            {
                return;
            }
            lock (room)
            {
                connection.Send((ushort)GAME_MSG_ID.ResGetRaceInfo, RaceInfoOf(room));
            }
        }
    }
}
