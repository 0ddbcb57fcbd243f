/*
 * Walks a new warrior around the town with the same input commands the player uses: joystick walks
 * and walls, taps on buildings, the portal, the storage chest, the settings window, restart with a
 * change of account, the audio switches and the GM table. Each test starts from CreateRecord of
 * the first class, which puts the hero at the town's origin, so the direction of a drag decides
 * which place the hero reaches. Several tests check UI state and PlayerPrefs right after a tap,
 * and wait only where the server answers.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The town, from the start.
/// </summary>
public class TownTests : HostTests
{
    [Fact]
    public void TheJoystickWalksThePlayerUntilAWallStopsIt()
    {
        CreateRecord("roleObjects[0]");
        // A half-second drag to the right leaves x between 1 and 2.
        Type("drag moveJoystick 1 0 0.5");
        Assert.InRange(Hero.transform.position.x, 1f, 2f);
        // The wall row starts at y 5; the upward ray reaches 0.24 from the player's centre.
        Type("drag moveJoystick 0 -1 4");
        // The drag would carry the hero far past this range, so ending in a narrow band shows the
        // wall, not the drag's length, stopped the walk.
        Assert.InRange(Hero.transform.position.y, -5f, -4.7f);
    }

    [Fact]
    public void ATapOnABuildingOpensItsWindowOnlyWhenMainWindowIsOnTopAndThePressIsShort()
    {
        CreateRecord("roleObjects[0]");
        // A one-second hold is not a short press, so no window opens.
        Type("hold Ranking 1");
        Assert.Null(UIMixedManager.GetUI<RankingWindow>());
        Type("tap NpcTask1(Clone)");
        Assert.True(Open<TaskWindow>().gameObject.activeSelf);
        // TaskWindow closed MainWindow, so no building takes a tap now.
        Type("tap Ranking");
        Assert.Null(UIMixedManager.GetUI<RankingWindow>());
        // Reopening MainWindow puts it back on top, so the same tap now reaches the building.
        UIMixedManager.CloseUIWindow<TaskWindow>();
        UIMixedManager.OpenUIWindow<MainWindow>();
        Type("tap Ranking");
        Assert.True(Open<RankingWindow>().gameObject.activeSelf);
    }

    [Fact]
    public void ThePortalOpensTheDungeonSelectionWithTheRankDungeonLockedBelowItsLevel()
    {
        CreateRecord("roleObjects[0]");
        Type("drag moveJoystick 0 1 1");
        DungeonSelectionMainWindow selection = Open<DungeonSelectionMainWindow>();
        Assert.Equal("秘境副本(等级2解锁)", selection.txtLock.text);
        // The rank dungeon needs level 2 and a new record is level 1, so its button opens nothing.
        Type("tap btnLock");
        Assert.Null(UIMixedManager.GetUI<RankDungeonSelectionWindow>());
        Type("tap btnSingle");
        Assert.Equal("单人关卡", Open<DungeonSelectionWindow>().txtTitle.text);
    }

    [Fact]
    public void StandingByTheStorageChestShowsTheActionButtonThatOpensTheStorage()
    {
        CreateRecord("roleObjects[0]");
        MainWindow main = UIMixedManager.GetUI<MainWindow>();
        Type("drag moveJoystick -1 0 1");
        Assert.True(main.btnAction.gameObject.activeInHierarchy);
        Type("tap btnAction");
        Open<StorageWindow>();
        // Walking away from the chest hides the button again.
        Type("tap btnClose", "drag moveJoystick 1 0 1");
        Assert.False(main.btnAction.gameObject.activeInHierarchy);
    }

    [Fact]
    public void SettingsSwitchTheBarrageOffAndGoHomeToTheTown()
    {
        CreateRecord("roleObjects[0]");
        MainWindow main = UIMixedManager.GetUI<MainWindow>();
        // The walk moves the hero off the origin first, so the return home can be seen.
        Type("drag moveJoystick 1 0 0.5", "tap btnHome");
        Open<SettingsWindow>();
        Type("tap toggleBarrage");
        Assert.False(main.btnBarrage.gameObject.activeSelf);
        Type("tap btnHome");
        WaitUntil(() => Hero.transform.position == Vector3.zero);
    }

    [Fact]
    public void RestartReturnsToTheRememberedAccountAndAnotherAccountLogsInAfterTheChange()
    {
        CreateRecord("roleObjects[0]");
        Type("tap btnHome", "tap btnRestart");
        LoginWindow login = Open<LoginWindow>();
        Assert.Equal("ann", login.inputName.text);
        Assert.False(UIMixedManager.GetUI<MainWindow>().gameObject.activeSelf);
        // bob is a new account, so its login ends at the class choice with no records.
        Type("choose serverDrop 2", "tap changeAccountButton", "type inputName bob", "type inputPassword pw", "tap loginButton");
        Open<RecordRoleWindow>();
        Assert.Equal(0, DataMgr.playerData.dicRecord.Count);
    }

    [Fact]
    public void AudioSwitchesAreKeptInPlayerPrefsAcrossARestartAndEachSceneStartsItsTrack()
    {
        CreateRecord("roleObjects[0]");
        MAudioManager audio = MAudioManager.instance;
        Assert.True(audio.mainDungeonBgm.isPlaying);
        Type("tap btnHome", "tap btnEffectOff", "tap btnBgmOff");
        Assert.False(audio.mainDungeonBgm.isPlaying);
        Type("tap btnRestart");
        Open<LoginWindow>();
        // The defaults are chosen so that a missing key would fail: 1 for off checks, -1 for the
        // on check.
        Assert.Equal(-1, PlayerPrefs.GetInt("effect", 1));
        Assert.Equal(-1, PlayerPrefs.GetInt("bgm", 1));
        Assert.False(MAudioManager.instance.isEffectOn);
        LogIn("ann", "pw");
        Open<RecordWindow>();
        Type("tap arrItems[0]/recordBg/play");
        Open<MainWindow>();
        // The saved switch holds across the restart, so entering the town starts no music.
        Assert.False(audio.mainDungeonBgm.isPlaying);
        Type("tap btnHome", "tap btnBgmOn");
        Assert.True(MAudioManager.instance.isBgmOn);
        Assert.Equal(1, PlayerPrefs.GetInt("bgm", -1));
        // A long drag up reaches the portal; entering a single dungeon swaps the town track for
        // the fight track.
        Type("tap btnClose", "drag moveJoystick 0 50 1", "tap btnSingle", "tap btnEntry");
        WaitUntil(() => audio.commonFightBgm.isPlaying);
        Assert.False(audio.mainDungeonBgm.isPlaying);
    }

    [Fact]
    public void TheGmTableAddsTheTypedItemsToTheBagAndAnEmptyFieldSendsNothing()
    {
        CreateRecord("roleObjects[0]");
        Type("drag moveJoystick 0 -1 1");
        Open<GMWindow>();
        // An empty field sends nothing; the short wait gives a reply time to show that none came.
        Type("type input ", "tap btn", "wait 0.3");
        Assert.Null(DataMgr.bagData.GetBagItem(2));
        // The entry that is not a number adds nothing, and the other two fill slots 2 and 3 in the
        // order typed, slot 1 holding the spare weapon.
        Type("type input 11002,x,12022", "tap btn");
        WaitUntil(() => DataMgr.bagData.GetBagItem(3) != null);
        Assert.Equal(11002, DataMgr.bagData.GetBagItem(2).cfgId);
        Assert.Equal(12022, DataMgr.bagData.GetBagItem(3).cfgId);
        Type("tap btnClose", "tap btnBag");
        Assert.Equal(12022, Open<BagWindow>().nonEquipManager.itemArray[2].data.itemId);
    }
}
