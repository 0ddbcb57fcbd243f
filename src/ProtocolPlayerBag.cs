/*
 * Bag messages: a sender that puts one ulong item key, a delete reply parsed as an int list, and
 * init and update replies each parsed as an array of MPsBagItemInfo.
 */
using System.Collections.Generic;
using UnityEngine;

public class MPtBagAddItem
{
    public static void Send(FlatBufferBuilder builder, ulong itemKey)
    {
        builder.SimpleClear();

        builder.PutUlong(itemKey);
        // The length is read before it is put, so it counts the key and protocol id but not
        // itself.
        builder.PutInt(ProtoID.MSG_BAG_ADD_ITEM);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();

        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
public class MPtBagDelete : MPtBase
{
    public List<int> list;

    public void Parse(ByteBuffer bb)
    {
        list = bb.ReadList<int>(bb.ReadInt);
    }
}
class MPtBagInit : MPtBase
{
    public MPsBagItemInfo[] arrayItem;
    public void Parse(ByteBuffer bb)
    {
        arrayItem = bb.ReadArray<MPsBagItemInfo>();
    }
}
class MPtBagUpdate : MPtBase
{
    public MPsBagItemInfo[] arrayItem;
    public void Parse(ByteBuffer bb)
    {
        // Uses the same layout as the init reply; the whole array is parsed again rather than
        // merged here.
        arrayItem = bb.ReadArray<MPsBagItemInfo>();
    }
}
