/*
 * When selected, this tab raises TaskTabSelected with its button parameter and itself, so
 * listeners can read the task id it was given.
 */
using UnityEngine;

public class TaskTab : TabBase
{
    public TaskTabType type;
    public int taskId;
    protected override void OnSelect()
    {
        EventManager.CallEvent(EventID.TaskTabSelected, mButton.param, this);
    }
}
