/*
 * Keeps up to 30 monster infos in static fields shared by every instance; Send writes only the
 * message id and size, and StaticParse fills the pool in place.
 */
using UnityEngine;

public struct MPsMonsterInfo : MPtBase
{
    public int key;
    public int monsterId;
    public int hp;
    public int maxHp;
    public float x;
    public float y;

    public void Parse(ByteBuffer bb)
    {
        key = bb.ReadInt();
        monsterId = bb.ReadInt();
        hp = bb.ReadInt();
        maxHp = bb.ReadInt();
        // Positions arrive as shorts in sixteenths: 40 becomes 2.5.
        x = bb.ReadShort() / 16f;
        y = bb.ReadShort() / 16f;
    }
}

public class MPtMonsterInfos : MPtBase
{
    const int maxCount = 30;

    public static MPsMonsterInfo[] arrayAttr;
    public static int count = 0;

    public MPtMonsterInfos()
    {
        // Each construction replaces the shared array, so it must run before StaticParse.
        arrayAttr = new MPsMonsterInfo[maxCount];
        for (int i = 0; i < maxCount; ++i)
            arrayAttr[i] = new MPsMonsterInfo();
    }

    public void Parse(ByteBuffer bb)
    {

    }

    public static void StaticParse(ByteBuffer bb)
    {
        // Counts above 30 are cut to 30 and the extra entries are left unread in the buffer.
        count = Mathf.Min(maxCount, bb.ReadInt());
        for (int i = 0; i < count; ++i)
            arrayAttr[i].Parse(bb);
    }

    public static void Send(FlatBufferBuilder builder)
    {
        builder.SimpleClear();
        builder.PutInt((int)ProtoID.MSG_MONSTER_INFO);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data,
            builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
