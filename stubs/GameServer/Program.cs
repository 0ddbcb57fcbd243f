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
        public static void Main(string[] args)
        {
            string setting = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            int port = string.IsNullOrEmpty(setting) ? 6001 : int.Parse(setting);
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("game server stand-in listening on 127.0.0.1:" + port);
            World world = new World();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                Thread thread = new Thread(new Session(client, world).Run);
                thread.IsBackground = true;
                thread.Start();
            }
        }
    }
}
