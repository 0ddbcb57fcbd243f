class MPtBossProgress : MPtBase
{
    public int value;

    /// <summary>
    /// 数据包解析
    /// </summary>
    /// <param name="bb">包缓存</param>
    public void Parse(ByteBuffer bb)
    {
        // Overwritten on each parse, so only the latest progress value is kept.
        value = bb.ReadInt();
    }
}
