/// <summary>
/// Reads one charge int. Send writes into the shared MProtocolManager.SendByteBuffer a fixed int 91
/// and the size counted before it, 4 bytes, with no other payload.
/// </summary>
public class MPtEnergyCharge : MPtBase
{
    public int charge;

    public MPtEnergyCharge()
    {
    }

    public void Parse(ByteBuffer bb)
    {
        charge = bb.ReadInt();
    }

    public static void Send()
    {
        var builder = MProtocolManager.SendByteBuffer;
        builder.SimpleClear();
        builder.PutInt(91);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data,
            builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
