/*
 * Keeps the player's task state. Awake registers the task init and finish messages. OnTaskInit
 * copies counters and ids from the message, rebuilds tasks, appends finished ids and then raises
 * TaskInit. OnTaskFinished appends one finished id. HandleMonster passes monster kills to
 * unfinished monster tasks, while isAllRewarded and ClearData walk every task. Every write to
 * totalFinishedCount raises TaskProgressChanged.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 用于存放任务数据
/// </summary>
public class TaskManager : MonoSingleton<TaskManager>
{
    public Dictionary<int, Task> tasks = new Dictionary<int, Task>();
    /// <summary>
    /// OnTaskInit and OnTaskFinished only append to this list, so it is emptied only by Clear.
    /// </summary>
    public List<int> finishedTask = new List<int>();
    public int taskId1;
    public int taskId2;
    public int taskId3;
    public int taskSpecial;
    public bool isSpecial;
    private int _totalFinishedCount;
    /// <summary>
    /// Every assignment fires TaskProgressChanged, even when the value is the same.
    /// </summary>
    public int totalFinishedCount
    {
        get { return _totalFinishedCount; }
        set
        {
            _totalFinishedCount = value;
            EventManager.CallEvent(EventID.TaskProgressChanged);
        }
    }

    void Awake()
    {
        RegisterMsg(ProtoID.MSG_TASK_INIT, OnTaskInit);
        RegisterMsg(ProtoID.MSG_TASK_FINISH, OnTaskFinished);
    }

    public void Clear()
    {
        tasks.Clear();
        finishedTask.Clear();
    }

    void OnTaskInit(object p)
    {
        try
        {
            MPtTaskInit proto = p as MPtTaskInit;
            // Setting the property raises TaskProgressChanged here, before the task ids and task
            // table below are filled.
            totalFinishedCount = proto.totalFinishedCount;

            taskId1 = proto.taskId1;
            taskId2 = proto.taskId2;
            taskId3 = proto.taskId3;
            taskSpecial = proto.taskSpecialId;
            isSpecial = proto.isSpecial;
            // The table is rebuilt from the message, while finishedTask keeps its earlier ids.
            tasks.Clear();
            foreach (var kvp in proto.tasks)
            {
                var task = new Task(kvp.Key, kvp.Value);
                tasks[kvp.Key] = task;
            }

            foreach (var kvp in tasks)
            {
                if (kvp.Value.isFinished)
                {
                    finishedTask.Add(kvp.Value.taskId);
                }
            }
            // TaskInit fires only after the tasks and finished ids are filled. A failure before
            // this logs a warning, and the event does not fire.
            EventManager.CallEvent(EventID.TaskInit);
        }
        catch(System.Exception e)
        {
            Debug.LogWarning(e.ToString());
        }
    }

    void OnTaskFinished(object p)
    {
        var proto = p as MPtTaskFinish;
        finishedTask.Add(proto.taskId);
    }

    /// <summary>
    /// args[0] holds a task id. The task is removed, and the increment goes through the property,
    /// raising TaskProgressChanged once.
    /// </summary>
    void OnTaskFinish(object[] args)
    {
        int eventId = (int)args[0];

        tasks.Remove(eventId);
        ++this.totalFinishedCount;
    }

    void HandleItem(int itemId)
    {
    }

    /// <summary>
    /// Only unfinished tasks of the Monster type receive the kill. Any exception is swallowed and
    /// ends the loop, so tasks after the failing one get no update.
    /// </summary>
    public void HandleMonster(int monsterId)
    {
        try
        {
            foreach (var kvp in tasks)
            {
                //击杀怪物
                if (!kvp.Value.isFinished && kvp.Value.type == (int)TaskItemType.Monster)
                {
                    kvp.Value.HandleKillingMonster(monsterId);
                }
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Returns true when every task is rewarded, and also when there are no tasks.
    /// </summary>
    public bool isAllRewarded()
    {
        foreach (var kvp in tasks)
        {
            if (!kvp.Value.isRewarded)
                return false;
        }
        return true;
    }

    public void ClearData()
    {
        // 清除所有任务的选择项
        foreach(var kvp in tasks)
        {
            kvp.Value.ClearChooseData();
        }
    }

}
