/*
 * Keeps the player's social lists of friends, pending applications, search results and recent
 * match partners, each storing FriendInfo keyed by playerKey. FriendInfo copies one MPtFriendUnit
 * and orders friends by status first and level second. FriendsData fills the lists from init,
 * update and delete messages, routing each unit by its type. It raises FriendsInit, FriendsUpdate
 * or FriendsDelete after each message so that views can redraw.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;

[Serializable]
public class FriendInfo : IComparable<FriendInfo>
{
    public int playerKey;   // 玩家库键
    public string name;     // 姓名
    public ushort role;     // 职业
    public ushort lv;       // 等级
    public List<int> costumeIds;// 衣服key
    public FriendType type; // 关系类型
    public FriendStatus state;  // 好友状态"0=不在线 1=在线 2=匹配中"

    public FriendInfo() { }

    public FriendInfo(MPtFriendUnit data)
    {
        SetData(data);
    }

    /// <summary>
    /// Overwrites every field, so one instance can be refreshed in place and the dictionaries keep
    /// the same object.
    /// </summary>
    public void SetData(MPtFriendUnit data)
    {
        playerKey = data.playerKey;
        name = data.name;
        role = data.role;
        lv = data.lv;
        type = data.type;
        state = data.state;
        costumeIds = data.costumeIds;
    }

    /// <summary>
    /// 比较 最谁前比较下,状态比等级优先
    /// 离线在线匹配
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public int CompareTo(FriendInfo other)
    {
        // The three calls return the same value, so the result is the state order and level only
        // breaks ties. Example: online level 5 against offline level 30 gives 1, and two online
        // friends of levels 12 and 9 give 3.
        if (CompareStateTo(other) < 0)
        {
            return -1;
        }
        if (CompareStateTo(other) > 0)
        {
            return 1;
        }
        if (CompareStateTo(other) == 0)
        {
            return CompareLvTo(other);
        }

        return -1;
    }

    private int CompareStateTo(FriendInfo other)
    {
        // The resulting order is Offline, then MatchBattle, then Online: Offline against either
        // other state gives -1, and Online against MatchBattle gives 1.
        if (state == other.state)
        {
            return 0;
        }
        if (state == FriendStatus.Offline)
        {
            return -1;
        }
        if (other.state == FriendStatus.Offline)
        {
            return 1;
        }
        // Reached only when the states differ and neither is Offline; a state outside the three
        // named ones ends at the final -1.
        switch (state)
        {
            case FriendStatus.Offline:
                //这种情况在if中已判断
                if (other.state == FriendStatus.Offline)
                {
                    return 0;
                }
                else if (other.state == FriendStatus.MatchBattle || other.state == FriendStatus.Online)
                {
                    return -1;
                }
                break;
            case FriendStatus.Online:
                if (other.state == FriendStatus.Online)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            case FriendStatus.MatchBattle:
                if (other.state == FriendStatus.MatchBattle)
                {
                    return 0;
                }
                else if (other.state == FriendStatus.Offline)
                {
                    return 1;
                }
                else if (other.state == FriendStatus.Online)
                {
                    return -1;
                }
                break;
            default:
                break;
        }
        return -1;
        //小于0 前面的更优，大于0后面的更优，等于0谁都可以靠前
    }

    private int CompareLvTo(FriendInfo other)
    {
        // ushort levels widen to int, so the difference cannot overflow: level 3 against 10 gives
        // -7.
        return lv - other.lv;
    }
}


/// <summary>
/// Friend lists split by relation type, each keyed by playerKey. FriendsNumber tracks the count of
/// dicFriends and raises FriendsNumberChanged whenever it is set.
/// </summary>
public class FriendsData : MObject, IMData
{
    // key = playerKey
    public Dictionary<int, FriendInfo> dicFriends;
    public Dictionary<int, FriendInfo> dicApplication;
    public Dictionary<int, FriendInfo> dicSearched;
    public Dictionary<int, FriendInfo> dicRecentMatched;
    public int friendsNumber;

    public int FriendsNumber
    {
        get
        {
            return friendsNumber;
        }
        set
        {
            friendsNumber = value;
            EventManager.CallEvent(EventID.FriendsNumberChanged, friendsNumber);
        }
    }

    /// <summary>
    /// Set to 30 in the constructor and not changed by this class.
    /// </summary>
    public int friendsMaxNumber;

    public FriendsData()
    {
        dicFriends = new Dictionary<int, FriendInfo>();
        dicApplication = new Dictionary<int, FriendInfo>();
        dicSearched = new Dictionary<int, FriendInfo>();
        dicRecentMatched = new Dictionary<int, FriendInfo>();
        friendsNumber = 0;
        friendsMaxNumber = 30;
        RegisterMsg(ProtoID.MSG_FRIENDS_INIT, OnInit);
        RegisterMsg(ProtoID.MSG_FRIENDS_UPDATE, OnUpdate);
        RegisterMsg(ProtoID.MSG_FRIEND_DELETE, OnDelete);
    }

    /// <summary> 清空数据(必须把所有数据清空 并且注销事件)
    /// <para>切换角色 重登账号需要调用</para> 
    /// </summary> 
    public void ClearData()
    {
        RemoveAllEventAndMsg();
    }

    private void OnInit(object protocol)
    {
        MPtFriendsInit msg = (MPtFriendsInit)protocol;
        dicFriends.Clear();
        dicApplication.Clear();
        dicSearched.Clear();
        dicRecentMatched.Clear();
        // Setting the property raises FriendsNumberChanged with 0 before the lists are refilled,
        // and again for each friend added.
        FriendsNumber = 0;
        msg.listFriend.ForEach((MPtFriendUnit info) =>
        {
            Add(info);
        });

        EventManager.CallEvent(EventID.FriendsInit);
    }

    /// <summary>
    /// Routes a unit to the list for its type, and a type not listed is dropped. Dictionary.Add
    /// throws if that list already holds the same playerKey.
    /// </summary>
    private void Add(MPtFriendUnit info)
    {
        switch (info.type)
        {
            case FriendType.Friend:
                Add(dicFriends, info);
                // Recounted from the dictionary rather than incremented, so the count stays equal
                // to dicFriends' size.
                FriendsNumber = dicFriends.Keys.Count;
                break;
            case FriendType.Application:
                Add(dicApplication, info);
                break;
            case FriendType.Search:
                Add(dicSearched, info);
                break;
            case FriendType.RecentMatch:
                Add(dicRecentMatched, info);
                break;
            default:
                break;
        }
    }



    private void Add(Dictionary<int, FriendInfo> dic, MPtFriendUnit info)
    {
        dic.Add(info.playerKey, new FriendInfo(info));
    }

    private void OnUpdate(object protocol)
    {
        MPtFriendsUpdate msg = (MPtFriendsUpdate)protocol;
        msg.listFriend.ForEach((MPtFriendUnit info) =>
        {
            Update(info);
        });
        EventManager.CallEvent(EventID.FriendsUpdate, msg.listFriend);
    }

    private void Update(MPtFriendUnit info)
    {
        switch (info.type)
        {
            case FriendType.Friend:
                Update(dicFriends, info);
                break;
            case FriendType.Application:
                Update(dicApplication, info);
                break;
            case FriendType.Search:
                Update(dicSearched, info);
                break;
            case FriendType.RecentMatch:
                Update(dicRecentMatched, info);
                break;
            default:
                break;
        }
    }

    private void Update(Dictionary<int, FriendInfo> dic, MPtFriendUnit info)
    {
        //如果已经有这个id的信息就是更新，否则是添加
        if (dic.ContainsKey(info.playerKey))
        {
            // Refreshes the existing FriendInfo in place, so references held by views stay current
            // and the friend count is unchanged.
            dic[info.playerKey].SetData(info);
        }
        else
        {
            // Goes through Add(info), which picks the dictionary from info.type again and recounts
            // FriendsNumber for friends.
            Add(info);
        }
    }

    private void OnDelete(object protocol)
    {
        MPtFriendDelete msg = (MPtFriendDelete)protocol;
        Delete(msg.playerKey, msg.type);
    }

    /// <summary>
    /// Public, so client code can drop an entry without a server message. FriendsDelete is raised
    /// even when the key was not in the list.
    /// </summary>
    public void Delete(int playerKey, FriendType type)
    {
        switch (type)
        {
            case FriendType.Friend:
                Delete(dicFriends, playerKey);
                FriendsNumber = dicFriends.Keys.Count;
                break;
            case FriendType.Application:
                Delete(dicApplication, playerKey);
                break;
            case FriendType.Search:
                Delete(dicSearched, playerKey);
                break;
            case FriendType.RecentMatch:
                Delete(dicRecentMatched, playerKey);
                break;
            default:
                break;
        }

        EventManager.CallEvent(EventID.FriendsDelete, playerKey, type);
    }

    private void Delete(Dictionary<int, FriendInfo> dic, int playerKey)
    {
        if (dic.ContainsKey(playerKey))
        {
            dic.Remove(playerKey);
        }
    }
}
