/// <summary>
/// Energy-recover messages. The finish message parses an item key; the new message parses a whole
/// MPsEnergyRecoverItem through ReadClass. Both Send methods put a ulong item key on the caller's
/// builder before the protocol id and a length read before it is put.
/// </summary>
public class MPtEnergyRecoverFinish : MPtBase
{
    public ulong itemKey;
    public void Parse(ByteBuffer bb)
    {
        itemKey = bb.ReadUlong();
    }

    public static void Send(FlatBufferBuilder builder, ulong itemKey)
    {
        builder.SimpleClear();

        builder.PutUlong(itemKey);
        builder.PutInt(ProtoID.MSG_ENERGY_RECOVER_FINISH);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();

        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
/// <summary>
/// Its Send matches the finish message except for the protocol id, but its reply holds a full item
/// record rather than a key.
/// </summary>
public class MPtEnergyRecoverNew : MPtBase
{
    public MPsEnergyRecoverItem item;
    public void Parse(ByteBuffer bb)
    {
        item = bb.ReadClass<MPsEnergyRecoverItem>();
    }

    public static void Send(FlatBufferBuilder builder, ulong itemKey)
    {
        builder.SimpleClear();

        builder.PutUlong(itemKey);
        builder.PutInt(ProtoID.MSG_ENERGY_RECOVER_NEW);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();

        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
