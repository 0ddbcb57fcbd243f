/// <summary>
/// Sends an equip-replace request: location is put before equipType, so equipType comes first in
/// the buffer.
/// </summary>
public class MPtEquipReplace
{
    public MPtEquipReplace()
    {
    }

    public static void Send(FlatBufferBuilder builder, int equipType, int location)
    {
        builder.SimpleClear();
        builder.PutInt(location);
        builder.PutInt(equipType);
        MTcpManager.instance.Send(ProtoID.MSG_EQUIP_REPLACE, builder);
    }
}
