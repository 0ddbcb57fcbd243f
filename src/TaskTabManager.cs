/*
 * Manages four task tabs: the first three show the regular tasks and the fourth shows the special
 * task. InitTabs decides which tabs are active and stores each one's task id from TaskManager.
 * OnInit, Reset and SetTab only move the selected highlight. TaskWindow.OnOpen calls InitTabs,
 * then Init, then SetTab.
 */
using UnityEngine;

public class TaskTabManager : TabManager
{
    protected override void OnInit()
    {
        // Highlights the first tab and clears the rest, which needs at least one tab in the list.
        tabBaseList[0].selectedImage.enabled = true;
        for (int i = 1; i < tabBaseList.Count; i++)
        {
            tabBaseList[i].selectedImage.enabled = false;
        }

        RegisterEvent(EventID.TaskTabSelected, OnSelected);
    }

    public void Reset()
    {
        tabBaseList[0].selectedImage.enabled = true;
        for (int i = 1; i < tabBaseList.Count; i++)
        {
            tabBaseList[i].selectedImage.enabled = false;
        }
    }

    public void SetTab(int index)
    {
        // All highlights are cleared before one is set, so exactly one tab ends up highlighted.
        // The index is used directly, so a tab type value must match a list position.
        for (int i = 0; i < tabBaseList.Count; i++)
        {
            tabBaseList[i].selectedImage.enabled = false;
        }

        tabBaseList[index].selectedImage.enabled = true;
    }

    public void InitTabs()
    {
        var tasks  = TaskManager.instance.tasks;
        // In special mode only the fourth tab is active, so tabBaseList needs at least four
        // entries, and the fourth must be a TaskTab.
        if(TaskManager.instance.isSpecial)
        {
            for (int i = 0; i < 3; i++)
            {
                TabBase tabBase = tabBaseList[i];
                tabBase.gameObject.SetActive(false);
            }

            var tab = tabBaseList[3] as TaskTab;
            tab.gameObject.SetActive(true);
            tab.taskId = TaskManager.instance.taskSpecial;
        }
        else
        {
            var tab = tabBaseList[3] as TaskTab;
            tab.gameObject.SetActive(false);

            // A regular tab shows only when its task id exists in tasks and that task is not
            // rewarded; otherwise it is hidden and keeps whatever taskId it had before.
            if (tasks.ContainsKey(TaskManager.instance.taskId1) && !tasks[TaskManager.instance.taskId1].isRewarded)
            {
                var tab1 = tabBaseList[0] as TaskTab;
                tab1.gameObject.SetActive(true);
                tab1.taskId = TaskManager.instance.taskId1;
            }
            else
            {
                var tab1 = tabBaseList[0] as TaskTab;
                tab1.gameObject.SetActive(false);
            }

            if (tasks.ContainsKey(TaskManager.instance.taskId2) && !tasks[TaskManager.instance.taskId2].isRewarded)
            {
                var tab2 = tabBaseList[1] as TaskTab;
                tab2.gameObject.SetActive(true);
                tab2.taskId = TaskManager.instance.taskId2;
            }
            else
            {
                var tab2 = tabBaseList[1] as TaskTab;
                tab2.gameObject.SetActive(false);
            }

            if (tasks.ContainsKey(TaskManager.instance.taskId3) && !tasks[TaskManager.instance.taskId3].isRewarded)
            {
                var tab3 = tabBaseList[2] as TaskTab;
                tab3.gameObject.SetActive(true);
                tab3.taskId = TaskManager.instance.taskId3;
            }
            else
            {
                var tab3 = tabBaseList[2] as TaskTab;
                tab3.gameObject.SetActive(false);
            }
        }
    }

    void OnTaskFinish(object[] args)
    {
        int taskId = (int)args[0];
        for (int i = 0; i < tabBaseList.Count; i++)
        {
            var tab = tabBaseList[i] as TaskTab;
            if (tab.taskId == taskId)
            {
                tab.gameObject.SetActive(false);
                break;
            }
        }
    }
}
