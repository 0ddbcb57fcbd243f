/// <summary>
/// Reads the int key of the player who died.
/// </summary>
public class MPtPlayerDead : MPtBase
{
    public int playerKey;

    public MPtPlayerDead() { }

    public void Parse(ByteBuffer bb)
    {
        playerKey = bb.ReadInt();
    }
}
