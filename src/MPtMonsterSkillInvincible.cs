/// <summary>
/// 怪物无敌
/// </summary>
public class MPtMonsterSkillInvincible : MPtBase
{
    public int key;

    /// <summary>
    /// 时间
    /// </summary>
    public int time;

    /// <summary>
    /// 数据包解析
    /// </summary>
    /// <param name="bb">包缓存</param>
    public void Parse(ByteBuffer bb)
    {
        // Key is read before time; the order must match the packet.
        key = bb.ReadInt();
        time = bb.ReadInt();
    }
}
