// Stands in for the game server: a console program listening on 127.0.0.1 (port 6001, or the first
// argument, or the GAME_SERVER_PORT environment variable) that answers the client's messages from
// a small in-memory state. It shares no code with src/.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        private static TcpListener listener;

        /// <summary>
        /// The state of the last Start.
        /// </summary>
        public static World World { get; private set; }

        public static void Main(string[] args)
        {
            string setting = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            int port = string.IsNullOrEmpty(setting) ? 6001 : int.Parse(setting);
            Start(port);
            Console.WriteLine("game server stand-in listening on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Listens on 127.0.0.1:port with a new, empty state; each connection is served on its own thread.
        /// </summary>
        public static void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            World world = World = new World();
            world.StartTimer();
            Thread accept = new Thread(() => Accept(listener, world));
            accept.IsBackground = true;
            accept.Start();
        }

        /// <summary>
        /// Stops listening and the monsters' timer; the open connections end when their clients close them.
        /// </summary>
        public static void Stop()
        {
            listener.Stop();
            World.StopTimer();
        }

        private static void Accept(TcpListener from, World world)
        {
            try
            {
                while (true)
                {
                    TcpClient client = from.AcceptTcpClient();
                    client.NoDelay = true;
                    Thread thread = new Thread(new Session(client, world).Run);
                    thread.IsBackground = true;
                    thread.Start();
                }
            }
            catch (SocketException)
            {
                // Stop ended the listening.
            }
            catch (ObjectDisposedException)
            {
            }
        }
    }
}
