/*
 * Decodes the task board state in order: finished count, three task ids, a special id and flag. A
 * count-prefixed series of task ids follows, each with its own list of MPsTaskUnit entries.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 初始化task信息，
/// 返回首页隔板数据
/// 每一种Id都是task对象的属性集合和完成信息，载入隔板
/// 
/// </summary>
public class MPtTaskInit : MPtBase
{
    public int totalFinishedCount;
    public int taskId1 , taskId2,taskId3 , taskSpecialId ;
    //dictionary-id 参考  MMessageTask.cs   mTaskType3
    /// <summary>
    /// 存储3种id，和1种特殊id
    /// 是一个队列的记录，超出队列的id可能属于特殊id，需要查询id类型
    /// 前3个taskid都是同一种task类型记录，特殊的task类型会放到taskSpecialId
    /// 
    /// 如果不在队列中，且此时viewIndex=3，则是特殊的task id
    /// </summary>
    public Dictionary<int, List<MPsTaskUnit>> tasks = new Dictionary<int, List<MPsTaskUnit>>();
    public bool isSpecial;

    public MPtTaskInit()
    {

    }

    public void Parse(ByteBuffer bb)
    {
        totalFinishedCount = bb.ReadUshort();
        taskId1 = bb.ReadInt();
        taskId2 = bb.ReadInt();
        taskId3 = bb.ReadInt();
        taskSpecialId = bb.ReadInt();
        isSpecial = bb.ReadUshort()== 1? true:false;
        
        int listCount = bb.ReadInt();
        for (int i=0;i<listCount;i++)
        {
            int taskId = bb.ReadInt();
            List<MPsTaskUnit> locations = bb.ReadList<MPsTaskUnit>();
            // tasks is created with the object and is not cleared here. A repeated id, or a second
            // Parse, overwrites that key and keeps all other keys.
            tasks[taskId] = locations;
        }
    }
}
