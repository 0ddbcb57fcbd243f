/*
 * Holds the working set of bag locations for one task row while the picker is open. The scroll
 * view adds and removes locations and asks CanAdd before adding. Confirm copies the set into the
 * task's chosenLocations for that row and raises TaskItemChooseChanged; cancel empties that row's
 * stored choices. OnClose clears the set, so the next opening starts again from the task's stored
 * picks.
 */
using System.Collections.Generic;
using UnityEngine;

public class TaskItemChooseWindow : UIWindowBase
{
    public TaskItemChooseScrollView scrollView;
    public TaskCellData data;
    public MButton confirmBtn;
    public MButton cancelBtn;
    /// <summary>
    /// A set, so adding a location that is already chosen has no effect.
    /// </summary>
    HashSet<int> locations = new HashSet<int>();

    private void Start()
    {
        confirmBtn.onClickUp += ConfirmBtn_onClickUp;
        cancelBtn.onClickUp += CancelBtn_onClickUp;
    }

    private void CancelBtn_onClickUp(GameObject go)
    {
        // Cancel does not restore earlier picks: it empties the row's stored choices and closes
        // without raising the change event.
        data.task.chosenLocations[data.index].Clear();
        UIMixedManager.CloseUIWindow(this);
    }

    private void ConfirmBtn_onClickUp(GameObject go)
    {
        // The collection is cleared and refilled rather than replaced, so the task keeps the same
        // collection object.
        data.task.chosenLocations[data.index].Clear();
        foreach (var item in locations)
        {
            data.task.chosenLocations[data.index].Add(item);
        }

        // TaskWindow handles this event by rebuilding the rows and deciding whether the finish
        // button shows.
        EventManager.CallEvent(EventID.TaskItemChooseChanged, data.task);
        UIMixedManager.CloseUIWindow(this);
    }

    public override void OnOpen(object[] param)
    {
        // Data must be set before RefreshDisplay, because the scroll view reads window.data while
        // it builds its items.
        data = param[0] as TaskCellData;
        scrollView.RefreshDisplay();
    }


    public override void OnClose()
    {
        locations.Clear();
    }

    public void AddItem(int location)
    {
        locations.Add(location);
    }

    public void RemoveItem(int location)
    {
        locations.Remove(location);
    }

    public int GetSelectedCount()
    {
        return locations.Count;
    }

    public bool CanAdd()
    {
        // Example: a needed count of 3 for this row with three locations already chosen returns
        // false.
        if(locations.Count >= data.task.needItemCounts[data.index])
        {
            return false;
        }
        return true;
    }
}
