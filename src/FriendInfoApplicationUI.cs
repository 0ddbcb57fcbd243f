/*
 * Row for a friend application with agree and decline buttons. Each button sends its protocol
 * message for the player and then removes the entry from the local friends data under its type.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendInfoApplicationUI : FriendInfoSimpleUI
{
    //buttons
    public MButton btnAgree;

    public Text txtAgree;
    public MButton btnDecline;
    public Text txtDecline;

    //init
    protected override void OnInit()
    {
        base.OnInit();
        btnAgree.onSingleClickCallback += OnAgreeClick;
        txtAgree.text = "通过申请";
        btnDecline.onSingleClickCallback += OnDeclineClick;
        txtDecline.text = "拒绝";
    }

    //agree button - 添加到好友列表
    private void OnAgreeClick(GameObject go)
    {
        MPtFriendAskAgree.Send(info.playerKey);
        // The local entry is removed right after the request is sent, without waiting for a reply.
        DataMgr.friendsData.Delete(info.playerKey, info.type);
    }

    //decline button - 删除条目
    private void OnDeclineClick(GameObject go)
    {
        MPtFriendAskDecline.Send(info.playerKey);
        DataMgr.friendsData.Delete(info.playerKey, info.type);
    }
}
