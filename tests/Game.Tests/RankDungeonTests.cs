using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The rank dungeons (ref/jobs.md C 17-19): ann plays in host/, a warrior of level 2 (constant 60),
/// as the server keeps the record.
/// </summary>
public class RankDungeonTests : HostTests
{
    static GameServer.World World { get { return GameServer.Program.World; } }

    static void LevelTwoWarrior()
    {
        CreateRecord("roleObjects[0]");
        lock (World.sync)
        {
            World.FindAccount(1).records[1].lv = 2;
        }
        Restart();
        LogIn("ann", "pw");
        Open<RecordWindow>();
        Type("tap play");
        Open<MainWindow>();
    }

    // Hits as the hero's bullets report them (4) until the monsters are dead.
    static void Kill(IEnumerable<int> keys)
    {
        foreach (int key in keys.ToList())
        {
            for (int i = 0; i < 10; i++)
            {
                MPtHurtMonster.Send(MProtocolManager.SendByteBuffer, key);
            }
        }
    }

    [Fact]
    public void ARankDungeonCountsDownAndItsBossesDeathGradesAndRecordsTheTime()
    {
        LevelTwoWarrior();
        Type("drag moveJoystick 0 50 1", "tap btnLock");
        RankDungeonSelectionWindow selection = Open<RankDungeonSelectionWindow>();
        // Only the level after the best one (none yet) is open.
        Assert.Equal(new[] { false, true }, selection.contentRoot.GetComponentsInChildren<RankDungeonBar>().Take(2).Select(b => b.LockRoot.activeSelf));
        Type("tap btnEntry");
        RankDungeonWindow hud = Open<RankDungeonWindow>();
        Assert.Equal("秘境等级 : 1", hud.txtLv.text);
        Assert.Equal(DungeonType.Rank, MPlayerManager.instance.localPlayer.dungeonType);
        Type("wait 1");
        Assert.Equal("剩余时间 : 9:59", hud.txtCountDown.text);

        Dictionary<int, MMonster> monsters = MMonsterManager.instance.GetDicMonster();
        WaitUntil(() => monsters.Count > 0);
        Kill(monsters.Keys);
        WaitUntil(() => SceneManager.GetActiveScene().name == "Dungeon2" && monsters.Count == 1);
        // The boss (hp 300) as the last one.
        for (int i = 0; i < 8 && monsters.Count > 0; i++)
        {
            Kill(monsters.Keys);
            Type("wait 0.2");
        }
        WaitUntil(() => hud.settleScoresRoot.gameObject.activeSelf);
        Assert.Equal(ScoreType.S, (ScoreType)DataMgr.RankingData.currentGrade);
        WaitUntil(() => DataMgr.RankingData.bestLevel == 1);
        Assert.Single(World.ranks, e => e.level == 1 && e.time < 60);
    }
}
