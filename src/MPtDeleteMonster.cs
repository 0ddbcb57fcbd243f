/// <summary>
/// Reads the int key of a monster to remove; MessageId is 60.
/// </summary>
public class MPtDeleteMonster : MPtBase
{
    public int key;
    public const int MessageId = 60;

    public MPtDeleteMonster() { }

    public void Parse(ByteBuffer bb)
    {
        key = bb.ReadInt();
    }
}
