/*
 * One row in the dungeon list. SetData stores the dungeon level, player level and mode, loads the
 * icon and fills the entry and lock texts from the level config. It shows the lock overlay when
 * the player is below the required level. A click records the difficulty and then, depending on
 * the mode, sends a single or ranked entry request or raises a match event, reading friendKey from
 * the open DungeonSelectionWindow. Every mode except ranked single then closes the selection
 * windows.
 */
using UnityEngine;
using UnityEngine.UI;

public class DungeonBar : MonoBehaviour
{
    public GameObject LockRoot;
    public Text txtLockEntry;
    public MButton btnEntry;
    public Text txtEntry;
    public Image icon;

    private DungeonMode mode;
    private int dungeonLv;
    private int playerLv;

    void Awake()
    {
        btnEntry.onSingleClickCallback += OnButtonClick;
    }

    public void SetData(int dungeonLv, int playerLv, DungeonMode mode)
    {
        this.dungeonLv = dungeonLv;
        this.playerLv = playerLv;
        this.mode = mode;
        icon.sprite = ResourceManager.LoadPngFromBundle("dungeon", dungeonLv) as Sprite;
        int requiredLv = MConfig.Config.level[dungeonLv].player_level;
        var language = Singleton<LanguageHelper>.Instance;
        txtEntry.text = language.GetText(2000, new object[] { language.GetText(MConfig.Config.level[dungeonLv].name_id), dungeonLv });
        txtLockEntry.text = language.GetText(2100, new object[] { requiredLv });
        // For example, a required level of 20 with a player at level 15 keeps the overlay on; at
        // level 20 or above it is hidden.
        if (playerLv < requiredLv)
        {
            LockRoot.SetActive(true);
            return;
        }
        LockRoot.SetActive(false);
    }

    void OnButtonClick(GameObject go)
    {
        // Set before the mode switch, so the difficulty is stored whichever request follows.
        MGameManager.instance.dungeonDifficulty = dungeonLv;
        switch (mode)
        {
            case DungeonMode.Single:
                MPtSingleDungeon.Send(MProtocolManager.SendByteBuffer, dungeonLv);
                CloseThisAndParent();
                break;
            case DungeonMode.Multiple:
                {
                    MatchManager.instance.isMatching = true;
                    int friendKey = UIMixedManager.GetUI<DungeonSelectionWindow>().friendKey;
                    // A friendKey of 0 means no friend was chosen, so a random match is requested
                    // instead of a friend match.
                    if (friendKey == 0)
                    {
                        EventManager.CallEvent(EventID.RandomMatch, new object[] { dungeonLv, friendKey });
                    }
                    else
                    {
                        EventManager.CallEvent(EventID.FriendMatch, new object[] { dungeonLv, friendKey });
                    }
                    CloseThisAndParent();
                    break;
                }
            case DungeonMode.Rank:
                // Ranked single entry leaves both selection windows open; it does not call
                // CloseThisAndParent.
                MPtRankEnter.Send(dungeonLv);
                DataMgr.RankingData.SetCurrentLevel(dungeonLv);
                break;
            case DungeonMode.RankMultiple:
                {
                    MatchManager.instance.isMatching = true;
                    int friendKey = UIMixedManager.GetUI<DungeonSelectionWindow>().friendKey;
                    EventManager.CallEvent(EventID.FriendRankMatch, new object[] { dungeonLv, friendKey });
                    CloseThisAndParent();
                    break;
                }
        }
    }

    void CloseThisAndParent()
    {
        UIMixedManager.CloseUIWindow<DungeonSelectionWindow>();
        DungeonSelectionMainWindow mainWindow = UIMixedManager.GetUI<DungeonSelectionMainWindow>();
        // The main selection window is closed only when it exists and is active.
        if (mainWindow != null && mainWindow.isActiveAndEnabled)
        {
            UIMixedManager.CloseUIWindow<DungeonSelectionMainWindow>();
        }
    }
}
