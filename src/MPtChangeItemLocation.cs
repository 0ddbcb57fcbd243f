/// <summary>
/// Sends two item locations with location2 put first, so location1 comes first in the buffer;
/// parsing reads nothing.
/// </summary>
public class MPtChangeItemLocation : MPtBase
{
    public MPtChangeItemLocation()
    {
    }

    public void Parse(ByteBuffer bb)
    {
    }

    public static void Send(FlatBufferBuilder builder, int location1, int location2)
    {
        builder.SimpleClear();
        builder.PutInt(location2);
        builder.PutInt(location1);
        MTcpManager.instance.Send(ProtoID.MSG_CHANGE_ITEM_LOCATION, builder);
    }
}
