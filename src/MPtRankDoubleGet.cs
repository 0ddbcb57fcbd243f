/*
 * Requests the two-player race ranking with message 345, which carries no fields. Parse decodes a
 * list of MPtRankDoubleCell rows with ByteBuffer.ReadList.
 */
using System.Collections.Generic;
using UnityEngine;

public class MPtRankDoubleGet : MPtBase
{
    public List<MPtRankDoubleCell> ranks;

    public MPtRankDoubleGet()
    {

    }

    public void Parse(ByteBuffer bb)
    {
        ranks = bb.ReadList<MPtRankDoubleCell>();
    }

    /// <summary>
    /// 发送
    /// </summary>
    public static void Send()
    {
        // The builder is shared through MProtocolManager, so SimpleClear must come first to drop
        // bytes left by an earlier message.
        FlatBufferBuilder builder = MProtocolManager.SendByteBuffer;
        builder.SimpleClear();
        builder.PutInt(345);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
