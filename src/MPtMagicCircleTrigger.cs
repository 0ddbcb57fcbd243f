/// <summary>
/// Reads a circle id. Send puts fields last-first, so the buffer holds the size, message id, id,
/// circleId, x, y; the size counts the 20 bytes after it.
/// </summary>
public class MPtMagicCircleTrigger : MPtBase
{
    public int circleId;

    public MPtMagicCircleTrigger()
    {
    }

    public void Parse(ByteBuffer bb)
    {
        circleId = bb.ReadInt();
    }

    public static void Send(FlatBufferBuilder builder, int id, int circleId, float x, float y)
    {
        builder.SimpleClear();
        builder.PutFloat(y);
        builder.PutFloat(x);
        builder.PutInt(circleId);
        builder.PutInt(id);
        builder.PutInt((int)ProtoID.MSG_MAGIC_CIRCLE_TRIGGER);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data,
            builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
