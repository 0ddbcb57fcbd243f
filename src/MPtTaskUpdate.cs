/*
 * Updates one task's queue entry under message 311. Index is put first, so with the builder
 * filling from the back the task id leads the fields.
 */
using UnityEngine;

/// <summary>
/// 更新taskId对应的队列数据
/// </summary>
public class MPtTaskUpdate {

	public MPtTaskUpdate () {
	}

    public static void Send(FlatBufferBuilder builder, int taskId, int index)
    {
        builder.SimpleClear();
        builder.PutInt(index);
        builder.PutInt(taskId);
        builder.PutInt(311);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
