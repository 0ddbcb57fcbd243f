using System;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// The one TCP connection to the game server. Sends are written straight to the socket; a
/// background thread splits what arrives into messages and hands each one to MProtocolManager on
/// the main thread.
/// </summary>
public class MTcpManager
{
    public static MTcpManager instance = new MTcpManager();

    private TcpClient client;
    private NetworkStream stream;

    public void Init()
    {
        client = new TcpClient();
        client.NoDelay = true;
    }

    /// <summary>
    /// Closing the socket also ends the receive thread of that connection.
    /// </summary>
    public void Dispose()
    {
        // client is cleared before the close, so the receive thread woken by it sees that it is
        // no longer current.
        TcpClient closing = client;
        client = null;
        stream = null;
        if (closing != null)
        {
            closing.Close();
        }
    }

    /// <summary>
    /// Every connect starts from a new socket. onResult is called on a socket thread, not on the
    /// main thread.
    /// </summary>
    public void Connect(string ip, int port, Action<bool> onResult)
    {
        Dispose();
        Init();
        TcpClient connecting = client;
        connecting.BeginConnect(ip, port, (ar) =>
        {
            bool success = false;
            try
            {
                connecting.EndConnect(ar);
                stream = connecting.GetStream();
                Thread receiveThread = new Thread(Receive);
                receiveThread.IsBackground = true;
                receiveThread.Start(connecting);
                success = true;
            }
            catch (Exception e)
            {
                Debug.LogError("connect " + ip + ":" + port + " failed: " + e.Message);
            }
            onResult(success);
        }, null);
    }

    /// <summary>
    /// Sends a frame the caller has built completely (length, id, body).
    /// </summary>
    public void Send(byte[] data, int offset, int length)
    {
        try
        {
            stream.Write(data, offset, length);
        }
        catch (Exception e)
        {
            Debug.LogError("send failed: " + e.Message);
        }
    }

    /// <summary>
    /// The builder holds only the body; the id and size are put in front of it the same way the
    /// MPt senders do it themselves.
    /// </summary>
    public void Send(ushort id, FlatBufferBuilder builder)
    {
        builder.PutInt(id);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }

    /// <summary>
    /// Runs on its own thread for one connection. Each incoming frame is an int length, a ushort
    /// id (MProtocolManager.MessageIDSize bytes together) and the body; the length counts the id
    /// and the body but not itself.
    /// </summary>
    private void Receive(object state)
    {
        TcpClient owner = (TcpClient)state;
        try
        {
            NetworkStream input = owner.GetStream();
            byte[] header = new byte[MProtocolManager.MessageIDSize];
            while (true)
            {
                input.ReadExactly(header, 0, header.Length);
                ByteBuffer head = new ByteBuffer(header);
                int length = head.ReadInt();
                ushort id = head.ReadUshort();
                byte[] body = new byte[length - sizeof(ushort)];
                input.ReadExactly(body, 0, body.Length);
                ByteBuffer bb = new ByteBuffer(body);
                UnityMainThreadDispatcher.Enqueue(() => MProtocolManager.HandleProtocol(id, bb));
            }
        }
        catch (Exception e)
        {
            // After Dispose or a new Connect this connection is no longer the current one, and
            // its end is expected.
            if (owner == client)
            {
                Debug.LogError("connection lost: " + e.Message);
            }
        }
    }
}
