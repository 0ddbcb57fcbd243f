/*
 * Parses a black-market draw result: the box type, then an int list of item ids, then an int list
 * of costume ids. Send requests a draw and carries only the box type.
 */
using System.Collections.Generic;
using UnityEngine;

public class MPtBlackMarketDraw : MPtBase
{
    public List<int> itemIdList;
    public List<int> costumeIdList;
    public BOX_TYPE boxType;

    public void Parse(ByteBuffer bb)
    {
        boxType = (BOX_TYPE)bb.ReadInt();
        itemIdList = bb.ReadList(() => { return bb.ReadInt(); });
        costumeIdList = bb.ReadList(() => { return bb.ReadInt(); });
    }

    public static void Send(FlatBufferBuilder builder, BOX_TYPE index)
    {
        builder.SimpleClear();
        builder.PutInt((int)index);
        builder.PutInt((int)ProtoID.MSG_BLACK_MARKET_DRAW);
        // The size is read before the length int is put, so the length counts the box type and
        // protocol id but not itself.
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
