/*
 * Plays rank dungeons in the host build, alone and with bob as a raw client, and checks the
 * client's HUD, grade and best level together with the times the server stores in World.ranks or
 * World.pairRanks. LevelTwoWarrior changes ann's record on the server, then restarts and logs in,
 * so the client loads the new level before a dungeon is chosen. Kill runs in up to eight rounds
 * with short waits until the boss dungeon has no monsters left. The grade test needs no play: it
 * passes remaining seconds straight to GetGraded.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The rank dungeons: ann plays in host/, a warrior of level 2 (constant 60),
/// as the server keeps the record.
/// </summary>
public class RankDungeonTests : HostTests
{
    static void LevelTwoWarrior()
    {
        CreateRecord("roleObjects[0]");
        lock (World.sync)
        {
            // The change is made on the server only, so the client sees it after Restart and
            // LogIn.
            World.FindAccount(1).records[1].lv = 2;
        }
        Restart();
        LogIn("ann", "pw");
        Open<RecordWindow>();
        Type("tap play");
        Open<MainWindow>();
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
        // The HUD shows level 1, the level that was open.
        Assert.Equal("秘境等级 : 1", hud.txtLv.text);
        Assert.Equal(DungeonType.Rank, MPlayerManager.instance.localPlayer.dungeonType);
        Type("wait 1");
        // One second into the ten-minute clock the countdown reads 9:59.
        Assert.Equal("剩余时间 : 9:59", hud.txtCountDown.text);

        Dictionary<int, MMonster> monsters = MMonsterManager.instance.GetDicMonster();
        WaitUntil(() => monsters.Count > 0);
        // Clearing the first dungeon moves ann to Dungeon2, where a single monster, the boss,
        // remains.
        Kill(monsters.Keys);
        WaitUntil(() => SceneManager.GetActiveScene().name == "Dungeon2" && monsters.Count == 1);
        // The boss (hp 300) as the last one.
        for (int i = 0; i < 8 && monsters.Count > 0; i++)
        {
            Kill(monsters.Keys);
            Type("wait 0.2");
        }
        WaitUntil(() => hud.settleScoresRoot.gameObject.activeSelf);
        // The run ends well within a minute, leaving over 80% of the 600 seconds, so the grade is
        // S.
        Assert.Equal(ScoreType.S, (ScoreType)DataMgr.RankingData.currentGrade);
        Assert.Equal("1", hud.txtFinilyLv.text);
        WaitUntil(() => DataMgr.RankingData.bestLevel == 1);
        // One solo entry is stored on the server, for level 1, under 60 seconds.
        Assert.Single(World.ranks, e => e.level == 1 && e.time < 60);
    }

    [Fact]
    public void APlayerInvitedToARankDungeonEntersItWithTheFriendSettlesItsLevelAndThePairsTimeIsRecordedOnce()
    {
        LevelTwoWarrior();
        using (OtherPlayer bob = new OtherPlayer("bob"))
        {
            lock (World.sync)
            {
                // Both friendships and bob's level are set straight on the server under its lock.
                World.FindAccount(1).friends.Add(2);
                World.FindAccount(2).friends.Add(1);
                World.FindAccount(2).records[1].lv = 2;
            }
            // bob asks ann to the rank dungeon of level 1.
            bob.Send(176, Ints(1, 1, (int)EDungeonType.Rank));
            Assert.Equal("秘境难度1副本", Open<TeamRequestWindow>().textLevel.text);
            Type("tap btnAgree");
            // bob confirms the room, so the run starts as RankMul.
            BothReady(bob);
            RankDungeonWindow hud = Open<RankDungeonWindow>();
            Assert.Equal(DungeonType.RankMul, DataMgr.dungeonData.dungeonType);
            WaitUntil(() => MPlayerManager.instance.GetFirstOtherPlayer() != null);

            Dictionary<int, MMonster> monsters = MMonsterManager.instance.GetDicMonster();
            WaitUntil(() => monsters.Count > 0);
            Kill(monsters.Keys);
            // bob follows the summons to the boss dungeon.
            bob.Read(75);
            bob.Send(20, Ints(2));
            WaitUntil(() => SceneManager.GetActiveScene().name == "Dungeon2" && monsters.Count == 1);
            // 27 goes with an empty body; after it ann's client shows bob again in Dungeon2.
            bob.Send(27, new GameServer.Writer());
            WaitUntil(() => MPlayerManager.instance.GetFirstOtherPlayer() != null);
            for (int i = 0; i < 8 && monsters.Count > 0; i++)
            {
                Kill(monsters.Keys);
                Type("wait 0.2");
            }
            // ann, the lower key, sends the pair's time with bob's key, name and class.
            WaitUntil(() => { lock (World.sync) return World.pairRanks.Count == 1; });
            GameServer.RankEntry entry = World.pairRanks[0];
            // Keys 1 and 2, bob's class 1 and level 1; no solo entry is stored for this run.
            Assert.Equal(new[] { 1, 2, 1, 1 }, new[] { (int)entry.a.key, (int)entry.b.key, entry.roleB, entry.level });
            Assert.Empty(World.ranks);
            Assert.Equal("1", hud.txtFinilyLv.text);
        }
    }

    /// <summary>
    /// 480 is exactly 80% of 600 and grades A, so S needs strictly more; 300 is exactly 50% and
    /// still grades A; 100 is under the 20% mark of 120 and grades C.
    /// </summary>
    [Fact]
    public void TheGradeFollowsTheTimeLeftOfTheTenMinutes()
    {
        // Constants 106-109: 600 seconds; S with more than 80 % left, A 50 %, B 20 %.
        Assert.Equal(new[] { ScoreType.S, ScoreType.A, ScoreType.B, ScoreType.C },
            new[] { 481f, 480f, 300f, 100f }.Select(left => DataMgr.RankingData.GetGraded(left)));
    }
}
