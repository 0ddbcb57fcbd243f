/// <summary>
/// Reads the int key of the killed monster.
/// </summary>
public class MPtMonsterKilled : MPtBase
{
    public int key;

    public MPtMonsterKilled() { }

    public void Parse(ByteBuffer bb)
    {
        key = bb.ReadInt();
    }
}
