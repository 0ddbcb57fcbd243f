/*
 * Tests the client's TCP framing in both directions against a loopback TcpListener, with no game
 * server running. Outgoing frames are read back as an int length, an int id and the body, where
 * the length counts the id plus the body. Incoming frames are written by hand as an int length, a
 * ushort id and the body, then pumped through EngineLoop.Step until the registered handlers see
 * them. The last test calls MProtocolManager.HandleProtocol directly to show how ids with a static
 * parse reach their manager. Each test resets EngineLoop first and disposes MTcpManager and the
 * sockets in finally, so no connection carries into the next test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using FlatBuffers;
using MConfig;
using UnityEngine;
using Xunit;

public class NetworkTests
{
    // The server side reads a string as a ushort byte count and UTF-8 bytes.
    static string ReadString(BinaryReader r)
    {
        // The ushort byte count must be read before the bytes; ReadBytes then takes exactly that
        // many.
        return Encoding.UTF8.GetString(r.ReadBytes(r.ReadUInt16()));
    }

    [Fact]
    public void SentFramesCarryLengthIdAndFieldsInTheServersReadingOrder()
    {
        EngineLoop.Reset();
        // Port 0 lets the OS choose a free port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        TcpClient server = null;
        try
        {
            server = TestSetup.ConnectToListener(listener);
            var r = new BinaryReader(server.GetStream());

            // Built by hand as LoginWindow does; the server reads account, then password. "密码" is
            // 2 chars but 6 UTF-8 bytes.
            MPtLogin.Send(new FlatBufferBuilder(1024), "hero", "密码");
            // 4 for the id, 2+4 for the "hero" string and 2+6 for the password: 18 in all.
            Assert.Equal(4 + (2 + 4) + (2 + 6), r.ReadInt32());
            Assert.Equal((int)ProtoID.MSG_LOGIN, r.ReadInt32());
            Assert.Equal("hero", ReadString(r));
            Assert.Equal("密码", ReadString(r));

            // A body-only builder framed by MTcpManager.Send(ushort, builder), as MainWindow's pick does.
            MPtPick.Send(MProtocolManager.SendByteBuffer, 7);
            // 4 for the id plus the 4-byte int 7: 8.
            Assert.Equal(4 + 4, r.ReadInt32());
            Assert.Equal((int)ProtoID.MSG_PICK, r.ReadInt32());
            Assert.Equal(7, r.ReadInt32());
        }
        finally
        {
            MTcpManager.instance.Dispose();
            server?.Close();
            listener.Stop();
        }
    }

    [Fact]
    public void ServerFramesReachRegisteredHandlersParsedByTheirClass()
    {
        EngineLoop.Reset();
        // Created before the connection, so it exists when the first frame is handed on to a
        // handler.
        new GameObject("UnityMainThreadDispatcher").AddComponent<UnityMainThreadDispatcher>();
        var received = new List<object>();
        ProtocalHander handler = proto => received.Add(proto);
        MProtocolManager.Register(ProtoID.MSG_LOGIN, handler);
        MProtocolManager.Register(ProtoID.MSG_DROP_GOLD, handler);
        var listener = new TcpListener(IPAddress.Loopback, 0);
        TcpClient server = null;
        try
        {
            server = TestSetup.ConnectToListener(listener);
            // Two frames (int length, ushort id, body) in one write: the receive loop splits them by length.
            var frames = new MemoryStream();
            var w = new BinaryWriter(frames);
            // Length 4: the 2-byte id and the 2-byte key -5.
            w.Write(2 + 2); w.Write(ProtoID.MSG_LOGIN); w.Write((short)-5);
            // Length 12: the 2-byte id, the 2-byte count and two 4-byte floats.
            w.Write(2 + 10); w.Write(ProtoID.MSG_DROP_GOLD); w.Write((ushort)3); w.Write(1.5f); w.Write(-2f);
            // Both frames go out in one write, so one read can hold both and the receive loop must
            // split them.
            server.GetStream().Write(frames.ToArray());

            // Polls for up to five seconds, stepping the engine so queued handler calls run; a
            // timeout shows up as a short count in the asserts after finally.
            DateTime deadline = DateTime.UtcNow.AddSeconds(5);
            while (received.Count < 2 && DateTime.UtcNow < deadline)
            {
                Thread.Sleep(5);
                EngineLoop.Step(0.02f);
            }
        }
        finally
        {
            // Removed even when the test fails, so these handlers get no frames from later tests.
            MProtocolManager.Remove(ProtoID.MSG_LOGIN, handler);
            MProtocolManager.Remove(ProtoID.MSG_DROP_GOLD, handler);
            MTcpManager.instance.Dispose();
            server?.Close();
            listener.Stop();
        }

        Assert.Equal(2, received.Count);
        // Each body is parsed by the class of its id: -5 becomes MPtLogin.key, and 3, 1.5, -2
        // become MPtDropGold's count, x and y.
        Assert.Equal(-5, Assert.IsType<MPtLogin>(received[0]).key);
        MPtDropGold drop = Assert.IsType<MPtDropGold>(received[1]);
        Assert.Equal(new object[] { (ushort)3, 1.5f, -2f }, new object[] { drop.count, drop.x, drop.y });
    }

    [Fact]
    public void StaticParseIdsReachTheirManagerOnlyWhileAHandlerIsRegistered()
    {
        EngineLoop.Reset();
        TestSetup.LoadConfig();
        new GameObject("Managers").AddComponent<MMonsterManager>();
        // One step lets the manager start before the monster is added under key 4.
        EngineLoop.Step(0.02f);
        MMonster monster = new GameObject("monster").AddComponent<MMonster>();
        monster.id = 1;
        monster.hp = 50;
        MMonsterManager.instance.GetDicMonster().Add(4, monster);

        // One monster: int count, then int key, short x, short y (1/16 units), int hp.
        Func<int, ByteBuffer> syncHp = hp =>
        {
            var body = new MemoryStream();
            var w = new BinaryWriter(body);
            // The shorts 32 and -16 are sixteenths, so the position is (2, -1), as asserted below.
            w.Write(1); w.Write(4); w.Write((short)32); w.Write((short)-16); w.Write(hp);
            return new ByteBuffer(body.ToArray());
        };
        int handlerCalls = 0;
        ProtocalHander handler = proto => handlerCalls++;

        // With no handler registered the frame has no effect: hp stays 50.
        MProtocolManager.HandleProtocol(ProtoID.MSG_SYNC_MONSTER_POSITION, syncHp(40));
        Assert.Equal(50, monster.hp);

        MProtocolManager.Register(ProtoID.MSG_SYNC_MONSTER_POSITION, handler);
        try
        {
            // With a handler registered the static parse runs: hp becomes 30 and the position
            // lands in MPtMonsterSyncPosition.arrayAttr.
            MProtocolManager.HandleProtocol(ProtoID.MSG_SYNC_MONSTER_POSITION, syncHp(30));
        }
        finally
        {
            MProtocolManager.Remove(ProtoID.MSG_SYNC_MONSTER_POSITION, handler);
        }
        Assert.Equal(30, monster.hp);
        Assert.Equal(new Vector3(2f, -1f, 0f), MPtMonsterSyncPosition.arrayAttr[0].position);
        // The static-parse ids go to their manager, never to the handler itself.
        Assert.Equal(0, handlerCalls);

        // After Remove the same frame again changes nothing.
        MProtocolManager.HandleProtocol(ProtoID.MSG_SYNC_MONSTER_POSITION, syncHp(20));
        Assert.Equal(30, monster.hp);
    }
}
