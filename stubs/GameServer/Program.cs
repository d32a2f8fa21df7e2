// Part of the plain stand-in for the game's servers, not the real server: runs it until "quit" or Ctrl+C; reads admin commands from standard input.
using System;
using System.Threading;

namespace GameServer
{
    static class Program
    {
        // usage: GameServer [httpPort (9010)] [socketPort (9020)]; listens on 127.0.0.1 only
        static void Main(string[] args)
        {
            int httpPort = args.Length > 0 ? int.Parse(args[0]) : 9010;
            int socketPort = args.Length > 1 ? int.Parse(args[1]) : 9020;
            var server = new Server();
            server.Start(httpPort, socketPort);
            Console.WriteLine($"Stand-in game server: HTTP http://127.0.0.1:{httpPort}/, socket 127.0.0.1:{socketPort}. \"quit\" or Ctrl+C stops it; \"help\" lists the admin commands.");

            var done = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            // admin console: one command a line (SocketServer.Command); with no console input (stdin closed) only Ctrl+C or a kill stops it
            new Thread(() =>
            {
                for (string line; (line = Console.ReadLine()) != null;)
                {
                    if (line.Trim() == "quit") { done.Set(); return; }
                    if (line.Trim() != "") Console.WriteLine(server.socket.Command(line));
                }
            }) { IsBackground = true }.Start();
            done.Wait();
            server.Stop();
        }
    }
}
