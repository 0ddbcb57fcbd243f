/*
 * Dungeon damage statistics window. Opening it resets its totals, hides every row and requests the
 * statistics from the server. The MSG_DUNGEON_STATISTIC reply is summed per player key into
 * dicDamage and into the group totals. Refresh then fills one row per player known to
 * MPlayerManager. Close re-enables the local player's movement, and Home enters dungeon 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[XLua.LuaCallCSharp]
public class DungeonFightStatisticWindow : UIWindowBase
{
    Dictionary<ushort, Damage> dicDamage = new Dictionary<ushort, Damage>();
    int allEliteDamage = 0;
    int allNormalDamage = 0;
    int allToatlDamage = 0;
    [SerializeField]
    public DungeonFightStatisticItem[] items;
    [SerializeField]
    public MButton btnClose;
    [SerializeField]
    public MButton btnHome;


    private void Awake()
    {
        RegisterMsg(ProtoID.MSG_DUNGEON_STATISTIC, new ProtocalHander(OnDungeonStatistic));

        btnClose.onClickUp += OnButtonClose;
        btnHome.onClickUp += OnHomeClick;
    }

    private void OnHomeClick(GameObject go)
    {
        MonoSingleton<MSceneManager>.instance.EnterDungeon(1);
    }
    private void OnButtonClose(GameObject go)
    {
        MPlayerManager.instance.localPlayer.EnableMoving();
        UIMixedManager.CloseUIWindow(this);
    }
    public override void OnOpen(params object[] objs)
    {
        _Init();
        MPtDungeonStatistic.Send();
    }

    void _Init()
    {
        allEliteDamage = 0;
        allNormalDamage = 0;
        allToatlDamage = 0;
        dicDamage.Clear();
        for (int i = 0; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }
    void OnDungeonStatistic(object p)
    {
        MPtDungeonStatistic data = (MPtDungeonStatistic)p;
        MPsDungeonStatisticItem[] arrDamage = data.items;
        // Resetting again here keeps a second reply from adding onto the totals of the first.
        _Init();
        for (int i = 0; i < arrDamage.Length; i++)
        {
            // Only the first entry for a key counts; later duplicates are left out of both the
            // dictionary and the totals.
            if (!dicDamage.ContainsKey(arrDamage[i].key))
            {
                Damage damage = new Damage(arrDamage[i].eliteDamage, arrDamage[i].normalDamage);
                allEliteDamage += arrDamage[i].eliteDamage;
                allNormalDamage += arrDamage[i].normalDamage;
                dicDamage.Add(arrDamage[i].key, damage);
            }
        }
        // For example, elite 400 plus normal 600 gives 1000, the base for every row's total
        // slider.
        allToatlDamage = allEliteDamage + allNormalDamage;

        Refresh();
    }

    void Refresh()
    {
        int count = 0;
        Player player;
        foreach (var item in dicDamage)
        {
            // count rises only for players that are found, so rows fill from index 0 with no gaps,
            // and at most five rows (indexes 0 to 4) are used.
            if (count <= 4)
            {
                // A key with no matching player gets no row, but its damage still counts in the
                // totals.
                if (MPlayerManager.instance.TryGetPlayer(item.Key, out player))
                {
                    items[count].SetName(player.playerName);
                    items[count].SetEliteDamage(item.Value.eliteDamage, allEliteDamage);
                    items[count].SetNormalDamage(item.Value.normalDamage, allNormalDamage);
                    items[count].SetTotalDamage(item.Value.totalDamage, allToatlDamage);
                    items[count].gameObject.SetActive(true);
                    count++;
                }
            }
        }
    }
}

/// <summary>
/// Per-player damage; totalDamage is fixed at construction as elite plus normal.
/// </summary>
struct Damage
{
    public int eliteDamage;
    public int normalDamage;
    public int totalDamage;
    public Damage(int eliteDamage, int normalDamage)
    {
        this.eliteDamage = eliteDamage;
        this.normalDamage = normalDamage;
        totalDamage = eliteDamage + normalDamage;
    }
}
