/// <summary>
/// Sends a sell request with a ulong item key ahead of a location int, handing the protocol id to
/// MTcpManager.
/// </summary>
public class MPtItemEquipSell
{
    public MPtItemEquipSell()
    {
    }

    public static void Send(FlatBufferBuilder builder, ulong itemKey, int location)
    {
        builder.SimpleClear();
        builder.PutInt(location);
        builder.PutUlong(itemKey);
        MTcpManager.instance.Send(ProtoID.MSG_ITEM_EQUIP_SELL, builder);
    }
}
