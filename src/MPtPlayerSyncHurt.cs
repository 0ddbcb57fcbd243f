/// <summary>
/// Message with MessageId 12 whose Parse gets an MPsHurtInfo struct through ReadClass, and that
/// struct reads an int key and then an int hurt.
/// </summary>
public struct MPsHurtInfo : MPtBase
{
    public int key;
    public int hurt;
    public void Parse(ByteBuffer bb)
    {
        key = bb.ReadInt();
        hurt = bb.ReadInt();
    }
}

public class MPtPlayerSyncHurt : MPtBase
{
    public const int MessageId = 12;

    public MPsHurtInfo hurtInfo;

    public MPtPlayerSyncHurt()
    {
    }

    public void Parse(ByteBuffer bb)
    {
        hurtInfo = bb.ReadClass<MPsHurtInfo>();
    }
}
