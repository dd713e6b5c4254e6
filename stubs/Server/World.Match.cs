// Stand-in for the game servers' match state: the rooms that the players of one match type join, their seats (players and the bots that fill them) and the tables the matches read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Serialization;
using COMMON;

namespace ServerStandIn
{
    public partial class StandInRole
    {
        /// <summary>
        /// The match the role has joined, from the join until it leaves the match scene.
        /// </summary>
        [JsonIgnore]
        public MatchRoom Match;
    }

    /// <summary>
    /// One of a match's four places; Role is null for a bot.
    /// </summary>
    public class MatchSeat
    {
        public int Id;
        public Surface Surface;
        public StandInRole Role;
        public FrameConnection Common;
        public FrameConnection Game;
        public bool Loaded;
        public bool Left;

        // The race: lane, distance along the track, the speed and until when an effect holds it.
        public int Lane;
        public float Pos;
        public float Speed;
        public DateTime SpeedUntil;
        public int Gap;
        public int Passed;
        public DateTime Finish;

        // Both kinds: answers right and wrong; the quiz: score and the answer to this question.
        public int Right;
        public int Wrong;
        public int Score;
        public int Answer;
        public DateTime AnswerAt;
        public int BotAnswer;
    }

    public class MatchRoom
    {
        public const int Places = 4;

        public int Type;
        public int SceneId;
        public DateTime Deadline;
        public bool Full;
        public readonly List<MatchSeat> Seats = new List<MatchSeat>();
        public System.Threading.Timer Timer;
        public int Step;
        public DateTime Start;
        public DateTime Tick;
        public DateTime NextRank;
        public DateTime NextAt;

        // The race: the question paths of each round.
        public readonly List<RACE.RacePath> Paths = new List<RACE.RacePath>();

        // The quiz: questions asked, the one asked now and its right creature, the boss's hp.
        public int Asked;
        public int Question;
        public int RightCreature;
        public int MaxHp;
        public int Hurt;
        public int RightOrder;
        public readonly Random Random = new Random();

        public IEnumerable<MatchSeat> Players()
        {
            foreach (MatchSeat seat in Seats)
            {
                if (seat.Role != null && !seat.Left)
                {
                    yield return seat;
                }
            }
        }
    }

    public partial class World
    {
        private readonly List<MatchRoom> m_rooms = new List<MatchRoom>();

        /// <summary>
        /// The open room of that match type, a new one if none is open.
        /// </summary>
        public MatchRoom OpenRoom(int type, int sceneId, int waitSeconds)
        {
            lock (this)
            {
                MatchRoom room = m_rooms.Find(r => r.Type == type && !r.Full);
                if (room == null)
                {
                    room = new MatchRoom();
                    room.Type = type;
                    room.SceneId = sceneId;
                    room.Deadline = DateTime.UtcNow.AddSeconds(waitSeconds);
                    m_rooms.Add(room);
                }
                return room;
            }
        }

        /// <summary>
        /// Closes the room to newcomers.
        /// </summary>
        public void FillRoom(MatchRoom room)
        {
            lock (this)
            {
                room.Full = true;
                m_rooms.Remove(room);
            }
        }

        /// <summary>
        /// Rows of one of the game's tables (StreamingAssets' DataConfig) as the client reads them:
        /// the first line names the columns, the first column is the key.
        /// </summary>
        public List<Dictionary<string, string>> Table(string name)
        {
            List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
            string path = Path.Combine(UnityEngine.Application.streamingAssetsPath, "OceanGame", "CopyFiles", "DataConfig", name + ".txt");
            if (!File.Exists(path))
            {
                return rows;
            }
            string[] lines = File.ReadAllLines(path);
            string[] names = lines.Length > 0 ? lines[0].Split('\t') : new string[0];
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Trim().Length == 0)
                {
                    continue;
                }
                string[] cells = lines[i].Split('\t');
                Dictionary<string, string> row = new Dictionary<string, string>();
                for (int j = 0; j < names.Length && j < cells.Length; j++)
                {
                    row[names[j].Trim()] = cells[j].Trim();
                }
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// One int cell of the row whose key is id.
        /// </summary>
        public int TableInt(string name, int id, string column)
        {
            foreach (Dictionary<string, string> row in Table(name))
            {
                string key;
                string value;
                if (row.TryGetValue("ID", out key) && key == id.ToString() && row.TryGetValue(column, out value))
                {
                    return int.Parse(value);
                }
            }
            throw new InvalidDataException(name + " has no " + column + " for " + id);
        }
    }
}
