/// <summary>
/// Sends a create-record request: roleId and recordId are put last-first, then MessageId 32, then
/// the size taken before it is put, 12 bytes for those three ints.
/// </summary>
public class MPtCreateRecord : MPtBase
{
    public const int MessageId = 32;

    public MPtCreateRecord()
    {

    }

    public void Parse(ByteBuffer bb)
    {
    }

    public static void Send(FlatBufferBuilder builder, int recordId, int roleId)
    {
        builder.SimpleClear();
        builder.PutInt(roleId);
        builder.PutInt(recordId);
        builder.PutInt(MessageId);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data,
            builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
