/*
 * Drives ann's client in the host build while bob, an OtherPlayer, sends and reads raw numbered
 * messages on the same in-process server, and checks both the client UI and the server's World.
 * RandomMatch is the shared start: it creates ann's record, taps through to a random level-1 match
 * and returns once the server holds one room. Most tests then have bob ask for the same level,
 * read the room key he is sent, and go on from the JumpToMultipleWindow that a full room opens.
 * Server state is always read inside lock (World.sync), the lock the server's own state is shared
 * under.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Multiplayer matches: ann plays in host/, bob and the others are raw clients.
/// </summary>
public class MatchTests : HostTests
{
    /// <summary>
    /// Used as a WaitUntil condition, so it takes the lock for each poll and never reads the room
    /// list while the server is changing it.
    /// </summary>
    static int Rooms()
    {
        lock (World.sync)
        {
            return World.rooms.Count;
        }
    }

    // ann, a new warrior, asks for a random match of level 1 from the portal's selection.
    static MainWindow RandomMatch()
    {
        CreateRecord("roleObjects[0]");
        // The script steps run in order: the joystick drag first, then the two taps that ask for
        // the match.
        Type("drag moveJoystick 0 50 1", "tap btnMulti", "tap btnEntry");
        // Returns only after the server has opened the room, so callers can rely on exactly one
        // room existing before bob joins.
        WaitUntil(() => Rooms() == 1);
        return UIMixedManager.GetUI<MainWindow>();
    }

    [Fact]
    public void PlayersWhoAskForTheSameLevelMeetInARoomThatTellsThemWhenItIsFull()
    {
        MainWindow main = RandomMatch();
        // Before bob joins, the status shows level 1 with one of two places taken.
        Assert.Equal("难度1随机匹配中...<color=#D8A03A>(1/2)</color>", main.textMatchStatus.text);
        using (OtherPlayer bob = new OtherPlayer("bob"))
        {
            // bob asks for level 1 as a ushort; because the level matches ann's, the server puts
            // him in her room, which fills it.
            bob.Send(171, new GameServer.Writer().UShort(1));
            // The 171 answer echoes the level, and 175 then carries the room key.
            Assert.Equal(1, bob.Read(171).ReadUInt16());
            int matchKey = bob.Read(175).ReadInt32();
            // With two players the room is full, so ann's client opens JumpToMultipleWindow.
            Open<JumpToMultipleWindow>();
            Assert.True(main.imageMatchSucceed.gameObject.activeSelf);
            // The key bob received is the key of the single room on the server.
            Assert.Equal(World.rooms[0].key, matchKey);
        }
    }

    [Fact]
    public void WhenBothAreReadyTheCountDownTakesThemIntoOneRunAndTheyBecomeRecentMatches()
    {
        RandomMatch();
        using (OtherPlayer bob = new OtherPlayer("bob"))
        {
            bob.Send(171, new GameServer.Writer().UShort(1));
            int matchKey = bob.Read(175).ReadInt32();
            Open<JumpToMultipleWindow>();
            // ann agrees first; bob is then sent 173 with the value 1.
            Type("tap btnAgree");
            Assert.Equal(1, bob.Read(173).ReadInt32());
            // bob confirms with the room key, and with both agreed the run starts: 160 reaches bob
            // and ann's client loads Dungeon3 as a multiplayer dungeon.
            bob.Send(173, Ints(matchKey));
            BinaryReader level = bob.Read(160);
            // The first int of 160 is 3, matching the Dungeon3 scene; the next int is the run key
            // read below.
            Assert.Equal(3, level.ReadInt32());
            WaitUntil(() => SceneManager.GetActiveScene().name == "Dungeon3" && DataMgr.dungeonData.dungeonType == DungeonType.Mul);
            // ann is in the run whose key bob got.
            Assert.Single(World.FindRun(level.ReadInt32()).players);
            // ann is account 1 and bob account 2, so each account's recentMatches now holds the
            // other's key.
            Assert.Equal(new[] { 2 }, World.FindAccount(1).recentMatches);
            Assert.Equal(new[] { 1 }, World.FindAccount(2).recentMatches);
        }
    }

    [Fact]
    public void TheMatchExitLeavesTheRoomAndTheOtherPlayerIsTold()
    {
        MainWindow main = RandomMatch();
        using (OtherPlayer bob = new OtherPlayer("bob"))
        {
            bob.Send(171, new GameServer.Writer().UShort(1));
            bob.Read(175);
            // ann's exit hides her match UI and bob is sent 172 with 1, while the server's room
            // count stays at one.
            Type("tap btnMatchExit");
            Assert.False(main.matchUI.activeSelf);
            Assert.Equal(1, bob.Read(172).ReadUInt16());
            Assert.Equal(1, Rooms());
        }
    }

    [Fact]
    public void InvitingAFriendFromTheFriendsListAsksThemForTheChosenLevel()
    {
        CreateRecord("roleObjects[0]");
        using (OtherPlayer bob = new OtherPlayer("bob"))
        {
            // The friendship is made on the server before ann opens the list, so the friends view
            // fills with one row.
            MakeFriends(1, 2);
            Type("tap btnFriends");
            FriendsWindow friends = Open<FriendsWindow>();
            WaitUntil(() => friends.friendsScrollView.itemList.Count == 1);
            Type("tap btnMatchBattle");
            // The invite button on the friend row opens the dungeon selection for multiplayer
            // levels.
            Assert.Equal("多人关卡", Open<DungeonSelectionWindow>().txtTitle.text);
            Type("tap btnEntry");
            // bob's 176 carries three ints, here 1, NotRank and 1, read in that order.
            BinaryReader ask = bob.Read(176);
            Assert.Equal(new[] { 1, (int)EDungeonType.NotRank, 1 }, new[] { ask.ReadInt32(), ask.ReadInt32(), ask.ReadInt32() });
            Assert.Equal("难度1组队匹配中<color=#D8A03A>(1/2)</color>", UIMixedManager.GetUI<MainWindow>().textMatchStatus.text);

            // A second invitation while this one waits is not sent.
            Type("tap btnMatchBattle");
            // A second tap while the first invitation waits shows a message window instead of
            // sending again.
            Assert.Equal("您已在队列中~", Open<MessageWindow>().GetComponentInChildren<Text>().text);
            // The friend accepts: the room is full.
            bob.Send(177, Ints(1, 1, (int)EDungeonType.NotRank));
            Open<JumpToMultipleWindow>();
        }
    }

    [Fact]
    public void AnInvitationRefusedTellsTheInviterAndOneAcceptedUpdatesTheRecentMatchShown()
    {
        CreateRecord("roleObjects[0]");
        // Connecting and disposing bob makes account 2 exist on the server with no session left
        // open.
        new OtherPlayer("bob").Dispose();
        // Bob is offline once the server has let his connection go.
        WaitUntil(() => { lock (World.sync) { return World.sessions.Count == 1; } });
        lock (World.sync)
        {
            // The recent match is written straight into the server's World under its lock, so no
            // match has to be played for the row to appear.
            World.AddRecentMatch(World.FindAccount(1), World.FindAccount(2));
        }
        // Index 3 of tabBaseList is the tab whose view is recentMatchScrollview.
        Type("tap btnFriends", "tap tabBaseList[3]/mButton");
        FriendsWindow friends = Open<FriendsWindow>();
        WaitUntil(() => friends.recentMatchScrollview.itemList.Count == 1);
        var row = (FriendInfoRecentMatchUI)friends.recentMatchScrollview.itemList[0];
        // bob has no session, so the row shows the offline state text.
        Assert.Equal("离线", row.txtState.text);
        using (OtherPlayer bob = new OtherPlayer("bob"))
        {
            bob.Send(176, Ints(1, 1, (int)EDungeonType.NotRank));
            TeamRequestWindow request = Open<TeamRequestWindow>();
            Assert.Equal("好友邀请您加入队伍", request.textTitle.text);
            Assert.Equal("难度1副本", request.textLevel.text);
            Type("tap btnRefuse");
            // A refusal reaches bob as 178 carrying 1.
            Assert.Equal(1, bob.Read(178).ReadInt32());

            bob.Send(176, Ints(1, 1, (int)EDungeonType.NotRank));
            Open<TeamRequestWindow>();
            // This time ann agrees, which puts her in bob's room; bob gets its key in 175, and
            // both agree in JumpToMultipleWindow.
            Type("tap btnAgree");
            int matchKey = bob.Read(175).ReadInt32();
            Open<JumpToMultipleWindow>();
            Type("tap btnAgree");
            bob.Send(173, Ints(matchKey));
            // row was fetched while bob was offline and is polled as the same object, so its state
            // text changes in place once bob connects.
            WaitUntil(() => row.txtState.text == "在线");
            WaitUntil(() => MSceneManager.instance.isInDungeon);
        }
    }

    [Fact]
    public void ATeammateShowsInTheTeamHudMovesShootsAndCountsInTheFightStatistics()
    {
        MainWindow main = RandomMatch();
        using (OtherPlayer bob = new OtherPlayer("bob"))
        {
            bob.Send(171, new GameServer.Writer().UShort(1));
            // BothReady returns the run key, used below to find the server's damage totals.
            int runKey = BothReady(bob);
            WaitUntil(() => main.teamUI.activeSelf && main.textTeamName.text == "bob");
            Assert.True(main.btnStatistic.gameObject.activeSelf);
            // teammate is bob as ann's client draws him.
            Player teammate = MPlayerManager.instance.GetFirstOtherPlayer();

            // Off the screen: the indicator points at him.
            bob.Send(2, new GameServer.Writer().Float(30f).Float(1f));
            WaitUntil(() => Vector3.Distance(teammate.transform.position, new Vector3(30f, 1f)) < 0.1f);
            Image indicator = MPlayerManager.instance.otherIndicatorManager.GetComponentInChildren<OtherPlayerIndicator>().GetComponent<Image>();
            Assert.True(indicator.enabled);
            // Back at (1, 1) he is near ann and the indicator turns off.
            bob.Send(2, new GameServer.Writer().Float(1f).Float(1f));
            WaitUntil(() => !indicator.enabled);
            // Bullets are counted before bob fires so that only new ones satisfy the wait.
            int bullets = GameObject.FindGameObjectsWithTag(MTag.Bullet).Length;
            // Message 3 with the shorts 16 and 0 makes bob's figure fire.
            bob.Send(3, new GameServer.Writer().Short(16).Short(0));
            WaitUntil(() => GameObject.FindGameObjectsWithTag(MTag.Bullet).Length > bullets);

            Dictionary<int, MMonster> monsters = MMonsterManager.instance.GetDicMonster();
            WaitUntil(() => monsters.Count > 0);
            int monster = monsters.Keys.First();
            // His charge (1012) through a monster is his client's to report: this one reports no hit.
            Vector3 from = monsters[monster].transform.position + new Vector3(-2f, 0f);
            bob.Send(2, new GameServer.Writer().Float(from.x).Float(from.y));
            WaitUntil(() => Vector3.Distance(teammate.transform.position, from) < 0.1f);
            // Message 71 carries skill 1012 and the floats 1 and 0.
            bob.Send(71, new GameServer.Writer().Int(1012).Float(1f).Float(0f));
            Type("wait 1");
            // After a second the monster still has full hp: ann's client applies no damage from
            // bob's charge.
            Assert.Equal(monsters[monster].maxHp, monsters[monster].hp);
            // ann reports one hit and bob two, so run.damage ends with one entry per account,
            // keyed 1 and 2.
            MPtHurtMonster.Send(MProtocolManager.SendByteBuffer, monster);
            bob.Send(4, Ints(monster));
            bob.Send(4, Ints(monster));
            GameServer.DungeonRun run = World.FindRun(runKey);
            WaitUntil(() => { lock (World.sync) return run.damage.Count == 2; });
            Type("tap btnStatistic");
            DungeonFightStatisticWindow statistic = Open<DungeonFightStatisticWindow>();
            WaitUntil(() => statistic.items[1].gameObject.activeSelf);
            // Each player's damage to normal monsters, as the server counted it.
            Assert.Equal(new[] { "ann " + run.damage[1][1], "bob " + run.damage[2][1] },
                statistic.items.Take(2).Select(i => i.txtName.text + " " + i.txtNormalDamage.text));
        }
        // bob leaves the run.
        WaitUntil(() => !main.teamUI.activeSelf);
    }
}
