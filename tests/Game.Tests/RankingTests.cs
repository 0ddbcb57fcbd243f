/*
 * Fills the server's rank boards through raw clients and reads them back in ann's RankingWindow as
 * rows of rank, name and level. Runner connects a client of the given class, records one level and
 * time with 342 and waits for the 344 answer, so the entry exists before ann opens the board. The
 * dropdowns choose the class board, the area filter and the pair board, and the second test shows
 * a board already fetched being served from the client's cache.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// The rank dungeon boards: ann plays in host/; the others are raw clients whose
/// rank dungeon times (342, 346) the server has recorded.
/// </summary>
public class RankingTests : HostTests
{
    static OtherPlayer Runner(string name, int role, int level, float time)
    {
        var runner = new OtherPlayer(name, role);
        runner.Send(342, new GameServer.Writer().Int(level).Float(time));
        runner.Read(344);
        return runner;
    }

    // Each row as "rank name level".
    static List<string> Rows(RankingWindow ranking)
    {
        return ranking.rankingScrollView.recordItems.Select(i => i.txtRank.text + " " + i.txtName.text + " " + i.txtRankLevel.text).ToList();
    }

    [Fact]
    public void TheBoardsRankTheRecordedTimesPerClassForPairsAndAmongFriends()
    {
        CreateRecord("roleObjects[2]");
        using (OtherPlayer bob = Runner("bob", 1, 3, 100f))
        using (Runner("cid", 1, 5, 200f))
        {
            // bob records a pair entry that names cid; both later show level 4 on the pair board.
            bob.Send(346, new GameServer.Writer().Int(3).String("cid").Int(1).Int(4).Float(90f));
            // bob is ann's friend, which ann's client learns from the friends list.
            bob.Send(365, new GameServer.Writer().Int(1));
            WaitUntil(() => { lock (GameServer.Program.World.sync) return GameServer.Program.World.FindAccount(1).applications.Count == 1; });
            Type("tap btnFriends", "tap tabBaseList[1]/mButton");
            WaitUntil(() => DataMgr.friendsData.dicApplication.Count == 1);
            Type("tap btnAgree", "tap btnClose", "tap Ranking");
            RankingWindow ranking = Open<RankingWindow>();
            // No magician (ann's class) has a time yet.
            Assert.Empty(ranking.rankingScrollView.recordItems);

            Type("choose recordDropDown 1");
            // Class 1's board puts cid, at level 5, above bob at level 3.
            WaitUntil(() => Rows(ranking).SequenceEqual(new[] { "1 cid 5", "2 bob 3" }));
            Type("choose areaDropDown 2");
            // The area filter leaves only bob, ann's friend.
            Assert.Equal(new[] { "1 bob 3" }, Rows(ranking));
            Type("choose areaDropDown 1", "choose recordDropDown 6");
            // Both names of the single pair entry are listed, each with rank 1.
            WaitUntil(() => Rows(ranking).SequenceEqual(new[] { "1 bob 4", "1 cid 4" }));
        }
    }

    [Fact]
    public void WithinThreeMinutesEachClassBoardComesFromItsOwnCache()
    {
        CreateRecord("roleObjects[0]");
        using (Runner("bob", 1, 3, 100f))
        using (Runner("dan", 3, 2, 50f))
        {
            Type("tap Ranking");
            RankingWindow ranking = Open<RankingWindow>();
            WaitUntil(() => Rows(ranking).SequenceEqual(new[] { "1 bob 3" }));
            // cid's better entry is recorded only after the class 1 board has been fetched.
            using (Runner("cid", 1, 9, 10f))
            {
            }
            Type("choose recordDropDown 3");
            WaitUntil(() => Rows(ranking).SequenceEqual(new[] { "1 dan 2" }));
            Type("choose recordDropDown 1", "wait 0.5");
            // Back on class 1 within the cache time the old rows stay, without cid.
            Assert.Equal(new[] { "1 bob 3" }, Rows(ranking));
        }
    }
}
