/// <summary>
/// Reads a ushort player key and then an int dungeon key.
/// </summary>
public class MPtDeletePlayer : MPtBase
{
    public ushort key;
    public int dungeonKey; // 客户端用不上此变量
    public const int MessageId = 22;

    public MPtDeletePlayer() { }

    public void Parse(ByteBuffer bb)
    {
        key = bb.ReadUshort();
        dungeonKey = bb.ReadInt();
    }
}
