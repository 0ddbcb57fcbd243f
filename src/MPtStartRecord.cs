/// <summary>
/// 开始录制
/// </summary>
public class MPtStartRecord : MPtBase
{
    /// <summary>
    /// Send writes this as the message id, after recordId.
    /// </summary>
    public const int MessageId = 34;

    /// <summary>
    /// Parse reads no fields, so constructing from a buffer leaves the buffer untouched.
    /// </summary>
    public MPtStartRecord(ByteBuffer bb)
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
        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
