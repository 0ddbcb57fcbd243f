/// <summary>
/// Sends the account and password strings, password put first so account leads the buffer, then id
/// 29 and the size; the reply parses a single short key.
/// </summary>
public class MPtLogin : MPtBase
{
    public short key;

    public const int MessageId = 29;

    public MPtLogin()
    {

    }

    public void Parse(ByteBuffer bb)
    {
        key = bb.ReadShort();
    }


    public static void Send(FlatBufferBuilder builder, string account, string password)
    {
        builder.SimpleClear();
        builder.PutString(password);
        builder.PutString(account);
        builder.PutInt(MessageId);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data,
            builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
