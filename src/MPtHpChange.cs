/// <summary>
/// Reads the single int changeVal from the buffer.
/// </summary>
class MPtHpChange : MPtBase
{
    public int changeVal;

    public MPtHpChange() { }

    public void Parse(ByteBuffer bb)
    {
        changeVal = bb.ReadInt();
    }
}
