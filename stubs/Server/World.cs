// Stand-in for the game servers' shared state: accounts with passwords, their roles and positions, and the game-server sessions the common server hands out.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using COMMON;
using Google.Protobuf;

namespace ServerStandIn
{
    public partial class StandInAccount
    {
        public ulong Id;
        public int Type;
        public string Name;
        public string Password;
        public bool BindingPhone;
        public bool BindingEmail;
        public bool BindingWeChat;
        public bool BindingFacebook;
        public string Code;
        public List<StandInRole> Roles = new List<StandInRole>();
        /// <summary>
        /// Roles of a deleted account, until the account is taken back.
        /// </summary>
        public List<StandInRole> DeletedRoles = new List<StandInRole>();
        /// <summary>
        /// The days (yyyy-MM-dd) the account was online and its seconds online in all.
        /// </summary>
        public List<string> OnlineDays = new List<string>();
        public ulong OnlineSeconds;
    }

    public partial class StandInRole
    {
        public Surface Surface;
        public int Scene = 10001;
        public Vector3 Pos = new Vector3();
        public Vector3 Direction = new Vector3();
        public uint Level = 1;
        public ulong Exp;
        public ulong Coin;
        public int Star;
        public List<int> GuideSteps = new List<int>();
        public List<int> Goods = new List<int>();
        public Dictionary<string, uint> TopicStars = new Dictionary<string, uint>();
        /// <summary>
        /// The practice steps the client saved, "topic/step" to the best stars.
        /// </summary>
        public Dictionary<string, uint> TopicSteps = new Dictionary<string, uint>();
        /// <summary>
        /// The days (yyyy-MM-dd) the role logged in.
        /// </summary>
        public List<string> LoginDays = new List<string>();
        /// <summary>
        /// The races the role has run in matches, and the words its topics have unlocked (as the
        /// client reports them).
        /// </summary>
        public int Races;
        public List<uint> Words = new List<uint>();
    }

    /// <summary>
    /// Everything the servers remember. All members lock on the world itself. Every public field
    /// of the accounts and their roles is saved (protobuf messages as base64); what is not state
    /// is marked [JsonIgnore].
    /// </summary>
    public partial class World
    {
        public const int MaxRoles = 5;

        private readonly Dictionary<string, StandInAccount> m_accounts = new Dictionary<string, StandInAccount>();
        private readonly Dictionary<string, StandInRole> m_sessions = new Dictionary<string, StandInRole>();
        private readonly Random m_random = new Random();
        private ulong m_nextAccountId = 10001;
        private ulong m_nextRoleId = 1000001;
        private DateTime m_openTime = DateTime.MinValue;

        /// <summary>
        /// Notice text served by the notice URL; shown by the client when set.
        /// </summary>
        public string Notice = string.Empty;

        /// <summary>
        /// File the accounts and roles are kept in across restarts; none when null.
        /// </summary>
        public string StatePath;

        /// <summary>
        /// Puts the servers into maintenance for the given seconds (0 opens them).
        /// </summary>
        public void SetServerDown(int seconds)
        {
            lock (this)
            {
                m_openTime = DateTime.UtcNow.AddSeconds(seconds);
            }
        }

        public int RemainingOpenTime()
        {
            lock (this)
            {
                double left = (m_openTime - DateTime.UtcNow).TotalSeconds;
                return left > 0 ? (int)Math.Ceiling(left) : 0;
            }
        }

        private static string Key(int type, string name)
        {
            return type + ":" + name;
        }

        public StandInAccount FindAccount(int type, string name)
        {
            lock (this)
            {
                StandInAccount account;
                m_accounts.TryGetValue(Key(type, name ?? string.Empty), out account);
                return account;
            }
        }

        /// <summary>
        /// Registers an account; null when the name is taken or empty.
        /// </summary>
        public StandInAccount AddAccount(int type, string name, string password)
        {
            lock (this)
            {
                if (string.IsNullOrEmpty(name) || m_accounts.ContainsKey(Key(type, name)))
                {
                    return null;
                }
                StandInAccount account = new StandInAccount();
                account.Id = m_nextAccountId++;
                account.Type = type;
                account.Name = name;
                account.Password = password ?? string.Empty;
                m_accounts[Key(type, name)] = account;
                Save();
                return account;
            }
        }

        public StandInAccount NewGuest()
        {
            lock (this)
            {
                string name = "guest" + m_nextAccountId;
                string token = Guid.NewGuid().ToString("N");
                return AddAccount(1, name, token);
            }
        }

        public bool NameTaken(string name)
        {
            lock (this)
            {
                foreach (StandInAccount account in m_accounts.Values)
                {
                    foreach (StandInRole role in account.Roles)
                    {
                        if (role.Surface.Name == name)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// 0 made, 1 the account is full, 2 the name is empty or taken (CREATE_ROLE_RESULT_TYPE).
        /// </summary>
        public int CreateRole(StandInAccount account, Surface surface, out StandInRole role)
        {
            lock (this)
            {
                role = null;
                if (account.Roles.Count >= MaxRoles)
                {
                    return 1;
                }
                if (string.IsNullOrEmpty(surface.Name) || NameTaken(surface.Name))
                {
                    return 2;
                }
                role = new StandInRole();
                role.Surface = surface.Clone();
                role.Surface.RoleId = m_nextRoleId++;
                account.Roles.Add(role);
                Save();
                return 0;
            }
        }

        private static readonly string[] s_firstEn = { "Coral", "Bubble", "Pearl", "Wave", "Kelp", "Sunny", "Tidal", "Misty" };
        private static readonly string[] s_lastEn = { "Dolphin", "Otter", "Seal", "Turtle", "Starfish", "Whale", "Puffin", "Crab" };
        private static readonly string[] s_firstCn = { "快乐", "勇敢", "聪明", "可爱", "闪亮", "自由" };
        private static readonly string[] s_lastCn = { "海豚", "海龟", "鲸鱼", "海星", "水母", "小鱼" };

        /// <summary>
        /// A name no role uses yet, in the client's language (platId 1: Chinese).
        /// </summary>
        public string RandomName(int platId)
        {
            lock (this)
            {
                string[] first = platId == 1 ? s_firstCn : s_firstEn;
                string[] last = platId == 1 ? s_lastCn : s_lastEn;
                string separator = platId == 1 ? string.Empty : " ";
                while (true)
                {
                    string name = first[m_random.Next(first.Length)] + separator + last[m_random.Next(last.Length)] + m_random.Next(10, 100);
                    if (!NameTaken(name))
                    {
                        return name;
                    }
                }
            }
        }

        public string NewCode()
        {
            lock (this)
            {
                return m_random.Next(1000, 10000).ToString();
            }
        }

        /// <summary>
        /// A one-time ticket that lets the role into the game server.
        /// </summary>
        public string OpenSession(StandInRole role)
        {
            lock (this)
            {
                string session = Guid.NewGuid().ToString("N");
                m_sessions[session] = role;
                return session;
            }
        }

        /// <summary>
        /// The account a role belongs to; null when none holds it.
        /// </summary>
        public StandInAccount AccountOf(StandInRole role)
        {
            lock (this)
            {
                foreach (StandInAccount account in m_accounts.Values)
                {
                    if (account.Roles.Contains(role))
                    {
                        return account;
                    }
                }
                return null;
            }
        }

        public static string Today()
        {
            return DateTime.Now.ToString("yyyy-MM-dd");
        }

        public StandInRole FindSession(string session)
        {
            lock (this)
            {
                StandInRole role;
                m_sessions.TryGetValue(session ?? string.Empty, out role);
                return role;
            }
        }

        /// <summary>
        /// Writes protobuf messages as the base64 of their bytes.
        /// </summary>
        private class MessageConverter<T> : JsonConverter<T> where T : IMessage<T>, new()
        {
            public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                T message = new T();
                message.MergeFrom(Convert.FromBase64String(reader.GetString()));
                return message;
            }

            public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
            {
                writer.WriteStringValue(Convert.ToBase64String(value.ToByteArray()));
            }
        }

        private class MessageConverterFactory : JsonConverterFactory
        {
            public override bool CanConvert(Type typeToConvert)
            {
                return typeof(IMessage).IsAssignableFrom(typeToConvert);
            }

            public override JsonConverter CreateConverter(Type typeToConvert, JsonSerializerOptions options)
            {
                return (JsonConverter)Activator.CreateInstance(typeof(MessageConverter<>).MakeGenericType(typeToConvert));
            }
        }

        private static readonly JsonSerializerOptions s_json = new JsonSerializerOptions { IncludeFields = true, Converters = { new MessageConverterFactory() } };
        private string m_saved;

        /// <summary>
        /// Writes the state file when the state differs from what was last written.
        /// </summary>
        public void Save()
        {
            lock (this)
            {
                if (StatePath == null)
                {
                    return;
                }
                string text = JsonSerializer.Serialize(new List<StandInAccount>(m_accounts.Values), s_json);
                if (text == m_saved)
                {
                    return;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(StatePath)));
                File.WriteAllText(StatePath, text);
                m_saved = text;
            }
        }

        public void Load()
        {
            lock (this)
            {
                if (StatePath == null || !File.Exists(StatePath))
                {
                    return;
                }
                m_saved = File.ReadAllText(StatePath);
                foreach (StandInAccount account in JsonSerializer.Deserialize<List<StandInAccount>>(m_saved, s_json))
                {
                    foreach (StandInRole role in account.Roles.Concat(account.DeletedRoles))
                    {
                        m_nextRoleId = Math.Max(m_nextRoleId, role.Surface.RoleId + 1);
                    }
                    m_accounts[Key(account.Type, account.Name)] = account;
                    m_nextAccountId = Math.Max(m_nextAccountId, account.Id + 1);
                }
            }
        }
    }
}
