/*
 * Persistent game manager. Start loads and parses config, initializes data, scenes and UI,
 * registers handlers for server messages and opens the login window. Death and game-over messages
 * reset the local player and show the game-over window, and dungeon messages enter a dungeon by
 * key. After login, a repeating ping measures round-trip time. Restart tears down players,
 * monsters, networking and UI and returns to StartScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using FlatBuffers;
using PathologicalGames;

public class MGameManager : MMonoBehaviour
{
    public static MGameManager instance;
    public GameObject[] dontDestroyOnLoadObjects;
    public GameObject dungeonObj;
    public Text textPing;

    private const float pingInterval = 1f;
    private float lastPingTime = 0;

    public bool bShowPing = true;


    public int dungeonDifficulty = 1;
    public int bossDifficulty = 1;

    [Range(1, 30)]
    public float skipAnimationSpeed = 10f;

    public bool isInTutorial = false;

    void Start()
    {
        dungeonObj.SetActive(false);
        MConfig.Config.InitConfig();
        MConfig.ConfigBase.ParseConfig();
        DataMgr.InitData();
        MSceneManager.instance.Init();
        UIMixedManager.Init();
        UIMixedManager.Init();
        // Set only after the Init calls above, so instance is still unset while they run.
        instance = this;
        Application.targetFrameRate = 60;
        // Keeps this object alive across the StartScene load in Restart.
        DontDestroyOnLoad(gameObject);
        RegisterMsg(ProtoID.MSG_PLAYER_DEAD, new ProtocalHander(OnPlayerDead));
        RegisterMsg(ProtoID.MSG_DUNGEON_LEVEL, new ProtocalHander(OnDungeonLevel));
        RegisterMsg(ProtoID.MSG_DUNGEON_SINGLE, new ProtocalHander(OnEnterDungeon));
        RegisterMsg(ProtoID.MSG_PLAYER_GAMEOVER, new ProtocalHander(OnAllGameOver));
        RegisterMsg(ProtoID.MSG_LOGIN, new ProtocalHander(OnLogin));
        RegisterMsg(ProtoID.MSG_PING, new ProtocalHander(OnPing));
        UIMixedManager.OpenUIWindow<LoginWindow>();
        if (!bShowPing)
        {
            Destroy(textPing.gameObject);
        }
    }
    public void Restart()
    {
        dungeonObj.SetActive(false);
        // Position syncing and monster-distance reporting stop before the player and monster
        // managers are cleared.
        MPlayerManager.instance.localPlayer.DisableUpdateSyncPosition();
        MPlayerManager.instance.localPlayer.StopSyncPosition();
        MPlayerManager.instance.localPlayer.monsterDetection.StopSendMonsterDistance();
        MPlayerManager.instance.Clear();
        MMonsterManager.instance.Clear();
        MTcpManager.instance.Dispose();
        MTcpManager.instance.Init();
        OtherPlayerIndicatorManager.instance.Clear();
        TaskManager.instance.Clear();
        UIMixedManager.CloseAllUI(false);
        SceneManager.LoadScene("StartScene");
        UIMixedManager.OpenUIWindow<LoginWindow>();
        PoolManager.Pools["gold"].DespawnAll();
        EventManager.CallEvent(EventID.GameReset);
        EventManager.CallEvent(EventID.TaskNew);
        EventManager.CallEvent(EventID.UIFunctionRefresh);
    }

    void OnPlayerDead(object proto)
    {
        MPtPlayerDead playerDead = proto as MPtPlayerDead;
        // In single play a death ends the run here; otherwise the player manager handles the death
        // message.
        if (MPlayerManager.instance.IsSingle())
        {
            MPlayerManager.instance.localPlayer.Reset();
            MSceneManager.instance.LeaveFight();
            UIMixedManager.OpenUIWindow<GameoverWindow>();
        }
        else
        {
            MPlayerManager.instance.OnPlayerDead(playerDead);
        }
    }

    void OnDungeonLevel(object p)
    {
        var level = p as MPtDungeonLevel;
        MSceneManager.instance.EnterDungeon(level.dungeonKey);
    }

    void OnAllGameOver(object proto)
    {
        MPlayerManager.instance.localPlayer.Reset();
        MSceneManager.instance.LeaveFight();
        UIMixedManager.OpenUIWindow<GameoverWindow>();

        // Unlike a single-player death, game over also calls Resurrection with null.
        MPlayerManager.instance.localPlayer.Resurrection(null);
    }

    void OnEnterDungeon(object p)
    {
        var dungeon = p as MPtSingleDungeon;
        MSceneManager.instance.EnterDungeon(dungeon.dungeonKey);
    }

    private void Ping()
    {
        lastPingTime = Time.time;
        // No ping is sent while build index 0 is active, but lastPingTime still advances.
        if (SceneManager.GetActiveScene().buildIndex != 0)
        {
            MProtocolManager.Send(ProtoID.MSG_PING);
        }
    }

    private void OnPing(object proto)
    {
        // Round trip in milliseconds: sent at 10.000 s and answered at 10.085 s gives 85.
        // Time.time is the frame start time, so precision is about one frame.
        var ping = Mathf.Round((Time.time - lastPingTime) * 1000);
        textPing.text = ping.ToString();
    }

    void OnLogin(object proto)
    {
        // Pinging starts only after a login message, through DelayRepeat with 2 and 1.
        DelayRepeat(2f, 1f, () => {
            Ping();
        });
    }
}
