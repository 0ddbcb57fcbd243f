/*
 * Sends a treasure id and position under message 301. Only x and y of the Vector3 are written; z
 * is dropped.
 */
using UnityEngine;

/// <summary>
/// 宝藏，发送
/// </summary>
public class MPtTreasure : MPtBase
{
    public MPtTreasure()
    {

    }

    public void Parse(ByteBuffer bb)
    {
    }

    public static void Send(FlatBufferBuilder builder, int treasureId, Vector3 position)
    {
        builder.SimpleClear();
        // y goes first, so after the size and id the bytes read treasureId, x, y.
        builder.PutFloat(position.y);
        builder.PutFloat(position.x);
        builder.PutInt(treasureId);
        builder.PutInt(301);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
