using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using MConfig;
using UnityEngine;
using Xunit;

/// <summary>
/// The start as a user runs it: the server stand-in on 127.0.0.1:6001, the start scene built by
/// host/, and the lines host/ reads typed in. Each job's tests derive from this.
/// </summary>
public abstract class HostTests : IDisposable
{
    protected const float Frame = Host.Program.FrameTime;

    protected HostTests()
    {
        EngineLoop.Reset();
        // Another run's server may hold the port for a moment.
        var clock = Stopwatch.StartNew();
        while (true)
        {
            try
            {
                GameServer.Program.Start(6001);
                break;
            }
            catch (SocketException) when (clock.ElapsedMilliseconds < 5000)
            {
                Thread.Sleep(100);
            }
        }
        Launch();
    }

    // host/'s start as in a new process: the config tables an earlier start in this process
    // registered (a static registry that throws on a second registration), the event and message
    // callbacks of its objects and data (which are gone), the assets ResourceManager keeps
    // (destroyed with them) and the drop notices DropItemsManager queues (its timer went with it)
    // are forgotten first.
    static void Launch()
    {
        var tables = (IDictionary)typeof(ConfigBase).GetField("_dic", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        tables.Clear();
        foreach (Type registry in new[] { typeof(EventManager), typeof(MProtocolManager) })
        {
            ((IDictionary)registry.GetField("dicEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        }
        foreach (string cache in new[] { "dicResource", "dicBundle", "dicBundleObject" })
        {
            ((IDictionary)typeof(ResourceManager).GetField(cache, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        }
        ((Queue<MessageWindowInfo>)typeof(DropItemsManager).GetField("s_DropItems", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        DropItemsManager.isCountDown = true;
        Host.Program.Start();
    }

    public void Dispose()
    {
        MTcpManager.instance.Dispose();
        GameServer.Program.Stop();
        Host.Scenes.Quit();
        EngineLoop.Reset();
    }

    // The start again, against the same server (a new run of host/).
    protected static void Restart()
    {
        MTcpManager.instance.Dispose();
        EngineLoop.Reset();
        Launch();
    }

    // Each line as host/ runs it: the command, then its frames.
    protected static void Type(params string[] lines)
    {
        foreach (string line in lines)
        {
            int frames = Host.Commands.Run(line, Frame);
            for (int i = 0; i <= frames; i++)
            {
                Host.Commands.BeforeFrame();
                EngineLoop.Step(Frame);
            }
        }
    }

    // Runs frames until the window is open and has had its first frame (Start), for at most 5 seconds.
    protected static T Open<T>() where T : UIWindowBase
    {
        var clock = Stopwatch.StartNew();
        while (clock.ElapsedMilliseconds < 5000)
        {
            T window = UIMixedManager.GetUI<T>();
            if (window != null && window.gameObject.activeSelf)
            {
                EngineLoop.Step(Frame);
                return window;
            }
            EngineLoop.Step(Frame);
            Thread.Sleep(2);
        }
        throw new TimeoutException(typeof(T).Name + " did not open");
    }

    protected static void LogIn(string name, string password)
    {
        Type("choose serverDrop 2", "type inputName " + name, "type inputPassword " + password, "tap loginButton");
    }

    protected static void CreateRecord(string role)
    {
        LogIn("ann", "pw");
        Open<RecordRoleWindow>();
        Type("tap " + role, "tap okButton");
        Open<MainWindow>();
    }

    // The server stand-in's state, for what a test sets up on it.
    protected static GameServer.World World
    {
        get { return GameServer.Program.World; }
    }

    protected static void MakeFriends(int a, int b)
    {
        lock (World.sync)
        {
            World.FindAccount(a).friends.Add(b);
            World.FindAccount(b).friends.Add(a);
        }
    }

    // Runs frames until done() holds, for at most 5 seconds (or the seconds given).
    protected static void WaitUntil(Func<bool> done, int seconds = 5)
    {
        var clock = Stopwatch.StartNew();
        while (!done() && clock.ElapsedMilliseconds < seconds * 1000)
        {
            EngineLoop.Step(Frame);
            Thread.Sleep(2);
        }
        Assert.True(done());
    }

    // A new hero (a warrior unless told) walks from the town's start into the portal and opens the
    // single dungeons.
    protected static DungeonSelectionWindow SingleDungeons(string role = "roleObjects[0]")
    {
        CreateRecord(role);
        Type("drag moveJoystick 0 50 1", "tap btnSingle");
        return Open<DungeonSelectionWindow>();
    }

    // Level 1 (dungeon 3) from the selection, up to the server's monsters.
    protected static Dictionary<int, MMonster> EnterDungeon(string role = "roleObjects[0]")
    {
        SingleDungeons(role);
        Type("tap btnEntry");
        Dictionary<int, MMonster> monsters = null;
        WaitUntil(() => (monsters = MMonsterManager.instance.GetDicMonster()).Count > 0);
        return monsters;
    }

    protected static Player Hero
    {
        get { return MPlayerManager.instance.localPlayer; }
    }

    // The hero walks with the joystick toward the place until it is that near.
    protected static void WalkTo(Vector3 place, float near)
    {
        for (int step = 0; step < 80 && Vector3.Distance(Hero.transform.position, place) > near; step++)
        {
            Vector3 d = place - Hero.transform.position;
            Type(string.Format(CultureInfo.InvariantCulture, "drag moveJoystick {0} {1} 0.2", d.x, d.y));
        }
    }

    // Hits as the hero's bullets report them (4): ten kill a monster of hp 30 (damage 5 to 10).
    protected static void Kill(IEnumerable<int> keys)
    {
        foreach (int key in keys.ToList())
        {
            for (int i = 0; i < 10; i++)
            {
                MPtHurtMonster.Send(MProtocolManager.SendByteBuffer, key);
            }
        }
    }

    // A client message's body of ints.
    protected static GameServer.Writer Ints(params int[] values)
    {
        var w = new GameServer.Writer();
        foreach (int v in values)
        {
            w.Int(v);
        }
        return w;
    }

    // A full room's count-down: ann is ready (host/), then the other player, who enters the run the
    // server makes for them and asks for its players; the run's key.
    protected static int BothReady(OtherPlayer other)
    {
        int matchKey = other.Read(175).ReadInt32();
        Open<JumpToMultipleWindow>();
        Type("tap btnAgree");
        other.Send(173, Ints(matchKey));
        BinaryReader level = other.Read(160);
        level.ReadInt32();
        int runKey = level.ReadInt32();
        other.Send(20, Ints(runKey));
        other.Send(27, new GameServer.Writer());
        return runKey;
    }

    // A second player: a raw client of the server that logs in, plays a record of the role (1 warrior
    // unless told) in the town with the barrage on, sends client frames and reads the server's.
    protected sealed class OtherPlayer : IDisposable
    {
        readonly TcpClient client = new TcpClient("127.0.0.1", 6001);

        public OtherPlayer(string name, int role = 1)
        {
            client.ReceiveTimeout = 5000;
            Send(29, new GameServer.Writer().String(name).String("pw"));
            Send(32, new GameServer.Writer().Int(1).Int(role));
            Send(330, new GameServer.Writer());
            Send(20, new GameServer.Writer().Int(1));
            Read(20);
        }

        public void Send(int id, GameServer.Writer body)
        {
            byte[] frame = body.Frame(0);
            var w = new BinaryWriter(client.GetStream());
            w.Write(frame.Length - 2);
            w.Write(id);
            w.Write(frame, 6, frame.Length - 6);
        }

        // The body of the next message of that id; the ones before it are skipped.
        public BinaryReader Read(ushort id)
        {
            var r = new BinaryReader(client.GetStream());
            while (true)
            {
                int length = r.ReadInt32();
                ushort got = r.ReadUInt16();
                byte[] body = r.ReadBytes(length - 2);
                if (got == id)
                {
                    return new BinaryReader(new MemoryStream(body));
                }
            }
        }

        public void Dispose()
        {
            client.Close();
        }
    }
}
