/*
 * Submits a task of the third kind under message 313. Every index from all location lists is
 * flattened, with the dictionary keys dropped, and each is cast to ushort.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// task第三种类型的提交
/// </summary>
public class MPtTaskItemFinished
{

    public static void Send(FlatBufferBuilder builder, int taskId , Dictionary<int, List<int>> locations ) {
        builder.SimpleClear();
        int count = 0;
        foreach (KeyValuePair<int, List<int> > kv in locations){
            foreach (int index in kv.Value)
            {
                builder.PutUshort((ushort)index);
                count++;
            }
        }
        // The count is put after the indices, so it leads them on the wire. Example: lists [3, 4]
        // and [7] give count 3.
        builder.PutUshort((ushort)count);
        builder.PutInt(taskId);
        builder.PutInt(313);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
