// Game server stand-in: the program that serves it until Ctrl+C (default port 18080).
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public const int DefaultPort = 18080;

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : DefaultPort;
            var host = new GameServerHost();
            Console.WriteLine("[GameServer] listening on " + host.Start(port));

            var stopped = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stopped.Set();
            };
            stopped.Wait();
            host.Stop();
        }
    }
}
