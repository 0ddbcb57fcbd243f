/*
 * Lists the dungeon levels for one mode. OnOpen takes the mode and an optional friend key, which
 * is 0 when absent. It sets the title, destroys the old bars and creates one DungeonBar per level
 * config key in ascending order. friendKey is public because each bar reads it when clicked. The
 * SetSelectMaskState event shows or hides the selection mask and the matching panel together, and
 * the cancel button stops matching and tells the server.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
[XLua.LuaCallCSharp]
public class DungeonSelectionWindow : UIWindowBase
{
    public MButton btnClose;
    public Text txtTitle;
    public GameObject barPrefab;
    public Transform contentRoot;
    public Transform selectMask;

    public int friendKey;
    public Transform onMatchRoot;
    public MButton btnCancelMatch;

    void Awake()
    {
        btnClose.onClickUp += OnCloseBtnClick;
        btnCancelMatch.onClickUp += OnCancelMatch;
        EventManager.RegisterEvent(EventID.SetSelectMaskState, SetSelectMaskState);
    }

    public override void OnOpen(object[] args)
    {
        var mode = (DungeonMode)args[0] ;
        if (args.Length > 1)
        {
            var friendKey = (int)args[1];
            Init(mode,friendKey);
        }
        else
        {
            Init(mode,0);
        }
    }

    void Init(DungeonMode mode,int friend_key)
    {
        switch (mode)
        {
            case DungeonMode.Single:
                txtTitle.text = string.Format("单人关卡");
                break;
            case DungeonMode.Multiple:
                txtTitle.text = string.Format("多人关卡");
                break;
            case DungeonMode.Rank:
                txtTitle.text = string.Format("秘境关卡");
                break;
            case DungeonMode.RankMultiple:
                txtTitle.text = string.Format("多人秘境关卡");
                break;
        }
        // Old bars are removed first so that reopening does not stack a second list.
        TransformHelper.DestroyChildren(contentRoot);
        this.friendKey = friend_key;
        var dicKeys = MConfig.Config.level.dic.Keys.ToList();
        // Dictionary key order is not defined, so the keys are sorted: keys {3, 1, 2} yield bars
        // 1, 2, 3.
        dicKeys.Sort();
        foreach (var key in dicKeys)
        {
            var go = Instantiate(barPrefab, contentRoot);
            var dungeonBar = go.GetComponent<DungeonBar>();
            dungeonBar.SetData(key, DataMgr.playerData.lv, mode);
        }
    }

    void OnCloseBtnClick(GameObject o)
    {
        Close();
    }

    public void Close()
    {
        UIMixedManager.CloseUIWindow(this);
    }

    public void SetSelectMaskState(object[] args)
    {
        // An empty argument array leaves the mask and panel unchanged.
        if (args.Length > 0)
        {
            bool isMatch = (bool)args[0] ;
            selectMask.gameObject.SetActive(isMatch);
            if (isMatch)
            {
                onMatchRoot.gameObject.SetActive(true);
            }
            else
            {
                onMatchRoot.gameObject.SetActive(false);
            }
        }
    }

    void OnCancelMatch(GameObject go)
    {
        // The match UI and the matching flag are cleared before the server is told.
        EventManager.CallEvent(EventID.SetMatchUIState, false);
        MatchManager.instance.isMatching = false;
        // A friend match is declined with the local player's key; any other match is cancelled
        // with a bare protocol message.
        if (MatchManager.instance.isFriendMatching)
        {
            MPtMatchFriendAskDisagree.Send(MPlayerManager.instance.localPlayer.key);
        }
        else
        {
            MProtocolManager.Send(174);
        }
        onMatchRoot.gameObject.SetActive(false);
        selectMask.gameObject.SetActive(false);
    }
}
