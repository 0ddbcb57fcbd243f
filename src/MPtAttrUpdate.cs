using System.Collections.Generic;

/// <summary>
/// 属性跟新
/// </summary>
public class MPtAttrUpdate : MPtBase
{
    /// <summary>
    /// 类型ID
    /// </summary>
    public const int MessageId = 36;

    public List<MPsAttr> listAttr;

    /// <summary>
    /// 数据包解析
    /// </summary>
    /// <param name="bb">包缓存</param>
    public void Parse(ByteBuffer bb)
    {
        // Replaces the list on each parse, so earlier attribute entries are not kept.
        listAttr = bb.ReadList<MPsAttr>();
    }
}
