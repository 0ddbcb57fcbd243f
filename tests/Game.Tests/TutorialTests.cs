using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The first-run tutorial. The first record of a new name finds the tutorial's guide
/// by the town's start, its entry up and left of the start; the tutorial's dungeon is walked upward from
/// its start to the exit at (0, 26).
/// </summary>
public class TutorialTests : HostTests
{
    static TutorialWindow Window
    {
        get { return UIMixedManager.GetUI<TutorialWindow>(); }
    }

    [Fact]
    public void TheGuideOfANewNameLeadsThroughTheTutorialsDungeonBackToTheTownOnce()
    {
        CreateRecord("roleObjects[0]");
        Type("drag moveJoystick -1.7 2.1 0.9");
        WaitUntil(() => SceneManager.GetActiveScene().name == "Dungeon4" && MSceneManager.instance.isInDungeon);
        // The drop-in, then the hint to move.
        Type("wait 4");
        Assert.Equal("拖动摇杆移动", Window.move.GetComponentInChildren<Text>().text);
        Assert.True(Window.move.activeSelf);
        // Into the first room: the hint to attack.
        Type("drag moveJoystick 0 1 1.5");
        Assert.True(Window.attack.activeSelf);
        // Up the left side through the circle to the exit.
        WalkTo(new Vector3(-2f, 21f), 0.5f);
        Assert.True(Window.pressSkill.activeSelf);
        WalkTo(new Vector3(0f, 26f), 0.5f);
        WaitUntil(() => SceneManager.GetActiveScene().name == "Town");
        Assert.Equal(1, PlayerPrefs.GetInt(Hero.key.ToString(), 0));
        Assert.Null(GameObject.Find("tutorialDungeonGuide(Clone)"));
    }

    [Fact]
    public void ANameThatHasARecordMeetsNoGuide()
    {
        CreateRecord("roleObjects[0]");
        Restart();
        LogIn("ann", "pw");
        Open<RecordWindow>();
        Type("tap play");
        Open<MainWindow>();
        Assert.False(MGameManager.instance.isInTutorial);
        Assert.Null(GameObject.Find("tutorialDungeonGuide(Clone)"));
    }
}
