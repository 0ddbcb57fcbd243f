/// <summary>
/// Reads damage statistics as an array of entries, each a ushort key then elite and normal damage
/// ints.
/// </summary>
public struct MPsDungeonStatisticItem : MPtBase
{
    public ushort key;
    public int eliteDamage;
    public int normalDamage;

    public void Parse(ByteBuffer bb)
    {
        key = bb.ReadUshort();
        eliteDamage = bb.ReadInt();
        normalDamage = bb.ReadInt();
    }
}

public class MPtDungeonStatistic : MPtBase
{
    public MPsDungeonStatisticItem[] items;

    public MPtDungeonStatistic()
    {
    }

    public void Parse(ByteBuffer bb)
    {
        items = bb.ReadArray<MPsDungeonStatisticItem>();
    }

    public static void Send()
    {
        // Sends only the statistic id through MProtocolManager, with no payload of its own.
        MProtocolManager.Send((int)ProtoID.MSG_DUNGEON_STATISTIC);
    }
}
