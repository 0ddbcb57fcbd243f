using System.Collections.Generic;


/// <summary>
/// buff数据
/// </summary>
public class MPsBuffInfo : MPtBase
{
    /// <summary>
    /// buff位置
    /// </summary>
    public int buffIndex;

    /// <summary>
    /// buffID
    /// </summary>
    public int buffId;

    /// <summary>
    /// 解析
    /// </summary>
    /// <param name="bb"></param>
    public void Parse(ByteBuffer bb)
    {
        // Slot index comes before buff id in the packet; swapping the reads mixes the two up.
        buffIndex = bb.ReadInt();
        buffId = bb.ReadInt();
    }
}

/// <summary>
/// 全都
/// </summary>
class MPtBuffInit : MPtBase
{
    /// <summary>
    /// 数据列表
    /// </summary>
    public List<MPsBuffInfo> list;

    /// <summary>
    /// 数据包解析
    /// </summary>
    /// <param name="bb">包缓存</param>
    public void Parse(ByteBuffer bb)
    {
        // Replaces the list rather than adding to it.
        list = bb.ReadList<MPsBuffInfo>();
    }
}
