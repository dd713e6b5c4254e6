// Stand-in for the game's servers: starts them all and runs until Ctrl+C or SIGTERM.
using System;
using System.Threading;
using ServerStandIn;

class Program
{
    static void Main(string[] args)
    {
        StandInServer server = new StandInServer(StandInOptions.Parse(args));
        server.Start();
        Console.WriteLine("http 127.0.0.1:" + server.Http.Port + " route " + server.Route.Port + " common " + server.Common.Port + " game " + server.Game.Port);
        ManualResetEvent quit = new ManualResetEvent(false);
        Console.CancelKeyPress += (sender, e) => { e.Cancel = true; quit.Set(); };
        quit.WaitOne();
        server.Stop();
    }
}
