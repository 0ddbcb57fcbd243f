using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Moves the player between dungeons. EnterDungeon asks the server for the change; the server's
/// MPtPlayerChangeDungeon answer says where the player goes. The scene of a dungeon is the scene
/// whose build index is the dungeon id (dungeon 1, the home town, is scene 1; MapGenerator reads
/// Config.dungeon with the same number). After every scene load through LoadScene MainWindow is
/// opened with the scene's build index and name.
/// </summary>
public class MSceneManager : MonoSingleton<MSceneManager>
{
    /// <summary>
    /// Dungeon 1 is the home town.
    /// </summary>
    private const int MainDungeonId = 1;
    /// <summary>
    /// The boss dungeon that MProgressSystem enters when the boss progress is full.
    /// </summary>
    private const int UndeadBossDungeonId = 2;
    /// <summary>
    /// The match room, loaded straight from the town without a dungeon change.
    /// </summary>
    private const int MatchSceneIndex = 19;

    /// <summary>
    /// The dungeon the server last moved the player to; 0 before the first move.
    /// </summary>
    private int dungeonId;

    /// <summary>
    /// 0-主城; 1-普通副本; 2-boss副本 (MPtPlayerChangeDungeon.dungeonType).
    /// </summary>
    private ushort dungeonType;

    /// <summary>
    /// True from the EnterDungeon request until the new dungeon's scene has loaded.
    /// </summary>
    public bool isDungeonChanging { get; private set; }

    public bool isInMainDungeon
    {
        get { return dungeonId == MainDungeonId; }
    }

    public bool isInUndeadBossDungeon
    {
        get { return dungeonId == UndeadBossDungeonId; }
    }

    /// <summary>
    /// In a fight dungeon, not in the town (the match room belongs to the town).
    /// </summary>
    public bool isInDungeon
    {
        get { return dungeonType != 0; }
    }

    public bool isInMainScene
    {
        get { return SceneManager.GetActiveScene().buildIndex == (int)MSceneAgent.SceneID.SCENE_MAIN_UI; }
    }

    public bool isInMatchScene
    {
        get { return SceneManager.GetActiveScene().buildIndex == MatchSceneIndex; }
    }

    /// <summary>
    /// A first-time player stays in the tutorial until Player arrives in the town scene and clears
    /// MGameManager.isInTutorial, so every scene before that is a tutorial scene.
    /// </summary>
    public bool isInTutorialScene
    {
        get { return MGameManager.instance.isInTutorial && !isInMainScene; }
    }

    private bool isSceneLoading;
    private Action onSceneLoaded;

    public void Init()
    {
        RegisterMsg(ProtoID.MSG_CHANGE_DUNGEON, OnChangeDungeon);
        SceneManager.activeSceneChanged += OnActiveSceneChanged;
    }

    protected override void OnDestroyCallback()
    {
        SceneManager.activeSceneChanged -= OnActiveSceneChanged;
    }

    /// <summary>
    /// Asks the server to move the player to the dungeon; the move happens when the answer
    /// arrives. A second request while one is still running is dropped, so two handlers of the
    /// same server message change the dungeon only once.
    /// </summary>
    public void EnterDungeon(int dungeonId)
    {
        if (isDungeonChanging)
        {
            return;
        }
        isDungeonChanging = true;
        MPtPlayerChangeDungeon.Send(MProtocolManager.SendByteBuffer, dungeonId);
    }

    /// <summary>
    /// Ends the fight in the current dungeon: the player and monster managers drop their dungeon
    /// messages, teammates and monsters, and LeaveDungeon is raised (Player resurrects a dead local
    /// player on it). The scene stays as it is.
    /// </summary>
    public void LeaveFight()
    {
        MPlayerManager.instance.LeaveDungeon();
        MMonsterManager.instance.LeaveDungeon();
        EventManager.CallEvent(EventID.LeaveDungeon);
    }

    /// <summary>
    /// Closes every window and loads the scene with this build index. When it is active,
    /// MainWindow opens for it and then onLoaded runs.
    /// </summary>
    public void LoadScene(int sceneIndex, Action onLoaded)
    {
        UIMixedManager.CloseAllUI(false);
        isSceneLoading = true;
        onSceneLoaded = onLoaded;
        SceneManager.LoadScene(sceneIndex);
    }

    /// <summary>
    /// The server moved the player. The dungeon is set before the load starts, so whatever reads
    /// it while the scene changes already sees the new dungeon; EnterDungeon is raised with
    /// (dungeonId, type, level, x, y, seed) once the scene is there, then StaticDungeonGenerated
    /// outside the town.
    /// </summary>
    void OnChangeDungeon(object proto)
    {
        MPtPlayerChangeDungeon pt = proto as MPtPlayerChangeDungeon;
        LeaveFight();
        isDungeonChanging = true;
        dungeonId = pt.dungeonId;
        dungeonType = pt.dungeonType;
        LoadScene(pt.dungeonId, () =>
        {
            isDungeonChanging = false;
            EventManager.CallEvent(EventID.EnterDungeon, pt.dungeonId, pt.dungeonType, pt.level, pt.x, pt.y, pt.seed);
            // The dungeon's track: the town's, the boss dungeon's, else a fight's.
            if (isInMainDungeon)
            {
                MAudioManager.instance.PlayMainDungeonBgm();
            }
            else if (isInUndeadBossDungeon)
            {
                MAudioManager.instance.PlayBossFightBgm();
            }
            else
            {
                MAudioManager.instance.PlayCommonFightBgm();
            }
            // A dungeon's scene is there: the controller of a static one (the tutorial's) begins.
            if (pt.dungeonId != MainDungeonId)
            {
                EventManager.CallEvent(EventID.StaticDungeonGenerated);
            }
        });
    }

    /// <summary>
    /// Scenes loaded elsewhere (MGameManager.Restart loads StartScene) open no MainWindow.
    /// </summary>
    void OnActiveSceneChanged(Scene from, Scene to)
    {
        if (!isSceneLoading)
        {
            return;
        }
        isSceneLoading = false;
        UIMixedManager.OpenUIWindow<MainWindow>(null, to.buildIndex, to.name);
        Action callback = onSceneLoaded;
        onSceneLoaded = null;
        if (callback != null)
        {
            callback();
        }
    }
}
