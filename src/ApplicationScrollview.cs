/*
 * Shows pending friend applications as a scroll list of FriendInfoApplicationUI rows and keeps
 * that list in step with friend events. OnGetItems builds one row per entry in
 * DataMgr.friendsData.dicApplication. The update and delete callbacks then patch rows in place and
 * ignore entries whose type is not Application. The indicator is set from the row count after each
 * of these changes, and RegisterAllEventAndMsg must be called before any callback runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ApplicationScrollview : ScrollView
{
    /// <summary>
    /// Prefab instantiated under contentRoot for each application row; it must carry a
    /// FriendInfoApplicationUI component, since the GetComponent result is used directly.
    /// </summary>
    public GameObject applicationUIPrefab;
    /// <summary>
    /// Visible while itemList holds at least one row, hidden when it is empty.
    /// </summary>
    public GameObject indicator;

    /// <summary>
    /// Sample entries read only by GenerateDummyData.
    /// </summary>
    public List<FriendInfo> dataTesters;

    #region Override

    public override void Init()
    {
        // Set from the data store's application count before the rows are rebuilt.
        indicator.SetActive(DataMgr.friendsData.dicApplication.Keys.Count > 0);
        RefreshDisplay();
    }

    public void RegisterAllEventAndMsg()
    {
        this.RegisterEvent(EventID.FriendsInit, OnInit);
        this.RegisterEvent(EventID.FriendsUpdate, OnUpdate);
        this.RegisterEvent(EventID.FriendsDelete, OnDelete);
    }

    protected override void OnGetItems()
    {
        // With no data store or no applications nothing is added, and the indicator follows
        // whatever rows itemList already holds.
        if (DataMgr.friendsData == null || DataMgr.friendsData.dicApplication.Count == 0)
        {
            indicator.SetActive(itemList.Count > 0);
            return;
        }
        // Keys are copied to a list and each one then looks up its FriendInfo, so rows follow the
        // dictionary's key order.
        var friendKeys = DataMgr.friendsData.dicApplication.Keys.ToList();
        var friends = DataMgr.friendsData.dicApplication;
        foreach (var friendKey in friendKeys)
        {
            var friendInfo = friends[friendKey];
            var friendsInfoUI = GameObject.Instantiate(applicationUIPrefab, contentRoot);
            var friendsInfoMono = friendsInfoUI.GetComponent<FriendInfoApplicationUI>();
            friendsInfoMono.SetData(friendInfo);
            itemList.Add(friendsInfoMono);
        }

        indicator.SetActive(itemList.Count > 0);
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
        // args[0] is the player key and args[1] the FriendType; deletes for other friend lists are
        // ignored here.
        var type = (FriendType)args[1];
        if (type != FriendType.Application) return;
        var playerKey = (int)args[0];
        var target = itemList.Find(clickItem =>
        {
            var ui = clickItem as FriendInfoApplicationUI;
            return ui.info.playerKey == playerKey;
        });
        itemList.Remove(target);
        Destroy(target.gameObject);
        indicator.SetActive(itemList.Count > 0);
    }

    //更新
    private void OnUpdate(params object[] args)
    {
        // args[0] is a list of protocol units; each Application unit either refreshes the row with
        // the same player key or adds a new row, so a unit seen twice updates instead of
        // duplicating.
        var protocalInfoList = (List<MPtFriendUnit>)args[0];
        protocalInfoList.ForEach(protocolInfo =>
        {
            if (protocolInfo.type != FriendType.Application) return;
            var target = itemList.Find((clickItem) =>
            {
                var ui = clickItem as FriendInfoApplicationUI;
                return ui.info.playerKey == protocolInfo.playerKey;
            });
            if (target != null)
            {
                (target as FriendInfoApplicationUI).SetData(protocolInfo);
            }
            else
            {
                var friendsInfoUI = GameObject.Instantiate(applicationUIPrefab, contentRoot);
                var friendsInfoMono = friendsInfoUI.GetComponent<FriendInfoApplicationUI>();
                friendsInfoMono.SetData(protocolInfo);
                itemList.Add(friendsInfoMono);
            }
        });

        indicator.SetActive(itemList.Count > 0);
    }

    #endregion EventCallBack

    #region Test

    /// <summary>
    /// Test helper: gives each sample entry a random key from 1000 to 1999 (the int overload of
    /// Random.Range excludes the upper bound) and adds a row for it.
    /// </summary>
    private void GenerateDummyData()
    {
        dataTesters.ForEach(data =>
        {
            data.playerKey = UnityEngine.Random.Range(1000, 2000);
        });
        dataTesters.ForEach(data =>
        {
            var obj = GameObject.Instantiate(applicationUIPrefab, contentRoot);
            var mono = obj.GetComponent<FriendInfoApplicationUI>();
            mono.SetData(data);
            itemList.Add(mono);
        });
    }

    #endregion Test
}
