/*
 * Requests the single-player race ranking for one role with message 341. Parse decodes the rows
 * into a list of MPtRankCell with ByteBuffer.ReadList.
 */
using System.Collections.Generic;
using UnityEngine;

public class MPtRankGet : MPtBase
{
    public List<MPtRankCell> ranks;

    public MPtRankGet()
    {

    }

    public void Parse(ByteBuffer bb)
    {
        ranks = bb.ReadList<MPtRankCell>();
    }

    public static void Send(int role)
    {
        FlatBufferBuilder builder = MProtocolManager.SendByteBuffer;
        builder.SimpleClear();
        builder.PutInt(role);
        builder.PutInt(341);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
