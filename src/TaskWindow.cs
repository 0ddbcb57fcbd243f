/*
 * Main task screen. On open it sets up the tabs and the progress strip, then shows one task's
 * requirement rows, mission texts and reward cells. ShowTask rebuilds all of this from a Task and
 * records it as currentTask, which the finish button acts on. Tab selection and item choice
 * changes arrive as events and call ShowTask again. Finishing a task marks it rewarded locally,
 * sends the finish message, increments TaskManager's total and raises TaskFinish; once every task
 * is rewarded, the window closes and opens MainWindow.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class TaskWindow : UIWindowBase
{
    public TaskTabManager tabManager;
    public Transform cellRoot;
    public Transform rewardRoot;
    public MButton finishBtn;
    public MButton btnClose;

    public Text txtMission;
    public Text txtDetail;

    public TaskProgressView progressView;
    public GameObject prefabTaskCell;
    public GameObject prefabRewardCell;


    TaskTabType tabType;
    Task currentTask;

    private void Start()
    {
        btnClose.onClickUp += BtnClose_onClickUp;
        finishBtn.onClickUp += OnBtnFinish;
    }

    private void OnBtnFinish(GameObject go)
    {
        // Type 1 tasks are checked by CanItemTypeTaskFinish against the chosen locations, and
        // types 0 and 2 by isFinished; other types do nothing on click.
        if (currentTask.type == 1)
        {
            if(currentTask.CanItemTypeTaskFinish())
            {
                // Sends the task id with the chosen bag locations of every row. isRewarded is set
                // before ShowTask, so the redraw hides the finish button and shows the finished
                // markers in the cells.
                MPtTaskItemFinished.Send(MProtocolManager.SendByteBuffer, currentTask.taskId, currentTask.chosenLocations);
                currentTask.isRewarded = true;
                ShowTask(currentTask);

                TaskManager.instance.totalFinishedCount++;
                EventManager.CallEvent(EventID.TaskFinish, currentTask.taskId);
                
                // Once every task is rewarded, this window closes and MainWindow opens in its
                // place.
                if (TaskManager.instance.isAllRewarded())
                {
                    
                    UIMixedManager.CloseUIWindow(this);
                    UIMixedManager.OpenUIWindow<MainWindow>();
                }
            }
        }
        else if(currentTask.type == 0 || currentTask.type == 2)
        {
            // As in the item branch, the send and the counter increment come before the event and
            // the possible close, so listeners see the new total.
            if(currentTask.isFinished)
            {
                currentTask.isRewarded = true;
                ShowTask(currentTask);
                finishBtn.gameObject.SetActive(false);
                MPtTaskFinish.Send(MProtocolManager.SendByteBuffer, currentTask.taskId);

                TaskManager.instance.totalFinishedCount++;

                EventManager.CallEvent(EventID.TaskFinish, currentTask.taskId);
                if (TaskManager.instance.isAllRewarded())
                {
                    UIMixedManager.CloseUIWindow(this);
                    UIMixedManager.OpenUIWindow<MainWindow>();
                }
            }
        }
    }

    private void BtnClose_onClickUp(GameObject go)
    {
        // Closing always returns to MainWindow.
        UIMixedManager.CloseUIWindow(this);
        UIMixedManager.OpenUIWindow<MainWindow>();
    }

    public override void OnOpen(object[] param)
    {
        // Tab visibility and task ids are set before tabManager.Init and SetTab place the
        // highlight.
        tabManager.InitTabs();

        // The parameters are a tab type, also used as the tab index, and a task id that must exist
        // in TaskManager's tasks.
        int tabType = (int)param[0];
        int taskId = (int)param[1];

        progressView.Init();
        
        tabManager.Init();
        Task task = TaskManager.instance.tasks[taskId];

        this.tabType = (TaskTabType)tabType;
        tabManager.SetTab(tabType);

        ShowTask(task);

        RegisterEvent(EventID.TaskTabSelected, OnTabSeleted);
        RegisterEvent(EventID.TaskItemChooseChanged, OnItemChooseChanged);
    }

    public override void OnClose()
    {
        TaskManager.instance.ClearData();
        progressView.Clear();
    }

    void ShowTask(Task task)
    {
        currentTask = task;
        // The child count is read once because Destroy takes effect at the end of the frame, so
        // the children stay indexable during the loop.
        int count = cellRoot.childCount;
        for (int i = 0; i < count; i++)
        {
            Destroy(cellRoot.GetChild(i).gameObject);
        }

        for (int i = 0; i < task.itemIds.Count; i++)
        {
            var cell = GameObject.Instantiate(prefabTaskCell, cellRoot).GetComponent<TaskCell>();
            // Row i takes its unit type, item ids (copied into a new list by ToList), needed count
            // and finished count from the task's parallel lists at index i, so each of those lists
            // must be at least as long as itemIds.
            TaskCellData data = new TaskCellData(task, i, task.type, task.unitTypeList[i], task.itemIds[i].ToList(), task.needItemCounts[i], task.finishedCounts[i]);
            cell.data = data;
        }

        var taskConfig = MConfig.Config.task[task.taskId];
        txtMission.text = LanguageHelper.Instance.GetText(taskConfig.mission_txt);
        txtDetail.text = LanguageHelper.Instance.GetText(taskConfig.detail_txt);

        // The button shows for a finished task that is not yet rewarded; for type 1 tasks
        // OnItemChooseChanged can override this after the choices change.
        if (task.isFinished && !task.isRewarded)
        {
            finishBtn.gameObject.SetActive(true);
        }
        else
        {
            finishBtn.gameObject.SetActive(false);
        }

        count = rewardRoot.childCount;
        for (int i = 0; i < count; i++)
        {
            Destroy(rewardRoot.GetChild(i).gameObject);
        }

        int gold = task.gold;
        int stone = task.stone;
        int diamond = task.diamond;
        int exp = task.skill_page;

        // Each non-zero amount gets its own reward cell, and the number passed to SetReward picks
        // the icon: 1 for gold, 2 for stone, 3 for diamond, 4 for skill_page.
        if(gold != 0)
        {
            var reward = GameObject.Instantiate(prefabRewardCell, rewardRoot).GetComponent<TaskRewardCell>();
            reward.SetReward(1, gold);
        }

        if(stone !=0)
        {
            var reward = GameObject.Instantiate(prefabRewardCell, rewardRoot).GetComponent<TaskRewardCell>();
            reward.SetReward(2, stone);
        }

        if(diamond != 0)
        {
            var reward = GameObject.Instantiate(prefabRewardCell, rewardRoot).GetComponent<TaskRewardCell>();
            reward.SetReward(3, diamond);
        }

        if(exp != 0)
        {
            var reward = GameObject.Instantiate(prefabRewardCell, rewardRoot).GetComponent<TaskRewardCell>();
            reward.SetReward(4, exp);
        }
    }

    void OnTabSeleted(params object[] param)
    {
        // The tab is the second event argument, after the button parameter. A tab whose task id is
        // not in tasks is ignored.
        TaskTab tab = param[1] as TaskTab;
        if(TaskManager.instance.tasks.ContainsKey(tab.taskId))
        {
            Task task = TaskManager.instance.tasks[tab.taskId];

            ShowTask(task);
        }
    }

    void OnItemChooseChanged(params object[] param)
    {
        Task task = param[0] as Task;
        ShowTask(task);

        // For item tasks the finish button follows CanItemTypeTaskFinish rather than isFinished,
        // overriding what ShowTask set.
        if(task.type == 1)
        {
            if(task.CanItemTypeTaskFinish())
            {
                finishBtn.gameObject.SetActive(true);
            }
            else
            {
                finishBtn.gameObject.SetActive(false);
            }
        }
    }


 }
