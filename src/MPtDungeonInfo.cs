/// <summary>
/// Reads dungeon seed, level and type ints, then a ushort that sets isBoss only when it equals 1.
/// Send carries no payload: just the message id and a size of 4, the id's bytes.
/// </summary>
public class MPtDungeonInfo : MPtBase
{
    public int seed;
    public int level;
    public int dungeonType;
    public bool isBoss;

    public MPtDungeonInfo() { }

    public void Parse(ByteBuffer bb)
    {
        seed = bb.ReadInt();
        level = bb.ReadInt();
        dungeonType = bb.ReadInt();
        isBoss = bb.ReadUshort() == 1 ? true : false;
    }

    public static void Send(FlatBufferBuilder builder)
    {
        builder.SimpleClear();
        builder.PutInt((int)ProtoID.MSG_DUNGEON_INFO);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data,
            builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
