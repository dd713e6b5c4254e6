// Stand-in for all of the game's servers in one process: HTTP (version, notice, statistics, timestamp, resources), route, common and game servers, on 127.0.0.1.
using System;
using System.IO;

namespace ServerStandIn
{
    public class StandInOptions
    {
        public const int DefaultHttpPort = 9990;
        public const int DefaultRoutePort = 9084;
        public const int DefaultCommonPort = 9085;
        public const int DefaultGamePort = 9086;

        public int HttpPort = DefaultHttpPort;
        public int RoutePort = DefaultRoutePort;
        public int CommonPort = DefaultCommonPort;
        public int GamePort = DefaultGamePort;
        public string WwwRoot = Path.Combine("stubs", "Server", "www");
        public string Notice = string.Empty;
        public int DownSeconds;
        public string StatePath;

        /// <summary>
        /// --http-port N --route-port N --common-port N --game-port N --www DIR (0: any free port;
        /// the www folder defaults to stubs/Server/www under the working directory), --notice TEXT,
        /// --down SECONDS (maintenance from the start), --state FILE (accounts and roles kept there).
        /// </summary>
        public static StandInOptions Parse(string[] args)
        {
            StandInOptions options = new StandInOptions();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--http-port": options.HttpPort = int.Parse(args[i + 1]); break;
                    case "--route-port": options.RoutePort = int.Parse(args[i + 1]); break;
                    case "--common-port": options.CommonPort = int.Parse(args[i + 1]); break;
                    case "--game-port": options.GamePort = int.Parse(args[i + 1]); break;
                    case "--www": options.WwwRoot = args[i + 1]; break;
                    case "--notice": options.Notice = args[i + 1]; break;
                    case "--down": options.DownSeconds = int.Parse(args[i + 1]); break;
                    case "--state": options.StatePath = args[i + 1]; break;
                    default: throw new ArgumentException("unknown option " + args[i]);
                }
            }
            return options;
        }
    }

    public class StandInServer
    {
        public readonly World World = new World();
        public readonly HttpStandIn Http;
        public readonly RouteServer Route;
        public readonly CommonServer Common;
        public readonly GameServer Game;
        private readonly StandInOptions m_options;

        public StandInServer(StandInOptions options)
        {
            m_options = options;
            Game = new GameServer(World);
            Common = new CommonServer(World, () => Game.Port, () => Http.Port);
            Common.Game = Game;
            Route = new RouteServer(World, () => Common.Port);
            Http = new HttpStandIn(World, options.WwwRoot, () => Route.Port);
        }

        public void Start()
        {
            World.StatePath = m_options.StatePath;
            World.Load();
            World.Notice = m_options.Notice;
            World.SetServerDown(m_options.DownSeconds);
            Game.Start(m_options.GamePort);
            Common.Start(m_options.CommonPort);
            Route.Start(m_options.RoutePort);
            Http.Start(m_options.HttpPort);
        }

        public void Stop()
        {
            Http.Stop();
            Route.Stop();
            Common.Stop();
            Game.Stop();
            World.Save();
        }

        /// <summary>
        /// The version server's URL, e.g. for SERVER.txt or a test's AppConst.
        /// </summary>
        public string VersionUrl
        {
            get { return "http://127.0.0.1:" + Http.Port + "/ClientVersion/get"; }
        }
    }
}
