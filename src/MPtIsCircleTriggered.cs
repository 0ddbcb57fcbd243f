/// <summary>
/// Asks about a circle by id; the reply is an int, true only when it equals 1, then the circle id.
/// Send's size excludes itself: 8 bytes for the id and message id.
/// </summary>
public class MPtIsCircleTriggered : MPtBase
{
    public bool isTriggered;
    public int circleId;

    public MPtIsCircleTriggered() { }

    public void Parse(ByteBuffer bb)
    {
        int i = bb.ReadInt();
        isTriggered = i == 1 ? true : false;
        circleId = bb.ReadInt();
    }

    public static void Send(FlatBufferBuilder builder, int id)
    {
        builder.SimpleClear();
        builder.PutInt(id);
        builder.PutInt((int)ProtoID.MSG_IS_CIRCLE_TRIGGERRED);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data,
            builder.DataBuffer.Position, builder.GetBufferSize());

    }
}
