/// <summary>
/// 召唤玩家入副本通知
/// </summary>
public class MPtSummonToDungeon : MPtBase
{
    public int dungeonKey;      //副本key
    /// <summary>
    /// Read as a full int even though only 0 or 1 is expected.
    /// </summary>
    public int difficulty;      //0 简单 1 困难

    public MPtSummonToDungeon() { }

    public void Parse(ByteBuffer bb)
    {
        dungeonKey = bb.ReadInt();
        difficulty = bb.ReadInt();
    }
}
