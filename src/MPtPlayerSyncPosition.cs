/*
 * Sends a position and decodes player position updates: Send's position is followed by the sync id
 * and a 12-byte size, and StaticParse fills a static pool of up to 20 entries in place.
 */
using UnityEngine;

public struct MPsPlayerAttr : MPsDecode
{
    public ushort key;
    public Vector3 position;
    public ushort hp;
    public void Parse(ByteBuffer bb)
    {
        key = bb.ReadUshort();
        short x = bb.ReadShort();
        short y = bb.ReadShort();
        // Sixteenths again: a short of 80 gives 5.0, and z defaults to 0.
        position = new Vector3(x / 16f, y / 16f);
        hp = bb.ReadUshort();
    }
}

public class MPtPlayerSyncPosition : MPtBase
{
    const int maxCount = 20;

    public static MPsPlayerAttr[] arrayAttr;
    public static int count = 0;

    public MPtPlayerSyncPosition()
    {
        // Allocation happens here, so an instance must exist before StaticParse runs.
        arrayAttr = new MPsPlayerAttr[maxCount];
        for (int i = 0; i < maxCount; ++i)
            arrayAttr[i] = new MPsPlayerAttr();
    }

    public void Parse(ByteBuffer bb)
    {

    }

    public static void StaticParse(ByteBuffer bb)
    {
        // Past 20 entries, the rest stay unread.
        count = Mathf.Min(maxCount, bb.ReadInt());
        for (int i = 0; i < count; ++i)
            arrayAttr[i].Parse(bb);
    }

    public static void Send(FlatBufferBuilder builder, Vector3 p)
    {
        builder.SimpleClear();
        // Position goes as floats, y before x, ahead of the message id and size.
        builder.PutFloat(p.y);
        builder.PutFloat(p.x);
        builder.PutInt((int)ProtoID.MSG_SYNC_POSITION);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data,
            builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
