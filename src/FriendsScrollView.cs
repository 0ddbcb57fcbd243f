/*
 * Shows the friends list as FriendInfoUI rows and keeps it in step with friend events. OnGetItems
 * builds one row per entry in DataMgr.friendsData.dicFriends. Both OnGetItems and the update
 * callback end with SortDesc, so the rows keep descending FriendInfo order on screen. Update and
 * delete events carry a FriendType, and only Friend entries are handled here.
 * RegisterAllEventAndMsg must be called before any callback runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FriendsScrollView : ScrollView
{
    /// <summary>
    /// Prefab for each row; it must carry a FriendInfoUI component.
    /// </summary>
    public GameObject friendsInfoUIPrefab;

    public List<FriendInfo> dataTesters;

    #region Override

    public void RegisterAllEventAndMsg()
    {
        this.RegisterEvent(EventID.FriendsInit, OnInit);
        this.RegisterEvent(EventID.FriendsUpdate, OnUpdate);
        this.RegisterEvent(EventID.FriendsDelete, OnDelete);
    }

    protected override void OnGetItems()
    {
        // With no data store or no friends, the list is left as it is and no sort runs.
        if (DataMgr.friendsData == null || DataMgr.friendsData.dicFriends.Count == 0)
        {
            return;
        }
        var friendKeys = DataMgr.friendsData.dicFriends.Keys.ToList();
        var friends = DataMgr.friendsData.dicFriends;
        foreach (var friendKey in friendKeys)
        {
            var friendInfo = friends[friendKey];
            var friendsInfoUI = GameObject.Instantiate(friendsInfoUIPrefab, contentRoot);
            var friendsInfoMono = friendsInfoUI.GetComponent<FriendInfoUI>();
            friendsInfoMono.SetData(friendInfo);
            itemList.Add(friendsInfoMono);
        }

        SortDesc();
    }

    private void SortDesc()
    {
        // Orders rows by CompareToDesc, the negated FriendInfo comparison.
        itemList.Sort((x, y) =>
        {
            var ui1 = x as FriendInfoUI;
            var ui2 = y as FriendInfoUI;
            return ui1.CompareToDesc(ui2);
        });
        // Sorting the list does not move the objects; setting each sibling index to its list
        // position makes the layout follow the sorted order, so the row sorted to index 0 becomes
        // the first child.
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].transform.SetSiblingIndex(i);
        }
    }

    #endregion Override

    #region EventCallBack

    //初始化
    private void OnInit(params object[] args)
    {
        RefreshDisplay();
    }

    //删除
    private void OnDelete(params object[] args)
    {
        // args[1] is the FriendType and args[0] the player key; entries of other types are handled
        // by other lists.
        var type = (FriendType)args[1];
        if (type != FriendType.Friend) return;
        var playerKey = (int)args[0];
        var target = itemList.Find(clickItem =>
        {
            var ui = clickItem as FriendInfoUI;
            return ui.info.playerKey == playerKey;
        });
        // Removing one row leaves the others in sorted order, so no re-sort follows.
        itemList.Remove(target);
        Destroy(target.gameObject);
    }

    //更新
    private void OnUpdate(params object[] args)
    {
        // Each Friend unit updates the row with the same player key or adds a new row, and a
        // single sort at the end places both new and changed rows.
        var protocalInfoList = (List<MPtFriendUnit>)args[0];
        protocalInfoList.ForEach(protocolInfo =>
        {
            if (protocolInfo.type != FriendType.Friend) return;
            var target = itemList.Find((clickItem) =>
            {
                var ui = clickItem as FriendInfoUI;
                return ui.info.playerKey == protocolInfo.playerKey;
            });
            if (target != null)
            {
                (target as FriendInfoUI).SetData(protocolInfo);
            }
            else
            {
                var friendsInfoUI = GameObject.Instantiate(friendsInfoUIPrefab, contentRoot);
                var friendsInfoMono = friendsInfoUI.GetComponent<FriendInfoUI>();
                friendsInfoMono.SetData(protocolInfo);
                itemList.Add(friendsInfoMono);
            }
        });

        SortDesc();
    }

    #endregion EventCallBack

    #region Test

    /// <summary>
    /// Test helper: assigns random keys from 1000 to 1999 and, for roles other than None, the
    /// default outfit from hero_default_ui, parsing the config first if it is not loaded yet.
    /// </summary>
    private void GenerateDummyData()
    {
        dataTesters.ForEach(data =>
        {
            data.playerKey = UnityEngine.Random.Range(1000, 2000);
            if (data.role != (int)RecordByRole.None)
            {
                if (MConfig.Config.hero_default_ui == null)
                {
                    MConfig.Config.InitConfig();
                    MConfig.ConfigBase.ParseConfig();
                }
                var heroDefaultUI = MConfig.Config.hero_default_ui[(int)data.role];
                // The eight costume parts are added in a fixed order, and FriendInfoUI later hands
                // this list to InitCostume.
                var costumeIds = new List<int>();
                costumeIds.Add(heroDefaultUI.bodySkin);
                costumeIds.Add(heroDefaultUI.cloth);
                costumeIds.Add(heroDefaultUI.decoration);
                costumeIds.Add(heroDefaultUI.eyes);
                costumeIds.Add(heroDefaultUI.faceMask);
                costumeIds.Add(heroDefaultUI.hair);
                costumeIds.Add(heroDefaultUI.hat);
                costumeIds.Add(heroDefaultUI.headSkin);
                data.costumeIds = costumeIds;
            }
        });
        dataTesters.ForEach(data =>
        {
            var obj = GameObject.Instantiate(friendsInfoUIPrefab, contentRoot);
            var mono = obj.GetComponent<FriendInfoUI>();
            mono.SetData(data);
            itemList.Add(mono);
        });
    }

    #endregion Test
}
