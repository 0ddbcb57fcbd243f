/// <summary>
/// Reads an int index followed by x and y floats, in that order.
/// </summary>
public class MPtDropCola : MPtBase
{
    public int index;
    public float x, y;

    public MPtDropCola() { }

    public void Parse(ByteBuffer bb)
    {
        index = bb.ReadInt();
        x = bb.ReadFloat();
        y = bb.ReadFloat();
    }
}
