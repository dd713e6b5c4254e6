// Stand-in for the game's servers: starts them all (accounts kept in a state file) and runs until Ctrl+C or SIGTERM.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using ServerStandIn;

class Program
{
    static void Main(string[] args)
    {
        StandInOptions options = StandInOptions.Parse(args);
        if (options.StatePath == null)
        {
            options.StatePath = Path.Combine(Path.GetTempPath(), "ocean-server", "world.json");
        }
        StandInServer server = new StandInServer(options);
        server.Start();
        Console.WriteLine("http 127.0.0.1:" + server.Http.Port + " route " + server.Route.Port + " common " + server.Common.Port + " game " + server.Game.Port);
        ManualResetEvent quit = new ManualResetEvent(false);
        Console.CancelKeyPress += (sender, e) => { e.Cancel = true; quit.Set(); };
        using PosixSignalRegistration term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, context => { context.Cancel = true; quit.Set(); });
        quit.WaitOne();
        server.Stop();
    }
}
