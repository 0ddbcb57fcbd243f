using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Fills a scroll view with one row per recent-match player and keeps the rows in step with friend
/// events. Rows come from DataMgr.friendsData.dicRecentMatched when the view refreshes. Delete and
/// update events touch only entries of type RecentMatch, matched to rows by playerKey.
/// RegisterAllEventAndMsg must run before these events arrive.
/// </summary>
public class RecentMatchScrollview : ScrollView {
    public GameObject recentMatchUIPrefab;
    public List<FriendInfo> dataTesters;
    public void RegisterAllEventAndMsg() {
        RegisterEvent(EventID.FriendsInit, OnInit);
        RegisterEvent(EventID.FriendsDelete, OnDelete);
        RegisterEvent(EventID.FriendsUpdate, OnUpdate);
    }

    protected override void OnGetItems() {
        // Nothing is built when the friends data is missing or has no recent matches.
        if (DataMgr.friendsData == null || DataMgr.friendsData.dicRecentMatched.Count == 0) {
            return;
        }
        // The keys are copied into a list, and the loop walks that copy rather than the
        // dictionary.
        var playerKeyList = DataMgr.friendsData.dicRecentMatched.Keys.ToList();
        var recentMatchedInfos = DataMgr.friendsData.dicRecentMatched;
        foreach (var playerKey in playerKeyList) {
            var info = recentMatchedInfos[playerKey];
            GameObject recentMatchUI = Instantiate(recentMatchUIPrefab, contentRoot);
            FriendInfoRecentMatchUI item = recentMatchUI.GetComponent<FriendInfoRecentMatchUI>();
            item.SetData(info);
            itemList.Add(item);
        }
    }

    /// <summary>
    /// Any FriendsInit event rebuilds the whole list through the base RefreshDisplay.
    /// </summary>
    private void OnInit(params object[] args) {
        RefreshDisplay();
    }

    /// <summary>
    /// args[0] is the player key and args[1] the FriendType. Other types are ignored because
    /// several lists receive the same event.
    /// </summary>
    private void OnDelete(params object[] args) {
        int playerKey = (int)args[0];
        FriendType type = (FriendType)args[1];
        if (type != FriendType.RecentMatch)
            return;
        var item = itemList.Find((clickItem) => {
            var ui = clickItem as FriendInfoRecentMatchUI;
            return ui.info.playerKey == playerKey;
        });
        itemList.Remove(item);
        Destroy(item.gameObject);
    }

    /// <summary>
    /// Each RecentMatch unit updates the row whose playerKey matches, or adds a new row when none
    /// matches; other types are skipped.
    /// </summary>
    private void OnUpdate(params object[] args) {
        var list = (List<MPtFriendUnit>)args[0];
        list.ForEach((protocolInfo) => {

            if (protocolInfo.type != FriendType.RecentMatch)
                return;   
            var item = itemList.Find((clickItem) => {
                var ui = clickItem as FriendInfoRecentMatchUI;
                return ui.info.playerKey == protocolInfo.playerKey;
            });

            if (item != null) {
                (item as FriendInfoRecentMatchUI).SetData(protocolInfo);
            }
            else {
                GameObject newAppUI = Instantiate(recentMatchUIPrefab, contentRoot);
                FriendInfoRecentMatchUI appUI = newAppUI.GetComponent<FriendInfoRecentMatchUI>();
                appUI.SetData(protocolInfo);
                itemList.Add(appUI);
            }
        });
    }

    /// <summary>
    /// Gives each tester entry a random key from 1000 to 1999, since the int overload of
    /// Random.Range excludes the upper bound, then adds a row for each entry.
    /// </summary>
    void GenerateDummyData() {
        dataTesters.ForEach((data) => {
            data.playerKey = Random.Range(1000, 2000);
        });
        dataTesters.ForEach((data) => {
            GameObject newAppUI = Instantiate(recentMatchUIPrefab, contentRoot);
            FriendInfoRecentMatchUI item = newAppUI.GetComponent<FriendInfoRecentMatchUI>();
            item.SetData(data);
            itemList.Add(item);
        });
    }
}
