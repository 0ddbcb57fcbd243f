/// <summary>
/// Reads three ints, exp, expChange and lvChange, in that order; MessageId is 31.
/// </summary>
public class MptExpChange : MPtBase
{
    public int exp;
    public int expChange;
    public int lvChange;
    public const int MessageId = 31;

    public MptExpChange()
    {

    }

    public void Parse(ByteBuffer bb)
    {
        exp = bb.ReadInt();
        expChange = bb.ReadInt();
		lvChange = bb.ReadInt();
    }
}
