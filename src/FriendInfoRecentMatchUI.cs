/*
 * Row for a recent match partner that adds an online-state label, a delete button and a team
 * invite button to the simple friend row. SetData colors and labels the state and enables the
 * invite button only when the player is Online. The invite opens the multiplayer dungeon selection
 * with this player's key unless the local player is already matching.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendInfoRecentMatchUI : FriendInfoSimpleUI
{
    public Text txtState;
    public Color offlineColor;
    public Color onlineColor;
    public MButton btnDelete;
    public Text txtDelete;
    public MButton btnMatchBattle;
    public Text txtMatchBattle;

    protected override void OnInit()
    {
        base.OnInit();
        btnDelete.onSingleClickCallback += OnDeleteClick;
        txtDelete.text = "删除";
        btnMatchBattle.onSingleClickCallback += OnMatchBattleClick;
        txtMatchBattle.text = "邀请组队";
    }

    //数据初始化
    public override void SetData(FriendInfo info)
    {
        // The base call stores the info and sets the name before the state is applied.
        base.SetData(info);

        switch (info.state)
        {
            case FriendStatus.Online:
                txtState.color = onlineColor;
                txtState.text = "在线";
                btnMatchBattle.Enable();
                break;

            case FriendStatus.MatchBattle:
                txtState.color = onlineColor;
                txtState.text = "副本中";
                btnMatchBattle.Disable();
                break;

            case FriendStatus.Offline:
                txtState.color = offlineColor;
                txtState.text = "离线";
                btnMatchBattle.Disable();
                break;

            // Any state not listed is shown like offline, with a placeholder label and the invite
            // disabled.
            default:
                txtState.color = offlineColor;
                txtState.text = "NONE";
                btnMatchBattle.Disable();
                break;
        }
    }

    //删除该玩家
    private void OnDeleteClick(GameObject go)
    {
        // Only the request is sent here; no local entry is removed.
        MptFriendRecentMatchDelete.Send(info.playerKey);
    }

    //邀请该玩家组队
    private void OnMatchBattleClick(GameObject go)
    {
        //组队中
        if (MatchManager.instance.isMatching)
        {
            UIMixedManager.OpenUIWindow<MessageWindow>(null, "您已在队列中~");
            return;
        }

        //可以进行匹配
        UIMixedManager.OpenUIWindow<DungeonSelectionWindow>(null, DungeonMode.Multiple, (int)info.playerKey);
    }
}
