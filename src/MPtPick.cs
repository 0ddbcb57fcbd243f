/// <summary>
/// Sends the picked item's id with the pick protocol id; the reply parses an item index int then a
/// ulong item key.
/// </summary>
class MPtPick : MPtBase
{
    public int itemIndex;
    public ulong itemKey;

    public MPtPick()
    {
    }

    public void Parse(ByteBuffer bb)
    {
        itemIndex = bb.ReadInt();
        itemKey = bb.ReadUlong();
    }

	public static void Send(FlatBufferBuilder builder, int itemId)
    {
        builder.SimpleClear();
        builder.PutInt(itemId);
        MTcpManager.instance.Send(ProtoID.MSG_PICK, builder);
    }
}
