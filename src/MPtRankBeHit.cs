/*
 * Reports a race-mode hit under message id 343. bulletIndex is put before monsterId, and the
 * builder fills from the back, so the monster id comes first among the fields in the sent bytes.
 */
using UnityEngine;


/// <summary>
/// 竞速模式记录被击中
/// </summary>
public class MPtRankBeHit  {

    public MPtRankBeHit()
    {

    }
    public static void Send(FlatBufferBuilder builder, int monsterId, ushort bulletIndex)
    {
        builder.SimpleClear();
        builder.PutUshort(bulletIndex);
        builder.PutInt(monsterId);
        builder.PutInt(343);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());

    }
}
