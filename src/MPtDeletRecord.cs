/// <summary>
/// Sends a delete-record request with recordId and MessageId 33, then a size read before the size
/// int is added, 8 bytes here; the constructor runs Parse, which reads nothing.
/// </summary>
public class MPtDeletRecord : MPtBase
{
    public const int MessageId = 33;

    public MPtDeletRecord(ByteBuffer bb)
    {
        Parse(bb);
    }

    public void Parse(ByteBuffer bb)
    {
    }

    public static void Send(FlatBufferBuilder builder, int recordId)
    {
        builder.SimpleClear();
        builder.PutInt(recordId);
        builder.PutInt(MessageId);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data,
            builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
