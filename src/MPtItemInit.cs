/// <summary>
/// 全部装备
/// </summary>
public class MPtItemAll : MPtBase
{
    /// <summary>
    /// 装备数组
    /// </summary>
    public MPsItemInfo[] itemArray;
    /// <summary>
    /// 数据包解析
    /// </summary>
    /// <param name="bb">包缓存</param>
    public void Parse(ByteBuffer bb)
    {
        // Replaces the whole array rather than merging with earlier contents.
        itemArray = bb.ReadArray<MPsItemInfo>();
    }
}

/// <summary>
/// 新的装备
/// </summary>
public class MPtItemNew : MPtBase
{
    /// <summary>
    /// 装备
    /// </summary>
    public MPsItemInfo item;
    /// <summary>
    /// 数据包解析
    /// </summary>
    /// <param name="bb">包缓存</param>
    public void Parse(ByteBuffer bb)
    {
        // Overwrites any item parsed earlier on this instance.
        item = bb.ReadClass<MPsItemInfo>();
    }
}
