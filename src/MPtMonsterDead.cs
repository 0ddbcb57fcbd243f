/// <summary>
/// Message with MessageId 23 whose Parse reads one int from the buffer into key.
/// </summary>
public class MPtMonsterDead : MPtBase
{
    public const int MessageId = 23;

    public int key;
    public MPtMonsterDead()
    {
        
    }

    public void Parse(ByteBuffer bb)
    {
        key = bb.ReadInt();
    }
}
