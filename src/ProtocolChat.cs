/*
 * Chat messages: two empty marker classes, a receive message that reads an int count of ushort ids
 * and stores them as ints, and a sender that puts one int id.
 */
using System.Collections.Generic;

public class MPtChatDisable
{
}
public class MPtChatEnable
{
}

public class MPtChatReceive : MPtBase
{
    public List<int> ids;
    public void Parse(ByteBuffer bb)
    {
        // Each Parse makes a new list, so earlier results are never appended to; a count of 0 or
        // less gives an empty list.
        ids = new List<int>();
        int count = bb.ReadInt();
        for (int i = 0; i < count; i++)
        {
            int id = bb.ReadUshort();
            ids.Add(id);
        }
    }
}
public class MPtChatSend
{
    public static void Send(int id)
    {
        var builderSend = MProtocolManager.SendByteBuffer;
        builderSend.SimpleClear();

        builderSend.PutInt(id);
        builderSend.PutInt((int)ProtoID.MSG_CHAT_SEND);
        builderSend.PutInt(builderSend.GetBufferSize());
        builderSend.SimpleFinish();

        MTcpManager.instance.Send(builderSend.DataBuffer.Data, builderSend.DataBuffer.Position, builderSend.GetBufferSize());
    }
}
