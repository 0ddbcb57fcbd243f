/*
 * Decodes a single-player dungeon's key and id, and sends a requested level under message 161
 * through a builder the caller supplies.
 */
using UnityEngine;

/// <summary>
/// 单人副本
/// 参数
/// </summary>
public class MPtSingleDungeon : MPtBase
{
    public int dungeonKey;
    public int dungeonId;

    public MPtSingleDungeon() { }

    public void Parse(ByteBuffer bb)
    {
        dungeonKey = bb.ReadInt();
        dungeonId = bb.ReadInt();
    }

    /// <summary>
    /// 发送
    /// 
    /// @参数 level 关卡Id
    /// </summary>
    public static void Send(FlatBufferBuilder builder, int level)
    {
        // Clearing first drops whatever the caller's builder still held from its last message.
        builder.SimpleClear();
        builder.PutInt(level);
        builder.PutInt(161);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
