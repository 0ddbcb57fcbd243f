/// <summary>
/// Sends one equip type int, passing the drop-equip protocol id to MTcpManager separately.
/// </summary>
class MPtDropEquip
{
    public MPtDropEquip()
    {
    }

    public static void Send(FlatBufferBuilder builder, int equipType)
    {
        builder.SimpleClear();
        builder.PutInt(equipType);
        MTcpManager.instance.Send(ProtoID.MSG_DROP_EQUIP, builder);
    }
}
