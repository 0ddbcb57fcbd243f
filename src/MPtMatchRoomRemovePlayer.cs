/// <summary>
/// 退出房间模型
/// </summary>
public class MPtMatchRoomRemovePlayer : MPtBase
{
    /// <summary>
    /// 玩家KEY
    /// </summary>
    public ushort playerKey;

    /// <summary>
    /// 数据包解析
    /// </summary>
    /// <param name="bb">包缓存</param>
    public void Parse(ByteBuffer bb)
    {
        // This key is read as an unsigned short, unlike the ulong item keys.
        playerKey = bb.ReadUshort();
    }
}
