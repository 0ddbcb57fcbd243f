/// <summary>
/// Sends one location int; MTcpManager is given the protocol id instead of the buffer holding it.
/// </summary>
public class MPtDrop : MPtBase
{
    public MPtDrop()
    {
    }

    public void Parse(ByteBuffer bb)
    {
    }

    public static void Send(FlatBufferBuilder builder, int location)
    {
        builder.SimpleClear();
        builder.PutInt(location);
        MTcpManager.instance.Send(ProtoID.MSG_DROP, builder);
    }
}
