/*
 * One row in the ranked dungeon list. SetData records the level and friend key and shows or hides
 * the lock overlay. A click either asks a friend to team up or enters the level alone, then closes
 * the selection windows.
 */
using UnityEngine;
using UnityEngine.UI;

using MConfig;
public class RankDungeonBar : MonoBehaviour
{
    public GameObject LockRoot;

    public Text txtLockEntry;

    public MButton btnEntry;

    public Text txtEntry;

    int dungeonLv;
    int friendKey;

    private void Awake()
    {
        btnEntry.onSingleClickCallback += OnButtonClick;
    }

    public void SetData(int dungeonLv, int bestLevel,int friendKey)
    {
        this.dungeonLv = dungeonLv;
        this.friendKey = friendKey;
        txtEntry.text = "秘境等级 : " + dungeonLv;
        // A level unlocks one step past the best cleared: with bestLevel 3, level 4 is open and
        // level 5 is locked.
        if (bestLevel < dungeonLv - 1)
        {
            LockRoot.SetActive(true);
            txtLockEntry.text = "秘境等级 : " + dungeonLv + " 未解锁";
        }
        else
        {
            LockRoot.SetActive(false);
        }
    }

    private void OnButtonClick(GameObject go)
    {
        // A friend key of 0 means the list was opened without a friend.
        if (friendKey != 0)
        {
            EventManager.CallEvent(EventID.FriendRankMatch, dungeonLv, friendKey);
        }
        else
        {
            MPtRankEnter.Send(dungeonLv);
        }

        DataMgr.RankingData.SetCurrentLevel(dungeonLv);
        CloseThisAndParent();
    }

    void CloseThisAndParent()
    {
        UIMixedManager.CloseUIWindow<RankDungeonSelectionWindow>();
        DungeonSelectionMainWindow instance = UIMixedManager.GetUI<DungeonSelectionMainWindow>();
        if (instance != null && instance.isActiveAndEnabled)
        {
            UIMixedManager.CloseUIWindow<DungeonSelectionMainWindow>();
        }
    }
}
