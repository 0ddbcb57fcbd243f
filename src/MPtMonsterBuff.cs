/// <summary>
/// Reads a monster key, a buff type int and a float buffTime, in that order.
/// </summary>
public class MPtMonsterBuff : MPtBase
{
    public int key;
    public int buffType;
    public float buffTime;

    public MPtMonsterBuff()
    {
    }

    public void Parse(ByteBuffer bb)
    {
        key = bb.ReadInt();
        buffType = bb.ReadInt();
        buffTime = bb.ReadFloat();
    }
}
