/// <summary>
/// Message with the fixed MessageId 9998 whose Parse reads nothing, so it carries no payload.
/// </summary>
public class MPtFinishInit : MPtBase
{
    public const int MessageId = 9998;

    public MPtFinishInit()
    {

    }

    public void Parse(ByteBuffer bb)
    {

    }
}
