using UnityEngine;

/// <summary>
/// Sends a monster key and its float distance, then MessageId 21 and the size counted before it, 12
/// bytes for the int, float and id; parsing reads nothing.
/// </summary>
public class MPtMonsterTargetDistance : MPtBase
{
    public const int MessageId = 21;

    public MPtMonsterTargetDistance()
    {
    }

    public void Parse(ByteBuffer bb)
    {
    }

    public static void Send(FlatBufferBuilder builder, int monsterKey, float distance)
    {
        builder.SimpleClear();
        builder.PutFloat(distance);
        builder.PutInt(monsterKey);
        builder.PutInt(MessageId);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data,
            builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
