/// <summary>
/// Sends a mall purchase for one id on the shared send builder, which is cleared first so no
/// earlier message's contents remain.
/// </summary>
public class MPtMallBuy
{
    public static void Send(int id)
    {
        var builder = MProtocolManager.SendByteBuffer;
        builder.SimpleClear();

        builder.PutInt(id);
        builder.PutInt((int)ProtoID.MSG_MALL_BUY);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();

        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
