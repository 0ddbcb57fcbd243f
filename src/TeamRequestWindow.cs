/*
 * Shows a friend's team invite. OnOpen reads the friend key, dungeon type and level and builds the
 * title and level text. The agree or refuse button sends the matching reply and closes the window.
 * OnClose clears the text and key so a reused window starts blank.
 */
using UnityEngine;
using UnityEngine.UI;
using MConfig;

public class TeamRequestWindow : UIWindowBase
{

    public Text textTitle;
    public Text textLevel;
    public MButton btnAgree;
    public MButton btnRefuse;

    int friendKey;
    int dungeonType;
    int level;

    public override void OnInit()
    {
        btnAgree.onClickUp += OnBtnAgreeClick;
        btnRefuse.onClickUp += OnBtnRefuseClick;
    }

    public override void OnOpen(object[] args)
    {
        if (args.Length > 0)
        {
            // All three args must be boxed ints, in the order key, type, level.
            int friendKey = (int)args[0];
            int dungeonType = (int)args[1];
            int level = (int)args[2];
            this.friendKey = friendKey;
            this.level = level;
            this.dungeonType = dungeonType;
            string friendName = string.Empty;
            // Falls back to a generic title when the key is not in the friend list.
            if (DataMgr.friendsData.dicFriends.ContainsKey(friendKey))
            {
                string name = DataMgr.friendsData.dicFriends[friendKey].name;
                friendName = name + "邀请您加入队伍";
            }
            else
            {
                friendName = "好友邀请您加入队伍";
            }

            string dungeonStr = string.Empty;
            // Any other dungeon type leaves the level text empty.
            if (dungeonType == (int)DungeonType.Mul)
            {
                dungeonStr = string.Format("难度{0}副本", level);
            }
            else if (dungeonType == (int)DungeonType.RankMul)
            {
                dungeonStr = string.Format("秘境难度{0}副本", level);
            }

            textTitle.text = friendName;
            textLevel.text = dungeonStr;
        }
    }

    void OnBtnAgreeClick(GameObject go)
    {
        // The third argument marks a ranked invite: false for normal multiplayer, true for ranked,
        // and a ranked agree also records the chosen level locally. For any other type, agree
        // sends nothing and just closes.
        if (dungeonType == (int)DungeonType.Mul)
        {
            MPtMatchFriendAskAgree.Send(friendKey, level, false);
        }
        else if (dungeonType == (int)DungeonType.RankMul)
        {
            MPtMatchFriendAskAgree.Send(friendKey, level, true);
            DataMgr.RankingData.SetCurrentLevel(level);
        }
        Close();
    }

    void OnBtnRefuseClick(GameObject go)
    {
        MPtMatchFriendAskDisagree.Send(friendKey);
        Close();
    }

    void Close()
    {
        UIMixedManager.CloseUIWindow(this);
    }

    public override void OnClose()
    {
        textTitle.text = string.Empty;
        textLevel.text = string.Empty;
        friendKey = 0;
        level = 0;
    }
}
