/*
 * Row in the friends list showing name, job icon, level, online state and an outfit preview, with
 * delete, team invite and ranked team invite buttons. SetData from a protocol unit updates or
 * creates the FriendInfo and then calls the FriendInfo overload, which sets each widget according
 * to the state. Rows compare by their FriendInfo so the scroll view can sort them, and
 * CompareToDesc gives the reverse order.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FriendInfoUI : ClickItem, IComparable<FriendInfoUI>
{
    [HideInInspector]
    public FriendInfo info;

    //预制
    public GameObject playerCostumePrefab;
    public GameObject onlineInfoRoot;
    public GameObject onlineRoot;
    public GameObject offlineRoot;

    //状态
	public Text txtName;
    public Image imgJob;
    /// <summary>
    /// Indexed by the role cast to int, so role values must fall within the array length, six by
    /// default.
    /// </summary>
    public Sprite[] SpriteJobIconArray = new Sprite[6];
    public Text txtLevel;
    public Text txtState;
    public Color offlineColor;
    public Color onlineColor;
    public MButton btnDelete;
    public MButton btnMatchBattle;
    public MButton btnRankMatchBattle;
    public Text txtButtonDelete;
    public Text txtButtonMatchBattle;

    protected override void OnInit()
    {
        this.canClick = false;
        txtButtonDelete.text = "删除";
        txtButtonMatchBattle.text = "邀请组队";
        btnDelete.onSingleClickCallback += OnDeleteClick;
        btnMatchBattle.onSingleClickCallback += OnMatchBattleClick;
        btnRankMatchBattle.onSingleClickCallback += OnRankMatchBattleClick;
    }

    //Protocal数据初始化
    public void SetData(MPtFriendUnit info)
    {
        if (this.info != null)
        {
                this.info.SetData(info);
        }
        else
        {
                this.info = new FriendInfo(info);
        }
        SetData(this.info);
    }

    //数据初始化
    public void SetData(FriendInfo info)
    {
        this.info= info;

        txtName.text = info.name;
        imgJob.sprite = SpriteJobIconArray[(int)info.role];
        txtLevel.text = string.Format("LV{0}", info.lv);

        switch (info.state)
        {
            case FriendStatus.Online:
                txtState.color = onlineColor;
                txtState.text = "在线";
                btnMatchBattle.Enable();
                btnRankMatchBattle.Enable();
                onlineInfoRoot.SetActive(true);
                onlineRoot.SetActive(true);
                // Old preview children are destroyed before a new costume prefab is added, so
                // repeated updates keep a single preview.
                TransformHelper.DestroyChildren(onlineRoot.transform);
                var costumeController = GameObject.Instantiate(playerCostumePrefab, onlineRoot.transform).GetComponent<CostumeController>();
                costumeController.InitCostume(info.costumeIds);
                costumeController.SetShowInSpriteMask();
                offlineRoot.SetActive(false);
                break;

            // In a dungeon the preview is still shown, but both invite buttons are disabled.
            case FriendStatus.MatchBattle:
                txtState.color = onlineColor;
                txtState.text = "副本中";
                btnMatchBattle.Disable();
                btnRankMatchBattle.Disable();
                onlineInfoRoot.SetActive(true);
                onlineRoot.SetActive(true);
                TransformHelper.DestroyChildren(onlineRoot.transform);
                var costumeController2 = GameObject.Instantiate(playerCostumePrefab, onlineRoot.transform).GetComponent<CostumeController>();
                costumeController2.InitCostume(info.costumeIds);
                costumeController2.SetShowInSpriteMask();
                offlineRoot.SetActive(false);
                break;

            // Offline and unknown states hide the online info and preview root and show the
            // offline root instead; preview children already there are not destroyed.
            case FriendStatus.Offline:
                txtState.color = offlineColor;
                txtState.text = "离线";
                btnMatchBattle.Disable();
                btnRankMatchBattle.Disable();
                onlineInfoRoot.SetActive(false);
                onlineRoot.SetActive(false);
                offlineRoot.SetActive(true);
                break;

            default:
                txtState.color = offlineColor;
                txtState.text = "NONE";
                btnMatchBattle.Disable();
                btnRankMatchBattle.Disable();
                onlineInfoRoot.SetActive(false);
                onlineRoot.SetActive(false);
                offlineRoot.SetActive(true);
                break;
        }
    }

    public int CompareTo(FriendInfoUI other)
    {
        return info.CompareTo(other.info);
    }

    public int CompareToDesc(FriendInfoUI other)
    {
        // Negating the comparison gives descending order; for example, a CompareTo result of 1
        // becomes -1.
        return -CompareTo(other);
    }

    //删除该玩家
    private void OnDeleteClick(GameObject go)
    {
        MPtFriendDelete.Send(info.playerKey);
        // The local entry is removed right after the delete request is sent.
        DataMgr.friendsData.Delete(info.playerKey, info.type);
    }

    //邀请该玩家组队
    private void OnMatchBattleClick(GameObject go)
    {
        //组队中
        if (MatchManager.instance.isMatching)
        {
            // While matchmaking is running, only this message is shown and no selection window
            // opens.
            UIMixedManager.OpenUIWindow<MessageWindow>(null, "您已在队列中~");
            return;
        }

        //打开副本选择界面
        UIMixedManager.OpenUIWindow<DungeonSelectionWindow>(null, DungeonMode.Multiple, (int)info.playerKey);
    }

    /// <summary>
    /// Same matching guard as the normal invite, but opens the ranked dungeon selection in
    /// RankMultiple mode with the friend's key.
    /// </summary>
    private void OnRankMatchBattleClick(GameObject go)
    {
        //组队中
        if (MatchManager.instance.isMatching)
        {
            UIMixedManager.OpenUIWindow<MessageWindow>(null, "您已在队列中~");
            return;
        }

        //打开副本选择界面
        UIMixedManager.OpenUIWindow<RankDungeonSelectionWindow>(null, DungeonMode.RankMultiple, (int)info.playerKey);
    }
}
