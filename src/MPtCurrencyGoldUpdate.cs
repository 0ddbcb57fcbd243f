/// <summary>
    /// 跟新
    /// </summary>
    public class MptCurrencyGoldUpdate : MPtBase
    {

        public int gold;

        /// <summary>
        /// 数据包解析
        /// </summary>
        /// <param name="bb">包缓存</param>
        public void Parse(ByteBuffer bb)
        {
            // Overwrites gold on each call, so this instance keeps only the latest value.
            gold = bb.ReadInt();
        }
    }
