using UnityEngine;
using Xunit;

/// <summary>
/// The chapter tasks of the town's NPCs: task 1 kills three slimes (monster 1),
/// task 2 hands in a wooden stick, which a new record carries in its bag.
/// </summary>
public class TaskTests : HostTests
{
    static GameServer.Record Record
    {
        get { return GameServer.Program.World.FindAccount(1).records[1]; }
    }

    // A new record in the town, once TaskLobbyController has placed the NPCs of the server's tasks.
    static void InTown()
    {
        CreateRecord("roleObjects[2]");
        WaitUntil(() => GameObject.Find("NpcTask3(Clone)") != null);
    }

    [Fact]
    public void HandingInTheChosenItemClaimsTheTaskAndPaysItsReward()
    {
        InTown();
        Type("tap NpcTask2(Clone)");
        Open<TaskWindow>();
        // Nothing is chosen yet: the claim does nothing.
        Type("tap finishBtn");
        Assert.False(TaskManager.instance.tasks[2].isRewarded);

        Type("tap btnChoose");
        Open<TaskItemChooseWindow>();
        Type("tap itemPrefab(Clone)", "tap confirmBtn", "tap finishBtn");
        WaitUntil(() => DataMgr.currencyData.gold == 120);
        Assert.Empty(DataMgr.bagData.GetAllItemIdInBag());
        Assert.Null(GameObject.Find("NpcTask2(Clone)"));
        Assert.Equal(new[] { 1, 3 }, Record.tasks.Keys);
    }

    [Fact]
    public void KillsTheFightReportsLetTheKillTaskBeClaimed()
    {
        InTown();
        // Each slime's death (MMonster) counts for tasks 1 and 3 and shows the tip for a while.
        for (int kill = 0; kill < 3; kill++)
        {
            TaskManager.instance.HandleMonster(1);
        }
        Assert.Equal("3/9", Open<TaskTipWindow>().progress.text);
        WaitUntil(() => Record.tasks[1][0] == 3 && Record.tasks[3][0] == 3);

        Type("wait 2.5", "tap NpcTask1(Clone)");
        Open<TaskWindow>();
        Type("tap finishBtn");
        // The server's finish reply reaches TaskManager.
        WaitUntil(() => TaskManager.instance.finishedTask.Contains(1));
        Assert.Equal(110, DataMgr.currencyData.gold);
        Assert.Equal(new[] { 2, 3 }, Record.tasks.Keys);
    }

    [Fact]
    public void OnceTheChapterTasksAreClaimedTheSpecialNpcOffersItsOwnTask()
    {
        InTown();
        for (int kill = 0; kill < 9; kill++)
        {
            TaskManager.instance.HandleMonster(1);
        }
        WaitUntil(() => Record.tasks[3][0] == 9);
        Type("wait 2.5", "tap NpcTask1(Clone)");
        Open<TaskWindow>();
        Type("tap finishBtn", "tap tabBaseList[2]/mButton", "tap finishBtn", "tap tabBaseList[1]/mButton",
            "tap btnChoose", "tap itemPrefab(Clone)", "tap confirmBtn", "tap finishBtn");
        WaitUntil(() => DataMgr.currencyData.gold == 160);
        Assert.Null(GameObject.Find("NpcTaskSpecial(Clone)"));

        // Its NPC stands in the town from the next entry, with only the special tab.
        Type("tap btnHome", "tap btnHome");
        WaitUntil(() => GameObject.Find("NpcTaskSpecial(Clone)") != null);
        Assert.Null(GameObject.Find("NpcTask1(Clone)"));
        for (int kill = 0; kill < 5; kill++)
        {
            TaskManager.instance.HandleMonster(1);
        }
        WaitUntil(() => Record.tasks[4][0] == 5);
        Type("wait 2.5", "tap NpcTaskSpecial(Clone)");
        TaskTabManager tabs = Open<TaskWindow>().tabManager;
        Assert.False(tabs.tabBaseList[0].gameObject.activeSelf);
        Assert.True(tabs.tabBaseList[3].gameObject.activeSelf);
        Type("tap finishBtn");
        WaitUntil(() => DataMgr.currencyData.gold == 210);
        Assert.Empty(Record.tasks);
    }
}
