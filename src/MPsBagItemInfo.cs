/// <summary>
/// 包包数据
/// </summary>
public class MPsBagItemInfo : MPtBase
{
    /// <summary>
    /// 装备位置
    /// </summary>
    public int location;

    /// <summary>
    /// 装备KEY
    /// </summary>
    public ulong itemKey;

    /// <summary>
    /// 装备配置ID
    /// </summary>
    public int cfgId;

    /// <summary>
    /// 解析
    /// </summary>
    /// <param name="bb"></param>
    public void Parse(ByteBuffer bb)
    {
        // Reads location, item key, then config id; the order must match the packet layout.
        location = bb.ReadInt();
        itemKey = bb.ReadUlong();
        cfgId = bb.ReadInt();
    }
}
