/*
 * Holds one requirement line of a task: the task and which of its commands, a type and a unit
 * type, the related item ids, and the needed and finished counts. The constructor sets every
 * field.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TaskCellData {
    //a task
    public Task task;

    //which command of this task
    public int index;

    public int type;

    public int unitType;

    public List<int> itemIds;

    public int needCount;

    public int finishedCount;

    public TaskCellData(Task task, int index, int type, int unitType, List<int> itemIds, int needCount, int finishedCount) {
        this.task = task;
        this.index = index;
        this.type = type;
        this.unitType = unitType;
        this.itemIds = itemIds;
        this.needCount = needCount;
        this.finishedCount = finishedCount;
    }
}
