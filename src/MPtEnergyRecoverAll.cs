/// <summary>
/// 一个
/// </summary>
public struct MPsEnergyRecoverItem : MPtBase
{
    /// <summary>
    /// 装备KEY
    /// </summary>
    public ulong itemKey;
    /// <summary>
    /// 开始时间
    /// </summary>
    public uint beginTime;
    /// <summary>
    /// 结束时间
    /// </summary>
    public uint endTime;

    /// <summary>
    /// 解析
    /// </summary>
    /// <param name="bb"></param>
    public void Parse(ByteBuffer bb)
    {
        // Field order is the packet order: key, then begin time, then end time.
        itemKey = bb.ReadUlong();
        beginTime = bb.ReadUint();
        endTime = bb.ReadUint();
    }
}

/// <summary>
/// 全都
/// </summary>
public class MPtEnergyRecoverAll : MPtBase
{
    /// <summary>
    /// 装备数组
    /// </summary>
    public MPsEnergyRecoverItem[] items;

    /// <summary>
    /// 数据包解析
    /// </summary>
    /// <param name="bb">包缓存</param>
    public void Parse(ByteBuffer bb)
    {
        // Elements are structs, so editing a copied element leaves the array unchanged.
        items = bb.ReadArray<MPsEnergyRecoverItem>();
    }
}
