/// <summary>
/// Reads dungeonId and dungeonKey ints. Send puts level, then the dungeon-level id, then the size
/// counted before it, 8 bytes for the two ints, and finishes the buffer before sending.
/// </summary>
public class MPtDungeonLevel : MPtBase
{
    public int dungeonId;

    public int dungeonKey; // 客户端用不上此变量

    public MPtDungeonLevel() { }

    public void Parse(ByteBuffer bb)
    {
        dungeonId = bb.ReadInt();
        dungeonKey = bb.ReadInt();
    }

    public static void Send(FlatBufferBuilder builder, int level)
    {
        builder.SimpleClear();
        builder.PutInt(level);
        builder.PutInt((int)ProtoID.MSG_DUNGEON_LEVEL);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data,
            builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
