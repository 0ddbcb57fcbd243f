/*
 * Send writes a dungeonKey with the change-dungeon id and a size; Parse reads two ints, type and
 * level as ushorts, two floats and a seed int.
 */
using UnityEngine;

public class MPtPlayerChangeDungeon : MPtBase
{
    public int dungeonKey;
    public int dungeonId;
    public ushort dungeonType; // 0-主城; 1-普通副本; 2-boss副本
    public ushort level;

    // 传送门的位置坐标
    public float x, y;
    public int seed;

    public MPtPlayerChangeDungeon()
    {
    }

    public void Parse(ByteBuffer bb)
    {
        dungeonKey = bb.ReadInt();
        dungeonId = bb.ReadInt();
        dungeonType = bb.ReadUshort();
        level = bb.ReadUshort();
        x = bb.ReadFloat();
        y = bb.ReadFloat();
        seed = bb.ReadInt();
    }

    public static void Send(FlatBufferBuilder builder, int dungeonKey)
    {
        builder.SimpleClear();
        builder.PutInt(dungeonKey);
        builder.PutInt((int)ProtoID.MSG_CHANGE_DUNGEON);
        // The size is taken before it is put, so it counts only the key and id, 8 bytes.
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data,
            builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
