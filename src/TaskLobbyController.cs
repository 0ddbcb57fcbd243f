/*
 * Builds the task NPCs in the lobby. Awake registers the handlers before Start sends the init
 * request, so the reply's event is caught. On init, NPCs are spawned from TaskManager's task ids,
 * and a finished task's NPC is removed and destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class TaskLobbyController : MMonoBehaviour
{
    public Transform root;
    public Transform[] positions;
    public GameObject[] prefabNpc;

    const int maxTaskCount = 3;
    /// <summary>
    /// Keyed by task id, so each task has at most one NPC here.
    /// </summary>
    Dictionary<int, TaskNpc> npcs = new Dictionary<int, TaskNpc>();

    void Awake()
    {
        RegisterEvent(EventID.TaskInit, OnTaskInit);
        RegisterEvent(EventID.TaskFinish, OnTaskFinish);
    }

    void Start()
    {
        MProtocolManager.Send(ProtoID.MSG_TASK_INIT);
    }

    void OnTaskInit(object[] param)
    {
        var tasks = MonoSingleton<TaskManager>.instance.tasks;
        if (MonoSingleton<TaskManager>.instance.isSpecial)
        {
            // The special task uses index maxTaskCount (3), so prefabNpc and positions need at
            // least four entries.
            NewNpc(tasks, MonoSingleton<TaskManager>.instance.taskSpecial, maxTaskCount);
        }
        else
        {
            // Slot i uses taskId1 to taskId3 in order, along with prefab and position index i.
            for (int i = 0; i < maxTaskCount; i++)
            {
                if (i == 0)
                {
                    NewNpc(tasks, MonoSingleton<TaskManager>.instance.taskId1, i);
                }
                else if (i == 1)
                {
                    NewNpc(tasks, MonoSingleton<TaskManager>.instance.taskId2, i);
                }
                else if (i == 2)
                {
                    NewNpc(tasks, MonoSingleton<TaskManager>.instance.taskId3, i);
                }
            }
        }
    }

    void OnTaskFinish(object[] args)
    {
        int taskid = (int)args[0];

        // The finished task id must have an NPC here, or the indexer throws.
        TaskNpc npc = npcs[taskid];
        npcs.Remove(taskid);

        Destroy(npc.gameObject);
    }

    void NewNpc(Dictionary<int, Task> tasks, int taskId, int index)
    {
        // An id of 0 or one missing from the task dictionary leaves that slot without an NPC.
        if (taskId != 0 && tasks.ContainsKey(taskId))
        {
            GameObject obj = Instantiate(prefabNpc[index], positions[index].position, Quaternion.identity, root);
            TaskNpc npc = obj.GetComponent<TaskNpc>();
            npc.task = tasks[taskId];
            npcs[taskId] = npc;
        }
    }
}
