using System.Linq;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The single-player dungeon and the fight (ref/jobs.md C 12, 21, 49, 51-56).
/// </summary>
public class FightTests : HostTests
{
    // A new warrior walks from the town's start into the portal and opens the single dungeons.
    static DungeonSelectionWindow SingleDungeons()
    {
        CreateRecord("roleObjects[0]");
        Type("drag moveJoystick 0 50 1", "tap btnSingle");
        return Open<DungeonSelectionWindow>();
    }

    [Fact]
    public void AnOpenLevelsDungeonIsEnteredWhileALockedLevelsLockTakesTheTap()
    {
        DungeonSelectionWindow selection = SingleDungeons();
        DungeonBar[] bars = selection.contentRoot.GetComponentsInChildren<DungeonBar>();
        Assert.Equal(new[] { false, true }, bars.Select(b => b.LockRoot.activeSelf));
        Type("tap LockRoot");
        Assert.True(selection.gameObject.activeSelf);

        Type("tap btnEntry");
        WaitUntil(() => SceneManager.GetActiveScene().name == "Dungeon3" && MSceneManager.instance.isInDungeon);
        Assert.True(Open<MainWindow>().fightDungeonUI.activeSelf);
        Assert.False(selection.gameObject.activeSelf);
    }
}
