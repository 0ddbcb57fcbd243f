/*
 * Requests a task reward with message 312, which carries the task id. Parse decodes a single task
 * id from a buffer.
 */
using UnityEngine;

/// <summary>
/// 向服务器申请奖励领取，以便提升成就度
/// </summary>
public class MPtTaskFinish : MPtBase
{
    public int taskId;

    public MPtTaskFinish()
    {

    }

    public void Parse(ByteBuffer bb)
    {
        taskId = bb.ReadInt();
    }

    /// <summary>
    /// 请求领取奖励 
    /// </summary>
    public static void Send(FlatBufferBuilder builder, int taskId)
    {
        // SimpleClear drops the caller's builder contents before the task id is put.
        builder.SimpleClear();
        builder.PutInt(taskId);
        builder.PutInt(312);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
