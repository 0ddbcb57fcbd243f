/// <summary>
/// Sends an equip request, putting location before equipType so equipType comes first in the
/// buffer.
/// </summary>
class MPtEquip
{
    public MPtEquip()
    {
    }

    public static void Send(FlatBufferBuilder builder, int equipType, int location)
    {
        builder.SimpleClear();
        builder.PutInt(location);
        builder.PutInt(equipType);
        MTcpManager.instance.Send(ProtoID.MSG_EQUIP, builder);
    }
}
