/// <summary>
/// Parse reads no bytes, so the message body is left untouched.
/// </summary>
public class MPtPing : MPtBase
{
    public MPtPing()
    {
    }

    public void Parse(ByteBuffer bb)
    {
    }
}
