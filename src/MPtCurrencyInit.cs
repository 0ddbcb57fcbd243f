public class MPtCurrencyInit : MPtBase
{
    /// <summary>
    /// 金币数量
    /// </summary>
    public int gold;
    /// <summary>
    /// 技能页数量
    /// </summary>
    public int skillPage;
    /// <summary>
    /// 钻石数量
    /// </summary>
    public int diamond;
    /// <summary>
    /// 魔钻数量
    /// </summary>
    public int stone;


    /// <summary>
    /// 数据包解析
    /// </summary>
    /// <param name="bb">包缓存</param>
    public void Parse(ByteBuffer bb)
    {
        // Read order must match the packet's field order; swapping two reads silently puts values
        // in the wrong fields.
        gold = bb.ReadInt();
        skillPage = bb.ReadInt();
        diamond = bb.ReadInt();
        stone = bb.ReadInt();
    }
}
