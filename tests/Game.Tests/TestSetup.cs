using System.Net;
using System.Net.Sockets;
using System.Threading;
using MConfig;
using Xunit;

/// <summary>
/// Setup shared by the tests.
/// </summary>
static class TestSetup
{
    // The tables register once per process, as MGameManager.Start does.
    public static void LoadConfig()
    {
        if (Config.constant == null)
        {
            Config.InitConfig();
            ConfigBase.ParseConfig();
        }
    }

    // Connects MTcpManager.instance to a listener on 127.0.0.1 and returns the server's end.
    public static TcpClient ConnectToListener(TcpListener listener)
    {
        listener.Start();
        bool connected = false;
        var done = new ManualResetEventSlim();
        MTcpManager.instance.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, ok => { connected = ok; done.Set(); });
        TcpClient server = listener.AcceptTcpClient();
        server.ReceiveTimeout = 5000;
        Assert.True(done.Wait(5000) && connected);
        return server;
    }
}
