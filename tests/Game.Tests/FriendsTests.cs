using System.IO;
using System.Text;
using Xunit;

/// <summary>
/// The friends jobs: ann plays in host/, bob and cid are raw clients.
/// </summary>
public class FriendsTests : HostTests
{
    // ann (key 1) in the town, with bob (key 2) online.
    static OtherPlayer AnnAndBob()
    {
        CreateRecord("roleObjects[2]");
        return new OtherPlayer("bob");
    }

    static GameServer.Writer Key(int key)
    {
        // A message body holding one int, the account key the message is about.
        return new GameServer.Writer().Int(key);
    }

    // A one-unit list: key, name, type.
    static void AssertUnit(BinaryReader r, int key, string name, int type)
    {
        Assert.Equal(1, r.ReadInt32());
        Assert.Equal(key, r.ReadInt32());
        // The name is a ushort byte count followed by that many UTF-8 bytes.
        Assert.Equal(name, Encoding.UTF8.GetString(r.ReadBytes(r.ReadUInt16())));
        Assert.Equal(type, r.ReadInt32());
    }

    static FriendInfoUI FirstFriend(FriendsWindow friends)
    {
        return (FriendInfoUI)friends.friendsScrollView.itemList[0];
    }

    [Fact]
    public void TheListShowsAFriendOnlineAndDeletingTheFriendTellsThem()
    {
        using (OtherPlayer bob = AnnAndBob())
        {
            MakeFriends(1, 2);
            Type("tap btnFriends");
            FriendsWindow friends = Open<FriendsWindow>();
            WaitUntil(() => friends.friendsScrollView.itemList.Count == 1);
            Assert.Equal("bob", FirstFriend(friends).txtName.text);
            Assert.Equal("在线", FirstFriend(friends).txtState.text);
            Assert.Equal("好友数量 1/30", friends.txtFriendsCount.text);

            Type("tap btnDelete");
            // The row is gone right after the tap's frames, while the notice to bob and the
            // server's friend lists are checked afterwards.
            Assert.Empty(friends.friendsScrollView.itemList);
            // Message 361 reaches bob carrying two ints, each 1 here; ann's key is 1.
            BinaryReader notice = bob.Read(361);
            Assert.Equal(1, notice.ReadInt32());
            Assert.Equal(1, notice.ReadInt32());
            Assert.Empty(World.FindAccount(2).friends);
        }
    }

    [Fact]
    public void TheListIsAskedForAgainOnlyTenSecondsAfterTheLastTime()
    {
        OtherPlayer bob = AnnAndBob();
        MakeFriends(1, 2);
        Type("tap btnFriends");
        FriendsWindow friends = Open<FriendsWindow>();
        WaitUntil(() => friends.friendsScrollView.itemList.Count == 1);
        Type("tap btnClose");
        // bob is disposed without a using block so the session ends mid-test; the wait holds until
        // the server keeps only ann's session.
        bob.Dispose();
        WaitUntil(() => { lock (World.sync) return World.sessions.Count == 1; });

        Type("tap btnFriends", "wait 1");
        // Reopened within ten seconds, the window still shows bob online, so the list shown is the
        // earlier one.
        Assert.Equal("在线", FirstFriend(friends).txtState.text);
        // After ten more seconds, reopening the window asks for the list again and shows bob
        // offline.
        Type("tap btnClose", "wait 10", "tap btnFriends");
        WaitUntil(() => FirstFriend(friends).txtState.text == "离线");
    }

    [Fact]
    public void SearchingAPlayerByIdFindsThemAndSendsThemARequest()
    {
        using (OtherPlayer bob = AnnAndBob())
        {
            Type("tap btnFriends", "tap tabBaseList[2]/mButton", "type inputID 7", "tap btnSearch");
            ConfirmSearch confirm = Open<FriendsWindow>().search.confirmWindow;
            WaitUntil(() => confirm.gameObject.activeSelf);
            Assert.Equal("没找到", confirm.playerName.text);
            Type("tap btnOK", "type inputID 1", "tap btnSearch");
            // This answer is asserted without waiting, unlike the one for an existing player.
            Assert.Equal("不能搜索自己", confirm.playerName.text);

            Type("tap btnOK", "type inputID 2", "tap btnSearch");
            WaitUntil(() => confirm.playerName.text == "bob");
            Type("tap btnApply");
            // bob receives message 367 with ann's key and name and type 2.
            AssertUnit(bob.Read(367), 1, "ann", 2);
        }
    }

    [Fact]
    public void AcceptingARequestMakesBothFriendsAndDecliningOneForgetsIt()
    {
        using (OtherPlayer bob = AnnAndBob())
        using (OtherPlayer cid = new OtherPlayer("cid"))
        {
            bob.Send(365, Key(1));
            cid.Send(365, Key(1));
            // Both requests are on the server before the list is asked for, bob's first.
            WaitUntil(() => { lock (World.sync) return World.FindAccount(1).applications.Count == 2; });
            Type("tap btnFriends", "tap tabBaseList[1]/mButton");
            FriendsWindow friends = Open<FriendsWindow>();
            WaitUntil(() => friends.applicationScrollView.itemList.Count == 2);

            Type("tap btnAgree");
            // btnAgree answers the first row, bob's; he gets 367 with type 1, where the search
            // request gave type 2.
            AssertUnit(bob.Read(367), 1, "ann", 1);
            WaitUntil(() => DataMgr.friendsData.dicFriends.ContainsKey(2));
            // The remaining row is cid's, so declining empties the list and the server's requests,
            // and cid gets no friend.
            Type("tap btnDecline");
            Assert.Empty(friends.applicationScrollView.itemList);
            WaitUntil(() => { lock (World.sync) return World.FindAccount(1).applications.Count == 0; });
            Assert.Equal(new[] { 1 }, World.FindAccount(2).friends);
            Assert.Empty(World.FindAccount(3).friends);
        }
    }

    [Fact]
    public void ARecentMatchIsRemovedWhenTheServerHasForgottenIt()
    {
        using (OtherPlayer bob = AnnAndBob())
        {
            lock (World.sync)
            {
                World.AddRecentMatch(World.FindAccount(1), World.FindAccount(2));
            }
            Type("tap btnFriends", "wait 1", "tap tabBaseList[3]/mButton");
            FriendsWindow friends = Open<FriendsWindow>();
            WaitUntil(() => friends.recentMatchScrollview.itemList.Count == 1);
            Assert.Equal("bob", ((FriendInfoRecentMatchUI)friends.recentMatchScrollview.itemList[0]).txtName.text);

            Type("tap btnDelete");
            WaitUntil(() => friends.recentMatchScrollview.itemList.Count == 0);
            // Deleting the row also clears ann's recent matches on the server.
            Assert.Empty(World.FindAccount(1).recentMatches);
        }
    }
}
